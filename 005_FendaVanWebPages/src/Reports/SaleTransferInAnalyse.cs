/*
 * Builds a report page that analyses stock transfers received, querying rows of TransferOut_View.
 * AddQueryControls lays out the filter inputs, registers them in mQueryContainer under field keys,
 * and adds two check-box lists: one for the columns to show and one for display options.
 * GetQueryDom then reads those same controls and builds the query. Checked quantity and money
 * fields become sums, price becomes an average, and department, goods-class and catalog names
 * become tree columns; every other checked field is selected and grouped. It also adds the
 * business-property filter and the organization and date authorisation, and resets the result
 * grid. GetQueryDom dereferences the selector fields and queryRange, so AddQueryControls and
 * AddQueryDateRange must have run before it.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using FendaVan.WebControls2;
using NameValueTemplate = FendaVan.WPFFrameworks.NameValueTemplate;
using QBELinks = FendaVan.WebControls2.QBELinks;
using FendaVan.Sale.BL;
using FendaVan.Web.Pages.Utils;
using FendaVan.Sale;
using FendaVan.Web.Pages.WebControls;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;

namespace FendaVan.Web.Pages.Reports
{
    /// <summary>
    /// 调入分析报表
    /// </summary>
    internal class SaleTransferInAnalyse :
        ReportPageAuthorized<FendaVan.Sale.BO.Views.TransferOut_View>
    {
        protected override string Caption
        {
            get { return "调入分析"; }
        }

        /// <summary>
        /// Built from Caption, so changing the caption text also changes this role string.
        /// </summary>
        protected override string RoleName
        {
            get { return "储运报表." + Caption; }
        }

        /// <summary>
        /// The flag is set before base.InitForm runs, so anything the base setup reads from it
        /// already sees true.
        /// </summary>
        protected override void InitForm(HtmlForm form)
        {
            EnableExcelExport = true;
            base.InitForm(form);
        }

        /// <summary>
        /// A single auto column is the grid's only column definition; GetQueryDom clears the grid
        /// and calls this again on every query.
        /// </summary>
        protected override void CreateGridColumns(DFBrowseGrid grid)
        {
            grid.Columns.Add(new DFBrowseGridAutoColumn());
        }

        /// <summary>
        /// The four tree selectors are kept as fields because GetQueryDom reads their DisplayValue
        /// twice: once to pass container parameters and once to pick the depth of the matching tree
        /// column.
        /// </summary>
        private DFChoiceBox DeptSelect = null;

        private DFChoiceBox GoodsClassSelect = null;

        private DFChoiceBox Catalog33Select = null;

        private DFChoiceBox Catalog34Select = null;

        /// <summary>
        /// Each item's value is a view field name, and GetQueryDom turns every checked item into
        /// one or more select columns.
        /// </summary>
        private CheckBoxList ShowFieldList = null;

        /// <summary>
        /// GetQueryDom looks its two items up by display text, so the texts set in AddQueryControls
        /// must not change independently.
        /// </summary>
        private CheckBoxList ShowTypeList = null;

        /// <summary>
        /// Both buttons share one GroupName, so at most one can be checked; the inner-transfer
        /// button starts checked, which makes the null-BusinessProperty filter the default.
        /// </summary>
        private RadioButton _innerChoiceRbtn = null;

        private RadioButton _officeChoiceRbtn = null;

        protected override void AddQueryControls(VLayoutPanel vPanel)
        {
            // catalogPanel sits in the single cell of catalogTable and receives the goods tree
            // condition near the end of this method; the table is added to vPanel last, below the
            // field layout.
            HLayoutPanel catalogPanel = new HLayoutPanel();
            TableLayoutPanel catalogTable = new TableLayoutPanel(1, 1);
            catalogTable.Add(0, 1, 0, 1, catalogPanel);//catalogPanel右侧只有1行
            // Each control goes in under a string key, and the AutoLayoutConfig built below places
            // only the keys it lists, in its own order.
            CustomLayoutPanel infor = new CustomLayoutPanel("infor");
            infor.EnableCustom = true;
            // The range is registered under MinTransferDate and MaxTransferDate, the keys
            // GetQueryDom later reads back to fill queryRange.
            infor.Add("TransferDate",
                new DFLabel(mDFInfo.Fields["TransferDate"], 4),
                QueryCreator.TimeRange(mDFInfo.Fields["TransferDate"], mQueryContainer, "MinTransferDate", "MaxTransferDate"), false);
            // Unlike the TransferDate range, this one passes today's date with the time stripped,
            // plus null, as two extra arguments.
            infor.Add("TransferInDate",
                new DFLabel(mDFInfo.Fields["TransferInDate"], 4),
                QueryCreator.TimeRange(mDFInfo.Fields["TransferInDate"], mQueryContainer, "MinTransferInDate", "MaxTransferInDate", DateTime.Now.Date, null), false);
            infor.Add("BillID",
                new DFLabel(mDFInfo.Fields["BillID"], 4),
                mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["BillID"]), "BillID"), false);
            // Each multi-select link converts every selected value with long.Parse, so choice
            // values must be numeric strings; a non-numeric one throws FormatException.
            DeptSelect = mQueryContainer.AddLink(new QBELinks.ChoiceBoxMultiSelectLink(
                        QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Dept_ID"], "授权部门"), (s) => { return long.Parse(s); }), "Dept_ID");
            infor.Add("Dept_ID", new DFLabel(mDFInfo.Fields["Dept_ID"], 4), DeptSelect);
            infor.Add("Staff_ID", new DFLabel(mDFInfo.Fields["Staff_ID"], 4),
                mQueryContainer.AddLink(new QBELinks.ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Staff_ID"], "授权员工"), (s) => { return long.Parse(s); }), "Staff_ID"), false);
            infor.Add("TransportType_ID", new DFLabel(mDFInfo.Fields["TransportType_ID"], 4),
                mQueryContainer.AddLink(new QBELinks.ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["TransportType_ID"], "运输方式"), (s) => { return long.Parse(s); }), "TransportType_ID"), false);
            infor.Add("Car_ID", new DFLabel(mDFInfo.Fields["Car_ID"], 4),
                mQueryContainer.AddLink(new QBELinks.ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Car_ID"], "车辆"), (s) => { return long.Parse(s); }), "Car_ID"), false);
            infor.Add("Staff_ID2", new DFLabel(mDFInfo.Fields["Staff_ID2"], 4),
                mQueryContainer.AddLink(new QBELinks.ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Staff_ID2"], "员工全部"), (s) => { return long.Parse(s); }), "Staff_ID2"), false);
            infor.Add("OutStore_ID", new DFLabel(mDFInfo.Fields["OutStore_ID"], 4),
                mQueryContainer.AddLink(new QBELinks.ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["OutStore_ID"], "仓库全部"), (s) => { return long.Parse(s); }), "OutStore_ID"), false);
            infor.Add("InStore_ID", new DFLabel(mDFInfo.Fields["InStore_ID"], 4),
                mQueryContainer.AddLink(new QBELinks.ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["InStore_ID"], "授权仓库"), (s) => { return long.Parse(s); }), "InStore_ID"), false);
            // The only link that passes the selected strings through unchanged instead of parsing
            // them to long.
            infor.Add("InCargoSpace", new DFLabel(mDFInfo.Fields["InCargoSpace"], 4),
                mQueryContainer.AddLink(new QBELinks.ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["InCargoSpace"], "Sale_货位"), (s) => { return s; }), "InCargoSpace"), false);
            infor.Add("Goods_ID", new DFLabel(mDFInfo.Fields["Goods_ID"], 4),
                mQueryContainer.AddLink(new QBELinks.ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Goods_ID"], "存货全部"), (s) => { return long.Parse(s); }), "Goods_ID"), false);
            // The layout key is AccountingUnit_ID, but the label and the filter use
            // InStore_AccountingUnit_ID; autoLayoutConfig refers to the layout key.
            infor.Add("AccountingUnit_ID", new DFLabel(mDFInfo.Fields["InStore_AccountingUnit_ID"], 4),
                mQueryContainer.AddLink(new QBELinks.ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["InStore_AccountingUnit_ID"], "授权会计单位"), (s) => { return long.Parse(s); }), "InStore_AccountingUnit_ID"), false);
            // Both catalog selectors draw on the same tree-category source and differ only in the
            // category type name; Catalog34Select filters the Catalog_ID field.
            Catalog33Select = mQueryContainer.AddLink(new QBELinks.ChoiceBoxMultiSelectLink(
                    QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Catalog33_ID"],
                    "树形分类", FendaVan.Sale.NamedValueTemplate.树形分类类型_Sale.存货品牌.Name, true), (s) => { return long.Parse(s); }), "Catalog33_ID");
            infor.Add("Catalog33_ID",
                new DFLabel(mDFInfo.Fields["Catalog33_ID"], 4), Catalog33Select);
            Catalog34Select = mQueryContainer.AddLink(new QBELinks.ChoiceBoxMultiSelectLink(
                    QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Catalog_ID"],
                     "树形分类", FendaVan.Sale.NamedValueTemplate.树形分类类型_Sale.产品线.Name, true), (s) => { return long.Parse(s); }), "Catalog_ID");
            infor.Add("Catalog_ID",
                new DFLabel(mDFInfo.Fields["Catalog_ID"], 4), Catalog34Select);
            infor.Add("BatchNo_ID", new DFLabel(mDFInfo.Fields["BatchNo_ID"], 4),
                mQueryContainer.AddLink(new QBELinks.ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["BatchNo_ID"], "Sale_批号全部"), (s) => { return long.Parse(s); }), "BatchNo_ID"), false);
            // A multi-select bill-state input registered under TransferInBillState; the input
            // itself is passed to SaleUtil.SetBillState to produce its starting value.
            DFNamedValueInput<NameValueTemplate.单据状态> inBillStateDFNamedValueInput = mQueryContainer.Add(QueryCreator.一般单据状态可多选(mDFInfo.Fields["TransferInBillState"], true),
                "TransferInBillState");
            infor.Add("TransferInBillState",
                new DFLabel(mDFInfo.Fields["TransferInBillState"], 4), inBillStateDFNamedValueInput);
            inBillStateDFNamedValueInput.Value = SaleUtil.SetBillState(inBillStateDFNamedValueInput);
            inBillStateDFNamedValueInput.EnableInputArgument = true;
            infor.Add("RemarkIn", new DFLabel(mDFInfo.Fields["RemarkIn"], 4),
                mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["RemarkIn"]), "RemarkIn"), false);
            GoodsClassSelect = mQueryContainer.AddLink(new QBELinks.ChoiceBoxMultiSelectLink(
                           QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["GoodsClass_ID"], "存货分类全部"), (s) => { return long.Parse(s); }), "GoodsClass_ID");
            // Unlike the other labels, this one is built without the width argument 4.
            infor.Add("GoodsClass_ID", new DFLabel(mDFInfo.Fields["GoodsClass_ID"]),
                GoodsClassSelect, false);

            // These buttons are not registered in mQueryContainer, so they add no condition by
            // themselves; GetQueryDom reads their Checked state and adds the BusinessProperty
            // condition.
            _innerChoiceRbtn = new RadioButton() { GroupName = "BusinessProperty", Text = "内部调拨", Checked = true };
            _officeChoiceRbtn = new RadioButton() { GroupName = "BusinessProperty", Text = "办事处调拨" };
            HLayoutPanel _bustinessPropertyPanel = new HLayoutPanel();
            _bustinessPropertyPanel.Add(_innerChoiceRbtn);
            _bustinessPropertyPanel.Add(_officeChoiceRbtn);
            infor.Add("BusinessProperty",new DFLabel(mDFInfo.Fields["BusinessProperty"], 4),_bustinessPropertyPanel);
            

            // Item text is the field's Prompt and item value is the field name. No item is
            // preselected here, so a list left untouched adds no columns to the query.
            ShowFieldList = new CheckBoxList();
            ShowFieldList.RepeatColumns = 6;
            ShowFieldList.RepeatDirection = RepeatDirection.Horizontal;
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BillID"].Prompt, "BillID"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["TransferDate"].Prompt, "TransferDate"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["TransferInDate"].Prompt, "TransferInDate"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["TransferApply_ID"].Prompt, "TransferApply_ID"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["InStore_AccountingUnit_Name"].Prompt, "InStore_AccountingUnit_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Dept_Name"].Prompt, "Dept_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Staff_Name"].Prompt, "Staff_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["TransportType_Name"].Prompt, "TransportType_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Car_Name"].Prompt, "Car_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Staff_Name2"].Prompt, "Staff_Name2"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["OutStore_Name"].Prompt, "OutStore_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["InStore_Name"].Prompt, "InStore_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["InCargoSpace"].Prompt, "InCargoSpace"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["RemarkIn"].Prompt, "RemarkIn"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Catalog33_Name"].Prompt, "Catalog33_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Catalog_Name"].Prompt, "Catalog_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["GoodsClass_Name"].Prompt, "GoodsClass_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Code"].Prompt, "Goods_Code"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Name"].Prompt, "Goods_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Type"].Prompt, "Goods_Type"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_DisplayName"].Prompt, "Goods_DisplayName"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BatchNo_Name"].Prompt, "BatchNo_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BeginProduceTime"].Prompt, "BeginProduceTime"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_SecondaryUnit1"].Prompt, "Goods_SecondaryUnit1"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["OutSecondaryUnit1Num"].Prompt, "OutSecondaryUnit1Num"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_MainUnit"].Prompt, "Goods_MainUnit"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["MainUnitNum"].Prompt, "MainUnitNum"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["StatisticUnit"].Prompt, "StatisticUnit"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["StatisticUnitNum"].Prompt, "StatisticUnitNum"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Price"].Prompt, "Price"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Money"].Prompt, "Money"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["InSecondaryUnit1Num"].Prompt, "InSecondaryUnit1Num"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["TransferInMainUnitNum"].Prompt, "TransferInMainUnitNum"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Differ"].Prompt, "Differ"));
            // The key ShowFieldList is a layout key only; the list is also registered in
            // mQueryControls as 显示字段.
            infor.Add("ShowFieldList", new SimpleLabel("显示字段", 4), ShowFieldList);
            // The goods-type tree condition is registered in the container under $tree and shown
            // inside catalogPanel rather than in the field layout.
            mQueryContainer.Add(
                catalogPanel.Add(
                    new EntityTreeQbe(Forks.EnterpriseServices.DomainObjects2.DmoTypeIDAttribute.GetID(typeof(FendaVan.Sale.BO.Goods)), "添加存货分类条件")), "$tree");//过滤条件放在树形条件查询栏中
            ShowTypeList = new CheckBoxList();
            ShowTypeList.RepeatColumns = 6;
            ShowTypeList.RepeatDirection = RepeatDirection.Horizontal;
            infor.Add("ShowTypeList", new SimpleLabel("显示格式", 4), ShowTypeList);
            // Both check lists are added to mQueryControls under their Chinese captions; they are
            // not registered in mQueryContainer.
            mQueryControls.Add("显示格式", ShowTypeList);
            mQueryControls.Add("显示字段", ShowFieldList);

            // Merged cells start off and paging starts on; GetQueryDom finds these two items by
            // exactly these texts.
            var Merge = new ListItem("合并单元格");
            Merge.Selected = false;
            var Page = new ListItem("分页");
            Page.Selected = true;
            ShowTypeList.Items.Add(Merge);
            ShowTypeList.Items.Add(Page);

            // Two columns, placed in the order listed. Every string must equal a key passed to
            // infor.Add, which is why AccountingUnit_ID is used here and not the field name.
            var autoLayoutConfig = new AutoLayoutConfig();
            autoLayoutConfig.Cols = 2;
            autoLayoutConfig.Items.Add(new AutoLayoutFieldConfig("TransferDate"));
            autoLayoutConfig.Items.Add(new AutoLayoutFieldConfig("TransferInDate"));
            autoLayoutConfig.Items.Add(new AutoLayoutFieldConfig("BillID"));
            autoLayoutConfig.Items.Add(new AutoLayoutFieldConfig("AccountingUnit_ID"));
            autoLayoutConfig.Items.Add(new AutoLayoutFieldConfig("Dept_ID"));
            autoLayoutConfig.Items.Add(new AutoLayoutFieldConfig("Staff_ID"));
            autoLayoutConfig.Items.Add(new AutoLayoutFieldConfig("TransportType_ID"));
            autoLayoutConfig.Items.Add(new AutoLayoutFieldConfig("Car_ID"));
            autoLayoutConfig.Items.Add(new AutoLayoutFieldConfig("Staff_ID2"));
            autoLayoutConfig.Items.Add(new AutoLayoutFieldConfig("OutStore_ID"));
            autoLayoutConfig.Items.Add(new AutoLayoutFieldConfig("InStore_ID"));
            autoLayoutConfig.Items.Add(new AutoLayoutFieldConfig("InCargoSpace"));
            autoLayoutConfig.Items.Add(new AutoLayoutFieldConfig("Catalog33_ID"));
            autoLayoutConfig.Items.Add(new AutoLayoutFieldConfig("Catalog_ID"));
            autoLayoutConfig.Items.Add(new AutoLayoutFieldConfig("GoodsClass_ID"));
            autoLayoutConfig.Items.Add(new AutoLayoutFieldConfig("Goods_ID"));
            autoLayoutConfig.Items.Add(new AutoLayoutFieldConfig("BatchNo_ID"));
            autoLayoutConfig.Items.Add(new AutoLayoutFieldConfig("TransferInBillState"));
            autoLayoutConfig.Items.Add(new AutoLayoutFieldConfig("RemarkIn"));
            autoLayoutConfig.Items.Add(new AutoLayoutFieldConfig("BusinessProperty"));
            autoLayoutConfig.Items.Add(new AutoLayoutFieldConfig("ShowFieldList"));
            autoLayoutConfig.Items.Add(new AutoLayoutFieldConfig("ShowTypeList"));
            infor.Config = autoLayoutConfig;
            vPanel.Add(infor.CreateLayout());
            vPanel.Add(catalogTable);
        }

        /// <summary>
        /// 获取查询的DomQuery
        /// </summary>
        /// <returns>查询的DomQuery</returns>
        protected override DQueryDom GetQueryDom()
        {
            // The four selections are stored as container parameters before base.GetQueryDom
            // builds the query from the container.
            Sale.BL.Util.SetContainerParameters(mQueryContainer, "Dept", DeptSelect.DisplayValue);
            Sale.BL.Util.SetContainerParameters(mQueryContainer, "GoodsClass", GoodsClassSelect.DisplayValue);
            Sale.BL.Util.SetContainerParameters(mQueryContainer, "Catalog", Catalog34Select.DisplayValue);
            Sale.BL.Util.SetContainerParameters(mQueryContainer, "Catalog33", Catalog33Select.DisplayValue);
	        // The casts require the stored inputs to be DateTime or null; any other type throws
	        // InvalidCastException.
	        queryRange.QueryBeginDate = (DateTime?)mQueryContainer.GetInput("MinTransferDate");
            queryRange.QueryEndDate = (DateTime?)mQueryContainer.GetInput("MaxTransferDate");
            DQueryDom Dom = base.GetQueryDom();
            //判断是否为内部调拨
            if (_innerChoiceRbtn.Checked)
            {
                // Inner transfer is expressed as BusinessProperty being null; if neither button is
                // checked, no business-property condition is added.
                Dom.Where.Conditions.Add(DQCondition.IsNull(DQExpression.Field("BusinessProperty")));
            }
            //是否为办事处调拨
            else if (_officeChoiceRbtn.Checked)
            {
                Dom.Where.Conditions.Add(DQCondition.EQ("BusinessProperty", FendaVan.Sale.NamedValueTemplate.Sale业务属性.办事处调拨));
            }

            // The returned DQueryDom replaces Dom, restricting rows by the department's and the
            // staff member's organization.
            Dom=FendaVan.Web.Pages.Utils.AuthorizeUtil.AddOrganizationAuthorising(Dom, new string[] { "Dept_Organization_ID", "Staff_Organization_ID" });
            // Tracks the index the next added column will take, starting after columns already
            // present. For example, with 0 existing columns and BillID then Money checked, BillID
            // lands at 0 and Money at 1, so SumColumnsIndex receives 1.
            var currentColumnIndex = Dom.Columns.Count;
            foreach (ListItem listItem in ShowFieldList.Items)
            {
                if (listItem.Selected)
                {
                    switch(listItem.Value)
                    {
                        case "Price":
                            // Averaged and left out of GROUP BY, so price is aggregated over each
                            // group rather than splitting rows.
                            Dom.Columns.Add(DQSelectColumn.Avg(listItem.Value));
                            break;
                        case "Differ":
                        case "TransferOutMainUnitNum":
                        case "TransferInMainUnitNum":
                        case "Money":
                        case "MainUnitNum":
                        case "StatisticUnitNum":
                        case "OutSecondaryUnit1Num":
                        case "InSecondaryUnit1Num":
                            // Summed columns are not grouped, and their positions are recorded in
                            // SumColumnsIndex.
                            Dom.Columns.Add(DQSelectColumn.Sum(listItem.Value));
                            SumColumnsIndex.Add(currentColumnIndex);
                            break;
                        case "Dept_Name":
                            // currentColumnIndex is passed by ref so AddTreeColumn can move it
                            // past whatever columns it adds; the depth comes from GetDepth with
                            // the tree depth value and the current selection.
                            Sale.BL.Util.AddTreeColumn(Dom, "Dept", GetDepth(Dept_TreeDepth, DeptSelect.DisplayValue),
                                                       ref currentColumnIndex);
                            break;
                        case "GoodsClass_Name":
                            Sale.BL.Util.AddTreeColumn(Dom, "GoodsClass",
                                                       GetDepth(GoodsClass_TreeDepth, GoodsClassSelect.DisplayValue),
                                                       ref currentColumnIndex);
                            break;
                        case "Catalog_Name":
                            Sale.BL.Util.AddTreeColumn(Dom, "Catalog", GetDepth(Catalog34_TreeDepth, Catalog34Select.DisplayValue),
                                                       ref currentColumnIndex);
                            break;
                        case "Catalog33_Name":
                            Sale.BL.Util.AddTreeColumn(Dom, "Catalog33",
                                                       GetDepth(Catalog33_TreeDepth, Catalog33Select.DisplayValue),
                                                       ref currentColumnIndex);
                            break;
                        default:
                            // Plain fields are both selected and grouped, so each result row is
                            // one combination of the checked plain fields, with sums and averages
                            // computed per combination.
                            Dom.Columns.Add(DQSelectColumn.Field(listItem.Value));
                            Dom.GroupBy.Expressions.Add(DQExpression.Field(listItem.Value));
                            break;
                    }
                    // Advances by one per checked item, on top of any movement AddTreeColumn made
                    // through the ref argument.
                    currentColumnIndex++;
                }
            }
            // Adds the receiving store's organization restriction through the virtual method
            // below.
            AddOrganizationAuthorising(Dom);

            //权限过滤（授权范围内仓库的本单据）
            SaleAuthorizeUtil.AddBillDateAuthorising(Dom, "TransferInDate");
            // Columns are cleared before CreateGridColumns adds its one auto column again, so
            // repeated queries do not stack duplicate columns.
            mResultGrid.Columns.Clear();
            CreateGridColumns(mResultGrid);
            // FindByText returns null if the item text differs from the text used when the list
            // was filled, and reading Selected would then throw.
            if (ShowTypeList.Items.FindByText("合并单元格").Selected)
            {
                mResultGrid.EnableRowsGroup = true;
            }
            else
            {
                mResultGrid.EnableRowsGroup = false;
            }
            // Paging follows the second display option on every query; it is switched on or off
            // each time rather than left as it was.
            if (ShowTypeList.Items.FindByText("分页").Selected)
            {
                mResultGrid.AllowPaging = true;
            }
            else
            {
                mResultGrid.AllowPaging = false;
            }
            return Dom;
        }

        /// <summary>
        /// Virtual, so a derived page can override the organization fields used; this version
        /// restricts by InStore_Organization_ID.
        /// </summary>
        protected virtual void AddOrganizationAuthorising(DQueryDom Dom)
        {
            Dom = AuthorizeUtil.AddOrganizationAuthorising(Dom, new string[] { "InStore_Organization_ID" });
        }

        protected override void AddQueryDateRange(VLayoutPanel vbox)
        {
            // Creates the date range control that GetQueryDom fills from the transfer-date inputs;
            // until this runs, queryRange is null.
            queryRange = vbox.Add(new QueryDateRange());
        }

        QueryDateRange queryRange;
    }
}
