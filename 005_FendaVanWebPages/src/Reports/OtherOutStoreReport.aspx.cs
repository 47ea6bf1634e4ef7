/*
 * Builds a filterable, grouped summary report over other-outbound-store rows, with optional Excel
 * export. AddQueryControls registers every filter in mQueryContainer and adds two checkbox lists:
 * one picks the columns to show, the other picks display options. GetQueryDom starts from the base
 * query and appends each chosen column as a sum, a computed unit price, a tree column or a grouped
 * plain field. It then applies organization and bill-date authorization, rebuilds the grid columns
 * and switches row merging and paging. GetQueryDom needs queryRange from AddQueryDateRange and the
 * select fields from AddQueryControls, so both must run first.
 */
namespace FendaVan.Web.Pages.Reports
{
    using Forks.EnterpriseServices;
    using Forks.EnterpriseServices.DataForm;
    using Forks.EnterpriseServices.DomainObjects2;
    using Forks.EnterpriseServices.DomainObjects2.DQuery;
    using Forks.EnterpriseServices.SqlDoms;
    using Forks.Utils;
    using System;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using FendaVan.Sale.BL;
    using FendaVan.Sale.BO;
    using FendaVan.Sale.BO.Views;
    using FendaVan.Sale.NamedValueTemplate;
    using FendaVan.Web.Pages.Utils;
    using FendaVan.Web.Pages.WebControls;
    using FendaVan.WebControls2;
    using FendaVan.WebControls2.QBELinks;
    using WPFFrameworks.NameValueTemplate;

    /// <summary>
    /// Report page bound to the OtherOutStore_View rows, with access checked against RoleName.
    /// </summary>
    internal class OtherOutStoreReport : ReportPageAuthorized<OtherOutStore_View>
    {
        /// <summary>
        /// Tree-based selectors kept as fields because GetQueryDom reads their DisplayValue both as
        /// container parameters and to pick tree column depth.
        /// </summary>
        private DFChoiceBox DeptSelect;
        private DFChoiceBox GoodsClassSelect;
        private DFChoiceBox Catalog33Select;
        private DFChoiceBox Catalog34Select;
        /// <summary>
        /// Column picker: each item's Value is a view field name that GetQueryDom matches against
        /// its summed, price and tree branches.
        /// </summary>
        private CheckBoxList ShowFieldList;
        /// <summary>
        /// Display-option picker whose items GetQueryDom looks up by their text.
        /// </summary>
        private CheckBoxList ShowTypeList;
        /// <summary>
        /// Assigned only in AddQueryDateRange and filled from the BillTime inputs in GetQueryDom.
        /// </summary>
        private QueryDateRange queryRange;

        protected override string Caption => "其他出库单分析";

        /// <summary>
        /// Built from Caption, so editing the caption text also changes the role this page is
        /// authorized against.
        /// </summary>
        protected override string RoleName => "储运报表." + Caption;

        protected override void InitForm(HtmlForm form)
        {
            // Turned on before the base initialization runs, so the flag already reads true during
            // base.InitForm.
            EnableExcelExport = true;
            base.InitForm(form);
        }

        protected override void CreateGridColumns(DFBrowseGrid grid)
        {
            // The only grid column; GetQueryDom clears the grid and calls this again on every
            // query.
            grid.Columns.Add((DFGridColumn)new DFBrowseGridAutoColumn());
        }

        protected override void AddQueryControls(VLayoutPanel vPanel)
        {
            var hPanel = new HLayoutPanel();
            CustomLayoutPanel infor = new CustomLayoutPanel("infor");
            infor.EnableCustom = true;
            // The BillTime range stores its ends under the keys MinBillTime and MaxBillTime, which
            // GetQueryDom reads back for queryRange; the start defaults to today at midnight.
            infor.Add("BillTime", new DFLabel(this.mDFInfo.Fields["BillTime"]), QueryCreator.TimeRange(this.mDFInfo.Fields["BillTime"], this.mQueryContainer, "MinBillTime", "MaxBillTime", defaultBegin: DateTime.Now.Date), insertSplit: false);
            // Multi-select links turn each selected string into a long ID with long.Parse;
            // CargoSpace below passes its strings through unchanged.
            infor.Add("AccountingUnit_ID", new DFLabel(this.mDFInfo.Fields["AccountingUnit_ID"]), this.mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(this.mDFInfo.Fields["AccountingUnit_ID"], "授权会计单位"), s => long.Parse(s)), "AccountingUnit_ID"), false);
            // Registered in the container and also kept in DeptSelect, so the same control both
            // filters and drives the department tree depth.
            DeptSelect = (DFChoiceBox)this.mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(this.mDFInfo.Fields["Dept_ID"], "授权部门"), s => long.Parse(s)), "Dept_ID");
            infor.Add("Dept_ID", new DFLabel(this.mDFInfo.Fields["Dept_ID"]), DeptSelect);
            infor.Add("Staff_ID", new DFLabel(this.mDFInfo.Fields["Staff_ID"]), this.mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(this.mDFInfo.Fields["Staff_ID"], "授权员工"), s => long.Parse(s)), "Staff_ID"), false);
            // Single-choice box added with Add rather than AddLink, unlike the multi-select ID
            // filters.
            infor.Add("OtherOutStoreReason", new DFLabel(this.mDFInfo.Fields["OtherOutStoreReason"]), this.mQueryContainer.Add(QueryCreator.DFChoiceBox(this.mDFInfo.Fields["OtherOutStoreReason"], "Report_其他出库单出库原因"), "OtherOutStoreReason"), false);
            infor.Add("OutStoreType_ID", new DFLabel(this.mDFInfo.Fields["OutStoreType_ID"]), this.mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(this.mDFInfo.Fields["OutStoreType_ID"], "Sale_出库类型"), s => long.Parse(s)), "OutStoreType_ID"), false);
            infor.Add("Store_ID", new DFLabel(this.mDFInfo.Fields["Store_ID"]), this.mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(this.mDFInfo.Fields["Store_ID"], "授权仓库全部"), s => long.Parse(s)), "Store_ID"), false);
            infor.Add("CargoSpace", new DFLabel(this.mDFInfo.Fields["CargoSpace"]), this.mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(this.mDFInfo.Fields["CargoSpace"], "Sale_货位"), s => s), "CargoSpace"), false);
            // Goods class is a single-choice box; its DisplayValue later sets the GoodsClass
            // container parameter and the tree depth.
            GoodsClassSelect = (DFChoiceBox)this.mQueryContainer.Add(QueryCreator.DFChoiceBox(this.mDFInfo.Fields["GoodsClass_ID"], "存货分类全部"), "GoodsClass_ID");
            infor.Add("GoodsClass_ID", new DFLabel(this.mDFInfo.Fields["GoodsClass_ID"]), GoodsClassSelect);
            // Catalog33 and Catalog34 use the same "树形分类" source and differ only in the tree-type
            // name passed as the third argument.
            Catalog33Select = (DFChoiceBox)this.mQueryContainer.Add(QueryCreator.DFChoiceBox(this.mDFInfo.Fields["Catalog33_ID"], "树形分类", 树形分类类型_Sale.存货品牌.Name), "Catalog33_ID");
            Catalog33Select.EnableInputArgument = true;
            infor.Add("Catalog33_ID", new DFLabel(this.mDFInfo.Fields["Catalog33_ID"]), Catalog33Select);
            Catalog34Select = (DFChoiceBox)this.mQueryContainer.Add(QueryCreator.DFChoiceBox(this.mDFInfo.Fields["Catalog34_ID"], "树形分类", 树形分类类型_Sale.产品线.Name), "Catalog34_ID");
            Catalog34Select.EnableInputArgument = true;
            infor.Add("Catalog34_ID", new DFLabel(this.mDFInfo.Fields["Catalog34_ID"]), Catalog34Select);
            infor.Add("Goods_ID", new DFLabel(this.mDFInfo.Fields["Goods_ID"]), this.mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(this.mDFInfo.Fields["Goods_ID"], "存货全部"), s => long.Parse(s)), "Goods_ID"), false);
            infor.Add("Goods_Code", new DFLabel(this.mDFInfo.Fields["Goods_Code"]), this.mQueryContainer.Add(QueryCreator.DFTextBox(this.mDFInfo.Fields["Goods_Code"]), "Goods_Code"), false);
            infor.Add("Goods_Name", new DFLabel(this.mDFInfo.Fields["Goods_Name"]), this.mQueryContainer.Add(QueryCreator.DFTextBox(this.mDFInfo.Fields["Goods_Name"]), "Goods_Name"));
            // Production-date range stored under MinBeginProduceTime/MaxBeginProduceTime; unlike
            // BillTime it has no default start.
            infor.Add("BeginProduceTime", new DFLabel(this.mDFInfo.Fields["BeginProduceTime"]), QueryCreator.TimeRange(this.mDFInfo.Fields["BeginProduceTime"], this.mQueryContainer, "MinBeginProduceTime", "MaxBeginProduceTime"));
            infor.Add("BatchNo_ID", new DFLabel(this.mDFInfo.Fields["BatchNo_ID"]), this.mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(this.mDFInfo.Fields["BatchNo_ID"], "Sale_批号全部"), s => long.Parse(s)), "BatchNo_ID"), false);


            // The bill-state control's starting value is computed by SaleUtil.SetBillState from
            // the control itself.
            var choiceBoxBillState = this.mQueryContainer.Add(QueryCreator.一般单据状态可多选(this.mDFInfo.Fields["BillState"], true, false), "BillState");
            choiceBoxBillState.Value = SaleUtil.SetBillState(choiceBoxBillState);
            infor.Add("BillState", new DFLabel(this.mDFInfo.Fields["BillState"]), choiceBoxBillState);
            infor.Add("Remark", new DFLabel(this.mDFInfo.Fields["Remark"]), this.mQueryContainer.Add(QueryCreator.DFTextBox(this.mDFInfo.Fields["Remark"]), "Remark"), false);

            // A single alias object is shared by the tree QBE and the join below, so the tree
            // conditions refer to the joined goods table.
            JoinAlias goods = new JoinAlias(typeof(FendaVan.Sale.BO.Goods));
            this.mQueryContainer.Add(hPanel.Add(new EntityTreeQbe(DmoTypeIDAttribute.GetID(typeof(FendaVan.Sale.BO.Goods)), goods, "添加存货分类条件")
            {
                AddAlias = (DQueryDom d) =>
                {
                    // Left outer join on Goods_ID = goods.ID, so outbound rows whose goods has no
                    // match are still returned before the tree filter applies.
                    d.From.AddJoin(JoinType.LeftOuterJoin, new DQDmoSource(goods), DQCondition.EQ(d.From.RootSource.Alias, "Goods_ID", goods, "ID"));
                }
            }), "$goods_Tree");

            //显示格式和字段
            ShowFieldList = new CheckBoxList();
            // Each item shows the field's Prompt and carries the field name as Value; that Value
            // must stay equal to the names tested in GetQueryDom or the column falls through to
            // the plain group-by branch.
            ShowFieldList.RepeatColumns = 6;
            ShowFieldList.RepeatDirection = RepeatDirection.Horizontal;
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BillID"].Prompt, "BillID"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["AccountingUnit_Name"].Prompt, "AccountingUnit_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["DayOfBillTime"].Prompt, "DayOfBillTime"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["MonthOfBillTime"].Prompt, "MonthOfBillTime"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["TenDaysOfBillTime"].Prompt, "TenDaysOfBillTime"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BillTime"].Prompt, "BillTime"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Dept_Name"].Prompt, "Dept_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Staff_Name"].Prompt, "Staff_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["OtherOutStoreReason"].Prompt, "OtherOutStoreReason"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["OutStoreType_Name"].Prompt, "OutStoreType_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Store_Name"].Prompt, "Store_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["CargoSpace"].Prompt, "CargoSpace"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Remark"].Prompt, "Remark"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["GoodsClass_Name"].Prompt, "GoodsClass_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Catalog33_Name"].Prompt, "Catalog33_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Catalog34_Name"].Prompt, "Catalog34_Name"));

            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Code"].Prompt, "Goods_Code"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Name"].Prompt, "Goods_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_DisplayName"].Prompt, "Goods_DisplayName"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Type"].Prompt, "Goods_Type"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BatchNo_Name"].Prompt, "BatchNo_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BeginProduceTime"].Prompt, "BeginProduceTime"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_SecondaryUnit1"].Prompt, "Goods_SecondaryUnit1"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["SecondaryUnit1Num"].Prompt, "SecondaryUnit1Num"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_MainUnit"].Prompt, "Goods_MainUnit"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["MainUnitNum"].Prompt, "MainUnitNum"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["GetApplyBill_MainUnitNum"].Prompt, "GetApplyBill_MainUnitNum"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["StatisticUnit"].Prompt, "StatisticUnit"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["StatisticUnitNum"].Prompt, "StatisticUnitNum"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Price"].Prompt, "Price"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_TaxRate"].Prompt, "Goods_TaxRate"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["TaxMoney"].Prompt, "TaxMoney"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["NoTaxMoney"].Prompt, "NoTaxMoney"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Money"].Prompt, "Money"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["GoodsRemark"].Prompt, "GoodsRemark"));

            // Label text is fixed here rather than taken from a field prompt, since the list is
            // not a view field.
            infor.Add("ShowFieldList", new SimpleLabel("显示字段"), ShowFieldList);

            ShowTypeList = new CheckBoxList();
            ShowTypeList.RepeatColumns = 6;
            ShowTypeList.RepeatDirection = RepeatDirection.Horizontal;
            infor.Add("ShowTypeList", new SimpleLabel("显示格式"), ShowTypeList);
            // Registered under names in mQueryControls alongside the container-bound filters.
            mQueryControls.Add<CheckBoxList>("显示格式", ShowTypeList);
            mQueryControls.Add<CheckBoxList>("显示字段", ShowFieldList);
            // Items have text only; GetQueryDom finds them with FindByText, so this text must
            // match exactly. Merging starts off and paging starts on.
            ListItem mergerlist = new ListItem("合并单元格");
            mergerlist.Selected = false;
            ListItem pagerlist = new ListItem("分页");
            pagerlist.Selected = true;
            ShowTypeList.Items.Add(mergerlist);
            ShowTypeList.Items.Add(pagerlist);


            // Two-column layout; each key must match the key given to infor.Add, and the list
            // order sets the on-screen order.
            AutoLayoutConfig config = new AutoLayoutConfig();
            config.Cols = 2;
            config.Items.Add(new AutoLayoutFieldConfig("AccountingUnit_ID"));
            config.Items.Add(new AutoLayoutFieldConfig("BillTime"));
            config.Items.Add(new AutoLayoutFieldConfig("Dept_ID"));
            config.Items.Add(new AutoLayoutFieldConfig("Staff_ID"));
            config.Items.Add(new AutoLayoutFieldConfig("OtherOutStoreReason"));
            config.Items.Add(new AutoLayoutFieldConfig("OutStoreType_ID"));
            config.Items.Add(new AutoLayoutFieldConfig("Store_ID"));
            config.Items.Add(new AutoLayoutFieldConfig("CargoSpace"));
            config.Items.Add(new AutoLayoutFieldConfig("GoodsClass_ID"));
            config.Items.Add(new AutoLayoutFieldConfig("Catalog33_ID"));
            config.Items.Add(new AutoLayoutFieldConfig("Catalog34_ID"));
            config.Items.Add(new AutoLayoutFieldConfig("Goods_ID"));
            config.Items.Add(new AutoLayoutFieldConfig("Goods_Code"));
            config.Items.Add(new AutoLayoutFieldConfig("Goods_Name"));
            config.Items.Add(new AutoLayoutFieldConfig("BeginProduceTime"));
            config.Items.Add(new AutoLayoutFieldConfig("BatchNo_ID"));
            config.Items.Add(new AutoLayoutFieldConfig("BillState"));
            config.Items.Add(new AutoLayoutFieldConfig("Remark"));
            config.Items.Add(new AutoLayoutFieldConfig("ShowFieldList"));
            config.Items.Add(new AutoLayoutFieldConfig("ShowTypeList"));
            infor.Config = config;
            vPanel.Add(infor.CreateLayout());
            // The goods-tree QBE panel sits centered below the main filter layout.
            vPanel.Add(hPanel, new VLayoutOption(HorizontalAlign.Center));
        }

        protected override DQueryDom GetQueryDom()
        {

            // Set before base.GetQueryDom builds the query, passing the selected tree nodes'
            // display text as named parameters.
            Util.SetContainerParameters(mQueryContainer, "GoodsClass", this.GoodsClassSelect.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "Catalog33", this.Catalog33Select.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "Catalog34", this.Catalog34Select.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "Dept", this.DeptSelect.DisplayValue);


            // The casts give null when a bound was not entered; a non-date value would throw here.
            queryRange.QueryBeginDate = (DateTime?)this.mQueryContainer.GetInput("MinBillTime");
            queryRange.QueryEndDate = (DateTime?)this.mQueryContainer.GetInput("MaxBillTime");

            DQueryDom d = base.GetQueryDom();
            // i tracks the index the next appended column will get, starting after the base
            // columns, so SumColumnsIndex records the correct grid positions.
            int i = d.Columns.Count;
            IDQSelectColumn column;

            foreach (ListItem item in ShowFieldList.Items)
            {
                if (item.Selected)
                {
                    if (item.Value == "Price")
                    {
                        // Weighted price = total Money / total MainUnitNum, e.g. 300 over 120
                        // gives 2.5; NullIfZero turns a zero quantity total into NULL, so the
                        // price is NULL instead of a divide-by-zero. It is neither grouped nor
                        // marked as a sum column.
                        column = DQSelectColumn.Create(DQExpression.Divide(DQExpression.Sum(DQExpression.Field("Money")),
                            DQExpression.NullIfZero(DQExpression.Sum(DQExpression.Field("MainUnitNum")))), "单价");

                        d.Columns.Add(column);
                    }
                    else if ((item.Value == "Money") || (item.Value == "TaxMoney") ||
                        (item.Value == "MainUnitNum") || (item.Value == "GetApplyBill_MainUnitNum") || (item.Value == "StatisticUnitNum") ||
                        (item.Value == "SecondaryUnit1Num")|| (item.Value == "NoTaxMoney"))
                    {
                        // Quantity and money fields are aggregated with SUM rather than grouped,
                        // and their index is recorded as a sum column.
                        d.Columns.Add(DQSelectColumn.Sum(item.Value));
                        this.SumColumnsIndex.Add(i);
                    }
                    else if (item.Value == "GoodsClass_Name")
                        Util.AddTreeColumn(d, "GoodsClass", GetDepth(this.GoodsClass_TreeDepth, this.GoodsClassSelect.DisplayValue), ref i);
                    else if (item.Value == "Catalog33_Name")
                        Util.AddTreeColumn(d, "Catalog33", GetDepth(this.Catalog33_TreeDepth, this.Catalog33Select.DisplayValue), ref i);
                    else if (item.Value == "Catalog34_Name")
                        Util.AddTreeColumn(d, "Catalog34", GetDepth(this.Catalog34_TreeDepth, this.Catalog34Select.DisplayValue), ref i);
                    else if (item.Value == "Dept_Name")
                        Util.AddTreeColumn(d, "Dept", GetDepth(this.Dept_TreeDepth, this.DeptSelect.DisplayValue), ref i);
                    else
                    {
                        // Any other field is both selected and grouped, so each result row is one
                        // distinct combination of the chosen plain fields. Choosing Store_Name and
                        // Money gives one row per store with its money summed.
                        d.Columns.Add(DQSelectColumn.Field(item.Value));
                        d.GroupBy.Expressions.Add(DQExpression.Field(item.Value));
                    }
                    // Runs once for every selected item, including tree columns after
                    // AddTreeColumn has adjusted i.
                    i++;
                }
            }


            // Restricts rows through the store, department and staff organization fields; the
            // returned query replaces d.
            d = FendaVan.Web.Pages.Utils.AuthorizeUtil.AddOrganizationAuthorising(d, new string[3]
{
                "Store_Organization_ID",
                "Dept_Organization_ID",
                "Staff_Organization_ID"
});
            // Limits BillTime by the user's permitted bill-date range.
            FendaVan.Web.Pages.Utils.SaleAuthorizeUtil.AddBillDateAuthorising(d, "BillTime");
            // Columns are cleared before CreateGridColumns so repeated queries do not stack auto
            // columns.
            base.mResultGrid.Columns.Clear();
            CreateGridColumns(base.mResultGrid);

            // FindByText returns null if the text differs from the items created in
            // AddQueryControls, which would throw here.
            if (ShowTypeList.Items.FindByText("合并单元格").Selected)
            {
                base.mResultGrid.EnableRowsGroup = true;
            }
            else
            {
                base.mResultGrid.EnableRowsGroup = false;
            }
            // With paging off, all result rows render on one page.
            if (ShowTypeList.Items.FindByText("分页").Selected)
            {
                base.mResultGrid.AllowPaging = true;
            }
            else
            {
                base.mResultGrid.AllowPaging = false;
            }

            return d;



        }

        protected override void AddQueryDateRange(VLayoutPanel vbox)
        {
            // Creates the date range shown on the page and keeps it for GetQueryDom, which fills
            // its begin and end dates.
            this.queryRange = vbox.Add(new QueryDateRange());

        }
    }
}
