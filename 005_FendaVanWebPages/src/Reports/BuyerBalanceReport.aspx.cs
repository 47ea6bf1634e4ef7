/*
 * Builds the query form and result query for a receivables balance report over a balance view.
 * AddQueryControls lays out the filter boxes and two checkbox lists: one picks the output fields,
 * the other the grid format. It keeps the department, zone and buyer class selectors in fields
 * because GetQueryDom reads them later. GetQueryDom pushes those selections into the query
 * container and takes the base query. It then adds organization authorization and replaces the
 * select columns with the checked fields, grouping plain fields and summing money fields. Finally
 * it rebuilds the grid and applies the format options, so it depends on AddQueryControls having
 * run first.
 */
using System;
using System.Linq;
using System.Data;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.WebControls2;
using FendaVan.Sale.BL;
using FendaVan.Sale.BO;
using FendaVan.Sale.BO.Views;
using System.Web.UI.WebControls;
using FendaVan.Web.Pages.Utils;

namespace FendaVan.Web.Pages.Reports
{
    public class BuyerBalanceReport : ReportPageAuthorized<HeadOffice_Balance_View>
    {
        /// <summary>
        /// Set in AddQueryControls. GetQueryDom reads their DisplayValue twice: once for container
        /// parameters and once for tree depth.
        /// </summary>
        DFChoiceBox DeptSelect;
        DFChoiceBox BuyerClassSelect;
        DFChoiceBox ZoneSelect;
        /// <summary>
        /// The order of items in this list decides the order of result columns and the indexes
        /// written to SumColumnsIndex.
        /// </summary>
        CheckBoxList ShowFieldList;
        CheckBoxList ShowTypeList;

        protected override string Caption
        {
            get { return "应收款往来余额表"; }
        }

        protected override string RoleName
        {
            get
            {
                // The required role is derived from the caption, so changing the caption text also
                // changes which role grants access.
                return "财务报表." + Caption;
            }
        }

        protected override void InitForm(System.Web.UI.HtmlControls.HtmlForm form)
        {
            this.EnableExcelExport = true;
            base.InitForm(form);
        }

        protected override void CreateGridColumns(DFBrowseGrid grid)
        {
            // This is the only grid column added. GetQueryDom clears the grid columns and calls
            // this again after it rebuilds the query columns.
            grid.Columns.Add(new DFBrowseGridAutoColumn());
        }

        protected override void AddQueryControls(VLayoutPanel vPanel)
        {

            // The layout is 2 columns by 11 rows, one row for each of the nine filters and the two
            // checkbox lists. Each label takes (0,1,i,i+1) and its control takes (1,2,i,i++), so
            // the row counter moves on only after the control. With i=0 the control gets (1,2,0,0)
            // and i becomes 1.
            TableLayoutPanel tlp = new TableLayoutPanel(2, 11);
            int i = 0;
            vPanel.Add(tlp);
            var LabelPrompt = 6;
            tlp.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["AccountingUnit_ID"], LabelPrompt));
            tlp.Add(1, 2, i, i++, mQueryContainer.Add(QueryCreator.DFChoiceBox(mDFInfo.Fields["AccountingUnit_ID"], "授权会计单位全部"), "AccountingUnit_ID"));

            tlp.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["Dept_ID"], LabelPrompt));
            // The multi-select link turns each selected value into an id with long.Parse, so a
            // non-numeric value would throw a FormatException.
            DeptSelect = tlp.Add(1, 2, i, i++, (DFChoiceBox)mQueryContainer.AddLink(new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Dept_ID"], "授权部门"), s => long.Parse(s)), "Dept_ID"));

            tlp.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["Zone_ID"], LabelPrompt));
            ZoneSelect = tlp.Add(1, 2, i, i++, (DFChoiceBox)mQueryContainer.AddLink(new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Zone_ID"], "地区全部"), s => long.Parse(s)), "Zone_ID"));

            tlp.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["Staff_ID"], LabelPrompt));
            tlp.Add(1, 2, i, i++, mQueryContainer.AddLink(new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Staff_ID"], "授权员工"), s => long.Parse(s)), "Staff_ID"));

            tlp.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["BuyerClass_ID"], LabelPrompt));
            BuyerClassSelect = tlp.Add(1, 2, i, i++, (DFChoiceBox)mQueryContainer.AddLink(new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["BuyerClass_ID"], "客户分类全部"), s => long.Parse(s)), "BuyerClass_ID"));

            tlp.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["HeadOffice_ID"], LabelPrompt));
            tlp.Add(1, 2, i, i++, mQueryContainer.AddLink(new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["HeadOffice_ID"], "授权往来客户全部"), s => long.Parse(s)), "HeadOffice_ID"));

            tlp.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["HeadOffice_Code"], LabelPrompt));
            tlp.Add(1, 2, i, i++, mQueryContainer.Add(new DFTextBox(mDFInfo.Fields["HeadOffice_Code"]), "HeadOffice_Code"));

            tlp.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["HeadOffice_Name"], LabelPrompt));
            tlp.Add(1, 2, i, i++, mQueryContainer.Add(new DFTextBox(mDFInfo.Fields["HeadOffice_Name"]), "HeadOffice_Name"));

            tlp.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["CreditPolicyNew_ID"], LabelPrompt));
            tlp.Add(1, 2, i, i++, mQueryContainer.AddLink(new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["CreditPolicyNew_ID"], "信用政策"), s => long.Parse(s)), "CreditPolicyNew_ID"));

            tlp.Add(0, 1, i, i + 1, new SimpleLabel("显示字段", LabelPrompt), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            ShowFieldList = new CheckBoxList();
            ShowFieldList.RepeatColumns = 4;
            ShowFieldList.RepeatDirection = RepeatDirection.Horizontal;
            tlp.Add(1, 2, i, i++, ShowFieldList);
            // Item values are view field names. The default branch of GetQueryDom uses them
            // directly as select and group-by fields.
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["AccountingUnit_Name"].Prompt, "AccountingUnit_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Dept_Name"].Prompt, "Dept_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Zone_Name"].Prompt, "Zone_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Staff_Name"].Prompt, "Staff_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BuyerClass_Name"].Prompt, "BuyerClass_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["HeadOffice_Code"].Prompt, "HeadOffice_Code"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["HeadOffice_Name"].Prompt, "HeadOffice_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["CreditPolicyNew_Name"].Prompt, "CreditPolicyNew_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Balance"].Prompt, "Balance"));
            // These four items are not view fields. Their value is matched by text in the switch
            // in GetQueryDom, so text and value must stay identical.
            ShowFieldList.Items.Add(new ListItem("未核销帐单金额", "未核销帐单金额"));
            ShowFieldList.Items.Add(new ListItem("未核销收款单金额", "未核销收款单金额"));
            ShowFieldList.Items.Add(new ListItem("未核销退款单金额", "未核销退款单金额"));
            ShowFieldList.Items.Add(new ListItem("未核销其他冲帐单金额", "未核销其他冲帐单金额"));

            tlp.Add(0, 1, i, i + 1, new SimpleLabel("显示格式", LabelPrompt), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            ShowTypeList = new CheckBoxList();
            ShowTypeList.RepeatColumns = 4;
            ShowTypeList.RepeatDirection = RepeatDirection.Horizontal;
            tlp.Add(1, 2, i, i++, ShowTypeList);

            mQueryControls.Add("显示格式", ShowTypeList);
            mQueryControls.Add("显示字段", ShowFieldList);

            //默认添加显示合并单元格、分页的格式
            ListItem cumInfo = new ListItem("合并单元格");
            cumInfo.Selected = false;
            ListItem pageInfo = new ListItem("分页");
            pageInfo.Selected = true;
            // GetQueryDom looks these items up with FindByText, so their texts must not change
            // here without changing them there.
            ShowTypeList.Items.Add(cumInfo);
            ShowTypeList.Items.Add(pageInfo);
        }

        protected override DQueryDom GetQueryDom()
        {
            // These calls run before base.GetQueryDom. The same DisplayValue is reused below to
            // choose the tree depth for each name column.
            FendaVan.Sale.BL.Util.SetContainerParameters(mQueryContainer, "Dept", DeptSelect.DisplayValue);
            FendaVan.Sale.BL.Util.SetContainerParameters(mQueryContainer, "BuyerClass", BuyerClassSelect.DisplayValue);
            FendaVan.Sale.BL.Util.SetContainerParameters(mQueryContainer, "Zone", ZoneSelect.DisplayValue);
            DQueryDom Dom = base.GetQueryDom();

            Dom = AuthorizeUtil.AddOrganizationAuthorising(Dom, new[] { "Dept_Organization_ID", "Staff_Organization_ID", "HeadOffice_Organization_ID" });
            // Whatever columns the base query and authorization produced are dropped, so only the
            // checked fields are selected. If nothing is checked, the query has no columns.
            Dom.Columns.Clear();
            // index tracks the output column position of each checked item. The tree branches pass
            // it by ref so AddTreeColumn can move it.
            int index = 0;
            foreach (ListItem item in ShowFieldList.Items)
            {
                if (item.Selected)
                {
                    switch (item.Value)
                    {
                        case "未核销帐单金额":
                            addReadyToCancelMoneyCol(Dom, index, DmoTypeIDAttribute.GetID(typeof(AccountBill)), "未核销帐单金额");
                            break;
                        case "未核销收款单金额":
                            addReadyToCancelMoneyCol(Dom, index, DmoTypeIDAttribute.GetID(typeof(Gathering)), "未核销收款单金额");
                            break;
                        case "未核销退款单金额":
                            addReadyToCancelMoneyCol(Dom, index, DmoTypeIDAttribute.GetID(typeof(RefundMent)), "未核销退款单金额");
                            break;
                        case "未核销其他冲帐单金额":
                            addReadyToCancelMoneyCol(Dom, index, DmoTypeIDAttribute.GetID(typeof(OtherStrikeABalance)), "未核销其他冲帐单金额");
                            break;
                        case "Balance":
                            // Balance is summed rather than grouped, and its position is recorded
                            // so it counts as a sum column. If it is the first checked item, 0 is
                            // added.
                            Dom.Columns.Add(DQSelectColumn.Sum("Balance"));
                            SumColumnsIndex.Add(index);
                            break;
                        case "Dept_Name":
                            // The depth comes from GetDepth, combining the configured department
                            // tree depth with the current department selection.
                            FendaVan.Sale.BL.Util.AddTreeColumn(Dom, "Dept", GetDepth(this.Dept_TreeDepth, DeptSelect.DisplayValue), ref index);
                            break;
                        case "BuyerClass_Name":
                            FendaVan.Sale.BL.Util.AddTreeColumn(Dom, "BuyerClass", GetDepth(this.BuyerClass_TreeDepth, BuyerClassSelect.DisplayValue), ref index);
                            break;
                        case "Zone_Name":
                            FendaVan.Sale.BL.Util.AddTreeColumn(Dom, "Zone", GetDepth(this.Zone_TreeDepth, ZoneSelect.DisplayValue), ref index);
                            break;
                        default:
                            // 选中columns 添加查询字段
                            Dom.Columns.Add(DQSelectColumn.Field(item.Value));
                            // Every plain field is both selected and grouped. Sums are therefore
                            // computed per distinct combination of the checked plain fields.
                            Dom.GroupBy.Expressions.Add(DQExpression.Field(item.Value));
                            break;
                    }
                    // This runs once per checked item, after any ref changes made by
                    // AddTreeColumn.
                    index++;
                }
            }
            // 清空Grid的内容防止Grid 的列与所添加的列重复出现
            mResultGrid.Columns.Clear();
            CreateGridColumns(mResultGrid);
            // FindByText returns null when no item has that text, so these texts must match the
            // items added in AddQueryControls.
            if (ShowTypeList.Items.FindByText("合并单元格").Selected)
            {
                //默认相关的列合并显示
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

            return Dom;
        }

        // 添加未核销金额列
        private void addReadyToCancelMoneyCol(DQueryDom Dom, int colIndex, int type, String prompt)
        {
            // Builds a conditional sum that adds ReadyToCancelMoney only where BillTypeID equals
            // the given type and adds 0 otherwise. For example, rows (type A, 100), (B, 50) and
            // (A, 30) give 130 for type A. The column is named by prompt.
            Dom.Columns.Add(DQSelectColumn.Create(DQExpression.Sum(
                DQExpression.LogicCase(
                DQExpression.EQ(DQExpression.Field("BillTypeID"), DQExpression.Value(type)),
                DQExpression.Field("ReadyToCancelMoney"), DQExpression.Value(0))), prompt));
            // Records the column position so this conditional total is treated like the Balance
            // sum.
            SumColumnsIndex.Add(colIndex);
        }
    }
}
