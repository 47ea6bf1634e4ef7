/* ==============================================================================
* 功能描述：CanUsedStoreAnalyse 
* ==============================================================================*/

using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using FendaVan.WPFFrameworks;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.WebControls2;
using FendaVan.WebControls2.QBELinks;
using FendaVan.Sale;
using FendaVan.Sale.BO;
using FendaVan.Sale.BO.Views;
using FendaVan.Web.Pages.Utils;
using FendaVan.Web.Pages.WebControls;
using FendaVan.Web.Pages.Tools;
using Forks.EnterpriseServices.SqlDoms;
using Forks.EnterpriseServices;
using NamedValueTemplate = FendaVan.Sale.NamedValueTemplate;

namespace FendaVan.Web.Pages.Reports
{
    using WebControls;
    /// <summary>
    /// 查询页面
    /// </summary>
    internal class CanUsedStoreAnalyse : FendaVan.Web.Pages.Reports.ReportPageAuthorized<CanUsedStore_AllPlus_View>
    {
        /// <summary>
        /// Kept as a field because GetQueryDom reads its DisplayValue to build the
        /// GetGoodsClassField parameter; it is only assigned in AddQueryControls, so that method
        /// must run before any query is built.
        /// </summary>
        private DFChoiceBox GoodsClassSelect;
        /// <summary>
        /// Catalog33Select and Catalog34Select are stored for the same reason as GoodsClassSelect:
        /// GetQueryDom turns their DisplayValue into the GetCatalog33Field and GetCatalog34Field
        /// parameters.
        /// </summary>
        private DFChoiceBox Catalog33Select;
        private DFChoiceBox Catalog34Select;
        /// <summary>
        /// The checked items of this list decide the shape of the result: plain field items become
        /// grouping columns, and the quantity items become summed columns.
        /// </summary>
        private CheckBoxList ShowFieldList;
        /// <summary>
        /// Holds display options only; GetQueryDom looks up its "合并单元格" item by text to switch row
        /// grouping on the result grid.
        /// </summary>
        private CheckBoxList ShowTypeList;
        /// <summary>
        /// Page title; RoleName is built from it, so changing this text also changes the role name
        /// that is checked.
        /// </summary>
        protected override string Caption
        {
            get { return "可用库存分析"; }
        }
        /// <summary>
        /// Concatenates the report group prefix with Caption, giving "储运报表.可用库存分析".
        /// </summary>
        protected override string RoleName
        {
            get { return "储运报表." + Caption; }
        }
        /// <summary>
        /// 初始化页面时，此方法主要用于显示一些额外的控件，如表格顶部的工具条。
        /// </summary>
        protected override void InitForm(HtmlForm form)
        {
            // Set before base.InitForm runs so the base setup already sees export as enabled when
            // it builds the form.
            this.EnableExcelExport = true;
            base.InitForm(form);
        }
        protected override void CreateGridColumns(FendaVan.WebControls2.DFBrowseGrid grid)
        {
            // One auto column that lays out whatever columns the query returns; GetQueryDom clears
            // the grid and calls this again on every query so the columns follow the chosen
            // fields.
            grid.Columns.Add(new FendaVan.WebControls2.DFBrowseGridAutoColumn());   
        }
        protected override void AddQueryControls(VLayoutPanel vPanel)
        {        
            // typePanel sits in one cell of the 1x2 table and later receives the goods tree
            // condition control.
            HLayoutPanel typePanel = new HLayoutPanel();
            TableLayoutPanel buttonTablePanel = new TableLayoutPanel(1, 2);
            buttonTablePanel.Add(0, 1, 0, 1, typePanel);

            // Every key passed to clp.Add below must match a name in the AutoLayoutFieldConfig
            // list at the end of this method, which fixes the display order.
            CustomLayoutPanel clp = new CustomLayoutPanel("infor");
            clp.EnableCustom = true;
            string acc = "AccountingUnit_ID";
            // Multi-select filter; each selected value is converted with long.Parse, so a
            // non-numeric value raises a FormatException when the link converts it.
            clp.Add(acc, new DFLabel(mDFInfo.Fields[acc], 4)
                        , mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields[acc], "授权会计单位全部"), s => long.Parse(s)), acc),false);

            string store = "Store_ID";
            clp.Add(store, new DFLabel(mDFInfo.Fields[store], 4)
                         , mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields[store], "授权仓库全部"), s => long.Parse(s)), store),false);

            // Unlike the ID filters, the selected cargo space values are passed on unchanged as
            // strings (s => s).
            clp.Add("CargoSpace", new DFLabel(mDFInfo.Fields["CargoSpace"], 4)
                          , mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["CargoSpace"], "Sale_货位"), s => s), "CargoSpace"), false);

            //生产日期
            clp.Add("BeginProduceTime", new DFLabel(mDFInfo.Fields["BeginProduceTime"], 4),
                        QueryCreator.TimeRange(mDFInfo.Fields["BeginProduceTime"], mQueryContainer, "MinBeginProduceTime", "MaxBeginProduceTime"), false);

            // Single-select box registered in mQueryContainer under "GoodsClass_ID" and also kept
            // in GoodsClassSelect for GetQueryDom.
            GoodsClassSelect = mQueryContainer.Add(QueryCreator.DFChoiceBox(mDFInfo.Fields["GoodsClass_ID"], "存货分类全部"), "GoodsClass_ID");
            clp.Add("GoodsClass_ID", new DFLabel(mDFInfo.Fields["GoodsClass_ID"], 4), GoodsClassSelect);

            // Tree-category chooser restricted to the brand tree type; EnableInputArgument lets
            // the box take that input argument.
            Catalog33Select = mQueryContainer.Add(QueryCreator.DFChoiceBox(mDFInfo.Fields["Catalog33_ID"], "树形分类", NamedValueTemplate.树形分类类型_Sale.存货品牌.Name), "Catalog33_ID");
            Catalog33Select.EnableInputArgument = true;
            clp.Add("Catalog33_ID", new DFLabel(mDFInfo.Fields["Catalog33_ID"], 4), Catalog33Select);

            // Same as Catalog33Select but restricted to the product-line tree type.
            Catalog34Select = mQueryContainer.Add(QueryCreator.DFChoiceBox(mDFInfo.Fields["Catalog34_ID"], "树形分类", NamedValueTemplate.树形分类类型_Sale.产品线.Name), "Catalog34_ID");
            Catalog34Select.EnableInputArgument = true;
            clp.Add("Catalog34_ID", new DFLabel(mDFInfo.Fields["Catalog34_ID"], 4), Catalog34Select);

            // Goods filter; selected values are parsed to long like the accounting unit and store
            // filters.
            string gd = "Goods_ID";
            clp.Add(gd, new DFLabel(mDFInfo.Fields[gd], 4),
                mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields[gd], "存货全部"), s => long.Parse(s)), gd), false);

            // Batch-number filter; values are parsed to long as well.
            string batchNo = "BatchNo_ID";
            clp.Add(batchNo, new DFLabel(mDFInfo.Fields[batchNo], 4),
               mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields[batchNo], "Sale_批号全部"), s => long.Parse(s)), batchNo), false);


            // Free-text filters on the goods name and code, registered under their field names.
            clp.Add("Goods_Name", new DFLabel(mDFInfo.Fields["Goods_Name"], 4),
                mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["Goods_Name"]), "Goods_Name"));

            clp.Add("Goods_Code", new DFLabel(mDFInfo.Fields["Goods_Code"], 4),
                mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["Goods_Code"]), "Goods_Code"));

            // Alias for the Goods table. The tree condition below joins the query to it.
            JoinAlias goods = new JoinAlias(typeof(Goods));
            // Registered under "$tree_GoodsClass" and placed in typePanel rather than in the
            // custom layout.
            mQueryContainer.Add(typePanel.Add(new WebControls.EntityTreeQbe(DmoTypeIDAttribute.GetID(typeof(Goods)), goods, "添加存货分类条件")
            {
                // Inner join from the root source's Goods_ID to Goods.ID. Because it is an inner
                // join, rows with no matching Goods record drop out once this alias is added.
                AddAlias = dom => dom.From.AddJoin(JoinType.Inner, new DQDmoSource(goods),
                                DQCondition.EQ(dom.From.RootSource.Alias, "Goods_ID", goods, "ID"))
            }), "$tree_GoodsClass");


            clp.Add("Goods_DisplayName", new DFLabel(mDFInfo.Fields["Goods_DisplayName"], 4),
                mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["Goods_DisplayName"]), "Goods_DisplayName"));

            // Four items per row, laid out horizontally.
            ShowFieldList = new CheckBoxList();
            ShowFieldList.RepeatColumns = 4;
            ShowFieldList.RepeatDirection = RepeatDirection.Horizontal;
            // For these dimension items the text is the field prompt and the value is the field
            // name. None of these values matches a switch case in GetQueryDom, so each one falls
            // to the default branch and becomes a grouping column.
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["AccountingUnit_Name"].Prompt, "AccountingUnit_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Store_Code"].Prompt, "Store_Code"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Store_Name"].Prompt, "Store_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["CargoSpace"].Prompt, "CargoSpace"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BeginProduceTime"].Prompt, "BeginProduceTime"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["GoodsClass_Name"].Prompt, "GoodsClass_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Catalog33_Name"].Prompt, "Catalog33_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Catalog34_Name"].Prompt, "Catalog34_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Code"].Prompt, "Goods_Code"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Name"].Prompt, "Goods_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Type"].Prompt, "Goods_Type"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_MainUnit"].Prompt, "Goods_MainUnit"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_SecondaryUnit1"].Prompt, "Goods_SecondaryUnit1"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_DisplayName"].Prompt, "Goods_DisplayName"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BatchNo_Name"].Prompt, "BatchNo_Name"));
            // These items are built from text only, so an ASP.NET ListItem's Value returns the
            // same text. That is why the switch in GetQueryDom can match on the Chinese captions;
            // renaming any item here without changing its case sends it to the default branch as a
            // field name.
            ShowFieldList.Items.Add(new ListItem("当前库存辅数量"));
            ShowFieldList.Items.Add(new ListItem("当前库存数量"));
            ShowFieldList.Items.Add(new ListItem("当前可用库存辅数量"));
            ShowFieldList.Items.Add(new ListItem("当前可用库存数量"));
            ShowFieldList.Items.Add(new ListItem("未审核成品入库单辅数量"));
            ShowFieldList.Items.Add(new ListItem("未审核成品入库单数量"));
            ShowFieldList.Items.Add(new ListItem("未审核调入单辅数量"));
            ShowFieldList.Items.Add(new ListItem("未审核调入单数量"));
            ShowFieldList.Items.Add(new ListItem("未审核其他入库单辅数量"));
            ShowFieldList.Items.Add(new ListItem("未审核其他入库单数量"));
            ShowFieldList.Items.Add(new ListItem("待入库辅数量小计"));
            ShowFieldList.Items.Add(new ListItem("待入库数量小计"));
            ShowFieldList.Items.Add(new ListItem("未审核销售订单辅数量"));
            ShowFieldList.Items.Add(new ListItem("未审核销售订单数量"));
            ShowFieldList.Items.Add(new ListItem("已审核未转出库销售订单辅数量"));
            ShowFieldList.Items.Add(new ListItem("已审核未转出库销售订单数量"));
            ShowFieldList.Items.Add(new ListItem("未审核销售出库单辅数量"));
            ShowFieldList.Items.Add(new ListItem("未审核销售出库单数量"));
            ShowFieldList.Items.Add(new ListItem("未审核调出单辅数量"));
            ShowFieldList.Items.Add(new ListItem("未审核调出单数量"));
            ShowFieldList.Items.Add(new ListItem("未审核其他出库单辅数量"));
            ShowFieldList.Items.Add(new ListItem("未审核其他出库单数量"));
            ShowFieldList.Items.Add(new ListItem("待出库辅数量小计"));
            ShowFieldList.Items.Add(new ListItem("待出库数量小计"));
            // The "ShowFieldList" key ties this row to its AutoLayoutFieldConfig entry.
            clp.Add("ShowFieldList", new FendaVan.WebControls2.SimpleLabel("显示字段", 4), ShowFieldList);
            // Six items per row, laid out horizontally.
            ShowTypeList = new CheckBoxList();
            ShowTypeList.RepeatColumns = 6;
            ShowTypeList.RepeatDirection = RepeatDirection.Horizontal;
            clp.Add("ShowTypeList", new FendaVan.WebControls2.SimpleLabel("显示格式", 4), ShowTypeList);
            // Both lists are also registered in mQueryControls under their display names.
            mQueryControls.Add("显示格式", ShowTypeList);
            mQueryControls.Add("显示字段", ShowFieldList);

            // This is the only display option, and it starts unchecked. GetQueryDom finds it by
            // this exact text, so the text must stay the same in both places.
            ListItem it4 = new ListItem("合并单元格");
            it4.Selected = false;
            ShowTypeList.Items.Add(it4);

            // Two-column layout; the order of these items is the on-screen order of the query
            // fields.
            var config = new AutoLayoutConfig();
            config.Cols = 2;
            config.Items.Add(new AutoLayoutFieldConfig("AccountingUnit_ID"));
            config.Items.Add(new AutoLayoutFieldConfig("Store_ID"));
            config.Items.Add(new AutoLayoutFieldConfig("CargoSpace"));
            config.Items.Add(new AutoLayoutFieldConfig("BeginProduceTime"));
            config.Items.Add(new AutoLayoutFieldConfig("GoodsClass_ID"));
            config.Items.Add(new AutoLayoutFieldConfig("Catalog33_ID"));
            config.Items.Add(new AutoLayoutFieldConfig("Catalog34_ID"));
            config.Items.Add(new AutoLayoutFieldConfig("Goods_ID"));
            config.Items.Add(new AutoLayoutFieldConfig("Goods_Name"));
            config.Items.Add(new AutoLayoutFieldConfig("Goods_Code"));
            config.Items.Add(new AutoLayoutFieldConfig("BatchNo_ID"));
            config.Items.Add(new AutoLayoutFieldConfig("Goods_DisplayName"));
            config.Items.Add(new AutoLayoutFieldConfig("ShowFieldList"));
            config.Items.Add(new AutoLayoutFieldConfig("ShowTypeList"));
            // The config must be assigned before CreateLayout so the layout uses this order.
            clp.Config = config;
            vPanel.Add(clp.CreateLayout());
            // The button table holding typePanel is added after the filter layout.
            vPanel.Add(buttonTablePanel);
        }


        /// <summary>
        /// Builds the report query from the selected display fields. Each checked dimension becomes
        /// a SELECT and GROUP BY field. Each checked quantity becomes a SUM column, and its index
        /// is recorded in SumColumnsIndex. A HAVING condition is collected from the summed
        /// quantities. Finally the grid columns are reset and the merge-cells option is applied.
        /// </summary>
        protected override DQueryDom GetQueryDom()
        {

            // These parameters are set before base.GetQueryDom is called, so anything that reads
            // them while the base query is built sees the current choice. Each one is the prefix
            // joined to the string returned by GetQueryField on the box's DisplayValue.
            mQueryContainer.Parameters["GetGoodsClassField"] = "GoodsClass_" + GoodsClassSelect.DisplayValue.GetQueryField();
            mQueryContainer.Parameters["GetCatalog33Field"] = "Catalog33_" + Catalog33Select.DisplayValue.GetQueryField();
            mQueryContainer.Parameters["GetCatalog34Field"] = "Catalog34_" + Catalog34Select.DisplayValue.GetQueryField();
            // The base query already holds the filters and any base columns. The columns added
            // below are appended after them.
            DQueryDom dqd = base.GetQueryDom();
            // Every having helper call writes this out value, so after the loop it holds the value
            // from the last checked quantity item. It stays false when no quantity item is
            // checked.
            bool isHavingAdd = false;
            // Seed expression: 1 <> 1 is false. Each helper call below replaces havingCondition
            // with its return value, and the result is added to Having only when isHavingAdd is
            // true.
            IDQExpression havingCondition = DQCondition.Or(DQExpression.InEQ(DQExpression.Value(1), DQExpression.Value(1)));
            // Items are visited in list order, not in the order the user checked them. Result
            // columns therefore follow the list order above.
            foreach (ListItem i in ShowFieldList.Items)
            {
                if (i.Selected)
                {
                    // Quantity captions choose a summed column. Any other value is treated as a
                    // field name.
                    switch (i.Value)
                    {
                        case "当前库存辅数量":
                            // Pattern used by most cases: CASE WHEN BillType = 6 THEN
                            // SecondaryUnit1Num ELSE NULL, then SUM. For rows (BillType 6, 5),
                            // (BillType 3, 7) and (BillType 6, 2), the group sums to 7, because
                            // SQL SUM skips the NULL. A group with no BillType 6 rows sums to
                            // NULL, not 0.
                            var col17 = DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(DQExpression.EQ(DQExpression.Field("BillType"), DQExpression.Value(6)), DQExpression.Field("SecondaryUnit1Num"), DQExpression.Value(null))), "当前库存|辅数量");
                            dqd.Columns.Add(col17);
                            // Passes the same BillType value and quantity field as the column
                            // above, so the having term is built from the same case expression.
                            havingCondition = havingCondition.AddHavingConditon_SumLogicCase("BillType", 6, "SecondaryUnit1Num", out isHavingAdd);
                            // Records where the new SUM column sits among all columns, including
                            // those from base.GetQueryDom. Add comes first so IndexOf finds it.
                            SumColumnsIndex.Add(dqd.Columns.IndexOf(col17));
                            break;
                        case "当前库存数量":
                            // Same as the secondary-unit case, but sums MainUnitNum for BillType
                            // 6.
                            var col18 = DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(DQExpression.EQ(DQExpression.Field("BillType"), DQExpression.Value(6)), DQExpression.Field("MainUnitNum"), DQExpression.Value(null))), "当前库存|数量");
                            dqd.Columns.Add(col18);
                            havingCondition = havingCondition.AddHavingConditon_SumLogicCase("BillType", 6, "MainUnitNum", out isHavingAdd);
                            SumColumnsIndex.Add(dqd.Columns.IndexOf(col18));
                            break;
                        case "当前可用库存辅数量":
                            // No case filter here: it sums SecondaryUnit1Num4Sum over every row in
                            // the group.
                            var col19 = DQSelectColumn.Create(DQExpression.Sum(DQExpression.Field("SecondaryUnit1Num4Sum")), "当前可用库存|辅数量");
                            dqd.Columns.Add(col19);
                            // Uses the plain-sum helper to match the unfiltered column.
                            havingCondition = havingCondition.AddHavingConditon_Sum("SecondaryUnit1Num4Sum", out isHavingAdd);
                            SumColumnsIndex.Add(dqd.Columns.IndexOf(col19));
                            break;
                        case "当前可用库存数量":
                            // Main-unit counterpart of the previous case, summing MainUnitNum4Sum
                            // over all rows.
                            var col20 = DQSelectColumn.Create(DQExpression.Sum(DQExpression.Field("MainUnitNum4Sum")), "当前可用库存|数量");
                            dqd.Columns.Add(col20);
                            havingCondition = havingCondition.AddHavingConditon_Sum("MainUnitNum4Sum", out isHavingAdd);
                            SumColumnsIndex.Add(dqd.Columns.IndexOf(col20));
                            break;
                        case "未审核成品入库单辅数量":
                            // Each pending-inbound column is captioned with the "待入库|" prefix.
                            // This case sums SecondaryUnit1Num only for rows whose BillType is 3.
                            var col3 = DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(DQExpression.EQ(DQExpression.Field("BillType"), DQExpression.Value(3)), DQExpression.Field("SecondaryUnit1Num"), DQExpression.Value(null))), "待入库|未审核成品入库单辅数量");
                            dqd.Columns.Add(col3);
                            havingCondition = havingCondition.AddHavingConditon_SumLogicCase("BillType", 3, "SecondaryUnit1Num", out isHavingAdd);
                            SumColumnsIndex.Add(dqd.Columns.IndexOf(col3));
                            break;
                        case "未审核成品入库单数量":
                            var col4 = DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(DQExpression.EQ(DQExpression.Field("BillType"), DQExpression.Value(3)), DQExpression.Field("MainUnitNum"), DQExpression.Value(null))), "待入库|未审核成品入库单数量");
                            dqd.Columns.Add(col4);
                            havingCondition = havingCondition.AddHavingConditon_SumLogicCase("BillType", 3, "MainUnitNum", out isHavingAdd);
                            SumColumnsIndex.Add(dqd.Columns.IndexOf(col4));
                            break;
                        case "未审核调入单辅数量":
                            // Same pattern with BillType 4, secondary unit.
                            var col5 = DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(DQExpression.EQ(DQExpression.Field("BillType"), DQExpression.Value(4)), DQExpression.Field("SecondaryUnit1Num"), DQExpression.Value(null))), "待入库|未审核调入单辅数量");
                            dqd.Columns.Add(col5);
                            havingCondition = havingCondition.AddHavingConditon_SumLogicCase("BillType", 4, "SecondaryUnit1Num", out isHavingAdd);
                            SumColumnsIndex.Add(dqd.Columns.IndexOf(col5));
                            break;
                        case "未审核调入单数量":
                            var col6 = DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(DQExpression.EQ(DQExpression.Field("BillType"), DQExpression.Value(4)), DQExpression.Field("MainUnitNum"), DQExpression.Value(null))), "待入库|未审核调入单数量");
                            dqd.Columns.Add(col6);
                            havingCondition = havingCondition.AddHavingConditon_SumLogicCase("BillType", 4, "MainUnitNum", out isHavingAdd);
                            SumColumnsIndex.Add(dqd.Columns.IndexOf(col6));
                            break;
                        case "未审核其他入库单辅数量":
                            // Same pattern with BillType 5, secondary unit.
                            var col7 = DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(DQExpression.EQ(DQExpression.Field("BillType"), DQExpression.Value(5)), DQExpression.Field("SecondaryUnit1Num"), DQExpression.Value(null))), "待入库|未审核其他入库单辅数量");
                            dqd.Columns.Add(col7);
                            havingCondition = havingCondition.AddHavingConditon_SumLogicCase("BillType", 5, "SecondaryUnit1Num", out isHavingAdd);
                            SumColumnsIndex.Add(dqd.Columns.IndexOf(col7));
                            break;
                        case "未审核其他入库单数量":
                            var col8 = DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(DQExpression.EQ(DQExpression.Field("BillType"), DQExpression.Value(5)), DQExpression.Field("MainUnitNum"), DQExpression.Value(null))), "待入库|未审核其他入库单数量");
                            dqd.Columns.Add(col8);
                            havingCondition = havingCondition.AddHavingConditon_SumLogicCase("BillType", 5, "MainUnitNum", out isHavingAdd);
                            SumColumnsIndex.Add(dqd.Columns.IndexOf(col8));
                            break;
                        case "待入库辅数量小计":
                            // The subtotal condition is Direction = 1 AND BillType <> 6. For rows
                            // (Direction 1, BillType 3, 10), (Direction 1, BillType 6, 4) and
                            // (Direction -1, BillType 0, 8), only the first counts, so the
                            // subtotal is 10.
                            var col9 = DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(DQCondition.And(DQExpression.EQ(DQExpression.Field("Direction"), DQExpression.Value(1)), DQExpression.InEQ(DQExpression.Field("BillType"), DQExpression.Value(6))), DQExpression.Field("SecondaryUnit1Num"), DQExpression.Value(null))), "待入库|辅数量小计");
                            dqd.Columns.Add(col9);
                            // Passes Direction 1 and BillType 6 to the combined helper, matching
                            // the two parts of the column condition.
                            havingCondition = havingCondition.AddHavingConditon_SumLogicCase_And("Direction",1, "BillType", 6,"SecondaryUnit1Num", out isHavingAdd);
                            SumColumnsIndex.Add(dqd.Columns.IndexOf(col9));
                            break;
                        case "待入库数量小计":
                            // Main-unit version of the inbound subtotal, with the same Direction
                            // and BillType test.
                            var col10 = DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(DQCondition.And(DQExpression.EQ(DQExpression.Field("Direction"), DQExpression.Value(1)), DQExpression.InEQ(DQExpression.Field("BillType"), DQExpression.Value(6))), DQExpression.Field("MainUnitNum"), DQExpression.Value(null))), "待入库|数量小计");
                            dqd.Columns.Add(col10);
                            havingCondition = havingCondition.AddHavingConditon_SumLogicCase_And("Direction", 1, "BillType", 6,"MainUnitNum", out isHavingAdd);
                            SumColumnsIndex.Add(dqd.Columns.IndexOf(col10));
                            break;
                        case "未审核销售订单辅数量":
                            // Each pending-outbound column is captioned with the "待出库|" prefix.
                            // This case sums SecondaryUnit1Num for rows whose BillType is 8.
                            var col11 = DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(DQExpression.EQ(DQExpression.Field("BillType"), DQExpression.Value(8)), DQExpression.Field("SecondaryUnit1Num"), DQExpression.Value(null))), "待出库|未审核销售订单辅数量");
                            dqd.Columns.Add(col11);
                            havingCondition = havingCondition.AddHavingConditon_SumLogicCase("BillType", 8, "SecondaryUnit1Num", out isHavingAdd);
                            SumColumnsIndex.Add(dqd.Columns.IndexOf(col11));
                            break;
                        case "未审核销售订单数量":
                            var col12 = DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(DQExpression.EQ(DQExpression.Field("BillType"), DQExpression.Value(8)), DQExpression.Field("MainUnitNum"), DQExpression.Value(null))), "待出库|未审核销售订单数量");
                            dqd.Columns.Add(col12);
                            havingCondition = havingCondition.AddHavingConditon_SumLogicCase("BillType", 8, "MainUnitNum", out isHavingAdd);
                            SumColumnsIndex.Add(dqd.Columns.IndexOf(col12));
                            break;
                        case "已审核未转出库销售订单辅数量":
                            // Same pattern with BillType 7.
                            var col13 = DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(DQExpression.EQ(DQExpression.Field("BillType"), DQExpression.Value(7)), DQExpression.Field("SecondaryUnit1Num"), DQExpression.Value(null))), "待出库|已审核未转出库销售订单辅数量");
                            dqd.Columns.Add(col13);
                            havingCondition = havingCondition.AddHavingConditon_SumLogicCase("BillType", 7, "SecondaryUnit1Num", out isHavingAdd);
                            SumColumnsIndex.Add(dqd.Columns.IndexOf(col13));
                            break;
                        case "已审核未转出库销售订单数量":
                            var col14 = DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(DQExpression.EQ(DQExpression.Field("BillType"), DQExpression.Value(7)), DQExpression.Field("MainUnitNum"), DQExpression.Value(null))), "待出库|已审核未转出库销售订单数量");
                            dqd.Columns.Add(col14);
                            havingCondition = havingCondition.AddHavingConditon_SumLogicCase("BillType", 7, "MainUnitNum", out isHavingAdd);
                            SumColumnsIndex.Add(dqd.Columns.IndexOf(col14));
                            break;
                        case "未审核销售出库单辅数量":
                            // Same pattern with BillType 0. Like every other BillType here, 0 is
                            // matched exactly.
                            var col15 = DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(DQExpression.EQ(DQExpression.Field("BillType"), DQExpression.Value(0)), DQExpression.Field("SecondaryUnit1Num"), DQExpression.Value(null))), "待出库|未审核销售出库单辅数量");
                            dqd.Columns.Add(col15);
                            havingCondition = havingCondition.AddHavingConditon_SumLogicCase("BillType", 0, "SecondaryUnit1Num", out isHavingAdd);
                            SumColumnsIndex.Add(dqd.Columns.IndexOf(col15));
                            break;
                        case "未审核销售出库单数量":
                            var col16 = DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(DQExpression.EQ(DQExpression.Field("BillType"), DQExpression.Value(0)), DQExpression.Field("MainUnitNum"), DQExpression.Value(null))), "待出库|未审核销售出库单数量");
                            dqd.Columns.Add(col16);
                            havingCondition = havingCondition.AddHavingConditon_SumLogicCase("BillType", 0, "MainUnitNum", out isHavingAdd);
                            SumColumnsIndex.Add(dqd.Columns.IndexOf(col16));
                            break;
                        case "未审核调出单辅数量":
                            // Same pattern with BillType 1.
                            var col = DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(DQExpression.EQ(DQExpression.Field("BillType"), DQExpression.Value(1)), DQExpression.Field("SecondaryUnit1Num"), DQExpression.Value(null))), "待出库|未审核调出单辅数量");
                            dqd.Columns.Add(col);
                            havingCondition = havingCondition.AddHavingConditon_SumLogicCase("BillType", 1, "SecondaryUnit1Num", out isHavingAdd);
                            SumColumnsIndex.Add(dqd.Columns.IndexOf(col));
                            break;
                        case "未审核调出单数量":
                            var col1 = DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(DQExpression.EQ(DQExpression.Field("BillType"), DQExpression.Value(1)), DQExpression.Field("MainUnitNum"), DQExpression.Value(null))), "待出库|未审核调出单数量");
                            dqd.Columns.Add(col1);
                            havingCondition = havingCondition.AddHavingConditon_SumLogicCase("BillType", 1, "MainUnitNum", out isHavingAdd);
                            SumColumnsIndex.Add(dqd.Columns.IndexOf(col1));
                            break;
                        case "未审核其他出库单辅数量":
                            // Same pattern with BillType 2.
                            var col2 = DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(DQExpression.EQ(DQExpression.Field("BillType"), DQExpression.Value(2)), DQExpression.Field("SecondaryUnit1Num"), DQExpression.Value(null))), "待出库|未审核其他出库单辅数量");
                            dqd.Columns.Add(col2);
                            havingCondition = havingCondition.AddHavingConditon_SumLogicCase("BillType", 2, "SecondaryUnit1Num", out isHavingAdd);
                            SumColumnsIndex.Add(dqd.Columns.IndexOf(col2));
                            break;
                        case "未审核其他出库单数量":
                            var col21 = DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(DQExpression.EQ(DQExpression.Field("BillType"), DQExpression.Value(2)), DQExpression.Field("MainUnitNum"), DQExpression.Value(null))), "待出库|未审核其他出库单数量");
                            dqd.Columns.Add(col21);
                            havingCondition = havingCondition.AddHavingConditon_SumLogicCase("BillType", 2, "MainUnitNum", out isHavingAdd);
                            SumColumnsIndex.Add(dqd.Columns.IndexOf(col21));
                            break;
                        case "待出库辅数量小计":
                            // The outbound subtotal column tests only Direction = -1, with no
                            // BillType term. For rows (Direction -1, 8) and (Direction 1, 10), the
                            // subtotal is 8.
                            var col22 = DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(DQExpression.EQ(DQExpression.Field("Direction"), DQExpression.Value(-1)), DQExpression.Field("SecondaryUnit1Num"), DQExpression.Value(null))), "待出库|辅数量小计");
                            dqd.Columns.Add(col22);
                            // This having call receives the Direction and BillType arguments in
                            // the same form as the inbound subtotal call.
                            havingCondition = havingCondition.AddHavingConditon_SumLogicCase_And("Direction", -1, "BillType", 6, "SecondaryUnit1Num", out isHavingAdd);
                            SumColumnsIndex.Add(dqd.Columns.IndexOf(col22));
                            break;
                        case "待出库数量小计":
                            // Main-unit version of the outbound subtotal, again testing only
                            // Direction = -1.
                            var col23 = DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(DQExpression.EQ(DQExpression.Field("Direction"), DQExpression.Value(-1)), DQExpression.Field("MainUnitNum"), DQExpression.Value(null))), "待出库|数量小计");
                            dqd.Columns.Add(col23);
                            havingCondition = havingCondition.AddHavingConditon_SumLogicCase_And("Direction",-1, "BillType", 6, "MainUnitNum", out isHavingAdd);
                            SumColumnsIndex.Add(dqd.Columns.IndexOf(col23));
                            break;
                        default:
                            // A field-name value is selected as a plain column. The same field is
                            // added to GROUP BY below, so every checked dimension becomes part of
                            // the group key and the sums are computed per combination.
                            dqd.Columns.Add(DQSelectColumn.Field(i.Value));
                            // If no dimension is checked, nothing is grouped, and the SUM columns
                            // aggregate across the rows the query returns.
                            dqd.GroupBy.Expressions.Add(DQExpression.Field(i.Value));
                            break;
                    }
                }
            }
            // The having condition is added only when the last helper call reported true.
            // Otherwise the collected expression is dropped.
            if (isHavingAdd == true)
            {
                dqd.Having.Conditions.Add(havingCondition);
            }
            // AddOrganizationAuthorising returns a query, which is assigned back to dqd. It is
            // keyed on the store's organization field and is called after the columns and having
            // condition are in place.
            dqd = dqd.AddOrganizationAuthorising("Store_Organization_ID");
            // Clears the previous run's columns so rebuilding does not add a second auto column.
            mResultGrid.Columns.Clear();
            CreateGridColumns(mResultGrid);
            // FindByText locates the item by its caption. The item is always added in
            // AddQueryControls, so the lookup finds it as long as both texts match.
            if (ShowTypeList.Items.FindByText("合并单元格").Selected == true)
            {
                // Merges repeated cells when the user checked "合并单元格".
                mResultGrid.EnableRowsGroup = true;
            }
            else
            {
                // The flag is reset explicitly so an earlier query's setting does not carry over.
                mResultGrid.EnableRowsGroup = false;
            }
            // The query returned here carries the added columns, grouping, having condition and
            // organization filter.
            return dqd;
        }
    }
}
