/*
 * Builds the query form for a report over BigBuyerPreOrder_Detail_View and, on each query, turns
 * the form into an aggregated DQuery. AddQueryControls must run before GetQueryDom, because
 * GetQueryDom reads the choice boxes and the two checkbox lists stored in fields there.
 * GetQueryDom first writes tree-level parameters into mQueryContainer and takes the base query. It
 * then drops the base query's columns and rebuilds them from the ticked ShowFieldList items.
 * Quantities and money are summed, four price fields are averaged, a few derived ratio and
 * difference columns are computed, and every other ticked field is both selected and grouped by.
 * ShowTypeList also switches row merging and paging on mResultGrid, whose columns are rebuilt on
 * every query.
 */
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.Utils;
using System.Data;
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using FendaVan.Sale.BO.Views;
using FendaVan.Sale.NamedValueTemplate;
using FendaVan.Web.Pages;
using FendaVan.Web.Pages.Utils;
using FendaVan.Web.Pages.WebControls;
using FendaVan.WebControls2;
using FendaVan.WebControls2.QBELinks;
using FendaVan.WPFFrameworks;
using FendaVan.WPFFrameworks.NameValueTemplate;

namespace FendaVan.Web.Pages.Reports
{
    //
    // 大客户销售预报分析 
    //

    class BigBuyerPreOrderAnalyse : ReportPageAuthorized<BigBuyerPreOrder_Detail_View>
    {
        /// <summary>
        /// The choice boxes kept as fields are the ones whose DisplayValue GetQueryDom reads to
        /// build tree or department query parameters; they stay null until AddQueryControls has
        /// run.
        /// </summary>
        private DFChoiceBox DeptSelect;
        private DFChoiceBox GoodsClassSelect;
        private DFChoiceBox Catalog33Select;
        private DFChoiceBox Catalog34Select;
        private DFChoiceBox BuyerClassSelect;
        private DFChoiceBox ZoneSelect;
        /// <summary>
        /// Each ticked item adds one result column, in item order, so this order also sets the
        /// positions recorded in SumColumnsIndex.
        /// </summary>
        private CheckBoxList ShowFieldList;
        /// <summary>
        /// GetQueryDom and SaleUtil look these options up by their text, so the texts given in
        /// AddQueryControls must not change.
        /// </summary>
        private CheckBoxList ShowTypeList;

        protected override string Caption
        {
            // The caption also forms RoleName, so renaming it changes the role the page checks.
            get { return "销售预报分析"; }
        }

        protected override string RoleName
        {
            // Joins to "销售报表.销售预报分析" with the current caption.
            get { return "销售报表" + "." + Caption; }
        }

        protected override void InitForm(HtmlForm form)
        {
            // Set before base.InitForm, so the flag is already true while the base initialisation
            // runs.
            this.EnableExcelExport = true;
            base.InitForm(form);
        }

        protected override void CreateGridColumns(DFBrowseGrid grid)
        {
            // A single auto column is the only column added; GetQueryDom clears the grid and calls
            // this again on every query as the chosen fields change.
            grid.Columns.Add(new DFBrowseGridAutoColumn());
        }

        protected override void AddQueryControls(FendaVan.WebControls2.VLayoutPanel vPanel)
        {
            // Every key passed to panel.Add must match a key in the AutoLayoutFieldConfig list at
            // the end of this method.
            CustomLayoutPanel panel = new CustomLayoutPanel("infor", this.mDFInfo);
            panel.EnableCustom = true;

            // Each row pairs a layout key, a label with the field's prompt, and an input
            // registered in mQueryContainer under the field name.
            panel.Add("BillID", new DFLabel(mDFInfo.Fields["BillID"], 4), mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["BillID"]), "BillID"));
            // The link parses each selected value with long.Parse, so a value that isn't a whole
            // number throws FormatException.
            panel.Add("Buyer_ID", new DFLabel(mDFInfo.Fields["Buyer_ID"], 4), mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Buyer_ID"], "授权购货客户全部"), (s) => long.Parse(s)), "Buyer_ID"));
            panel.Add("Buyer_Code", new DFLabel(mDFInfo.Fields["Buyer_Code"], 4), mQueryContainer.Add(new DFTextBox(mDFInfo.Fields["Buyer_Code"]), "Buyer_Code"));
            panel.Add("Buyer_Name", new DFLabel(mDFInfo.Fields["Buyer_Name"], 4), mQueryContainer.Add(new DFTextBox(this.mDFInfo.Fields["Buyer_Name"]), "Buyer_Name"));
            // The link is created and registered first, then the same control is placed in the
            // panel and kept for GetQueryDom to read DisplayValue.
            this.DeptSelect = (DFChoiceBox)this.mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Dept_ID"], "授权部门"), (s) => long.Parse(s)), "Dept_ID");
            panel.Add("Dept_ID", new DFLabel(mDFInfo.Fields["Dept_ID"], 4), DeptSelect);
            this.GoodsClassSelect = (DFChoiceBox)this.mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["GoodsClass_ID"], "存货分类全部"), (s) => long.Parse(s)), "GoodsClass_ID");
            panel.Add("GoodsClass_ID", new DFLabel(mDFInfo.Fields["GoodsClass_ID"], 4), this.GoodsClassSelect ,false);
            panel.Add("Staff_ID", new DFLabel(mDFInfo.Fields["Staff_ID"], 4), mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Staff_ID"], "授权员工"), (s) => long.Parse(s)), "Staff_ID"));
            this.BuyerClassSelect = (DFChoiceBox)this.mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["BuyerClass_ID"], "客户分类全部"), (s) => long.Parse(s)), "BuyerClass_ID");
            panel.Add("BuyerClass_ID", new DFLabel(mDFInfo.Fields["BuyerClass_ID"], 4), this.BuyerClassSelect, false);
            this.ZoneSelect = (DFChoiceBox)this.mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Zone_ID"], "地区全部"), (s) => long.Parse(s)), "Zone_ID");
            panel.Add("Zone_ID", new DFLabel(mDFInfo.Fields["Zone_ID"], 4), this.ZoneSelect);
            panel.Add("BuyerOrder_ID", new DFLabel(mDFInfo.Fields["BuyerOrder_ID"], 4), mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["BuyerOrder_ID"]), "BuyerOrder_ID"));
            panel.Add("Contract_ID", new DFLabel(mDFInfo.Fields["Contract_ID"], 4), mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Contract_ID"], "销售合同"), (s) => long.Parse(s)), "Contract_ID"));
            // The bill state box is built with "大客户销售预报" as its bill type; its value is set only
            // after it is registered in the container.
            var q_BillState = QueryCreator.特殊单据状态可多选(this.mDFInfo.Fields["BillState"], "大客户销售预报");
            panel.Add("BillState", new DFLabel(this.mDFInfo.Fields["BillState"], 4), this.mQueryContainer.Add(q_BillState, "BillState"));
            q_BillState.Value = SaleUtil.SetBillState(q_BillState);

            // BeginDate uses TimeRange and is given today's date, with the time cut off, plus null
            // after its Min and Max parameter names. The other three dates use DateRange with no
            // such values.
            panel.Add("BeginDate", new DFLabel(this.mDFInfo.Fields["BeginDate"], 4), QueryCreator.TimeRange(this.mDFInfo.Fields["BeginDate"], mQueryContainer, "MinBeginDate", "MaxBeginDate", DateTime.Now.Date, null), false);
            panel.Add("EndDate", new DFLabel(this.mDFInfo.Fields["EndDate"], 4), QueryCreator.DateRange(this.mDFInfo.Fields["EndDate"], mQueryContainer, "MinEndDate", "MaxEndDate"),false);
            panel.Add("LoadTime", new DFLabel(mDFInfo.Fields["LoadTime"], 4), QueryCreator.DateRange(this.mDFInfo.Fields["LoadTime"], mQueryContainer, "MinLoadTime", "MaxLoadTime"), false);
            panel.Add("ArriveTime", new DFLabel(mDFInfo.Fields["ArriveTime"], 4), QueryCreator.DateRange(this.mDFInfo.Fields["ArriveTime"], mQueryContainer, "MinArriveTime", "MaxArriveTime"), false);
            panel.Add("AccountingUnit_ID", new DFLabel(mDFInfo.Fields["AccountingUnit_ID"], 4), mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["AccountingUnit_ID"], "授权会计单位全部"), (s) => long.Parse(s)), "AccountingUnit_ID"));
            panel.Add("Goods_ID", new DFLabel(mDFInfo.Fields["Goods_ID"], 4), mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Goods_ID"], "存货全部"), (s) => long.Parse(s)), "Goods_ID"));
            panel.Add("Goods_Code", new DFLabel(mDFInfo.Fields["Goods_Code"], 4), mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["Goods_Code"]), "Goods_Code"));

            panel.Add("Goods_Name", new DFLabel(mDFInfo.Fields["Goods_Name"], 4), mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["Goods_Name"]), "Goods_Name"));
            // Catalog33 and Catalog34 use the same "树形分类" source and differ only by the tree type
            // name passed third: 存货品牌 for Catalog33, 产品线 for Catalog34.
            this.Catalog33Select = (DFChoiceBox)this.mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Catalog33_ID"], "树形分类", 树形分类类型_Sale.存货品牌.Name), (s) => long.Parse(s)), "Catalog33_ID");
            panel.Add("Catalog33_ID", new DFLabel(mDFInfo.Fields["Catalog33_ID"], 4), this.Catalog33Select);
            // Set after the box is placed in the panel; Catalog34 follows the same order.
            this.Catalog33Select.EnableInputArgument = true;
            this.Catalog34Select = (DFChoiceBox)this.mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Catalog34_ID"], "树形分类", 树形分类类型_Sale.产品线.Name), (s) => long.Parse(s)), "Catalog34_ID");
            panel.Add("Catalog34_ID", new DFLabel(mDFInfo.Fields["Catalog34_ID"], 4), this.Catalog34Select);
            this.Catalog34Select.EnableInputArgument = true;


            // The take-goods filter lists the named values of the 提货方式 template.
            panel.Add("TakeGoods_Type", new DFLabel(mDFInfo.Fields["TakeGoods_Type"], 4), mQueryContainer.Add(QueryCreator.DFNameValueInput<FendaVan.Sale.NamedValueTemplate.提货方式>(mDFInfo.Fields["TakeGoods_Type"]), "TakeGoods_Type"));
            panel.Add("IsPresent", new DFLabel(mDFInfo.Fields["IsPresent"], 4), mQueryContainer.Add(QueryCreator.DFBoolComboBox(mDFInfo.Fields["IsPresent"]), "IsPresent"));
            panel.Add("DetailRemark", new DFLabel(mDFInfo.Fields["DetailRemark"], 4), mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["DetailRemark"]), "DetailRemark"), false);

            // Each item shows the field's prompt and carries the field name as Value; GetQueryDom
            // switches on that value and uses it as the column name. Items wrap five per row.
            this.ShowFieldList = new CheckBoxList();
            this.ShowFieldList.RepeatColumns = 5;
            this.ShowFieldList.RepeatDirection = RepeatDirection.Horizontal;
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BillID"].Prompt, "BillID"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BeginDate"].Prompt, "BeginDate"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["EndDate"].Prompt, "EndDate"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["LoadTime"].Prompt, "LoadTime"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["ArriveTime"].Prompt, "ArriveTime"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BuyerOrder_ID"].Prompt, "BuyerOrder_ID"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Contract_ID"].Prompt, "Contract_ID"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["TakeGoods_Type"].Prompt, "TakeGoods_Type"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Dept_Name"].Prompt, "Dept_Name"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Staff_Name"].Prompt, "Staff_Name"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Zone_Name"].Prompt, "Zone_Name"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["AccountingUnit_Name"].Prompt, "AccountingUnit_Name"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Buyer_Name"].Prompt, "Buyer_Name"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Buyer_Code"].Prompt, "Buyer_Code"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BuyerClass_Name"].Prompt, "BuyerClass_Name"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Code"].Prompt, "Goods_Code"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Name"].Prompt, "Goods_Name"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["GoodsClass_Name"].Prompt, "GoodsClass_Name"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Catalog33_Name"].Prompt, "Catalog33_Name"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Catalog34_Name"].Prompt, "Catalog34_Name"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Type"].Prompt, "Goods_Type"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Price"].Prompt, "Price"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["PriceCheck"].Prompt, "PriceCheck"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Money"].Prompt, "Money"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Rebate"].Prompt, "Rebate"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["RebatedMoney"].Prompt, "RebatedMoney"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BasePrice"].Prompt, "BasePrice"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["SaleOfferPrice"].Prompt, "SaleOfferPrice"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["ShareExpense"].Prompt, "ShareExpense"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["DifferPrice"].Prompt, "DifferPrice"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["UnitNum"].Prompt, "UnitNum"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["SecondaryUnit1Num"].Prompt, "SecondaryUnit1Num"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["AlreadyConvert2OrderUnitNum"].Prompt, "AlreadyConvert2OrderUnitNum"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["NotConvert2OrderUnitNum"].Prompt, "NotConvert2OrderUnitNum"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["AlreadyConvert2ProduceAssignNum"].Prompt, "AlreadyConvert2ProduceAssignNum"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["NotConvert2ProduceAssignNum"].Prompt, "NotConvert2ProduceAssignNum"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["TechnicalDescribe"].Prompt, "TechnicalDescribe"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["ProduceAssign_Detail_MainUnitNum"].Prompt, "ProduceAssign_Detail_MainUnitNum"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Order_Detail_UnitNum"].Prompt, "Order_Detail_UnitNum"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Order_Detail_SecondaryUnit1Num"].Prompt, "Order_Detail_SecondaryUnit1Num"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["SaleOutStore_Detail_UnitNum"].Prompt, "SaleOutStore_Detail_UnitNum"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["SaleOutStore_Detail_SecondaryUnit1Num"].Prompt, "SaleOutStore_Detail_SecondaryUnit1Num"));
            // These items have text only, and an ASP.NET ListItem without a value returns its text
            // as Value, so the switch cases match these Chinese texts.
            this.ShowFieldList.Items.Add(new ListItem("预报转订单(%)"));
            this.ShowFieldList.Items.Add(new ListItem("预报转订单(%)(辅)"));
            this.ShowFieldList.Items.Add(new ListItem("发货(%)"));
            this.ShowFieldList.Items.Add(new ListItem("发货(%)(辅)"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Unit"].Prompt, "Goods_Unit"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_SecondaryUnit1"].Prompt, "Goods_SecondaryUnit1"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_MainUnit"].Prompt, "Goods_MainUnit"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_StatisticUnit"].Prompt, "Goods_StatisticUnit"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["MainUnitNum"].Prompt, "MainUnitNum"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["StatisticUnitNum"].Prompt, "StatisticUnitNum"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["IsPresent"].Prompt, "IsPresent"));
            // Same text-only form: the text is both the switch case and the result column name.
            this.ShowFieldList.Items.Add(new ListItem("主单位单价"));
            this.ShowFieldList.Items.Add(new ListItem("预报报价数量与出库报价数量差异"));
            this.ShowFieldList.Items.Add(new ListItem("预报辅单位数量与出库辅单位数量差异"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["DetailRemark"].Prompt, "DetailRemark"));
            // The list is placed under the layout key "ShowFieldList", which the layout config
            // gives the full row width.
            panel.Add("ShowFieldList", new SimpleLabel("显示字段", 4), ShowFieldList);

            this.ShowTypeList = new CheckBoxList();
            this.ShowTypeList.RepeatColumns = 6;
            this.ShowTypeList.RepeatDirection = RepeatDirection.Horizontal;
            // The defaults are: average price ticked, merged cells off and paging on.
            var item1 = new ListItem("合并单元格");
            item1.Selected = false;
            var item2 = new ListItem("分页");
            item2.Selected = true;
            this.ShowTypeList.Items.Add(new ListItem("平均单价") { Selected = true });
            this.ShowTypeList.Items.Add(item1);
            this.ShowTypeList.Items.Add(item2);
            // Both lists are registered in mQueryControls under their Chinese captions. The filter
            // inputs above go through mQueryContainer instead.
            this.mQueryControls.Add("显示格式", this.ShowTypeList);
            this.mQueryControls.Add("显示字段", this.ShowFieldList);
            panel.Add("ShowTypeList", new SimpleLabel("显示格式", 4), this.ShowTypeList);

            // Four columns per row; Items order sets form order. ColSpan 4 gives each checkbox
            // list a full row.
            panel.Config = new AutoLayoutConfig
            {
                Cols = 4,
                Items = {  
                    new AutoLayoutFieldConfig("BillID"),
                    new AutoLayoutFieldConfig("Buyer_ID"),
                    new AutoLayoutFieldConfig("Buyer_Code"),
                    new AutoLayoutFieldConfig("Buyer_Name"),
                    new AutoLayoutFieldConfig("Dept_ID"),
                    new AutoLayoutFieldConfig("GoodsClass_ID"),
                    new AutoLayoutFieldConfig("Staff_ID"),
                    new AutoLayoutFieldConfig("BuyerClass_ID"),
                    new AutoLayoutFieldConfig("Zone_ID"),
                    new AutoLayoutFieldConfig("BuyerOrder_ID"),
                    new AutoLayoutFieldConfig("Contract_ID"),
                    new AutoLayoutFieldConfig("BillState"),
                    new AutoLayoutFieldConfig("BeginDate"),
                    new AutoLayoutFieldConfig("EndDate"),
                    new AutoLayoutFieldConfig("LoadTime"),
                    new AutoLayoutFieldConfig("ArriveTime"),
                    new AutoLayoutFieldConfig("AccountingUnit_ID"),
                    new AutoLayoutFieldConfig("Goods_ID"),
                    new AutoLayoutFieldConfig("Goods_Code"),
                    new AutoLayoutFieldConfig("Goods_Name"),
                    new AutoLayoutFieldConfig("Catalog33_ID"),
                    new AutoLayoutFieldConfig("Catalog34_ID"),
                    new AutoLayoutFieldConfig("TakeGoods_Type"),
                    new AutoLayoutFieldConfig("IsPresent"),
                    new AutoLayoutFieldConfig("DetailRemark"),
                    new AutoLayoutFieldConfig("ShowFieldList"){ColSpan=4},
                    new AutoLayoutFieldConfig("ShowTypeList"){ColSpan=4},
                }
            };
            // The layout is built only after all controls and the config are in place.
            vPanel.Add(panel.CreateLayout());
        }

        protected override DQueryDom GetQueryDom()
        {
            // These parameters are set before base.GetQueryDom runs, so they are already in the
            // container when the base query is built. Dept gets a full field name from DeptBill;
            // the tree selections get a prefix joined to TreeBaseInfo's level field.
            this.mQueryContainer.Parameters["GetDeptField"] = DeptBill.GetDeptQueryField(this.DeptSelect.DisplayValue);
            this.mQueryContainer.Parameters["GetGoodsClassField"] = "GoodsClass_" + TreeBaseInfo.GetQueryField(this.GoodsClassSelect.DisplayValue);
            this.mQueryContainer.Parameters["GetBuyerClassField"] = "BuyerClass_" + TreeBaseInfo.GetQueryField(this.BuyerClassSelect.DisplayValue);
            this.mQueryContainer.Parameters["GetCatalog33Field"] = "Catalog33_" + TreeBaseInfo.GetQueryField(this.Catalog33Select.DisplayValue);
            this.mQueryContainer.Parameters["GetCatalog34Field"] = "Catalog34_" + TreeBaseInfo.GetQueryField(this.Catalog34Select.DisplayValue);
            this.mQueryContainer.Parameters["GetZoneField"] = "Zone_" + TreeBaseInfo.GetQueryField(this.ZoneSelect.DisplayValue);

            var dom = base.GetQueryDom();
            // Organisation filters on department and staff are added before the column list is
            // cleared; clearing removes only the base select columns, not these filters.
            dom = AuthorizeUtil.AddOrganizationAuthorising(dom, "Dept_Organization_ID", "Staff_Organization_ID");
            dom.Columns.Clear();

            //统计字段
            int i = 0;
            // i counts ticked items only, and each ticked item adds its column in order, so i is
            // the column position of the current item.
            foreach (ListItem item in ShowFieldList.Items)
            {
                if (item.Selected == true)
                {
                    // A sum case adds an aggregate; a plain field adds a select column plus a
                    // GROUP BY entry.
                    switch (item.Value)
                    {
                        // Example: if BillID, UnitNum and Money are ticked, their positions are 0,
                        // 1 and 2, so SumColumnsIndex receives 1 and 2.
                        case "MainUnitNum":
                        case "StatisticUnitNum":
                        case "UnitNum":
                        case "SecondaryUnit1Num":
                        case "AlreadyConvert2OrderUnitNum":
                        case "NotConvert2OrderUnitNum":
                        case "AlreadyConvert2ProduceAssignNum":
                        case "NotConvert2ProduceAssignNum":
                        case "Order_Detail_UnitNum":
                        case "Order_Detail_SecondaryUnit1Num":
                        case "ProduceAssign_Detail_MainUnitNum":
                        case "SaleOutStore_Detail_UnitNum":
                        case "SaleOutStore_Detail_SecondaryUnit1Num":
                        case "Money":
                            dom.Columns.Add(DQSelectColumn.Sum(item.Value));  //对统计的字段求和
                            this.SumColumnsIndex.Add(i);  //将要统计的列的索引号
                            break;
                        // Averaged per row, not weighted by quantity: rows priced 10 and 20 give
                        // 15 whatever their amounts.
                        case "BasePrice":
                        case "SaleOfferPrice":
                        case "ShareExpense":
                        case "DifferPrice":
                            dom.Columns.Add(DQSelectColumn.Avg(item.Value));
                            break;
                        case "Price":
                            // The Price column is left to SaleUtil. It receives ShowTypeList, the
                            // "平均单价" option text, the Money and UnitNum field names, and the item
                            // itself, and decides which price column to add.
                            SaleUtil.CreateAvgPriceColumn_WhenNeed(dom, this.ShowTypeList, "平均单价", "Money", "UnitNum", item.Text, item);
                            break;
                        // The ratio is taken over group sums, not averaged per row. Example:
                        // forecasts of 120 and 80 with orders of 90 and 60 give 150/200*100 = 75.
                        // A group whose forecast sum is zero or null gets an empty cell through
                        // NullIfZero, like the main-unit price.
                        case "预报转订单(%)":  //预报转订单(%) =订单已转数量/预报数量*100
                            var alreadyconvertorder = DQSelectColumn.Create((DQExpression.Divide(DQExpression.Sum(DQExpression.Field("Order_Detail_UnitNum")), DQExpression.NullIfZero(DQExpression.Sum(DQExpression.Field("UnitNum")))) * DQExpression.Value(100)), "预报转订单(%)");
                            dom.Columns.Add(alreadyconvertorder);
                            break;
                        case "发货(%)":  //发货(%) =出库单已转数量/订单已转数量*100
                            // Same form as the forecast ratio, but the order sum is the
                            // denominator. Example: orders of 150 with outbound quantities of 120
                            // give 120/150*100 = 80.
                            var alreadyconvertstore = DQSelectColumn.Create((DQExpression.Divide(DQExpression.Sum(DQExpression.Field("SaleOutStore_Detail_UnitNum")), DQExpression.NullIfZero(DQExpression.Sum(DQExpression.Field("Order_Detail_UnitNum")))) * DQExpression.Value(100)), "发货(%)");
                            dom.Columns.Add(alreadyconvertstore);
                            break;
                        case "预报转订单(%)(辅)":  //预报转订单(辅)(%) =订单已转数量辅/预报数量辅*100
                            // Uses secondary-unit quantities in place of the main counts; the zero
                            // denominator again gives an empty cell.
                            var alreadyconvertorder1 = DQSelectColumn.Create((DQExpression.Divide(DQExpression.Sum(DQExpression.Field("Order_Detail_SecondaryUnit1Num")), DQExpression.NullIfZero(DQExpression.Sum(DQExpression.Field("SecondaryUnit1Num")))) * DQExpression.Value(100)), "预报转订单(%)(辅)");
                            dom.Columns.Add(alreadyconvertorder1);
                            break;
                        case "发货(%)(辅)":  //发货(辅)(%) =出库单已转数量辅/订单已转数量辅*100
                            // Secondary-unit shipping ratio: outbound secondary sum over order
                            // secondary sum, times 100.
                            var alreadyconvertstore1 = DQSelectColumn.Create((DQExpression.Divide(DQExpression.Sum(DQExpression.Field("SaleOutStore_Detail_SecondaryUnit1Num")), DQExpression.NullIfZero(DQExpression.Sum(DQExpression.Field("Order_Detail_SecondaryUnit1Num")))) * DQExpression.Value(100)), "发货(%)(辅)");
                            dom.Columns.Add(alreadyconvertstore1);
                            break;
                        case "主单位单价":
                            // Null main-unit quantities count as zero inside the sum, and a zero
                            // total becomes null before dividing. Example: money 1000 over
                            // quantities 40 and null gives 1000/40 = 25; with no quantity at all
                            // the cell is empty.
                            var mainunitprice = DQSelectColumn.Create(DQExpression.Sum(DQExpression.Field("Money")) / DQExpression.NullIfZero(DQExpression.Sum(DQExpression.IfNull(DQExpression.Field("MainUnitNum"), DQExpression.Value(0)))), item.Value);   //主单位单价=金额/主单位数量
                            dom.Columns.Add(mainunitprice);
                            break;
                        case "预报报价数量与出库报价数量差异":
                            // Both sums treat nulls as zero, so a group with no outbound rows
                            // shows its full forecast. Example: forecast 200 and outbound 150 give
                            // 50; forecast 200 and no outbound give 200.
                            var dif = DQSelectColumn.Create(DQExpression.Sum(DQExpression.IfNull(DQExpression.Field("UnitNum"), DQExpression.Value(0))) - DQExpression.Sum(DQExpression.IfNull(DQExpression.Field("SaleOutStore_Detail_UnitNum"), DQExpression.Value(0))), item.Value);  //预报报价数量与出库报价数量差异=预报报价数量-出库报价数量
                            dom.Columns.Add(dif);
                            break;
                        case "预报辅单位数量与出库辅单位数量差异":
                            // Same null-as-zero rule on secondary units. Example: forecast 30 and
                            // outbound 12 give 18.
                            var sec = DQSelectColumn.Create(DQExpression.Sum(DQExpression.IfNull(DQExpression.Field("SecondaryUnit1Num"), DQExpression.Value(0))) - DQExpression.Sum(DQExpression.IfNull(DQExpression.Field("SaleOutStore_Detail_SecondaryUnit1Num"), DQExpression.Value(0))), item.Value);  //预报辅单位数量与出库辅单位数量差异=预报辅单位数量-出库辅单位数量
                            dom.Columns.Add(sec);
                            break;
                        default:
                            // Every ticked plain field is grouped by, so each distinct combination
                            // of the ticked descriptive fields becomes one result row.
                            dom.Columns.Add(DQSelectColumn.Field(item.Value));
                            dom.GroupBy.Expressions.Add(DQExpression.Field(item.Value));
                            break;
                    }
                    // Counts only ticked items, keeping i equal to the next item's column
                    // position.
                    i++;
                }
            }

            //客户权限
            dom = AuthorizeUtil.AddOrganizationAuthorising(dom, "Buyer_Organization_ID");

            //预报日期权限
            SaleAuthorizeUtil.AddBillDateAuthorising(dom, "BeginDate");

            //动态生成列
            this.mResultGrid.Columns.Clear();
            // The grid is rebuilt on every query, because the ticked fields can differ from one
            // query to the next.
            this.CreateGridColumns(this.mResultGrid);

            //判断是否为显示格式是否有合并单元格
            if (this.ShowTypeList.Items.FindByText("合并单元格").Selected)
            {
                // FindByText returns null when no item has that text, so the "合并单元格" and "分页"
                // texts must match the items built in AddQueryControls.
                this.mResultGrid.EnableRowsGroup = true;
            }
            else
            {
                this.mResultGrid.EnableRowsGroup = false;
            }

            //判断是否分页
            if (this.ShowTypeList.Items.FindByText("分页").Selected)
            {
                // Unticking "分页" shows all result rows on one page.
                this.mResultGrid.AllowPaging = true;
            }
            else
            {
                this.mResultGrid.AllowPaging = false;
            }

            // The returned query carries the rebuilt columns, the GROUP BY list, and the
            // organisation and bill-date filters.
            return dom;
        }
    }
}
