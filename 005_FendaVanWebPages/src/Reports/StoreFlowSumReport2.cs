/*
 * Shows a paged grid of per-day stock increase and decrease totals, read from the MongoDB
 * collection that StoreFlowSumReportWatch rebuilds from stock detail rows. InitForm builds the
 * title, a ReSync button and the grid, whose columns get the generated names f_0 to f_4. Load must
 * declare matching f_0 to f_4 columns and fills them from each document's _id parts and its summed
 * fields. The button asks the watcher to rebuild the collection.
 */
namespace FendaVan.Web.Pages.Reports
{
    using Forks.EnterpriseServices.DataForm;
    using Forks.EnterpriseServices.DomainObjects2;
    using Forks.EnterpriseServices.DomainObjects2.DQuery;
    using Forks.EnterpriseServices.SqlDoms;
    using MongoDB.Bson;
    using MongoDB.Driver;
    using System;
    using System.Web.UI.HtmlControls;
    using FendaVan.Sale.BO;
    using FendaVan.WebControls2;
    using FendaVan.WebPluginFramework.Pages;
    using FendaVan.WebPluginFramework.Wpf;

    public sealed class StoreFlowSumReport2 : ServerPage, IDFDataTableEditor
    {
        private const string Mainunitincrease = "MainUnitIncrease";

        /// <summary>
        /// Counter for generated column names; it starts at 0 per page instance, so the five
        /// AddColmnToGrid calls yield f_0 to f_4.
        /// </summary>
        private int field_name_idx;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (!IsPostBack)
                DataBind();
        }

        protected override void InitForm(global::System.Web.UI.HtmlControls.HtmlForm form)
        {
            form.Controls.Add(new FendaVan.WebPluginFramework.Controls.PageTitle("进销存汇总 (MongoDB)"));

            var fl = new HLayoutPanel();
            form.Controls.Add(fl);
            // Only triggers the rebuild by name; the grid is not reloaded in this handler.
            var resync = new TSButton("ReSync", (sender, e) =>
            {
                StoreFlowSumReportWatch.ReSync();
            });
            fl.Add(resync);

            var query = new DQueryDom(new JoinAlias(typeof(Order)));
            var grid = new DFBrowseGrid(this, query);
            form.Controls.Add(grid);

            // The order of these calls fixes the column names: date is f_0, goods f_1, store f_2,
            // increase f_3, decrease f_4, matching the columns Load declares.
            AddColmnToGrid(query, grid, "日期");
            AddColmnToGrid(query, grid, "存货ID");
            AddColmnToGrid(query, grid, "仓库ID");
            AddColmnToGrid(query, grid, "本期增加|合计");
            AddColmnToGrid(query, grid, "本期减少|合计");
        }

        private void AddColmnToGrid(DQueryDom dquery, DFBrowseGrid grid, string header)
        {
            // Post-increment uses the current value first, so the first call gets f_0 and leaves
            // the counter at 1.
            string field = "f_" + field_name_idx++;
            dquery.Columns.Add(DQSelectColumn.Field(field));
            grid.Columns.Add(new DFBrowseGridColumn(field, header)); 
        }

        PagedDFDataTable IDFDataTableEditor.Load(LoadArguments args)
        {
            var result = new DFDataTable();
            // Column names and types must match those generated in InitForm; goods and store IDs
            // are declared as long although Mongo stores them as Int32.
            result.Columns.Add(new DFCustomDataColumn("f_0", typeof(DateTime)));
            result.Columns.Add(new DFCustomDataColumn("f_1", typeof(long)));
            result.Columns.Add(new DFCustomDataColumn("f_2", typeof(long)));
            // Indices 3 and 4 are the increase and decrease totals.
            for (int i = 3; i < 5; i++)
                result.Columns.Add(new DFCustomDataColumn("f_" + i, typeof(double)));

            var mongoServer = MongoServer.Create(Settings.QueryDBConnectionString);
            var mongoDb = mongoServer.GetDatabase("Sale");
            var mongoCol = mongoDb.GetCollection("store_flow_sum_main_unit");
            // Reads the whole collection with no filter or sort, so page order follows the
            // server's natural order.
            var cursor = mongoCol.FindAll();
            // The grid's requested range becomes the cursor's Limit and Skip; for example offset
            // 40 and length 20 return documents 41 to 60.
            cursor.Limit = (int)args.DQuery.Range.Length;
            cursor.Skip = (int)args.DQuery.Range.Offset;
            foreach (var doc in cursor)
            {
                var row = result.Rows.NewRow();
                // The _id is the composite key written by the watcher, holding bill date, goods,
                // store and optional batch and production date.
                var id = (BsonDocument)doc["_id"];
                row[0] = id["bill_date"].AsDateTime;
                row[1] = id["goods_id"].AsInt32;
                row[2] = id["store_id"].AsInt32;
                row[3] = GetDoubleValue(doc["increase"]);
                row[4] = GetDoubleValue(doc["decrease"]);
            }
            // The legacy driver's Count() ignores Skip and Limit, so this is the total document
            // count that the grid uses for paging.
            return new PagedDFDataTable((int)cursor.Count(), result);
        }

        private static string GetStringValue(BsonValue val, string defaultValue = "")
        {
            if (val == BsonUndefined.Value)
                return defaultValue;
            return val.AsString;
        }

        /// <summary>
        /// NaN becomes 0, so it shows as zero in the grid.
        /// </summary>
        private static double GetDoubleValue(BsonValue val)
        {
            var result = val.AsDouble;
            if (double.IsNaN(result))
                return 0;
            return result;
        }

        public bool CanDelete(DFDataRow row)
        {
            return false;
        }

        public void Delete(DFDataRow row)
        {
        }
    }
}
