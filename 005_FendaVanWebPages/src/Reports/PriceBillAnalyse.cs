/*
 * Builds a report page over PriceBillAnalyse_View. Users filter price bills, tick which fields to
 * show and choose how the result grid is laid out. AddQueryControls lays out the filter controls
 * and two check box lists, and keeps some of them in fields. GetQueryDom then reads those fields
 * to put tree selections into mQueryContainer and build the base query. It replaces the select
 * list with the ticked fields: plain fields are grouped, quantities and money are summed, and
 * prices become quantity-weighted averages. It also adds organisation authorisation and sets grid
 * grouping and paging, so it depends on AddQueryControls having already assigned the fields it
 * dereferences.
 */
using System;
using System.Linq;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


using FendaVan.Sale.BL;
using FendaVan.Sale.BO;
using FendaVan.WebControls2;
using FendaVan.Web.Pages.Utils;
using Util = FendaVan.Sale.BL.Util;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.Sale.BO.Views;
using Forks.EnterpriseServices.DataForm;

namespace FendaVan.Web.Pages.Reports
{
    /// <summary>
    /// 促销效果分析 。
    /// </summary>
    class PriceBillAnalyse : ReportPageAuthorized<PriceBillAnalyse_View>
    {
        /// <summary>
        /// These choice boxes are kept as fields because GetQueryDom reads their DisplayValue to
        /// fill container parameters and to pick tree depths. The head office, buyer and goods
        /// boxes are not kept and take no part in that step.
        /// </summary>
        private DFChoiceBox DeptSelect;
        private DFChoiceBox GoodsClassSelect;
        private DFChoiceBox Catalog33Select;
        private DFChoiceBox Catalog34Select;
        private DFChoiceBox BuyerClassSelect;
        private DFChoiceBox ZoneSelect;
        /// <summary>
        /// Each item's value is a view field name. GetQueryDom switches on it to decide whether a
        /// ticked field is grouped, summed, averaged or expanded as a tree.
        /// </summary>
        private CheckBoxList ShowFieldList;
        /// <summary>
        /// Holds the layout options. GetQueryDom finds its items by their exact text, so the item
        /// texts used here and there must stay identical.
        /// </summary>
        private CheckBoxList ShowTypeList;

        protected override string Caption
        {
            get { return "促销效果分析"; }
        }

        /// <summary>
        /// Built from Caption, so changing the caption text also changes the role name this page is
        /// authorised against.
        /// </summary>
        protected override string RoleName
        {
            get { return "财务报表." + this.Caption; }
        }


        protected override void InitForm(HtmlForm form)
        {
            // Set before base.InitForm is called, so the flag is already on while the base
            // initialisation runs.
            base.EnableExcelExport = true;
            base.InitForm(form);
        }

        /// <summary>
        /// The grid gets only one auto column. GetQueryDom clears the columns and calls this again
        /// every time it rebuilds the query.
        /// </summary>
        protected override void CreateGridColumns(DFBrowseGrid grid)
        {
            grid.Columns.Add(new DFBrowseGridAutoColumn());
        }

        protected override void AddQueryControls(VLayoutPanel vPanel)
		{
			// Fifteen rows are filled below: one per filter, plus the field list and the format
			// list. Each row has its label in column 0 and its control in column 1.
			var tablePanel = new TableLayoutPanel(2, 15);
			vPanel.Add(tablePanel);
			var lableCellWidth = 4;
			var i = 0;

            // Each label goes on rows i to i+1. The control call then passes i followed by i = i +
            // 1. C# evaluates arguments left to right, so the control gets the same row span and i
            // moves on, e.g. from 0 to 1 after BillID.
            tablePanel.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields[PriceBill.TName.BillID], lableCellWidth));
            // Besides going into the table, the control is registered in mQueryContainer under a
            // key, here "BillID".
            tablePanel.Add<DFTextBox>(1, 2, i, i = i + 1, mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields[PriceBill.TName.BillID]), "BillID"));
            tablePanel.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields[PriceBill.TName.Remark], lableCellWidth));
            tablePanel.Add<DFTextBox>(1, 2, i, i = i + 1, mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields[PriceBill.TName.Remark]), "Remark"));

            tablePanel.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["AccountBill_OrderTime"], lableCellWidth));
            // The two keys MinOrderTime and MaxOrderTime hold the two ends of the order-time
            // range.
            tablePanel.Add(1, 2, i, i = i + 1, QueryCreator.DateRange(mDFInfo.Fields["AccountBill_OrderTime"], mQueryContainer, "MinOrderTime", "MaxOrderTime"));

            tablePanel.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["AccountBill_EntryTime"], lableCellWidth));
            // The entry-time range gets today's date (DateTime.Now.Date, i.e. midnight) and null
            // as its initial bounds, stored under MinEntryTime and MaxEntryTime.
            tablePanel.Add(1, 2, i, i = i + 1, QueryCreator.TimeRange(mDFInfo.Fields["AccountBill_EntryTime"], mQueryContainer, "MinEntryTime", "MaxEntryTime", DateTime.Now.Date, null));


            tablePanel.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields[PriceBill.TName.BuyerClass_ID], lableCellWidth));
            // The multi-select link converts each selected value with long.Parse into an ID for
            // the field named last. A value that is not a whole number would make long.Parse
            // throw. The cast to DFChoiceBox lets the returned control be stored in a field.
            BuyerClassSelect = tablePanel.Add(1, 2, i, i = i + 1, (DFChoiceBox)mQueryContainer.AddLink(new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(
                QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields[PriceBill.TName.BuyerClass_ID],
                "客户分类全部"),
                s => long.Parse(s)), PriceBill.TName.BuyerClass_ID));

            tablePanel.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields[PriceBill.TName.Zone_ID], lableCellWidth));
            ZoneSelect = tablePanel.Add(1, 2, i, i = i + 1, (DFChoiceBox)mQueryContainer.AddLink(new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(
                QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields[PriceBill.TName.Zone_ID],
                "地区全部"),
                s => long.Parse(s)), PriceBill.TName.Zone_ID));

            tablePanel.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields[PriceBill.TName.Dept_ID], lableCellWidth));
            DeptSelect = tablePanel.Add(1, 2, i, i = i + 1, (DFChoiceBox)mQueryContainer.AddLink(new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(
                QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields[PriceBill.TName.Dept_ID],
                "部门"),
                s => long.Parse(s)), PriceBill.TName.Dept_ID));

            tablePanel.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields[PriceBill.TName.HeadOffice_ID], lableCellWidth));


            // Added without a cast and not stored, so GetQueryDom cannot read this box's
            // selection.
            tablePanel.Add(1, 2, i, i = i + 1, mQueryContainer.AddLink(new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(
                QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields[PriceBill.TName.HeadOffice_ID],
                "授权往来客户全部"),
                s => long.Parse(s)), PriceBill.TName.HeadOffice_ID));
            tablePanel.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields[PriceBill.TName.Buyer_ID], lableCellWidth));
            tablePanel.Add(1, 2, i, i = i + 1, mQueryContainer.AddLink(new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(
                QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields[PriceBill.TName.Buyer_ID],
                "授权购货客户全部"),
                s => long.Parse(s)), PriceBill.TName.Buyer_ID));
            tablePanel.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields[PriceBill.TName.GoodsClass_ID], lableCellWidth));
            GoodsClassSelect = tablePanel.Add(1, 2, i, i = i + 1, (DFChoiceBox)mQueryContainer.AddLink(new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(
                QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields[PriceBill.TName.GoodsClass_ID],
                "存货分类全部"),
                s => long.Parse(s)), PriceBill.TName.GoodsClass_ID));
            // Besides the prompt, the Catalog33 and Catalog34 boxes pass a tree category name from
            // NamedValueTemplate and true. Their fields are looked up by literal name in
            // mDFInfo.Fields.
            tablePanel.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["Catalog33_ID"], lableCellWidth));
            Catalog33Select = tablePanel.Add(1, 2, i, i = i + 1, (DFChoiceBox)mQueryContainer.AddLink(new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(
                QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Catalog33_ID"],
                "树形分类",
                FendaVan.Sale.NamedValueTemplate.树形分类类型_Sale.存货品牌.Name,
                true),
                s => long.Parse(s)), PriceBill.TName.Catalog33_ID));
            tablePanel.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["Catalog34_ID"], lableCellWidth));
            Catalog34Select = tablePanel.Add(1, 2, i, i = i + 1, (DFChoiceBox)mQueryContainer.AddLink(new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(
                QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Catalog34_ID"],
                "树形分类",
                FendaVan.Sale.NamedValueTemplate.树形分类类型_Sale.产品线.Name,
                true),
                s => long.Parse(s)), PriceBill.TName.Catalog34_ID));

            tablePanel.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["Goods_ID"], lableCellWidth));
            tablePanel.Add(1, 2, i, i = i + 1, mQueryContainer.AddLink(new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(
                    QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Goods_ID"],
                    "存货全部"),
                s => long.Parse(s)), PriceBill.TName.Goods_ID));

            // Both check box lists run horizontally in six columns, so the long field list wraps
            // across several rows.
            tablePanel.Add(0, 1, i, i + 1, new SimpleLabel("显示字段"), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            ShowFieldList = new CheckBoxList();
            ShowFieldList.RepeatColumns = 6;
            ShowFieldList.RepeatDirection = RepeatDirection.Horizontal;
            tablePanel.Add<CheckBoxList>(1, 2, i, i = i + 1, ShowFieldList);
            // Each item shows the field's prompt and carries the field name as its value. The
            // order here is the order in which GetQueryDom adds result columns.
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[PriceBill.TName.BillID].Prompt,
                    PriceBill.TName.BillID));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[PriceBill.TName.ManFillID].Prompt,
                    PriceBill.TName.ManFillID));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[PriceBill.TName.Remark].Prompt,
                    PriceBill.TName.Remark));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[PriceBill.TName.BeginDate].Prompt,
                     PriceBill.TName.BeginDate));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[PriceBill.TName.EndDate].Prompt,
                    PriceBill.TName.EndDate));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[PriceBill.TName.BuyerClass_Name].Prompt,
                    PriceBill.TName.BuyerClass_Name));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[PriceBill.TName.Zone_Name].Prompt,
                    PriceBill.TName.Zone_Name));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[PriceBill.TName.Dept_Name].Prompt,
                    PriceBill.TName.Dept_Name));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[PriceBill.TName.Staff_Name].Prompt,
                    PriceBill.TName.Staff_Name));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[PriceBill.TName.HeadOffice_Code].Prompt,
                  PriceBill.TName.HeadOffice_Code));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[PriceBill.TName.HeadOffice_Name].Prompt,
                  PriceBill.TName.HeadOffice_Name));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[PriceBill.TName.GoodsClass_Name].Prompt,
                  PriceBill.TName.GoodsClass_Name));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Catalog33_Name"].Prompt,
                  "Catalog33_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Catalog34_Name"].Prompt,
                  "Catalog34_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[PriceBill.TName.Buyer_Code].Prompt,
                  PriceBill.TName.Buyer_Code));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[PriceBill.TName.Buyer_Name].Prompt,
                  PriceBill.TName.Buyer_Name));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[PriceBill.TName.Goods_Code].Prompt,
                  PriceBill.TName.Goods_Code));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[PriceBill.TName.Goods_Name].Prompt,
                  PriceBill.TName.Goods_Name));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[PriceBill.TName.Goods_Type].Prompt,
                  PriceBill.TName.Goods_Type));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[PriceBill.TName.GoodsPrice].Prompt,
                  PriceBill.TName.GoodsPrice));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[PriceBill.TName.Price].Prompt,
                  PriceBill.TName.Price));
            // Names built from SecondaryUnit.Level1 must match the case label in GetQueryDom.
            // Otherwise this quantity would fall to the default branch and be grouped instead of
            // summed.
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_SecondaryUnit" + SecondaryUnit.Level1].Prompt,
                 "Goods_SecondaryUnit" + SecondaryUnit.Level1));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["SecondaryUnit" + SecondaryUnit.Level1 + "Num"].Prompt,
                 "SecondaryUnit" + SecondaryUnit.Level1 + "Num"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Unit"].Prompt, "Unit"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["UnitNum"].Prompt, "UnitNum"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[PriceBill.TName.PriceBillMoney].Prompt,
                 PriceBill.TName.PriceBillMoney));

            tablePanel.Add(0, 1, i, i + 1, new SimpleLabel("显示格式", lableCellWidth), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            ShowTypeList = new CheckBoxList();
            ShowTypeList.RepeatColumns = 6;
            ShowTypeList.RepeatDirection = RepeatDirection.Horizontal;
            tablePanel.Add<CheckBoxList>(1, 2, i, i = i + 1, ShowTypeList);
            // Both lists are registered in mQueryControls under their caption text.
            mQueryControls.Add("显示格式", ShowTypeList);
            mQueryControls.Add("显示字段", ShowFieldList);

            // Merged cells start unticked and paging starts ticked.
            ListItem item1 = new ListItem("合并单元格"); item1.Selected = false;
            ListItem item2 = new ListItem("分页");   item2.Selected = true;
            ShowTypeList.Items.Add(item1);
            ShowTypeList.Items.Add(item2);
        }


        protected override DQueryDom GetQueryDom()
        {
            // The display values of the six stored choice boxes are put into the container under
            // fixed names. This happens before base.GetQueryDom runs, so they are already present
            // when the base query is built.
            Util.SetContainerParameters(mQueryContainer, "Dept", DeptSelect.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "GoodsClass", GoodsClassSelect.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "Catalog33", Catalog33Select.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "Catalog34", Catalog34Select.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "BuyerClass", BuyerClassSelect.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "Zone", ZoneSelect.DisplayValue);

            var dom = base.GetQueryDom();
            // This first authorisation filter works on department and staff organisation IDs. The
            // second, on head office and buyer organisation, is added after the columns are
            // rebuilt.
            dom = AuthorizeUtil.AddOrganizationAuthorising(dom, "Dept_Organization_ID", "Staff_Organization_ID");
            // Drops the base select list so only ticked fields appear. If nothing is ticked, the
            // query ends up with no columns.
            dom.Columns.Clear();

            // columnIndex tracks the result position of each ticked field. It is passed by ref to
            // Util.AddTreeColumn, which may move it, and is stepped by one after every ticked
            // field.
            Int32 columnIndex = 0;
            String columnsName = String.Empty;
            foreach (var field in ShowFieldList.Items)
            {
                IDQExpression dQSum;
                if (((ListItem)field).Selected)
                {
                    switch (((ListItem)field).Value)
                    {
                        // Quantity and money are summed rather than grouped, and their positions
                        // are recorded in SumColumnsIndex. For example, ticking only BillID and
                        // UnitNum records index 1.
                        case "UnitNum":
                        case "PriceBillMoney":
                        // A case label must be a compile-time constant, so this label only
                        // compiles because SecondaryUnit.Level1 is a constant.
                        case ("SecondaryUnit" + SecondaryUnit.Level1 + "Num"):
                            dom.Columns.Add(DQSelectColumn.Sum(((ListItem)field).Value));
                            SumColumnsIndex.Add(columnIndex);
                            break;
                        // Prices are not grouped. Each becomes a quantity-weighted average column,
                        // captioned as the promotional or the original price depending on the
                        // field.
                        case "Price":
                        case "GoodsPrice":
                            columnsName = ("Price" == ((ListItem)field).Value ? "促销价格" : "原价格");
                            // Computed as sum(price × UnitNum) / NullIfZero(sum(UnitNum)). Rows at
                            // 10 × 2 and 7 × 1 give (20 + 7) / 3 = 9. When the total quantity is
                            // zero, the divisor becomes null instead of zero.
                            dQSum = DQExpression.Divide(DQExpression.Sum(DQExpression.Multiply(DQExpression.Field(((ListItem)field).Value), DQExpression.Field(PriceBill.TName.UnitNum))), DQExpression.NullIfZero(DQExpression.Sum(DQExpression.Field(PriceBill.TName.UnitNum))));
                            dom.Columns.Add(DQSelectColumn.Create(dQSum, columnsName));
                            break;
                        // Tree-shaped fields go through Util.AddTreeColumn at a depth from
                        // GetDepth, which receives the matching choice box's display value.
                        case "Dept_Name":
                            Util.AddTreeColumn(dom, "Dept", this.GetDepth(Dept_TreeDepth, DeptSelect.DisplayValue), ref columnIndex);
                            break;
                        case "BuyerClass_Name":
                            Util.AddTreeColumn(dom, "BuyerClass", this.GetDepth(BuyerClass_TreeDepth, BuyerClassSelect.DisplayValue),  ref columnIndex);
                            break;
                        case "GoodsClass_Name":
                            Util.AddTreeColumn(dom, "GoodsClass",  this.GetDepth(GoodsClass_TreeDepth, GoodsClassSelect.DisplayValue),  ref columnIndex);
                            break;
                        case "Zone_Name":
                            Util.AddTreeColumn(dom, "Zone", this.GetDepth(Zone_TreeDepth, ZoneSelect.DisplayValue), ref columnIndex);
                            break;
                        case "Catalog33_Name":
                            Util.AddTreeColumn(dom, "Catalog33",  this.GetDepth(Catalog33_TreeDepth, Catalog33Select.DisplayValue),  ref columnIndex);
                            break;
                        case "Catalog34_Name":
                            Util.AddTreeColumn(dom, "Catalog34",  this.GetDepth(Catalog34_TreeDepth, Catalog34Select.DisplayValue),  ref columnIndex);
                            break;
                        // Any other ticked field is both selected and grouped by. Each distinct
                        // combination of these fields forms one result row, and the summed and
                        // averaged columns aggregate within it.
                        default:
                            dom.Columns.Add(DQSelectColumn.Field(((ListItem)field).Value));
                            dom.GroupBy.Expressions.Add(DQExpression.Field(((ListItem)field).Value));
                            break;
                    }
                    // Runs only for ticked fields, after any shift AddTreeColumn made through the
                    // ref argument.
                    columnIndex += 1;
                }
            }
            // Adds the head office and buyer organisation authorisation on top of the rebuilt
            // query.
            dom = AuthorizeUtil.AddOrganizationAuthorising(dom, PriceBill.TName.HeadOffice_Organization_ID, PriceBill.TName.Buyer_Organization_ID);
            // Grid columns are cleared and recreated on every query build, using the same
            // CreateGridColumns as the initial setup.
            mResultGrid.Columns.Clear();
            CreateGridColumns(mResultGrid);
            // FindByText relies on the exact item text set in AddQueryControls. Both format
            // options are re-read on every query, so unticking one turns its grid setting off
            // again.
            if (ShowTypeList.Items.FindByText("合并单元格").Selected)
            {
                mResultGrid.EnableRowsGroup = true;
            }
            else
            {
                mResultGrid.EnableRowsGroup = false;
            }

            if (ShowTypeList.Items.FindByText("分页").Selected)
            {
                mResultGrid.AllowPaging = true;
            }
            else
            {
                mResultGrid.AllowPaging = false;
            }
            // The returned query carries the container parameters, both authorisation filters and
            // the select list built from the ticked fields.
            return dom;

        }

    }
}
