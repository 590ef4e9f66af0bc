using System.Data;

namespace zalvovik
{
    /// <summary>
    /// Holds the four grid tables in one DataSet. Every column is created without a type, so all
    /// values are stored as strings, and the pages fill rows by position from ItemArray, so the
    /// column order here must match the field order the converter produces.
    /// </summary>
    public class GridData : DataSet
    {
        public DataTable GridTbl { get; private set; }

        public DataTable GridStock { get; private set; }

        public DataTable GridTblEmail { get; private set; }

        public DataTable GridDailyDownload { get; private set; }

        public GridData()
        {
            this.GridTbl = new DataTable("GridTbl");
            this.GridStock = new DataTable("GridStock");
            this.GridTblEmail = new DataTable("GridTblEmail");
            this.GridDailyDownload = new DataTable("GridDailyDownload");
            // GridTbl follows FP_DataModel.syncModel and GridStock follows SyncStock2, field by
            // field; the id field is named DATAID, which FP_Grid reads and deletes by.
            GridTbl.Columns.Add("DATAID");
            GridTbl.Columns.Add("serviceDate");
            GridTbl.Columns.Add("firstV");
            GridTbl.Columns.Add("fpOption");
            GridTbl.Columns.Add("fpMethod");
            GridTbl.Columns.Add("comments");
            GridTbl.Columns.Add("age");
            GridTbl.Columns.Add("clientID");

            GridStock.Columns.Add("DATAID");
            GridStock.Columns.Add("Date");
            GridStock.Columns.Add("Commodity");
            GridStock.Columns.Add("Quantity");
            GridStock.Columns.Add("TransType");
            GridStock.Columns.Add("ReceivedFrom");
            GridStock.Columns.Add("Facility");

            GridTblEmail.Columns.Add("ID");
            GridTblEmail.Columns.Add("EMAIL");

            foreach (var column in new[] { "Date", "vcClientID", "nAge", "vcMethodType", "Commodity", "Quantity", "Provider" })
                GridDailyDownload.Columns.Add(column);

            // DATAID and ID are primary keys, so adding a row whose key already exists in the
            // table throws a ConstraintException, and a null key is rejected too.
            this.GridTbl.PrimaryKey = new[] { GridTbl.Columns["DATAID"] };
            this.GridStock.PrimaryKey = new[] { GridStock.Columns["DATAID"] };
            this.GridTblEmail.PrimaryKey = new[] { GridTblEmail.Columns["ID"] };

            this.Tables.Add(this.GridTbl);
            this.Tables.Add(this.GridStock);
            this.Tables.Add(this.GridTblEmail);
            this.Tables.Add(this.GridDailyDownload);
        }
    }
}
