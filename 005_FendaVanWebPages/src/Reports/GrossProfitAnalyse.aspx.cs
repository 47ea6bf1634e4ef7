/*
 * Builds a gross-profit report page over GrossProfit_View. Filter controls feed mQueryContainer,
 * and GetQueryDom turns each checked display field into a grouped or summed select column, then
 * appends totals for the after-discount, after-tax amount, cost and profit. The cost and profit
 * columns come from whichever cost radio button is checked. A second, aggregate-only query from
 * GetStatisticsQueryDom is read by SetLabelValues to fill the sales-margin and cost-margin labels;
 * this runs at the end of GetQueryDom and again in OnPreRender. The choice-box, radio-button and
 * checkbox-list fields are null until AddQueryControls assigns them, and both query builders read
 * them.
 */
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using Forks.EnterpriseServices.BusinessInterfaces;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using Forks.Utils;
using FendaVan.Sale;
using FendaVan.Sale.BL;
using FendaVan.Sale.BO;
using FendaVan.Sale.NamedValueTemplate;
using FendaVan.Sale.BO.Views;
using FendaVan.WebControls2;
using FendaVan.WebControls2.QBELinks;
using FendaVan.WPFFrameworks;
using FendaVan.Web.Pages.Utils;
using FendaVan.Web.Pages.WebControls;
using QUASALIA.Report;

namespace FendaVan.Web.Pages.Reports
{
    class GrossProfitAnalyse : ReportPageAuthorized<GrossProfit_View>
    {
        //分类过滤
        DFChoiceBox GoodsClassSelect;
        DFChoiceBox Catalog34Select;
        /// <summary>
        /// Kept as fields so GetQueryDom can read their DisplayValue, both for container parameters
        /// and for the depth of the tree columns it adds.
        /// </summary>
        DFChoiceBox BuyerClassSelect;
        DFChoiceBox DeptSelect;

        CheckBoxList ShowFieldList;//选择要显示的字段
        CheckBoxList ShowTypeList;//选择数据显示格式
        /// <summary>
        /// Prompt labels are fixed text. The two value labels stay empty until SetLabelValues finds
        /// non-zero sales and cost.
        /// </summary>
        SimpleLabel SaleProfitPromt;
        SimpleLabel CostProfitPromt;
        SimpleLabel SaleProfitValue;
        SimpleLabel CostProfitValue;
        /// <summary>
        /// The two buttons share a group, so only one is checked. rbtn1 selects the Avg* cost and
        /// profit fields, and rbtn2 selects the Refered* fields, in both query builders.
        /// </summary>
        RadioButton rbtn1;
        RadioButton rbtn2;

        /// <summary>
        /// RoleName is built from this text, so changing the caption also changes the role that is
        /// checked.
        /// </summary>
        protected override string Caption
        {
            get { return "销售毛利分析"; }
        }

        /// <summary>
        /// Excel export is switched on before the base form is built. The margin labels are placed
        /// on the second tab of mPageView.
        /// </summary>
        protected override void InitForm(System.Web.UI.HtmlControls.HtmlForm form)
        {
            EnableExcelExport = true;
            base.InitForm(form);
            VLayoutPanel vPanel = new VLayoutPanel();
            mPageView.Tabs[1].Controls.Add(vPanel);
            AddStatisticsControl(vPanel);
        }

        /// <summary>
        /// The labels are laid out horizontally as prompt, value, prompt, value.
        /// </summary>
        private void AddStatisticsControl(VLayoutPanel vPanel)
        {
            SaleProfitPromt = new SimpleLabel("销售毛利率");
            CostProfitPromt = new SimpleLabel("成本毛利率");
            SaleProfitValue = new SimpleLabel();
            CostProfitValue = new SimpleLabel();

            HLayoutPanel statisticsPanel = new HLayoutPanel();
            vPanel.Add(statisticsPanel);
            statisticsPanel.Add(SaleProfitPromt);
            statisticsPanel.Add(SaleProfitValue);
            statisticsPanel.Add(CostProfitPromt);
            statisticsPanel.Add(CostProfitValue);
        }

        protected override string RoleName
        {
            get { return "财务报表." + Caption; }
        }

        /// <summary>
        /// A single auto column. GetQueryDom clears the grid columns and calls this again on each
        /// query, so the shown columns follow the selected fields.
        /// </summary>
        protected override void CreateGridColumns(DFBrowseGrid grid)
        {
            grid.Columns.Add(new DFBrowseGridAutoColumn());
        }

        /// <summary>
        /// Recomputes the margin labels on every render, so they match the current filters and cost
        /// choice even when no new query was built.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            SetLabelValues();
        }
        /// <summary>
        /// Reads the single row of GetStatisticsQueryDom by position: 0 = cost, 1 = LeftMoney
        /// sales, 2 = profit. Null sums become 0. Example: cost 750, sales 1000, profit 250 give
        /// "25.000%" for sales margin and "33.333%" for cost margin.
        /// </summary>
        private void SetLabelValues()
        {
            using (var session = new TransactionContext())
            {
                IDQDataReader reader = session.Session.ExecuteReader(GetStatisticsQueryDom());
                if (reader.Read())
                {
                    Money<金额> saleCost = (Money<金额>?)reader[0] ?? 0;
                    Money<金额> saleMoney = (Money<金额>?)reader[1] ?? 0;
                    Money<金额> profit = (Money<金额>?)reader[2] ?? 0;
                    // Division runs only when both divisors are non-zero. Otherwise the labels
                    // keep whatever text they already had.
                    if (saleMoney != 0 && saleCost != 0)
                    {
                        SaleProfitValue.Text = ((profit / saleMoney) * 100).ToString("0.000") + "%";
                        CostProfitValue.Text = ((profit / saleCost) * 100).ToString("0.000") + "%";
                    }
                }
            }
        }

        /// <summary>
        /// Each row adds a label in column 0 with rowIndex + 1, then a control in column 1 with
        /// rowIndex += 1. That expression passes the same end row and also advances rowIndex for
        /// the next row.
        /// </summary>
        protected override void AddQueryControls(VLayoutPanel vPanel)
        {
            TableLayoutPanel queryPanel = new TableLayoutPanel(2, 17);
            HLayoutPanel goodsPanel = new HLayoutPanel();
            HLayoutPanel customerPanel = new HLayoutPanel();
            // One column and two rows hold the two entity-tree condition builders, one panel per
            // row.
            TableLayoutPanel outerPanel = new TableLayoutPanel(1, 2);
            outerPanel.Add(0, 1, 0, 1, goodsPanel);
            outerPanel.Add(0, 1, 1, 2, customerPanel);
            vPanel.Add(queryPanel);
            vPanel.Add(outerPanel);
            int rowIndex = 0;
            //日期
            queryPanel.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["EntryTime"]));
            // The entry-time range defaults its lower bound to today's date and leaves the upper
            // bound open.
            queryPanel.Add<Control>(1, 2, rowIndex, rowIndex += 1, QueryCreator.TimeRange(mDFInfo.Fields["EntryTime"],mQueryContainer,"MinEntryTime","MaxEntryTime",DateTime.Now.Date,null));
            //单位
            queryPanel.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["AccountingUnit_ID"]));
            // Multi-select links turn each selected key string into a long with long.Parse before
            // it reaches the query container.
            queryPanel.Add(1, 2, rowIndex, rowIndex += 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["AccountingUnit_ID"], "授权会计单位全部"), s => long.Parse(s)), "AccountingUnit_ID"));
            //部门
            queryPanel.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["Dept_ID"]));
            DeptSelect = (DFChoiceBox)queryPanel.Add(1, 2, rowIndex, rowIndex += 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Dept_ID"], "授权部门"), s => long.Parse(s)), "Dept_ID"));
            //仓库
            queryPanel.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["Store_ID"]));
            queryPanel.Add(1, 2, rowIndex, rowIndex += 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Store_ID"], "仓库"), s => long.Parse(s)), "Store_ID"));
            //存货分类
            queryPanel.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["GoodsClass_ID"]));
            GoodsClassSelect = (DFChoiceBox)queryPanel.Add(1, 2, rowIndex, rowIndex += 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["GoodsClass_ID"], "存货分类全部"), s => long.Parse(s)), "GoodsClass_ID"));
            //产品线类型
            queryPanel.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["Catalog34_ID"]));
            Catalog34Select = (DFChoiceBox)queryPanel.Add(1, 2, rowIndex, rowIndex += 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Catalog34_ID"], "树形分类", (FendaVan.Sale.NamedValueTemplate.树形分类类型_Sale.产品线).Name, true), s => long.Parse(s)), "Catalog34_ID"));
            //存货代码
            queryPanel.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["Goods_ID"]));
            queryPanel.Add(1, 2, rowIndex, rowIndex += 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Goods_ID"], "存货全部"), s => long.Parse(s)), "Goods_ID"));
            //存货名称
            queryPanel.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["Goods_DisplayName"]));
            queryPanel.Add(1, 2, rowIndex, rowIndex += 1, mQueryContainer.Add(QueryCreator.DFTextBox(mDFInfo.Fields["Goods_DisplayName"]), "Goods_DisplayName"));
            //购货客户
            queryPanel.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["Buyer_ID"]));
            queryPanel.Add(1, 2, rowIndex, rowIndex += 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Buyer_ID"], "授权购货客户全部"), s => long.Parse(s)), "Buyer_ID"));
            //客户分类
            BuyerClassSelect = (DFChoiceBox)mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["BuyerClass_ID"], "客户分类全部"), s => long.Parse(s)), "BuyerClass_ID");
            queryPanel.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["BuyerClass_ID"]));
            queryPanel.Add(1, 2, rowIndex, rowIndex += 1, BuyerClassSelect);
            //往来客户
            queryPanel.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["HeadOffice_ID"]));
            queryPanel.Add(1, 2, rowIndex, rowIndex += 1, mQueryContainer.AddLink(new ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["HeadOffice_ID"], "授权往来客户全部"), s => long.Parse(s)), "HeadOffice_ID"));
            //赠品判断
            queryPanel.Add(0, 1, rowIndex, rowIndex + 1, new DFLabel(mDFInfo.Fields["IsPresent"]));
            queryPanel.Add(1, 2, rowIndex, rowIndex += 1, mQueryContainer.Add(QueryCreator.DFBoolComboBox(mDFInfo.Fields["IsPresent"]), "IsPresent"));

            // Registered under "$tree" and builds classification conditions on Buyer entities.
            mQueryContainer.Add(goodsPanel.Add(new EntityTreeQbe(DmoTypeIDAttribute.GetID(typeof(Buyer)), "添加购货客户分类条件")), "$tree");
            JoinAlias goods = new JoinAlias(typeof(Goods));
            // The AddAlias callback inner-joins Goods on the root source's Goods_ID = Goods.ID.
            // This lets the goods-class tree conditions refer to the goods alias.
            mQueryContainer.Add(customerPanel.Add(new EntityTreeQbe(DmoTypeIDAttribute.GetID(typeof(Goods)), goods, "添加存货分类条件") { AddAlias = d => { d.From.AddJoin(JoinType.INNER, new DQDmoSource(goods), DQCondition.EQ(d.From.RootSource.Alias, "Goods_ID", goods, "ID")); } }), "$tree_GoodsClass");

            // Carried-forward cost (rbtn1) is checked by default.
            rbtn1 = new RadioButton() { GroupName = "priceChoice", Text = "结转成本", Checked = true };
            rbtn2 = new RadioButton() { GroupName = "priceChoice", Text = "参考成本" };
            HLayoutPanel btnPanel = new HLayoutPanel();
            btnPanel.Add(rbtn1);
            btnPanel.Add(rbtn2);
            queryPanel.Add(0, 1, rowIndex, rowIndex + 1, new SimpleLabel("成本选择"));
            queryPanel.Add(1, 2, rowIndex, rowIndex += 1, btnPanel);
            //选择显示字段
            queryPanel.Add(0, 1, rowIndex, rowIndex + 1, new SimpleLabel("显示字段"), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            // Item values are view field names, except "Cost" and "销售金额". GetQueryDom handles
            // those two specially instead of selecting them directly.
            ShowFieldList = new CheckBoxList();
            ShowFieldList.RepeatColumns = 6;
            ShowFieldList.RepeatDirection = RepeatDirection.Horizontal;
            queryPanel.Add(1, 2, rowIndex, rowIndex += 1, ShowFieldList);
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["AccountBill_ID"].Prompt, "AccountBill_ID"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["EntryTime"].Prompt, "EntryTime"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["AccountingUnit_Name"].Prompt, "AccountingUnit_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Dept_Name"].Prompt, "Dept_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["IsPresent"].Prompt, "IsPresent"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["GoodsClass_Name"].Prompt, "GoodsClass_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Store_Name"].Prompt, "Store_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Catalog34_Name"].Prompt, "Catalog34_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Code"].Prompt, "Goods_Code"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Name"].Prompt, "Goods_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_DisplayName"].Prompt, "Goods_DisplayName"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Goods_Type"].Prompt, "Goods_Type"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Unit"].Prompt, "Unit"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["MainUnitNum"].Prompt, "MainUnitNum"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["UnitNum"].Prompt, "UnitNum"));
            ShowFieldList.Items.Add(new ListItem("成本单价", "Cost"));
            ShowFieldList.Items.Add(new ListItem("销售金额", "销售金额"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["SecondaryUnit1"].Prompt, "SecondaryUnit1"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["SecondaryUnit1Num"].Prompt, "SecondaryUnit1Num"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Price"].Prompt, "Price"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Buyer_Name"].Prompt, "Buyer_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["Buyer_Code"].Prompt, "Buyer_Code"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["BuyerClass_Name"].Prompt, "BuyerClass_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["HeadOffice_Name"].Prompt, "HeadOffice_Name"));
            ShowFieldList.Items.Add(new ListItem(mDFInfo.Fields["HeadOffice_Code"].Prompt, "HeadOffice_Code"));

            //选择数据显示格式
            queryPanel.Add(0, 1, rowIndex, rowIndex + 1, new SimpleLabel("显示格式"), new TableLayoutOption(HorizontalAlign.Left, VerticalAlign.Top));
            ShowTypeList = new CheckBoxList();
            ShowTypeList.RepeatColumns = 6;
            ShowTypeList.RepeatDirection = RepeatDirection.Horizontal;
            queryPanel.Add(1, 2, rowIndex, rowIndex += 1, ShowTypeList);

            mQueryControls.Add("显示格式", ShowTypeList);
            mQueryControls.Add("显示字段", ShowFieldList);
            // These items have no explicit value. GetQueryDom looks them up by their text, so the
            // texts here and there must match.
            ListItem item1 = new ListItem("合并单元格");
            item1.Selected = false;
            ListItem item2 = new ListItem("分页");
            item2.Selected = true;
            ShowTypeList.Items.Add(item1);
            ShowTypeList.Items.Add(item2);
        }
        /// <summary>
        /// Starts from the base query. columnIndex tracks where each new column lands, so
        /// SumColumnsIndex records the positions of summed columns. It begins at the count of
        /// columns the base query already has.
        /// </summary>
        protected override DQueryDom GetQueryDom()
        {
            DQueryDom dqDom = base.GetQueryDom();


            // The department and buyer-class selections are pushed into the container before the
            // tree columns that depend on them are added.
            Util.SetContainerParameters(mQueryContainer, "Dept", DeptSelect.DisplayValue);
            Util.SetContainerParameters(mQueryContainer, "BuyerClass", BuyerClassSelect.DisplayValue);
            int columnIndex = dqDom.Columns.Count;

            foreach (ListItem item in ShowFieldList.Items)
            {
                if (item.Selected)
                {
                    switch (item.Value)
                    {
                        case "Dept_Name":
                            // columnIndex is passed by ref so the helper can move it, and it is
                            // still incremented once after the switch.
                            Util.AddTreeColumn(dqDom, "Dept", GetDepth(Dept_TreeDepth, DeptSelect.DisplayValue), ref columnIndex);
                            break;
                        case "BuyerClass_Name":
                            Util.AddTreeColumn(dqDom, "BuyerClass", GetDepth(BuyerClass_TreeDepth, BuyerClassSelect.DisplayValue), ref columnIndex);
                            break;
                        case "UnitNum":
                        case "MainUnitNum":
                            // Quantities are summed, not grouped. The summed column's index is
                            // recorded so the grid can total it.
                            dqDom.Columns.Add(DQSelectColumn.Create(DQExpression.Sum(DQExpression.Field(item.Value)), mDFInfo.Fields[item.Value].Prompt));
                            SumColumnsIndex.Add(columnIndex);
                            break;
                        case "GoodsClass_Name":
                            Util.AddTreeColumn(dqDom, "GoodsClass", GetDepth(GoodsClass_TreeDepth, GoodsClassSelect.DisplayValue), ref columnIndex);
                            break;
                        case "Cost":
                            // The unit cost price is selected and also grouped, so each distinct
                            // price gives its own row. The field depends on the radio button.
                            if (rbtn1.Checked)
                            {
                                dqDom.Columns.Add(DQSelectColumn.Field("LastAvgCostPrice"));
                                dqDom.GroupBy.Expressions.Add(DQExpression.Field("LastAvgCostPrice"));
                            }
                            else
                            {
                                dqDom.Columns.Add(DQSelectColumn.Field("ReferedCostPrice"));
                                dqDom.GroupBy.Expressions.Add(DQExpression.Field("ReferedCostPrice"));
                            }
                            break;
                        case "销售金额":
                            dqDom.Columns.Add(DQSelectColumn.Create(DQExpression.Sum(DQExpression.Field("Money")), "销售金额"));
                            SumColumnsIndex.Add(columnIndex);
                            break;
                        // Any other field is selected and added to GROUP BY, so each distinct
                        // value splits the rows further.
                        default:
                            dqDom.Columns.Add(DQSelectColumn.Field(item.Value));
                            dqDom.GroupBy.Expressions.Add(DQExpression.Field(item.Value));
                            break;
                    }
                    columnIndex++;
                }
            }
            // The three totals are always appended after the chosen fields. Example: if the base
            // query has 2 columns and nothing is ticked, they land at indexes 2, 3 and 4, and all
            // three go into SumColumnsIndex.
            dqDom.Columns.Add(DQSelectColumn.Create(DQExpression.Sum(DQExpression.Field("LeftMoney")), "折扣税后金额"));
            SumColumnsIndex.Add(columnIndex++);
            if (rbtn1.Checked)
            {
                dqDom.Columns.Add(DQSelectColumn.Create(DQExpression.Sum(DQExpression.Field("AvgCost")), "结转成本"));
                SumColumnsIndex.Add(columnIndex++);
                dqDom.Columns.Add(DQSelectColumn.Create(DQExpression.Sum(DQExpression.Field("AvgProfit")), "结转利润"));
            }
            else
            {
                dqDom.Columns.Add(DQSelectColumn.Create(DQExpression.Sum(DQExpression.Field("ReferedCost")), "参考成本"));
                SumColumnsIndex.Add(columnIndex++);
                dqDom.Columns.Add(DQSelectColumn.Create(DQExpression.Sum(DQExpression.Field("ReferedProfit")), "参考利润"));
            }
            // The profit column is last, so its index is recorded without advancing columnIndex.
            SumColumnsIndex.Add(columnIndex);
            // Restricts rows by EntryTime through the bill-date authorisation helper.
            // GetStatisticsQueryDom applies the same restriction so the margins cover the same
            // rows.
            SaleAuthorizeUtil.AddBillDateAuthorising(dqDom, "EntryTime");

            mResultGrid.Columns.Clear();
            CreateGridColumns(mResultGrid);

            // FindByText would return null if these texts differed from the items created in
            // AddQueryControls.
            mResultGrid.EnableRowsGroup = ShowTypeList.Items.FindByText("合并单元格").Selected;
            mResultGrid.AllowPaging = ShowTypeList.Items.FindByText("分页").Selected;

            // Margins are refreshed with the same filters and cost choice as the grid query.
            SetLabelValues();

            return dqDom;
        }

        /// <summary>
        /// Reuses the base query's filtering with its columns cleared. Only three sums are
        /// selected, in the order SetLabelValues reads them by index.
        /// </summary>
        private DQueryDom GetStatisticsQueryDom()
        {
            DQueryDom dqDom = base.GetQueryDom();
            dqDom.Columns.Clear();

            string cost;
            // The prefix builds AvgCost/AvgProfit or ReferedCost/ReferedProfit. These are the same
            // fields GetQueryDom sums for that radio choice.
            if (rbtn1.Checked)
            {
                cost = "Avg";
            }
            else
            {
                cost = "Refered";
            }
            dqDom.Columns.Add(DQSelectColumn.Create(DQExpression.Sum(DQExpression.Field(cost + "Cost")), "成本"));
            dqDom.Columns.Add(DQSelectColumn.Create(DQExpression.Sum(DQExpression.Field("LeftMoney")), "去税销售额"));
            dqDom.Columns.Add(DQSelectColumn.Create(DQExpression.Sum(DQExpression.Field(cost + "Profit")), "毛利润"));
            SaleAuthorizeUtil.AddBillDateAuthorising(dqDom, "EntryTime");

            return dqDom;
        }
    }
}
