/*
 * Builds a stock-ledger report page over StoreFlow_View. The query controls collect filters,
 * GetQueryDom turns them into an ordered query with increase, reduce and balance columns, and
 * DataFilter adjusts each fetched table before it is shown in the grid or exported. The balance
 * column only covers movements inside the filtered range. So GetInitialBalance runs a separate
 * scalar query for the balance before the start date and keeps the result in view state.
 * DataFilter then adds that opening figure to every row and recomputes the total row. The unit
 * radio buttons decide whether main-unit or secondary-unit fields feed all three amount columns,
 * and that choice is applied before the opening balance is queried.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using Forks.EnterpriseServices.DataForm;
using System.Data;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.Utils;
using FendaVan.Sale.BO;
using FendaVan.Sale.BO.Views;
using FendaVan.Sale.NamedValueTemplate;
using FendaVan.WPFFrameworks;
using FendaVan.Web.Pages.WebControls;
using FendaVan.Web.Pages.Utils;

namespace FendaVan.Web.Pages.Reports
{
    public class StoreFlowReport : ReportPageAuthorized<StoreFlow_View>    
    {
        /// <summary>
        /// Kept as fields so GetQueryDom can read the chosen classification values when it names
        /// the tree query parameters.
        /// </summary>
        private FendaVan.WebControls2.DFChoiceBox GoodsClassSelect;
        private FendaVan.WebControls2.DFChoiceBox Catalog33Select;
        private FendaVan.WebControls2.DFChoiceBox Catalog34Select;
        /// <summary>
        /// When radioBtn2 is checked, GetQueryDom switches all three amount fields to the secondary
        /// unit.
        /// </summary>
        private RadioButton radioBtn1;
        private RadioButton radioBtn2;
        
        /// <summary>
        /// These start on the main unit. GetQueryDom replaces them before GetInitialBalance reads
        /// BalanceField, so the opening sum and the row columns use the same unit.
        /// </summary>
        private string IncreaseField = "MainUnitIncrease";
        private string ReduceField = "MainUnitReduce";
        private string BalanceField = "MainUnitBalance";
        #region 覆盖设计

        protected override string Caption
        {
            get { return "库存明细帐"; }
        }

        protected override string RoleName
        {
            // The name is built from Caption, so renaming the caption also changes this role name.
            get { return "储运报表." + Caption ; }
        }

        protected override void InitForm(System.Web.UI.HtmlControls.HtmlForm form)
        {
            EnableExcelExport = true;
            // Export passes through the same DataFilter as the grid, so exported balances also
            // include the opening balance.
            FiltExportData = DataFilter;
            base.InitForm(form);
        }

        protected override void CreateGridColumns(FendaVan.WebControls2.DFBrowseGrid grid)
        {
            // Only a single auto column is added here; GetQueryDom clears the grid and calls this
            // again after it builds each query.
            grid.Columns.Add(new FendaVan.WebControls2.DFBrowseGridAutoColumn());
          
        }
		
        protected override void AddQueryControls(FendaVan.WebControls2.VLayoutPanel vPanel)
        {
            /*       单位  ：                   授权会计单位
                       起始日期：  2013-01-01            ~   2013-05-30     单据日期
                       授权仓库名称：   全部          ▼     货位：全部    ▼
                      批次日期：                    全部   ▼
                      存货分类：  全部  ▼            品牌：    全部  ▼     产品线：  全部    ▼
                      存货编码：                全部    ▼ 批次：           全部   ▼        */
            int row = 0;
            var layout = new FendaVan.WebControls2.TableLayoutPanel(2, 11);
            var hLayout = new FendaVan.WebControls2.HLayoutPanel();
            var hBtnLayout = new FendaVan.WebControls2.TableLayoutPanel(1, 1);
            hBtnLayout.Add(0, 1, 0, 1, hLayout);
            vPanel.Add(layout);
            vPanel.Add(hBtnLayout);
            

            // The bill-time range is registered before any other filter so that its lower bound is
            // the first query condition, which GetInitialBalance relies on.
            var billTimeRange = QueryCreator.TimeRange(mDFInfo.Fields["BillTime"], mQueryContainer, "MinDate", "MaxDate", DateTime.Now.Date, null);
            layout.Add(0, 1, row, row + 1, new FendaVan.WebControls2.DFLabel(mDFInfo.Fields["AccountingUnit_ID"]));
            // The label call passes row and row + 1 without changing row. This call passes row,
            // then row = row + 1 both assigns and yields the next index. Each label/control pair
            // therefore shares one row and row advances once, for example from 0 to 1.
            layout.Add(1, 2, row, row = row + 1,                
                mQueryContainer.AddLink(new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["AccountingUnit_ID"],
                    "授权会计单位全部"), s => long.Parse(s)), "AccountingUnit_ID")
                );

            //time
            layout.Add(0, 1, row, row + 1, new FendaVan.WebControls2.DFLabel(mDFInfo.Fields["BillTime"], 3));
            layout.Add(1, 2, row, row = row + 1,                
                billTimeRange
                );

            layout.Add(0, 1, row, row + 1, new FendaVan.WebControls2.DFLabel(mDFInfo.Fields["Store_ID"]));
            // ID selections are parsed with long.Parse; a value that is not numeric throws here.
            layout.Add(1, 2, row, row = row + 1,                
                mQueryContainer.AddLink(new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Store_ID"],
                    "授权仓库全部"), s => long.Parse(s)), "Store_ID")
                );
            
            layout.Add(0, 1, row, row + 1, new FendaVan.WebControls2.DFLabel(mDFInfo.Fields["CargoSpace"]));
            // Cargo space values stay strings (s => s), unlike the numeric ID filters.
            layout.Add(1, 2, row, row = row + 1,                
                mQueryContainer.AddLink(new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["CargoSpace"],
                    "Sale_货位"), s => s), "CargoSpace")
                );

            layout.Add(0, 1, row, row + 1, new FendaVan.WebControls2.DFLabel(mDFInfo.Fields["BeginProduceTime"]));
            layout.Add(1, 2, row, row = row + 1,               
                QueryCreator.TimeRange(mDFInfo.Fields["BeginProduceTime"], mQueryContainer, "MinBeginProduceTime", "MaxBeginProduceTime")
                );

            layout.Add(0, 1, row, row + 1, new FendaVan.WebControls2.DFLabel(mDFInfo.Fields["GoodsClass_ID"]));
            GoodsClassSelect = layout.Add(1, 2, row, row = row + 1,
                mQueryContainer.Add(QueryCreator.DFChoiceBox(mDFInfo.Fields["GoodsClass_ID"],"存货分类全部"), "GoodsClass_ID")
                );

            layout.Add(0, 1, row, row + 1, new FendaVan.WebControls2.DFLabel(mDFInfo.Fields["Catalog33_ID"]));
            // Both catalog boxes use the same tree-class source and are told apart only by the
            // type name passed as the third argument.
            Catalog33Select = layout.Add(1, 2, row, row = row + 1,
                mQueryContainer.Add(QueryCreator.DFChoiceBox(mDFInfo.Fields["Catalog33_ID"], "树形分类", 树形分类类型_Sale.存货品牌.Name), "Catalog33_ID")
                );
            Catalog33Select.EnableInputArgument = true;

            layout.Add(0, 1, row, row + 1, new FendaVan.WebControls2.DFLabel(mDFInfo.Fields["Catalog34_ID"]));
            Catalog34Select = layout.Add(1, 2, row, row = row + 1,
                mQueryContainer.Add(QueryCreator.DFChoiceBox(mDFInfo.Fields["Catalog34_ID"], "树形分类", 树形分类类型_Sale.产品线.Name), "Catalog34_ID")
                );
            Catalog34Select.EnableInputArgument = true;

            layout.Add(0, 1, row, row + 1, new FendaVan.WebControls2.DFLabel(mDFInfo.Fields["Goods_ID"]));
            layout.Add(1, 2, row, row = row + 1,                
                mQueryContainer.AddLink(new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["Goods_ID"],
                    "存货全部"), s => long.Parse(s)), "Goods_ID")
                );     

            layout.Add(0, 1, row, row + 1, new FendaVan.WebControls2.DFLabel(mDFInfo.Fields["BatchNo_ID"]));
            layout.Add(1, 2, row, row  = row + 1,              
                mQueryContainer.AddLink(new FendaVan.WebControls2.QBELinks.ChoiceBoxMultiSelectLink(QueryCreator.DFChoiceBoxEnableMultiSelection(mDFInfo.Fields["BatchNo_ID"],
                    "Sale_批号全部"), s => long.Parse(s)), "BatchNo_ID")
                );

            layout.Add(0, 1, row, row + 1, new FendaVan.WebControls2.SimpleLabel("显示单位"));
            // Both buttons share GroupName, so only one can be checked; the main unit is the
            // default.
            radioBtn1 = new RadioButton() { Text = "主单位", Checked = true, GroupName = "SelectUnit" };
            radioBtn2 = new RadioButton() { Text = "辅单位", Checked = false, GroupName = "SelectUnit" };

            var layout2 = new FendaVan.WebControls2.HLayoutPanel();
            layout2.Add(radioBtn1);
            layout2.Add(radioBtn2);

            layout.Add(1, 2, row, row = row + 1, layout2);

            
            //生成树形分类条件                     
            var goodsAlias = new Forks.EnterpriseServices.DomainObjects2.JoinAlias(typeof(Goods));
            // Registered under "$tree". Its conditions apply to Goods through the join that
            // AddAlias adds.
            this.mQueryContainer.Add(hLayout.Add(new EntityTreeQbe(
                Forks.EnterpriseServices.DomainObjects2.DmoTypeIDAttribute.GetID(typeof(Goods)), goodsAlias,
                "添加存货分类条件")
            {
                AddAlias = d =>
                {
                    // This is an inner join on Goods_ID = Goods.ID, so ledger rows with no
                    // matching goods record drop out of the query.
                    d.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Inner,
                        new DQDmoSource(goodsAlias),
                        DQCondition.EQ(d.From.RootSource.Alias, "Goods_ID", goodsAlias, "ID")
                        );                   
                }
            }), "$tree");
        }

        protected override DQueryDom GetQueryDom()
        {
            // Each parameter name is a fixed prefix plus whatever TreeBaseInfo.GetQueryField
            // returns for the box's current display value.
            mQueryContainer.Parameters["GetGoodsClassField"] = "GoodsClass_" + TreeBaseInfo.GetQueryField(GoodsClassSelect.DisplayValue);
            mQueryContainer.Parameters["GetCatalog33Field"] = "Catalog33_" + TreeBaseInfo.GetQueryField(Catalog33Select.DisplayValue);
            mQueryContainer.Parameters["GetCatalog34Field"] = "Catalog34_" + TreeBaseInfo.GetQueryField(Catalog34Select.DisplayValue);
            var dom = base.GetQueryDom();
            // Rows are sorted by bill time, then by Sort, which sets the order in which the
            // balance column accumulates.
            dom.OrderBy.Expressions.Add(DQOrderByExpression.Create("BillTime"));
			dom.OrderBy.Expressions.Add(DQOrderByExpression.Create("Sort"));
            
            dom = dom.AddOrganizationAuthorising("Store_Organization_ID");


            dom.Columns.Add(DQSelectColumn.Field("BillTime"));
            dom.Columns.Add(DQSelectColumn.Field("AccountingUnit_Name"));
            dom.Columns.Add(DQSelectColumn.Field("CargoSpace"));
            dom.Columns.Add(DQSelectColumn.Field("BeginProduceTime"));
            dom.Columns.Add(DQSelectColumn.Field("Goods_Code"));
            dom.Columns.Add(DQSelectColumn.Field("Goods_Name"));
            dom.Columns.Add(DQSelectColumn.Field("Goods_Type"));
            dom.Columns.Add(DQSelectColumn.Field("BatchNo_Name"));
            dom.Columns.Add(DQSelectColumn.Field("DmoTypeID", "单据类型"));
            dom.Columns.Add(DQSelectColumn.Field("BillID"));
            dom.Columns.Add(DQSelectColumn.Field("Summary"));

            // The switch happens before any amount column or the opening-balance query reads the
            // field names.
            if (radioBtn2.Checked)
            {
                IncreaseField = "SecondaryUnit1Increase";
                ReduceField = "SecondaryUnit1Reduce";
                BalanceField = "SecondaryUnit1Balance";
            }
            var inCol = DQSelectColumn.Field(IncreaseField);
            dom.Columns.Add(inCol);
            // The increase and reduce indices go into SumColumnsIndex for totalling. DataFilter
            // reads their totals at resIndex-2 and resIndex-1, so the order must stay increase,
            // reduce, then balance as the last column.
            SumColumnsIndex.Add(dom.Columns.IndexOf(inCol));
            var outCol = DQSelectColumn.Field(ReduceField);
            dom.Columns.Add(outCol);
            SumColumnsIndex.Add(dom.Columns.IndexOf(outCol));

            // This runs after the filters are in dom.Where and before the balance column exists.
            // The balance column's caption embeds the figure, for example "余额|期初:100".
            InitialBalance = GetInitialBalance(dom);
            var resCol = DQSelectColumn.SumUp(DQExpression.Field(BalanceField), "余额|期初:" + InitialBalance);

            dom.Columns.Add(resCol);
            SumColumnsIndex.Add(dom.Columns.IndexOf(resCol));
            // The grid columns are rebuilt after each new query is built.
            this.mResultGrid.Columns.Clear();
            this.CreateGridColumns(this.mResultGrid);
            dom.AddOrganizationAuthorising("Store_Organization_ID");
            return dom;

        }

        private Money<decimal> GetInitialBalance(DQueryDom dom)
        {
            var minDateObj = mQueryContainer.GetInput("MinDate");
            // With no start date, the cutoff falls back to 1900-01-01 12:00, so only rows dated
            // before that count toward the opening balance.
            object minDate = minDateObj ?? new DateTime(1900, 1, 1, 12, 0, 0);
            var initialDom = new DQueryDom(dom.From, null);
            // The opening query starts with every filter of the main query, so it covers the same
            // units, stores, goods and batches.
            foreach (var exp in dom.Where.Conditions)
            {
                initialDom.Where.Conditions.Add(exp);
            }
            initialDom.Columns.Add(DQSelectColumn.Sum(BalanceField));
            initialDom.Where.Conditions.Add(DQExpression.LessThan(DQExpression.Field("BillTime"), DQExpression.Value(minDate)));
            // The first condition is the BillTime lower bound, as the earlier comment on its
            // registration notes. Removing it lets rows before the start date through. For a range
            // 2013-01-01..2013-05-30, the remaining filters keep BillTime < 2013-01-01 together
            // with the upper bound.
            if (minDateObj != null)
            {
                foreach (var exp in dom.Where.Conditions)
                {
                    if (dom.Where.Conditions.IndexOf(exp) == 0)
                    {
                        initialDom.Where.Conditions.Remove(exp);
                        break;
                    }
                }
            }
            Money<decimal> result = 0;
            using (var sess = Forks.EnterpriseServices.DomainObjects2.Dmo.NewSession())
            {
                // The scalar is null when no rows match, and the result then stays 0.
                var reCol = (Money<decimal>?)sess.ExecuteScalar(initialDom);

                result = reCol ?? result;
            }
            return result;
        }

        /// <summary>
        /// Held in view state so later DataFilter calls can still read the value when GetQueryDom
        /// has not run in the same request. It reads as 0 if never set.
        /// </summary>
        private Money<decimal> InitialBalance
        {
           set { ViewState["InitialBalance"] = value; }
            get
            {
                var balance = ViewState["InitialBalance"];
                return balance == null ? 0 : (Money<decimal>)balance;
            }
        }

        protected override void CreateQueryResult(FendaVan.WebControls2.VLayoutPanel vPanel)
        {
            base.CreateQueryResult(vPanel);
            this.mResultGrid.DataFilter = DataFilter;            
        }

        Action<DFDataTable> DataFilter
        {
            get
            {
                return tbl =>
                {
                    // The balance column is always added last, so it is the final column.
                    int resIndex = tbl.Columns.Count - 1;
                    for (int i = 0; i < tbl.Rows.Count; i++)
                    {
                        var row=tbl.Rows[i];
                        // Each row's balance covers only in-range movements. Adding the opening
                        // figure turns it into a true balance, for example an opening of 100 plus
                        // a row value of 5 shows 105.
                        row[resIndex] = InitialBalance + (Money<decimal>)row[resIndex];
                    }

                    // The total row becomes opening + total increase − total reduce, with a null
                    // total counted as 0. For example, 100 + 30 − 20 gives 110.
                    tbl.SumRow[resIndex] = InitialBalance + (tbl.SumRow[resIndex-2] == null ? 0 : (Money<decimal>)tbl.SumRow[resIndex-2]) -(tbl.SumRow[resIndex-1]==null ? 0 :  (Money<decimal>)tbl.SumRow[resIndex-1]);
                };
            }
        }

        #endregion
    }
}
