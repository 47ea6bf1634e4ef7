/*
 * Builds a price list per buyer and goods that puts four price sources side by side and picks one
 * of them as the executed price. CreateView starts from BuyerClassAndBenchMarkPrice_View and
 * left-joins the contract price view and the price bill view on both Goods_ID and Buyer_ID. It
 * builds the select for SQL Server 2000, turns on DISTINCT and appends the output columns. Two
 * CASE columns rank the sources as bill, then contract, then class price, then benchmark, giving
 * ExecPrice and ExecType. The properties mirror the column aliases.
 */
using System;
using Forks.Utils;
using Forks.Utils.Data;

using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using Forks.EnterpriseServices.DataForm;
using FendaVan.WebPluginFramework;

using FendaVan.Sale.BO;

namespace QUASALIA.Report.BO.Views
{
    /// <summary>
    /// 客户有效促销价格列表
    /// </summary>
    [MapToView]
    [LogicName("客户有效促销价格列表_视图")]
    [DFClass()]
    public class Buyer_PriceAllInOne_View : ICreateView
    {
        #region ICreateView 成员
        public ISqlDom CreateView()
        {
            // "Bench", "Contract" and "Bill" are the prefixes that the column strings and CASE
            // expressions below use, so they must stay in step with these aliases.
            JoinAlias vdmoBench = new JoinAlias("Bench", typeof(BuyerClassAndBenchMarkPrice_View));
            JoinAlias vdmoContract = new JoinAlias("Contract", typeof(BuyerContractPrice_View));
            JoinAlias vdmoBill = new JoinAlias("Bill", typeof(BuyerPriceBill_View));
            DQueryDom dom = new DQueryDom(vdmoBench);

            #region From
            // Both joins require Goods_ID and Buyer_ID to match. A bench row with no contract or
            // bill for that pair still appears, with the Contract or Bill columns null. Several
            // matches for one pair produce several rows.
            dom.From
                .AddJoin(JoinType.Left, new DQDmoSource(vdmoContract),
                          DQCondition.And(
                            DQCondition.EQ(vdmoContract, "Goods_ID", vdmoBench, "Goods_ID"),
                            DQCondition.EQ(vdmoContract, "Buyer_ID", vdmoBench, "Buyer_ID")))

                 .AddJoin(JoinType.Left, new DQDmoSource(vdmoBill),
                          DQCondition.And(
                            DQCondition.EQ(vdmoBill, "Goods_ID", vdmoBench, "Goods_ID"),
                            DQCondition.EQ(vdmoBill, "Buyer_ID", vdmoBench, "Buyer_ID")));
#endregion

            // The cast assumes Build yields a SelectDom; otherwise InvalidCastException is thrown.
            SelectDom dmoSelect = (SelectDom)dom.Build(DbProviderType.SqlServer2000Client20,DbmsType.MSSQLServer2000);
            // DISTINCT compares whole rows, including ExecPrice and ExecType. It drops only rows
            // identical in every column, so rows that differ in Contract_ID or PriceBill_ID
            // remain.
            dmoSelect.Distinct = true;

            // Buyer, goods and unit come from the root bench view, so they are filled whether or
            // not a contract or bill matched.
            dmoSelect.Columns.AddExpression("Bench.Buyer_ID", "Buyer_ID");
            dmoSelect.Columns.AddExpression("Bench.Buyer_Name", "Buyer_Name");
            dmoSelect.Columns.AddExpression("Bench.Goods_ID", "Goods_ID");
            dmoSelect.Columns.AddExpression("Bench.Goods_Name", "Goods_Name");
            dmoSelect.Columns.AddExpression("Bench.Unit", "Unit");

            dmoSelect.Columns.AddExpression("Bench.BenchMark_Price", "BenchMark_Price");
            dmoSelect.Columns.AddExpression("Bench.ClassPriceBill_ID", "ClassPriceBill_ID");
            dmoSelect.Columns.AddExpression("Bench.ClassPriceBill_Name", "ClassPriceBill_Name");
            dmoSelect.Columns.AddExpression("Bench.ClassPriceBill_GoodsPrice", "ClassPriceBill_GoodsPrice");
            // The source column is Bench.BeginDate but the alias is ClassPriceBill_BeginDate; the
            // alias, not the source name, has to match the property.
            dmoSelect.Columns.AddExpression("Bench.BeginDate", "ClassPriceBill_BeginDate");

            // These stay null when no contract row matched the goods and buyer pair.
            dmoSelect.Columns.AddExpression("Contract.Contract_ID", "Contract_ID");
            dmoSelect.Columns.AddExpression("Contract.Contract_GoodsPrice", "Contract_GoodsPrice");
            dmoSelect.Columns.AddExpression("Contract.Contract_BeginDate", "Contract_BeginDate");
            dmoSelect.Columns.AddExpression("Contract.Contract_EndDate", "Contract_EndDate");

            // These stay null when no price bill row matched the goods and buyer pair.
            dmoSelect.Columns.AddExpression("Bill.PriceBill_ID", "PriceBill_ID");
            dmoSelect.Columns.AddExpression("Bill.PriceBill_GoodsPrice", "PriceBill_GoodsPrice");
            dmoSelect.Columns.AddExpression("Bill.PriceBill_BeginDate", "PriceBill_BeginDate");
            dmoSelect.Columns.AddExpression("Bill.PriceBill_EndDate", "PriceBill_EndDate");

            dmoSelect.Columns.AddExpression("Bench.Buyer_Organization_ID", "Buyer_Organization_ID");

            // ExecPrice is the first non-null of PriceBill_GoodsPrice, Contract_GoodsPrice,
            // ClassPriceBill_GoodsPrice and BenchMark_Price, in that order, which acts as a
            // COALESCE over the four. For example, bill null, contract 12.5, class 10 and
            // benchmark 9 give 12.5. The innermost CASE yields BenchMark_Price either way, so all
            // four null gives null.
            dmoSelect.Columns.AddExpression("case when Bill.PriceBill_GoodsPrice is null " +
                "then (case when Contract.Contract_GoodsPrice is null " +
                "then (case when Bench.ClassPriceBill_GoodsPrice is null " +
                "then (case when Bench.BenchMark_Price is null then null else Bench.BenchMark_Price end) " +
                "else Bench.ClassPriceBill_GoodsPrice end) " +
                "else Contract.Contract_GoodsPrice end) " +
                "else Bill.PriceBill_GoodsPrice end", "ExecPrice");

            // ExecType repeats the null checks of ExecPrice in the same order and labels the
            // source column: '促销' for the bill, '合同' for the contract, '分类' for the class price,
            // '基准' for the benchmark, and null when all four are null. The example above gives
            // '合同'. A reorder in one CASE must be mirrored in the other.
            dmoSelect.Columns.AddExpression("case when Bill.PriceBill_GoodsPrice is null " +
                "then (case when Contract.Contract_GoodsPrice is null " +
                "then (case when Bench.ClassPriceBill_GoodsPrice is null " +
                "then (case when Bench.BenchMark_Price is null then null else '基准' end) " +
                "else '分类' end) " +
                "else '合同' end) " +
                "else '促销' end", "ExecType");

            return dmoSelect;
        }

        [DFPrompt("购货客户")]
        [LogicName("购货客户")]
        public long? Buyer_ID { get; set; }

        [DFPrompt("购货客户")]
        [LogicName("购货客户")]
        public string Buyer_Name { get; set; }

        [DFPrompt("存货")]
        [LogicName("存货")]
        public long? Goods_ID { get; set; }

        [DFPrompt("存货名称")]
        [LogicName("存货名称")]
        public string Goods_Name { get; set; }

        /// <summary>
        /// Price properties are Money&lt;decimal&gt;? so null prices from unmatched left joins can
        /// be held.
        /// </summary>
        [DFPrompt("合同价格")]
        [LogicName("合同价格")]
        public Money<decimal>? Contract_GoodsPrice { get; set; }

            [DFPrompt("合同ID")]
        [LogicName("合同ID")]
        public long? Contract_ID { get; set; }

        [DFPrompt("合同开始时间")]
        [LogicName("合同开始时间")]
        public DateTime? Contract_BeginDate { get; set; }

        [DFPrompt("合同结束时间")]
        [LogicName("合同结束时间")]
        public DateTime? Contract_EndDate { get; set; }

        [DFPrompt("分类价格")]
        [LogicName("分类价格")]
        public Money<decimal>? ClassPriceBill_GoodsPrice { get; set; }

        [DFPrompt("基准价格")]
        [LogicName("基准价格")]
        public Money<decimal>? BenchMark_Price { get; set; }

        [DFPrompt("分类开始时间")]
        [LogicName("分类开始时间")]
        public DateTime ClassPriceBill_BeginDate { get; set; }

        [DFPrompt("分类ID")]
        [LogicName("分类ID")]
        public long? ClassPriceBill_ID { get; set; }

        [DFPrompt("分类名称")]
        [LogicName("分类名称")]
        public string ClassPriceBill_Name { get; set; }

        [DFPrompt("促销价格")]
        [LogicName("促销价格")]
        public Money<decimal>? PriceBill_GoodsPrice { get; set; }

        [DFPrompt("促销单ID")]
        [LogicName("促销单ID")]
        public long? PriceBill_ID { get; set; }

        [DFPrompt("促销开始时间")]
        [LogicName("促销开始时间")]
        public DateTime? PriceBill_BeginDate { get; set; }

        [DFPrompt("促销结束时间")]
        [LogicName("促销结束时间")]
        public DateTime? PriceBill_EndDate { get; set; }

        /// <summary>
        /// Receives the ExecPrice CASE result.
        /// </summary>
        [DFPrompt("执行价格")]
        [LogicName("执行价格")]
        public Money<decimal>? ExecPrice { get; set; }

        [DFPrompt("执行价类")]
        [LogicName("执行价类")]
        public string ExecType { get; set; }

        [DFPrompt("报价单位")]
        [LogicName("报价单位")]
        public string Unit { get; set; }

        /// <summary>
        /// Filled from Bench.Buyer_Organization_ID, not from the contract or bill views.
        /// </summary>
        [LogicName("部门ID")]
        public long? Buyer_Organization_ID { get; set; }
        #endregion
    }
}
