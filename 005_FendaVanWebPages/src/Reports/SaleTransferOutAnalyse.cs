/*
 * Builds a transfer-out report page: a query form for filtering transfer records, plus a result
 * grid whose columns, grouping and totals follow the fields the user ticks. AddQueryControls
 * creates the filter inputs and keeps some of them in fields. GetQueryDom later reads those fields
 * to build the query. It takes the selector display values and date bounds first, then the base
 * query, then the business-property and organisation filters, then one select column per ticked
 * field. queryRange is only created by AddQueryDateRange, so that must run before GetQueryDom or
 * the date assignment fails on null.
 */
using System;

using System.Web.UI.WebControls;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.Web.Pages.Utils;
using FendaVan.WebControls2.QBELinks;
using Forks.EnterpriseServices.DomainObjects2;
using FendaVan.Sale;
using FendaVan.WebControls2;
using System.Web.UI.HtmlControls;
using FendaVan.Sale.BL;
using QUASALIA.Report.BO.Views;
using FendaVan.Sale.BO;
using FendaVan.WPFFrameworks.NameValueTemplate;
using FendaVan.Sale.NamedValueTemplate;

namespace FendaVan.Web.Pages.Reports
{
    //调出分析
    class SaleTransferOutAnalyse : ReportPageAuthorized<SaleTransferOutAnalyse_View>
    {
        /// <summary>
        /// Each selector and list kept here is read again in GetQueryDom, either for its
        /// DisplayValue or for its checked items; the other query inputs are reached only through
        /// mQueryContainer by key.
        /// </summary>
        private DFChoiceBox DeptSelect;
        private DFChoiceBox GoodsClassSelect;
        private DFChoiceBox Catalog33Select;
        private DFChoiceBox Catalog34Select;
        private CheckBoxList ShowFieldList;
        private CheckBoxList ShowTypeList;
        /// <summary>
        /// The two radio buttons share the group name "BusinessProperty", so the browser keeps at
        /// most one checked; GetQueryDom turns the checked one into a filter.
        /// </summary>
        private RadioButton _innerChoiceRbtn;
        private RadioButton _officeChoiceRbtn;
        /// <summary>
        /// Stays null until AddQueryDateRange assigns it; GetQueryDom dereferences it without a
        /// check.
        /// </summary>
        private QueryDateRange queryRange;

        protected override string Caption
        {
            get
            {
                return "调出分析";
            }
        }

        /// <summary>
        /// The role name is built from Caption, so renaming the caption also changes which role
        /// grants access to the page.
        /// </summary>
        protected override string RoleName
        {
            get
            {
                return "储运报表." + this.Caption;
            }
        }

        protected override void InitForm(HtmlForm form)
        {
            // Excel export is switched on before the base InitForm runs, so the flag is already
            // set while the base builds the form.
            this.EnableExcelExport = true;
            base.InitForm(form);
        }

        protected override void CreateGridColumns(DFBrowseGrid grid)
        {
            // Only one automatic column is added; GetQueryDom clears the grid and calls this again
            // on every query.
            grid.Columns.Add(new DFBrowseGridAutoColumn());
        }

        protected override void AddQueryControls(VLayoutPanel vPanel)
        {
            // vBox1 holds the goods-class tree condition and sits inside the 1x1 table vBox0,
            // which is added below the field layout at the end.
            HLayoutPanel vBox1 = new HLayoutPanel();
            TableLayoutPanel vBox0 = new TableLayoutPanel(1, 1);
            vBox0.Add(0, 1, 0, 1, vBox1);

            // Each tab.Add key must match an AutoLayoutFieldConfig name in the config built at the
            // end of this method, because that config lists the keys by name.
            FendaVan.Web.Pages.WebControls.CustomLayoutPanel tab = new FendaVan.Web.Pages.WebControls.CustomLayoutPanel("infor");
            tab.EnableCustom = true;
            // The date range registers two inputs, MinTransferDate and MaxTransferDate. The lower
            // bound starts at today's date with the time dropped, and the upper bound starts
            // empty. GetQueryDom reads both back by these names.
            tab.Add("TransferDate", new DFLabel(this.mDFInfo.Fields["TransferDate"], 4), QueryCreator.TimeRange(mDFInfo.Fields["TransferDate"], mQueryContainer, "MinTransferDate", "MaxTransferDate", System.DateTime.Now.Date, null), false);
            tab.Add("BillID", new DFLabel(this.mDFInfo.Fields["BillID"], 4), this.mQueryContainer.Add<DFTextBox>(FendaVan.Web.Pages.Utils.QueryCreator.DFTextBox(mDFInfo.Fields["BillID"]), "BillID"), false);
            // The lambda turns each selected key string into a long, so a key that is not numeric
            // makes long.Parse throw. The box is kept in DeptSelect because GetQueryDom needs its
            // DisplayValue.
            DeptSelect = (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(FendaVan.Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Dept_ID"], "授权部门"), s => long.Parse(s)), "Dept_ID");
            tab.Add("Dept_ID", new DFLabel(this.mDFInfo.Fields["Dept_ID"], 4), DeptSelect);
            tab.Add("Staff_ID", new DFLabel(this.mDFInfo.Fields["Staff_ID"], 4), this.mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(FendaVan.Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Staff_ID"], "授权员工"), s => long.Parse(s)), "Staff_ID"), false);
            tab.Add("TransportType_ID", new DFLabel(this.mDFInfo.Fields["TransportType_ID"], 4), this.mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(FendaVan.Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["TransportType_ID"], "运输方式"), s => long.Parse(s)), "TransportType_ID"), false);
            tab.Add("Car_ID", new DFLabel(this.mDFInfo.Fields["Car_ID"], 4), this.mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(FendaVan.Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Car_ID"], "车辆"), s => long.Parse(s)), "Car_ID"), false);
            tab.Add("Staff_ID2", new DFLabel(this.mDFInfo.Fields["Staff_ID2"], 4), this.mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(FendaVan.Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Staff_ID2"], "员工全部"), s => long.Parse(s)), "Staff_ID2"), false);
            tab.Add("OutStore_ID", new DFLabel(this.mDFInfo.Fields["OutStore_ID"], 4), this.mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(FendaVan.Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["OutStore_ID"], "授权仓库"), s => long.Parse(s)), "OutStore_ID"), false);
            tab.Add("InStore_ID", new DFLabel(this.mDFInfo.Fields["InStore_ID"], 4), this.mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(FendaVan.Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["InStore_ID"], "仓库全部"), s => long.Parse(s)), "InStore_ID"), false);
            // Cargo-space keys go through an identity lambda, so they reach the query as strings,
            // unlike the other selectors, which parse to long.
            tab.Add("OutCargoSpace", new DFLabel(this.mDFInfo.Fields["OutCargoSpace"], 4), this.mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(FendaVan.Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["OutCargoSpace"], "Sale_货位"), s => s), "OutCargoSpace"), false);
            tab.Add("Goods_ID", new DFLabel(this.mDFInfo.Fields["Goods_ID"], 4), this.mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(FendaVan.Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Goods_ID"], "存货全部"), s => long.Parse(s)), "Goods_ID"), false);
            // The layout key is "AccountingUnit_ID", but the query field and container name are
            // "OutStore_AccountingUnit_ID"; the layout config refers to the shorter key.
            tab.Add("AccountingUnit_ID", new DFLabel(this.mDFInfo.Fields["OutStore_AccountingUnit_ID"], 4), this.mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(FendaVan.Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["OutStore_AccountingUnit_ID"], "授权会计单位"), s => long.Parse(s)), "OutStore_AccountingUnit_ID"), false);
            // Catalog33 and Catalog34 both use the "树形分类" source and are told apart by the
            // tree-type name passed in. Both are kept in fields so GetQueryDom can read their
            // display values for the tree columns.
            this.Catalog33Select = (DFChoiceBox)this.mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(FendaVan.Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Catalog33_ID"], "树形分类", FendaVan.Sale.NamedValueTemplate.树形分类类型_Sale.存货品牌.Name, true), s => long.Parse(s)), "Catalog33_ID");
            tab.Add("Catalog33_ID", new DFLabel(this.mDFInfo.Fields["Catalog33_ID"], 4), this.Catalog33Select);
            this.Catalog34Select = (DFChoiceBox)this.mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(FendaVan.Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Catalog_ID"], "树形分类", FendaVan.Sale.NamedValueTemplate.树形分类类型_Sale.产品线.Name, true), s => long.Parse(s)), "Catalog_ID");
            tab.Add("Catalog_ID", new DFLabel(this.mDFInfo.Fields["Catalog_ID"], 4), this.Catalog34Select);
            tab.Add("BatchNo_ID", new DFLabel(this.mDFInfo.Fields["BatchNo_ID"], 4), this.mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(FendaVan.Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["BatchNo_ID"], "Sale_批号全部"), s => long.Parse(s)), "BatchNo_ID"), false);
            // The bill-state input is registered first and only then given its starting value from
            // SaleUtil.SetBillState.
            var billstate = this.mQueryContainer.Add<DFNamedValueInput<单据状态>>(QueryCreator.一般单据状态可多选(mDFInfo.Fields["TransferOutBillState"], true, false), "TransferOutBillState");
            tab.Add("TransferOutBillState", new DFLabel(this.mDFInfo.Fields["TransferOutBillState"], 4), billstate, false);
            billstate.Value = SaleUtil.SetBillState(billstate);
            billstate.EnableInputArgument = true;
            tab.Add("RemarkOut", new DFLabel(this.mDFInfo.Fields["RemarkOut"], 4), this.mQueryContainer.Add<DFTextBox>(FendaVan.Web.Pages.Utils.QueryCreator.DFTextBox(mDFInfo.Fields["RemarkOut"]), "RemarkOut"), false);
            this.GoodsClassSelect = (DFChoiceBox)this.mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(FendaVan.Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["GoodsClass_ID"], "存货分类全部"), s => long.Parse(s)), "GoodsClass_ID");
            tab.Add("GoodsClass_ID", new DFLabel(mDFInfo.Fields["GoodsClass_ID"]), this.GoodsClassSelect, false);

            // Internal transfer starts checked, so a query run without touching the radios filters
            // on an empty BusinessProperty.
            _innerChoiceRbtn = new RadioButton() { GroupName = "BusinessProperty", Text = "内部调拨", Checked = true };
            _officeChoiceRbtn = new RadioButton() { GroupName = "BusinessProperty", Text = "办事处调拨" };
            HLayoutPanel _radioPanel = new HLayoutPanel();
            _radioPanel.Add(_innerChoiceRbtn);
            _radioPanel.Add(_officeChoiceRbtn);
            tab.Add("BusinessProperty", new DFLabel(this.mDFInfo.Fields["BusinessProperty"], 4), _radioPanel);

            // Each item shows the field's prompt and carries the field name as its Value.
            // GetQueryDom switches on that Value, so the value strings must match the case labels
            // there and the query fields.
            ShowFieldList = new CheckBoxList();
            ShowFieldList.RepeatColumns = 6;
            ShowFieldList.RepeatDirection = RepeatDirection.Horizontal;
            ShowFieldList.Items.Add(new ListItem(this.mDFInfo.Fields["DayOfTransferDate"].Prompt, "DayOfTransferDate"));
            ShowFieldList.Items.Add(new ListItem(this.mDFInfo.Fields["MonthOfTransferDate"].Prompt, "MonthOfTransferDate"));
            ShowFieldList.Items.Add(new ListItem(this.mDFInfo.Fields["BillID"].Prompt, "BillID"));
            ShowFieldList.Items.Add(new ListItem(this.mDFInfo.Fields["OutStore_AccountingUnit_Name"].Prompt, "OutStore_AccountingUnit_Name"));
            ShowFieldList.Items.Add(new ListItem(this.mDFInfo.Fields["TransferDate"].Prompt, "TransferDate"));
            ShowFieldList.Items.Add(new ListItem(this.mDFInfo.Fields["TransferApply_ID"].Prompt, "TransferApply_ID"));
            ShowFieldList.Items.Add(new ListItem(this.mDFInfo.Fields["Dept_Name"].Prompt, "Dept_Name"));
            ShowFieldList.Items.Add(new ListItem(this.mDFInfo.Fields["Staff_Name"].Prompt, "Staff_Name"));
            ShowFieldList.Items.Add(new ListItem(this.mDFInfo.Fields["TransportType_Name"].Prompt, "TransportType_Name"));
            ShowFieldList.Items.Add(new ListItem(this.mDFInfo.Fields["Car_Name"].Prompt, "Car_Name"));
            ShowFieldList.Items.Add(new ListItem(this.mDFInfo.Fields["Staff_Name2"].Prompt, "Staff_Name2"));
            ShowFieldList.Items.Add(new ListItem(this.mDFInfo.Fields["OutStore_Name"].Prompt, "OutStore_Name"));
            ShowFieldList.Items.Add(new ListItem(this.mDFInfo.Fields["InStore_Name"].Prompt, "InStore_Name"));
            ShowFieldList.Items.Add(new ListItem(this.mDFInfo.Fields["OutCargoSpace"].Prompt, "OutCargoSpace"));
            ShowFieldList.Items.Add(new ListItem(this.mDFInfo.Fields["RemarkOut"].Prompt, "RemarkOut"));
            ShowFieldList.Items.Add(new ListItem(this.mDFInfo.Fields["Catalog33_Name"].Prompt, "Catalog33_Name"));
            ShowFieldList.Items.Add(new ListItem(this.mDFInfo.Fields["Catalog_Name"].Prompt, "Catalog_Name"));
            ShowFieldList.Items.Add(new ListItem(this.mDFInfo.Fields["GoodsClass_Name"].Prompt, "GoodsClass_Name"));
            ShowFieldList.Items.Add(new ListItem(this.mDFInfo.Fields["Goods_Code"].Prompt, "Goods_Code"));
            ShowFieldList.Items.Add(new ListItem(this.mDFInfo.Fields["Goods_Name"].Prompt, "Goods_Name"));
            ShowFieldList.Items.Add(new ListItem(this.mDFInfo.Fields["Goods_Type"].Prompt, "Goods_Type"));
            ShowFieldList.Items.Add(new ListItem(this.mDFInfo.Fields["BatchNo_Name"].Prompt, "BatchNo_Name"));
            ShowFieldList.Items.Add(new ListItem(this.mDFInfo.Fields["BeginProduceTime"].Prompt, "BeginProduceTime"));
            ShowFieldList.Items.Add(new ListItem(this.mDFInfo.Fields["Goods_SecondaryUnit1"].Prompt, "Goods_SecondaryUnit1"));
            ShowFieldList.Items.Add(new ListItem(this.mDFInfo.Fields["OutSecondaryUnit1Num"].Prompt, "OutSecondaryUnit1Num"));
            ShowFieldList.Items.Add(new ListItem(this.mDFInfo.Fields["Goods_MainUnit"].Prompt, "Goods_MainUnit"));
            ShowFieldList.Items.Add(new ListItem(this.mDFInfo.Fields["MainUnitNum"].Prompt, "MainUnitNum"));
            ShowFieldList.Items.Add(new ListItem(this.mDFInfo.Fields["StatisticUnit"].Prompt, "StatisticUnit"));
            ShowFieldList.Items.Add(new ListItem(this.mDFInfo.Fields["StatisticUnitNum"].Prompt, "StatisticUnitNum"));
            ShowFieldList.Items.Add(new ListItem(this.mDFInfo.Fields["Price"].Prompt, "Price"));
            ShowFieldList.Items.Add(new ListItem(this.mDFInfo.Fields["Money"].Prompt, "Money"));
            ShowFieldList.Items.Add(new ListItem(this.mDFInfo.Fields["Remark"].Prompt, "Remark"));
            ShowFieldList.Items.Add(new ListItem(this.mDFInfo.Fields["InSecondaryUnit1Num"].Prompt, "InSecondaryUnit1Num"));
            ShowFieldList.Items.Add(new ListItem(this.mDFInfo.Fields["TransferInMainUnitNum"].Prompt, "TransferInMainUnitNum"));
            ShowFieldList.Items.Add(new ListItem(this.mDFInfo.Fields["Differ"].Prompt, "Differ"));
            tab.Add("ShowFieldList", new SimpleLabel("显示字段", 4), ShowFieldList);

            // The goods-class tree condition is registered in the container under "$tree" and
            // placed in vBox1, outside the configured field layout.
            this.mQueryContainer.Add<FendaVan.Web.Pages.WebControls.EntityTreeQbe>(vBox1.Add(new FendaVan.Web.Pages.WebControls.EntityTreeQbe(DmoTypeIDAttribute.GetID(typeof(Goods)), "添加存货分类条件")), "$tree");

            ShowTypeList = new CheckBoxList();
            ShowTypeList.RepeatColumns = 6;
            ShowTypeList.RepeatDirection = RepeatDirection.Horizontal;
            tab.Add("ShowTypeList", new SimpleLabel("显示格式", 4), ShowTypeList);
            // Both checkbox lists are also registered in mQueryControls under their display
            // titles, beside the container inputs.
            this.mQueryControls.Add("显示格式", ShowTypeList);
            this.mQueryControls.Add("显示字段", ShowFieldList);
            // Defaults: cell merging starts unticked and paging starts ticked. GetQueryDom finds
            // these two items by their exact text, so renaming either text here breaks that
            // lookup.
            var item1 = new ListItem("合并单元格");
            item1.Selected = false;
            var item2 = new ListItem("分页");
            item2.Selected = true;
            ShowTypeList.Items.Add(item1);
            ShowTypeList.Items.Add(item2);

            // The config lists all 21 keys passed to tab.Add, in its own order rather than the
            // order they were added, and sets Cols to 2 before the layout is created.
            FendaVan.Web.Pages.WebControls.AutoLayoutConfig config = new FendaVan.Web.Pages.WebControls.AutoLayoutConfig();
            config.Cols = 2;
            config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("TransferDate"));
            config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("BillID"));
            config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("AccountingUnit_ID"));
            config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("Dept_ID"));
            config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("Staff_ID"));
            config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("TransportType_ID"));
            config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("Car_ID"));
            config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("Staff_ID2"));
            config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("OutStore_ID"));
            config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("InStore_ID"));
            config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("OutCargoSpace"));
            config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("Catalog33_ID"));
            config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("Catalog_ID"));
            config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("GoodsClass_ID"));
            config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("Goods_ID"));
            config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("BatchNo_ID"));
            config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("TransferOutBillState"));
            config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("RemarkOut"));
            config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("BusinessProperty"));
            config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("ShowFieldList"));
            config.Items.Add(new FendaVan.Web.Pages.WebControls.AutoLayoutFieldConfig("ShowTypeList"));
            tab.Config = config;
            // The configured field layout goes in first and the tree-condition table goes below
            // it.
            vPanel.Add(tab.CreateLayout());
            vPanel.Add(vBox0);
        }

        protected override Forks.EnterpriseServices.DomainObjects2.DQuery.DQueryDom GetQueryDom()
        {
            // The department, goods-class and Catalog selector display values are stored as
            // container parameters before base.GetQueryDom builds the query.
            Sale.BL.Util.SetContainerParameters(mQueryContainer, "Dept", DeptSelect.DisplayValue);
            Sale.BL.Util.SetContainerParameters(mQueryContainer, "GoodsClass", GoodsClassSelect.DisplayValue);
            Sale.BL.Util.SetContainerParameters(mQueryContainer, "Catalog", Catalog34Select.DisplayValue);
            // The date range is read back from the two inputs the TimeRange control registered; a
            // cleared bound comes through as a null DateTime?.
            this.queryRange.QueryBeginDate = (DateTime?)this.mQueryContainer.GetInput("MinTransferDate");
            this.queryRange.QueryEndDate = (DateTime?)this.mQueryContainer.GetInput("MaxTransferDate");
            DQueryDom dom = base.GetQueryDom();

            // The internal option matches rows whose BusinessProperty is null. The office option
            // matches the 办事处调拨 value. If neither is checked, no business-property condition is
            // added.
            if (_innerChoiceRbtn.Checked)
            {
                dom.Where.Conditions.Add(DQCondition.IsNull(DQExpression.Field("BusinessProperty")));
            }
            else if (_officeChoiceRbtn.Checked)
            {
                dom.Where.Conditions.Add(DQCondition.EQ("BusinessProperty", Sale业务属性.办事处调拨));
            }
            // The department and staff organisation fields are passed as one array, and the
            // returned query replaces dom for the later steps.
            dom = AuthorizeUtil.AddOrganizationAuthorising(dom
               , new string[] { "Dept_Organization_ID", "Staff_Organization_ID" });


            // z tracks the index the next added select column will take, starting after any
            // columns the base query already has. For example, with 3 existing columns and BillID
            // and Money ticked in that order, BillID lands at index 3 and is grouped. Money then
            // lands at index 4, and 4 is recorded in SumColumnsIndex.
            int z = dom.Columns.Count;
            // 添加选中的字段
            foreach (ListItem item in ShowFieldList.Items)
            {
                // Unticked fields add nothing and do not advance z, so the indexes stay aligned
                // with the columns actually added.
                if (item.Selected)
                {
                    switch (item.Value)
                    {
                        // Price is averaged rather than summed, so grouped rows show a mean price,
                        // and its index is not recorded as a sum column.
                        case "Price":
                            dom.Columns.Add(DQSelectColumn.Avg(item.Value));
                            break;
                        case "Differ":
                        case "TransferOutMainUnitNum":
                        case "TransferInMainUnitNum":
                        case "Money":
                        case "MainUnitNum":
                        case "StatisticUnitNum":
                        case "OutSecondaryUnit1Num":
                        case "InSecondaryUnit1Num":
                            // Quantity and amount fields are summed, and their column index goes
                            // into SumColumnsIndex so the grid can treat them as total columns.
                            dom.Columns.Add(DQSelectColumn.Sum(item.Value));
                            this.SumColumnsIndex.Add(z);
                            break;
                        case "Dept_Name":
                            // Tree-name columns are built by the helper with a depth from
                            // GetDepth, using the tree depth setting and the selector's display
                            // value. z goes in by ref, so the helper can move the running index,
                            // and the z++ below still applies afterwards.
                            Sale.BL.Util.AddTreeColumn(dom
                                , "Dept"
                                , this.GetDepth(this.Dept_TreeDepth, this.DeptSelect.DisplayValue)
                                , ref z);
                            break;
                        case "GoodsClass_Name":
                            Sale.BL.Util.AddTreeColumn(dom
                            , "GoodsClass"
                            , this.GetDepth(this.GoodsClass_TreeDepth, this.GoodsClassSelect.DisplayValue)
                            , ref z);
                            break;
                        case "Catalog33_Name":
                            Sale.BL.Util.AddTreeColumn(dom
                            , "Catalog33"
                            , this.GetDepth(this.Catalog33_TreeDepth, this.Catalog33Select.DisplayValue)
                            , ref z);
                            break;
                        case "Catalog_Name":
                            Sale.BL.Util.AddTreeColumn(dom
                            , "Catalog"
                            , this.GetDepth(this.Catalog34_TreeDepth, this.Catalog34Select.DisplayValue)
                            , ref z);
                            break;
                        default:
                            // Every other ticked field is both selected and grouped by. The chosen
                            // plain fields therefore form the grouping key for the sums and
                            // averages.
                            dom.Columns.Add(DQSelectColumn.Field(item.Value));
                            dom.GroupBy.Expressions.Add(DQExpression.Field(item.Value));
                            break;
                    }
                    z++;
                }
            }

            // This virtual hook is called after the columns are built; subclasses can override it
            // to authorise on another field.
            AddOrganizationAuthorising(dom);
            // Transfer dates are also limited by the bill-date authorisation rules, keyed on the
            // TransferDate field.
            SaleAuthorizeUtil.AddBillDateAuthorising(dom, "TransferDate");

            // Clearing before CreateGridColumns stops an extra automatic column from piling up on
            // each query.
            mResultGrid.Columns.Clear();
            this.CreateGridColumns(this.mResultGrid);
            // FindByText returns null if no item has this exact text, which would throw here; the
            // text must stay the same as in AddQueryControls.
            if (ShowTypeList.Items.FindByText("合并单元格").Selected)
            {
                mResultGrid.EnableRowsGroup = true;
            }
            else
            {
                mResultGrid.EnableRowsGroup = false;
            }
            // Paging is decided on every query from the current tick, so unticking it shows all
            // rows on one page.
            if (ShowTypeList.Items.FindByText("分页").Selected)
            {
                mResultGrid.AllowPaging = true;
            }
            else
            {
                mResultGrid.AllowPaging = false;
            }
            return dom;

        }
        // 添加用户可操作的单位
        protected virtual void AddOrganizationAuthorising(DQueryDom Dom)
        {
            // The query and the out-store organisation field are handed to AuthorizeUtil. The
            // result is assigned only to the local parameter, and the method returns nothing.
            Dom = AuthorizeUtil.AddOrganizationAuthorising(Dom, "OutStore_Organization_ID");
        }
        protected override void AddQueryDateRange(VLayoutPanel vbox)
        {
            // This is the only place queryRange is assigned, and GetQueryDom relies on it having
            // run first.
            queryRange = vbox.Add(new QueryDateRange());
        }
    }
}
