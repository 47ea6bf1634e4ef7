/*
 * Builds an order summary report over Order_Detail_View, shown in a fixed-size grid.
 * AddQueryControls creates the filter controls: order-time and load-time ranges, multi-select
 * store and goods boxes, bill state and display options, laid out in two columns. GetQueryDom
 * keeps the base query's filters but rebuilds its select list, grouping by goods with average
 * price columns. It then adds one quantity column per store from GetStoreID, followed by totals.
 * BeforeStartQuery reads the display checkboxes to turn row merging and paging on or off. Both
 * chbStore and ShowTypeList are created in AddQueryControls, so that method must run before the
 * query methods.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Forks.EnterpriseServices.BusinessInterfaces;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.Sale.BO;
using FendaVan.Sale.BO.Views;
using FendaVan.WebControls2;
using FendaVan.WebControls2.QBELinks;
using FendaVan.Web.Pages.Utils;
using FendaVan.Web.Pages;
using FendaVan.Web.Pages.Tools;
using FendaVan.Web.Pages.WebControls;
using FendaVan.WPFFrameworks.NameValueTemplate;

namespace QUASALIA.Web.Pages.Reports.OrderTotal_
{
    /// <summary>
    /// OrderTotal 的摘要说明。
    /// </summary>
    class OrderTotal : DFGridReportPage
    {
        /// <summary>
        /// Field metadata for the view; it supplies the labels and the field bindings for every
        /// query control below.
        /// </summary>
        private readonly DFInfo mDFInfo = DFInfo.Get(typeof(Order_Detail_View));

        protected override string Caption
        {
            get { return "订单汇总"; }
        }

        protected override string RoleName
        {
            // The required role is built from Caption, so renaming the caption also changes which
            // role may open the report.
            get { return "宝迪报表." + this.Caption; }
        }

        protected override void InitForm(HtmlForm form)
        {

            base.InitForm(form);

            Report_DomUtil.SetDFGrid(this.mDFGrid, 4);
            // The grid has a fixed size of 800 by 600 pixels, whatever the number of dynamic store
            // columns.
            this.mDFGrid.Width = Unit.Pixel(800);
            this.mDFGrid.Height = Unit.Pixel(600);
        }

        #region CheckBoxList 选项
        /// <summary>
        /// BeforeStartQuery finds the items of this list by their text, so the item captions added
        /// in AddQueryControls must not change on their own.
        /// </summary>
        System.Web.UI.WebControls.CheckBoxList ShowTypeList;
        #endregion

        /// <summary>
        /// Kept as a field so GetStoreID can read the selected store IDs; it stays null until
        /// AddQueryControls has run.
        /// </summary>
        private DFChoiceBox chbStore;

        protected override void AddQueryControls(VLayoutPanel vPanel)
        {
            CustomLayoutPanel clp = new CustomLayoutPanel("infor");
            clp.EnableCustom = true;
            int defaultWidth = 4;

            // The order-time range is given today's date at midnight and null as its defaults, so
            // the report opens filtered from today onward with no upper bound.
            clp.Add("OrderTime",
                    new DFLabel(this.mDFInfo.Fields["OrderTime"], defaultWidth),
                    QueryCreator.TimeRange(this.mDFInfo.Fields["OrderTime"], this.mQueryContainer, "MinOrderTime",
                                           "MaxOrderTime", DateTime.Now.Date, null), false);
            // The load-time range gets no defaults and stays open until the user fills it in.
            clp.Add("LoadTime",
                    new DFLabel(this.mDFInfo.Fields["LoadTime"], defaultWidth),
                    QueryCreator.TimeRange(this.mDFInfo.Fields["LoadTime"], this.mQueryContainer, "MinLoadTime",
                                           "MaxLoadTime"), false);

            //仓库 
            chbStore = QueryCreator.DFChoiceBoxEnableMultiSelection(this.mDFInfo.Fields["OutStore_ID"], "授权仓库");
            // Each selected store value is parsed with long.Parse, so any value that is not
            // numeric would throw a FormatException when the link builds its condition.
            clp.Add("OutStore_ID",
                            new DFLabel(this.mDFInfo.Fields["OutStore_ID"], defaultWidth),
                            this.mQueryContainer.AddLink(
                            new ChoiceBoxMultiSelectLink(this.chbStore,
                            s => long.Parse(s)), "OutStore_ID"), false);


            //存货
            clp.Add("Goods_ID",
                            new DFLabel(mDFInfo.Fields["Goods_ID"], defaultWidth),
                            this.mQueryContainer.AddLink(
                            new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Goods_ID"], "存货全部"),
                            s => long.Parse(s)), "Goods_ID"), false);


            //单据状态
            DFNamedValueInput<单据状态> ct = this.mQueryContainer
              .Add(QueryCreator.特殊单据状态可多选(this.mDFInfo.Fields["BillState"], "销售订单", true, true), "BillState");
            // The bill-state input starts with the value SaleUtil.SetBillState derives from it,
            // not with an empty selection.
            ct.Value = SaleUtil.SetBillState(ct);

            clp.Add("BillState",
                new DFLabel(this.mDFInfo.Fields["BillState"], defaultWidth),
                ct, false);

            this.ShowTypeList = new System.Web.UI.WebControls.CheckBoxList();
            this.ShowTypeList.RepeatColumns = 6;
            this.ShowTypeList.RepeatDirection = System.Web.UI.WebControls.RepeatDirection.Horizontal;

            clp.Add("ShowTypeList", new SimpleLabel("显示格式", defaultWidth),
              this.ShowTypeList);

            this.mQueryControls.Add("显示格式", this.ShowTypeList);
            // The merge-cells option starts unchecked and the paging option starts checked.
            ListItem item = new ListItem("合并单元格");
            item.Selected = false;
            ListItem itempage = new ListItem("分页");
            itempage.Selected = true;
            this.ShowTypeList.Items.Add(item);
            this.ShowTypeList.Items.Add(itempage);

            // Each key in this layout must match a name passed to clp.Add. The display-options row
            // spans both columns, so it sits alone under the five filter fields.
            AutoLayoutConfig alCfg = new AutoLayoutConfig();
            alCfg.Cols = 2;
            alCfg.Items.Add(new AutoLayoutFieldConfig("OrderTime"));
            alCfg.Items.Add(new AutoLayoutFieldConfig("LoadTime"));
            alCfg.Items.Add(new AutoLayoutFieldConfig("Goods_ID"));
            alCfg.Items.Add(new AutoLayoutFieldConfig("OutStore_ID"));
            alCfg.Items.Add(new AutoLayoutFieldConfig("BillState"));
            alCfg.Items.Add(new AutoLayoutFieldConfig("ShowTypeList"){ColSpan=2});
            
            clp.Config = alCfg;


            vPanel.Add(clp.CreateLayout());
        }

        /// <summary>
        /// 存储仓库的ID
        /// </summary>
        /// <returns></returns>
        private Dictionary<long, string> GetStoreID()
        {
            // Maps store ID to store name. The names become column headers in GetQueryDom, so each
            // entry adds one report column.
            Dictionary<long, string> storeId = new Dictionary<long, string>();
            using (TransactionContext tc = new TransactionContext())
            {
                // With no store selected, the available stores are read from the database instead
                // of from the selection.
                if (string.IsNullOrEmpty(this.chbStore.Value))
                {
                    DQueryDom dom = new DQueryDom(new JoinAlias(typeof(Store)));
                    dom.Columns.Add(DQSelectColumn.Field("ID"));
                    dom.Columns.Add(DQSelectColumn.Field("Name"));
                    dom.Where.Conditions.Add(DQCondition.EQ("Available", true));

                    using (IDQDataReader reader = tc.Session.ExecuteReader(dom))
                    {
                        int storeNum = 0;
                        while (reader.Read())
                        {
                            // The limit is checked before each add, so entries are added while
                            // storeNum runs from 0 to 30. With 40 available stores, 31 get
                            // columns.
                            if (storeNum > 30)
                            {
                                break;
                            }
                            // The casts expect ID to come back as a long and Name as a string.
                            storeId.Add((long)reader[0], (string)reader[1]);
                            storeNum++;
                        }
                    }
                }
                else
                {
                    // The selection is a '|'-separated ID list, and empty pieces are skipped, so
                    // "3|7|" yields stores 3 and 7. A repeated ID would make Dictionary.Add throw.
                    string[] _Store = this.chbStore.Value.Split('|');
                    foreach (string s in _Store)
                    {
                        if (!string.IsNullOrEmpty(s))
                        {

                            DQueryDom standardDom = new DQueryDom(new JoinAlias(typeof(Store)));
                            standardDom.Columns.Add(DQSelectColumn.Field("Name"));
                            standardDom.Where.Conditions.Add(DQCondition.EQ("ID", s));
                            tc.Session.ExecuteScalar(standardDom);
                            // Each selected ID is looked up by its own scalar query to fetch its
                            // name.
                            storeId.Add(long.Parse(s), (string)tc.Session.ExecuteScalar(standardDom));
                        }
                    }
                }
                tc.Commit();
            }
            return storeId;
        }

        protected override DQueryDom GetQueryDom()
        {
            DQueryDom result = base.GetQueryDom();
            // Organization filtering is applied first. Clearing the columns then drops the base
            // select list while keeping the filters on the dom.
            result = AuthorizeUtil.AddOrganizationAuthorising(result, new string[] { "Dept_Organization_ID", "Staff_Organization_ID", "SystemSign_Organization_ID" });
            result.Columns.Clear();
            string[] standardcolumns = new string[] { 
                "Goods_Name", 
                "Goods_Type" ,
                "Catalog33_Name" ,
                "Goods_MainUnit"
            };
            //增加分组查询
            foreach (string s in standardcolumns)
            {

                // Each descriptive column is both selected and grouped, as a grouped query
                // requires. It is also registered in ColumnNames for the grid.
                result.Columns.Add(DQSelectColumn.Field(s));
                result.GroupBy.Expressions.Add(DQExpression.Field(s));
                this.ColumnNames.Add(s);
            }
           
                // The packing ratio is grouped as well and gets the alias 装箱数.
                result.Columns.Add(DQSelectColumn.Field("Goods_SecondaryUnit1Ratio", "装箱数"));
                result.GroupBy.Expressions.Add(DQExpression.Field("Goods_SecondaryUnit1Ratio"));
                this.ColumnNames.Add("Goods_SecondaryUnit1Ratio");
            
                // Average price per main unit is the summed money divided by the summed main-unit
                // quantity. For example, 1200 over 100 gives 12. NullIfZero turns a zero quantity
                // into null, so the price becomes null rather than a division by zero.
                IDQSelectColumn dqs = DQSelectColumn.Create(DQExpression.Divide(DQExpression.Sum(DQExpression.Field("Order_Detail_Money")), DQExpression.NullIfZero(DQExpression.Sum(DQExpression.Field("Order_Detail_MainUnitNum")))), "销价");
                result.Columns.Add(dqs);
                this.ColumnNames.Add("销价");


                // The same average is computed per secondary unit, with the secondary-unit
                // quantity as the divisor.
                dqs = DQSelectColumn.Create(DQExpression.Divide(DQExpression.Sum(DQExpression.Field("Order_Detail_Money")), DQExpression.NullIfZero(DQExpression.Sum(DQExpression.Field("Order_Detail_SecondaryUnit1Num")))), "辅助单位价格");
                result.Columns.Add(dqs);
                this.ColumnNames.Add("辅助单位价格");


                // One pivot column per store sums SecondaryUnit1Num only over rows whose
                // OutStore_ID matches, since other rows give NULL. With stores {5:"A", 8:"B"}, a
                // row from store 8 adds only to column B. Store columns are also marked as sum
                // columns.
                Dictionary<long, string> stores = this.GetStoreID();
                foreach (KeyValuePair<long, string> s in stores)
                {
                    result.Columns.Add(DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(DQCondition.EQ("OutStore_ID", s.Key), DQExpression.Field("Order_Detail_SecondaryUnit1Num"), DQExpression.NULL)), s.Value));
                    this.ColumnNames.Add(s.Value);
                    this.SumColumnNames.Add(s.Value);
                }

                // These totals sum over every row the query returns, not only over rows of stores
                // that got a column.
                result.Columns.Add(DQSelectColumn.Sum("Order_Detail_SecondaryUnit1Num", "合计"));
                this.SumColumnNames.Add("SUM(Order_Detail_SecondaryUnit1Num)");
                this.ColumnNames.Add("SUM(Order_Detail_SecondaryUnit1Num)");
                result.Columns.Add(DQSelectColumn.Sum("Order_Detail_Money", "总金额"));
                this.ColumnNames.Add("SUM(Order_Detail_Money)");
                this.SumColumnNames.Add("SUM(Order_Detail_Money)");
                AuthorizeUtil.AddOrganizationAuthorising(result, new string[] { "Buyer_Organization_ID", "ProductionUnit_Organization_ID", "AccountingUnit_Organization_ID", "HeadOffice_Organization_ID" });
                // The bill-date rule is applied against OrderTime.
                SaleAuthorizeUtil.AddBillDateAuthorising(result, "OrderTime");
                return result;

        }

        /// <summary>
        /// Runs before each query, so the display checkboxes take effect on every search.
        /// </summary>
        protected override void BeforeStartQuery()
        {
            base.BeforeStartQuery();
            // FindByText returns null for a caption that is not in the list, which would throw
            // here. The captions must match those added in AddQueryControls.
            this.mDFGrid.AllowRowGroup = ShowTypeList.Items.FindByText("合并单元格").Selected;
            this.mDFGrid.AllowPaging = ShowTypeList.Items.FindByText("分页").Selected;
        }
    }
}
