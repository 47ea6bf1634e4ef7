/*
 * Builds a promotion analysis report page that sums promotion bill data grouped by the fields the
 * user ticks. AddQueryControls lays out filter boxes registered in mQueryContainer, plus two
 * checkbox lists: one for display fields and one for display format. GetQueryDom reads those
 * choices, pushes the tree selections into the container, then rebuilds the select and group-by
 * lists from the ticked fields. It appends the fixed promotion manner, limit, sold quantity and
 * completion columns, and records the positions of summed columns in SumColumnsIndex. InitForm
 * hooks grid row binding to fill the last cell of each detail row with sold quantity divided by
 * limit, which relies on the final column order GetQueryDom builds.
 */
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.Utils;
using System;
using System.Linq;
using System.Data;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using FendaVan.Sale;
using FendaVan.Sale.BO.Views;
using FendaVan.Sale.NamedValueTemplate;
using FendaVan.Web.Pages.Utils;
using FendaVan.WebControls2;
using FendaVan.WebControls2.QBELinks;
using FendaVan.WPFFrameworks.NameValueTemplate;
using FendaVan.Sale.BL;

namespace FendaVan.Web.Pages.Reports
{
    /// <summary>
    /// 促销分析
    /// </summary>
    class PriceBillSumAnalyse : ReportPageAuthorized<PriceBillAnalyse_View>
    {
        /// <summary>
        /// 部门选择框
        /// </summary> 
        DFChoiceBox _deptSelect;

        /// <summary>
        /// 存货分类选择框
        /// </summary> 
        DFChoiceBox _goodsClassSelect;

        /// <summary>
        /// 存货分类33选择框
        /// </summary> 
        DFChoiceBox _catalog33Select;

        /// <summary>
        /// 存货分类34选择框
        /// </summary>
        DFChoiceBox _catalog34Select;

        /// <summary>
        /// 客户分类选择框
        /// </summary> 
        DFChoiceBox _buyerClassSelect;

        /// <summary>
        /// 地区选择框
        /// </summary> 
        DFChoiceBox _zoneSelect;

        /// <summary>
        /// 显示字段
        /// </summary>
        CheckBoxList _showFieldList;

        /// <summary>
        /// 显示格式
        /// </summary>
        CheckBoxList _showTypeList;

        /// <summary>
        /// 页面标题
        /// </summary>        
        protected override string Caption
        {
            get
            {
                return "促销分析";
            }
        }

        /// <summary>
        /// 角色名
        /// </summary>
        protected override string RoleName
        {
            get
            {
                // The role string is built from Caption, giving "财务报表.促销分析", so changing the
                // caption also changes the role this page asks for.
                return "财务报表." + Caption;
            }
        }

        /// <summary>
        /// 初始化Form
        /// </summary>
        /// <param name="form">第一层form</param>
        protected override void InitForm(HtmlForm form)
        {
            this.EnableExcelExport = true;
            base.InitForm(form);

            // Runs for each detail row and computes the completion rate from the row's own cells,
            // since the query only returns the grouped TempField for that column.
            this.mBrowseGrid.OnDetailDataBound += new Action<HtmlTableRow, object>(delegate(HtmlTableRow sender, object obj)
            {
                // Positions count from the row's end and match the last three columns GetQueryDom
                // appends: limit is third from last, sold quantity second from last, and
                // completion rate last.
                int lastCell = sender.Cells.Count;
                // A blank limit or blank sold quantity leaves the rate blank, and skips
                // decimal.Parse, which would throw on empty text.
                if (sender.Cells[lastCell - 2].InnerText.Trim() == "" || sender.Cells[lastCell - 3].InnerText.Trim() == "")
                {
                    sender.Cells[lastCell - 1].InnerText = "";
                    return;
                }

                decimal limitNum = decimal.Parse(sender.Cells[lastCell - 3].InnerText);
                // A zero limit leaves the rate blank instead of raising a DivideByZeroException in
                // the division below.
                if (limitNum == 0)
                {
                    sender.Cells[lastCell - 1].InnerText = "";
                    return;
                }

                // For example, sold 45 against a limit of 60 gives 0.75, shown as "75.00%".
                sender.Cells[lastCell - 1].InnerText = (decimal.Parse(sender.Cells[lastCell - 2].InnerText) / limitNum).ToString("0.00%");
            });
        }

        /// <summary>
        /// 创建报表列
        /// </summary>
        /// <param name="grid">需要创建报表列的表</param>
        protected override void CreateGridColumns(DFBrowseGrid grid)
        {
            // Only an auto column is added, so the grid's columns come from whatever GetQueryDom
            // selected; GetQueryDom clears mResultGrid and calls this again on each query.
            grid.Columns.Add(new DFBrowseGridAutoColumn());
        }

        #region 添加查询控件
        protected override void AddQueryControls(VLayoutPanel vPanel)
        {
            TableLayoutPanel panel = new TableLayoutPanel(2, 15);
            vPanel.Add(panel);
            // Row counter: each label takes rows lineNo to lineNo+1, then the control's ++lineNo
            // is evaluated after the start row has been read, so both share a row and the counter
            // moves to the next one.
            int lineNo = 0;

            #region 促销单号、客户名
            panel.Add(0, 1, lineNo, lineNo + 1, new DFLabel(mDFInfo.Fields["BillID"], DFLabelMode.Prompt));
            panel.Add(1, 2, lineNo, ++lineNo, mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["BillID"]), "BillID"));
            panel.Add(0, 1, lineNo, lineNo + 1, new DFLabel(mDFInfo.Fields["Buyer_Names"], DFLabelMode.Prompt));
            panel.Add(1, 2, lineNo, ++lineNo, mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["Buyer_Names"]), "Buyer_Names"));
            #endregion

            #region 订货时间、录入时间
            panel.Add(0, 1, lineNo, lineNo + 1, new DFLabel(mDFInfo.Fields["AccountBill_OrderTime"], DFLabelMode.Prompt));
            panel.Add(1, 2, lineNo, ++lineNo, QueryCreator.DateRange(mDFInfo.Fields["AccountBill_OrderTime"], mQueryContainer, "MinOrderTime", "MaxOrderTime"));

            panel.Add(0, 1, lineNo, lineNo + 1, new DFLabel(mDFInfo.Fields["AccountBill_EntryTime"], DFLabelMode.Prompt));
            panel.Add(1, 2, lineNo, ++lineNo, QueryCreator.TimeRange(mDFInfo.Fields["AccountBill_EntryTime"], mQueryContainer, "MinEntryTime", "MaxEntryTime", DateTime.Today, null));
            #endregion

            #region 客户分类、地区
            panel.Add(0, 1, lineNo, lineNo + 1, new DFLabel(mDFInfo.Fields["BuyerClass_ID"], DFLabelMode.Prompt));
            // The box is kept in a field because GetQueryDom reads its DisplayValue for container
            // parameters and tree depth; selected keys are parsed with long.Parse, so they must be
            // numeric.
            _buyerClassSelect = panel.Add(1, 2, lineNo, ++lineNo, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["BuyerClass_ID"], "客户分类全部"), s => long.Parse(s))
            , "BuyerClass_ID"));

            panel.Add(0, 1, lineNo, lineNo + 1, new DFLabel(mDFInfo.Fields["Zone_ID"], DFLabelMode.Prompt));
            _zoneSelect = panel.Add(1, 2, lineNo, ++lineNo, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Zone_ID"], "地区全部"), s => long.Parse(s))
            , "Zone_ID"));
            #endregion

            #region 部门，授权往来客户
            panel.Add(0, 1, lineNo, lineNo + 1, new DFLabel(mDFInfo.Fields["Dept_ID"], DFLabelMode.Prompt));
            _deptSelect = panel.Add(1, 2, lineNo, ++lineNo, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Dept_ID"], "部门"), s => long.Parse(s))
            , "Dept_ID"));

            panel.Add(0, 1, lineNo, lineNo + 1, new DFLabel(mDFInfo.Fields["HeadOffice_ID"], DFLabelMode.Prompt));
            // Unlike the other tree boxes, the head office box is not stored, since GetQueryDom
            // needs no depth or parameter from it.
            panel.Add(1, 2, lineNo, ++lineNo, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["HeadOffice_ID"], "授权往来客户全部"), s => long.Parse(s))
            , "HeadOffice_ID"));
            #endregion

            #region 存货分类,存货分类33,存货分类34
            panel.Add(0, 1, lineNo, lineNo + 1, new DFLabel(mDFInfo.Fields["GoodsClass_ID"], DFLabelMode.Prompt));
            _goodsClassSelect = panel.Add(1, 2, lineNo, ++lineNo, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["GoodsClass_ID"], "存货分类全部"), s => long.Parse(s))
                , "GoodsClass_ID"));

            panel.Add(0, 1, lineNo, lineNo + 1, new DFLabel(mDFInfo.Fields["Catalog33_ID"], DFLabelMode.Prompt));
            // The Catalog33 and Catalog34 boxes both use the "树形分类" source, told apart by the
            // 树形分类类型_Sale value passed with true.
            _catalog33Select = panel.Add(1, 2, lineNo, ++lineNo, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Catalog33_ID"], "树形分类", 树形分类类型_Sale.存货品牌.Name,true), s => long.Parse(s))
                , "Catalog33_ID"));
            panel.Add(0, 1, lineNo, lineNo + 1, new DFLabel(mDFInfo.Fields["Catalog34_ID"], DFLabelMode.Prompt));
            _catalog34Select = panel.Add(1, 2, lineNo, ++lineNo, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Catalog34_ID"], "树形分类", 树形分类类型_Sale.产品线.Name,true), s => long.Parse(s))
                , "Catalog34_ID"));
            #endregion

            #region 存货
            panel.Add(0, 1, lineNo, lineNo + 1, new DFLabel(mDFInfo.Fields["Goods_ID"], DFLabelMode.Prompt));
            // The goods filter is only registered with the container; nothing else in the page
            // reads it.
            panel.Add(1, 2, lineNo, ++lineNo, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Goods_ID"], "存货全部"), s => long.Parse(s))
            , "Goods_ID"));
            #endregion

            #region 显示字段
            panel.Add(0, 1, lineNo, lineNo + 1, new SimpleLabel("显示字段"), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            _showFieldList = new CheckBoxList() { RepeatColumns = 6, RepeatDirection = RepeatDirection.Horizontal };
            panel.Add(1, 2, lineNo, ++lineNo, _showFieldList);
            // Each item's value is a view field name that GetQueryDom uses directly as a column
            // name, and the order of items here sets the order of result columns.
            _showFieldList.Items.Add(new ListItem(mDFInfo.Fields["BillID"].Prompt, "BillID"));
            _showFieldList.Items.Add(new ListItem(mDFInfo.Fields["ManFillID"].Prompt, "ManFillID"));
            _showFieldList.Items.Add(new ListItem(mDFInfo.Fields["BeginDate"].Prompt, "BeginDate"));
            _showFieldList.Items.Add(new ListItem(mDFInfo.Fields["EndDate"].Prompt, "EndDate"));
            _showFieldList.Items.Add(new ListItem(mDFInfo.Fields["BuyerClass_Name"].Prompt, "BuyerClass_Name"));
            _showFieldList.Items.Add(new ListItem(mDFInfo.Fields["Zone_Name"].Prompt, "Zone_Name"));
            _showFieldList.Items.Add(new ListItem(mDFInfo.Fields["Dept_Name"].Prompt, "Dept_Name"));
            _showFieldList.Items.Add(new ListItem(mDFInfo.Fields["Staff_Name"].Prompt, "Staff_Name"));
            _showFieldList.Items.Add(new ListItem(mDFInfo.Fields["HeadOffice_Code"].Prompt, "HeadOffice_Code"));
            _showFieldList.Items.Add(new ListItem(mDFInfo.Fields["HeadOffice_Name"].Prompt, "HeadOffice_Name"));
            _showFieldList.Items.Add(new ListItem(mDFInfo.Fields["GoodsClass_Name"].Prompt, "GoodsClass_Name"));
            _showFieldList.Items.Add(new ListItem(mDFInfo.Fields["Catalog33_Name"].Prompt, "Catalog33_Name"));
            _showFieldList.Items.Add(new ListItem(mDFInfo.Fields["Catalog34_Name"].Prompt, "Catalog34_Name"));
            _showFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Code"].Prompt, "Goods_Code"));
            _showFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Name"].Prompt, "Goods_Name"));
            _showFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Type"].Prompt, "Goods_Type"));
            // GoodsPrice and Price are not grouped; GetQueryDom turns them into quantity-weighted
            // averages.
            _showFieldList.Items.Add(new ListItem(mDFInfo.Fields["GoodsPrice"].Prompt, "GoodsPrice"));
            _showFieldList.Items.Add(new ListItem(mDFInfo.Fields["Price"].Prompt, "Price"));
            _showFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_SecondaryUnit1"].Prompt, "Goods_SecondaryUnit1"));
            // SecondaryUnit1Num is summed rather than grouped, and its column index goes into
            // SumColumnsIndex.
            _showFieldList.Items.Add(new ListItem(mDFInfo.Fields["SecondaryUnit1Num"].Prompt, "SecondaryUnit1Num"));
            _showFieldList.Items.Add(new ListItem(mDFInfo.Fields["Unit"].Prompt, "Unit"));
            #endregion

            #region 显示格式
            panel.Add(0, 1, lineNo, lineNo + 1, new SimpleLabel("显示格式", DFLabelMode.Prompt), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            _showTypeList = new CheckBoxList() { RepeatColumns = 6, RepeatDirection = RepeatDirection.Horizontal };
            panel.Add(1, 2, lineNo, ++lineNo, _showTypeList);
            mQueryControls.Add("显示格式", _showTypeList);
            mQueryControls.Add("显示字段", _showFieldList);

            // Defaults are merged cells off and paging on; GetQueryDom looks these items up by
            // text, so the texts here must stay identical.
            ListItem list1 = new ListItem("合并单元格") { Selected = false };
            ListItem list2 = new ListItem("分页") { Selected = true };
            _showTypeList.Items.Add(list1);
            _showTypeList.Items.Add(list2);
            #endregion
        }
        #endregion

        #region 获取Dom
        protected override DQueryDom GetQueryDom()
        {
            // The selected tree values are written into container parameters before
            // base.GetQueryDom runs, so they are in place when the base query is built.
            Util.SetContainerParameters(mQueryContainer, "Dept", _deptSelect.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "GoodsClass", _goodsClassSelect.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "Catalog33", _catalog33Select.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "Catalog34", _catalog34Select.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "BuyerClass", _buyerClassSelect.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "Zone", _zoneSelect.DisplayValue);

            DQueryDom query = base.GetQueryDom();

            //组织机构处理
            query = AuthorizeUtil.AddOrganizationAuthorising(query, new[] { "Dept_Organization_ID", "Staff_Organization_ID" });
            // Drops the base query's columns so that only the ticked fields and the fixed tail
            // columns below are selected.
            query.Columns.Clear();

            //添加分组和汇总信息
            int index = 0;
            foreach (ListItem li in _showFieldList.Items)
            {
                if (li.Selected)
                {
                    switch (li.Value)
                    {
                        case "SecondaryUnit1Num":
                        case "PriceBillMoney":
                            query.Columns.Add(DQSelectColumn.Sum(li.Value));
                            SumColumnsIndex.Add(index);
                            break;
                        case "GoodsPrice":
                        case "Price":
                            string displayText = li.Value == "Price" ? "促销价格" : "原价格";
                            // Weighted average: sum(price × UnitNum) / sum(UnitNum); for 10 units
                            // at 5 and 30 units at 4 this gives (50+120)/40 = 4.25. NullIfZero
                            // turns a zero quantity total into null, so the division yields null
                            // instead of failing.
                            query.Columns.Add(DQSelectColumn.Create(DQExpression.Divide(DQExpression.Sum(DQExpression.Multiply(DQExpression.Field(li.Value),DQExpression.Field("UnitNum"))),DQExpression.NullIfZero(DQExpression.Sum(DQExpression.Field("UnitNum")))),displayText));
                            break;
                        case "Dept_Name":
                            // Tree name columns go through Util.AddTreeColumn with a depth from
                            // GetDepth, and index is passed by ref so the helper can move it past
                            // the columns it adds.
                            Util.AddTreeColumn(query, "Dept", GetDepth(Dept_TreeDepth, _deptSelect.DisplayValue), ref index);
                            break;
                        case "BuyerClass_Name":
                            Util.AddTreeColumn(query, "BuyerClass", GetDepth(BuyerClass_TreeDepth, _buyerClassSelect.DisplayValue), ref index);
                            break;
                        case "GoodsClass_Name":
                            Util.AddTreeColumn(query, "GoodsClass", GetDepth(GoodsClass_TreeDepth, _goodsClassSelect.DisplayValue), ref index);
                            break;
                        case "Zone_Name":
                            Util.AddTreeColumn(query, "Zone", GetDepth(Zone_TreeDepth, _zoneSelect.DisplayValue), ref index);
                            break;
                        case "Catalog33_Name":
                            Util.AddTreeColumn(query, "Catalog33", GetDepth(Catalog33_TreeDepth, _catalog33Select.DisplayValue), ref index);
                            break;
                        case "Catalog34_Name":
                            Util.AddTreeColumn(query, "Catalog34", GetDepth(Catalog34_TreeDepth, _catalog34Select.DisplayValue), ref index);
                            break;
                        // Any other ticked field is selected and grouped as-is, so each distinct
                        // combination of these fields forms one report row.
                        default:
                            query.Columns.Add(DQSelectColumn.Field(li.Value));
                            query.GroupBy.Expressions.Add(DQExpression.Field(li.Value));
                            break;
                    }
                    // Advances once for every ticked item, whichever case handled it.
                    index++;
                }
            }

            // The fixed tail columns are added after the ticked fields, so their order here is
            // what the row handler in InitForm relies on.
            query.Columns.Add(DQSelectColumn.Field("LimitManner")); //查询促销方式
            query.GroupBy.Expressions.Add(DQExpression.Field("LimitManner")); //按照促销方式分组
            index++;

            query.Columns.Add(DQSelectColumn.Field("LimitNum", "促销限量")); //查询促销限量
            query.GroupBy.Expressions.Add(DQExpression.Field("LimitNum"));                   //按照促销限量分组
            index++;

            // Sold quantity is the second-to-last column, and its position is recorded as a summed
            // column.
            query.Columns.Add(DQSelectColumn.Sum("UnitNum", "已销售数量"));
            SumColumnsIndex.Add(index);

            // Grouping by TempField keeps it valid in the grouped select; the cell it fills is
            // overwritten with the completion rate when each row is bound.
            query.Columns.Add(DQSelectColumn.Field("TempField", "完成率"));
            query.GroupBy.Expressions.Add(DQExpression.Field("TempField"));

            // A second organization restriction, on head office and buyer fields, is applied after
            // the column list is complete.
            query = AuthorizeUtil.AddOrganizationAuthorising(query, new[] { "HeadOffice_Organization_ID", "Buyer_Organization_ID" });

            // The grid columns are rebuilt on every query so they match the newly chosen fields.
            mResultGrid.Columns.Clear();
            CreateGridColumns(mResultGrid);
            // FindByText relies on the texts added in AddQueryControls; if an item were missing,
            // it would return null and Selected would throw.
            mResultGrid.EnableRowsGroup = _showTypeList.Items.FindByText("合并单元格").Selected;
            mResultGrid.AllowPaging = _showTypeList.Items.FindByText("分页").Selected;
            return query;
        }
        #endregion           
    }
}
