/*
 * Builds a filterable, grouped report page over TransferFeeCheck_View that totals freight money,
 * tonnage and tax per chosen grouping. AddQueryControls creates the filter and option controls and
 * stores several of them in fields, so it must run before GetQueryDom and BeforeStartQuery, which
 * read those fields. GetQueryDom replaces the base query's columns with the fields ticked in
 * ShowFieldList, groups by every plain field, turns label and buyer picks into OR-ed LIKE filters,
 * and applies organization authorization. BeforeStartQuery then sets grid merging and paging from
 * ShowTypeList.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using FendaVan.Web.Pages.WebControls;
using FendaVan.Web.Pages.Utils;
using FendaVan.WebControls2;
using FendaVan.WebControls2.QBELinks;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using System.Data.SqlClient;
using FendaVan.WPFFrameworks.NameValueTemplate;
using Forks.EnterpriseServices.DataForm;
using FendaVan.Sale.BO.Views;
using FendaVan.Sale.BO;
using FendaVan.Sale;
using FendaVan.WPFFrameworks;
using Forks.EnterpriseServices.BusinessInterfaces;
using Forks.Utils.Configuration;

namespace FendaVan.Web.Pages.Reports.TransferFeeCheckReport_
{
    /// <summary>
    /// 运费统计表 的摘要说明
    /// </summary>
	class TransferFeeCheckReport : DFGridReportPage
    {
        /// <summary>
        /// Field metadata for the view; its prompts label the filters and the selectable display
        /// fields.
        /// </summary>
        private readonly DFInfo mDFInfo = DFInfo.Get(typeof(TransferFeeCheck_View));
        private CheckBoxList ShowTypeList;
        private CheckBoxList ShowFieldList;
        private DFChoiceBox chbLabels;
        private ChoiceBox chbBuyer;
        private DFChoiceBox DeptSelect;

        protected override string Caption
        {
            get { return "运费统计表"; }
        }

        protected override string RoleName
        {
            // The permission role is the prefix joined to the caption, so changing Caption also
            // changes the required role.
            get
            {
                return "储运报表." + Caption;
            }
        }

        protected override void AddQueryControls(VLayoutPanel vPanel)
        {
            CustomLayoutPanel clpQuery = new CustomLayoutPanel("infor") { EnableCustom = true };
            int labelWidth = 4;

            clpQuery.Add("Date",
                new DFLabel(mDFInfo.Fields["Date"], labelWidth),
                QueryCreator.DateRange(mDFInfo.Fields["Date"], mQueryContainer, "MinDate", "MaxDate"),
                false
                );

            // Multi-select of accounting units; each selected value string is parsed to a long
            // before it is bound to AccountingUnit_ID.
            clpQuery.Add("AccountingUnit_ID", new DFLabel(mDFInfo.Fields["AccountingUnit_ID"], labelWidth),
                mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink((ChoiceBox)QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["AccountingUnit_ID"], "授权会计单位"), s => long.Parse(s)), "AccountingUnit_ID"),
                false);

            // This buyer box is never added to mQueryContainer, so its selection is applied by
            // hand in GetQueryDom rather than by the container.
            var chbBuyer = new ChoiceBox("授权购货客户") { EnableInputArgument = true, EnableMultiSelection = true, EnableMultiSelectionViewer = true, EnableTopItem = true, Width = Unit.Pixel(130) };
            this.chbBuyer = chbBuyer;

            clpQuery.Add("Buyer_Name",
              new DFLabel(mDFInfo.Fields["Buyer_Name"], labelWidth),
             chbBuyer,
              false);

            // Kept in a field because GetQueryDom reads its DisplayValue to build the department
            // query parameter.
            DeptSelect = (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink((ChoiceBox)QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Dept_ID"], "授权部门"), s => long.Parse(s)),
               "Dept_ID");

            clpQuery.Add("Dept_Name",
                            new DFLabel(mDFInfo.Fields["Dept_Name"], labelWidth),
                           DeptSelect,
                            false);

            clpQuery.Add("CarMaster",
              new DFLabel(mDFInfo.Fields["CarMaster"], labelWidth),
              mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["CarMaster"]), "CarMaster"), false);

            clpQuery.Add("Car_Name",
             new DFLabel(mDFInfo.Fields["Car_Name"], labelWidth),
             mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["Car_Name"]), "Car_Name"), false);

            var chbBillState = mQueryContainer.Add(QueryCreator.特殊单据状态可多选(mDFInfo.Fields["BillState"], "销售订单", true, true), "BillState");
            // Gives the bill state box its starting selection via SaleUtil.SetBillState.
            chbBillState.Value = SaleUtil.SetBillState(chbBillState);

            clpQuery.Add("BillState",
           new DFLabel(mDFInfo.Fields["BillState"], labelWidth),
          chbBillState,
           false);
            // Like the buyer box, the labels box stays outside mQueryContainer; GetQueryDom turns
            // its value into LIKE conditions.
            chbLabels = QueryCreator.DFChoiceBox(
                mDFInfo.Fields["Labels"],
                "Report_运费结算标签");
            chbLabels.EnableMultiSelectionViewer = true;
            chbLabels.EnableMultiSelection = true;
            clpQuery.Add("Labels",
               new DFLabel(mDFInfo.Fields["Labels"], labelWidth),
              chbLabels,
               false);

            ShowFieldList = new CheckBoxList { RepeatColumns = 6, RepeatDirection = RepeatDirection.Horizontal };
            // Values are view field names, shown with their prompts; a ticked one becomes a GROUP
            // BY column in GetQueryDom.
            string[] itemValues = { "AccountingUnit_Name", 
                                  "Dept_Name", 
                                  "CarMaster", 
                                  "BillDate", 
                                  "Buyer_Name", 
                                  "Car_Number", 
                                  "DriverTel"};
            foreach (string itemVar in itemValues)
            {
                ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields[itemVar].Prompt, itemVar));
            }

            // Computed columns use their caption text as the value; GetQueryDom matches these
            // exact strings in its switch.
            string[] itemValues1 = { "单位(吨)", "运费(元/吨)", "应付金额", "已付金额", "税金", "实际运费金额" };
            foreach (string itemVar in itemValues1)
            {
                ShowFieldList.Items.Add(new ListItem(itemVar, itemVar));
            }
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Remark"].Prompt, "Remark"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Labels"].Prompt, "Labels"));
            // The key "ShowFiledList" must match the AutoLayoutFieldConfig key below, or the list
            // is not placed.
            clpQuery.Add("ShowFiledList", new SimpleLabel("显示字段", labelWidth),
                         ShowFieldList);

            ShowTypeList = new CheckBoxList()
                            { RepeatColumns = 6, RepeatDirection = RepeatDirection.Horizontal };
            ShowTypeList.Items.Add(new ListItem("合并单元格") { Selected = false });
            ShowTypeList.Items.Add(new ListItem("分页") { Selected = true });
            clpQuery.Add("ShowTypeList", new SimpleLabel("显示格式", labelWidth),
                         ShowTypeList);
            // Registers the option lists under these names alongside the other query controls.
            mQueryControls.Add("显示格式", ShowTypeList);
            mQueryControls.Add("显示字段", ShowFieldList);

            // Two-column layout; the display-field and display-format lists span both columns.
            AutoLayoutConfig vaFilter = new AutoLayoutConfig() { Cols = 2 };

            vaFilter.Items.Add(new AutoLayoutFieldConfig("Date"));
            vaFilter.Items.Add(new AutoLayoutFieldConfig("AccountingUnit_ID"));
            vaFilter.Items.Add(new AutoLayoutFieldConfig("Dept_Name"));
            vaFilter.Items.Add(new AutoLayoutFieldConfig("Buyer_Name"));
            vaFilter.Items.Add(new AutoLayoutFieldConfig("CarMaster"));
            vaFilter.Items.Add(new AutoLayoutFieldConfig("Car_Name"));
            vaFilter.Items.Add(new AutoLayoutFieldConfig("BillState"));
            vaFilter.Items.Add(new AutoLayoutFieldConfig("Labels"));
            vaFilter.Items.Add(new AutoLayoutFieldConfig("ShowFiledList") { ColSpan = 2 });
            vaFilter.Items.Add(new AutoLayoutFieldConfig("ShowTypeList") { ColSpan = 2 });
            clpQuery.Config = vaFilter;
            vPanel.Add(clpQuery.CreateLayout());

        }

        protected override DQueryDom GetQueryDom()
        {
            // The department parameter is set ahead of the base call that builds the query.
            mQueryContainer.Parameters["GetDeptField"] = DeptBill.GetDeptQueryField(DeptSelect.DisplayValue);
            var dom = base.GetQueryDom();
            // Drops the base columns so the result holds only the ticked display fields, in list
            // order.
            dom.Columns.Clear();
            // The configured rate is divided by 100; when that yields 0.06, a group whose
            // TransferFeeMoney totals 1000 shows 60 as tax and 940 as the actual fee.
            var tax = new SaleOnlineConfig().TransferFeeTax.Value / 100;
            foreach (var item in ShowFieldList.Items)
            {
                if (((ListItem)item).Selected)
                {
                    ListItem itemVar = ((ListItem)item);
                    switch (itemVar.Value)
                    {
                        case "税金":
                            dom.Columns.Add(DQSelectColumn.Create(
                                DQExpression.Sum(DQExpression.Multiply(DQExpression.Field("TransferFeeMoney")
                            , DQExpression.Value(tax))), "税金"));
                            ColumnNames.Add("税金");
                            SumColumnNames.Add("税金");
                            break;
                        case "实际运费金额":
                            dom.Columns.Add(DQSelectColumn.Create(
                                DQExpression.Sum(DQExpression.Multiply(DQExpression.Field("TransferFeeMoney")
                            , DQExpression.Value(1 - tax))), "实际运费金额"));
                            ColumnNames.Add("实际运费金额");
                            SumColumnNames.Add("实际运费金额");
                            break;
                        // Summed UnitNum divided by 1000, so a total of 25000 shows as 25. Not
                        // added to SumColumnNames, unlike the money columns.
                        case "单位(吨)":
                            dom.Columns.Add(DQSelectColumn.Create(DQExpression.Divide(DQExpression.Sum(DQExpression.Field("UnitNum")), DQExpression.Value(1000)), "单位(吨)"));
                            ColumnNames.Add("单位(吨)");
                            break;
                        // Fee total divided by summed MainUnitNum, times 1000: 500 over 20000
                        // gives 25. NullIfZero turns a zero total into null instead of a division
                        // by zero.
                        case "运费(元/吨)":
                            dom.Columns.Add(DQSelectColumn.Create(DQExpression.Multiply(DQExpression.Divide(DQExpression.Sum(DQExpression.Field("TransferFeeMoney")), DQExpression.NullIfZero(DQExpression.Sum(DQExpression.Field("MainUnitNum")))), DQExpression.Value(1000)), "运费(元/吨)"));
                            ColumnNames.Add("运费(元/吨)");
                            break;
                        case "应付金额":
                            // The key recorded in ColumnNames is "SUM(CheckOutMoney)", not the
                            // caption.
                            dom.Columns.Add(DQSelectColumn.Sum("CheckOutMoney", "应付金额"));
                            ColumnNames.Add("SUM(CheckOutMoney)");
                            SumColumnNames.Add("SUM(CheckOutMoney)");
                            break;
                        case "已付金额":
                            dom.Columns.Add(DQSelectColumn.Sum("AlreadyPayMoney", "已付金额"));
                            ColumnNames.Add("SUM(AlreadyPayMoney)");
                            SumColumnNames.Add("SUM(AlreadyPayMoney)");
                            break;
                        // Any other ticked item is a raw field, so it is both selected and
                        // grouped; ticking more fields gives finer groups.
                        default:
                            dom.Columns.Add(DQSelectColumn.Field(itemVar.Value));
                            dom.GroupBy.Expressions.Add(DQExpression.Field(itemVar.Value));
                            ColumnNames.Add(itemVar.Value);
                            break;
                    }
                }
            }

            // Each non-empty '|'-separated label yields a LIKE on Labels; the conditions are
            // OR-ed, so a row matching any label passes.
            List<IDQExpression> orGroup = new List<IDQExpression>();
            if (!string.IsNullOrEmpty(chbLabels.Value))
            {
                foreach (var itemVar in chbLabels.Value.Split('|'))
                {
                    if (!string.IsNullOrEmpty(itemVar))
                    {
                        orGroup.Add(DQCondition.Like(DQExpression.Field("Labels"), itemVar, false));

                    }
                }
            }
            ((DQGroupCondition)dom.Where).Conditions.Add(DQCondition.Or(orGroup.ToArray()));

            orGroup = new List<IDQExpression>();
            // The buyer box holds '|'-separated buyer IDs; each is looked up to its Name, and rows
            // are filtered by LIKE on Buyer_Name, not by ID.
            if (!string.IsNullOrEmpty(chbBuyer.Value))
            {
                // One transaction context serves every lookup and is committed once, after the
                // loop.
                using (var c = new TransactionContext())
                {
                    foreach (var itemVar in chbBuyer.Value.Split('|'))
                    {
                        if (!string.IsNullOrEmpty(itemVar))
                        {
                            var dqb = new DQueryDom(new JoinAlias(typeof(Buyer)));
                            dqb.Columns.Add(DQSelectColumn.Field("Name"));
                            ((DQGroupCondition)dqb.Where).Conditions.Add(DQCondition.EQ("ID", itemVar));

                            var buyerName = c.Session.ExecuteScalar(dqb);
                            // IDs with no matching Buyer record add no condition.
                            if (buyerName != null)
                            {
                                orGroup.Add(DQCondition.Like(DQExpression.Field("Buyer_Name"), buyerName.ToString(), false));

                            }
                        }

                    }

                    c.Commit();
                }
            }
            ((DQGroupCondition)dom.Where).Conditions.Add(DQCondition.Or(orGroup.ToArray()));

            // Limits rows to the organizations the user is authorized for, keyed on
            // AccountingUnit_Organization_ID.
            AuthorizeUtil.AddOrganizationAuthorising(dom, "AccountingUnit_Organization_ID");

            return dom;

        }

        protected override void BeforeStartQuery()
        {
            base.BeforeStartQuery();
            // FindByText needs the same item texts that AddQueryControls added; renaming an item
            // there makes this lookup return null.
            mDFGrid.AllowRowGroup = ShowTypeList.Items.FindByText("合并单元格").Selected;
            mDFGrid.AllowPaging = ShowTypeList.Items.FindByText("分页").Selected;
            // Sorting is always enabled, whatever is ticked.
            mDFGrid.AllowSorting = true;

        }


    }
}
