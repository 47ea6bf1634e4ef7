/*
 * Builds a SQL view that collapses sales-order detail lines into one row per distinct combination
 * of the ten grouping columns, summing the five quantity and money columns. CreateView assembles
 * the query through the DQueryDom helpers and renders it for SQL Server. The properties below
 * mirror the selected column names one by one, so a rename on either side should be matched on the
 * other.
 */
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using Forks.Utils;
using Forks.Utils.Data;
using FendaVan.Sale;
using FendaVan.Sale.BL;
using FendaVan.Sale.BO;
using FendaVan.WebPluginFramework;
using FendaVan.WPFFrameworks;

namespace QUASALIA.Report.BO.Views
{
    /// <summary>
    /// 销售订单_存货明细汇总_视图
    /// </summary>
    [Forks.EnterpriseServices.LogicName("销售订单_存货明细汇总_视图")]
    [MapToView]
    [DFClass]
    public class Order_Detail_Sum_View : ICreateView
    {
        #region ICreateView 成员

        /// <summary>
        /// Order_ID，Goods_ID，Price等列作为Group By列，
        /// 对UnitNum，SecondaryUnit1Num，MainUnitNum，Money，RebatedMoney使用Sum操作
        /// </summary>
        /// <returns></returns>
        public ISqlDom CreateView()
        {
            // One alias over Order_Detail is shared by both Util calls that follow, so every
            // grouped and summed column refers to the same source table.
            JoinAlias detailAlias = new JoinAlias(typeof(Order_Detail));
            DQueryDom dom = new DQueryDom(detailAlias);

            // Each column listed here is both selected and grouped on. Lines merge only when all
            // ten values agree. For example, two lines of one order for the same goods at the same
            // price but with different Remark text stay as two rows.
            Util.AddSelectColumnsWithGroupBy(dom, detailAlias,
                "Order_ID", "Goods_ID", "IsPresent", "OrderApply_Detail_ID", "Unit", "Price", "TechnicalDescribe",
                "Remark", "Rebate", "PolicyPrice");

            // Summed within each group. Two detail lines with UnitNum 3 and 5 that agree on every
            // grouping column come out as one row with UnitNum 8, and Money and RebatedMoney add
            // up the same way.
            Util.AddSumColumns(dom, detailAlias, "UnitNum", "SecondaryUnit1Num", "MainUnitNum", "Money", "RebatedMoney");

            // The query is rendered for the SQL Server 2008 dialect, so the view text produced
            // here is tied to SQL Server.
            return dom.Build(DbProviderType.SqlServer, DbmsType.SqlServer2008);
        }

        #region 属性

        /// <summary>
        /// 订单ID
        /// </summary>
        public long Order_ID
        {
            // Order_ID is the only grouping property declared non-nullable. All the other
            // properties are nullable.
            get;
            set;
        }

        /// <summary>
        /// 商品ID
        /// </summary>
        public long? Goods_ID
        {
            get;
            set;
        }

        /// <summary>
        /// 是否赠送
        /// </summary>
        public bool? IsPresent
        {
            get;
            set;
        }

        /// <summary>
        /// 订单申请单分录标识
        /// </summary>
        public long? OrderApply_Detail_ID
        {
            get;
            set;
        }

        /// <summary>
        /// 单位
        /// </summary>
        public string Unit
        {
            get;
            set;
        }

        /// <summary>
        /// 价格
        /// </summary>
        public Money<decimal>? Price
        {
            get;
            set;
        }

        /// <summary>
        /// 技术描述
        /// </summary>
        public string TechnicalDescribe
        {
            get;
            set;
        }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get;
            set;
        }

        /// <summary>
        /// 折扣率
        /// </summary>
        public Money<decimal>? Rebate
        {
            get;
            set;
        }

        /// <summary>
        /// 政策价
        /// </summary>
        public Money<decimal>? PolicyPrice
        {
            get;
            set;
        }

        /// <summary>
        /// 件数
        /// </summary>
        public Money<decimal>? UnitNum
        {
            // This and the four properties after it receive the summed values, not single line
            // values.
            get;
            set;
        }

        /// <summary>
        /// 辅单位数量
        /// </summary>
        public Money<decimal>? SecondaryUnit1Num
        {
            get;
            set;
        }

        /// <summary>
        /// 账面处理数量
        /// </summary>
        public Money<decimal>? MainUnitNum
        {
            get;
            set;
        }

        /// <summary>
        /// 金额
        /// </summary>
        public Money<金额>? Money
        {
            // Declared with a different Money type argument than the quantity sums above, although
            // it is summed by the same AddSumColumns call.
            get;
            set;
        }

        /// <summary>
        /// 折后金额
        /// </summary>
        public Money<金额>? RebatedMoney
        {
            get;
            set;
        }
        #endregion 属性

        #endregion
    }
}
