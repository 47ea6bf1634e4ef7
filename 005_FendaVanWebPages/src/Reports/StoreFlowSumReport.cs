/*
 * Builds a stock-flow summary report page: for each group of goods it shows the opening balance,
 * in-period increases and decreases split by bill type, and the closing balance. AddQueryControls
 * builds the filter form and display options. GetQueryDom reads them and extends the base query.
 * It adds grouping columns for the ticked display fields and one unit column. It then adds
 * conditional SUM(CASE …) columns over BillTime and DmoTypeID, a HAVING filter that drops empty
 * groups, and rebuilds the result grid. The unit choice sets three instance fields that every
 * amount column then reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using Forks.Utils;
using FendaVan.Sale;
using FendaVan.Sale.BL;
using FendaVan.Sale.BO;
using FendaVan.Sale.BO.Views;
using FendaVan.Sale.NamedValueTemplate;
using FendaVan.Web.Pages.Utils;
using FendaVan.Web.Pages.WebControls;
using FendaVan.WebControls2;
using FendaVan.WebControls2.QBELinks;
using FendaVan.WPFFrameworks.NameValueTemplate;

namespace FendaVan.Web.Pages.Reports
{
    public class StoreFlowSumReport : ReportPageAuthorized<StoreFlow_View>
    {
        /// <summary>
        /// Each Type.GetType call yields null when its assembly cannot be loaded. Each of the four
        /// types is used only inside the Util.HasModule check for its own module.
        /// </summary>
        static readonly Type KFCTYPE = Type.GetType("FendaVan.TORMENEX.BO.SnackSaleOutStore, FendaVan.TORMENEX");
        static readonly Type MCTYPE = Type.GetType("QUASALIA.Mc.BO.SnackSaleOutStore, QUASALIA.Mc");
        static readonly Type RETURNSTYPE = Type.GetType("QUASALIA.Returns.BO.ReturnsInStore, QUASALIA.Returns");
        static readonly Type TRADETYPE = Type.GetType("QUASALIA.Trade.BO.TradeInvoice, QUASALIA.Trade");

        /// <summary>
        /// These choosers are kept so GetQueryDom can read their DisplayValue for the tree
        /// parameters and tree depths.
        /// </summary>
        private DFChoiceBox _goodsClassSelect;
        private DFChoiceBox _catalog33Select;
        private DFChoiceBox _catalog34Select;
        /// <summary>
        /// All three radio buttons share GroupName "SelectUnit", so the browser lets only one be
        /// checked. GetQueryDom tests them in order 1, 2, statistic.
        /// </summary>
        private RadioButton _radioBtn1;
        private RadioButton _radioBtn2;
        private RadioButton _statisticradioBtn;
        /// <summary>
        /// The three checkbox lists drive column choice in GetQueryDom. Statistic and format items
        /// are looked up by their text, so the text here and in GetQueryDom must stay identical.
        /// </summary>
        private CheckBoxList _showTypeList;
        private CheckBoxList _showFieldList;
        private CheckBoxList _statisticalMethods;
        private QueryDateRange _queryRange;


        protected override string Caption
        {
            get
            {
                return "进销存汇总"; 
            }
        }

        protected override string RoleName
        {
            get
            {
                // Evaluates to "储运报表.进销存汇总", so renaming Caption also changes the role string
                // checked for this page.
                return "储运报表." + Caption;
            }
        }

        protected override void InitForm(HtmlForm form)
        {
            this.EnableExcelExport = true;
            base.InitForm(form);
        }

        protected override void CreateGridColumns(DFBrowseGrid grid)
        {
            // A single DFBrowseGridAutoColumn. GetQueryDom clears the grid and calls this again
            // after it has rebuilt the query.
            grid.Columns.Add(new DFBrowseGridAutoColumn());
        }

        protected override void AddQueryControls(VLayoutPanel vPanel)
        {
            // Each Add(c0, c1, r0, r1, control) places a control in columns c0..c1 and rows
            // r0..r1. In `row, row = row + 1` C# evaluates arguments left to right. With row = 0,
            // the call receives 0 and 1 and leaves row at 1, so each filter takes the next row.
            var table = new TableLayoutPanel(2, 19);
            var row = 0;
            var hbox = new HLayoutPanel();
            var tableLayout = new TableLayoutPanel(1, 1);
            tableLayout.Add(0, 1, 0, 1, hbox);
            vPanel.Add(table);
            vPanel.Add(tableLayout);

            #region 添加查询条件

            // 根据时间查询
            table.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields["BillTime"], 3));
            table.Add(1, 2, row, row = row + 1, QueryCreator.TimeRange(mDFInfo.Fields["BillTime"], mQueryContainer, "MinDate", "MaxDate", DateTime.Now.Date));
            // 根据建立时间查询
            table.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields["CreateDate"], 3));
            table.Add(1, 2, row, row = row + 1, QueryCreator.TimeRange(mDFInfo.Fields["CreateDate"], mQueryContainer, "MinCreateDate", "MaxCreateDate"));
            // 根据会计单位输入查询
            table.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields["AccountingUnit_ID"], 4));
            table.Add(1, 2, row, row = row + 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["AccountingUnit_ID"], "授权会计单位全部"), (s) => long.Parse(s)), "AccountingUnit_ID"));
            // 根据仓库输入查询
            table.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields["Store_ID"], 4));
            table.Add(1, 2, row, row = row + 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Store_ID"], "授权仓库全部"), (s) => long.Parse(s)), "Store_ID"));
            table.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields["CargoSpace"], 4));
            table.Add(1, 2, row, row = row + 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["CargoSpace"], "Sale_货位"), (s) => s), "CargoSpace"));
            table.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields["BeginProduceTime"], 4));
            table.Add(1, 2, row, row = row + 1, QueryCreator.TimeRange(mDFInfo.Fields["BeginProduceTime"], mQueryContainer, "MinBeginProduceTime", "MaxBeginProduceTime"));
            // 根据存货分类输入查询
            table.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields["GoodsClass_ID"], 4));
            // The returned control is cast to DFChoiceBox and stored. GetQueryDom uses it for tree
            // parameters and depth, so this cast must keep matching the control type that the link
            // returns.
            _goodsClassSelect = table.Add(1, 2, row, row = row + 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["GoodsClass_ID"], "存货分类全部"), s => long.Parse(s)), "GoodsClass_ID")) as DFChoiceBox;
            // 根据存货品牌输入查询
            table.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields["Catalog33_ID"], 4));
            _catalog33Select = table.Add(1, 2, row, row = row + 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Catalog33_ID"], "树形分类", 树形分类类型_Sale.存货品牌.Name, true), s => long.Parse(s)), "Catalog33_ID")) as DFChoiceBox;
            _catalog33Select.EnableInputArgument = true; //能否通过输入进行选择
            // 根据产品线输入查询
            table.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields["Catalog34_ID"], 4));
            _catalog34Select = table.Add(1, 2, row, row = row + 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Catalog34_ID"], "树形分类", 树形分类类型_Sale.产品线.Name, true), s => long.Parse(s)), "Catalog34_ID")) as DFChoiceBox;
            _catalog34Select.EnableInputArgument = true; //能否通过输入进行选择
            // 根据存货输入查询
            table.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields["Goods_ID"], 4));
            table.Add(1, 2, row, row = row + 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Goods_ID"], "存货全部"), (s) => long.Parse(s)), "Goods_ID"));
            // 根据存货代码输入查询
            table.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields["Goods_Code"], 4));
            table.Add(1, 2, row, row = row + 1, mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["Goods_Code"]), "Goods_Code"));
            // 根据存货名称输入查询
            table.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields["Goods_Name"], 4));
            table.Add(1, 2, row, row = row + 1, mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["Goods_Name"]), "Goods_Name"));
            // 根据批号输入查询
            table.Add(0, 1, row, row + 1, new DFLabel(mDFInfo.Fields["BatchNo_ID"], 4));
            table.Add(1, 2, row, row = row + 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["BatchNo_ID"], "Sale_批号全部"), (s) => long.Parse(s)), "BatchNo_ID"));
            //获得单位输入查询
            table.Add(0, 1, row, row + 1, new SimpleLabel("显示单位"));
            // The main unit is checked by default, which matches the MainUnit defaults of
            // _increaseField, _reduceField and _balanceField.
            _radioBtn1 = new RadioButton() { Text = "主单位", Checked = true, GroupName = "SelectUnit" };
            _radioBtn2 = new RadioButton() { Text = "辅单位", Checked = false, GroupName = "SelectUnit" };
            _statisticradioBtn = new RadioButton() { Text = "统计单位", Checked = false, GroupName = "SelectUnit" };
            var panel_3 = new HLayoutPanel();
            panel_3.Add(_radioBtn1); panel_3.Add(_radioBtn2); panel_3.Add(_statisticradioBtn);
            table.Add(1, 2, row, row = row + 1, panel_3);

            // 添加树形条件
            var goods = new JoinAlias(typeof(Goods));
            mQueryContainer.Add(hbox.Add(new EntityTreeQbe(DmoTypeIDAttribute.GetID(typeof(Goods)), goods, "添加存货分类条件")
            {
                AddAlias = d =>
                {
                    d.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(goods), DQCondition.EQ(d.From.RootSource.Alias, "Goods_ID", goods, "ID"));
                }
            }), "$tree");

            #endregion

            #region 显示及统计类型等选项
            table.Add(0, 1, row, row + 1, new SimpleLabel("显示字段", 4), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            // Each item's Value is a view field name that GetQueryDom adds as a select and
            // group-by column. Its Text is that field's prompt.
            _showFieldList = new CheckBoxList() { RepeatColumns = 6, RepeatDirection = RepeatDirection.Horizontal };
            table.Add(1, 2, row, row = row + 1, _showFieldList);

            _showFieldList.Items.Add(new ListItem(mDFInfo.Fields["Store_Name"].Prompt, "Store_Name"));
            _showFieldList.Items.Add(new ListItem(mDFInfo.Fields["CargoSpace"].Prompt, "CargoSpace"));
            _showFieldList.Items.Add(new ListItem(mDFInfo.Fields["BeginProduceTime"].Prompt, "BeginProduceTime"));
            _showFieldList.Items.Add(new ListItem(mDFInfo.Fields["AccountingUnit_Name"].Prompt, "AccountingUnit_Name"));
            _showFieldList.Items.Add(new ListItem(mDFInfo.Fields["GoodsClass_Name"].Prompt, "GoodsClass_Name"));
            _showFieldList.Items.Add(new ListItem(mDFInfo.Fields["Catalog33_Name"].Prompt, "Catalog33_Name"));
            _showFieldList.Items.Add(new ListItem(mDFInfo.Fields["Catalog34_Name"].Prompt, "Catalog34_Name"));
            _showFieldList.Items.Add(new ListItem(mDFInfo.Fields["BatchNo_Name"].Prompt, "BatchNo_Name"));
            _showFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Code"].Prompt, "Goods_Code"));
            _showFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Name"].Prompt, "Goods_Name"));
            _showFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Type"].Prompt, "Goods_Type"));
            _showFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_DisplayName"].Prompt, "Goods_DisplayName"));

            _statisticalMethods = new CheckBoxList() { RepeatColumns = 2, RepeatDirection = RepeatDirection.Horizontal };
            table.Add(0, 1, row, row + 1, new SimpleLabel("统计方式", 4), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            table.Add(1, 2, row, row = row + 1, _statisticalMethods);

            // These items have only text, which also serves as their value. GetQueryDom finds them
            // with FindByText.
            _statisticalMethods.Items.Add(new ListItem("入库类型")); 
            _statisticalMethods.Items.Add(new ListItem("出库类型")); 

            table.Add(0, 1, row, row + 1, new SimpleLabel("显示格式", 4), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            _showTypeList = new CheckBoxList() { RepeatColumns = 6, RepeatDirection = RepeatDirection.Horizontal };
            table.Add(1, 2, row, row = row + 1, _showTypeList);
            // Registered under these names with the base page's query controls, alongside the
            // filter links in mQueryContainer.
            mQueryControls.Add("显示格式", _showTypeList);
            mQueryControls.Add("显示字段", _showFieldList);
            mQueryControls.Add("统计方式", _statisticalMethods);
            var mergeCell = new ListItem("合并单元格") { Selected = false };
            _showTypeList.Items.Add(mergeCell);
            #endregion

        }

        /// <summary>
        /// Order matters. Tree parameters and dates are read first. Then the base query is built
        /// and trimmed, and authorisation is added. The grouping, unit and amount columns are
        /// appended in display order, then the HAVING filter. Finally the grid is rebuilt from the
        /// finished query.
        /// </summary>
        protected override DQueryDom GetQueryDom()
        {
            // 设置存货分类条件
            Util.SetContainerParameters(mQueryContainer, "GoodsClass", _goodsClassSelect.DisplayValue);
            // 设置存货品牌条件
            Util.SetContainerParameters(mQueryContainer, "Catalog33", _catalog33Select.DisplayValue);
            // 设置产品线条件
            Util.SetContainerParameters(mQueryContainer, "Catalog34", _catalog34Select.DisplayValue);

            // Raw inputs are kept as nullable DateTime. A missing create date stays null, and
            // SetCreateDateCondition then adds no bound for it.
            var minDateValue = (DateTime?)mQueryContainer.GetInput("MinDate");
            var maxDateValue = (DateTime?)mQueryContainer.GetInput("MaxDate");
            var minCreateDateValue = (DateTime?)mQueryContainer.GetInput("MinCreateDate");
            var maxCreateDateValue = (DateTime?)mQueryContainer.GetInput("MaxCreateDate");

            // Empty bill dates fall back to fixed far-apart bounds. Every amount column then still
            // has a concrete range: with no dates given, the opening column sums rows before the
            // low bound and the period columns cover everything up to the high one.
            if (minDateValue == null)
                minDateValue = new DateTime(1900, 1, 1, 12, 0, 0);
            if (maxDateValue == null)
                maxDateValue = new DateTime(2079, 6, 6, 23, 0, 0);
            // The date-range control receives the raw inputs, which may be null, not the fallback
            // bounds. It relies on AddQueryDateRange having set _queryRange.
            _queryRange.QueryBeginDate = (DateTime?)mQueryContainer.GetInput("MinDate");
            _queryRange.QueryEndDate = (DateTime?)mQueryContainer.GetInput("MaxDate");
            var dom = base.GetQueryDom();
            // The start date bounds the period columns, not the rows: the opening balance comes from the rows before it.
            if (mQueryContainer.GetInput("MinDate") != null) dom.Where.Conditions.RemoveAt(0);

            SetCreateDateCondition(dom, minCreateDateValue, maxCreateDateValue);
            // The result is reassigned because AddOrganizationAuthorising returns the query it
            // works on. It restricts rows by Store_Organization_ID.
            dom = AuthorizeUtil.AddOrganizationAuthorising(dom, new[] { "Store_Organization_ID" });
            SaleAuthorizeUtil.AddBillDateAuthorising(dom, "BillTime");

            // Selected fields are added in list order, so the grouping columns appear in the same
            // order as the checkboxes.
            foreach (ListItem item in _showFieldList.Items)
            {
                if (item.Selected)
                {
                    switch (item.Value)
                    {
                        case "Catalog33_Name":
                            #region 按树形分类关系到相应的深度

                            // Tree fields are not grouped by the plain name. Util.AddTreeColumn
                            // gets a depth from GetDepth using the chooser's current selection.
                            Util.AddTreeColumn(dom, "Catalog33", GetDepth(Catalog33_TreeDepth,  _catalog33Select.DisplayValue)); //存货品牌操作

                            #endregion
                            break;

                        case "Catalog34_Name":
                            #region 按树形分类关系到相应的深度

                            Util.AddTreeColumn(dom, "Catalog34", GetDepth(Catalog34_TreeDepth,  _catalog34Select.DisplayValue)); //产品线操作
                            #endregion
                            break;

                        case "GoodsClass_Name":
                            #region 按树形分类关系到相应的深度

                            Util.AddTreeColumn(dom, "GoodsClass", GetDepth(GoodsClass_TreeDepth,  _goodsClassSelect.DisplayValue)); //存货分类操作

                            #endregion
                            break;

                        // Production time is grouped like the default case and is the only field
                        // that also sorts the result.
                        case "BeginProduceTime":
                            #region 排序
                            dom.Columns.Add(DQSelectColumn.Field(item.Value));
                            dom.GroupBy.Expressions.Add(DQExpression.Field(item.Value));
                            dom.OrderBy.Expressions.Add(DQOrderByExpression.Create(item.Value));
                            #endregion
                            break;

                        default:
                            dom.Columns.Add(DQSelectColumn.Field(item.Value));
                            dom.GroupBy.Expressions.Add(DQExpression.Field(item.Value));
                            break;
                    }
                }
            }
            //*****单位处理*****
            if (_radioBtn1.Checked)
            {
                // All three unit branches alias their column "单位" and add it to GROUP BY. Rows
                // with the same goods but different unit values stay separate.
                dom.Columns.Add(DQSelectColumn.Field("Goods_MainUnit", "单位"));
                dom.GroupBy.Expressions.Add(DQExpression.Field("Goods_MainUnit"));
            }
            else if (_radioBtn2.Checked)
            {
                dom.Columns.Add(DQSelectColumn.Field("Goods_SecondaryUnit1", "单位"));
                dom.GroupBy.Expressions.Add(DQExpression.Field("Goods_SecondaryUnit1"));
                // Switching units only changes these field names. Every amount column below reads
                // them, so they must be set before the first column is built.
                _increaseField = "SecondaryUnit1Increase";
                _reduceField = "SecondaryUnit1Reduce";
                _balanceField = "SecondaryUnit1Balance";
            }
            else if (_statisticradioBtn.Checked)
            {
                dom.Columns.Add(DQSelectColumn.Field("StatisticUnit", "单位"));
                dom.GroupBy.Expressions.Add(DQExpression.Field("StatisticUnit"));
                _increaseField = "StatisticUnitIncrease";
                _reduceField = "StatisticUnitReduce";
                _balanceField = "StatisticUnitBalance";
            }
            //*****期初*****
            dom.Columns.Add(GetBeginExpression(minDateValue, _balanceField, "期初"));
            // The index of each amount column is appended to SumColumnsIndex right after the
            // column is added, so Count - 1 is its position. Adding a column between the two steps
            // would record the wrong index.
            SumColumnsIndex.Add(dom.Columns.Count - 1);
            #region 增加部分（完成）
            //*****增加部分*****
            //*****成品入库单*****
            dom.Columns.Add(GetColumn(minDateValue, maxDateValue, typeof(GoodsInStore), _increaseField, "本期增加|成品入库单"));
            SumColumnsIndex.Add(dom.Columns.Count - 1);
            //*****内部调入单*****
            dom.Columns.Add(GetColumn(minDateValue, maxDateValue, typeof(TransferIn), _increaseField, "本期增加|内部调入单"));
            SumColumnsIndex.Add(dom.Columns.Count - 1);
            //*****还货入库单*****
            dom.Columns.Add(GetColumn(minDateValue, maxDateValue, typeof(ReturnGoodsInStore), _increaseField, "本期增加|还货入库单"));
            SumColumnsIndex.Add(dom.Columns.Count - 1);
            //*****其他入库单*****
            dom.Columns.Add(GetColumn(minDateValue, maxDateValue, typeof(OtherInStore), _increaseField, "本期增加|其他入库单"));
            SumColumnsIndex.Add(dom.Columns.Count - 1);
            ///入库类型统计
            if (_statisticalMethods.Items.FindByText("入库类型").Selected)
            {
                // These columns split OtherInStore by SubID. Their amounts are also in the 其他入库单
                // column above, not in addition to it.
                InStoreTypeColumns(dom, minDateValue, maxDateValue);
            }
            //*****盘点单*****
            dom.Columns.Add(GetColumn(minDateValue, maxDateValue, typeof(StockTaking), _increaseField, "本期增加|盘点单"));
            SumColumnsIndex.Add(dom.Columns.Count - 1);
            if (Util.HasModule("Returns"))//退货单列显示在进销存汇总报表的数量和存货金额中   REQ201110100061
            {
                //*****退货入库单*****
                dom.Columns.Add(GetColumn(minDateValue, maxDateValue, RETURNSTYPE, _increaseField, "本期增加|退货入库单"));
                SumColumnsIndex.Add(dom.Columns.Count - 1);
            }
            //*****办事处调入单*****
            dom.Columns.Add(GetColumn(minDateValue, maxDateValue, typeof(TransferIn), _increaseField, "本期增加|办事处调入单"));
            SumColumnsIndex.Add(dom.Columns.Count - 1);
            //*****合计*****
            dom.Columns.Add(DQSelectColumn.Create(DQExpression.Sum(
                DQExpression.LogicCase(
                    DQCondition.And(
                        DQExpression.GreaterThanOrEqual(
                            DQExpression.Field("BillTime"),
                                DQExpression.Value(minDateValue)),
                        DQExpression.LessThanOrEqual(
                            DQExpression.Field("BillTime"),
                                DQExpression.Value(maxDateValue))),
                                    DQExpression.Field(_increaseField),
                                        DQExpression.NULL
                                )

                            ), "本期增加|合计"));
            SumColumnsIndex.Add(dom.Columns.Count - 1);
            #endregion
            #region 减少部分（完成）
            //*****减少部分*****
            //*****销售出库单*****
            dom.Columns.Add(GetColumn(minDateValue, maxDateValue, typeof(SaleOutStore), _reduceField, "本期减少|销售出库单"));
            SumColumnsIndex.Add(dom.Columns.Count - 1);

            //*****内部调出单*****
            dom.Columns.Add(GetColumn(minDateValue, maxDateValue, typeof(TransferOut), _reduceField, "本期减少|内部调出单"));
            SumColumnsIndex.Add(dom.Columns.Count - 1);

            //*****借货出库单*****
            dom.Columns.Add(GetColumn(minDateValue, maxDateValue, typeof(LendGoodsOutStore), _reduceField, "本期减少|借货出库单"));
            SumColumnsIndex.Add(dom.Columns.Count - 1);

            //*****其他出库单*****
            dom.Columns.Add(GetColumn(minDateValue, maxDateValue, typeof(OtherOutStore), _reduceField, "本期减少|其他出库单"));
            SumColumnsIndex.Add(dom.Columns.Count - 1);

            //*****出库类型统计*****
            if (_statisticalMethods.Items.FindByText("出库类型").Selected)
            {
                // Split columns for OtherOutStore by SubID. Their amounts are already inside the
                // 其他出库单 column.
                OutStoreTypeColumns(dom, minDateValue, maxDateValue);
            }
            //*****糖点销售单*****
            if(Util.HasModule("TORMENEX"))
            {
                dom.Columns.Add(GetColumn(minDateValue, maxDateValue, KFCTYPE, _reduceField, "本期减少|快餐甲出库单"));
                SumColumnsIndex.Add(dom.Columns.Count - 1);
            }
            if(Util.HasModule("Mc"))
            {
                dom.Columns.Add(GetColumn(minDateValue, maxDateValue, MCTYPE, _reduceField, "本期减少|快餐乙出库单"));
                SumColumnsIndex.Add(dom.Columns.Count - 1);
            }
            //*****办事处调出单*****
            dom.Columns.Add(GetColumn(minDateValue, maxDateValue, typeof(TransferOut), _reduceField, "本期减少|办事处调出单"));
            SumColumnsIndex.Add(dom.Columns.Count - 1);
            if (Util.HasModule("Trade"))//INVOICE     REQ201110100061
            {
                //*****INVOICE*****
                dom.Columns.Add(GetColumn(minDateValue, maxDateValue, TRADETYPE, _reduceField, "本期减少|INVOICE/发票"));
                SumColumnsIndex.Add(dom.Columns.Count - 1);
            }
            //*****合计*****
            dom.Columns.Add(DQSelectColumn.Create(DQExpression.Sum(
           DQExpression.LogicCase(
               DQCondition.And(
                   DQExpression.GreaterThanOrEqual(
                       DQExpression.Field("BillTime"),
                           DQExpression.Value(minDateValue)),
                   DQExpression.LessThanOrEqual(
                       DQExpression.Field("BillTime"),
                           DQExpression.Value(maxDateValue))),
                               DQExpression.Field(_reduceField),
                                   DQExpression.NULL
                           )

                       ), "本期减少|合计"));
            SumColumnsIndex.Add(dom.Columns.Count - 1);
            #endregion
            #region 期末

            // Closing balance sums the balance field for rows up to and including maxDateValue.
            dom.Columns.Add(GetBothEndsColumn(maxDateValue, _balanceField, "期末"));
            SumColumnsIndex.Add(dom.Columns.Count - 1);

            #endregion
            #region Having条件
            // A group is kept if it has any in-range increase, any in-range decrease, or a balance
            // summed up to and including minDateValue that is not 0.
            dom.Having.Conditions.Add(DQCondition.Or(GetHavingExp(minDateValue, maxDateValue, _increaseField), GetHavingExp(minDateValue, maxDateValue, _reduceField), DQExpression.InEQ(GetBothEndsExpression(minDateValue, _balanceField), DQExpression.Snippet<decimal>("0"))));
            #endregion
            #region 重建结果列
            // Columns are cleared and recreated on every query. Row merging follows the 合并单元格
            // checkbox, looked up by its text.
            mResultGrid.Columns.Clear();
            mResultGrid.EnableRowsGroup = _showTypeList.Items.FindByText("合并单元格").Selected;
            CreateGridColumns(mResultGrid);
            #endregion
            return dom;
        }

        /// <summary>
        /// SUM over a CASE that yields NULL outside the range is NULL when no row in range has a
        /// non-null value. IS NOT NULL therefore means at least one such row exists. Rows in range
        /// whose values sum to 0 still pass.
        /// </summary>
        private static IDQExpression GetHavingExp(object beginDate, object endDate, string field)
        {
            return DQCondition.IsNotNull(DQExpression.Sum(
                           DQExpression.LogicCase(
                               DQCondition.And(
                                   DQCondition.GreaterThanOrEqual("BillTime", beginDate),
                                   DQCondition.LessThanOrEqual("BillTime", endDate)),
                                       DQExpression.Field(field),
                                           DQExpression.NULL
                                       )
                               ));
        }

        private static IDQSelectColumn GetBothEndsColumn(object date, string field, string prompt)
        {
            return DQSelectColumn.Create(GetBothEndsExpression(date, field), prompt);
        }

        /// <summary>
        /// Sums the field for rows with BillTime &lt;= date and ignores the rest, because the CASE
        /// yields NULL for them. The closing column uses this with the end date, and the HAVING
        /// filter uses it with the start date.
        /// </summary>
        private static IDQExpression GetBothEndsExpression(object date, string field)
        {
            return DQExpression.Sum(
                            DQExpression.LogicCase(
                                    DQExpression.LessThanOrEqual(
                                        DQExpression.Field("BillTime"),
                                            DQExpression.Value(date)),
                                                DQExpression.Field(field),
                                                    DQExpression.NULL));
        }

        /// <summary>
        /// Unlike GetBothEndsExpression it uses a strict &lt;, so rows dated exactly on the start
        /// date are left out of the opening balance.
        /// </summary>
        private static IDQSelectColumn GetBeginExpression(object date, string field, string prompt)
        {
            return DQSelectColumn.Create(
                        DQExpression.Sum(
                            DQExpression.LogicCase(
                               DQExpression.LessThan(
                                   DQExpression.Field("BillTime"),
                                       DQExpression.Value(date)),
                                           DQExpression.Field(field),
                                               DQExpression.NULL)),
                                                    prompt);
        }

        /// <summary>
        /// Builds SUM(CASE WHEN all conditions THEN field END) for one bill type in the date range.
        /// The prompt text doubles as a filter switch: its suffix decides whether SubID must equal
        /// 办事处调拨 or be null. Renaming a prompt can therefore change which rows the column counts.
        /// </summary>
        private static IDQSelectColumn GetColumn(
            object beginDate, object endDate, 
            Type billType, string field,string prompt)
        {
            var conditions = new List<IDQExpression>();
            conditions.Add(DQCondition.GreaterThanOrEqual("BillTime", beginDate));
            conditions.Add(DQCondition.LessThanOrEqual("BillTime", endDate));
            conditions.Add(DQCondition.EQ("DmoTypeID", DmoTypeIDAttribute.GetID(billType)));
            // Example: a TransferOut row with SubID null matches only the 内部调出单 column. One whose
            // SubID equals 办事处调拨 matches only the 办事处调出单 column.
            if(prompt.EndsWith("|办事处调出单"))
                conditions.Add(DQCondition.EQ("SubID", Sale业务属性.办事处调拨));
            if (prompt.EndsWith("|办事处调入单"))
                conditions.Add(DQCondition.EQ("SubID", Sale业务属性.办事处调拨));
            if (prompt.EndsWith("|内部调出单"))
                conditions.Add(DQCondition.IsNull(DQExpression.Field("SubID")));
            if (prompt.EndsWith("|内部调入单"))
                conditions.Add(DQCondition.IsNull(DQExpression.Field("SubID")));

            return DQSelectColumn.Create(DQExpression.Sum(
                                DQExpression.LogicCase(
                                    DQCondition.And(conditions),
                                        DQExpression.Field(field),
                                            DQExpression.NULL)),
                                                    prompt);
        }

        protected override void AddQueryDateRange(VLayoutPanel vbox)
        {
            // Stores the control that GetQueryDom later fills with the raw start and end dates.
            _queryRange = vbox.Add(new QueryDateRange());
        }

        /// <summary>
        /// Default to the main-unit fields. GetQueryDom replaces all three when the secondary or
        /// statistic unit is chosen.
        /// </summary>
        private string _increaseField = "MainUnitIncrease";
        private string _reduceField = "MainUnitReduce";
        private string _balanceField = "MainUnitBalance";

        //入库类型
        private void InStoreTypeColumns(DQueryDom dmo, object beginDate, object endDate)
        {
            // Adds one column per entry from the provider, labelled by DisplayName and matched on
            // SubID = PhyName. Columns are added in list order, and an empty list adds none.
            var list = Report_ChoiceBoxDataProvider.InStoreType(true);
            foreach (var p in list)
            {
                AddTypeColumn(dmo, p.PhyName, beginDate, endDate, typeof(OtherInStore), _increaseField, "本期增加|其他入库:" + p.DisplayName);
            }
        }

        //出库类型
        private void OutStoreTypeColumns(DQueryDom dmo, object beginDate, object endDate)
        {
            // Same as InStoreTypeColumns for OtherOutStore, summing _reduceField. The fields must
            // already reflect the chosen unit when this runs.
            var list = Report_ChoiceBoxDataProvider.OutStoreType(true);
            foreach (var p in list)
            {
                AddTypeColumn(dmo, p.PhyName, beginDate, endDate, typeof(OtherOutStore), _reduceField, "本期减少|其他出库:" + p.DisplayName);
            }
        }

        private void AddTypeColumn(DQueryDom dmo, string typeValue, object beginDate, object endDate, Type billType, string field, string prompt)
        {
            // The conditions are those of GetColumn plus SubID = typeValue. This method, unlike
            // GetColumn, adds the column and records its index itself.
            var col = DQSelectColumn.Create(DQExpression.Sum(
                                DQExpression.LogicCase(
                                    DQCondition.And(
                                        DQCondition.GreaterThanOrEqual("BillTime", beginDate),
                                        DQCondition.LessThanOrEqual("BillTime", endDate),
                                        DQCondition.EQ("DmoTypeID", DmoTypeIDAttribute.GetID(billType)),
                                        DQCondition.EQ("SubID", typeValue)),
                                            DQExpression.Field(field),
                                                DQExpression.NULL)), prompt);
            dmo.Columns.Add(col);
            SumColumnsIndex.Add(dmo.Columns.Count - 1);
        }

        //建立时间
        private static void SetCreateDateCondition(DQueryDom dom, object min, object max)
        {
            DateTime value;
            // The value goes through ToString and DateTime.TryParse, so an unparsable value adds
            // no condition. Each bound also keeps rows whose CreateDate is null. Example: with
            // only a minimum set, a row with no create date still appears.
            if (min != null && DateTime.TryParse(min.ToString(), out value))
            {
                dom.Where.Conditions.Add(DQCondition.Or(DQCondition.GreaterThanOrEqual("CreateDate", value), DQCondition.IsNull(DQExpression.Field("CreateDate"))));
            }

            if (max != null && DateTime.TryParse(max.ToString(), out value))
            {
                dom.Where.Conditions.Add(DQCondition.Or(DQCondition.LessThanOrEqual("CreateDate", value), DQCondition.IsNull(DQExpression.Field("CreateDate"))));
            }
        }
        
    }
}
