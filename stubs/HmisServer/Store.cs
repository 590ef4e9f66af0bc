// Stand-in for the central server: what it is sent, kept in memory while it runs.
using System.Globalization;
using System.Text.Json.Nodes;

namespace HmisServer
{
    public class Store
    {
        readonly object gate = new object();
        readonly HashSet<(string Facility, DateTime Month)> closed = new HashSet<(string, DateTime)>();
        readonly JsonArray methods;

        public Store(JsonArray providers, JsonArray methods)
        {
            Providers = providers;
            this.methods = methods;
        }

        public JsonArray Providers { get; }
        public List<JsonNode> FpRows { get; } = new List<JsonNode>();
        public List<JsonNode> StockRows { get; } = new List<JsonNode>();

        public string FacilityOf(string providerId) =>
            Server.Text(Providers.FirstOrDefault(p => Server.Text(p, "pkid") == providerId), "intFacility");

        public bool Keep(List<JsonNode> rows, JsonNode sent)
        {
            lock (gate)
                rows.AddRange(sent.AsArray().Select(r => r.DeepClone()));
            return true;
        }

        /// <summary>
        /// Closes the month unless the facility has closed a month before and the month before
        /// this one is still open.
        /// </summary>
        public bool CloseMonth(string facility, DateTime month)
        {
            lock (gate)
            {
                if (closed.Any(c => c.Facility == facility) && !closed.Contains((facility, month.AddMonths(-1))))
                    return false;
                closed.Add((facility, month));
                return true;
            }
        }

        public bool IsClosed(string facility, DateTime month)
        {
            lock (gate)
                return closed.Contains((facility, month));
        }

        /// <summary>The kept visits of the facility whose service date falls in the month.</summary>
        public JsonArray DailyLog(string facility, DateTime month)
        {
            lock (gate)
                return new JsonArray(FpRows
                    .Where(r => Server.Text(r, "facility") == facility && InMonth(Server.Text(r, "serviceDate"), month))
                    .Select(r => (JsonNode)new JsonObject
                    {
                        ["Date"] = Server.Text(r, "serviceDate"),
                        ["vcClientID"] = Server.Text(r, "clientID"),
                        ["nAge"] = Server.Text(r, "age"),
                        ["vcMethodType"] = Server.Text(r, "fpMethod"),
                        ["Commodity"] = Server.Text(methods.FirstOrDefault(m => Server.Text(m, "pkid") == Server.Text(r, "methodValue")), "vcname"),
                        ["Quantity"] = Server.Text(r, "qty"),
                        ["Provider"] = Server.Text(Providers.FirstOrDefault(p => Server.Text(p, "pkid") == Server.Text(r, "provider")), "showname")
                    }).ToArray());
        }

        static bool InMonth(string serviceDate, DateTime month)
        {
            DateTime date;
            return DateTime.TryParse(serviceDate, CultureInfo.InvariantCulture, DateTimeStyles.None, out date)
                && date.Year == month.Year && date.Month == month.Month;
        }
    }
}
