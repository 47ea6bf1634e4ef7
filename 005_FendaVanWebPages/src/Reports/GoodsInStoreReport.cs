/*
 * Builds a report page over GoodsInStore_View rows with a filter form, a list of optional output
 * fields and two display options, and turns those choices into a grouped query. AddQueryDateRange
 * creates queryRange and AddQueryControls creates the choice boxes and check-box lists.
 * GetQueryDom later reads all of these fields, so both methods must have run before any query is
 * built. GetQueryDom lets the base class build the filtered query and adds organization and
 * bill-date authorization. It then appends one column per ticked field: Price is averaged,
 * quantity and money fields are summed, and every other field is selected and grouped on.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Forks.EnterpriseServices;
using FendaVan.Sale.BO;
using FendaVan.Sale.BO.Views;
using FendaVan.Sale.NamedValueTemplate;
using FendaVan.Sale;
using FendaVan.Web;
using Forks.Utils;
using Forks.EnterpriseServices.DomainObjects2;
using FendaVan.WPFFrameworks;
using FendaVan.Web.Pages;
using FendaVan.WebControls2;
using FendaVan.WebControls2.QBELinks;
using Forks.EnterpriseServices.SqlDoms;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using System.Data;
using FendaVan.Web.Pages.WebControls;
using FendaVan.Web.Pages.Utils;

namespace FendaVan.Web.Pages.Reports
{
    /// <summary>
    /// Report page for the view GoodsInStore_View. The page text, role, filters and result columns
    /// are supplied through the overrides below.
    /// </summary>
    class GoodsInStoreReport : ReportPageAuthorized<GoodsInStore_View>
    {
        #region 控件
        /// <summary>
        /// Kept as fields rather than locals because GetQueryDom reads their values or selections
        /// after AddQueryControls has created them.
        /// </summary>
        private DFChoiceBox GoodsClassSelect;
        private DFChoiceBox Catalog33Select;
        private DFChoiceBox Catalog34Select;
        private DFChoiceBox DeptSelect;
        private CheckBoxList ShowFieldList;
        private CheckBoxList ShowTypeList;
        /// <summary>
        /// Assigned only in AddQueryDateRange. GetQueryDom writes the bill-time bounds into it and
        /// would fail on null if that method had not run first.
        /// </summary>
        private QueryDateRange queryRange;

        #endregion

        protected override string Caption
        {
            // Also used by RoleName, so changing this text changes the required role as well.
            get { return "成品入库单分析"; }
        }

        protected override string RoleName
        {
            // The role is a fixed group prefix, a dot and the caption.
            get { return "储运报表." + Caption; }
        }


        protected override void InitForm(HtmlForm form)
        {
            // Set before base.InitForm is called, so anything the base setup reads from this flag
            // already sees true.
            this.EnableExcelExport = true;
            base.InitForm(form);
        }

        protected override void CreateGridColumns(DFBrowseGrid grid)
        {
            // The grid holds only this one column. GetQueryDom clears the columns and calls this
            // method again before every query.
            grid.Columns.Add(new DFBrowseGridAutoColumn());
        }

        protected override void AddQueryControls(VLayoutPanel vPanel)
        {
            // tqLayout holds the goods-tree condition widget added further down. It sits in a
            // one-row, two-column table that is placed under the main form at the end.
            HLayoutPanel tqLayout = new HLayoutPanel();
            TableLayoutPanel tLayoutPanel = new TableLayoutPanel(1, 2);
            tLayoutPanel.Add(0, 1, 0, 1, tqLayout);
            CustomLayoutPanel layout = new CustomLayoutPanel("infor");
            layout.EnableCustom = true;
            // Each multi-select link converts the selected keys from strings to long. CargoSpace
            // is the one link that keeps them as strings. The key given to AddLink or Add is the
            // name the query container uses for that input.
            layout.Add("AccountingUnit_ID", new DFLabel(mDFInfo.Fields["AccountingUnit_ID"]), mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["AccountingUnit_ID"],"授权会计单位"),(string s)=>long.Parse(s)),"AccountingUnit_ID"), false);

            // The bill-time range starts at today's date with no upper bound. Its keys,
            // MinBillTime and MaxBillTime, are read back in GetQueryDom to fill queryRange.
            layout.Add("BillTime", new DFLabel(mDFInfo.Fields["BillTime"]), QueryCreator.TimeRange(mDFInfo.Fields["BillTime"], mQueryContainer, "MinBillTime", "MaxBillTime", DateTime.Now.Date, null), false);
            layout.Add("GoodInStoreCheckDate", new DFLabel(mDFInfo.Fields["GoodInStoreCheckDate"]), QueryCreator.TimeRange(mDFInfo.Fields["GoodInStoreCheckDate"], mQueryContainer, "MinCheckDate", "MaxCheckDate"));
            layout.Add("ProductionUnit_ID", new DFLabel(mDFInfo.Fields["ProductionUnit_ID"]), mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["ProductionUnit_ID"],"授权生产单位全部"),(string s)=>long.Parse(s)),"ProductionUnit_ID"), false);
            // Built separately and stored because GetQueryDom passes DeptSelect.DisplayValue to
            // DeptBill.GetDeptQueryField.
            DeptSelect = (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Dept_ID"],"授权部门"),(string s)=>long.Parse(s)),"Dept_ID");
            layout.Add("Dept_ID", new DFLabel(mDFInfo.Fields["Dept_ID"]), DeptSelect);
            layout.Add("Staff_ID", new DFLabel(mDFInfo.Fields["Staff_ID"]), mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Staff_ID"],"授权员工"),(string s)=>long.Parse(s)),"Staff_ID"), false);
            layout.Add("Staff_ID2", new DFLabel(mDFInfo.Fields["Staff_ID2"]), mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Staff_ID2"],"授权员工"),(string s)=>long.Parse(s)),"Staff_ID2"), false);
            layout.Add("Store_ID", new DFLabel(mDFInfo.Fields["Store_ID"]), mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Store_ID"],"授权仓库全部"),(string s)=>long.Parse(s)),"Store_ID"), false);
            layout.Add("CargoSpace",new DFLabel(mDFInfo.Fields["CargoSpace"]), mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["CargoSpace"],"Sale_货位"),(string s)=>s),"CargoSpace"),false);
            // A single-choice box, unlike the multi-select links around it. Its display value
            // later picks the GoodsClass_ query field.
            GoodsClassSelect = mQueryContainer.Add(QueryCreator.DFChoiceBox(mDFInfo.Fields["GoodsClass_ID"], "存货分类全部"), "GoodsClass_ID");
            layout.Add("GoodsClass_ID", new DFLabel(mDFInfo.Fields["GoodsClass_ID"]), GoodsClassSelect);
            // Catalog33 and Catalog34 use the same tree source, "树形分类". The type name passed as
            // the last argument tells them apart. Both have EnableInputArgument switched on.
            Catalog33Select = mQueryContainer.Add(QueryCreator.DFChoiceBox(mDFInfo.Fields["Catalog33_ID"], "树形分类", 树形分类类型_Sale.存货品牌.Name), "Catalog33_ID");
            Catalog33Select.EnableInputArgument = true;
            layout.Add("Catalog33_ID", new DFLabel(mDFInfo.Fields["Catalog33_ID"]), Catalog33Select);
            Catalog34Select = mQueryContainer.Add(QueryCreator.DFChoiceBox(mDFInfo.Fields["Catalog34_ID"], "树形分类", 树形分类类型_Sale.产品线.Name), "Catalog34_ID"); Catalog34Select.EnableInputArgument = true;
            layout.Add("Catalog34_ID", new DFLabel(mDFInfo.Fields["Catalog34_ID"]), Catalog34Select);
            layout.Add("ProduceAssign_ID", new DFLabel(mDFInfo.Fields["ProduceAssign_ID"]), mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["ProduceAssign_ID"]), "ProduceAssign_ID"), false);
            layout.Add("Goods_ID", new DFLabel(mDFInfo.Fields["Goods_ID"]), mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Goods_ID"],"存货全部"),(string s)=>long.Parse(s)),"Goods_ID"), false);
            layout.Add("Goods_Code", new DFLabel(mDFInfo.Fields["Goods_Code"]), mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["Goods_Code"]), "Goods_Code"), false);
            layout.Add("Goods_Name", new DFLabel(mDFInfo.Fields["Goods_Name"]), mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["Goods_Name"]), "Goods_Name"), false);
            layout.Add("BeginProduceTime", new DFLabel(mDFInfo.Fields["BeginProduceTime"]), QueryCreator.TimeRange(mDFInfo.Fields["BeginProduceTime"], mQueryContainer, "MinBeginProduceTime", "MaxBeginProduceTime"), false);
            layout.Add("BatchNo_ID", new DFLabel(mDFInfo.Fields["BatchNo_ID"]), mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["BatchNo_ID"], "Sale_批号全部"),(string s)=>long.Parse(s)),"BatchNo_ID"), false);

            // The default bill-state selection comes from SaleUtil.SetBillState, which receives
            // the control itself.
            var billState = mQueryContainer.Add(QueryCreator.一般单据状态可多选(mDFInfo.Fields["BillState"]), "BillState");
            billState.Value = SaleUtil.SetBillState(billState);
            layout.Add("BillState", new DFLabel(mDFInfo.Fields["BillState"]), billState);

            layout.Add("Summary", new DFLabel(mDFInfo.Fields["Summary"]), mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["Summary"]), "Summary"), false);
            layout.Add("Remark", new DFLabel(mDFInfo.Fields["Remark"]), mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["Remark"]), "Remark"), false);
            layout.Add("Labels", new DFLabel(mDFInfo.Fields["Labels"]), mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["Labels"]), "Labels"), false);
            layout.Add("InStoreType_ID", new DFLabel(mDFInfo.Fields["InStoreType_ID"]), mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["InStoreType_ID"],"Sale_入库类型"),(string s)=>long.Parse(s)),"InStoreType_ID"), false);

            // The alias lets goods-tree conditions refer to Goods. AddAlias adds an inner join
            // from the query root's Goods_ID to Goods.ID, so rows without a matching Goods record
            // drop out whenever this condition is applied.
            JoinAlias goods = new JoinAlias(typeof(Goods));
            mQueryContainer.Add(tqLayout.Add(new EntityTreeQbe(DmoTypeIDAttribute.GetID(typeof(Goods)), goods, "添加存货分类条件")
                                            {
                                                AddAlias = d =>
                                                {
                                                    d.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(goods), DQCondition.EQ(d.From.RootSource.Alias, "Goods_ID", goods, "ID"));
                                                }
                                            }), "$tree_GoodsClass");
            // Each item's value is a view field name that GetQueryDom uses directly as a column
            // name, and its text is that field's prompt. A new item therefore becomes a grouped
            // column unless its value is one of the cases in the switch there. Items wrap six to a
            // row.
            ShowFieldList = new CheckBoxList();
            ShowFieldList.RepeatColumns = 6;
            ShowFieldList.RepeatDirection = RepeatDirection.Horizontal;
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["AccountingUnit_Name"].Prompt, "AccountingUnit_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["MonthOGoodInStoreDate"].Prompt, "MonthOGoodInStoreDate"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["DayOfGoodInStoreDate"].Prompt, "DayOfGoodInStoreDate"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["TenDaysOfGoodInStoreDate"].Prompt, "TenDaysOfGoodInStoreDate"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BillID"].Prompt, "BillID"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BillTime"].Prompt, "BillTime"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["GoodInStoreCheckDate"].Prompt, "GoodInStoreCheckDate"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["ProductionUnit_Name"].Prompt, "ProductionUnit_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Dept_Name"].Prompt, "Dept_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Staff_Name"].Prompt, "Staff_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Staff_Name2"].Prompt, "Staff_Name2"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Store_Name"].Prompt, "Store_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["CargoSpace"].Prompt, "CargoSpace"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Summary"].Prompt, "Summary"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["GoodsClass_Name"].Prompt, "GoodsClass_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Catalog33_Name"].Prompt, "Catalog33_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Catalog34_Name"].Prompt, "Catalog34_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["ProduceAssign_ID"].Prompt, "ProduceAssign_ID"));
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
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Labels"].Prompt, "Labels"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["InStoreType_Name"].Prompt, "InStoreType_Name"));
            // The key passed to layout.Add must match an AutoLayoutFieldConfig entry below, or the
            // control has no place in the layout.
            layout.Add("ShowFieldList", new SimpleLabel("显示字段"), ShowFieldList);
            ShowTypeList = new CheckBoxList();
            ShowTypeList.RepeatColumns = 6;
            ShowTypeList.RepeatDirection = RepeatDirection.Horizontal;
            layout.Add("ShowTypeList", new SimpleLabel("显示格式"), ShowTypeList);
            // Both lists are also registered in mQueryControls under their captions, next to the
            // inputs held by mQueryContainer.
            mQueryControls.Add("显示格式", ShowTypeList);
            mQueryControls.Add("显示字段", ShowFieldList);
            // The text of each item is also its value. GetQueryDom finds these items with
            // FindByText, so the texts must stay exactly as written here. Cell merging starts off
            // and paging starts on.
            ListItem item1 = new System.Web.UI.WebControls.ListItem("合并单元格");
            item1.Selected = false;
            ListItem item2 = new System.Web.UI.WebControls.ListItem("分页");
            item2.Selected = true;
            ShowTypeList.Items.Add(item1);
            ShowTypeList.Items.Add(item2);
            // The form is laid out in two columns, in the order the keys are listed here. Each key
            // names a control added to layout above.
            AutoLayoutConfig configAuto = new AutoLayoutConfig();
            configAuto.Cols = 2;
            configAuto.Items.Add(new AutoLayoutFieldConfig("AccountingUnit_ID"));
            configAuto.Items.Add(new AutoLayoutFieldConfig("BillTime"));
            configAuto.Items.Add(new AutoLayoutFieldConfig("GoodInStoreCheckDate"));
            configAuto.Items.Add(new AutoLayoutFieldConfig("ProductionUnit_ID"));
            configAuto.Items.Add(new AutoLayoutFieldConfig("Dept_ID"));
            configAuto.Items.Add(new AutoLayoutFieldConfig("Staff_ID"));
            configAuto.Items.Add(new AutoLayoutFieldConfig("Staff_ID2"));
            configAuto.Items.Add(new AutoLayoutFieldConfig("Store_ID"));
            configAuto.Items.Add(new AutoLayoutFieldConfig("CargoSpace"));
            configAuto.Items.Add(new AutoLayoutFieldConfig("GoodsClass_ID"));
            configAuto.Items.Add(new AutoLayoutFieldConfig("Catalog33_ID"));
            configAuto.Items.Add(new AutoLayoutFieldConfig("Catalog34_ID"));
            configAuto.Items.Add(new AutoLayoutFieldConfig("ProduceAssign_ID"));
            configAuto.Items.Add(new AutoLayoutFieldConfig("Goods_ID"));
            configAuto.Items.Add(new AutoLayoutFieldConfig("Goods_Code"));
            configAuto.Items.Add(new AutoLayoutFieldConfig("Goods_Name"));
            configAuto.Items.Add(new AutoLayoutFieldConfig("BeginProduceTime"));
            configAuto.Items.Add(new AutoLayoutFieldConfig("BatchNo_ID"));
            configAuto.Items.Add(new AutoLayoutFieldConfig("BillState"));
            configAuto.Items.Add(new AutoLayoutFieldConfig("Summary"));
            configAuto.Items.Add(new AutoLayoutFieldConfig("Remark"));
            configAuto.Items.Add(new AutoLayoutFieldConfig("Labels"));
            configAuto.Items.Add(new AutoLayoutFieldConfig("InStoreType_ID"));
            configAuto.Items.Add(new AutoLayoutFieldConfig("ShowFieldList"));
            configAuto.Items.Add(new AutoLayoutFieldConfig("ShowTypeList"));
            layout.Config = configAuto;
            // The filter form goes first, with the goods-tree condition table below it.
            vPanel.Add(layout.CreateLayout());
            vPanel.Add(tLayoutPanel);
        }

        protected override DQueryDom GetQueryDom()
        {
            // The tree query fields are built from the current display values and put into
            // Parameters before base.GetQueryDom runs, so they are already there while the base
            // query is built.
            this.mQueryContainer.Parameters["GetGoodsClassField"] = "GoodsClass_" + TreeBaseInfo.GetQueryField(GoodsClassSelect.DisplayValue);
            this.mQueryContainer.Parameters["GetCatalog33Field"] = "Catalog33_" + TreeBaseInfo.GetQueryField(Catalog33Select.DisplayValue);
            this.mQueryContainer.Parameters["GetCatalog34Field"] = "Catalog34_" + TreeBaseInfo.GetQueryField(Catalog34Select.DisplayValue);
            this.mQueryContainer.Parameters["GetDeptField"] = DeptBill.GetDeptQueryField(DeptSelect.DisplayValue);
            // Casts the stored inputs to DateTime?. An empty bound, such as the default open end
            // of the range, becomes null.
            queryRange.QueryBeginDate = (DateTime?)mQueryContainer.GetInput("MinBillTime");
            queryRange.QueryEndDate = (DateTime?)mQueryContainer.GetInput("MaxBillTime");
            var d = base.GetQueryDom();
            // Staff and department organization rules are added before the chosen columns.
            // Production unit and store rules are added after the columns.
            d = AuthorizeUtil.AddOrganizationAuthorising(d, "Staff_Organization_ID", "Dept_Organization_ID");
            // i starts at the number of columns already present, so it always equals the index of
            // the next column added. For example, with 2 columns present and Goods_Name,
            // MainUnitNum and Money ticked, the new columns get indexes 2, 3 and 4, and indexes 3
            // and 4 go into SumColumnsIndex.
            int i = d.Columns.Count;
            foreach (ListItem item in ShowFieldList.Items)
            {
                if (item.Selected)
                {
                    switch (item.Value)
                    {
                        // Price is averaged. It is neither grouped on nor recorded as a summed
                        // column.
                        case "Price":
                            {
                                d.Columns.Add(DQSelectColumn.Avg(item.Value));
                                break;
                            }

                        case "MainUnitNum":
                        case "StatisticUnitNum":
                        case "Money":
                        case "SecondaryUnit1Num":
                            {
                                // Quantity and money fields are summed, and their positions are
                                // recorded in SumColumnsIndex.
                                d.Columns.Add(DQSelectColumn.Sum(item.Value));
                                SumColumnsIndex.Add(i);
                                break;
                            }

                        default:
                            {
                                // Every other ticked field is both selected and grouped on. Each
                                // distinct combination of these fields gives one result row.
                                d.Columns.Add(DQSelectColumn.Field(item.Value));
                                d.GroupBy.Expressions.Add(DQExpression.Field(item.Value));
                                break;
                            }
                    }

                    // Counts only ticked items, matching the one column added for each of them.
                    i++;
                }
            }
            d = AuthorizeUtil.AddOrganizationAuthorising(d, "ProductionUnit_Organization_ID", "Store_Organization_ID"
                );
            // Bill-date authorization is applied to the BillTime field of the finished query.
            SaleAuthorizeUtil.AddBillDateAuthorising(d, "BillTime");
            // Rebuilds the grid columns before each query rather than keeping the ones from the
            // previous run.
            this.mResultGrid.Columns.Clear();
            this.CreateGridColumns(this.mResultGrid);
            // The texts must match the items added in AddQueryControls, because FindByText returns
            // null for a text it does not find.
            if (this.ShowTypeList.Items.FindByText("合并单元格").Selected == true)
            {
                this.mResultGrid.EnableRowsGroup = true;
            }
            else
            {
                this.mResultGrid.EnableRowsGroup = false;
            }
            // Paging is on by default. Clearing the box shows all rows on one page.
            if (this.ShowTypeList.Items.FindByText("分页").Selected == true)
            {
                this.mResultGrid.AllowPaging = true;
            }
            else
            {
                this.mResultGrid.AllowPaging = false;
            }
            return d;
        }

        protected override void AddQueryDateRange(VLayoutPanel vbox)
        {
            // The returned control is kept so GetQueryDom can give it the bill-time bounds.
            queryRange = vbox.Add(new QueryDateRange());
        }
    }
}
