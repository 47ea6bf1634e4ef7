/*
 * Builds a report page that analyses production finish details, where the user chooses which
 * fields to show and gets one row per distinct combination of them, with the two quantity fields
 * added up. AddQueryControls lays out the filter controls (date range, multi-select and
 * single-select choice boxes, bill state) and two check box lists, and keeps some of these
 * controls in fields. GetQueryDom reads those fields when the query runs, so AddQueryControls has
 * to run first. GetQueryDom sets field-name parameters, takes the base query and replaces its
 * columns with the checked fields. It then rebuilds the grid columns and sets row merging and
 * paging from the format check boxes.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FendaVan.WebControls2;
using FendaVan.Web.Pages;
using FendaVan.Web.Pages.Utils;
using FendaVan.WPFFrameworks.NameValueTemplate;
using FendaVan.Sale.NamedValueTemplate;

/// <summary>
/// 生产报表中使用的生产完工单分析
/// </summary>
namespace FendaVan.Web.Pages.Reports.ProduceFinish
{
    /// <summary>
    /// Report page whose rows are typed as ProduceFinish_Detail; the base class supplies mDFInfo,
    /// mQueryContainer, mQueryControls, mResultGrid and SumColumnsIndex used below.
    /// </summary>
    class ProduceFinishAnalyse : ReportPageAuthorized<FendaVan.Sale.BO.ProduceFinish_Detail>
    {
        /// <summary>
        /// Kept as fields because GetQueryDom turns their current DisplayValue into query field
        /// names.
        /// </summary>
        private DFChoiceBox DeptSelect;
        private DFChoiceBox GoodsClassSelect;
        private DFChoiceBox Catalog33Select;
        private DFChoiceBox Catalog34Select;

        /// <summary>
        /// Item values are raw field names that GetQueryDom uses directly as select and group-by
        /// columns, in item order.
        /// </summary>
        private CheckBoxList ShowFieldList;
        private CheckBoxList ShowTypeList;
        protected override string Caption
        {
            get { return "生产完工单分析"; }
        }

        protected override string RoleName
        {
            // Built from Caption, so changing the caption also changes this role string.
            get { return "生产报表." + this.Caption; }
        }

        protected override void InitForm(HtmlForm form)
        {
            // Assigned before base.InitForm runs, so the base initialization already sees export
            // enabled.
            this.EnableExcelExport = true;
            base.InitForm(form);
        }

        protected override void CreateGridColumns(DFBrowseGrid grid)
        {
            // A single auto column; GetQueryDom clears the grid and calls this again after the
            // selected columns change.
            grid.Columns.Add(new DFBrowseGridAutoColumn());
        }

        protected override void AddQueryControls(VLayoutPanel vPanel)
        {
            // Labels go in column 0 to 1 and their inputs in column 1 to 2 of the same row.
            TableLayoutPanel panel = new TableLayoutPanel(2, 15);
            vPanel.Add(panel);

            var captionWeight = 4;
            // border is the row cursor: the label uses border to border + 1, then ++border hands
            // the input the same end row and moves the cursor down, e.g. row 0 to 1 for BillDate,
            // after which border is 1.
            var border = 0;
            panel.Add(0, 1, border, border + 1, new DFLabel(mDFInfo.Fields["BillDate"], captionWeight));
            // The lower bound defaults to today's date and the upper bound is left null.
            panel.Add(1, 2, border, ++border,
                          QueryCreator.TimeRange(mDFInfo.Fields["BillDate"], mQueryContainer, "MinBillDate", "MaxBillDate", DateTime.Now.Date, null));
            panel.Add(0, 1, border, border + 1, new DFLabel(mDFInfo.Fields["ProductionUnit_ID"], captionWeight));
            // Selected values are turned into ids with long.Parse, which throws on a value that is
            // not a whole number.
            panel.Add(1, 2, border, ++border,
                          mQueryContainer.AddLink(new QBELinks.ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["ProductionUnit_ID"], "授权生产单位全部"), s => long.Parse(s)),
                                                  "ProductionUnit_ID"));
            panel.Add(0, 1, border, border + 1, new DFLabel(mDFInfo.Fields["Dept_ID"], captionWeight));
            // Single selection only, unlike the multi-select links around it, because its display
            // value drives the GetDeptField parameter.
            DeptSelect = panel.Add(1, 2, border, ++border,
                          mQueryContainer.Add(QueryCreator.DFChoiceBox(mDFInfo.Fields["Dept_ID"], "授权部门"), "Dept_ID"));

            panel.Add(0, 1, border, border + 1, new DFLabel(mDFInfo.Fields["Staff_ID"], captionWeight));
            panel.Add(1, 2, border, ++border,
                          mQueryContainer.AddLink(new QBELinks.ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Staff_ID"], "授权员工"), s => long.Parse(s)),
                                                  "Staff_ID"));

            panel.Add(0, 1, border, border + 1, new DFLabel(mDFInfo.Fields["AccountingUnit_ID"], captionWeight));
            panel.Add(1, 2, border, ++border,
                          mQueryContainer.AddLink(new QBELinks.ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["AccountingUnit_ID"], "会计单位全部"), s => long.Parse(s)),
                                                  "AccountingUnit_ID"));
            panel.Add(0, 1, border, border + 1, new DFLabel(mDFInfo.Fields["Buyer_ID"], captionWeight));
            panel.Add(1, 2, border, ++border,
                          mQueryContainer.AddLink(new QBELinks.ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Buyer_ID"], "授权购货客户全部"),s=>long.Parse(s)),
                                                  "Buyer_ID"));
            panel.Add(0, 1, border, border + 1, new DFLabel(mDFInfo.Fields["GoodsClass_ID"], captionWeight));
            GoodsClassSelect = panel.Add(1, 2, border, ++border,
                          mQueryContainer.Add(QueryCreator.DFChoiceBox(mDFInfo.Fields["GoodsClass_ID"], "存货分类全部"), "GoodsClass_ID"));
            panel.Add(0, 1, border, border + 1, new DFLabel(mDFInfo.Fields["Catalog33_ID"], captionWeight));
            // Catalog33 and Catalog34 share the same source name and differ only in the tree
            // category type passed as the third argument.
            Catalog33Select = panel.Add(1, 2, border, ++border,
                          mQueryContainer.Add(QueryCreator.DFChoiceBox(mDFInfo.Fields["Catalog33_ID"], "树形分类", FendaVan.Sale.NamedValueTemplate.树形分类类型_Sale.存货品牌.Name), "Catalog33_ID"));
            Catalog33Select.EnableInputArgument = true;
            panel.Add(0, 1, border, border + 1, new DFLabel(mDFInfo.Fields["Catalog34_ID"], captionWeight));
            Catalog34Select = panel.Add(1, 2, border, ++border,
                          mQueryContainer.Add(QueryCreator.DFChoiceBox(mDFInfo.Fields["Catalog34_ID"], "树形分类", FendaVan.Sale.NamedValueTemplate.树形分类类型_Sale.产品线.Name), "Catalog34_ID"));
            Catalog34Select.EnableInputArgument = true;
            panel.Add(0, 1, border, border + 1, new DFLabel(mDFInfo.Fields["Goods_ID"], captionWeight));
            panel.Add(1, 2, border, ++border,
                          mQueryContainer.AddLink(new QBELinks.ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Goods_ID"], "存货全部"), s => long.Parse(s)),
                                                  "Goods_ID"));

            panel.Add(0, 1, border, border + 1, new DFLabel(mDFInfo.Fields["BillState"], captionWeight));
            DFNamedValueInput<单据状态> BillState = panel.Add(1, 2, border, ++border,
                         mQueryContainer.Add(QueryCreator.一般单据状态可多选(mDFInfo.Fields["BillState"], true, false), "BillState"));
            // The default bill state comes from SaleUtil.SetBillState, which is given the control
            // itself.
            BillState.Value = SaleUtil.SetBillState(BillState);

            #region  添加显示字段，显示格式控制
            //添加显示字段控制控件

            panel.Add(0, 1, border, border + 1, new SimpleLabel("显示字段", captionWeight), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            ShowFieldList = new CheckBoxList();
            ShowFieldList.RepeatColumns = 6;
            ShowFieldList.RepeatDirection = RepeatDirection.Horizontal;
            panel.Add(1, 2, border, ++border, ShowFieldList);


            // Each item shows the field's Prompt as its text and stores the field name as its
            // value, which is what GetQueryDom reads.
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["ProduceFinish_ID"].Prompt, "ProduceFinish_ID"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BillDate"].Prompt, "BillDate"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["ProductionUnit_Name"].Prompt, "ProductionUnit_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Dept_Name"].Prompt, "Dept_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Staff_Name"].Prompt, "Staff_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["AccountingUnit_Name"].Prompt, "AccountingUnit_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Buyer_Name"].Prompt, "Buyer_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["GoodsClass_Name"].Prompt, "GoodsClass_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Catalog33_Name"].Prompt, "Catalog33_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Catalog34_Name"].Prompt, "Catalog34_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Code"].Prompt, "Goods_Code"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Name"].Prompt, "Goods_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Type"].Prompt, "Goods_Type"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_SecondaryUnit1"].Prompt, "Goods_SecondaryUnit1"));
            // This item and MainUnitNum are the two fields summed in GetQueryDom; all other
            // checked fields become group-by keys.
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["SecondaryUnit1Num"].Prompt, "SecondaryUnit1Num"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_MainUnit"].Prompt, "Goods_MainUnit"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["MainUnitNum"].Prompt, "MainUnitNum"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["TechnicalDescribe"].Prompt, "TechnicalDescribe"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Remark"].Prompt, "Remark"));

            //添加显示格式控制
            panel.Add(0, 1, border, border + 1, new SimpleLabel("显示格式", captionWeight), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            ShowTypeList = new CheckBoxList();
            ShowTypeList.RepeatColumns = 6;
            ShowTypeList.RepeatDirection = RepeatDirection.Horizontal;
            panel.Add(1, 2, border, ++border, ShowTypeList);
            // Both lists are registered under these keys with the other query controls.
            mQueryControls.Add("显示格式", ShowTypeList);
            mQueryControls.Add("显示字段", ShowFieldList);
            // GetQueryDom finds these items by their text with FindByText, so renaming either text
            // makes that lookup return null and the .Selected access throw.
            ListItem RowsGroup = new ListItem("合并单元格");
            RowsGroup.Selected = false;
            ListItem Page = new ListItem("分页");
            Page.Selected = true;
            ShowTypeList.Items.Add(RowsGroup);
            ShowTypeList.Items.Add(Page);
            #endregion
        }


        protected override Forks.EnterpriseServices.DomainObjects2.DQuery.DQueryDom GetQueryDom()
        {
            // Set before base.GetQueryDom so the base query is built with these values; each comes
            // from the box's current display value, and the tree ones get their prefix here.
            mQueryContainer.Parameters["GetDeptField"] = WPFFrameworks.DeptBill.GetDeptQueryField(DeptSelect.DisplayValue);
            mQueryContainer.Parameters["GetGoodsClassField"] = "GoodsClass_" + WPFFrameworks.TreeBaseInfo.GetQueryField(GoodsClassSelect.DisplayValue);
            mQueryContainer.Parameters["GetCatalog33Field"] = "Catalog33_" + WPFFrameworks.TreeBaseInfo.GetQueryField(Catalog33Select.DisplayValue);
            mQueryContainer.Parameters["GetCatalog34Field"] = "Catalog34_" + WPFFrameworks.TreeBaseInfo.GetQueryField(Catalog34Select.DisplayValue);

            var queryDom = base.GetQueryDom();

            // Restricts the base query by the department and staff organization ids before its
            // columns are replaced.
            queryDom = FendaVan.Web.Pages.Utils.AuthorizeUtil.AddOrganizationAuthorising(queryDom, "Dept_Organization_ID", "Staff_Organization_ID");

            // Drops the base query's columns so only the checked fields are selected; if no field
            // is checked, no column is added.
            queryDom.Columns.Clear();
            // n is the position of the next added column, counted over checked items only; e.g.
            // checking BillDate, Goods_Name and MainUnitNum gives columns 0 and 1 grouped and
            // column 2 summed, so 2 goes into SumColumnsIndex.
            var n = 0;
            foreach (ListItem it in ShowFieldList.Items)
            {
                if (it.Selected)
                {
                    switch (it.Value)
                    {
                        case "MainUnitNum":
                        case "SecondaryUnit1Num":
                            // The quantity columns are aggregated with Sum and their column
                            // positions are recorded in SumColumnsIndex.
                            queryDom.Columns.Add(Forks.EnterpriseServices.DomainObjects2.DQuery.DQSelectColumn.Sum(it.Value, null));
                            SumColumnsIndex.Add(n);
                            break;
                        default:
                            queryDom.Columns.Add(Forks.EnterpriseServices.DomainObjects2.DQuery.DQSelectColumn.Field(it.Value));
                            // Every non-summed column is also a group-by expression, so the result
                            // has one row per distinct combination of the checked fields.
                            queryDom.GroupBy.Expressions.Add(Forks.EnterpriseServices.DomainObjects2.DQuery.DQExpression.Field(it.Value));
                            break;
                    }
                    n++;
                }
            }
            // A second organization filter, on the production unit, is applied after the columns
            // and grouping are built.
            queryDom = FendaVan.Web.Pages.Utils.AuthorizeUtil.AddOrganizationAuthorising(queryDom, "ProductionUnit_Organization_ID");
           
            //清空gridview的表头
            mResultGrid.Columns.Clear();
            //重新创建表头
            CreateGridColumns(mResultGrid);

            // Row merging follows the "合并单元格" check box, which is off by default.
            if (ShowTypeList.Items.FindByText("合并单元格").Selected)
            {
                mResultGrid.EnableRowsGroup = true;
            }
            else
            {
                mResultGrid.EnableRowsGroup = false;
            }
            // Paging follows the "分页" check box, which is on by default.
            if (ShowTypeList.Items.FindByText("分页").Selected)
            {
                mResultGrid.AllowPaging = true;
            }
            else
            {
                mResultGrid.AllowPaging = false;
            }
            return queryDom;
        }
    }
}
