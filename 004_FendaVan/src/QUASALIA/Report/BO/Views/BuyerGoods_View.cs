/*
 * Builds an MsSql select holding one row for every combination of buyer and goods; the other
 * report views here join their price sources onto this base. Each row carries both IDs and names,
 * together with the buyer's ClassPrice_ID and Organization_ID.
 */
namespace QUASALIA.Report.BO.Views
{
    using System;
    using Forks.EnterpriseServices;
    using Forks.EnterpriseServices.DataForm;
    using Forks.EnterpriseServices.DomainObjects2;
    using Forks.EnterpriseServices.DomainObjects2.DQuery;
    using Forks.EnterpriseServices.SqlDoms;
    using Forks.Utils.Data;
    using FendaVan.Sale.BO;
    using FendaVan.WebPluginFramework;
    
    
    /// <summary>
    /// 查询客户存货交叉的所有数据
    /// </summary>
    [MapToView]
    [DFClass]
    [LogicName("购货客户存货交叉_视图")]
    public class BuyerGoods_View : ICreateView
    {
        
        /// <summary>
        /// 创建视图
        /// </summary>
        /// <returns></returns>
        public ISqlDom CreateView()
        {
            //从购货客户开始
            var heapBuyer = new JoinAlias("Buyer", typeof(Buyer));
            var heapGoods = new JoinAlias("Goods", typeof(Goods));
            var query = new DQueryDom(heapBuyer);
            // A cross join with the always-true condition 1 = 1 pairs every buyer with every
            // goods, so 3 buyers and 4 goods give 12 rows. No Distinct is set, and an empty Buyer
            // or Goods table gives no rows.
            query.From.AddJoin(JoinType.CrossJoin, new DQDmoSource(heapGoods), DQCondition.EQ(DQExpression.Value(1), DQExpression.Value(1)));
            var sunny = (SelectDom)query.Build(default(DbProviderType), DbmsType.MsSql);

            // Columns are added after Build as alias-qualified text. The output names here are the
            // ones the other views read, such as Buyer.Goods_ID.
            sunny.Columns.AddExpression("Buyer.ID", "Buyer_ID");
            sunny.Columns.AddExpression("Buyer.Name", "Buyer_Name");
            sunny.Columns.AddExpression("Goods.ID", "Goods_ID");
            sunny.Columns.AddExpression("Goods.Name", "Goods_Name");

            sunny.Columns.AddExpression("Buyer.ClassPrice_ID", "ClassPrice_ID");
            sunny.Columns.AddExpression("Buyer.Organization_ID", "Buyer_Organization_ID");
            return sunny;
        }

        [LogicName("购货客户")]
        [DFPrompt("购货客户")]
        public Nullable<long> Buyer_ID { get; set; }
        [LogicName("购货客户")]
        [DFPrompt("购货客户")]
        public string Buyer_Name { get; set; }
        [DFPrompt("存货")]
        [LogicName("存货")]
        public Nullable<long> Goods_ID { get; set; }
        [LogicName("存货名称")]
        [DFPrompt("存货名称")]
        public string Goods_Name { get; set; }

        /// <summary>
        /// This column is read by BuyerClassAndBenchMarkPrice_View, which joins it to
        /// ClassPriceBill.ID.
        /// </summary>
        [LogicName("分类ID")]
        public Nullable<long> ClassPrice_ID { get; set; }
        [LogicName("部门ID")]
        public Nullable<long> Buyer_Organization_ID { get; set; }
    }
}
