/*
 * Builds a gathering statistics report page. AddQueryControls lays out filter inputs, each
 * registered in the shared mQueryContainer under a key, plus two check box lists. GetQueryDom
 * turns those choices into a grouped, summed query. Keys given at registration, such as MinDate
 * and MaxDate, are the names later read back from the container. GetQueryDom depends on
 * DeptSelect, ZoneSelect, ShowFieldList, ShowTypeList and queryRange, which are assigned only in
 * AddQueryControls and AddQueryDateRange, so both must run first. GetQueryDom also reconfigures
 * the result grid on every query, so row merging and paging follow the latest check box state.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.Web.Pages.Utils;
using FendaVan.WebControls2;
using FendaVan.WebControls2.QBELinks;
using FendaVan.Sale.BO.Views;
using FendaVan.Sale.BO;

namespace FendaVan.Web.Pages.Reports
{
    class GatheringStatistics : ReportPageAuthorized<FendaVan.Sale.BO.Views.GatheringStatistics_Union_View>
    {
        /// <summary>
        /// Kept as fields because GetQueryDom reads their state after the form is built; they are
        /// null until AddQueryControls or AddQueryDateRange assigns them.
        /// </summary>
        private FendaVan.WebControls2.DFChoiceBox DeptSelect;
        private FendaVan.WebControls2.DFChoiceBox ZoneSelect;
        private CheckBoxList ShowFieldList;
        private CheckBoxList ShowTypeList;
        private QueryDateRange queryRange;

        #region 查询界面样式

        protected override string Caption
        {
            get { return "收款统计"; }
        }

        /// <summary>
        /// Built from Caption, so renaming the caption also changes the role name this page is
        /// authorized against.
        /// </summary>
        protected override string RoleName
        {
            get { return "财务报表." + Caption; }
        }

        protected override void InitForm(HtmlForm form)
        {
            // The flag is set before base.InitForm runs, so any base setup that reads it already
            // sees true.
            this.EnableExcelExport = true;
            base.InitForm(form);
        }

        protected override void CreateGridColumns(DFBrowseGrid grid)
        {
            grid.Columns.Add(new DFBrowseGridAutoColumn());
        }

        protected override void AddQueryControls(VLayoutPanel vPanel)
        {

            // The second constructor argument, 19, equals the number of rows filled below: 17
            // filter rows plus the two check box rows.
            TableLayoutPanel queryTable = new TableLayoutPanel(2, 19);
            vPanel.Add(queryTable);
            HLayoutPanel panelOpp = new HLayoutPanel();
            vPanel.Add(panelOpp, new VLayoutOption(HorizontalAlign.Center));
            int index = 0;
            // Each filter takes one row: the label spans column 0 to 1 and rows index to index+1,
            // then the input spans column 1 to 2 and the pre-increment moves index on to the next
            // row.
            queryTable.Add(0, 1, index, index + 1, new DFLabel(mDFInfo.Fields["Date"], LabelWidthKind));
            // Registers the range under the keys MinDate and MaxDate, which GetQueryDom reads
            // back; it defaults to today's date.
            queryTable.Add(1, 2, index, ++index, QueryCreator.TimeRange(mDFInfo.Fields["Date"], mQueryContainer, "MinDate", "MaxDate", DateTime.Now.Date));

            queryTable.Add(0, 1, index, index + 1, new DFLabel(mDFInfo.Fields["AccountingUnit_ID"], LabelWidthKind));
            // Multi-select links parse each selected value with long.Parse, so a value that is not
            // a whole number throws a FormatException.
            queryTable.Add(1, 2, index, ++index, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["AccountingUnit_ID"], "授权会计单位全部"), s => long.Parse(s)), "AccountingUnit_ID"));

            queryTable.Add(0, 1, index, index + 1, new DFLabel(mDFInfo.Fields["Dept_ID"], LabelWidthKind));
            // The returned control is cast and stored because GetQueryDom reads
            // DeptSelect.DisplayValue, both for container parameters and for the tree depth.
            DeptSelect = queryTable.Add(1, 2, index, ++index, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Dept_ID"], "授权部门"), s => long.Parse(s)), "Dept_ID"));
            
            queryTable.Add(0, 1, index, index + 1, new DFLabel(mDFInfo.Fields["Staff_ID"], LabelWidthKind));
            queryTable.Add(1, 2, index, ++index, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Staff_ID"], "授权员工"), s => long.Parse(s)), "Staff_ID"));
            
            queryTable.Add(0, 1, index, index + 1, new DFLabel(mDFInfo.Fields["Account_ID"], LabelWidthKind));
            queryTable.Add(1, 2, index, ++index, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Account_ID"], "授权帐户全部"), s => long.Parse(s)), "Account_ID"));
            
            queryTable.Add(0, 1, index, index + 1, new DFLabel(mDFInfo.Fields["BuyerClass_ID"], LabelWidthKind));
            queryTable.Add(1, 2, index, ++index, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["BuyerClass_ID"], "客户分类全部"), s => long.Parse(s)), "BuyerClass_ID"));
            
            queryTable.Add(0, 1, index, index + 1, new DFLabel(mDFInfo.Fields["Zone_ID"], LabelWidthKind));
            // Stored for the same reason as DeptSelect: GetQueryDom passes ZoneSelect.DisplayValue
            // into the container parameters.
            ZoneSelect = queryTable.Add(1, 2, index, ++index, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Zone_ID"], "地区全部"), s => long.Parse(s)), "Zone_ID"));
             
            queryTable.Add(0, 1, index, index + 1, new DFLabel(mDFInfo.Fields["GatheringOrRefundMentManner_ID"], LabelWidthKind));
            queryTable.Add(1, 2, index, ++index, mQueryContainer.Add(QueryCreator.DFChoiceBox(mDFInfo.Fields["GatheringOrRefundMentManner_ID"], "Sale_收退款类型"), "GatheringOrRefundMentManner_ID"));
            //往来客户
            queryTable.Add(0, 1, index, index + 1, new DFLabel(mDFInfo.Fields["HeadOffice_ID"], LabelWidthKind));
            queryTable.Add(1, 2, index, ++index, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["HeadOffice_ID"], "授权往来客户全部"), s => long.Parse(s)), "HeadOffice_ID"));

            
            // 往来客户编号
            queryTable.Add(0, 1, index, index + 1, new DFLabel(mDFInfo.Fields["HeadOffice_Code"], LabelWidthKind));
            queryTable.Add(1, 2, index, ++index, mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["HeadOffice_Code"]), "HeadOffice_Code"));     
            //往来客户名称
            queryTable.Add(0, 1, index, index + 1, new SimpleLabel("往来客户名称", LabelWidthKind));
            queryTable.Add(1, 2, index, ++index, mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["HeadOffice_Name"]), "HeadOffice_Name"));     
           
            //选票据号
            queryTable.Add(0, 1, index, index + 1, new DFLabel(mDFInfo.Fields["Voucher"], LabelWidthKind));
            queryTable.Add(1, 2, index, ++index, mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["Voucher"]), "Voucher"));
            
            //复核人
            queryTable.Add(0, 1, index, index + 1, new DFLabel(mDFInfo.Fields["CheckUser_Name"], LabelWidthKind));
            queryTable.Add(1, 2, index, ++index, mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["CheckUser_Name"]), "CheckUser_Name"));

            //制单人
            queryTable.Add(0, 1, index, index + 1, new DFLabel(mDFInfo.Fields["CreateUser_Name"], LabelWidthKind));
            queryTable.Add(1, 2, index, ++index, mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["CreateUser_Name"]), "CreateUser_Name"));

            //收款单类别
            queryTable.Add(0, 1, index, index + 1, new DFLabel(mDFInfo.Fields["BillType"], LabelWidthKind));
            queryTable.Add(1, 2, index, ++index, mQueryContainer.Add<DFNamedValueInput<FendaVan.Sale.NamedValueTemplate.收款单类型>>(QueryCreator.DFNameValueInput<FendaVan.Sale.NamedValueTemplate.收款单类型>(mDFInfo.Fields["BillType"]), "BillType"));

            queryTable.Add(0, 1, index, index + 1, new DFLabel(mDFInfo.Fields["BillState"], LabelWidthKind));
            DFNamedValueInput<FendaVan.WPFFrameworks.NameValueTemplate.单据状态> SetBillState =
                queryTable.Add(1, 2, index, ++index,
                               mQueryContainer.Add(QueryCreator.一般单据状态可多选(mDFInfo.Fields["BillState"], true,
                                                                       false), "BillState"));
            // The control is passed to the helper, and the value it returns becomes the initial
            // bill state selection.
            SetBillState.Value = SaleUtil.SetBillState(SetBillState);
            //备注
            queryTable.Add(0, 1, index, index + 1, new DFLabel(mDFInfo.Fields["Remark"], LabelWidthKind));
            queryTable.Add(1, 2, index, ++index, mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["Remark"]), "Remark"));

            // The tree QBE sits in the centred panelOpp below the table rather than in a table
            // row, and it is registered under the key "$tree" for the Gathering type ID.
            mQueryContainer.Add(panelOpp.Add(new WebControls.EntityTreeQbe(DmoTypeIDAttribute.GetID(typeof(FendaVan.Sale.BO.Gathering)))), "$tree");
            
            //显示字段
            queryTable.Add(0, 1, index, index + 1, new SimpleLabel("显示字段",LabelWidthKind), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            ShowFieldList = new CheckBoxList();
            ShowFieldList.RepeatColumns = 4;
            ShowFieldList.RepeatDirection = RepeatDirection.Horizontal;
            queryTable.Add(1, 2, index, ++index, ShowFieldList);
            // Each item's value is a view field name; GetQueryDom selects and groups by that name,
            // so a new item must use a field that exists in the view.
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BillID"].Prompt, "BillID"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BillType"].Prompt, "BillType"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Date"].Prompt, "Date"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["CreateUser_Name"].Prompt, "CreateUser_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["AccountingUnit_Name"].Prompt, "AccountingUnit_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Dept_Name"].Prompt, "Dept_Name"));            
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Staff_Name"].Prompt, "Staff_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Account_Name"].Prompt, "Account_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["GatheringOrRefundMentManner_Name"].Prompt, "GatheringOrRefundMentManner_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Voucher"].Prompt, "Voucher"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Zone_Name"].Prompt, "Zone_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BuyerClass_Name"].Prompt, "BuyerClass_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["HeadOffice_Name"].Prompt, "HeadOffice_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["HeadOffice_Code"].Prompt, "HeadOffice_Code"));
            // Created with text only, so its Value is the same text. That is why GetQueryDom
            // matches the case "金额" rather than a field name.
            ShowFieldList.Items.Add(new ListItem("金额"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Remark"].Prompt, "Remark")); 

            //显示格式
            queryTable.Add(0, 1, index, index + 1, new SimpleLabel("显示格式",LabelWidthKind), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            ShowTypeList = new CheckBoxList();
            ShowTypeList.RepeatColumns = 4;
            ShowTypeList.RepeatDirection = RepeatDirection.Horizontal;
            queryTable.Add(1, 2, index, ++index, ShowTypeList);
            // Both lists are also registered in mQueryControls under their display captions.
            mQueryControls.Add("显示格式", ShowTypeList);
            mQueryControls.Add("显示字段", ShowFieldList);

            // Row merging starts off and paging starts on; GetQueryDom finds these items by their
            // exact text, so renaming them breaks that lookup.
            ListItem item = new ListItem("合并单元格");
            item.Selected = false;

            ListItem item1 = new ListItem("分页");
            item1.Selected = true;

            ShowTypeList.Items.Add(item);
            ShowTypeList.Items.Add(item1);
        }

        #endregion

        protected override DQueryDom GetQueryDom()
        {
            // Dept and Zone parameters and the date range are set before base.GetQueryDom is
            // called. queryRange must already have been assigned by AddQueryDateRange.
            FendaVan.Sale.BL.Util.SetContainerParameters(mQueryContainer, "Dept", DeptSelect.DisplayValue);
            FendaVan.Sale.BL.Util.SetContainerParameters(mQueryContainer, "Zone", ZoneSelect.DisplayValue);  
            queryRange.QueryBeginDate = (DateTime?)mQueryContainer.GetInput("MinDate");
            queryRange.QueryEndDate = (DateTime?)mQueryContainer.GetInput("MaxDate");
            DQueryDom queryDom = base.GetQueryDom();
        
            // Tracks the column index that the next added column will take, starting after the
            // base query's columns.
            int currentColumnCount = queryDom.Columns.Count;  
            foreach (ListItem item in ShowFieldList.Items)
            {
                 if (item.Selected)
                {
                    switch (item.Value)
                    {
                        // Records the sum column's index before the increment. Example: with no
                        // base columns and BillID then 金额 selected, BillID lands at 0, the count
                        // becomes 1, and index 1 is recorded for the Money sum.
                        case "金额":
                            queryDom.Columns.Add(DQSelectColumn.Sum("Money"));
                            SumColumnsIndex.Add(currentColumnCount);
                            break;
                        case "Dept_Name":
                            // The count is passed by ref, so any change the helper makes carries
                            // into indexes recorded later; the shared increment below still runs
                            // afterwards.
                            FendaVan.Sale.BL.Util.AddTreeColumn(queryDom, "Dept", GetDepth(Dept_TreeDepth, DeptSelect.DisplayValue), ref currentColumnCount);
                            break;
                        default:
                            // Every plain field is both selected and grouped by, so the result has
                            // one row per distinct combination of the chosen fields, with Money
                            // summed across each group.
                            queryDom.Columns.Add(DQSelectColumn.Field(item.Value));
                            queryDom.GroupBy.Expressions.Add(DQExpression.Field(item.Value));
                            break;                        
                    }
                    currentColumnCount++;
                }
            } 
            
            // The returned query replaces queryDom, so organization filtering covers the head
            // office, account, accounting unit, department and staff columns.
            queryDom = AuthorizeUtil.AddOrganizationAuthorising(queryDom, "HeadOffice_Organization_ID","Account_Organization_ID"
                ,"AccountingUnit_Organization_ID","Dept_Organization_ID","Staff_Organization_ID");
            SaleAuthorizeUtil.AddBillDateAuthorising(queryDom, "Date");
            // Clearing first means repeated queries re-add a single auto column instead of
            // stacking duplicates.
            mResultGrid.Columns.Clear();
            CreateGridColumns(mResultGrid);
            // FindByText relies on the items added in AddQueryControls; a renamed item would
            // return null here.
            if (ShowTypeList.Items.FindByText("合并单元格").Selected)
                mResultGrid.EnableRowsGroup = true;
            else
                mResultGrid.EnableRowsGroup = false;
            if (ShowTypeList.Items.FindByText("分页").Selected)
                mResultGrid.AllowPaging = true;
            else
                mResultGrid.AllowPaging = false;
            return queryDom;
        }

        /// <summary>
        /// The only place queryRange is assigned; GetQueryDom writes the chosen begin and end dates
        /// into it.
        /// </summary>
        protected override void AddQueryDateRange(VLayoutPanel vbox)
        {
            queryRange = vbox.Add(new QueryDateRange());
        }
    }
}
