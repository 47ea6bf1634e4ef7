/*
 * Builds a report page that queries a union view of transfer-out and transfer-in rows and shows,
 * for each group of user-chosen fields, the quantity sent out, the quantity received and their
 * difference. AddQueryControls lays the filter controls out in a two-column table and links them
 * to mQueryContainer, keeping the four tree-type choice boxes and the radio buttons in fields.
 * GetQueryDom reads those fields, so the query controls must be built before any query runs. It
 * pushes the tree selections into the container, builds the base query, adds the radio-button
 * conditions and organization authorization, and then rebuilds the select and group-by lists from
 * the checked display fields, followed by two conditional sums and a Diff column. DataFilter fills
 * Diff row by row and is installed both as the grid filter and as the export filter.
 */
using System;
using FendaVan.WebControls2;
using FendaVan.Sale.BO;
using System.Web.UI.HtmlControls;
using System.Web.UI;
using FendaVan.WebControls2.QBELinks;
using FendaVan.WPFFrameworks.NameValueTemplate;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DataForm;
using Forks.Utils;
using FendaVan.Sale.BL;
using FendaVan.Web.Pages.Utils;

namespace FendaVan.Web.Pages.Reports.TransferDifferSearch
{
    /// <summary>
    /// The generic argument is the union view whose field names (BillType, MainUnitNum, Diff and
    /// the display fields) every query column and grid column here refers to.
    /// </summary>
    public class TransferDifferSearchReport : ReportPageAuthorized<FendaVan.Sale.BO.Views.TransferOut_TransferIn_Union_View>
    {
        /// <summary>
        /// 部门查询
        /// </summary>
        DFChoiceBox DeptSelect;
        /// <summary>
        /// 存货分类
        /// </summary>
        DFChoiceBox GoodsClassSelect;

        /// <summary>
        /// 树形分类
        /// </summary>
        DFChoiceBox Catalog33Select;

        /// <summary>
        /// 产品线
        /// </summary>
        DFChoiceBox Catalog34Select;

        /// <summary>
        /// Each item's value is a view field name and its text is that field's prompt; each checked
        /// item becomes a select column and a group-by expression in GetQueryDom.
        /// </summary>
        System.Web.UI.WebControls.CheckBoxList ShowFieldList;

        /// <summary>
        /// Holds two items that GetQueryDom looks up by their text, so changing an item's text
        /// requires changing the FindByText calls to match.
        /// </summary>
        System.Web.UI.WebControls.CheckBoxList ShowTypeList;

        /// <summary>
        /// Both share the group "BusinessProperty", so only one can be checked; the inner-transfer
        /// button starts checked.
        /// </summary>
        System.Web.UI.WebControls.RadioButton _innerChoiceRbtn, _officeChoiceRbtn;//内部调拨，办事处调拨

        /// <summary>
        /// Both share the group "CheckTransferState"; "all" starts checked and adds no condition to
        /// the query.
        /// </summary>
        System.Web.UI.WebControls.RadioButton _allChoiceRbtn, _checkedChoiceRbtn;//全部调出单，已调入调出单

        protected override string Caption
        {
            get { return "调拨差异查询"; }
        }

        protected override string RoleName
        {
            get { return "储运报表." + Caption; }
        }

        protected override void InitForm(System.Web.UI.HtmlControls.HtmlForm form)
        {
            EnableExcelExport = true;

            // Exported data goes through the same Diff calculation as the grid; the property
            // returns a new delegate on each read.
            FiltExportData = DataFilter;

            base.InitForm(form);
        }

        protected override void CreateGridColumns(DFBrowseGrid grid)
        {
            // Only a placeholder: GetQueryDom clears the grid's columns on every query and
            // regenerates them from the final query through the base implementation.
            grid.Columns.Add(new DFBrowseGridAutoColumn());
        }

        /// <summary>
        /// 构造查询界面
        /// </summary>
        /// <param name="vPanel"></param>
        protected override void AddQueryControls(VLayoutPanel vPanel)
        {
            var container = new TableLayoutPanel(2, 19);//2列19行
            vPanel.Add(container);

            // i is the current table row. Each filter adds its label at rows i to i+1 without
            // moving i, then adds its control with ++i. C# evaluates arguments left to right, so
            // with i = 0 the control also goes to rows 0 to 1 and i becomes 1. A label must
            // therefore be added before its control.
            int i = 0;

            const int labelPercent = 4;

            //申请日期
            container.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["ApplyDate"], labelPercent));
            container.Add(1, 2, i, ++i, QueryCreator.TimeRange(mDFInfo.Fields["ApplyDate"], mQueryContainer, "MinApplyDate", "MaxApplyDate", null, null));

            //调拨日期
            container.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["TransferDate"], labelPercent));
            // The transfer date range defaults to a minimum of today's date with no maximum, while
            // the apply date range above has no defaults.
            container.Add(1, 2, i, ++i, QueryCreator.TimeRange(mDFInfo.Fields["TransferDate"], mQueryContainer, "MinTransferDate", "MaxTransferDate", DateTime.Now.Date, null));
            //授权单位
            container.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["AccountingUnit_ID"], labelPercent));
            // The link converts each selected key with Int64.Parse, so a key that is not an
            // integer throws a FormatException.
            container.Add(1, 2, i, ++i, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["AccountingUnit_ID"], "授权会计单位"), s => Int64.Parse(s)), "AccountingUnit_ID"));
            //授权部门
            container.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["Dept_ID"], labelPercent));
            // The cast result is kept in DeptSelect because GetQueryDom reads its DisplayValue.
            DeptSelect = container.Add(1, 2, i, ++i, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Dept_ID"], "授权部门"), s => Int64.Parse(s)), "Dept_ID"));
            //授权员工
            container.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["Staff_ID"], labelPercent));
            container.Add(1, 2, i, ++i, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Staff_ID"], "授权员工"), s => Int64.Parse(s)), "Staff_ID"));
            //调出仓库
            container.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["OutStore_ID"], labelPercent));
            container.Add(1, 2, i, ++i, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["OutStore_ID"], "授权仓库"), s => Int64.Parse(s)), "OutStore_ID"));
            //调入仓库
            container.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["InStore_ID"], labelPercent));
            container.Add(1, 2, i, ++i, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["InStore_ID"], "授权仓库"), s => Int64.Parse(s)), "InStore_ID"));
            //运输方式
            container.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["TransportType_ID"], labelPercent));
            container.Add(1, 2, i, ++i, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["TransportType_ID"], "运输方式"), s => Int64.Parse(s)), "TransportType_ID"));
            //车辆
            container.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["Car_ID"], labelPercent));
            container.Add(1, 2, i, ++i, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Car_ID"], "车辆"), s => Int64.Parse(s)), "Car_ID"));
            //司机
            container.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["Staff_ID2"], labelPercent));
            // The driver filter uses the same staff source as the authorized staff filter, but
            // binds to Staff_ID2.
            container.Add(1, 2, i, ++i, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Staff_ID2"], "授权员工"), s => Int64.Parse(s)), "Staff_ID2"));

            //存货分类
            container.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["GoodsClass_ID"], labelPercent));
            GoodsClassSelect = container.Add(1, 2, i, ++i, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["GoodsClass_ID"], "存货分类全部"), s => Int64.Parse(s)), "GoodsClass_ID"));

            container.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["Catalog33_ID"], labelPercent));
            // Catalog33 and Catalog34 both use the "树形分类" source. They differ only by the
            // tree-type name passed in: brand here, product line for Catalog34.
            Catalog33Select = container.Add(1, 2, i, ++i, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Catalog33_ID"], "树形分类", FendaVan.Sale.NamedValueTemplate.树形分类类型_Sale.存货品牌.Name, true), s => Int64.Parse(s)), "Catalog33_ID"));

            container.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["Catalog34_ID"], labelPercent));
            Catalog34Select = container.Add(1, 2, i, ++i, (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Catalog34_ID"], "树形分类", FendaVan.Sale.NamedValueTemplate.树形分类类型_Sale.产品线.Name, true), s => Int64.Parse(s)), "Catalog34_ID"));

            // Uses fixed label text instead of a field prompt, while the choice box itself binds
            // to Goods_ID.
            container.Add(0, 1, i, i + 1, new SimpleLabel("存货名称", labelPercent));
            container.Add(1, 2, i, ++i, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Goods_ID"], "存货"), s => Int64.Parse(s)), "Goods_ID"));

            //经营属性
            _innerChoiceRbtn = new System.Web.UI.WebControls.RadioButton() { GroupName = "BusinessProperty", Text = "内部调拨", Checked = true };
            _officeChoiceRbtn = new System.Web.UI.WebControls.RadioButton() { GroupName = "BusinessProperty", Text = "办事处调拨" };
            var hl = new HLayoutPanel();
            container.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["BusinessProperty"], labelPercent));
            hl.Add(_innerChoiceRbtn);
            hl.Add(_officeChoiceRbtn);
            container.Add(1, 2, i, ++i, hl);

            _allChoiceRbtn = new System.Web.UI.WebControls.RadioButton() { GroupName = "CheckTransferState", Text = "全部调出单", Checked = true };
            _checkedChoiceRbtn = new System.Web.UI.WebControls.RadioButton() { GroupName = "CheckTransferState", Text = "已调入调出单" };

            var hl1 = new HLayoutPanel();
            // This row reuses the BusinessProperty label for the transfer-state radio buttons.
            container.Add(0, 1, i, i + 1, new DFLabel(mDFInfo.Fields["BusinessProperty"], labelPercent));
            hl1.Add(_allChoiceRbtn);
            hl1.Add(_checkedChoiceRbtn);
            container.Add(1, 2, i, ++i, hl1);

            //显示字段
            container.Add(0, 1, i, i + 1, new SimpleLabel("显示字段", labelPercent), new TableLayoutOption(System.Web.UI.WebControls.HorizontalAlign.Left, System.Web.UI.WebControls.VerticalAlign.Top));
            // RepeatColumns = 6 with horizontal direction lays the twenty field items out in rows
            // of six.
            ShowFieldList = new System.Web.UI.WebControls.CheckBoxList();
            ShowFieldList.RepeatColumns = 6;
            ShowFieldList.RepeatDirection = System.Web.UI.WebControls.RepeatDirection.Horizontal;
            container.Add(1, 2, i, ++i, ShowFieldList);
            ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(mDFInfo.Fields["AccountingUnit_Name"].Prompt, "AccountingUnit_Name"));
            ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(mDFInfo.Fields["DayOfApplyDate"].Prompt, "DayOfApplyDate"));
            ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(mDFInfo.Fields["DayOfTransferDate"].Prompt, "DayOfTransferDate"));
            ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(mDFInfo.Fields["DayOfTransferInDate"].Prompt, "DayOfTransferInDate"));
            ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(mDFInfo.Fields["TransferOut_ID"].Prompt, "TransferOut_ID"));
            ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(mDFInfo.Fields["TransferIn_ID"].Prompt, "TransferIn_ID"));
            ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(mDFInfo.Fields["Dept_Name"].Prompt, "Dept_Name"));
            ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(mDFInfo.Fields["Staff_Name"].Prompt, "Staff_Name"));
            ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(mDFInfo.Fields["OutStore_Name"].Prompt, "OutStore_Name"));
            ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(mDFInfo.Fields["InStore_Name"].Prompt, "InStore_Name"));
            ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(mDFInfo.Fields["TransportType_Name"].Prompt, "TransportType_Name"));
            ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(mDFInfo.Fields["Car_Name"].Prompt, "Car_Name"));
            ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(mDFInfo.Fields["Staff2_Name"].Prompt, "Staff2_Name"));
            ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(mDFInfo.Fields["GoodsClass_Name"].Prompt, "GoodsClass_Name"));
            ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(mDFInfo.Fields["Catalog33_Name"].Prompt, "Catalog33_Name"));
            ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(mDFInfo.Fields["Catalog34_Name"].Prompt, "Catalog34_Name"));
            ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(mDFInfo.Fields["Goods_Code"].Prompt, "Goods_Code"));
            ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(mDFInfo.Fields["Goods_Name"].Prompt, "Goods_Name"));
            ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(mDFInfo.Fields["BatchNo_Name"].Prompt, "BatchNo_Name"));
            // No item is pre-selected. With nothing checked, the query outputs only the main unit,
            // the two sums and Diff.
            ShowFieldList.Items.Add(new System.Web.UI.WebControls.ListItem(mDFInfo.Fields["Goods_Type"].Prompt, "Goods_Type"));

            //显示格式
            container.Add(0, 1, i, i + 1, new SimpleLabel("显示格式", labelPercent), new TableLayoutOption(System.Web.UI.WebControls.HorizontalAlign.Left, System.Web.UI.WebControls.VerticalAlign.Top));
            ShowTypeList = new System.Web.UI.WebControls.CheckBoxList();
            ShowTypeList.RepeatColumns = 6;
            ShowTypeList.RepeatDirection = System.Web.UI.WebControls.RepeatDirection.Horizontal;
            container.Add(1, 2, i, ++i, ShowTypeList);
            // Both lists are registered with the base page's query controls under their caption
            // keys.
            mQueryControls.Add("显示格式", ShowTypeList);
            mQueryControls.Add("显示字段", ShowFieldList);
            // Row merging starts unchecked and paging starts checked.
            var itemGroup = new System.Web.UI.WebControls.ListItem("合并单元格");
            itemGroup.Selected = false;
            var itemPage = new System.Web.UI.WebControls.ListItem("分页");
            itemPage.Selected = true;
            ShowTypeList.Items.Add(itemGroup);
            ShowTypeList.Items.Add(itemPage);

            base.AddQueryControls(vPanel);
        }

        protected override DQueryDom GetQueryDom()
        {
            // Pushes the display value of each tree-type selection into mQueryContainer under the
            // prefixes Dept, GoodsClass, Catalog33 and Catalog34, before the base query is built
            // from that container.
            FendaVan.Sale.BL.Util.SetContainerParameters(mQueryContainer, "Dept", DeptSelect.DisplayValue);
            FendaVan.Sale.BL.Util.SetContainerParameters(mQueryContainer, "GoodsClass", GoodsClassSelect.DisplayValue);
            FendaVan.Sale.BL.Util.SetContainerParameters(mQueryContainer, "Catalog33", Catalog33Select.DisplayValue);
            FendaVan.Sale.BL.Util.SetContainerParameters(mQueryContainer, "Catalog34", Catalog34Select.DisplayValue);

            var dom = base.GetQueryDom();

            // The group always has one checked button. Inner transfers are rows whose
            // BusinessProperty is null; office transfers match the 办事处调拨 value.
            if (_innerChoiceRbtn.Checked)
            {
                dom.Where.Conditions.Add(DQCondition.IsNull(DQExpression.Field("BusinessProperty")));
            }
            else if (_officeChoiceRbtn.Checked)
            {
                dom.Where.Conditions.Add(DQCondition.EQ("BusinessProperty", FendaVan.Sale.NamedValueTemplate.Sale业务属性.办事处调拨));
            }

            // Limits rows to those whose transfer-in bill state is either 已审核 or 已完毕; the "all"
            // choice adds no condition.
            if (_checkedChoiceRbtn.Checked)
            {
                dom.Where.Conditions.Add(DQCondition.Or(DQCondition.EQ("TransferIn_BillState", 单据状态.已审核), DQCondition.EQ("TransferIn_BillState", 单据状态.已完毕)));
            }

            //组织机构权限
            dom = FendaVan.Web.Pages.Utils.AuthorizeUtil.AddOrganizationAuthorising(dom, "Dept_Organization_ID", "Staff_Organization_ID");

            // Drops whatever columns the base produced, keeping its where conditions, so the
            // output consists only of the columns added below, in this order.
            dom.Columns.Clear();

            // The root source alias is passed to AddMainUnitNumCol so its conditional sums refer
            // to the view's own BillType and MainUnitNum.
            var e = dom.From.RootSource.Alias;

            // i counts output columns. AddTreeColumn receives it by reference along with a tree
            // depth, and every checked item then adds one more to it.
            int i = 0;
            foreach (System.Web.UI.WebControls.ListItem item in ShowFieldList.Items)
            {
                if (item.Selected)
                {
                    switch (item.Value)
                    {
                        case "GoodsClass_Name":
                            // The depth comes from GetDepth, using the tree-depth setting and the
                            // current selection's display value, so the tree name is shown at the
                            // level it yields.
                            FendaVan.Sale.BL.Util.AddTreeColumn(dom, "GoodsClass", GetDepth(GoodsClass_TreeDepth, GoodsClassSelect.DisplayValue), ref i);
                            break;
                        case "Catalog33_Name":
                            FendaVan.Sale.BL.Util.AddTreeColumn(dom, "Catalog33", GetDepth(Catalog33_TreeDepth, Catalog33Select.DisplayValue), ref i);
                            break;
                        case "Catalog34_Name":
                            FendaVan.Sale.BL.Util.AddTreeColumn(dom, "Catalog34", GetDepth(Catalog34_TreeDepth, Catalog34Select.DisplayValue), ref i);
                            break;
                        default:
                            // An ordinary field is both selected and grouped by, so each distinct
                            // combination of checked fields gives one result row.
                            dom.Columns.Add(DQSelectColumn.Field(item.Value));
                            dom.GroupBy.Expressions.Add(DQExpression.Field(item.Value));
                            break;
                    }
                    i = i + 1;
                }
            }

            // The main unit is always added after the chosen fields and grouped, so quantities in
            // different units are never summed together.
            foreach (var strName in new string[] { "Goods_MainUnit" })
            {
                dom.Columns.Add(DQSelectColumn.Field(strName));
                dom.GroupBy.Expressions.Add(DQExpression.Field(strName));
                i = i + 1;
            }

            // Column names "调出数量" and "调入数量" must match the names DataFilter reads.
            AddMainUnitNumCol("调出数量", "调出单", dom, e);
            AddMainUnitNumCol("调入数量", "调入单", dom, e);

            #region 差异数
            // Diff is selected and grouped as a view field, but DataFilter overwrites every row's
            // Diff from the two sums.
            dom.Columns.Add(DQSelectColumn.Field("Diff"));
            dom.GroupBy.Expressions.Add(DQExpression.Field("Diff"));
            #endregion

            // Grid columns are rebuilt from the new query through the base implementation, not
            // through this class's override.
            mResultGrid.Columns.Clear();
            base.CreateGridColumns(mResultGrid);

            // FindByText returns null when no item has that text, so both lookups depend on the
            // item texts set in AddQueryControls.
            if (ShowTypeList.Items.FindByText("合并单元格").Selected)//合并单元格
            {
                mResultGrid.EnableRowsGroup = true;
            }
            else
            {
                mResultGrid.EnableRowsGroup = false;
            }
            if (ShowTypeList.Items.FindByText("分页").Selected)//分页
            {
                mResultGrid.AllowPaging = true;
            }
            else
            {
                mResultGrid.AllowPaging = false;
            }
            return dom;
        }

        protected override void CreateQueryResult(FendaVan.WebControls2.VLayoutPanel vPanel)
        {
            base.CreateQueryResult(vPanel);

            // Runs the same Diff calculation as the export filter set in InitForm.
            mResultGrid.DataFilter = DataFilter;
        }

        private Action<DFDataTable> DataFilter
        {
            get
            {
                return (tbl) =>
                {
                    // Diff is out minus in, with null read as missing. For example, out 10 and in
                    // 7 give 3; out 10 with in null gives 10; out null with in 7 gives -7; both
                    // null give 0.
                    for (int i = 0; i < tbl.Rows.Count; i++)
                    {
                        var r = tbl.Rows[i];

                        // The casts expect each cell to hold a Money<decimal>? or null, which is
                        // what the sums from AddMainUnitNumCol produce.
                        var value1 = (Money<decimal>?)r["调出数量"];
                        var value2 = (Money<decimal>?)r["调入数量"];

                        if (value1 != null && value2 != null)
                        {
                            r["Diff"] = (Money<decimal>?)(value1.Value - value2.Value);
                        }
                        else if (value1 != null && value2 == null)
                        {
                            r["Diff"] = (Money<decimal>?)value1.Value;
                        }
                        else if (value1 == null && value2 != null)
                        {
                            r["Diff"] = (Money<decimal>?)(0 - value2.Value);
                        }
                        else
                        {
                            r["Diff"] = 0;
                        }
                    }
                };
            }
        }

        /// <summary>
        /// Adds a column named strColName that sums MainUnitNum only on rows whose BillType equals
        /// strBillType; other rows contribute null. A group with no rows of that type gets null,
        /// which DataFilter treats as missing. The column's index is added to SumColumnsIndex.
        /// </summary>
        private void AddMainUnitNumCol(string strColName, string strBillType, DQueryDom dom, JoinAlias alias)
        {
            var col1 = DQSelectColumn.Create(DQExpression.Sum(DQExpression.LogicCase(DQCondition.EQ(alias, "BillType", strBillType),
                DQExpression.Field(alias, "MainUnitNum"), DQExpression.Value(null))), strColName);
            dom.Columns.Add(col1);

            SumColumnsIndex.Add(dom.Columns.IndexOf(col1));
        }
    }
}
