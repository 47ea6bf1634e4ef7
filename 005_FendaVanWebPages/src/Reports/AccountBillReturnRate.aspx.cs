/*
 * Builds a return-rate report page: a query form of filters and display options, a grouped
 * aggregate query built from the fields the user ticks, and a result grid that shows the two rate
 * columns as percentages. AddQueryControls lays out the filters and the field and format checkbox
 * lists and binds each filter to mQueryContainer. GetQueryDom then copies the tree-filter
 * selections into container parameters and asks the base class for the query. It replaces the
 * query's columns with one column per ticked field and applies organisation and bill-date
 * authorisation. CreateQueryResult installs a row filter that rewraps the rate values once results
 * arrive.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Linq;
using FendaVan.Sale.BO.Views;
using Forks.EnterpriseServices.DataForm;
using FendaVan.WPFFrameworks;
using Forks.Utils;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.Web.Pages.Utils;
using FendaVan.WebControls2;
using FendaVan.WebControls2.QBELinks;
using FendaVan.Sale.BL;
using FendaVan.Sale;
using FendaVan.Web.Pages;
namespace FendaVan.Web.Pages.Reports {
    /// <summary>
    /// 退货率分析
    /// </summary>
    public class AccountBillReturnRate : ReportPageAuthorized<AccountBillReturnRate_View> {
        /// <summary>
        /// Ticked output columns. Each item's value is either a view field name or one of the
        /// computed keys SaleNum, NumRate, SaleMoney and MoneyRate, which GetQueryDom turns into
        /// aggregate expressions.
        /// </summary>
        private CheckBoxList ShowFieldList;
        /// <summary>
        /// Holds the two display options, "合并单元格" and "分页". GetQueryDom finds them by their text,
        /// so renaming either item breaks that lookup.
        /// </summary>
        private CheckBoxList ShowTypeList;
        
        /// <summary>
        /// Page title. RoleName is built from it, so changing this text also changes the role name.
        /// </summary>
        protected override string Caption {
            get {
                return "退货率分析";
            }
        }
        /// <summary>
        /// Evaluates to "财务报表.退货率分析", the role name this authorised report page exposes.
        /// </summary>
        protected override string RoleName {
            get {
                return "财务报表." + Caption;
            }
        }

        /// <summary>
        /// The export flag is set before the base initialisation runs, so it is already on while
        /// the base class builds the form.
        /// </summary>
        protected override void InitForm(HtmlForm form) {
            EnableExcelExport = true;
            base.InitForm(form);
        }
        /// <summary>
        /// Uses one auto column, so the grid's columns follow whatever columns the query returns.
        /// GetQueryDom clears the grid and calls this again on each query.
        /// </summary>
        protected override void CreateGridColumns(FendaVan.WebControls2.DFBrowseGrid grid) {
            grid.Columns.Add(new DFBrowseGridAutoColumn());
        }

        /// <summary>
        /// These six choice boxes are kept as fields because GetQueryDom reads their DisplayValue
        /// twice: once to set container parameters and once to choose tree-column depth. The other
        /// filters are only held by the query container.
        /// </summary>
        private DFChoiceBox DeptSelect;
        private DFChoiceBox GoodsClassSelect;
        private DFChoiceBox Catalog33Select;
        private DFChoiceBox Catalog34Select;
        private DFChoiceBox BuyerClassSelect;
        private DFChoiceBox ZoneSelect;
        /// <summary>
        /// Uses a 4-column, 15-row table. Columns 0–1 hold the 11 multi-select filters, columns 2–3
        /// hold 13 date and text filters, and the last two rows hold the checkbox lists. Each label
        /// is placed at rowIndex to rowIndex + 1 and its control at rowIndex to ++rowIndex, so the
        /// pair shares one row and the counter then moves down.
        /// </summary>
        protected override void AddQueryControls(VLayoutPanel vPanel) {
            TableLayoutPanel tableLayOutPanel = new TableLayoutPanel(4, 15);
            vPanel.Add(tableLayOutPanel);
            // Counts rows for the left-hand filter column. After the 11 multi-select filters it
            // stands at 11.
            int rowIndex = 0;
            tableLayOutPanel.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["Dept_ID"], 4));
            // Each multi-select link is registered in mQueryContainer under the field name, and
            // its converter parses selected values with long.Parse. Values must therefore be
            // numeric ids; long.Parse throws a FormatException for anything else.
            DeptSelect = tableLayOutPanel.Add(1, 2, rowIndex, ++rowIndex,
                    (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(
                    QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Dept_ID"], "授权部门"),
                    s => long.Parse(s)), "Dept_ID"));
            tableLayOutPanel.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["Zone_ID"], 4));
            ZoneSelect = tableLayOutPanel.Add(1, 2, rowIndex, ++rowIndex,
                    (DFChoiceBox)(mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(
                    QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Zone_ID"], "地区全部"),
                    s => long.Parse(s)), "Zone_ID")));
            tableLayOutPanel.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["Staff_ID"], 4));
            tableLayOutPanel.Add(1, 2, rowIndex, ++rowIndex, mQueryContainer.AddLink(
                new ChoiceBoxMultiSelectLink(
                        QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Staff_ID"], "授权员工"),
                    s => long.Parse(s)), "Staff_ID"));

            tableLayOutPanel.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["Buyer_ID"], 4));
            tableLayOutPanel.Add(1, 2, rowIndex, ++rowIndex, mQueryContainer.AddLink(
               new ChoiceBoxMultiSelectLink(
                       QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Buyer_ID"], "授权购货客户"),
                   s => long.Parse(s)), "Buyer_ID"));
            tableLayOutPanel.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["BuyerClass_ID"], 4));
            BuyerClassSelect = tableLayOutPanel.Add(1, 2, rowIndex, ++rowIndex,
                    (DFChoiceBox)(mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(
                    QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["BuyerClass_ID"], "客户分类全部"),
                    s => long.Parse(s)), "BuyerClass_ID")));
            tableLayOutPanel.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["Goods_ID"], 4));
            tableLayOutPanel.Add(1, 2, rowIndex, ++rowIndex, mQueryContainer.AddLink(
                new ChoiceBoxMultiSelectLink(
                        QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Goods_ID"], "存货"),
                    s => long.Parse(s)), "Goods_ID"));
            tableLayOutPanel.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["GoodsClass_ID"], 4));
            GoodsClassSelect = tableLayOutPanel.Add(1, 2, rowIndex, ++rowIndex,
                    (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(
                    QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["GoodsClass_ID"], "存货分类全部"),
                    s => long.Parse(s)), "GoodsClass_ID"));
            tableLayOutPanel.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["Catalog33_ID"], 4));
            // The two catalog filters use the "树形分类" source narrowed by a tree-category type name:
            // the 存货品牌 type here and the 产品线 type for Catalog34. Otherwise they are set up the
            // same way as the other tree filters.
            Catalog33Select = tableLayOutPanel.Add(1, 2, rowIndex, ++rowIndex,
                    (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(
                    QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Catalog33_ID"], "树形分类",
                    FendaVan.Sale.NamedValueTemplate.树形分类类型_Sale.存货品牌.Name, true),
                    s => long.Parse(s)), "Catalog33_ID"));
            tableLayOutPanel.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["Catalog34_ID"], 4));
            Catalog34Select = tableLayOutPanel.Add(1, 2, rowIndex, ++rowIndex,
                    (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(
                    QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Catalog34_ID"], "树形分类",
                    FendaVan.Sale.NamedValueTemplate.树形分类类型_Sale.产品线.Name, true),
                    s => long.Parse(s)), "Catalog34_ID"));
            tableLayOutPanel.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["Store_ID"], 4));
            tableLayOutPanel.Add(1, 2, rowIndex, ++rowIndex, mQueryContainer.AddLink(
                new ChoiceBoxMultiSelectLink(
                        QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Store_ID"], "授权仓库"),
                    s => long.Parse(s)), "Store_ID"));
            tableLayOutPanel.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["AccountingUnit_ID"], 4));
            tableLayOutPanel.Add(1, 2, rowIndex, ++rowIndex, mQueryContainer.AddLink(
                new ChoiceBoxMultiSelectLink(
                        QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["AccountingUnit_ID"], "授权会计单位"),
                    s => long.Parse(s)), "AccountingUnit_ID"));

            // Restarts at row 0 to fill the right-hand column beside the filters already placed.
            // Its 13 entries leave rowIndex at 13, past the 11 rows used on the left.
            rowIndex = 0;
            tableLayOutPanel.Add(2, 3, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["OrderTime"], 4));
            // Only OrderTime uses a TimeRange, and it is passed today's date at midnight. The
            // other ranges are DateRange calls given no such value.
            tableLayOutPanel.Add(3, 4, rowIndex, ++rowIndex,
                  QueryCreator.TimeRange(mDFInfo.Fields["OrderTime"], mQueryContainer
                  , "minOrderTime", "maxOrderTime", DateTime.Now.Date));

            tableLayOutPanel.Add(2, 3, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["LoadTime"], 4));
            tableLayOutPanel.Add(3, 4, rowIndex, ++rowIndex,
                  QueryCreator.DateRange(mDFInfo.Fields["LoadTime"], mQueryContainer
                  , "minLoadTime", "maxLoadTime"));

            tableLayOutPanel.Add(2, 3, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["ArriveTime"], 4));
            tableLayOutPanel.Add(3, 4, rowIndex, ++rowIndex,
                  QueryCreator.DateRange(mDFInfo.Fields["ArriveTime"], mQueryContainer
                  , "minArriveTime", "maxArriveTime"));
           
            tableLayOutPanel.Add(2, 3, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["EntryTime"], 4));
            tableLayOutPanel.Add(3, 4, rowIndex, ++rowIndex,
                  QueryCreator.DateRange(mDFInfo.Fields["EntryTime"], mQueryContainer
                  , "minEntryTime", "maxEntryTime"));

            tableLayOutPanel.Add(2, 3, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["CreateDate"], 4));
            tableLayOutPanel.Add(3, 4, rowIndex, ++rowIndex,
                 QueryCreator.DateRange(mDFInfo.Fields["CreateDate"], mQueryContainer
                 , "minCreateDate", "maxCreateDate"));

            tableLayOutPanel.Add(2, 3, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["AccountBill_ID"], 4));
            // Text filters are added directly to the container under their field name, not through
            // a multi-select link.
            tableLayOutPanel.Add(3, 4, rowIndex, ++rowIndex,
                mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["AccountBill_ID"]), "AccountBill_ID"));

            tableLayOutPanel.Add(2, 3, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["SaleOutStore_ID"], 4));
            tableLayOutPanel.Add(3, 4, rowIndex, ++rowIndex,
                mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["SaleOutStore_ID"]), "SaleOutStore_ID"));

            tableLayOutPanel.Add(2, 3, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["Order_ID"], 4));
            tableLayOutPanel.Add(3, 4, rowIndex, ++rowIndex,
                mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["Order_ID"]), "Order_ID"));

            tableLayOutPanel.Add(2, 3, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["Contract_ID"], 4));
            tableLayOutPanel.Add(3, 4, rowIndex, ++rowIndex,
                mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["Contract_ID"]), "Contract_ID"));

            tableLayOutPanel.Add(2, 3, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["TechnicalDescribe"], 4));
            tableLayOutPanel.Add(3, 4, rowIndex, ++rowIndex,
                mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["TechnicalDescribe"]), "TechnicalDescribe"));

            tableLayOutPanel.Add(2, 3, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["DetailRemark"], 4));
            tableLayOutPanel.Add(3, 4, rowIndex, ++rowIndex,
                mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["DetailRemark"]), "DetailRemark"));
           
            tableLayOutPanel.Add(2, 3, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["Remark"], 4));
            tableLayOutPanel.Add(3, 4, rowIndex, ++rowIndex,
                mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["Remark"]), "Remark"));

            tableLayOutPanel.Add(2, 3, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["Labels"], 4));
            tableLayOutPanel.Add(3, 4, rowIndex, ++rowIndex,
                mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["Labels"]), "Labels"));

            // The display-field row begins at rowIndex 13. Its checkbox list spans columns 1 to 4,
            // so six items fit in each row of the list.
            tableLayOutPanel.Add(0, 1, rowIndex, rowIndex + 1, new SimpleLabel("显示字段", 4), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));

            this.ShowFieldList = new CheckBoxList();
            this.ShowFieldList.RepeatColumns = 6;
            this.ShowFieldList.RepeatDirection = RepeatDirection.Horizontal;
            tableLayOutPanel.Add(1, 4, rowIndex, ++rowIndex, this.ShowFieldList);
            // Most items take their visible text from the field's Prompt, and each value is the
            // field name that the switch in GetQueryDom acts on.
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["AccountBill_ID"].Prompt, "AccountBill_ID"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["SaleOutStore_ID"].Prompt, "SaleOutStore_ID"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Order_ID"].Prompt, "Order_ID"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Contract_ID"].Prompt, "Contract_ID"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["AccountingUnit_Name"].Prompt, "AccountingUnit_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["OrderTime"].Prompt, "OrderTime"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["ArriveTime"].Prompt, "ArriveTime"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["EntryTime"].Prompt, "EntryTime"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["CreateDate"].Prompt, "CreateDate"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Dept_Name"].Prompt, "Dept_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Zone_Name"].Prompt, "Zone_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Staff_Name"].Prompt, "Staff_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BuyerClass_Name"].Prompt, "BuyerClass_Name"));
            // Uses literal text for the buyer id rather than a field prompt. As an ordinary field,
            // it becomes a grouped column.
            ShowFieldList.Items.Add(new ListItem("购货客户编号", "Buyer_ID"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Buyer_Name"].Prompt, "Buyer_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Store_Name"].Prompt, "Store_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["LoadTime"].Prompt, "LoadTime"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Remark"].Prompt, "Remark"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Labels"].Prompt, "Labels"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["GoodsClass_Name"].Prompt, "GoodsClass_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Catalog33_Name"].Prompt, "Catalog33_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Catalog34_Name"].Prompt, "Catalog34_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Name"].Prompt, "Goods_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Type"].Prompt, "Goods_Type"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["SecondaryUnit1"].Prompt, "SecondaryUnit1"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["SecondaryUnit1Num"].Prompt, "SecondaryUnit1Num"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Unit"].Prompt, "Unit"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["UnitNum"].Prompt, "UnitNum"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Price"].Prompt, "Price"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Money"].Prompt, "Money"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Rebate"].Prompt, "Rebate"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["RebatedMoney"].Prompt, "RebatedMoney"));
            // These four values are not view fields. GetQueryDom builds them from conditional sums
            // keyed on SystemSign_ID.
            ShowFieldList.Items.Add(new ListItem("销售数量", "SaleNum"));
            ShowFieldList.Items.Add(new ListItem("退货率/数量", "NumRate"));
            ShowFieldList.Items.Add(new ListItem("销售金额", "SaleMoney"));
            ShowFieldList.Items.Add(new ListItem("退货率/折扣后金额", "MoneyRate"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["TechnicalDescribe"].Prompt, "TechnicalDescribe"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["DetailRemark"].Prompt, "DetailRemark"));

            // The format row is rowIndex 14, the last of the table's 15 rows, so any new filter
            // row needs a larger table.
            tableLayOutPanel.Add(0, 1, rowIndex, rowIndex + 1, new SimpleLabel("显示格式", 4), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));

            this.ShowTypeList = new CheckBoxList();
            this.ShowTypeList.RepeatColumns = 6;
            this.ShowTypeList.RepeatDirection = RepeatDirection.Horizontal;
            tableLayOutPanel.Add(1, 2, rowIndex, ++rowIndex, this.ShowTypeList);
            // Both lists are registered in mQueryControls under their label text as well as being
            // placed in the layout.
            mQueryControls.Add("显示格式", this.ShowTypeList);
            mQueryControls.Add("显示字段", this.ShowFieldList);
            // Default format settings: merged cells start off and paging starts on.
            ListItem lis;
            lis = new ListItem("合并单元格");
            lis.Selected = false;
            ListItem ls;
            ls = new ListItem("分页");
            ls.Selected = true;
            this.ShowTypeList.Items.Add(lis);
            this.ShowTypeList.Items.Add(ls);
        }
        /// <summary>
        /// Builds the report query. Steps run in order: tree-filter parameters are set before the
        /// base query is created, the base columns are swapped for the ticked fields, authorisation
        /// is added, and the grid is reset to match the new columns.
        /// </summary>
        protected override DQueryDom GetQueryDom() {
            {
                // Passes the selected display value of each tree filter into the container as a
                // named parameter. This happens before base.GetQueryDom, which builds its query
                // from the same container.
                Sale.BL.Util.SetContainerParameters(
                   mQueryContainer, "Dept", DeptSelect.DisplayValue);
            }
            {
                Sale.BL.Util.SetContainerParameters(
                   mQueryContainer, "GoodsClass", GoodsClassSelect.DisplayValue);
            }
            {
                Sale.BL.Util.SetContainerParameters(
                   mQueryContainer, "Catalog33", Catalog33Select.DisplayValue);
            }
            {
                Sale.BL.Util.SetContainerParameters(
                   mQueryContainer, "Catalog34", Catalog34Select.DisplayValue);
            }
            {
                Sale.BL.Util.SetContainerParameters(
                   mQueryContainer, "BuyerClass", BuyerClassSelect.DisplayValue);
            }
            {
                Sale.BL.Util.SetContainerParameters(
                   mQueryContainer, "Zone", ZoneSelect.DisplayValue);
            }
            // The base query is filtered by organisation on the department and staff organisation
            // fields.
            DQueryDom query = base.GetQueryDom();
            query = AuthorizeUtil.AddOrganizationAuthorising(query
               , "Dept_Organization_ID", "Staff_Organization_ID");
            // The base column list is discarded so that only the ticked fields appear, in the
            // order of ShowFieldList.
            query.Columns.Clear();
            // Position of the next result column. Aggregate columns record this position in
            // SumColumnsIndex, so it must stay in step with the columns actually added.
            int columnIndex = 0;

            #region 构建要显示的字段

            // Unticked items add nothing and do not advance columnIndex.
            foreach (ListItem item in this.ShowFieldList.Items) {
                if (item.Selected) {
                    switch (item.Value) {
                        case "Dept_Name":
                            // Tree columns get a depth from GetDepth using the tree's depth
                            // setting and the filter's current selection. columnIndex is passed by
                            // reference so the helper can change it.
                            Sale.BL.Util.AddTreeColumn(query, "Dept", GetDepth(Dept_TreeDepth, DeptSelect.DisplayValue), ref columnIndex);
                            break;
                        case "GoodsClass_Name":
                            Sale.BL.Util.AddTreeColumn(query, "GoodsClass", GetDepth(GoodsClass_TreeDepth, GoodsClassSelect.DisplayValue), ref columnIndex);
                            break;
                        case "BuyerClass_Name":
                            Sale.BL.Util.AddTreeColumn(query, "BuyerClass", GetDepth(BuyerClass_TreeDepth, BuyerClassSelect.DisplayValue), ref columnIndex);
                            break;
                        case "Zone_Name":
                            Sale.BL.Util.AddTreeColumn(query, "Zone", GetDepth(Zone_TreeDepth, ZoneSelect.DisplayValue), ref columnIndex);
                            break;
                        case "Catalog33_Name":
                            Sale.BL.Util.AddTreeColumn(query, "Catalog33", GetDepth(Catalog33_TreeDepth, Catalog33Select.DisplayValue), ref columnIndex);
                            break;
                        case "Catalog34_Name":
                            Sale.BL.Util.AddTreeColumn(query, "Catalog34", GetDepth(Catalog34_TreeDepth, Catalog34Select.DisplayValue), ref columnIndex);
                            break;
                        // A plain sum over all rows, with no SystemSign_ID condition, and it is
                        // not grouped.
                        case "RebatedMoney":
                            query.Columns.Add(DQSelectColumn.Sum(item.Value));
                            SumColumnsIndex.Add(columnIndex);
                            break;
                        case "UnitNum":
                            // Sums UnitNum only where SystemSign_ID equals 2; other rows give no
                            // value in the case. These are the same rows the return-rate
                            // numerators add up.
                            var UnitNumColumn = DQSelectColumn.Create(
                                    DQExpression.Sum(DQExpression.LogicCase(DQExpression.EQ(DQExpression.Field("SystemSign_ID"), DQExpression.Value(2)), DQExpression.Field("UnitNum"))), "报价数量");
                            query.Columns.Add(UnitNumColumn);
                            SumColumnsIndex.Add(columnIndex);
                            break;
                        case "Money":
                            var moneyColumn = DQSelectColumn.Create(
                                    DQExpression.Sum(DQExpression.LogicCase(DQExpression.EQ(DQExpression.Field("SystemSign_ID"), DQExpression.Value(2)), DQExpression.Field("Money"))), "金额");
                            query.Columns.Add(moneyColumn);
                            SumColumnsIndex.Add(columnIndex);
                            break;
                        // Same conditional sum as UnitNum, but over rows whose SystemSign_ID
                        // equals 1, which are the return-rate denominators.
                        case "SaleNum":
                            var sumUNitNumColumn = DQSelectColumn.Create(
                                DQExpression.Sum(DQExpression.LogicCase(DQExpression.EQ(DQExpression.Field("SystemSign_ID"), DQExpression.Value(1)), DQExpression.Field("UnitNum"))), "销售报价数量");
                                    query.Columns.Add(sumUNitNumColumn);
                                    SumColumnsIndex.Add(columnIndex);
                                    break;
                        // Divides the sign-2 UnitNum sum by the sign-1 sum. Example: 5 and 50 give
                        // 0.1. A sign-1 sum of 0 becomes NULL through NullIfZero, so the ratio is
                        // NULL instead of a division error.
                        case "NumRate":
                            var inreturnUNitNumexpression = DQExpression.Sum(DQExpression.LogicCase
                                (DQExpression.EQ(DQExpression.Field("SystemSign_ID"), DQExpression.Value(2)), DQExpression.Field("UnitNum")));
                            // The column name "退货率/报价数量" must match the name the DataFilter looks
                            // for in CreateQueryResult. The checkbox text "退货率/数量" is not what it
                            // matches.
                            var UnitNumRateColumn = DQSelectColumn.Create(
                                    DQExpression.Divide(inreturnUNitNumexpression,
                                DQExpression.NullIfZero(DQExpression.Sum(DQExpression.LogicCase(DQExpression.EQ(DQExpression.Field("SystemSign_ID"), DQExpression.Value(1)), DQExpression.Field("UnitNum"))))), "退货率/报价数量");
                            // Ratio columns are not added to SumColumnsIndex, so the footer does
                            // not add ratios together.
                            query.Columns.Add(UnitNumRateColumn);
                            break;
                        case "SaleMoney":
                            var saleMoneyColumn = DQSelectColumn.Create(
                                    DQExpression.Sum(DQExpression.LogicCase(DQExpression.EQ(DQExpression.Field("SystemSign_ID"), DQExpression.Value(1)), DQExpression.Field("Money"))), "销售金额");
                            query.Columns.Add(saleMoneyColumn);
                            SumColumnsIndex.Add(columnIndex);
                            break;
                        case "MoneyRate":
                            // Divides the sign-2 RebatedMoney sum by the sign-1 RebatedMoney sum,
                            // with the same NullIfZero guard. Example: 200 and 1000 give 0.2.
                            var inreturnReberMoneyexpression = DQExpression.Sum(DQExpression.LogicCase
                                (DQExpression.EQ(DQExpression.Field("SystemSign_ID"), DQExpression.Value(2)), DQExpression.Field("RebatedMoney")));
                            var RebatedMoneyRateColumn = DQSelectColumn.Create(
                                    DQExpression.Divide(inreturnReberMoneyexpression,
                                DQExpression.NullIfZero(DQExpression.Sum(DQExpression.LogicCase(DQExpression.EQ(DQExpression.Field("SystemSign_ID"), DQExpression.Value(1)), DQExpression.Field("RebatedMoney"))))), "退货率/折扣后金额");
                            query.Columns.Add(RebatedMoneyRateColumn);
                            break;
                        // Every ordinary field is both selected and grouped. The aggregate columns
                        // therefore total once per distinct combination of the ticked plain
                        // fields; ticking more of them gives finer rows.
                        default:
                            query.Columns.Add(DQSelectColumn.Field(item.Value));
                            query.GroupBy.Expressions.Add(DQExpression.Field(item.Value));
                            break;
                    }

                    // Advances once per ticked item after its column is added, including for the
                    // tree and ratio cases.
                    columnIndex++;
                }
            }
            // Adds organisation authorisation on the accounting unit, staff, buyer and department
            // organisation fields once the columns are built.
            AuthorizeUtil.AddOrganizationAuthorising(query, "AccountingUnit_Organization_ID", "Staff_Organization_ID", "Buyer_Organization_ID", "Dept_Organization_ID");
            // Limits results by the bill-date authorisation applied to EntryTime.
            SaleAuthorizeUtil.AddBillDateAuthorising(query, "EntryTime");
            #endregion
            // Clears and rebuilds the grid's columns on every query, so columns from an earlier
            // field selection do not remain.
            mResultGrid.Columns.Clear();
            CreateGridColumns(mResultGrid);
            // FindByText must find the exact item text set in AddQueryControls; otherwise the
            // lookup returns nothing and reading Selected fails.
            if (ShowTypeList.Items.FindByText("合并单元格").Selected) {
                mResultGrid.EnableRowsGroup = true;
            }
            else {
                mResultGrid.EnableRowsGroup = false;
            }
            if (ShowTypeList.Items.FindByText("分页").Selected) {
                mResultGrid.AllowPaging = true;
            }
            else {
                mResultGrid.AllowPaging = false;
            }

            return query;
        }

        /// <summary>
        /// The result grid is created by the base call, so the filter can only be attached after
        /// it.
        /// </summary>
        protected override void CreateQueryResult(VLayoutPanel vPanel) {
            base.CreateQueryResult(vPanel);
            // Runs over the returned table and rewraps the two ratio columns as Money<百分数>, so the
            // grid formats them as percentages.
            mResultGrid.DataFilter = tbl => {
                for (int i = 0; i < tbl.Rows.Count; i++) {
                    DFDataRow row = tbl.Rows[i];
                    Money<decimal>? number;
                    number = null;
                    Money<金额>? money;
                    money = null;
                    for (int k = 0; k < tbl.Columns.Count; k++) {
                        // Checks column names so that a ratio the user did not tick is left alone.
                        // Each row converts at most one cell per name.
                        if ("退货率/报价数量" == tbl.Columns[k].Name) {
                            // The cast assumes the cell holds a Money<decimal> or null. A NULL
                            // ratio, from a zero denominator, skips the conversion and stays
                            // empty.
                            number = (Money<decimal>?)row["退货率/报价数量"];
                            if (number != null) {
                                row["退货率/报价数量"] = (Money<百分数>)number.Value.Value;
                            }
                        }
                        if ("退货率/折扣后金额" == tbl.Columns[k].Name) {
                            // The money ratio is read as Money<金额>?, and only its underlying value
                            // is carried into the percentage type.
                            money = (Money<金额>?)row["退货率/折扣后金额"];
                            if (money != null) {
                                row["退货率/折扣后金额"] = (Money<百分数>)money.Value.Value;
                            }
                        }
                    }
                }
            };
        }

    }
}
