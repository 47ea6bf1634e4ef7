/*
 * Builds a report page that compares sales lines against amounts already written off, with
 * outstanding (未核销), overdue (超期) and not-yet-due (未到期) amounts. AddQueryControls lays out the
 * filter grid, a checkbox list of output fields and two display options, and keeps the tree-type
 * selectors in fields. GetQueryDom later reads those selectors and the EntryTime inputs, applies
 * organization and bill-date authorization, and then rebuilds the select list so that plain fields
 * are grouped while amounts are summed, averaged or weighted by quantity. CreateQueryResult
 * installs a row filter that clips week labels to the chosen EntryTime range, using the inputs
 * that GetQueryDom cached. AddQueryDateRange must have created queryRange before GetQueryDom runs.
 */
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.Sale.BL;
using QueryUtil = FendaVan.Sale.BL.Util;
using FendaVan.Sale.BO.Views;
using FendaVan.Web.Pages.Utils;
using FendaVan.WebControls2;
using FendaVan.WebControls2.QBELinks;
using FendaVan.WPFFrameworks.NameValueTemplate;
using FendaVan.Sale;
using FendaVan.Sale.NamedValueTemplate;
using Forks.Utils;

namespace FendaVan.Web.Pages.Reports.SaleWriteOffReport
{
    /// <summary>
    /// Report page over SaleWriteOffAnalyse_View. Its selector and date fields are filled while the
    /// controls are set up, and they are read again when the query is built and when results are
    /// filtered, so they carry state across these page hooks.
    /// </summary>
    public class SaleWriteOffAnalyse : ReportPageAuthorized<SaleWriteOffAnalyse_View>
    {
        //显示字段
        private CheckBoxList ShowFieldList;
        //显示方式
        private CheckBoxList ShowTypeList;
        /// <summary>
        /// Dept here and the five selectors below are kept because GetQueryDom reads each
        /// DisplayValue twice: once to set container parameters, and once to choose the depth of
        /// the matching tree column.
        /// </summary>
        private DFChoiceBox DeptSelect;
        private DFChoiceBox ZoneSelect;
        private DFChoiceBox GoodsClassSelect;
        private DFChoiceBox Catalog33Select;
        private DFChoiceBox Catalog34Select;
        private DFChoiceBox BuyerClassSelect;
        /// <summary>
        /// GetQueryDom caches these from the query container, and the week-label filter in
        /// CreateQueryResult reads them afterwards, so that filter relies on GetQueryDom having run
        /// first.
        /// </summary>
        private DateInput _minEntryTime;
        private DateInput _maxEntryTime;
        /// <summary>
        /// AddQueryDateRange creates this. GetQueryDom copies the EntryTime bounds into it and
        /// would hit a null reference if that hook had not run.
        /// </summary>
        private QueryDateRange queryRange;
        /// <summary>
        /// Report title, which RoleName also uses.
        /// </summary>
        protected override string Caption
        {
            get { return "销售核销分析"; }
        }

        protected override string RoleName
        {
            // Built from Caption, so renaming the caption also changes this role name.
            get { return "财务报表." + Caption; }
        }
        protected override void InitForm(HtmlForm form)
        {
            // Turned on before base.InitForm is called, so the flag is already set during the base
            // setup.
            base.EnableExcelExport = true;
            base.InitForm(form);
        }
        protected override void CreateGridColumns(DFBrowseGrid grid)
        {
            // A single auto column. GetQueryDom clears the grid's columns and calls this again on
            // every query, because the result columns change with the ticked fields.
            grid.Columns.Add(new DFBrowseGridAutoColumn());
        }
        /// <summary>
        /// The base query controls come first, and this filter grid is added below them.
        /// </summary>
        protected override void AddQueryControls(VLayoutPanel vPanel)
        {
            base.AddQueryControls(vPanel);
            // Four layout columns: a label and input in columns 0–1, and a second label and input
            // in columns 2–3. Each row's last Add passes "rowIndex += 1" as its end row, which
            // both yields rowIndex + 1 and advances to the next row. In the first row the time
            // range spans rows 0 to 1, and rowIndex is left at 1.
            TableLayoutPanel groupBox = new TableLayoutPanel(4, 18);
            vPanel.Add<TableLayoutPanel>(groupBox);
            int rowIndex = 0;
            groupBox.Add<DFLabel>(0, 1, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["Order_ID"]));
            groupBox.Add<DFTextBox>(1, 2, rowIndex, rowIndex + 1, mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["Order_ID"]), "Order_ID"));
            groupBox.Add<DFLabel>(2, 3, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["OrderTime"]));
            groupBox.Add<Control>(3, 4, rowIndex, rowIndex += 1, QueryCreator.TimeRange(mDFInfo.Fields["OrderTime"], mQueryContainer, "MinOrderTime", "MaxOrderTime"));

            groupBox.Add<DFLabel>(0, 1, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["SaleOutStore_ID"]));
            groupBox.Add<DFTextBox>(1, 2, rowIndex, rowIndex + 1, mQueryContainer.Add(new DFTextBox(mDFInfo.Fields["SaleOutStore_ID"]), "SaleOutStore_ID"));
            groupBox.Add<DFLabel>(2, 3, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["LoadTime"]));
            groupBox.Add<Control>(3, 4, rowIndex, rowIndex += 1, QueryCreator.TimeRange(mDFInfo.Fields["LoadTime"], mQueryContainer, "MinLoadTime", "MaxLoadTime"));

            groupBox.Add<DFLabel>(0, 1, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["AccountBill_ID"]));
            groupBox.Add<DFTextBox>(1, 2, rowIndex, rowIndex + 1, mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["AccountBill_ID"]), "AccountBill_ID"));
            groupBox.Add<DFLabel>(2, 3, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["ArriveTime"]));
            groupBox.Add<Control>(3, 4, rowIndex, rowIndex += 1, QueryCreator.TimeRange(mDFInfo.Fields["ArriveTime"], mQueryContainer, "MinArriveTime", "MaxArriveTime"));

            groupBox.Add<DFLabel>(0, 1, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["AccountingUnit_ID"]));
            // Multi-select links turn each chosen value string into a long with long.Parse, so a
            // value that is not a whole number would throw a FormatException when the link
            // converts it.
            groupBox.Add<Control>(1, 2, rowIndex, rowIndex + 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["AccountingUnit_ID"], "授权会计单位全部"), s => long.Parse(s)), "AccountingUnit_ID"));
            groupBox.Add<DFLabel>(2, 3, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["EntryTime"]));
            // Only the EntryTime range gets the two extra arguments: today's date with the time
            // part dropped, and null. Its MinEntryTime and MaxEntryTime inputs also feed
            // queryRange and the week-label clipping.
            groupBox.Add<Control>(3, 4, rowIndex, rowIndex += 1, QueryCreator.TimeRange(mDFInfo.Fields["EntryTime"],mQueryContainer, "MinEntryTime", "MaxEntryTime", DateTime.Now.Date, null));

            groupBox.Add<DFLabel>(0, 1, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["Store_ID"]));
            groupBox.Add<Control>(1, 2, rowIndex, rowIndex + 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Store_ID"], "授权仓库全部"), s => long.Parse(s)), "Store_ID"));
            groupBox.Add<DFLabel>(2, 3, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["CreateDate"]));
            groupBox.Add<Control>(3, 4, rowIndex, rowIndex += 1, QueryCreator.TimeRange(mDFInfo.Fields["CreateDate"], mQueryContainer, "MinCreateDate", "MaxCreateDate"));

            groupBox.Add<DFLabel>(0, 1, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["Dept_ID"]));
            // The cast narrows what AddLink returns, so the control can be kept in DeptSelect for
            // GetQueryDom. Zone, BuyerClass, the two catalogs and GoodsClass below follow the same
            // pattern.
            DeptSelect = groupBox.Add<DFChoiceBox>(1, 2, rowIndex, rowIndex + 1, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Dept_ID"], "授权部门"), s => long.Parse(s)), "Dept_ID"));
            groupBox.Add<DFLabel>(2, 3, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["ExpirationDate"]));
            groupBox.Add<Control>(3, 4, rowIndex, rowIndex += 1, QueryCreator.TimeRange(mDFInfo.Fields["ExpirationDate"], mQueryContainer, "MinExpirationDate", "MaxExpirationDate"));

            groupBox.Add<DFLabel>(0, 1, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["Staff_ID"]));
            groupBox.Add<Control>(1, 2, rowIndex, rowIndex + 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Staff_ID"], "授权员工"), s => long.Parse(s)), "Staff_ID"));
            groupBox.Add<DFLabel>(2, 3, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["ReckonAccounts_Time"]));
            groupBox.Add<Control>(3, 4, rowIndex, rowIndex += 1, QueryCreator.TimeRange(mDFInfo.Fields["ReckonAccounts_Time"], mQueryContainer, "MinReckonAccounts", "MaxReckonAccounts"));

            groupBox.Add<DFLabel>(0, 1, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["Zone_ID"]));
            ZoneSelect = groupBox.Add<DFChoiceBox>(1, 2, rowIndex, rowIndex + 1, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Zone_ID"], "地区全部"), s => long.Parse(s)), "Zone_ID"));
            groupBox.Add<DFLabel>(2, 3, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["SystemSign_ID"]));
            // SystemSign is a single-select choice box from the Sale_系统标识 source, unlike the
            // multi-select links around it.
            groupBox.Add<DFChoiceBox>(3, 4, rowIndex, rowIndex += 1, mQueryContainer.Add(QueryCreator.DFChoiceBox(mDFInfo.Fields["SystemSign_ID"], "Sale_系统标识"), "SystemSign_ID"));

            groupBox.Add<DFLabel>(0, 1, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["BuyerClass_ID"]));
            BuyerClassSelect = groupBox.Add<DFChoiceBox>(1, 2, rowIndex, rowIndex + 1, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["BuyerClass_ID"], "客户分类全部"), s => long.Parse(s)), "BuyerClass_ID"));
            groupBox.Add<DFLabel>(2, 3, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["Catalog33_ID"]));
            // Catalog33 and Catalog34 both use the 树形分类 source. They are told apart by the
            // tree-type name passed in: 存货品牌 here, and 产品线 for Catalog34.
            Catalog33Select = groupBox.Add<DFChoiceBox>(3, 4, rowIndex, rowIndex += 1, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Catalog33_ID"], "树形分类", 树形分类类型_Sale.存货品牌.Name, true), s => long.Parse(s)), "Catalog33_ID"));

            groupBox.Add<DFLabel>(0, 1, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["Buyer_ID"]));
            groupBox.Add<Control>(1, 2, rowIndex, rowIndex + 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Buyer_ID"], "授权购货客户全部"), s => long.Parse(s)), "Buyer_ID"));
            groupBox.Add<DFLabel>(2, 3, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["Catalog34_ID"]));
            Catalog34Select = groupBox.Add<DFChoiceBox>(3, 4, rowIndex, rowIndex += 1, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Catalog34_ID"], "树形分类", 树形分类类型_Sale.产品线.Name, true), s => long.Parse(s)), "Catalog34_ID"));

            groupBox.Add<DFLabel>(0, 1, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["HeadOffice_ID"]));
            groupBox.Add<Control>(1, 2, rowIndex, rowIndex + 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["HeadOffice_ID"], "授权往来客户"), s => long.Parse(s)), "HeadOffice_ID"));
            groupBox.Add<DFLabel>(2, 3, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["Goods_ID"]));
            groupBox.Add<Control>(3, 4, rowIndex, rowIndex += 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Goods_ID"], "存货全部"), s => long.Parse(s)), "Goods_ID"));

            groupBox.Add<DFLabel>(0, 1, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["CreateTime"]));
            groupBox.Add<Control>(1, 2, rowIndex, rowIndex + 1, QueryCreator.TimeRange(mDFInfo.Fields["CreateTime"], mQueryContainer, "MinCreateTime", "MaxCreateTime"));
            groupBox.Add<DFLabel>(2, 3, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["GoodsClass_ID"]));
            GoodsClassSelect = groupBox.Add<DFChoiceBox>(3, 4, rowIndex, rowIndex += 1, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["GoodsClass_ID"], "存货分类全部"), s => long.Parse(s)), "GoodsClass_ID"));

            groupBox.Add<DFLabel>(0, 1, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["State"]));
            // The State filter allows several 核销状态 values to be chosen at once.
            groupBox.Add<DFNamedValueInput<核销状态>>(1, 2, rowIndex, rowIndex + 1, mQueryContainer.Add(QueryCreator.DFNameValueInputEnableMultiSelection<核销状态>(mDFInfo.Fields["State"]), "State"));
            groupBox.Add<DFLabel>(2, 3, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["TechnicalDescribe"]));
            groupBox.Add<DFTextBox>(3, 4, rowIndex, rowIndex += 1, mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["TechnicalDescribe"]), "TechnicalDescribe"));

            groupBox.Add<DFLabel>(0, 1, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["BillRemark"]));
            groupBox.Add<DFTextBox>(1, 2, rowIndex, rowIndex + 1, mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["BillRemark"]), "BillRemark"));
            groupBox.Add<DFLabel>(2, 3, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["Remark"]));
            groupBox.Add<DFTextBox>(3, 4, rowIndex, rowIndex += 1, mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["Remark"]), "Remark"));

            // Skips one row, leaving a blank row between the filters (rows 0–13) and the display
            // options. The field list lands on row 15 and the display-mode list on row 16, both
            // inside the panel's 18 rows.
            rowIndex += 1;
            // Each item's value is the key that GetQueryDom switches on. It is either a view field
            // name or a Chinese key for an amount computed in the query. The order of the items is
            // the order of the result columns.
            ShowFieldList = new CheckBoxList();
            ShowFieldList.RepeatColumns = 6;
            ShowFieldList.RepeatDirection = RepeatDirection.Horizontal;

            groupBox.Add<SimpleLabel>(
                0, 1, rowIndex, rowIndex + 1, new SimpleLabel("显示字段"),
                new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            // Spans layout columns 1 to 4, so the six-per-row checkboxes use the full width.
            groupBox.Add<CheckBoxList>(1, 4, rowIndex, rowIndex += 1, ShowFieldList);
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["YearOfEntryTime"].Prompt, "YearOfEntryTime"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["MonthOfEntryTime"].Prompt, "MonthOfEntryTime"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["WeekOfEntryTime"].Prompt, "WeekOfEntryTime"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["DayOfEntryTime"].Prompt, "DayOfEntryTime"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["AccountBill_ID"].Prompt, "AccountBill_ID"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["SaleOutStore_ID"].Prompt, "SaleOutStore_ID"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["OrderType"].Prompt, "OrderType"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Order_ID"].Prompt, "Order_ID"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Contract_ID"].Prompt, "Contract_ID"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["SystemSign_Name"].Prompt, "SystemSign_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["OrderTime"].Prompt, "OrderTime"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["LoadTime"].Prompt, "LoadTime"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["ArriveTime"].Prompt, "ArriveTime"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["EntryTime"].Prompt, "EntryTime"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["CreateDate"].Prompt, "CreateDate"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["AccountingUnit_Name"].Prompt, "AccountingUnit_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Store_Name"].Prompt, "Store_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Dept_Name"].Prompt, "Dept_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Staff_Name"].Prompt, "Staff_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Zone_Name"].Prompt, "Zone_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BuyerClass_Name"].Prompt, "BuyerClass_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Buyer_Code"].Prompt, "Buyer_Code"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Buyer_Name"].Prompt, "Buyer_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["HeadOffice_Code"].Prompt, "HeadOffice_Code"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["HeadOffice_Name"].Prompt, "HeadOffice_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Staff_Name2"].Prompt, "Staff_Name2"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Staff_Name3"].Prompt, "Staff_Name3"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Car_Name"].Prompt, "Car_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["DriverTel"].Prompt, "DriverTel"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BuyerOrder_ID"].Prompt, "BuyerOrder_ID"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BuyerReceiptBillNo"].Prompt, "BuyerReceiptBillNo"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BillRemark"].Prompt, "BillRemark"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["CreditDays"].Prompt, "CreditDays"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["CreditMoney"].Prompt, "CreditMoney"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["GoodsClass_Name"].Prompt, "GoodsClass_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Catalog33_Name"].Prompt, "Catalog33_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Name"].Prompt, "Goods_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Type"].Prompt, "Goods_Type"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_SecondaryUnit1"].Prompt, "Goods_SecondaryUnit1"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["SecondaryUnit1Num"].Prompt, "SecondaryUnit1Num"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Unit"].Prompt, "Unit"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["UnitNum"].Prompt, "UnitNum"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Price"].Prompt, "Price"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["SaleOfferPrice"].Prompt, "SaleOfferPrice"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["ShareExpense"].Prompt, "ShareExpense"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Money"].Prompt, "Money"));
            // This entry and the next, like 差异金额 and the four outstanding-amount entries below,
            // use the same Chinese text as label and value, because no view field backs them.
            // GetQueryDom computes them from other fields.
            ShowFieldList.Items.Add(new ListItem("净销售金额", "净销售金额"));
            ShowFieldList.Items.Add(new ListItem("价内费用金额", "价内费用金额"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Rebate"].Prompt, "Rebate"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["RebatedMoney"].Prompt, "RebatedMoney"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["NotInclude_TaxPrice"].Prompt, "NotInclude_TaxPrice"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["NotInclude_TaxMoney"].Prompt, "NotInclude_TaxMoney"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BasePrice_Price"].Prompt, "BasePrice_Price"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BasePrice_Money"].Prompt, "BasePrice_Money"));
            ShowFieldList.Items.Add(new ListItem("差异金额", "差异金额"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["TechnicalDescribe"].Prompt, "TechnicalDescribe"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Remark"].Prompt, "Remark"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["AlreadyCanceledUnitNum"].Prompt, "AlreadyCanceledUnitNum"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["AlreadyCanceledMoney"].Prompt, "AlreadyCanceledMoney"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["ReckonAccounts_Time"].Prompt, "ReckonAccounts_Time"));
            // GetQueryDom derives these four from UnitNum, AlreadyCanceledUnitNum, RebatedMoney,
            // AlreadyCanceledMoney and ExpirationDays.
            ShowFieldList.Items.Add(new ListItem("未核销报价数量", "未核销报价数量"));
            ShowFieldList.Items.Add(new ListItem("未核销金额", "未核销金额"));
            ShowFieldList.Items.Add(new ListItem("未到期金额", "未到期金额"));
            ShowFieldList.Items.Add(new ListItem("超期金额", "超期金额"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["ExpirationDate"].Prompt, "ExpirationDate"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["ExpirationDays"].Prompt, "ExpirationDays"));

            ShowTypeList = new CheckBoxList();
            ShowTypeList.RepeatColumns = 6;
            ShowTypeList.RepeatDirection = RepeatDirection.Horizontal;
            // A ListItem built from text alone uses that text as its value too. GetQueryDom finds
            // these two items by text, so any change to the wording here must be matched there, or
            // FindByText returns null.
            ListItem lstd = new ListItem("合并单元格");
            ListItem lstd1 = new ListItem("分页");
            lstd.Selected = false;
            // Paging starts on and merged cells start off.
            lstd1.Selected = true;
            ShowTypeList.Items.Add(lstd);
            ShowTypeList.Items.Add(lstd1);

            groupBox.Add<SimpleLabel>(
                0, 1, rowIndex, rowIndex + 1, new SimpleLabel("显示方式"),
                new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            groupBox.Add<CheckBoxList>(1, 2, rowIndex, rowIndex += 1, ShowTypeList);
            // Both lists are registered with the base page's query controls under these keys.
            mQueryControls.Add("显示格式", ShowTypeList);
            mQueryControls.Add("显示字段", ShowFieldList);
        }

        protected override DQueryDom GetQueryDom()
        {
            // Pushes each tree selector's display value into the container under its prefix. This
            // happens before base.GetQueryDom builds the query from that container.
            QueryUtil.SetContainerParameters(mQueryContainer, "Dept", DeptSelect.DisplayValue);
            QueryUtil.SetContainerParameters(mQueryContainer, "GoodsClass", GoodsClassSelect.DisplayValue);
            QueryUtil.SetContainerParameters(mQueryContainer, "Catalog33", Catalog33Select.DisplayValue);
            QueryUtil.SetContainerParameters(mQueryContainer, "Catalog34", Catalog34Select.DisplayValue);
            QueryUtil.SetContainerParameters(mQueryContainer, "BuyerClass", BuyerClassSelect.DisplayValue);
            QueryUtil.SetContainerParameters(mQueryContainer, "Zone", ZoneSelect.DisplayValue);
            // Kept for the DataFilter in CreateQueryResult, which runs after the query. The value
            // is null when the container has no such control.
            _minEntryTime = mQueryContainer.GetControl("MinEntryTime") != null ? (DateInput)mQueryContainer.GetControl("MinEntryTime") : null;
            _maxEntryTime = mQueryContainer.GetControl("MaxEntryTime") != null ? (DateInput)mQueryContainer.GetControl("MaxEntryTime") : null;
            // The inputs are cast straight to DateTime?, so an empty input gives null and a value
            // that is not a DateTime would throw an InvalidCastException.
            queryRange.QueryBeginDate = (DateTime?)mQueryContainer.GetInput("MinEntryTime");
            queryRange.QueryEndDate = (DateTime?)mQueryContainer.GetInput("MaxEntryTime");
            DQueryDom dom = base.GetQueryDom();
            // Restricts rows by organization through the six *_Organization_ID fields, and then by
            // bill date on EntryTime, before the column list is replaced.
            dom = AuthorizeUtil.AddOrganizationAuthorising(dom, "Dept_Organization_ID", "Staff_Organization_ID", "AccountingUnit_Organization_ID", "Buyer_Organization_ID", "Store_Organization_ID", "SystemSign_Organization_ID");
            dom = FendaVan.Web.Pages.Utils.SaleAuthorizeUtil.AddBillDateAuthorising(dom, "EntryTime");
            // Drops whatever columns the base query selected. The loop below adds only the ticked
            // fields, in ShowFieldList order.
            dom.Columns.Clear();
            // Position of the next result column. Summed columns record it in SumColumnsIndex, and
            // it advances after each ticked item.
            int colName = 0;
            // Per-row outstanding amount, with nulls counted as 0. RebatedMoney 1000 with
            // AlreadyCanceledMoney 300 gives 700; with AlreadyCanceledMoney null it gives 1000.
            IDQExpression diff_NotDelay = DQExpression.Subtract(DQExpression.IfNull(DQExpression.Field("RebatedMoney"), DQExpression.Value(0)), DQExpression.IfNull(DQExpression.Field("AlreadyCanceledMoney"), DQExpression.Value(0)));
            // The same outstanding amount, but only when ExpirationDays is above 0; otherwise 0.
            // With ExpirationDays 5, the 700 above counts as overdue; with 0 or -3 it gives 0.
            IDQExpression diff_Delay = DQExpression.LogicCase(DQExpression.GreaterThan(DQExpression.Field("ExpirationDays"), DQExpression.Value(0)), diff_NotDelay, DQExpression.Value(0));
            foreach (ListItem item in ShowFieldList.Items)
            {
                if (item.Selected)
                {
                    switch (item.Value)
                    {
                        // Additive quantities and amounts are summed, and their positions are
                        // recorded in SumColumnsIndex.
                        case "SecondaryUnit1Num":
                        case "UnitNum":
                        case "Money":
                        case "RebatedMoney":
                        case "NotInclude_TaxMoney":
                        case "BasePrice_Money":
                        case "AlreadyCanceledUnitNum":
                        case "AlreadyCanceledMoney":
                            dom.Columns.Add(DQSelectColumn.Sum(item.Value, null));
                            SumColumnsIndex.Add(colName);
                            break;
                        // Prices are not summed. AddAvgPriceColumn weights them by quantity
                        // instead, and they are not recorded in SumColumnsIndex.
                        case "Price":
                            AddAvgPriceColumn(dom, "Money", "UnitNum", "价格");
                            break;
                        case "BasePrice_Price":
                            AddAvgPriceColumn(dom, "BasePrice_Money", "UnitNum", "销售底价");
                            break;
                        case "NotInclude_TaxPrice":
                            AddAvgPriceColumn(dom, "NotInclude_TaxMoney", "UnitNum", "不含税单价");
                            break;
                        // Net price per unit is SUM(SaleOfferPrice × UnitNum) / SUM(UnitNum), with
                        // a null in either factor counting as 0 in the dividend.
                        case "SaleOfferPrice":
                            AddAvgPriceColumn(dom, DQExpression.Multiply(DQExpression.IfNull(DQExpression.Field("SaleOfferPrice"), DQExpression.Value(0)), DQExpression.IfNull(DQExpression.Field("UnitNum"), DQExpression.Value(0))), "UnitNum", "销售净价");
                            break;
                        case "ShareExpense":
                            AddAvgPriceColumn(dom, DQExpression.Multiply(DQExpression.IfNull(DQExpression.Field("ShareExpense"), DQExpression.Value(0)), DQExpression.IfNull(DQExpression.Field("UnitNum"), DQExpression.Value(0))), "UnitNum", "价内费用");
                            break;
                        // Total of the per-row SaleOfferPrice × UnitNum. The SaleOfferPrice column
                        // above is this total divided by the total UnitNum.
                        case "净销售金额":
                            dom.Columns.Add(DQSelectColumn.Create(DQExpression.Sum(DQExpression.Multiply(DQExpression.IfNull(DQExpression.Field("SaleOfferPrice"), DQExpression.Value(0)), DQExpression.IfNull(DQExpression.Field("UnitNum"), DQExpression.Value(0)))), "净销售金额"));
                            SumColumnsIndex.Add(colName);
                            break;
                        case "价内费用金额":
                            dom.Columns.Add(DQSelectColumn.Create(DQExpression.Sum(DQExpression.Multiply(DQExpression.IfNull(DQExpression.Field("ShareExpense"), DQExpression.Value(0)), DQExpression.IfNull(DQExpression.Field("UnitNum"), DQExpression.Value(0)))), "价内费用金额"));
                            SumColumnsIndex.Add(colName);
                            break;
                        // Money minus BasePrice_Money, with nulls as 0, summed. A row with Money
                        // 500 against a base of 450 adds 50.
                        case "差异金额":
                            dom.Columns.Add(DQSelectColumn.Create(DQExpression.Sum(DQExpression.Subtract(DQExpression.IfNull(DQExpression.Field("Money"), DQExpression.Value(0)), DQExpression.IfNull(DQExpression.Field("BasePrice_Money"), DQExpression.Value(0)))), "差异金额"));
                            SumColumnsIndex.Add(colName);
                            break;
                        // Quantity still to be written off. UnitNum 10 with AlreadyCanceledUnitNum
                        // 4 adds 6.
                        case "未核销报价数量":
                            dom.Columns.Add(DQSelectColumn.Create(DQExpression.Sum(DQExpression.Subtract(DQExpression.IfNull(DQExpression.Field("UnitNum"), DQExpression.Value(0)), DQExpression.IfNull(DQExpression.Field("AlreadyCanceledUnitNum"), DQExpression.Value(0)))), "未核销报价数量"));
                            SumColumnsIndex.Add(colName);
                            break;
                        case "未核销金额":
                            dom.Columns.Add(DQSelectColumn.Create(DQExpression.Sum(diff_NotDelay), "未核销金额"));
                            SumColumnsIndex.Add(colName);
                            break;
                        case "超期金额":
                            dom.Columns.Add(DQSelectColumn.Create(DQExpression.Sum(diff_Delay), "超期金额"));
                            SumColumnsIndex.Add(colName);
                            break;
                        // Outstanding minus overdue, so 超期 plus 未到期 equals 未核销 for every row. The
                        // 700 row with ExpirationDays 5 adds 0 here and 700 to 超期; with
                        // ExpirationDays 0 it adds 700 here.
                        case "未到期金额":
                            dom.Columns.Add(DQSelectColumn.Create(DQExpression.Sum(DQExpression.Subtract(diff_NotDelay, diff_Delay)), "未到期金额"));
                            SumColumnsIndex.Add(colName);
                            break;
                        // Rebate is averaged over the grouped rows without weighting, and it is
                        // not marked as a sum column.
                        case "Rebate":
                            dom.Columns.Add(DQSelectColumn.Avg(item.Value, null));
                            break;
                        // Tree columns go through QueryUtil.AddTreeColumn with a depth from
                        // GetDepth, which is given the tree-depth setting and the selector's
                        // current display value. colName is passed by ref, so the helper can
                        // change it before the += 1 below.
                        case "Dept_Name":
                            QueryUtil.AddTreeColumn(dom, "Dept", GetDepth(Dept_TreeDepth, DeptSelect.DisplayValue), ref colName);
                            break;
                        case "BuyerClass_Name":
                            QueryUtil.AddTreeColumn(dom, "BuyerClass", GetDepth(BuyerClass_TreeDepth, BuyerClassSelect.DisplayValue), ref colName);
                            break;
                        case "GoodsClass_Name":
                            QueryUtil.AddTreeColumn(dom, "GoodsClass", GetDepth(GoodsClass_TreeDepth, GoodsClassSelect.DisplayValue), ref colName);
                            break;
                        case "Zone_Name":
                            QueryUtil.AddTreeColumn(dom, "Zone", GetDepth(Zone_TreeDepth, ZoneSelect.DisplayValue), ref colName);
                            break;
                        case "Catalog33_Name":
                            QueryUtil.AddTreeColumn(dom, "Catalog33", GetDepth(Catalog33_TreeDepth, Catalog33Select.DisplayValue), ref colName);
                            break;
                        case "Catalog34_Name":
                            QueryUtil.AddTreeColumn(dom, "Catalog34", GetDepth(Catalog34_TreeDepth, Catalog34Select.DisplayValue), ref colName);
                            break;

                        // Any other ticked field is selected as-is and added to GROUP BY. Together
                        // the plain fields set the row granularity, and the aggregates above are
                        // computed per group. For example, ticking only Buyer_Name and Money gives
                        // one row per buyer name with its summed Money.
                        default:
                            dom.Columns.Add(DQSelectColumn.Field(item.Value));
                            dom.GroupBy.Expressions.Add(DQExpression.Field(item.Value));
                            break;
                    }
                    // Advances once per ticked item, including price and Rebate columns, so the
                    // recorded indexes match the result column positions.
                    colName += 1;
                }
            }
            // Columns are rebuilt on every query because the shape of the result changes with the
            // ticked fields.
            mResultGrid.Columns.Clear();
            CreateGridColumns(mResultGrid);
            // FindByText depends on the item texts set in AddQueryControls.
            mResultGrid.EnableRowsGroup = ShowTypeList.Items.FindByText("合并单元格").Selected;
            mResultGrid.AllowPaging = ShowTypeList.Items.FindByText("分页").Selected;
            return dom;
        }

        protected override void CreateQueryResult(VLayoutPanel vPanel)
        {
            // Declared outside the filter lambda and captured by it. Each matching row overwrites
            // both before they are used.
            string minDate = null;
            string maxDate = null;
            base.CreateQueryResult(vPanel);
            // The filter walks the result table and rewrites only WeekOfEntryTime cells, clipping
            // each week to the chosen EntryTime range.
            mResultGrid.DataFilter = (tbl =>
            {
                for (int i = 0; i < tbl.Rows.Count; i++)
                {
                    for (int j = 0; j < tbl.Columns.Count; j++)
                    {
                        DFDataRow row = tbl.Rows[i];
                        // The inner loop only serves to find the WeekOfEntryTime column. Null
                        // cells are left unchanged.
                        if ("WeekOfEntryTime" == tbl.Columns[j].Name && row["WeekOfEntryTime"] != null)
                        {
                            // The cell holds two dates separated by the full-width '～', each
                            // written as year-month-day with '-'. Any other shape would make the
                            // indexing or int.Parse throw.
                            string[] time = ((string)row["WeekOfEntryTime"]).Split('～');
                            string[] str = time[0].Split('-');
                            DateTime beginDate = new DateTime(int.Parse(str[0]), int.Parse(str[1]), int.Parse(str[2]));
                            str = time[1].Split('-');
                            DateTime endDate = new DateTime(int.Parse(str[0]), int.Parse(str[1]), int.Parse(str[2]));
                            // If the week begins before the minimum EntryTime, the label starts at
                            // that minimum instead. A week from Monday to Sunday with a minimum on
                            // Wednesday begins at Wednesday's date.
                            if (_minEntryTime.Value != null && beginDate.CompareTo(_minEntryTime.Date) < 0)
                            {
                                // A clipped date is written as zero-padded yyyy-MM-dd, while an
                                // unclipped end keeps the cell's own text.
                                minDate = _minEntryTime.Date.ToString("yyyy-MM-dd");
                            }
                            else
                            {
                                minDate = time[0];
                            }

                            // The end works the same way: a maximum on Thursday ends that week at
                            // Thursday's date.
                            if (_maxEntryTime.Value != null && endDate.CompareTo(_maxEntryTime.Date) > 0)
                            {
                                maxDate = _maxEntryTime.Date.ToString("yyyy-MM-dd");
                            }
                            else
                            {
                                maxDate = time[1];
                            }
                            row["WeekOfEntryTime"] = minDate + "～" + maxDate;
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Field-name form of the overload below. Both divide the summed dividend by the summed
        /// divisor.
        /// </summary>
        void AddAvgPriceColumn(DQueryDom dom, string dividend, string divisor, string colTitle)
        {
            AddAvgPriceColumn(dom, DQExpression.Field(dividend), divisor, colTitle);
        }

        /// <summary>
        /// The same with a per-row dividend, such as a unit price times UnitNum for a
        /// quantity-weighted price.
        /// </summary>
        void AddAvgPriceColumn(DQueryDom dom, IDQExpression dividend, string divisor, string colTitle)
        {
            // Computes SUM(dividend) / NULLIF(SUM(divisor), 0). Rows with Money 100 for 10 units
            // and Money 60 for 2 units give 160 / 12 ≈ 13.33, not the plain average of the unit
            // prices 10 and 30. A total quantity of 0 makes the divisor null, so the price comes
            // out null instead of dividing by zero.
            dom.Columns.Add(DQSelectColumn.Create(DQExpression.Divide(DQExpression.Sum(dividend), DQExpression.NullIfZero(DQExpression.Sum(DQExpression.Field(divisor)))), colTitle));
        }

        protected override void AddQueryDateRange(VLayoutPanel vbox)
        {
            // Stored so that GetQueryDom can set its begin and end dates from the EntryTime
            // inputs.
            queryRange = vbox.Add<QueryDateRange>(new QueryDateRange());
        }
    }
}
