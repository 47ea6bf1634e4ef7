/*
 * Builds a report page that queries stock lines whose write-off is completed and lets the user
 * choose both the filters and the output columns. AddQueryControls lays out the filter boxes and
 * the two checkbox lists, keeping six tree-classified choice boxes and both lists in fields.
 * GetQueryDom reads those fields, so it depends on AddQueryControls having run first. It pushes
 * the six tree selections into mQueryContainer, applies organization and bill-date authorization,
 * and rebuilds the selected columns from the checked fields. Sum fields are aggregated and the
 * other checked fields are grouped, and the result grid's merging and paging follow the format
 * checkboxes.
 */
using QUASALIA.Report;
using QUASALIA.Report.BO;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using FendaVan.Sale.BL;
using FendaVan.Sale.BO;
using FendaVan.Sale.BO.Views;
using FendaVan.Sale.NamedValueTemplate;
using FendaVan.Web.Pages.Utils;
using FendaVan.WebControls2;
using FendaVan.WebControls2.QBELinks;

namespace FendaVan.Web.Pages.Reports
{
    /// <summary>
    /// 报表：已核销完成存货分析。
    /// </summary>
    public class AccountBillStocksAnalyseChecked : ReportPageAuthorized<AccountBillStocksAnalyseChecked_View>
    {
        /// <summary>
        /// The six choice boxes kept in fields are the tree-classified dimensions; GetQueryDom
        /// reads their DisplayValue for container parameters and tree depth, while the other filter
        /// boxes stay local to AddQueryControls.
        /// </summary>
        private DFChoiceBox DeptSelect;
        private DFChoiceBox ZoneSelect;
        private DFChoiceBox GoodsClassSelect;
        private DFChoiceBox Catalog33Select;
        private DFChoiceBox Catalog34Select;
        private DFChoiceBox BuyerClassSelect;
        /// <summary>
        /// Both lists are created in AddQueryControls and read in GetQueryDom: ShowFieldList
        /// decides the query's columns, and ShowTypeList the grid's merging and paging.
        /// </summary>
        private CheckBoxList ShowFieldList;
        private CheckBoxList ShowTypeList;

        protected override string Caption
        {
            get { return "已核销完成存货分析"; }
        }
        protected override string RoleName
        {
            // Built from Caption, so changing the caption text also changes the role name this
            // page is authorized against.
            get { return "财务报表." + Caption; }
        }
        protected override void CreateGridColumns(DFBrowseGrid grid)
        {
            // A single auto column, so the grid's visible columns follow whatever columns
            // GetQueryDom selects rather than a fixed list.
            grid.Columns.Add(new DFBrowseGridAutoColumn());
        }
        protected override void InitForm(HtmlForm form)
        {
            // The flag is set before the base call, so anything the base does in InitForm already
            // sees export enabled.
            this.EnableExcelExport = true;
            base.InitForm(form);
        }
        protected override void AddQueryControls(FendaVan.WebControls2.VLayoutPanel vPanel)
        {
            // Label and control calls share the same index/index+1 span: the label passes index+1
            // explicitly, and the control's ++index yields the same value and advances index for
            // the next pair.
            FendaVan.WebControls2.TableLayoutPanel panel = new FendaVan.WebControls2.TableLayoutPanel(4, 16);
            vPanel.Add(panel);

            int width = 4;
            int index = 0;
            #region 公共控制部分

            panel.Add(0, 1, index, index + 1, new FendaVan.WebControls2.DFLabel(mDFInfo.Fields["HeadOffice_ID"], width));
            // Each multi-select link is given long.Parse to turn a selected value into a long, so
            // the values must be decimal integers; any other text makes long.Parse throw a
            // FormatException.
            panel.Add(1, 2, index, ++index, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["HeadOffice_ID"], "授权往来客户全部"), s => long.Parse(s)), "HeadOffice_ID"));

            panel.Add(0, 1, index, index + 1, new FendaVan.WebControls2.DFLabel(mDFInfo.Fields["Buyer_ID"], width));
            panel.Add(1, 2, index, ++index, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Buyer_ID"], "授权购货客户全部"), s => long.Parse(s)), "Buyer_ID"));

            panel.Add(0, 1, index, index + 1, new FendaVan.WebControls2.DFLabel(mDFInfo.Fields["Goods_ID"], width));
            panel.Add(1, 2, index, ++index, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Goods_ID"], "存货全部"), s => long.Parse(s)), "Goods_ID"));

            panel.Add(0, 1, index, index + 1, new FendaVan.WebControls2.DFLabel(mDFInfo.Fields["Dept_ID"], width));
            // The cast return value is kept in DeptSelect because GetQueryDom needs the box's
            // DisplayValue; the same holds for Zone, BuyerClass, Catalog33, Catalog34 and
            // GoodsClass below.
            DeptSelect = panel.Add(1, 2, index, ++index, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Dept_ID"], "授权部门"), s => long.Parse(s)), "Dept_ID"));

            panel.Add(0, 1, index, index + 1, new FendaVan.WebControls2.DFLabel(mDFInfo.Fields["Staff_ID"], width));
            panel.Add(1, 2, index, ++index, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Staff_ID"], "授权员工"), s => long.Parse(s)), "Staff_ID"));

            panel.Add(0, 1, index, index + 1, new FendaVan.WebControls2.DFLabel(mDFInfo.Fields["Zone_ID"], width));
            ZoneSelect = panel.Add(1, 2, index, ++index, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Zone_ID"], "地区全部"), s => long.Parse(s)), "Zone_ID"));

            panel.Add(0, 1, index, index + 1, new FendaVan.WebControls2.DFLabel(mDFInfo.Fields["BuyerClass_ID"], width));
            BuyerClassSelect = panel.Add(1, 2, index, ++index, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["BuyerClass_ID"], "客户分类全部"), s => long.Parse(s)), "BuyerClass_ID"));

            panel.Add(0, 1, index, index + 1, new FendaVan.WebControls2.DFLabel(mDFInfo.Fields["Catalog33_ID"], width));
            // Catalog33 and Catalog34 both use the "树形分类" source and differ only by the tree type
            // name passed, so each box lists a different branch of the same classification.
            Catalog33Select = panel.Add(1, 2, index, ++index, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Catalog33_ID"], "树形分类", FendaVan.Sale.NamedValueTemplate.树形分类类型_Sale.存货品牌.Name, true), s => long.Parse(s)), "Catalog33_ID"));

            panel.Add(0, 1, index, index + 1, new FendaVan.WebControls2.DFLabel(mDFInfo.Fields["Catalog34_ID"], width));
            Catalog34Select = panel.Add(1, 2, index, ++index, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Catalog34_ID"], "树形分类", FendaVan.Sale.NamedValueTemplate.树形分类类型_Sale.产品线.Name, true), s => long.Parse(s)), "Catalog34_ID"));

            panel.Add(0, 1, index, index + 1, new FendaVan.WebControls2.DFLabel(mDFInfo.Fields["GoodsClass_ID"], width));
            GoodsClassSelect = panel.Add(1, 2, index, ++index, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["GoodsClass_ID"], "存货分类全部"), s => long.Parse(s)), "GoodsClass_ID"));

            panel.Add(0, 1, index, index + 1, new FendaVan.WebControls2.DFLabel(mDFInfo.Fields["AccountUnit_ID"], width));
            panel.Add(1, 2, index, ++index, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["AccountUnit_ID"], "会计单位全部"), s => long.Parse(s)), "AccountUnit_ID"));
            #endregion

            // The second block reuses rows from 0 in the next pair of spans (2–3 for labels, 3–4
            // for controls), so it sits beside the first block's 11 rows instead of below them.
            index = 0;
            #region 查询控制部分
            panel.Add(2, 3, index, index + 1, new FendaVan.WebControls2.DFLabel(mDFInfo.Fields["EntryTime"], width));
            // The entry-time range defaults to DateTime.Now.Date, which is midnight today on the
            // server clock; the reckoning date range below is given no default.
            panel.Add(3, 4, index, ++index, FendaVan.Web.Pages.Utils.QueryCreator.TimeRange(mDFInfo.Fields["EntryTime"], mQueryContainer, "minEntryTime", "maxEntryTime", DateTime.Now.Date));

            panel.Add(2, 3, index, index + 1, new FendaVan.WebControls2.DFLabel(mDFInfo.Fields["ReckonAccounts_Time"], width));
            panel.Add(3, 4, index, ++index, FendaVan.Web.Pages.Utils.QueryCreator.DateRange(mDFInfo.Fields["ReckonAccounts_Time"], mQueryContainer, "minReckonTime", "maxReckonTime"));

            panel.Add(2, 3, index, index + 1, new DFLabel(mDFInfo.Fields["SystemSign_ID"], width));
            // The system sign filter is a single-select box registered with mQueryContainer.Add
            // rather than through a multi-select link.
            panel.Add(3, 4, index, ++index, mQueryContainer.Add(QueryCreator.DFChoiceBox(mDFInfo.Fields["SystemSign_ID"],
                "Sale_系统标识"), "SystemSign_ID"));

            panel.Add(2, 3, index, index + 1, new DFLabel(mDFInfo.Fields["AccountBill_ID"], width));
            panel.Add(3, 4, index, ++index, mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["AccountBill_ID"]), "AccountBill_ID"));

            panel.Add(2, 3, index, index + 1, new DFLabel(mDFInfo.Fields["BuyerOrder_ID"], width));
            panel.Add(3, 4, index, ++index, mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["BuyerOrder_ID"]), "BuyerOrder_ID"));

            panel.Add(2, 3, index, index + 1, new DFLabel(mDFInfo.Fields["BuyerReceiptBillNo"], width));
            panel.Add(3, 4, index, ++index, mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["BuyerReceiptBillNo"]), "BuyerReceiptBillNo"));

            panel.Add(2, 3, index, index + 1, new DFLabel(mDFInfo.Fields["AccountBillRemark"], width));
            panel.Add(3, 4, index, ++index, mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["AccountBillRemark"]), "AccountBillRemark"));

            panel.Add(2, 3, index, index + 1, new DFLabel(mDFInfo.Fields["Remark"], width));
            panel.Add(3, 4, index, ++index, mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["Remark"]), "Remark"));

            panel.Add(2, 3, index, index + 1, new DFLabel(mDFInfo.Fields["TechnicalDescribe"], width));
            // This last pair passes index + 1 instead of ++index because no further row follows in
            // this block.
            panel.Add(3, 4, index, index + 1, mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["TechnicalDescribe"]), "TechnicalDescribe"));
            #endregion
            #region 显示字段
            // The field list is placed at fixed row 12 and the format list at row 14, below the 11
            // filter rows of the first block.
            panel.Add(0, 1, 12, 12 + 1, new FendaVan.WebControls2.SimpleLabel("显示字段", width), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));

            ShowFieldList = new CheckBoxList();
            ShowFieldList.RepeatColumns = 6;
            ShowFieldList.RepeatDirection = RepeatDirection.Horizontal;
            panel.Add(1, 4, 12, 12 + 1, ShowFieldList);

            // Each item's value is the field name that GetQueryDom switches on and selects, so a
            // value must match a case there or a selectable field; the item order here becomes the
            // column order of the result.
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["AccountBill_ID"].Prompt, "AccountBill_ID"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["SaleOutstore_ID"].Prompt, "SaleOutstore_ID"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["ReckonAccounts_ID"].Prompt, "ReckonAccounts_ID"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BuyerOrder_ID"].Prompt, "BuyerOrder_ID"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BuyerReceiptBillNo"].Prompt, "BuyerReceiptBillNo"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["SystemSign_Name"].Prompt, "SystemSign_Name"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["EntryTime"].Prompt, "EntryTime"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["ReckonAccounts_Time"].Prompt, "ReckonAccounts_Time"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Dept_Name"].Prompt, "Dept_Name"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Zone_Name"].Prompt, "Zone_Name"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Staff_Name"].Prompt, "Staff_Name"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BuyerClass_Name"].Prompt, "BuyerClass_Name"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["HeadOffice_Name"].Prompt, "HeadOffice_Name"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Buyer_Name"].Prompt, "Buyer_Name"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["AccountBillRemark"].Prompt, "AccountBillRemark"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["GoodsClass_Name"].Prompt, "GoodsClass_Name"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Catalog33_Name"].Prompt, "Catalog33_Name"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Catalog34_Name"].Prompt, "Catalog34_Name"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Code"].Prompt, "Goods_Code"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Name"].Prompt, "Goods_Name"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Type"].Prompt, "Goods_Type"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["SecondaryUnit1"].Prompt, "SecondaryUnit1"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["SecondaryUnit1Num"].Prompt, "SecondaryUnit1Num"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["MainUnit"].Prompt, "MainUnit"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["MainUnitNum"].Prompt, "MainUnitNum"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Price"].Prompt, "Price"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Money"].Prompt, "Money"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Rebate"].Prompt, "Rebate"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["RebatedMoney"].Prompt, "RebatedMoney"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["TechnicalDescribe"].Prompt, "TechnicalDescribe"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Remark"].Prompt, "Remark"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["AlreadyCanceledNum"].Prompt, "AlreadyCanceledNum"));
            this.ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["AlreadyCanceledMoney"].Prompt, "AlreadyCanceledMoney"));
            #endregion
            #region 显示格式
            panel.Add(0, 1, 14, 14 + 1, new FendaVan.WebControls2.SimpleLabel("显示格式", width), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));

            ShowTypeList = new CheckBoxList();
            ShowTypeList.RepeatColumns = 6;
            ShowTypeList.RepeatDirection = RepeatDirection.Horizontal;
            panel.Add(1, 2, 14, 14 + 1, ShowTypeList);
            // Both lists are registered with mQueryControls under their caption texts, next to the
            // query controls added through mQueryContainer.
            this.mQueryControls.Add("显示格式", ShowTypeList);
            this.mQueryControls.Add("显示字段", ShowFieldList);
            // GetQueryDom finds these items by their text, so renaming "合并单元格" or "分页" without
            // updating FindByText there makes FindByText return null and the .Selected access
            // throw; merging starts off and paging starts on.
            ListItem Merge = new ListItem("合并单元格");
            Merge.Selected = false;
            ListItem Paging = new ListItem("分页");
            Paging.Selected = true;
            this.ShowTypeList.Items.Add(Merge);
            this.ShowTypeList.Items.Add(Paging);
            #endregion
        }

        protected override DQueryDom GetQueryDom()
        {
            // The six tree selections are written into mQueryContainer before base.GetQueryDom
            // runs, so the container already holds them when the base call reads it.
            FendaVan.Sale.BL.Util.SetContainerParameters(mQueryContainer, "Dept", DeptSelect.DisplayValue);
            FendaVan.Sale.BL.Util.SetContainerParameters(mQueryContainer, "GoodsClass", GoodsClassSelect.DisplayValue);
            FendaVan.Sale.BL.Util.SetContainerParameters(mQueryContainer, "Catalog33", Catalog33Select.DisplayValue);
            FendaVan.Sale.BL.Util.SetContainerParameters(mQueryContainer, "Catalog34", Catalog34Select.DisplayValue);
            FendaVan.Sale.BL.Util.SetContainerParameters(mQueryContainer, "BuyerClass", BuyerClassSelect.DisplayValue);
            FendaVan.Sale.BL.Util.SetContainerParameters(mQueryContainer, "Zone", ZoneSelect.DisplayValue);

            DQueryDom dom = base.GetQueryDom();


            // The Dept, Staff and SystemSign organization filters are applied here, before the
            // columns are rebuilt; the HeadOffice and Buyer ones follow after the loop.
            dom = FendaVan.Web.Pages.Utils.AuthorizeUtil.AddOrganizationAuthorising(dom,
                "Dept_Organization_ID", "Staff_Organization_ID", "SystemSign_Organization_ID");

            // Columns the base query selected are dropped, so only the fields checked in
            // ShowFieldList appear in the result.
            dom.Columns.Clear();
            // index tracks the position of the next output column so that SumColumnsIndex records
            // where the summed columns end up; AddTreeColumn receives it by ref and may move it
            // before the index++ below.
            int index = 0;
            foreach (ListItem item in ShowFieldList.Items)
            {
                if (item.Selected)
                {
                    switch (item.Value)
                    {
                        case "SecondaryUnit1Num":
                        case "MainUnitNum":
                        case "Money":
                        case "RebatedMoney":
                        case "AlreadyCanceledNum":
                        case "AlreadyCanceledMoney":
                            // Quantity and money fields are summed rather than grouped. For
                            // example, checking AccountBill_ID, MainUnitNum and Money gives column
                            // 0 grouped and columns 1 and 2 summed, so SumColumnsIndex receives 1
                            // and 2.
                            dom.Columns.Add(DQSelectColumn.Sum(item.Value));
                            SumColumnsIndex.Add(index);
                            break;
                        case "Dept_Name":
                            // Tree names are added through AddTreeColumn with a depth from
                            // GetDepth, which takes the member's tree depth and the box's current
                            // DisplayValue, so the columns depend on what was chosen in the
                            // matching filter box.
                            FendaVan.Sale.BL.Util.AddTreeColumn(dom, "Dept", GetDepth(Dept_TreeDepth, DeptSelect.DisplayValue), ref index);
                            break;
                        case "BuyerClass_Name":
                            FendaVan.Sale.BL.Util.AddTreeColumn(dom, "BuyerClass", GetDepth(BuyerClass_TreeDepth, BuyerClassSelect.DisplayValue), ref index);
                            break;
                        case "GoodsClass_Name":
                            FendaVan.Sale.BL.Util.AddTreeColumn(dom, "GoodsClass", GetDepth(GoodsClass_TreeDepth, GoodsClassSelect.DisplayValue), ref index);
                            break;
                        case "Zone_Name":
                            FendaVan.Sale.BL.Util.AddTreeColumn(dom, "Zone", GetDepth(Zone_TreeDepth, ZoneSelect.DisplayValue), ref index);
                            break;
                        case "Catalog33_Name":
                            FendaVan.Sale.BL.Util.AddTreeColumn(dom, "Catalog33", GetDepth(Catalog33_TreeDepth, Catalog33Select.DisplayValue), ref index);
                            break;
                        case "Catalog34_Name":
                            FendaVan.Sale.BL.Util.AddTreeColumn(dom, "Catalog34", GetDepth(Catalog34_TreeDepth, Catalog34Select.DisplayValue), ref index);
                            break;
                        default:
                            // Every other checked field is both selected and grouped, so rows
                            // collapse to one per distinct combination of these fields; Price and
                            // Rebate fall here too, so two lines of the same goods at different
                            // prices stay separate rows.
                            dom.Columns.Add(DQSelectColumn.Field(item.Value));
                            dom.GroupBy.Expressions.Add(DQExpression.Field(item.Value));
                            break;
                    }
                    index++;
                }
            }

            dom = FendaVan.Web.Pages.Utils.AuthorizeUtil.AddOrganizationAuthorising(dom, "HeadOffice_Organization_ID", "Buyer_Organization_ID");
            // Bill-date authorization is applied on EntryTime, the same field the time-range
            // filter uses.
            FendaVan.Web.Pages.Utils.SaleAuthorizeUtil.AddBillDateAuthorising(dom, "EntryTime");

            // The grid is reset to the single auto column on every query so that it matches the
            // columns just rebuilt.
            mResultGrid.Columns.Clear();
            CreateGridColumns(mResultGrid);
            // Both branches set the flag explicitly, so a state left from an earlier query does
            // not carry over when the checkbox is cleared.
            if (ShowTypeList.Items.FindByText("合并单元格").Selected)
            {
                mResultGrid.EnableRowsGroup = true;
            }
            else
            {
                mResultGrid.EnableRowsGroup = false;
            }
            // With paging unchecked, AllowPaging is false and the grid shows the whole result at
            // once.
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
    }
}
