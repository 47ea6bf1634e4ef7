/*
 * Builds a filter-driven report page over OtherInStore_View rows. AddQueryControls lays out the
 * filter controls and the two check-box lists, and keeps references to several of them in fields.
 * AddQueryDateRange stores the date-range control. GetQueryDom then reads those fields to set
 * container parameters and copy the bill-time range. It also appends one select column per ticked
 * display field, grouping by plain fields and summing quantity and money fields. Both layout
 * methods must have run before GetQueryDom, which dereferences their fields without null checks.
 */
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using FendaVan.Web.Pages.Utils;
using FendaVan.Web.Pages.WebControls;
using FendaVan.WebControls2;
using Forks.EnterpriseServices.DataForm;
using FendaVan.WPFFrameworks;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.SqlDoms;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using System.Data;
using FendaVan.Sale.BO.Views;
using FendaVan.Sale.BO;
using FendaVan.Sale;
using FendaVan.Sale.NamedValueTemplate;
using Forks.Utils;
using System.Web.UI.HtmlControls;
using BL = FendaVan.Sale.BL;

namespace FendaVan.Web.Pages.Reports
{
    /// <summary>
    /// Page bound to OtherInStore_View; the fields below are filled while the query controls are
    /// built and read again each time the query is assembled.
    /// </summary>
    class OtherInStoreReport : ReportPageAuthorized<OtherInStore_View>
    {
        /// <summary>
        /// These four choice boxes are kept because GetQueryDom reads their DisplayValue to derive
        /// tree-level field names and department parameters.
        /// </summary>
        private DFChoiceBox GoodsClassSelect;
        private DFChoiceBox Catalog33Select;
        private DFChoiceBox Catalog34Select;
        private DFChoiceBox DeptSelect;
        /// <summary>
        /// Item values are view field names that GetQueryDom uses directly as select and group-by
        /// names.
        /// </summary>
        private CheckBoxList ShowFieldList;
        /// <summary>
        /// Items are looked up by their text in GetQueryDom, so the texts added in AddQueryControls
        /// must not change independently.
        /// </summary>
        private CheckBoxList ShowTypeList;
        /// <summary>
        /// Assigned only in AddQueryDateRange; GetQueryDom writes the chosen bill-time range into
        /// it.
        /// </summary>
        private QueryDateRange queryRange;
        protected override string Caption
        {
            get { return "其他入库单分析"; }
        }

        protected override string RoleName
        {
            // The role name is derived from Caption, so editing the caption also changes the role
            // checked for access.
            get { return "储运报表." + Caption; }
        }
        protected override void InitForm(HtmlForm form)
        {
            // The export flag is set before the base form setup runs.
            EnableExcelExport = true;
            base.InitForm(form);
        }
        protected override void CreateGridColumns(DFBrowseGrid grid)
        {
            // A single auto column is used, so the visible columns follow the select columns built
            // in GetQueryDom; that method clears and recreates them on every query.
            grid.Columns.Add(new DFBrowseGridAutoColumn());
        }

        protected override void AddQueryControls(VLayoutPanel vPanel)
        {
            // hPanel only holds the goods tree condition control and is placed, centred, below the
            // info panel at the end.
            HLayoutPanel hPanel = new HLayoutPanel();
            CustomLayoutPanel infoPanel = new CustomLayoutPanel("infor");
            infoPanel.EnableCustom = true;
            // Multi-select links convert each selected key string with long.Parse, so the
            // submitted keys must be numeric.
            infoPanel.Add("AccountingUnit_ID", new DFLabel(mDFInfo.Fields["AccountingUnit_ID"], 4), mQueryContainer.AddLink(new QBELinks.ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["AccountingUnit_ID"], "授权会计单位"), s => long.Parse(s)), "AccountingUnit_ID"), false);
            // Bill time defaults to today's date; its inputs are registered as MinBillTime and
            // MaxBillTime, the names GetQueryDom reads back.
            infoPanel.Add("BillTime", new DFLabel(mDFInfo.Fields["BillTime"],4),
            QueryCreator.TimeRange(mDFInfo.Fields["BillTime"], mQueryContainer, "MinBillTime", "MaxBillTime", DateTime.Now.Date), false);
            // Created outside the Add call so the reference can be kept for GetQueryDom.
            DeptSelect = (DFChoiceBox)mQueryContainer.AddLink(new QBELinks.ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Dept_ID"], "授权部门"), s => long.Parse(s)), "Dept_ID");
            infoPanel.Add("Dept_ID", new DFLabel(mDFInfo.Fields["Dept_ID"],4), DeptSelect);
            infoPanel.Add("Staff_ID", new DFLabel(mDFInfo.Fields["Staff_ID"],4), mQueryContainer.AddLink(new QBELinks.ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Staff_ID"], "授权员工"), s => long.Parse(s)), "Staff_ID"), false);
            infoPanel.Add("OtherInStoreReason", new DFLabel(mDFInfo.Fields["OtherInStoreReason"],4),
                mQueryContainer.Add(QueryCreator.DFChoiceBox(mDFInfo.Fields["OtherInStoreReason"], "Report_其他入库单入库原因"), "OtherInStoreReason"), false);
            infoPanel.Add("InStoreType_ID", new DFLabel(mDFInfo.Fields["InStoreType_ID"], 4), mQueryContainer.AddLink(new QBELinks.ChoiceBoxMultiSelectLink(
                QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["InStoreType_ID"], "Sale_入库类型"), s => long.Parse(s)), "InStoreType_ID"), false);
            infoPanel.Add("Store_ID",new DFLabel(mDFInfo.Fields["Store_ID"],4), mQueryContainer.AddLink(new QBELinks.ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Store_ID"],
                "授权仓库全部"), s => long.Parse(s)), "Store_ID"), false);
            // Cargo space keys stay strings (s => s) rather than being parsed to long, and this
            // Add call omits the trailing false argument the neighbouring calls pass.
            infoPanel.Add("CargoSpace",new DFLabel(mDFInfo.Fields["CargoSpace"],4), mQueryContainer.AddLink(new QBELinks.ChoiceBoxMultiSelectLink(
                QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["CargoSpace"], "Sale_货位"), s=> s), "CargoSpace"));
            // Kept in a field because its display value decides which goods-class level field is
            // shown.
            GoodsClassSelect = mQueryContainer.Add(QueryCreator.DFChoiceBox(mDFInfo.Fields["GoodsClass_ID"], "存货分类全部"), "GoodsClass_ID");
            infoPanel.Add("GoodsClass_ID", new DFLabel(mDFInfo.Fields["GoodsClass_ID"], 4), GoodsClassSelect);
            // The tree-type argument limits this box to one catalogue type; EnableInputArgument is
            // switched on for it, and the same is done for Catalog34 below.
            Catalog33Select = mQueryContainer.Add(QueryCreator.DFChoiceBox(mDFInfo.Fields["Catalog33_ID"], "树形分类", 树形分类类型_Sale.存货品牌.Name), "Catalog33_ID");
            Catalog33Select.EnableInputArgument = true;
            infoPanel.Add("Catalog33_ID", new DFLabel(mDFInfo.Fields["Catalog33_ID"], 4), Catalog33Select);
            Catalog34Select = mQueryContainer.Add(QueryCreator.DFChoiceBox(mDFInfo.Fields["Catalog34_ID"], "树形分类", 树形分类类型_Sale.产品线.Name), "Catalog34_ID");
            Catalog34Select.EnableInputArgument = true;
            infoPanel.Add("Catalog34_ID", new DFLabel(mDFInfo.Fields["Catalog34_ID"], 4), Catalog34Select);
            infoPanel.Add("Goods_ID", new DFLabel(mDFInfo.Fields["Goods_ID"],4), mQueryContainer.AddLink(new QBELinks.ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Goods_ID"],
                "存货全部"), s => long.Parse(s)), "Goods_ID"), false);
            infoPanel.Add("Goods_Code",
                new DFLabel(mDFInfo.Fields["Goods_Code"],4), mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["Goods_Code"]), "Goods_Code"), false);
            infoPanel.Add("Goods_Name",
                new DFLabel(mDFInfo.Fields["Goods_Name"],4), mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["Goods_Name"]), "Goods_Name"), false);
            // Unlike bill time, the production-time range gets no default date.
            infoPanel.Add("BeginProduceTime",new DFLabel(mDFInfo.Fields["BeginProduceTime"], 4), QueryCreator.TimeRange(mDFInfo.Fields["BeginProduceTime"],
                mQueryContainer, "MinBeginProduceTime", "MaxBeginProduceTime"),false);
            infoPanel.Add("BatchNo_ID", new DFLabel(mDFInfo.Fields["BatchNo_ID"],4),
                mQueryContainer.AddLink(new QBELinks.ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["BatchNo_ID"], "Sale_批号全部"), s => long.Parse(s)),
                "BatchNo_ID"), false);
            // Bill state allows several states; its starting selection comes from
            // SaleUtil.SetBillState rather than a fixed value.
            var state = mQueryContainer.Add(QueryCreator.一般单据状态可多选(mDFInfo.Fields["BillState"], true), "BillState");
            state.Value = SaleUtil.SetBillState(state);
            infoPanel.Add("BillState",new DFLabel( mDFInfo.Fields["BillState"],4), state);
            infoPanel.Add("StoreRemarks",
                new DFLabel(mDFInfo.Fields["StoreRemarks"],4), mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["StoreRemarks"]), "StoreRemarks"), false);
            // The alias is shared between the tree condition and its join, so conditions built by
            // the tree control refer to the joined Goods rows.
            JoinAlias goods = new JoinAlias(typeof(Goods));
            mQueryContainer.Add(hPanel.Add(new EntityTreeQbe(DmoTypeIDAttribute.GetID(typeof(Goods)), goods, "添加存货分类条件")
            {
                AddAlias = d =>
                {
                    // Inner join on Goods_ID = Goods.ID; rows with no matching goods record drop
                    // out whenever this condition is applied.
                    d.From.AddJoin(JoinType.Inner, new DQDmoSource(goods), DQCondition.EQ(d.From.RootSource.Alias, "Goods_ID", goods, "ID"));
                }
            }), "$goods_Tree");
            infoPanel.Add("Labels",new DFLabel(mDFInfo.Fields["Labels"],4), mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["Labels"]), "Labels"));
            // Six columns per row, laid out horizontally; each label is the field's Prompt and
            // each value is the view field name.
            ShowFieldList = new CheckBoxList();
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
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["OtherInStoreReason"].Prompt, "OtherInStoreReason"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["InStoreType_Name"].Prompt, "InStoreType_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Store_Name"].Prompt, "Store_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["CargoSpace"].Prompt, "CargoSpace"));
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
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["StatisticUnit"].Prompt, "StatisticUnit"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["StatisticUnitNum"].Prompt, "StatisticUnitNum"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Price"].Prompt, "Price"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Money"].Prompt, "Money"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Remark"].Prompt, "Remark"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["StoreRemarks"].Prompt, "StoreRemarks"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Labels"].Prompt, "Labels"));
            infoPanel.Add("ShowFieldList", new SimpleLabel("显示字段", 4), ShowFieldList);
            // Holds format switches rather than fields; it starts empty and its two items are
            // added after registration below.
            ShowTypeList = new CheckBoxList();
            ShowTypeList.RepeatColumns = 6;
            ShowTypeList.RepeatDirection = RepeatDirection.Horizontal;
            infoPanel.Add("ShowTypeList", new SimpleLabel("显示格式", 4), ShowTypeList);
            // Registered under display names in mQueryControls alongside the other query controls.
            mQueryControls.Add("显示格式", ShowTypeList);
            mQueryControls.Add("显示字段", ShowFieldList);
            // Defaults are merging off and paging on.
            ListItem listItem1 = new ListItem("合并单元格");
            listItem1.Selected = false;
            ListItem listItem2 = new ListItem("分页");
            listItem2.Selected = true;
            ShowTypeList.Items.Add(listItem1);
            ShowTypeList.Items.Add(listItem2);
            // Every key here must match a key passed to infoPanel.Add, and the order sets the
            // on-screen order in a two-column grid.
            var layout = new AutoLayoutConfig();
            layout.Cols = 2;
            layout.Items.Add(new AutoLayoutFieldConfig("AccountingUnit_ID"));
            layout.Items.Add(new AutoLayoutFieldConfig("BillTime"));
            layout.Items.Add(new AutoLayoutFieldConfig("Dept_ID"));
            layout.Items.Add(new AutoLayoutFieldConfig("Staff_ID"));
            layout.Items.Add(new AutoLayoutFieldConfig("OtherInStoreReason"));
            layout.Items.Add(new AutoLayoutFieldConfig("InStoreType_ID"));
            layout.Items.Add(new AutoLayoutFieldConfig("Store_ID"));
            layout.Items.Add(new AutoLayoutFieldConfig("CargoSpace"));
            layout.Items.Add(new AutoLayoutFieldConfig("GoodsClass_ID")); 
            layout.Items.Add(new AutoLayoutFieldConfig("Catalog33_ID"));
            layout.Items.Add(new AutoLayoutFieldConfig("Catalog34_ID"));
            layout.Items.Add(new AutoLayoutFieldConfig("Goods_ID"));
            layout.Items.Add(new AutoLayoutFieldConfig("Goods_Code"));
            layout.Items.Add(new AutoLayoutFieldConfig("Goods_Name")); 
            layout.Items.Add(new AutoLayoutFieldConfig("BeginProduceTime"));
            layout.Items.Add(new AutoLayoutFieldConfig("BatchNo_ID"));
            layout.Items.Add(new AutoLayoutFieldConfig("BillState"));
            layout.Items.Add(new AutoLayoutFieldConfig("StoreRemarks"));
            layout.Items.Add(new AutoLayoutFieldConfig("Labels"));
            layout.Items.Add(new AutoLayoutFieldConfig("ShowFieldList"));
            layout.Items.Add(new AutoLayoutFieldConfig("ShowTypeList"));
            infoPanel.Config = layout;
            // The info panel becomes a layout only after its Config is assigned.
            vPanel.Add(infoPanel.CreateLayout());
            vPanel.Add(hPanel, new VLayoutOption(System.Web.UI.WebControls.HorizontalAlign.Center));
        }
        protected override DQueryDom GetQueryDom()
        {
            //分类的显示参数
            mQueryContainer.Parameters["GetGoodsClassField"] = "GoodsClass_" + TreeBaseInfo.GetQueryField(GoodsClassSelect.DisplayValue);
            mQueryContainer.Parameters["GetCatalog33Field"] = "Catalog33_" + TreeBaseInfo.GetQueryField(Catalog33Select.DisplayValue);
            mQueryContainer.Parameters["GetCatalog34Field"] = "Catalog34_" + TreeBaseInfo.GetQueryField(Catalog34Select.DisplayValue);
            // Department parameters are derived the same way from the department box's display
            // value.
            BL.Util.SetContainerParameters(mQueryContainer, "Dept", DeptSelect.DisplayValue);
            // Casting to DateTime? lets an empty input pass through as null instead of failing an
            // unboxing cast.
            queryRange.QueryBeginDate = (DateTime?)(mQueryContainer.GetInput("MinBillTime"));
            queryRange.QueryEndDate = (DateTime?)(mQueryContainer.GetInput("MaxBillTime"));
            // The base builds the query from the filters; extra columns are appended after its
            // existing ones.
            DQueryDom dom = base.GetQueryDom();
            // Starts at the base column count so the indexes recorded in SumColumnsIndex match
            // positions in dom.Columns.
            int indexColumn = dom.Columns.Count;
            IDQSelectColumn column;
            // Columns are appended in list order, not in the order the user ticked them.
            foreach (ListItem li in ShowFieldList.Items)
            {
                if (li.Selected)
                {
                    switch (li.Value)
                    {
                        case "Price":
                            // Price is total money divided by total main-unit quantity, e.g. rows
                            // with money 100 and 50 and quantities 10 and 5 give 150 / 15 = 10;
                            // NullIfZero turns a zero quantity sum into null so the division
                            // yields null instead of an error.
                            column = DQSelectColumn.Create(DQExpression.Divide(DQExpression.Sum(DQExpression.Field("Money")), DQExpression.NullIfZero(DQExpression.Sum(DQExpression.Field("MainUnitNum")))), "单价");
                            dom.Columns.Add(column);
                            break;
                        case "Money":
                        case "MainUnitNum":
                        case "StatisticUnitNum":
                        case "SecondaryUnit1Num":
                            // Summed fields are aggregates, so they are not added to GROUP BY, and
                            // their positions are recorded as sum columns.
                            dom.Columns.Add(DQSelectColumn.Sum(li.Value));
                            SumColumnsIndex.Add(indexColumn);
                            break;
                        case "Dept_Name":
                            // The department tree column depth comes from GetDepth; indexColumn is
                            // passed by ref so the helper can move it when it adds columns, and
                            // the increment below still follows.
                            BL.Util.AddTreeColumn(dom, "Dept", GetDepth(Dept_TreeDepth, DeptSelect.DisplayValue), ref indexColumn);
                            break;
                        default:
                            // Every other ticked field is both selected and grouped, so each
                            // distinct combination of these values becomes one result row.
                            dom.Columns.Add(DQSelectColumn.Field(li.Value));
                            dom.GroupBy.Expressions.Add(DQExpression.Field(li.Value));
                            break;
                    }
                    // Advances once per ticked item so the next sum column's index stays aligned.
                    indexColumn++;
                }
            }
            // Returns a new query that carries organization filters on store, staff and
            // department, so the result must be reassigned.
            dom = AuthorizeUtil.AddOrganizationAuthorising(dom, "Store_Organization_ID", "Staff_Organization_ID", "Dept_Organization_ID");
            SaleAuthorizeUtil.AddBillDateAuthorising(dom, "BillTime");
            // Columns are rebuilt each query so the grid reflects the current selection of display
            // fields.
            mResultGrid.Columns.Clear();
            CreateGridColumns(mResultGrid);
            // Merging and paging are re-read on every query from the format list.
            if (ShowTypeList.Items.FindByText("合并单元格").Selected)
            {
                mResultGrid.EnableRowsGroup = true;
            }
            else
                mResultGrid.EnableRowsGroup = false;
            if (ShowTypeList.Items.FindByText("分页").Selected)
            {
                mResultGrid.AllowPaging = true;
            }
            else
                mResultGrid.AllowPaging = false;
            return dom;
        }
        /// <summary>
        /// The date-range control is stored so GetQueryDom can copy the bill-time range into it.
        /// </summary>
        protected override void AddQueryDateRange(VLayoutPanel vbox)
        {
            queryRange = vbox.Add(new QueryDateRange());
        }
    }
}
