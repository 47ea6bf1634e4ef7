/*
 * Builds the query page for an out-of-stock expectation report over OutOfStockExpect_View.
 * AddQueryControls lays out filters for goods, batch number, goods class and two tree catalogs,
 * plus two checkbox lists for the fields to show and the display format, and keeps several of
 * these controls in fields. GetQueryDom reads those fields at query time, so it relies on
 * AddQueryControls having run first. It sets tree-field parameters, replaces the base query's
 * columns with the selected fields (summing quantity fields and grouping by the rest), records
 * which positions were summed, rebuilds the grid columns and applies the merge and paging options.
 */
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using FendaVan.WebControls2;
using Forks.EnterpriseServices.DataForm;
using FendaVan.Sale;
using FendaVan.Sale.BO;
using FendaVan.Sale.BO.Views;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.WPFFrameworks;
using NamedValueTemplate = FendaVan.Sale.NamedValueTemplate;

namespace FendaVan.Web.Pages.Reports {
    /// <summary>
    /// 报表需要权限
    /// </summary>
    internal class OutOfStockExpectAnalyse : ReportPageAuthorized<OutOfStockExpect_View> {
        /// <summary>
        /// 存货分类
        /// </summary>
        DFChoiceBox GoodsClassSelect;
        /// <summary>
        /// 品牌
        /// </summary>
        DFChoiceBox Catalog33Select;
        /// <summary>
        /// 产品线
        /// </summary>
        DFChoiceBox Catalog34Select;
        /// <summary>
        /// 显示字段
        /// </summary>
        CheckBoxList ShowFieldList;
        /// <summary>
        /// 显示格式
        /// </summary>
        CheckBoxList ShowTypeList;

        #region 页面标题和权限名
        /// <summary>
        /// 标题
        /// </summary>
        protected override string Caption {
            get { return "缺货预期查询"; }
        }

        /// <summary>
        /// 角色名称
        /// </summary>
        protected override string RoleName {
            // The role string is the caption with a prefix, giving "储运报表.缺货预期查询", so changing
            // Caption also changes this role name.
            get { return "储运报表." + Caption; }
        }
        #endregion

        /// <summary>
        /// 初始化窗体
        /// </summary>
        /// <param name="form"></param>
        protected override void InitForm(HtmlForm form) {
            // Excel export is switched on before the base form setup runs.
            EnableExcelExport = true;
            base.InitForm(form);
        }

        #region 添加查询控件，查询结果列，设置显示字段和格式
        /// <summary>
        /// 创建表格字段
        /// </summary>
        /// <param name="grid"></param>
        protected override void CreateGridColumns(DFBrowseGrid grid) {
            // The grid gets a single auto column; GetQueryDom clears the columns and calls this
            // again on every query, so this column is never added twice.
            grid.Columns.Add(new DFBrowseGridAutoColumn());
        }

        /// <summary>
        /// 添加查询控件
        /// </summary>
        /// <param name="vPanel"></param>
        protected override void AddQueryControls(VLayoutPanel vPanel) {
            TableLayoutPanel tp = new TableLayoutPanel(2, 13);
            //将TableLayoutPanel对象添加到VLayoutPanel中
            vPanel.Add(tp);

            int labelWidth = 4;
            // Each filter takes one row, with the label in column 0 and the control in column 1;
            // "rowIndex++ + 1" uses the current row for the end bound and then advances, so the
            // next pair lands on the following row.
            int rowIndex = 0;
            //存货
            tp.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["Goods_ID"], labelWidth));
            // The multi-select link parses every selected value with long.Parse, so choice values
            // must be numeric IDs; a non-numeric value throws FormatException.
            tp.Add(1, 2, rowIndex, rowIndex++ + 1, (DFChoiceBox)mQueryContainer.AddLink(new QBELinks.ChoiceBoxMultiSelectLink(
            FendaVan.Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Goods_ID"], "存货全部"), s => long.Parse(s)), "Goods_ID"));

            //批号
            tp.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["BatchNo_ID"], labelWidth));
            tp.Add(1, 2, rowIndex, rowIndex++ + 1, mQueryContainer.AddLink(new QBELinks.ChoiceBoxMultiSelectLink(
            FendaVan.Web.Pages.Utils.QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["BatchNo_ID"], "Sale_批号全部"), s => long.Parse(s)), "BatchNo_ID"));

            //存货分类
            tp.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["GoodsClass_ID"], labelWidth));
            // Kept in a field because GetQueryDom reads its DisplayValue to build the
            // GetGoodsClassField parameter; the two catalog boxes below are stored for the same
            // reason.
            GoodsClassSelect = tp.Add(1, 2, rowIndex, rowIndex++ + 1, mQueryContainer.Add<DFChoiceBox>(FendaVan.Web.Pages.Utils.QueryCreator.DFChoiceBox(mDFInfo.Fields["GoodsClass_ID"], "存货分类全部"), "GoodsClass_ID"));


            //品牌
            tp.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["Catalog33_ID"], labelWidth));
            Catalog33Select = tp.Add(1, 2, rowIndex, rowIndex++ + 1, mQueryContainer.Add<DFChoiceBox>(FendaVan.Web.Pages.Utils.QueryCreator.DFChoiceBox(mDFInfo.Fields["Catalog33_ID"],
                "树形分类", NamedValueTemplate.树形分类类型_Sale.存货品牌.Name), "Catalog33_ID"));
            Catalog33Select.EnableInputArgument = true;

            //产品线
            tp.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["Catalog34_ID"], labelWidth));
            Catalog34Select = tp.Add(1, 2, rowIndex, rowIndex++ + 1, mQueryContainer.Add<DFChoiceBox>(FendaVan.Web.Pages.Utils.QueryCreator.DFChoiceBox(mDFInfo.Fields["Catalog34_ID"],
                "树形分类", NamedValueTemplate.树形分类类型_Sale.产品线.Name), "Catalog34_ID"));
            Catalog34Select.EnableInputArgument = true;

            //显示字段
            tp.Add(0, 1, rowIndex, rowIndex + 1, new SimpleLabel("显示字段", labelWidth), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            // Item values are view field names that GetQueryDom turns into select columns, so the
            // order of the items sets the order of the result columns.
            ShowFieldList = new CheckBoxList();
            ShowFieldList.RepeatColumns = 4;
            ShowFieldList.RepeatDirection = RepeatDirection.Horizontal;
            tp.Add(1, 2, rowIndex, rowIndex++ + 1, ShowFieldList);

            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["GoodsClass_Name"].Prompt, "GoodsClass_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Catalog33_Name"].Prompt, "Catalog33_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Catalog34_Name"].Prompt, "Catalog34_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Code"].Prompt, "Goods_Code"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Name"].Prompt, "Goods_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Type"].Prompt, "Goods_Type"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_MainUnit"].Prompt, "Goods_MainUnit"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BatchNo_Name"].Prompt, "BatchNo_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["StoreMainUnitNum"].Prompt,  "StoreMainUnitNum"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["ProduceFinishNum"].Prompt,  "ProduceFinishNum"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["WillOutMainUnitNum"].Prompt, "WillOutMainUnitNum"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["CanUsedStoreNum"].Prompt,   "CanUsedStoreNum"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BigbuyerPreOrderNum"].Prompt,"BigbuyerPreOrderNum"));
            // This item has no view field: with only text given, its Value is the same text, and
            // GetQueryDom matches on that text to compute it from two other fields.
            ShowFieldList.Items.Add(new ListItem("缺货数量"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["AlreadyOutStore"].Prompt,  "AlreadyOutStore"));

            //显示格式
            tp.Add(0, 1, rowIndex, rowIndex + 1, new SimpleLabel("显示格式", labelWidth), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            ShowTypeList = new CheckBoxList();
            ShowTypeList.RepeatColumns = 4;
            ShowTypeList.RepeatDirection = RepeatDirection.Horizontal;
            tp.Add(1, 2, rowIndex, rowIndex++ + 1, ShowTypeList);
            mQueryControls.Add("显示格式", ShowTypeList);
            mQueryControls.Add("显示字段", ShowFieldList);
            // Merged cells are off and paging is on by default; GetQueryDom looks both items up by
            // text, so these strings must match the ones used there.
            ListItem li1 = new ListItem("合并单元格");
            li1.Selected = false;
            ListItem li2 = new ListItem("分页");
            li2.Selected = true;
            ShowTypeList.Items.Add(li1);
            ShowTypeList.Items.Add(li2);

        }
        #endregion

        /// <summary>
        /// 获取dqueryDom
        /// </summary>
        /// <returns></returns>
        protected override DQueryDom GetQueryDom() {
            // Each parameter joins a fixed prefix to the query field that TreeBaseInfo returns for
            // the chosen display value; they are set before base.GetQueryDom builds the query.
            mQueryContainer.Parameters["GetGoodsClassField"] = "GoodsClass_" + TreeBaseInfo.GetQueryField(GoodsClassSelect.DisplayValue);
            mQueryContainer.Parameters["GetCatalog33Field"] = "Catalog33_" + TreeBaseInfo.GetQueryField(Catalog33Select.DisplayValue);
            mQueryContainer.Parameters["GetCatalog34Field"] = "Catalog34_" + TreeBaseInfo.GetQueryField(Catalog34Select.DisplayValue);
            DQueryDom dqueryDom = base.GetQueryDom();
            // The base columns are dropped so that only the fields ticked in ShowFieldList appear.
            dqueryDom.Columns.Clear();

            // The index grows only for selected items, so it equals the column's position in the
            // query. For example, ticking Goods_Code, Goods_Name and StoreMainUnitNum puts the sum
            // at position 2, and 2 is added to SumColumnsIndex.
            int index = 0;
            foreach (ListItem li in ShowFieldList.Items) {
                if (li.Selected) {
                    switch (li.Value) {
                        case "StoreMainUnitNum":
                        case "ProduceFinishNum":
                        case "WillOutMainUnitNum":
                        case "CanUsedStoreNum":
                        case "BigbuyerPreOrderNum":
                        case "AlreadyOutStore":
                            // Quantity fields are summed within each group instead of being
                            // grouped on.
                            dqueryDom.Columns.Add(DQSelectColumn.Sum(li.Value));
                            this.SumColumnsIndex.Add(index);
                            break;
                        case "缺货数量":
                            // The expression sums CanUsedStoreNum minus BigbuyerPreOrderNum, with
                            // nulls counted as 0. Rows of 10/4 and null/3 give 6 + (−3) = 3, and a
                            // negative total is kept.
                            dqueryDom.Columns.Add(DQSelectColumn.Create(DQExpression.Sum(DQExpression.Subtract(
                                                     DQExpression.IfNull(DQExpression.Field("CanUsedStoreNum"), DQExpression.Value(0)),
                                                     DQExpression.IfNull(DQExpression.Field("BigbuyerPreOrderNum"), DQExpression.Value(0)))),
                                                     "缺货数量"));
                            this.SumColumnsIndex.Add(index);
                            break;
                        default:
                            // Every other field is both selected and grouped, so sums are taken
                            // per distinct combination. If only quantity fields are ticked there
                            // is no GROUP BY and the sums cover all rows; if nothing is ticked the
                            // query has no columns.
                            dqueryDom.Columns.Add(DQSelectColumn.Field(li.Value));
                            dqueryDom.GroupBy.Expressions.Add(DQExpression.Field(li.Value));
                            break;
                    }
                    index++;
                }
            }
            // The grid columns are rebuilt on each query so that they stay in step with the query
            // that was just built.
            base.mResultGrid.Columns.Clear();
            CreateGridColumns(this.mResultGrid);

            // The lookup text must match an item added in AddQueryControls; otherwise FindByText
            // returns null and reading Selected throws.
            if (ShowTypeList.Items.FindByText("合并单元格").Selected) {
                mResultGrid.EnableRowsGroup = true;
            }
            else {
                mResultGrid.EnableRowsGroup = false;
            }

            // With paging off, the whole result is shown in one grid.
            if (ShowTypeList.Items.FindByText("分页").Selected) {
                mResultGrid.AllowPaging = true;
            }
            else {
                mResultGrid.AllowPaging = false;
            }

            return dqueryDom;
        }
    }
}
