// Stand-in for the central server (HMIS API), which cannot be had here. It serves the calls the
// program makes, written from its callers: sign-in and downloads from the providers, methods and
// stock commodities in data.json, and uploads, month closing, report requests and earlier entries
// kept in memory while it runs.
using System.Globalization;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace HmisServer
{
    public static class Server
    {
        public static WebApplication Build(string[] args)
        {
            var app = WebApplication.CreateBuilder(args).Build();
            var data = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")));
            var store = new Store(data["providers"].AsArray(), data["methods"].AsArray());

            app.MapGet("/HMISAPI2_D/api/json.ashx", (HttpRequest request) =>
            {
                var q = request.Query;
                switch (q["q"].ToString())
                {
                    case "LOGIN":
                        var user = store.Providers.FirstOrDefault(p => Text(p, "vcloginname") == q["un"] && Text(p, "password") == q["pw"]);
                        return Json(new JsonArray(new JsonObject { ["result"] = user != null, ["userid"] = user == null ? null : Text(user, "pkid") }));
                    case "LIST_PROVIDERS":
                        var facility = store.FacilityOf(q["id"]);
                        return Json(new JsonArray(store.Providers.Where(p => facility != null && Text(p, "intFacility") == facility).Select(p => p.DeepClone()).ToArray()));
                    case "COMMODITIES":
                        return Json(data["methods"].DeepClone());
                    case "STOCK_COMMODITIES":
                        return Json(data["stock"].DeepClone());
                    default:
                        return Results.BadRequest();
                }
            });

            app.MapPost("/HMISAPI2_D/api/default/ServiceRequestDesktopPilot_v6", async (HttpRequest request) =>
                Json(store.Keep(store.FpRows, await Body(request))));
            app.MapPost("/HMISAPI2_D/api/default/ServiceStockRequest", async (HttpRequest request) =>
                Json(store.Keep(store.StockRows, await Body(request))));

            app.MapPost("/HMISAPI2_D/api/default/ServiceCloseMonthRequest", async (HttpRequest request) =>
            {
                var close = await Body(request);
                return Json(store.CloseMonth(Text(close, "FACILITY"), Month(Text(close, "DATE"))) ? 1 : 0);
            });

            app.MapPost("/HMISAPI2_D/api/default/ServiceMonthReportRequest", async (HttpRequest request) =>
            {
                var report = await Body(request);
                return Json(store.IsClosed(Text(report, "FACILITY"), Month(Text(report, "DATE"))) ? 1 : 0);
            });

            app.MapPost("/HMISAPI2_D/api/default/ServiceGetDailyLog", async (HttpRequest request) =>
            {
                var ask = await Body(request);
                return Json(store.DailyLog(Text(ask, "pkID"), Month(Text(ask, "Date"))));
            });

            app.MapGet("/download/Appcast.xml", () => Results.Text(
                $"<item><version>{data["update"]["version"]}</version><url>{data["update"]["url"]}</url></item>", "application/xml"));

            return app;
        }

        internal static string Text(JsonNode node, string name) => node?[name]?.ToString();

        /// <summary>"M-yyyy" as the first day of that month.</summary>
        static DateTime Month(string date) => DateTime.ParseExact(date, "M-yyyy", CultureInfo.InvariantCulture);

        static async Task<JsonNode> Body(HttpRequest request)
        {
            using var reader = new StreamReader(request.Body);
            return JsonNode.Parse(await reader.ReadToEndAsync());
        }

        static IResult Json(JsonNode node) => Results.Text(node.ToJsonString(), "application/json");
    }
}
