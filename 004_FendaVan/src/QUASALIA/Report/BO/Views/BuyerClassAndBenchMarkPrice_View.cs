/*
 * Builds an MsSql select that pairs each buyer-goods row of BuyerGoods_View with three things: the
 * buyer's class price bill, that bill's price for the goods, and the goods' benchmark price.
 * CreateView first sets up the joins and the filter on a DQueryDom. It then builds that into a
 * SelectDom and adds the output columns as text expressions that name the join aliases, so an
 * alias string and its column expressions must be changed together. The inner joins drop any pair
 * that lacks one of the three matches.
 */
namespace QUASALIA.Report.BO.Views
{
    using System;
    using Forks.EnterpriseServices;
    using Forks.EnterpriseServices.DataForm;
    using Forks.EnterpriseServices.DomainObjects2;
    using Forks.EnterpriseServices.DomainObjects2.DQuery;
    using Forks.EnterpriseServices.SqlDoms;
    using Forks.Utils;
    using Forks.Utils.Data;
    using FendaVan.Sale.BO;
    using FendaVan.WebPluginFramework;
    
    
    /// <summary>
    /// 查询客户交叉的所有数据，包括分类，基价,存货基价
    /// </summary>
    [LogicName("客户分类及基价_视图")]
    [DFClass]
    [MapToView]
    public class BuyerClassAndBenchMarkPrice_View : ICreateView
    {
        
        /// <summary>
        /// 创建视图
        /// </summary>
        /// <returns></returns>
        public ISqlDom CreateView()
        {
            // The alias strings given here are the table names that the column expressions below
            // refer to; for example, "Buyer.Goods_ID" reads from this BuyerGoods_View source.
            var heapBuyer = new JoinAlias("Buyer", typeof(BuyerGoods_View));
            var heapClassPrice = new JoinAlias("ClassPriceBill", typeof(ClassPriceBill));
            var heapGoodsPrice = new JoinAlias("ClassPrice_Goods", typeof(ClassPriceBill_Goods));
            var heapBenchmark = new JoinAlias("BenchmarkPrice", typeof(BenchmarkPrice));
            
            var query = new DQueryDom(heapBuyer);
            // A buyer-goods row is kept only where three matches exist: the buyer's ClassPrice_ID
            // finds a ClassPriceBill, that bill has a goods line for the same goods, and a
            // BenchmarkPrice exists for that goods. Example: a buyer with ClassPrice_ID 7 paired
            // with goods 5 survives only if a ClassPriceBill_Goods row has ClassPriceBill_ID 7 and
            // Goods_ID 5.
            query.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(heapClassPrice), DQCondition.EQ(heapBuyer, "ClassPrice_ID", heapClassPrice, "ID"))
                .AddJoin(JoinType.InnerJoin, new DQDmoSource(heapGoodsPrice), DQCondition.And(DQCondition.EQ(heapGoodsPrice, "Goods_ID", heapBuyer, "Goods_ID"),
                DQCondition.EQ(heapClassPrice,"ID",heapGoodsPrice,"ClassPriceBill_ID")))
                .AddJoin(JoinType.InnerJoin, new DQDmoSource(heapBenchmark), DQCondition.EQ(heapBenchmark, "Goods_ID", heapBuyer, "Goods_ID"));
            
            (query.Where as DQGroupCondition).Conditions.Add(DQCondition.EQ(heapClassPrice, "Available", 1));

            // Build turns the query, including its Available = 1 filter on ClassPriceBill, into a
            // SelectDom for MsSql. The columns are added only afterwards, on the built statement.
            var sunny = (SelectDom)query.Build(default(DbProviderType), DbmsType.MsSql);
            // Benchmark prices are matched on Goods_ID alone, so several BenchmarkPrice rows for
            // one goods give several rows per pair. Distinct collapses only rows that are
            // identical in every selected column.
            sunny.Distinct = true;
            sunny.Columns.AddExpression("Buyer.Buyer_ID", "Buyer_ID");
            sunny.Columns.AddExpression("Buyer.Buyer_Name", "Buyer_Name");
            sunny.Columns.AddExpression("Buyer.Goods_ID", "Goods_ID");
            sunny.Columns.AddExpression("Buyer.Goods_Name", "Goods_Name");
            sunny.Columns.AddExpression("BenchmarkPrice.Unit", "Unit");
            sunny.Columns.AddExpression("BenchmarkPrice.Price", "Benchmark_Price");
            sunny.Columns.AddExpression("ClassPriceBill.ID", "ClassPriceBill_ID");
            sunny.Columns.AddExpression("ClassPriceBill.Name", "ClassPriceBill_Name");
            sunny.Columns.AddExpression("ClassPrice_Goods.ClassPrice", "ClassPriceBill_GoodsPrice");
            sunny.Columns.AddExpression("Buyer_Organization_ID", "Buyer_Organization_ID");
            // The goods line's PriceUpdateTime is output under the column name BeginDate.
            sunny.Columns.AddExpression("ClassPrice_Goods.PriceUpdateTime", "BeginDate");
            return sunny;
        }

        [DFPrompt("购货客户")]
        [LogicName("购货客户")]
        public Nullable<long> Buyer_ID { get; set; }
        [LogicName("购货客户")]
        [DFPrompt("购货客户")]
        public string Buyer_Name { get; set; }

        [LogicName("存货")]
        [DFPrompt("存货")]
        public Nullable<long> Goods_ID { get; set; }

        [LogicName("存货名称")]
        [DFPrompt("存货名称")]
        public string Goods_Name { get; set; }

        [LogicName("分类价格")]
        [DFPrompt("分类价格")]
        public Nullable<Money<decimal>> ClassPriceBill_GoodsPrice { get; set; }
        [LogicName("基准价格")]
        [DFPrompt("基准价格")]
        public Nullable<Money<decimal>> BenchMark_Price { get; set; }
        [LogicName("分类ID")]
        [DFPrompt("分类ID")]
        public Nullable<long> ClassPriceBill_ID { get; set; }
        [LogicName("分类名称")]
        [DFPrompt("分类名称")]
        public string ClassPriceBill_Name { get; set; }

        [DFPrompt("报价单位")]
        [LogicName("报价单位")]
        public string Unit { get; set; }
        [LogicName("部门ID")]
        public Nullable<long> Buyer_Organization_ID { get; set; }
        [LogicName("开始日期")]
        [DFPrompt("开始日期")]
        public string  BeginDate { get; set; }
    }
}
