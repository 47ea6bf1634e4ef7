/*
 * Builds a report page for bill attach-fee rows: filter inputs, a checklist of fields to show and
 * a checklist of display formats. AddQueryControls lays the filters out in a two-column table and
 * registers each with mQueryContainer. It also keeps the zone, buyer-class and department boxes in
 * fields, because GetQueryDom reads their display values later. GetQueryDom takes the base query
 * and adds organization authorising. It then rebuilds the select list from the checked fields,
 * summing Money and grouping by the rest, and adds date authorising. Finally it resets the result
 * grid's columns, row merging and paging from the format checklist.
 */
using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using FendaVan.Sale.BL;
using FendaVan.Sale.BO.Views;
using FendaVan.Web.Pages.Utils;
using FendaVan.WebControls2;
using FendaVan.WebControls2.QBELinks;
using FendaVan.WPFFrameworks.NameValueTemplate;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.Sale.BO;


namespace FendaVan.Web.Pages.Reports
{
    /// <summary>
    /// Report page over AccountBill_AttachFee_View; mDFInfo.Fields is looked up by the view's field
    /// names throughout.
    /// </summary>
    internal class AccountBill_AttachFeeAnalyse
        : ReportPageAuthorized<AccountBill_AttachFee_View>
    {
        /// <summary>
        /// Set in AddQueryControls and read in GetQueryDom, so GetQueryDom needs AddQueryControls
        /// to have run first.
        /// </summary>
        private DFChoiceBox DeptSelect;
        private DFChoiceBox ZoneSelect;
        private DFChoiceBox BuyerClassSelect;
        /// <summary>
        /// Item order here sets the order of the result columns and of the lev positions counted in
        /// GetQueryDom.
        /// </summary>
        private CheckBoxList ShowFieldList;
        private CheckBoxList ShowTypeList;
        protected override string Caption
        {
            get { return "帐单附加项目分析"; }
        }

        protected override string RoleName
        {
            // The role name is the caption with a fixed prefix, so changing Caption also changes
            // the role this page requires.
            get { return "财务报表." + Caption; }
        }

        protected override void InitForm(HtmlForm form)
        {
            // Set before calling base.InitForm, so the flag is already in place while the base
            // initializes the form.
            EnableExcelExport = true;
            base.InitForm(form);
        }

        protected override void CreateGridColumns(DFBrowseGrid grid)
        {
            // Only one auto column with no names is added; GetQueryDom clears the grid and calls
            // this again on each query.
            grid.Columns.Add(new DFBrowseGridAutoColumn(new string[0]));
        }

        protected override void AddQueryControls(VLayoutPanel vPanel)
        {

            // Twelve rows are filled below, one per filter plus the two checklists.
            var table = new TableLayoutPanel(2, 12);
            vPanel.Add(table);

            int captionWidth = 4;
            int line = 0;

            table.Add(0, 1, line, line + 1, new DFLabel(mDFInfo.Fields["Bill_ID"], captionWidth));
            // The argument line = line + 1 is evaluated left to right, so it yields the row end
            // and also advances line. For example, with line at 0 the label and box both span rows
            // 0 to 1, and line becomes 1 for the next pair.
            table.Add(1, 2, line, line = line + 1, mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["Bill_ID"]), "Bill_ID"));

            table.Add(0, 1, line, line + 1, new DFLabel(mDFInfo.Fields["BillTime"], captionWidth));
            // The lower bound defaults to today's date with no upper bound, stored under
            // MinBillTime and MaxBillTime.
            table.Add(1, 2, line, line = line + 1, QueryCreator.TimeRange(mDFInfo.Fields["BillTime"], mQueryContainer, "MinBillTime", "MaxBillTime", DateTime.Now.Date, null));

            table.Add(0, 1, line, line + 1, new DFLabel(mDFInfo.Fields["Zone_ID"], captionWidth));
            // Each selected value string is turned into an id by long.Parse, which throws on text
            // that is not a number. The cast is needed because the box is kept in a field.
            ZoneSelect = table.Add(1, 2, line, line = line + 1,
                (DFChoiceBox)mQueryContainer.AddLink(
            new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Zone_ID"], "地区全部"), s => long.Parse(s)), "Zone_ID")
                    );
          

            table.Add(0, 1, line, line + 1, new DFLabel(mDFInfo.Fields["BuyerClass_ID"], captionWidth));
            BuyerClassSelect = table.Add(1, 2, line, line = line + 1,
                (DFChoiceBox)mQueryContainer.AddLink(
             new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["BuyerClass_ID"], "客户分类全部"), s => long.Parse(s)), "BuyerClass_ID")
                    );

            table.Add(0, 1, line, line + 1, new DFLabel(mDFInfo.Fields["Dept_ID"], captionWidth));
            DeptSelect = table.Add(1, 2, line, line = line + 1,
                 (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Dept_ID"], "授权部门"), s => long.Parse(s)), "Dept_ID")
                    );

            table.Add(0, 1, line, line + 1, new DFLabel(mDFInfo.Fields["Staff_ID"], captionWidth));
            // Staff, head office, buyer and attach fee are not kept in fields because GetQueryDom
            // does not read their display values.
            table.Add(1, 2, line, line = line + 1,
                mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Staff_ID"], "授权员工"), s => long.Parse(s)), "Staff_ID")
                    );

            table.Add(0, 1, line, line + 1, new DFLabel(mDFInfo.Fields["HeadOffice_ID"], captionWidth));
            table.Add(1, 2, line, line = line + 1,
                mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["HeadOffice_ID"], "往来客户全部"), s => long.Parse(s)), "HeadOffice_ID"
           ));

            table.Add(0, 1, line, line + 1, new DFLabel(mDFInfo.Fields["Buyer_ID"], captionWidth));
            table.Add(1, 2, line, line = line + 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Buyer_ID"], "购货客户全部"), s => long.Parse(s)), "Buyer_ID")
                    );

            table.Add(0, 1, line, line + 1, new DFLabel(mDFInfo.Fields["BillState"], captionWidth));
            table.Add(1, 2, line, line = line + 1, mQueryContainer.Add(QueryCreator.一般单据状态可多选(mDFInfo.Fields["BillState"]), "BillState"));

            table.Add(0, 1, line, line + 1, new DFLabel(mDFInfo.Fields["AttachFee_ID"], captionWidth));
            table.Add(1, 2, line, line = line + 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["AttachFee_ID"], "附加项目"), s => long.Parse(s)), "AttachFee_ID"));

            table.Add(0, 1, line, line + 1, new SimpleLabel("显示字段"), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            ShowFieldList = new CheckBoxList();
            ShowFieldList.RepeatColumns = 6;
            ShowFieldList.RepeatDirection = RepeatDirection.Horizontal;
            table.Add(1, 2, line, line = line + 1, ShowFieldList);
           

            // Each item's value is the view field name that GetQueryDom puts straight into the
            // query; the text is that field's prompt.
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Bill_ID"].Prompt, "Bill_ID"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BillTime"].Prompt, "BillTime"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Zone_Name"].Prompt, "Zone_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BuyerClass_Name"].Prompt, "BuyerClass_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Dept_Name"].Prompt, "Dept_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Staff_Name"].Prompt, "Staff_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["HeadOffice_Name"].Prompt, "HeadOffice_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Buyer_Name"].Prompt, "Buyer_Name"));
            
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["AttachFee_Name"].Prompt, "AttachFee_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Money"].Prompt, "Money"));

            table.Add(0, 1, line, line + 1, new SimpleLabel("显示格式", captionWidth),
                  new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            ShowTypeList = new CheckBoxList();
            ShowTypeList.RepeatColumns = 6;
            ShowTypeList.RepeatDirection = RepeatDirection.Horizontal;
            table.Add(1, 2, line, line = line + 1, ShowTypeList);
            // Both checklists are registered with mQueryControls under their captions, next to the
            // container filters.
            mQueryControls.Add("显示格式", ShowTypeList);
            mQueryControls.Add("显示字段", ShowFieldList);
            // Defaults: cell merging off, paging on. GetQueryDom finds these items by their text,
            // so the two texts must stay the same in both places.
            ListItem li = new ListItem("合并单元格");
          
            li.Selected = false;
            ListItem pi = new ListItem("分页");      
         
            pi.Selected = true;
            ShowTypeList.Items.Add(li);
            ShowTypeList.Items.Add(pi);
            

            

        }

     
        protected override DQueryDom GetQueryDom()
        {
            // Copies each tree filter's current display value into the container under its prefix.
            // The same display values are also used to pick the tree depth below.
            Util.SetContainerParameters(mQueryContainer, "Dept", DeptSelect.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "BuyerClass", BuyerClassSelect.DisplayValue);
           
            Util.SetContainerParameters(mQueryContainer, "Zone", ZoneSelect.DisplayValue);

            var domain = base.GetQueryDom();
            // Restricts rows by the department's and the staff member's organization.
            domain = domain.AddOrganizationAuthorising("Dept_Organization_ID", "Staff_Organization_ID");

            //2:分析字段
            domain.Columns.Clear();
            // lev counts the checked fields, so SumColumnsIndex gets the grid position of Money.
            // For example, with Bill_ID and Money checked, Bill_ID is at 0 and Money at 1.
            int lev = 0;
            foreach (ListItem item in ShowFieldList.Items)
            {
                if (item.Selected)
                {
                    switch (item.Value)
                    {
                        case "Money":
                            // Money is the only summed column; every plain field below is also
                            // added to GROUP BY, so the sum is taken per combination of those
                            // fields.
                            domain.Columns.Add(DQSelectColumn.Sum(item.Value, null));
                            SumColumnsIndex.Add(lev);
                            break;
                       
                        case "Dept_Name":
                            // The tree fields pass lev by reference, so Util.AddTreeColumn can
                            // move it when it adds columns; the depth comes from the tree depth
                            // and the selected values.
                            Util.AddTreeColumn(domain, "Dept", GetDepth(Dept_TreeDepth, DeptSelect.DisplayValue), ref lev);
                            break;
                        case "BuyerClass_Name":
                            Util.AddTreeColumn(domain, "BuyerClass", GetDepth(BuyerClass_TreeDepth, BuyerClassSelect.DisplayValue), ref lev);
                            break;
                        case "Zone_Name":
                            Util.AddTreeColumn(domain, "Zone", GetDepth(Zone_TreeDepth, ZoneSelect.DisplayValue), ref lev);
                            break;

                        default:
                            domain.Columns.Add(DQSelectColumn.Field(item.Value));
                            domain.GroupBy.Expressions.Add(DQExpression.Field(item.Value));
                            break;
                    }
                    // Runs once per checked item, including the tree cases, after any change the
                    // tree helper made.
                    lev = lev + 1;
                }
            }

            //往来客户及购货客户的组织授权
            domain = domain.AddOrganizationAuthorising("HeadOffice_Organization_ID", "Buyer_Organization_ID");

            //日期权限
            SaleAuthorizeUtil.AddBillDateAuthorising(domain, "BillTime");
          
            // Resets the grid to the single auto column, so columns from an earlier query with
            // other fields do not remain.
            this.mResultGrid.Columns.Clear();
            CreateGridColumns(this.mResultGrid);

            // FindByText returns null if the item text was changed, and .Selected would then
            // throw.
            if (this.ShowTypeList.Items.FindByText("合并单元格").Selected)
            {
                this.mResultGrid.EnableRowsGroup = true;
            }
            else
            {
                this.mResultGrid.EnableRowsGroup = false;
            }
            if (this.ShowTypeList.Items.FindByText("分页").Selected)
            {
                this.mResultGrid.AllowPaging = true;
            }
            else
            {
                this.mResultGrid.AllowPaging = false;
            }
            // The query carries both authorising steps and the date rule added above.
            return domain;

        }

    }
}
