/*
 * Builds a filterable, grouped report over AccountBillStocksAnalyse_View. AddQueryControls lays
 * out the filter inputs in a four-column table and adds two checkbox lists. It keeps references to
 * six tree-classified choice boxes and to both lists. GetQueryDom must run after those controls
 * exist. It pushes the six boxes' display values into the query container, takes the base query
 * and applies organization and bill-date authorization. It then rebuilds the select columns from
 * the ticked fields: amounts are summed, tree fields go through Util.AddTreeColumn, and every
 * other field is both selected and grouped on. Finally it resets the result grid and sets row
 * merging and paging from the format list.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using FendaVan.WPFFrameworks.NameValueTemplate;
using FendaVan.Web.Pages;
using FendaVan.WebControls2;
using FendaVan.WebControls2.QBELinks;
using FendaVan.Sale.BO.Views;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.DataForm;
using FendaVan.Sale.NamedValueTemplate;
using FendaVan.Sale.BL;
using FendaVan.Web.Pages.Utils;

namespace FendaVan.Web.Pages.Reports
{
    /// <summary>
    /// Members used below but not declared in this class, such as mDFInfo, mQueryContainer,
    /// mQueryControls, mResultGrid, SumColumnsIndex and the *_TreeDepth values, come from the base
    /// type or its ancestors.
    /// </summary>
    public class AccountBillStocksAnalyse : ReportPageAuthorized<AccountBillStocksAnalyse_View>
    {
        // 查询条件
        private DFChoiceBox DeptSelect;
        private DFChoiceBox ZoneSelect;
        private DFChoiceBox GoodsClassSelect;
        private DFChoiceBox Catalog33Select;
        private DFChoiceBox Catalog34Select;
        private DFChoiceBox BuyerClassSelect;
        /// <summary>
        /// The ticked items decide which view fields become query columns. GetQueryDom walks the
        /// items in list order, so column order follows this list, not the order in which the user
        /// ticked boxes.
        /// </summary>
        private CheckBoxList ShowFieldList;
        /// <summary>
        /// This list holds the two display options, 合并单元格 and 分页. GetQueryDom finds them by their
        /// text, not by index.
        /// </summary>
        private CheckBoxList ShowTypeList;

        protected override string Caption
        {
            // The caption is also part of RoleName, so changing this text changes the role name
            // too.
            get { return "未核销完成存货分析"; }
        }

        protected override string RoleName
        {
            // Worked value: with the caption above, this yields 财务报表.未核销完成存货分析.
            get { return "财务报表." + Caption; }
        }

        protected override void InitForm(HtmlForm form)
        {
            // The flag is set before the base initializer runs, so anything in base.InitForm that
            // reads it already sees true.
            EnableExcelExport = true;
            base.InitForm(form);
        }

        protected override void CreateGridColumns(DFBrowseGrid grid)
        {
            // This is the grid's only column definition. GetQueryDom clears the grid columns and
            // calls this method again on every query, so the grid never holds duplicates.
            grid.Columns.Add(new DFBrowseGridAutoColumn());
        }
        protected override void AddQueryControls(VLayoutPanel vPanel)
        {
            // The panel has four layout columns: 0 and 2 hold labels and 1 and 3 hold inputs.
            // Sixteen rows are reserved, and this method uses rows 0 through 13.
            TableLayoutPanel panel1 = new TableLayoutPanel(4, 16);
            vPanel.Add(panel1);

            int width = 4;
            // row tracks the next free row of the left pair. Each "row++ + 1" places a control
            // spanning one row starting at the current row, then advances. For example, HeadOffice
            // lands on row 0 and leaves row at 1, so the label call for the next field sees the
            // new value.
            int row = 0;

            panel1.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields[AccountBillStocksAnalyse_View._.HeadOffice_ID], width));
            // The link parses every selected value with long.Parse. A value that is not a whole
            // number within long's range would throw instead of being skipped.
            panel1.Add(1, 2, row, row++ + 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(
                QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields[AccountBillStocksAnalyse_View._.HeadOffice_ID], "授权往来客户全部"),
                        s => long.Parse(s)), AccountBillStocksAnalyse_View._.HeadOffice_ID));

            panel1.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields[AccountBillStocksAnalyse_View._.Buyer_ID], width));
            panel1.Add(1, 2, row, row++ + 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(
                    QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields[AccountBillStocksAnalyse_View._.Buyer_ID], "授权购货客户全部"),
                        s => long.Parse(s)), AccountBillStocksAnalyse_View._.Buyer_ID));

            panel1.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields[AccountBillStocksAnalyse_View._.Goods_ID], width));
            panel1.Add(1, 2, row, row++ + 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(
                 QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields[AccountBillStocksAnalyse_View._.Goods_ID], "存货全部"),
                        s => long.Parse(s)), AccountBillStocksAnalyse_View._.Goods_ID));

            panel1.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields[AccountBillStocksAnalyse_View._.Dept_ID], width));
            // Unlike the unassigned rows above, the link's box is cast to DFChoiceBox and kept in
            // DeptSelect, giving GetQueryDom a typed reference to it.
            DeptSelect = panel1.Add(1, 2, row, row++ + 1, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(
                QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields[AccountBillStocksAnalyse_View._.Dept_ID], "授权部门"),
                        s => long.Parse(s)), AccountBillStocksAnalyse_View._.Dept_ID));

            panel1.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields[AccountBillStocksAnalyse_View._.Staff_ID], width));
            panel1.Add(1, 2, row, row++ + 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(
                QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields[AccountBillStocksAnalyse_View._.Staff_ID], "授权员工"),
                        s => long.Parse(s)), AccountBillStocksAnalyse_View._.Staff_ID));

            panel1.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields[AccountBillStocksAnalyse_View._.Zone_ID], width));
            // Zone follows the same pattern as Dept, so ZoneSelect can later supply both the
            // "Zone" container parameter and the zone tree depth.
            ZoneSelect = panel1.Add(1, 2, row, row++ + 1, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(
                  QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields[AccountBillStocksAnalyse_View._.Zone_ID], "地区全部"),
                        s => long.Parse(s)), AccountBillStocksAnalyse_View._.Zone_ID));

            panel1.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields[AccountBillStocksAnalyse_View._.BuyerClass_ID], width));
            // BuyerClassSelect is kept so GetQueryDom can pass its selection to GetDepth alongside
            // BuyerClass_TreeDepth.
            BuyerClassSelect = panel1.Add(1, 2, row, row++ + 1, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(
                 QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields[AccountBillStocksAnalyse_View._.BuyerClass_ID], "客户分类全部"),
                    s => long.Parse(s)), AccountBillStocksAnalyse_View._.BuyerClass_ID));

            panel1.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields[AccountBillStocksAnalyse_View._.Catalog33_ID], width));
            // Catalog33 draws from the 树形分类 source narrowed to the 存货品牌 category type name. The
            // extra true argument is passed as it stands.
            Catalog33Select = panel1.Add(1, 2, row, row++ + 1, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(
                 QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields[AccountBillStocksAnalyse_View._.Catalog33_ID],
                 "树形分类", FendaVan.Sale.NamedValueTemplate.树形分类类型_Sale.存货品牌.Name, true),
                    s => long.Parse(s)), AccountBillStocksAnalyse_View._.Catalog33_ID));

            panel1.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields[AccountBillStocksAnalyse_View._.Catalog34_ID], width));
            // Catalog34 uses the same 树形分类 source, narrowed instead to the 产品线 category type name.
            Catalog34Select = panel1.Add(1, 2, row, row++ + 1, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(
                 QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields[AccountBillStocksAnalyse_View._.Catalog34_ID],
                 "树形分类", 树形分类类型_Sale.产品线.Name, true),
                    s => long.Parse(s)), AccountBillStocksAnalyse_View._.Catalog34_ID));

            panel1.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields[AccountBillStocksAnalyse_View._.GoodsClass_ID], width));
            // GoodsClassSelect is the last of the six kept boxes. The left column continues with
            // one more row after it.
            GoodsClassSelect = panel1.Add(1, 2, row, row++ + 1, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(
                 QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields[AccountBillStocksAnalyse_View._.GoodsClass_ID], "存货分类全部"),
                    s => long.Parse(s)), AccountBillStocksAnalyse_View._.GoodsClass_ID));

            panel1.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields[AccountBillStocksAnalyse_View._.AccountUnit_ID], width));
            // AccountUnit fills row 10, the last row of the left pair, leaving row at 11 before it
            // is reset below.
            panel1.Add(1, 2, row, row++ + 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(
                 QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields[AccountBillStocksAnalyse_View._.AccountUnit_ID], "会计单位全部"),
                        s => long.Parse(s)), AccountBillStocksAnalyse_View._.AccountUnit_ID));


            // Restarting at 0 fills the right label/input pair (columns 2 and 3) from the top,
            // alongside the left filters.
            row = 0;
            panel1.Add(2, 3, row, row + 1, new DFLabel(mDFInfo.Fields[AccountBillStocksAnalyse_View._.EntryTime], width));
            // EntryTime uses a time range whose bounds go into the container under minEntryTime
            // and maxEntryTime. Today's date at midnight and null are passed as the two extra
            // arguments.
            panel1.Add(3, 4, row, row++ + 1,
                      QueryCreator.TimeRange(mDFInfo.Fields[AccountBillStocksAnalyse_View._.EntryTime],
                                              mQueryContainer, "minEntryTime", "maxEntryTime", DateTime.Now.Date, null));

            panel1.Add(2, 3, row, row + 1, new DFLabel(mDFInfo.Fields[AccountBillStocksAnalyse_View._.OrderTime], width));
            // OrderTime and ExpirationDate use date ranges, each with its own min/max parameter
            // names, and have no default values.
            panel1.Add(3, 4, row, row++ + 1,
                       QueryCreator.DateRange(mDFInfo.Fields[AccountBillStocksAnalyse_View._.OrderTime],
                                                mQueryContainer, "minOrderTime", "maxOrderTime"));

            panel1.Add(2, 3, row, row + 1, new DFLabel(mDFInfo.Fields[AccountBillStocksAnalyse_View._.ExpirationDate], width));
            panel1.Add(3, 4, row, row++ + 1,
                     QueryCreator.DateRange(mDFInfo.Fields[AccountBillStocksAnalyse_View._.ExpirationDate],
                                             mQueryContainer, "minExpirationDate", "maxExpirationDate"));

            panel1.Add(2, 3, row, row + 1, new DFLabel(mDFInfo.Fields[AccountBillStocksAnalyse_View._.SystemSign_ID], width));
            // SystemSign is a single-select box filled from the Sale_系统标识 source, not a
            // multi-select link, and no reference to it is kept.
            panel1.Add(3, 4, row, row++ + 1,
                       mQueryContainer.Add<DFChoiceBox>(QueryCreator.DFChoiceBox(
                       mDFInfo.Fields[AccountBillStocksAnalyse_View._.SystemSign_ID], "Sale_系统标识"), AccountBillStocksAnalyse_View._.SystemSign_ID));

            panel1.Add(2, 3, row, row + 1, new DFLabel(mDFInfo.Fields[AccountBillStocksAnalyse_View._.AccountBill_ID], width));
            // The rows from here down are free-text filters, each bound to the view field of the
            // same name.
            panel1.Add(3, 4, row, row++ + 1,
                       mQueryContainer.Add<DFTextBox>(QueryCreator.DFTextBox(mDFInfo.Fields[AccountBillStocksAnalyse_View._.AccountBill_ID]),
                                                        AccountBillStocksAnalyse_View._.AccountBill_ID));

            panel1.Add(2, 3, row, row + 1, new DFLabel(mDFInfo.Fields[AccountBillStocksAnalyse_View._.SaleOutStore_IDs], width));
            panel1.Add(3, 4, row, row++ + 1,
                       mQueryContainer.Add<DFTextBox>(QueryCreator.DFTextBox(mDFInfo.Fields[AccountBillStocksAnalyse_View._.SaleOutStore_IDs]),
                                                        AccountBillStocksAnalyse_View._.SaleOutStore_IDs));

            panel1.Add(2, 3, row, row + 1, new DFLabel(mDFInfo.Fields[AccountBillStocksAnalyse_View._.Order_ID], width));
            panel1.Add(3, 4, row, row++ + 1,
                       mQueryContainer.Add<DFTextBox>(QueryCreator.DFTextBox(mDFInfo.Fields[AccountBillStocksAnalyse_View._.Order_ID]),
                                                        AccountBillStocksAnalyse_View._.Order_ID));

            panel1.Add(2, 3, row, row + 1, new DFLabel(mDFInfo.Fields[AccountBillStocksAnalyse_View._.BuyerOrder_ID], width));
            panel1.Add(3, 4, row, row++ + 1,
                       mQueryContainer.Add<DFTextBox>(QueryCreator.DFTextBox(mDFInfo.Fields[AccountBillStocksAnalyse_View._.BuyerOrder_ID]),
                                                        AccountBillStocksAnalyse_View._.BuyerOrder_ID));

            panel1.Add(2, 3, row, row + 1, new DFLabel(mDFInfo.Fields[AccountBillStocksAnalyse_View._.BuyerReceiptBillNo], width));
            panel1.Add(3, 4, row, row++ + 1,
                       mQueryContainer.Add<DFTextBox>(QueryCreator.DFTextBox(mDFInfo.Fields[AccountBillStocksAnalyse_View._.BuyerReceiptBillNo]), AccountBillStocksAnalyse_View._.BuyerReceiptBillNo));

            panel1.Add(2, 3, row, row + 1, new DFLabel(mDFInfo.Fields[AccountBillStocksAnalyse_View._.AccountBillRemark], width));
            panel1.Add(3, 4, row, row++ + 1,
                       mQueryContainer.Add<DFTextBox>(QueryCreator.DFTextBox(mDFInfo.Fields[AccountBillStocksAnalyse_View._.AccountBillRemark]), AccountBillStocksAnalyse_View._.AccountBillRemark));
            panel1.Add(2, 3, row, row + 1, new DFLabel(mDFInfo.Fields[AccountBillStocksAnalyse_View._.Remark], width));
            panel1.Add(3, 4, row, row++ + 1,
                       mQueryContainer.Add<DFTextBox>(QueryCreator.DFTextBox(mDFInfo.Fields[AccountBillStocksAnalyse_View._.Remark]), AccountBillStocksAnalyse_View._.Remark));


            panel1.Add(2, 3, row, row + 1, new DFLabel(mDFInfo.Fields[AccountBillStocksAnalyse_View._.TechnicalDescribe], width));
            // Unlike the rows above, this call does not advance row. The right column used rows
            // 0–11 and the left column rows 0–10, so the row++ below makes 12 the first row free
            // in both columns.
            panel1.Add(3, 4, row, row + 1,
                       mQueryContainer.Add<DFTextBox>(QueryCreator.DFTextBox(mDFInfo.Fields[AccountBillStocksAnalyse_View._.TechnicalDescribe]), AccountBillStocksAnalyse_View._.TechnicalDescribe));

            row++;
           //显示字段
            panel1.Add(0, 1, row, row + 1, new SimpleLabel("显示字段", width), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            // Options are laid out horizontally, six per line, across columns 1 to 3.
            ShowFieldList = new CheckBoxList();
            ShowFieldList.RepeatColumns = 6;
            ShowFieldList.RepeatDirection = RepeatDirection.Horizontal;
            panel1.Add(1, 4, row, row++ + 1, ShowFieldList);
            // Each item's Value is a view field name, and the switch in GetQueryDom matches on
            // that value.
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[AccountBillStocksAnalyse_View._.AccountBill_ID].Prompt, AccountBillStocksAnalyse_View._.AccountBill_ID));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[AccountBillStocksAnalyse_View._.SaleOutStore_IDs].Prompt, AccountBillStocksAnalyse_View._.SaleOutStore_IDs));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[AccountBillStocksAnalyse_View._.Order_ID].Prompt, AccountBillStocksAnalyse_View._.Order_ID));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[AccountBillStocksAnalyse_View._.BuyerOrder_ID].Prompt, AccountBillStocksAnalyse_View._.BuyerOrder_ID));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[AccountBillStocksAnalyse_View._.BuyerReceiptBillNo].Prompt, AccountBillStocksAnalyse_View._.BuyerReceiptBillNo));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[AccountBillStocksAnalyse_View._.SystemSign_Name].Prompt, AccountBillStocksAnalyse_View._.SystemSign_Name));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[AccountBillStocksAnalyse_View._.EntryTime].Prompt, AccountBillStocksAnalyse_View._.EntryTime));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[AccountBillStocksAnalyse_View._.OrderTime].Prompt, AccountBillStocksAnalyse_View._.OrderTime));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[AccountBillStocksAnalyse_View._.Dept_Name].Prompt, AccountBillStocksAnalyse_View._.Dept_Name));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[AccountBillStocksAnalyse_View._.Zone_Name].Prompt, AccountBillStocksAnalyse_View._.Zone_Name));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[AccountBillStocksAnalyse_View._.Staff_Name].Prompt, AccountBillStocksAnalyse_View._.Staff_Name));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[AccountBillStocksAnalyse_View._.BuyerClass_Name].Prompt, AccountBillStocksAnalyse_View._.BuyerClass_Name));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[AccountBillStocksAnalyse_View._.HeadOffice_Name].Prompt, AccountBillStocksAnalyse_View._.HeadOffice_Name));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[AccountBillStocksAnalyse_View._.Buyer_Name].Prompt, AccountBillStocksAnalyse_View._.Buyer_Name));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[AccountBillStocksAnalyse_View._.CreditDays].Prompt, AccountBillStocksAnalyse_View._.CreditDays));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[AccountBillStocksAnalyse_View._.AccountBillRemark].Prompt, AccountBillStocksAnalyse_View._.AccountBillRemark));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[AccountBillStocksAnalyse_View._.GoodsClass_Name].Prompt, AccountBillStocksAnalyse_View._.GoodsClass_Name));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[AccountBillStocksAnalyse_View._.Catalog33_Name].Prompt, AccountBillStocksAnalyse_View._.Catalog33_Name));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[AccountBillStocksAnalyse_View._.Catalog34_Name].Prompt, AccountBillStocksAnalyse_View._.Catalog34_Name));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[AccountBillStocksAnalyse_View._.Goods_Code].Prompt, AccountBillStocksAnalyse_View._.Goods_Code));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[AccountBillStocksAnalyse_View._.Goods_Name].Prompt, AccountBillStocksAnalyse_View._.Goods_Name));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[AccountBillStocksAnalyse_View._.Goods_Type].Prompt, AccountBillStocksAnalyse_View._.Goods_Type));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[AccountBillStocksAnalyse_View._.SecondaryUnit1].Prompt, AccountBillStocksAnalyse_View._.SecondaryUnit1));
            // The quantity and amount items here and below (SecondaryUnit1Num, MainUnitNum, Money,
            // RebatedMoney, UnCanceledNum, UnCanceledMoney) are the ones GetQueryDom sums rather
            // than groups on.
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[AccountBillStocksAnalyse_View._.SecondaryUnit1Num].Prompt, AccountBillStocksAnalyse_View._.SecondaryUnit1Num));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[AccountBillStocksAnalyse_View._.MainUnit].Prompt, AccountBillStocksAnalyse_View._.MainUnit));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[AccountBillStocksAnalyse_View._.MainUnitNum].Prompt, AccountBillStocksAnalyse_View._.MainUnitNum));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[AccountBillStocksAnalyse_View._.Price].Prompt, AccountBillStocksAnalyse_View._.Price));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[AccountBillStocksAnalyse_View._.Money].Prompt, AccountBillStocksAnalyse_View._.Money));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[AccountBillStocksAnalyse_View._.Rebate].Prompt, AccountBillStocksAnalyse_View._.Rebate));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[AccountBillStocksAnalyse_View._.RebatedMoney].Prompt, AccountBillStocksAnalyse_View._.RebatedMoney));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[AccountBillStocksAnalyse_View._.ExpirationDate].Prompt, AccountBillStocksAnalyse_View._.ExpirationDate));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[AccountBillStocksAnalyse_View._.TechnicalDescribe].Prompt, AccountBillStocksAnalyse_View._.TechnicalDescribe));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[AccountBillStocksAnalyse_View._.Remark].Prompt, AccountBillStocksAnalyse_View._.Remark));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[AccountBillStocksAnalyse_View._.UnCanceledNum].Prompt, AccountBillStocksAnalyse_View._.UnCanceledNum));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[AccountBillStocksAnalyse_View._.UnCanceledMoney].Prompt, AccountBillStocksAnalyse_View._.UnCanceledMoney));
            // No view field backs this item. A ListItem built from text alone reports that text as
            // its Value, so item.Value equals 超期金额 and hits the matching computed case in
            // GetQueryDom.
            ShowFieldList.Items.Add(new ListItem("超期金额"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[AccountBillStocksAnalyse_View._.ExpirationDays].Prompt, AccountBillStocksAnalyse_View._.ExpirationDays));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[AccountBillStocksAnalyse_View._.CreditMoney].Prompt, AccountBillStocksAnalyse_View._.CreditMoney));


            //显示类型
            panel1.Add(0, 1, row, row + 1, new SimpleLabel("显示格式", width), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            ShowTypeList = new CheckBoxList();
            ShowTypeList.RepeatColumns = 6;
            ShowTypeList.RepeatDirection = RepeatDirection.Horizontal;
            // This list spans only column 1, not the full width used by the field list.
            panel1.Add(1, 2, row, row++ + 1, ShowTypeList);

            // Both lists are registered in mQueryControls under their captions, alongside the
            // filters added through mQueryContainer.
            mQueryControls.Add("显示格式", ShowTypeList);
            mQueryControls.Add("显示字段", ShowFieldList);
            // Defaults: row merging starts off and paging starts on. GetQueryDom later reads these
            // states by the item texts.
            ListItem item1 = new ListItem("合并单元格");
            item1.Selected = false;
            ListItem item2 = new ListItem("分页");
            item2.Selected = true;
            ShowTypeList.Items.Add(item1);
            ShowTypeList.Items.Add(item2);
        }

        protected override DQueryDom GetQueryDom()
        {
            // The six display values are stored as container parameters before base.GetQueryDom
            // runs, so they are already in place when the base query is built.
            Util.SetContainerParameters(mQueryContainer, "Dept", DeptSelect.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "GoodsClass", GoodsClassSelect.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "Catalog33", Catalog33Select.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "Catalog34", Catalog34Select.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "BuyerClass", BuyerClassSelect.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "Zone", ZoneSelect.DisplayValue);

            DQueryDom query = base.GetQueryDom();
            
            // The first organization filter covers the dept, staff and system-sign organizations.
            // The returned query replaces the local reference.
            query = AuthorizeUtil.AddOrganizationAuthorising(query, AccountBillStocksAnalyse_View._.Dept_Organization_ID,
                                                AccountBillStocksAnalyse_View._.Staff_Organization_ID,
                                                AccountBillStocksAnalyse_View._.SystemSign_Organization_ID);
            // The columns built by the base query are discarded and rebuilt only from ticked
            // fields. If nothing is ticked, the query ends with no select columns.
            query.Columns.Clear();
            // childindex is the output column position of each ticked field, recorded for summed
            // columns in SumColumnsIndex.
            int childindex = 0;
            foreach (ListItem item in ShowFieldList.Items)
            {
                if (item.Selected)
                {
                    switch (item.Value)
                    {
                        // Quantity and amount fields are summed and not added to GROUP BY. This
                        // way they aggregate over whatever plain fields are ticked, and their
                        // column positions are recorded as sum columns.
                        case AccountBillStocksAnalyse_View._.SecondaryUnit1Num:
                        case AccountBillStocksAnalyse_View._.MainUnitNum:
                        case AccountBillStocksAnalyse_View._.Money:
                        case AccountBillStocksAnalyse_View._.RebatedMoney:
                        case AccountBillStocksAnalyse_View._.UnCanceledNum:
                        case AccountBillStocksAnalyse_View._.UnCanceledMoney:
                            query.Columns.Add(DQSelectColumn.Sum(item.Value));
                            SumColumnsIndex.Add(childindex);
                            break;
                        case "超期金额":
                            // Sums the uncanceled money only on rows whose ExpirationDays is
                            // strictly above 0; every other row contributes 0. For example, rows
                            // (5 days, 100), (0 days, 40) and (−3 days, 60) give 100, because 0
                            // days does not count as overdue.
                            IDQSelectColumn v = DQSelectColumn.Create(
                                                 DQExpression.Sum(
                                                      DQExpression.LogicCase(
                                                              DQExpression.GreaterThan(
                                                                                DQExpression.Field(
                                                                                    AccountBillStocksAnalyse_View._.ExpirationDays),
                                                                                DQExpression.Value(0)),
                                                                                DQExpression.Field(AccountBillStocksAnalyse_View._.UnCanceledMoney),
                                                                                DQExpression.Value(0))),
                                                           "超期金额");
                             
                            query.Columns.Add(v);
                            // The computed overdue column is recorded as a sum column like the
                            // plain sums, and it is not grouped.
                            SumColumnsIndex.Add(childindex);
                            break;
                        case AccountBillStocksAnalyse_View._.Dept_Name:
                            // Each tree field is added through Util.AddTreeColumn. Its depth comes
                            // from GetDepth, given the field's *_TreeDepth value and the user's
                            // selection. childindex is passed by reference, so the helper can move
                            // it.
                            Util.AddTreeColumn(query, AccountBillStocksAnalyse_View._.Dept, GetDepth(Dept_TreeDepth, DeptSelect.DisplayValue), ref childindex);
                            break;
                        case AccountBillStocksAnalyse_View._.BuyerClass_Name:
                            Util.AddTreeColumn(query, AccountBillStocksAnalyse_View._.BuyerClass, GetDepth(BuyerClass_TreeDepth, BuyerClassSelect.DisplayValue), ref childindex);
                            break;
                        case AccountBillStocksAnalyse_View._.GoodsClass_Name:
                            Util.AddTreeColumn(query, AccountBillStocksAnalyse_View._.GoodsClass, GetDepth(GoodsClass_TreeDepth, GoodsClassSelect.DisplayValue), ref childindex);
                            break;
                        case AccountBillStocksAnalyse_View._.Zone_Name:
                            Util.AddTreeColumn(query, AccountBillStocksAnalyse_View._.Zone, GetDepth(Zone_TreeDepth, ZoneSelect.DisplayValue), ref childindex);
                            break;
                        case AccountBillStocksAnalyse_View._.Catalog33_Name:
                            Util.AddTreeColumn(query, AccountBillStocksAnalyse_View._.Catalog33, GetDepth(Catalog33_TreeDepth, Catalog33Select.DisplayValue), ref childindex);
                            break;
                        case AccountBillStocksAnalyse_View._.Catalog34_Name:
                            Util.AddTreeColumn(query, AccountBillStocksAnalyse_View._.Catalog34, GetDepth(Catalog34_TreeDepth, Catalog34Select.DisplayValue), ref childindex);
                            break;
                        // Any other ticked field becomes both a select column and a GROUP BY key.
                        // Ticking more of these fields therefore splits the summed totals into
                        // finer groups.
                        default:
                            query.Columns.Add(DQSelectColumn.Field(item.Value));
                            query.GroupBy.Expressions.Add(DQExpression.Field(item.Value));
                            break;
                    }
                    // childindex advances once per ticked item. For example, ticking only
                    // AccountBill_ID and Money gives positions 0 and 1, and SumColumnsIndex
                    // receives 1.
                    childindex++;
                }
            }

            // The second organization filter, on the head office and buyer organizations, is
            // applied after the columns are rebuilt.
            query = AuthorizeUtil.AddOrganizationAuthorising(query,
                                            AccountBillStocksAnalyse_View._.HeadOffice_Organization_ID,
                                            AccountBillStocksAnalyse_View._.Buyer_Organization_ID);
            // Bill-date authorization is keyed on EntryTime, the same field as the EntryTime range
            // filter. Its return value is not kept.
            SaleAuthorizeUtil.AddBillDateAuthorising(query, AccountBillStocksAnalyse_View._.EntryTime);
            // The grid is reset to the single auto column on every query, so it follows the
            // rebuilt select list.
            mResultGrid.Columns.Clear();

            CreateGridColumns(mResultGrid);

            // The lookup is by item text, so renaming 合并单元格 in AddQueryControls without changing
            // it here makes FindByText return null and the Selected access throw.
            if (ShowTypeList.Items.FindByText("合并单元格").Selected)
            {
                mResultGrid.EnableRowsGroup = true;
            }
            else
            {
                mResultGrid.EnableRowsGroup = false;
            }

            // Paging follows the 分页 item, found by text in the same way, and its checked state is
            // on by default.
            if (ShowTypeList.Items.FindByText("分页").Selected)
            {
                mResultGrid.AllowPaging = true;
            }
            else
            {
                mResultGrid.AllowPaging = false;
            }

            // This is the query after both organization filters, the date authorization and the
            // rebuilt column and GROUP BY lists.
            return query;
        }
    }
}
