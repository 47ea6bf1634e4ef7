/*
 * Defines a database view that gives, for each sales outbound detail line, its total weighed
 * quantity and the resulting amount. CreateView builds a query over SaleOutStore_Detail
 * left-joined to WeightingInfor, groups it by detail ID, compiles it for SQL Server and then
 * appends a computed money column. The properties below carry the view's columns.
 */
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using Forks.Utils;
using Forks.Utils.Data;
using FendaVan.Sale.BO;
using FendaVan.WebPluginFramework;
using FendaVan.WPFFrameworks;
using Forks.EnterpriseServices;

namespace FendaVan.Sale.BO.Views
{
    /// <summary>
    /// 销售出库单_存货明细_称重记录——视图
    /// </summary>
    [MapToView]
    [DFClass(Adapter = "EnterpriseServices", PdSource = "EnterpriseServices", PdDiff = "Default", PrintPortrait = true)]
    [LogicName("销售出库单_存货明细_称重记录——视图")]
    public class WeightingInfor_View:ICreateView
    {
        #region——生成SqlDom
        public Forks.EnterpriseServices.SqlDoms.ISqlDom CreateView()
        {
            // The alias strings here must match the table prefixes in the raw expression added
            // after Build; renaming either alias breaks that expression.
            JoinAlias jaSOSD = new JoinAlias("saleOutStore_Detail", typeof(FendaVan.Sale.BO.SaleOutStore_Detail));
            JoinAlias jaWeighting = new JoinAlias("WeightingInfor", typeof(FendaVan.Sale.BO.WeightingInfor));
            DQueryDom sqldom = new DQueryDom(jaSOSD);
            short soID = DmoTypeIDAttribute.GetID(typeof(FendaVan.Sale.BO.SaleOutStore));//销售出库单类型ID
            // Putting the BillType filter in the join condition rather than a WHERE clause keeps
            // details with no matching weighing records. For those rows the sum stays NULL and so
            // does RangMoney.
            sqldom.From.AddJoin(JoinType.Left, new DQDmoSource(jaWeighting),
                DQCondition.And(
                                DQCondition.EQ(jaSOSD, "ID", jaWeighting, "DetailID"),
                                DQCondition.EQ(jaWeighting, "BillType", soID)));
            //查询字段
            sqldom.Columns.Add(DQSelectColumn.Field("ID", jaSOSD, "ID"));
            // Adds up the weights of every weighing record joined to the detail.
            sqldom.Columns.Add(DQSelectColumn.Sum(jaWeighting, "RangWeight", "RangWeight"));
            // Price must be aggregated under GROUP BY. Each group is one detail row repeated once
            // per weighing record, so the average equals that row's price.
            sqldom.Columns.Add(DQSelectColumn.Avg(jaSOSD, "Price", "Price"));
            //分组 
            sqldom.GroupBy.Expressions.Add(DQExpression.Field(jaSOSD, "ID"));
            //组成AVG(saleOutStore_Detail.Price) * SUM(WeightingInfor.RangWeight) AS RangMoney的SQL
            SelectDom sdom = (SelectDom)sqldom.Build(DbProviderType.W2K5Sqlizer, DbmsType.SqlServer);
            // Example: price 10 with records 3 and 4.5 gives 10 * 7.5 = 75.
            sdom.Columns.AddExpression("AVG(saleOutStore_Detail.Price) * SUM(WeightingInfor.RangWeight)", "RangMoney");
            return sdom;
        }
        #endregion

        #region ——View成员
        /// <summary>获取或设置ID。
        /// </summary>
        [IdentifierField()]
        [XmlDom(Name = "ID", IsFieldColumn = true)]
        [LogicName("ID")]
        [StoredInTable("saleOutStore_Detail")]
        public long? ID
        {
            // This is the grouping key, so the view yields one row per detail.
            get;
            set;
        }

        /// <summary>获取或设置RangWeight。
        /// </summary>
        [XmlDom(Name = "RangWeight", IsFieldColumn = true)]
        [LogicName("称重记录")]
        [StoredInTable("WeightingInfor")]
        [MulLineText(Lines = 4)]
        public decimal? RangWeight
        {
            get;
            set;
        }

        /// <summary>获取或设置RangMoney。
        /// </summary>
        [XmlDom(Name = "RangMoney", IsFieldColumn = true)]
        [LogicName("称重金额")]
        [StoredInTable("WeightingInfor")]
        [MulLineText(Lines = 4)]
        public Money<金额> RangMoney
        {
            get;
            set;
        }
        
        /// <summary>获取或设置Price。
        /// </summary>
        [XmlDom(Name = "Price", IsFieldColumn = true)]
        [LogicName("销售单价")]
        [StoredInTable("saleOutStore_Detail")]
        [MulLineText(Lines = 4)]
        public Money<decimal>? Price
        {
            get;
            set;
        }
        
        /// <summary>获取或设置PPrice。
        /// </summary>
        [XmlDom(Name = "PPrice", IsFieldColumn = true)]
        [LogicName("售价")]
        [StoredInTable("saleOutStore_Detail")]
        [MulLineText(Lines = 4)]
        public Money<decimal>?  PPrice
        {
            get;
            set;
        }
        #endregion
    }
}
