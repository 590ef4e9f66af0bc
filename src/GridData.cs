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
            GridTbl.Columns.Add("DATAID");
            GridTbl.Columns.Add("MID");
            GridTbl.Columns.Add("MACHINE");
            GridTbl.Columns.Add("TIME");
            GridTbl.Columns.Add("IN_OVER");
            GridTbl.Columns.Add("IN_OVER_M");
            GridTbl.Columns.Add("IN_OVER_F");
            GridTbl.Columns.Add("IN_OVER_UNK");
            GridTbl.Columns.Add("IN_COUNTER");
            GridTbl.Columns.Add("OUT_OVER");
            GridTbl.Columns.Add("OUT_OVER_M");
            GridTbl.Columns.Add("OUT_OVER_F");
            GridTbl.Columns.Add("OUT_OVER_UNK");
            GridTbl.Columns.Add("OUT_COUNTER");
            GridTbl.Columns.Add("EODCOUNT");

            GridStock.Columns.Add("DATAID");
            GridStock.Columns.Add("MID");
            GridStock.Columns.Add("SHOPNAME");
            GridStock.Columns.Add("TIME");
            GridStock.Columns.Add("PULL_OVER");
            GridStock.Columns.Add("PULL_OVER_M");
            GridStock.Columns.Add("PULL_OVER_F");
            GridStock.Columns.Add("BACK_OVER");
            GridStock.Columns.Add("BACK_OVER_M");
            GridStock.Columns.Add("BACK_OVER_F");
            GridStock.Columns.Add("PUSH_OVER");
            GridStock.Columns.Add("PUSH_OVER_M");
            GridStock.Columns.Add("PUSH_OVER_F");
            GridStock.Columns.Add("NEW_OVER");
            GridStock.Columns.Add("NEW_OVER_M");
            GridStock.Columns.Add("NEW_OVER_F");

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
