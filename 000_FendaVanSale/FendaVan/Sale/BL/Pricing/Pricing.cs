using System;
using Forks.EnterpriseServices.BusinessInterfaces;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using Forks.Utils;
using FendaVan.Sale.BO;
using FendaVan.WPFFrameworks.NameValueTemplate;

namespace FendaVan.Sale.BL.Pricing
{
    /// <summary>What a price is looked up for: the buyer, its contract, the sale's system sign and the point in time.</summary>
    public interface IPriceFactor
    {
        long? Buyer_ID { get; set; }
        long? Contract_ID { get; set; }
        bool SalesReturnsFollowHistory { get; set; }
        long? SystemSign_ID { get; set; }
        DateTime? Time { get; set; }
    }

    /// <summary>
    /// One source of goods prices. EnsureDefined looks the goods' price up for the factor (in the quoted unit when one is
    /// given) and tells whether this source defines one; Price then holds it and the bill it came from is returned.
    /// Sequence is the source's rank among the sources a caller tries.
    /// </summary>
    public abstract class PricingBase
    {
        public int Sequence { get; set; }
        public Money<decimal>? Price { get; protected set; }

        public bool EnsureDefined(TransactionContext context, IPriceFactor factor, long goodsId, string unit, out long? billId)
        {
            Price = null;
            billId = null;
            var dom = Query(factor, goodsId);
            if (dom == null) return false;
            if (!string.IsNullOrEmpty(unit) && UnitField != null) dom.Where.Conditions.Add(DQCondition.EQ(UnitField, unit));
            dom.Range = SelectRange.Top(1);
            using (var r = context.Session.ExecuteReader(dom))
            {
                if (!r.Read() || r[0] == null) return false;
                Price = new Money<decimal>(Convert.ToDecimal(r[0]));
                billId = r[1] == null ? (long?)null : Convert.ToInt64(r[1]);
                return true;
            }
        }

        /// <summary>The query of this source: column 0 the price, column 1 the bill, the most recent first; null when the source does not apply.</summary>
        protected abstract DQueryDom Query(IPriceFactor factor, long goodsId);

        /// <summary>The quoted-unit field of the source; null when its prices are not per unit.</summary>
        protected virtual string UnitField { get { return "Unit"; } }

        protected static DateTime TimeOf(IPriceFactor factor) { return factor.Time ?? DateTime.Now; }

        /// <summary>Checked bills only.</summary>
        protected static IDQExpression Checked(JoinAlias bill)
        {
            return DQCondition.EQ(DQExpression.Field(bill, "BillState"), DQExpression.Value(单据状态.已审核));
        }
    }

    /// <summary>促销价：the checked price bill for the buyer whose promotion period holds the time.</summary>
    public class PromotionPricing : PricingBase
    {
        protected override DQueryDom Query(IPriceFactor factor, long goodsId)
        {
            if (factor.Buyer_ID == null) return null;
            var goods = new JoinAlias(typeof(PriceBill_Goods));
            var bill = new JoinAlias(typeof(PriceBill));
            var buyer = new JoinAlias(typeof(PriceBill_Buyer));
            var dom = new DQueryDom(goods);
            dom.From.AddJoin(JoinType.Inner, new DQDmoSource(bill), DQCondition.EQ(goods, "PriceBill_ID", bill, "ID"));
            dom.From.AddJoin(JoinType.Inner, new DQDmoSource(buyer), DQCondition.EQ(buyer, "PriceBill_ID", bill, "ID"));
            dom.Columns.Add(DQSelectColumn.Field("Price", goods));
            dom.Columns.Add(DQSelectColumn.Field("ID", bill, "Bill_ID"));
            var time = TimeOf(factor);
            dom.Where.Conditions.Add(DQCondition.EQ(DQExpression.Field(goods, "Goods_ID"), DQExpression.Value(goodsId)));
            dom.Where.Conditions.Add(DQCondition.EQ(DQExpression.Field(buyer, "Buyer_ID"), DQExpression.Value(factor.Buyer_ID.Value)));
            dom.Where.Conditions.Add(Checked(bill));
            dom.Where.Conditions.Add(DQCondition.LessThanOrEqual(DQExpression.Field(goods, "BeginDate"), DQExpression.Value(time)));
            dom.Where.Conditions.Add(DQCondition.GreaterThanOrEqual(DQExpression.Field(goods, "EndDate"), DQExpression.Value(time)));
            dom.OrderBy.Expressions.Add(DQOrderByExpression.Create(bill, "ID", true));
            return dom;
        }
    }

    /// <summary>合同价：the checked contract of the buyer (the factor's contract when given) valid at the time.</summary>
    public class ContractPricing : PricingBase
    {
        protected override DQueryDom Query(IPriceFactor factor, long goodsId)
        {
            if (factor.Buyer_ID == null && factor.Contract_ID == null) return null;
            var detail = new JoinAlias(typeof(Contract_GoodsPrice_Detail));
            var contract = new JoinAlias(typeof(Contract));
            var dom = new DQueryDom(detail);
            dom.From.AddJoin(JoinType.Inner, new DQDmoSource(contract), DQCondition.EQ(detail, "Contract_ID", contract, "ID"));
            dom.Columns.Add(DQSelectColumn.Field("Price", detail));
            dom.Columns.Add(DQSelectColumn.Field("ID", contract, "Contract_ID"));
            var time = TimeOf(factor);
            dom.Where.Conditions.Add(DQCondition.EQ(DQExpression.Field(detail, "Goods_ID"), DQExpression.Value(goodsId)));
            if (factor.Contract_ID != null) dom.Where.Conditions.Add(DQCondition.EQ(DQExpression.Field(contract, "ID"), DQExpression.Value(factor.Contract_ID.Value)));
            else dom.Where.Conditions.Add(DQCondition.EQ(DQExpression.Field(contract, "Buyer_ID"), DQExpression.Value(factor.Buyer_ID.Value)));
            dom.Where.Conditions.Add(Checked(contract));
            dom.Where.Conditions.Add(DQCondition.Or(DQCondition.IsNull(DQExpression.Field(contract, "BeginDate")), DQCondition.LessThanOrEqual(DQExpression.Field(contract, "BeginDate"), DQExpression.Value(time))));
            dom.Where.Conditions.Add(DQCondition.Or(DQCondition.IsNull(DQExpression.Field(contract, "EndDate")), DQCondition.GreaterThanOrEqual(DQExpression.Field(contract, "EndDate"), DQExpression.Value(time))));
            dom.OrderBy.Expressions.Add(DQOrderByExpression.Create(contract, "ID", true));
            return dom;
        }
    }

    /// <summary>
    /// 分类价：the price of an available class price list. Which list a buyer follows is not recorded on the buyer in
    /// this module, so the class price of the goods last updated before the time applies.
    /// </summary>
    public class ClassPricing : PricingBase
    {
        protected override DQueryDom Query(IPriceFactor factor, long goodsId)
        {
            var goods = new JoinAlias(typeof(ClassPriceBill_Goods));
            var bill = new JoinAlias(typeof(ClassPriceBill));
            var dom = new DQueryDom(goods);
            dom.From.AddJoin(JoinType.Inner, new DQDmoSource(bill), DQCondition.EQ(goods, "ClassPriceBill_ID", bill, "ID"));
            dom.Columns.Add(DQSelectColumn.Field("ClassPrice", goods));
            dom.Columns.Add(DQSelectColumn.Field("ID", bill, "ClassPriceBill_ID"));
            dom.Where.Conditions.Add(DQCondition.EQ(DQExpression.Field(goods, "Goods_ID"), DQExpression.Value(goodsId)));
            dom.Where.Conditions.Add(DQCondition.EQ(DQExpression.Field(bill, "Available"), DQExpression.Value(true)));
            dom.Where.Conditions.Add(DQCondition.Or(DQCondition.IsNull(DQExpression.Field(goods, "PriceUpdateTime")), DQCondition.LessThanOrEqual(DQExpression.Field(goods, "PriceUpdateTime"), DQExpression.Value(TimeOf(factor)))));
            dom.OrderBy.Expressions.Add(DQOrderByExpression.Create(goods, "PriceUpdateTime", true));
            return dom;
        }

        protected override string UnitField { get { return null; } }
    }

    /// <summary>基准价：the goods' benchmark price.</summary>
    public class BenchmarkPricing : PricingBase
    {
        protected override DQueryDom Query(IPriceFactor factor, long goodsId)
        {
            var price = new JoinAlias(typeof(BenchmarkPrice));
            var dom = new DQueryDom(price);
            dom.Columns.Add(DQSelectColumn.Field("Price", price));
            dom.Columns.Add(DQSelectColumn.Field("ID", price));
            dom.Where.Conditions.Add(DQCondition.EQ(DQExpression.Field(price, "Goods_ID"), DQExpression.Value(goodsId)));
            dom.OrderBy.Expressions.Add(DQOrderByExpression.Create(price, "ID", true));
            return dom;
        }
    }
}
