/*
 * Builds an Excel-exportable report page that analyses transfer applications drawn from
 * TransferApply_View. AddQueryControls lays out filter controls, a field picker and format
 * options, and keeps references to some of them in fields. GetQueryDom then reads those controls
 * to build the query: it sets tree parameters, adds business-property and authorisation filters,
 * and rebuilds the select list. Picked quantity and money fields are summed and every other picked
 * field is grouped on. The same pass rebuilds the grid columns and sets the grid's row-merging and
 * paging from the format options.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using FendaVan.WebControls2;
using FendaVan.WebControls2.QBELinks;
using Forks.Utils;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.DomainObjects2;
using FendaVan.Sale.BO.Views;
using FendaVan.Sale.BL;
using FendaVan.Sale;
using FendaVan.Sale.NamedValueTemplate;
using FendaVan.Web.Pages.Utils;
namespace FendaVan.Web.Pages.Reports.TransferApplyReport
{
    /// <summary>
    /// The generic argument ties the page to TransferApply_View, and each field name looked up in
    /// mDFInfo.Fields below has to be a field of that view.
    /// </summary>
    class TransferApplyAnalyse : ReportPageAuthorized<TransferApply_View>
    {
        #region controls
        /// <summary>
        /// The choice boxes kept in fields are the ones GetQueryDom reads after the postback,
        /// through their DisplayValue; the other filters are reached only through mQueryContainer.
        /// </summary>
        private DFChoiceBox GoodsClassSelect;
        private DFChoiceBox Catalog33Select;
        private DFChoiceBox Catalog34Select;
        private DFChoiceBox DeptSelect;
        private CheckBoxList ShowFieldList;
        private CheckBoxList ShowTypeList;
        /// <summary>
        /// The two radio buttons choose the BusinessProperty filter that GetQueryDom adds by hand,
        /// since neither of them is registered in mQueryContainer.
        /// </summary>
        private RadioButton _innerChoiceRbtn;
        private RadioButton _officeChoiceRbtn;
        #endregion
        protected override string Caption
        {
            get { return "调拨申请单分析"; }
        }
        /// <summary>
        /// The role name is built from Caption, so changing the caption text also changes the role
        /// this page is checked against.
        /// </summary>
        protected override string RoleName
        {
            get
            {
                return "储运报表." + Caption;
            }
        }
        /// <summary>
        /// The export flag is set before base.InitForm runs, so it is already in place during the
        /// base setup.
        /// </summary>
        protected override void InitForm(HtmlForm form)
        {
            EnableExcelExport = true;
            base.InitForm(form);
        }
        /// <summary>
        /// One auto column is enough because GetQueryDom rebuilds the select list on each query; it
        /// clears the grid and calls this method again so the columns follow whatever fields were
        /// picked.
        /// </summary>
        protected override void CreateGridColumns(DFBrowseGrid grid)
        {
            grid.Columns.Add(new DFBrowseGridAutoColumn());
        }
        /// <summary>
        /// 添加查询控件
        /// </summary>
        protected override void AddQueryControls(VLayoutPanel vPanel)
        {
            // Sixteen rows match the sixteen rows filled below, one per filter plus the field and
            // format pickers, so adding a control means growing this count.
            var browseTable = new TableLayoutPanel(2, 16);
            vPanel.Add(browseTable);
            var funcLine = new HLayoutPanel();
            vPanel.Add(funcLine, new VLayoutOption(HorizontalAlign.Center));
            const int columnWidth = 4;
            // Each block places a label at column 0 spanning iRow..iRow+1, then the control at
            // column 1 with arguments iRow and iRow += 1. Arguments are evaluated left to right,
            // so both share the row and iRow advances once. For example, on row 0 the label gets
            // (0,1,0,1) and the control (1,2,0,1), leaving iRow at 1.
            int iRow = 0;
            {
                browseTable.Add(0, 1, iRow, iRow + 1,
                                new DFLabel(mDFInfo.Fields["ApplyDate"], columnWidth));
                // The date range is bound to the MinApplyDate and MaxApplyDate entries of the
                // query container, with today's date passed in.
                browseTable.Add(1, 2, iRow, iRow += 1,
                                QueryCreator.TimeRange(mDFInfo.Fields["ApplyDate"], mQueryContainer, "MinApplyDate", "MaxApplyDate", DateTime.Now.Date));

            }
            {
                browseTable.Add(0, 1, iRow, iRow + 1,
                               new DFLabel(mDFInfo.Fields["TransferDate"], columnWidth));
                browseTable.Add(1, 2, iRow, iRow += 1,
                                QueryCreator.TimeRange(mDFInfo.Fields["TransferDate"], mQueryContainer, "MinTransferDate", "MaxTransferDate", DateTime.Now.Date));
            }
            {
                browseTable.Add(0, 1, iRow, iRow + 1,
                                new DFLabel(mDFInfo.Fields["BillID"], columnWidth));
                browseTable.Add(1, 2, iRow, iRow += 1,
                                mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["BillID"]), "BillID"));
            }

            {
                browseTable.Add(0, 1, iRow, iRow + 1,
                                new DFLabel(mDFInfo.Fields["Dept_ID"], columnWidth));
                // Each multi-select link turns a selected value into a long with long.Parse, so a
                // value that is not a plain integer throws a FormatException.
                DeptSelect = browseTable.Add(1, 2, iRow, iRow += 1,
                             (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Dept_ID"], "授权部门"),
                                                                               m => long.Parse(m))
                                                            , "Dept_ID"));
            }
            {
                browseTable.Add(0, 1, iRow, iRow + 1,
                                new DFLabel(mDFInfo.Fields["Staff_ID"], columnWidth));
                browseTable.Add(1, 2, iRow, iRow += 1,
                                mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Staff_ID"], "授权员工"),
                                                                               m => long.Parse(m))
                                                            , "Staff_ID"));
            }
            {
                browseTable.Add(0, 1, iRow, iRow + 1,
                                new DFLabel(mDFInfo.Fields["OutStore_ID"], columnWidth));
                browseTable.Add(1, 2, iRow, iRow += 1,
                                mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["OutStore_ID"], "授权仓库"),
                                                                                     m => long.Parse(m))
                                                            , "OutStore_ID"));
            }
            {
                browseTable.Add(0, 1, iRow, iRow + 1,
                                new DFLabel(mDFInfo.Fields["InStore_ID"], columnWidth));
                browseTable.Add(1, 2, iRow, iRow += 1,
                                mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["InStore_ID"], "授权仓库"),
                                                                               m => long.Parse(m))
                                                            , "InStore_ID"));
            }
            {
                browseTable.Add(0, 1, iRow, iRow + 1,
                                new DFLabel(mDFInfo.Fields["GoodsClass_ID"], columnWidth));
                // GoodsClassSelect is a single-select box added with Add rather than AddLink; its
                // DisplayValue is read again in GetQueryDom.
                GoodsClassSelect = browseTable.Add(1, 2, iRow, iRow += 1,
                           mQueryContainer.Add(QueryCreator.DFChoiceBox(mDFInfo.Fields["GoodsClass_ID"], "存货分类全部"),
                                                            "GoodsClass_ID"));
            }
            {
                browseTable.Add(0, 1, iRow, iRow + 1,
                                new DFLabel(mDFInfo.Fields["Catalog33_ID"], columnWidth));
                // Catalog33 and Catalog34 use the same tree-class source with different kinds,
                // 树形分类类型_Sale.存货品牌 and 树形分类类型_Sale.产品线, and both turn on EnableInputArgument.
                Catalog33Select=browseTable.Add(1, 2, iRow, iRow += 1,
                           mQueryContainer.Add(QueryCreator.DFChoiceBox(mDFInfo.Fields["Catalog33_ID"], "树形分类", 树形分类类型_Sale.存货品牌.Name), "Catalog33_ID"));
                Catalog33Select.EnableInputArgument = true;
            }
            {
                browseTable.Add(0, 1, iRow, iRow + 1,
                              new DFLabel(mDFInfo.Fields["Catalog34_ID"], columnWidth));
                Catalog34Select=browseTable.Add(1, 2, iRow, iRow += 1,
                mQueryContainer.Add(QueryCreator.DFChoiceBox(mDFInfo.Fields["Catalog34_ID"], "树形分类", 树形分类类型_Sale.产品线.Name), "Catalog34_ID"));
                Catalog34Select.EnableInputArgument = true;
            }
            {
                browseTable.Add(0, 1, iRow, iRow + 1,
                                new DFLabel(mDFInfo.Fields["Goods_ID"], columnWidth));
                browseTable.Add(1, 2, iRow, iRow += 1,
                                mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Goods_ID"], "存货全部"),
                                                                                    m => long.Parse(m))
                                                            , "Goods_ID"));
            }
            {
                browseTable.Add(0, 1, iRow, iRow + 1,
                                                    new DFLabel(mDFInfo.Fields["BatchNo_ID"], columnWidth));
                browseTable.Add(1, 2, iRow, iRow += 1,
                                mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["BatchNo_ID"], "Sale_批号全部"),
                                                m => long.Parse(m))
                                            , "BatchNo_ID"));
            }
            {
                browseTable.Add(0, 1, iRow, iRow + 1,
                               new DFLabel(mDFInfo.Fields["BillState"], columnWidth));
                var state = browseTable.Add(1, 2, iRow, iRow += 1,
                                            mQueryContainer.Add(QueryCreator.一般单据状态可多选(mDFInfo.Fields["BillState"], true, false), "BillState"));
                // The bill-state box gets its starting selection from SaleUtil.SetBillState, which
                // is handed the control itself.
                state.Value = SaleUtil.SetBillState(state);
            }
            // Both buttons share GroupName "BusinessProperty", so only one can be checked, and the
            // internal-transfer choice is checked by default.
            _innerChoiceRbtn = new RadioButton { GroupName = "BusinessProperty", Text = "内部调拨",Checked=true};
            _officeChoiceRbtn = new RadioButton { GroupName = "BusinessProperty", Text = "办事处调拨" };
            {
                var businessPanel = new HLayoutPanel();
                browseTable.Add(0, 1, iRow, iRow + 1, new DFLabel(mDFInfo.Fields["BusinessProperty"], columnWidth));
                businessPanel.Add(_innerChoiceRbtn);
                businessPanel.Add(_officeChoiceRbtn);
                browseTable.Add(1, 2, iRow, iRow += 1, businessPanel);
            }
                // Each picker item's value is a view field name. GetQueryDom uses that value to
                // decide between summing and grouping, and the item order here sets the order of
                // the result columns.
                browseTable.Add(0, 1, iRow, iRow + 1,
                            new SimpleLabel("显示字段", columnWidth), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
                ShowFieldList = new CheckBoxList();

                ShowFieldList.RepeatColumns = 6;
                ShowFieldList.RepeatDirection = RepeatDirection.Horizontal;
                browseTable.Add(1, 2, iRow, iRow += 1, ShowFieldList);
                ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BillID"].Prompt, "BillID"));
                ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["ApplyDate"].Prompt, "ApplyDate"));
                ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["TransferDate"].Prompt, "TransferDate"));
                ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Dept_Name"].Prompt, "Dept_Name"));
                ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Staff_Name"].Prompt, "Staff_Name"));
                ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["OutStore_Name"].Prompt, "OutStore_Name"));
                ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["InStore_Name"].Prompt, "InStore_Name"));
                ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["GoodsClass_Name"].Prompt, "GoodsClass_Name"));
                ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Catalog33_Name"].Prompt, "Catalog33_Name"));
                ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Catalog34_Name"].Prompt, "Catalog34_Name"));
                ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Code"].Prompt, "Goods_Code"));
                ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Name"].Prompt, "Goods_Name"));
                ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Type"].Prompt, "Goods_Type"));
                ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BatchNo_Name"].Prompt, "BatchNo_Name"));
                ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BeginProduceTime"].Prompt, "BeginProduceTime"));
                ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_SecondaryUnit1"].Prompt, "Goods_SecondaryUnit1"));
                ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["SecondaryUnit1Num"].Prompt, "SecondaryUnit1Num"));
                ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_MainUnit"].Prompt, "Goods_MainUnit"));
                ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["MainUnitNum"].Prompt, "MainUnitNum"));
                // Price, ApprovePrice and OutPrice are not in GetQueryDom's sum list, so when
                // picked they fall to the default branch and become group-by keys.
                ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Price"].Prompt, "Price"));
                ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Money"].Prompt, "Money"));
                ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["ApproveSecondaryUnit1Num"].Prompt, "ApproveSecondaryUnit1Num"));
                ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["ApproveMainUnitNum"].Prompt, "ApproveMainUnitNum"));
                ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["ApprovePrice"].Prompt, "ApprovePrice"));
                ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["ApproveMoney"].Prompt, "ApproveMoney"));
                ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["OutSecondaryUnit1Num"].Prompt, "OutSecondaryUnit1Num"));
                ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["OutMainUnitNum"].Prompt, "OutMainUnitNum"));
                ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["OutPrice"].Prompt, "OutPrice"));
                ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["OutMoney"].Prompt, "OutMoney"));
                ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["SecDiffer"].Prompt, "SecDiffer"));
                ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["MainDiffer"].Prompt, "MainDiffer"));
                ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Remark"].Prompt, "Remark"));

                browseTable.Add(0, 1, iRow, iRow + 1,
                               new SimpleLabel("显示格式", columnWidth), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
                ShowTypeList = new CheckBoxList();
                ShowTypeList.RepeatColumns = 6;
                ShowTypeList.RepeatDirection = RepeatDirection.Horizontal;
                browseTable.Add(1, 2, iRow, iRow += 1, ShowTypeList);

                // Both picker lists are also registered in mQueryControls under the same texts as
                // their labels.
                mQueryControls.Add("显示格式", ShowTypeList);
                mQueryControls.Add("显示字段", ShowFieldList);
                // GetQueryDom finds these two items by their text through FindByText, which
                // returns null on no match, so their texts must stay identical to the strings used
                // there. Merging starts off and paging starts on.
                ListItem item = new ListItem("合并单元格");
                item.Selected = false;
                ListItem item2 = new ListItem("分页");
                item2.Selected = true;
                ShowTypeList.Items.Add(item);
                ShowTypeList.Items.Add(item2);

        }
        /// <summary>
        /// This method returns the query and also resets the grid's columns and display flags.
        /// SumColumnsIndex is added to here, and each added entry is the position of a summed
        /// column in the select list.
        /// </summary>
        protected override Forks.EnterpriseServices.DomainObjects2.DQuery.DQueryDom GetQueryDom()
        {
            // Tree parameters are written into mQueryContainer from the choice boxes' display
            // values before base.GetQueryDom runs, so the container already holds them when the
            // base query is built.
            Util.SetContainerParameters(mQueryContainer, "GoodsClass", GoodsClassSelect.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "Dept", DeptSelect.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "Catalog33", Catalog33Select.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "Catalog34", Catalog34Select.DisplayValue);
            DQueryDom domObj = base.GetQueryDom();
            // The internal-transfer choice matches rows whose BusinessProperty is null, while the
            // office choice matches Sale业务属性.办事处调拨. If neither button is checked, no
            // business-property condition is added.
            if(_innerChoiceRbtn.Checked)
            {
                domObj.Where.Conditions.Add(DQCondition.IsNull( DQExpression.Field("BusinessProperty")));
            }
            else if (_officeChoiceRbtn.Checked)
            {
                domObj.Where.Conditions.Add(DQCondition.EQ("BusinessProperty",
                                                           Sale业务属性.办事处调拨));
            }
            
            // The first authorisation pass filters on the department and staff organisations. The
            // InStore organisation is added in a second pass after the select list is rebuilt.
            domObj = AuthorizeUtil.AddOrganizationAuthorising(domObj, new string[] { "Dept_Organization_ID", "Staff_Organization_ID" });
            // Whatever select columns the base query or the authorisation call produced are
            // dropped. From here on only the picked fields are selected, so picking none leaves
            // the select list empty.
            domObj.Columns.Clear();

            // index counts select-list positions for SumColumnsIndex. For example, picking BillID
            // and Money gives BillID position 0 as a grouped field and Money position 1 as a sum,
            // so 1 is added to SumColumnsIndex.
            int index = 0;
            foreach (ListItem item in ShowFieldList.Items)
            {
                if (item.Selected)
                {
                    switch (item.Value)
                    {
                        case "Money":
                        case "MainUnitNum":
                        case "SecondaryUnit1Num":
                        case "ApproveMoney":
                        case "ApproveMainUnitNum":
                        case "ApproveSecondaryUnit1Num":
                        case "OutMoney":
                        case "OutMainUnitNum":
                        case "OutSecondaryUnit1Num":
                        case "MainDiffer":
                        case "SecDiffer":
                            // Quantity, money and difference fields are aggregated with Sum and
                            // are kept out of GROUP BY, so each result row totals them over one
                            // combination of the grouped fields.
                            domObj.Columns.Add(DQSelectColumn.Sum(item.Value, null));
                            SumColumnsIndex.Add(index);
                            break;
                        case "Dept_Name":
                            // The department name is expanded into tree columns by
                            // Util.AddTreeColumn, with the depth taken from
                            // GetDepth(Dept_TreeDepth, DeptSelect.DisplayValue). index is passed
                            // by ref so the helper can move it past the columns it adds, and the
                            // index++ below still runs afterwards.
                            Util.AddTreeColumn(domObj, "Dept", GetDepth(Dept_TreeDepth, DeptSelect.DisplayValue), ref index);
                            break;
                        default:
                            // Every other picked field is both selected and grouped on, so each
                            // distinct value of it splits the totals into separate rows.
                            domObj.Columns.Add(DQSelectColumn.Field(item.Value));
                            domObj.GroupBy.Expressions.Add(DQExpression.Field(item.Value));
                            break;
                    }
                    index++;
                }
            }
            domObj = AuthorizeUtil.AddOrganizationAuthorising(domObj, new string[] { "InStore_Organization_ID" });
            // The ApplyDate bill-date authorisation is applied to domObj in place, and its return
            // value is not used.
            SaleAuthorizeUtil.AddBillDateAuthorising(domObj, "ApplyDate");
            // The old columns are cleared before CreateGridColumns is called again, so the columns
            // do not pile up across repeated queries.
            mResultGrid.Columns.Clear();
            CreateGridColumns(mResultGrid);
            // Both flags are set on every query, in either branch, so unticking an option on a
            // later postback turns that behaviour off again.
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
            return domObj;
        }
       
       
       
    }

}
