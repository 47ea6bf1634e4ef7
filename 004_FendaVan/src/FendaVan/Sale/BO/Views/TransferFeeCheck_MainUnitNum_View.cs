/*
 * Supplies one branch of the union view: each goods detail row whose OutStoreType is the sales
 * outbound value, with the load time from its SaleOutStore and the buyer's name. The class derives
 * from TransferFeeCheck_Union_View, so the base's GetChildViewType finds it, and it selects the
 * six columns that the base declares.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using Forks.Utils;
using Forks.Utils.Data;
using NameValueTemplate = FendaVan.Sale.NamedValueTemplate;
using FendaVan.WebPluginFramework;
using FendaVan.WPFFrameworks;
using FendaVan.Sale.BO;
using Forks.EnterpriseServices.DataForm;

namespace FendaVan.Sale.BO.Views
{
    /// <summary>
    /// 运费结算表_数量_视图
    /// </summary>
    [DFClass]
    [MapToView]
    [LogicName("运费结算表_数量_视图")]
    public class TransferFeeCheck_MainUnitNum_View : TransferFeeCheck_Union_View, ICreateView
    {
        #region ICreateView 成员
        /// <summary>
        /// 创建出库运费视图
        /// </summary>
        /// <returns></returns>
        public ISqlDom CreateView()
        {
            #region 构造视图
            JoinAlias goodsDetailTable = new JoinAlias(typeof(TransferFeeCheckOut_GoodsDetail));
            // SourceType decides which document table the detail's OutStore_ID is matched against.
            JoinAlias sourceTable = new JoinAlias(SourceType);
            JoinAlias buyerTable = new JoinAlias(typeof(Buyer));

            DQueryDom query = new DQueryDom(goodsDetailTable);

            // Left joins keep a detail row whose document or buyer is missing, with a null
            // LoadTime or Buyer_Name.
            query.From.AddJoin(JoinType.Left, new DQDmoSource(sourceTable), DQCondition.EQ(goodsDetailTable, "OutStore_ID", sourceTable, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(buyerTable), DQCondition.EQ(sourceTable, "Buyer_ID", buyerTable, "ID"));


            // Keeps only details of the outbound type that matches SourceType, so details of other
            // outbound document types are not paired with SaleOutStore rows that happen to share
            // their OutStore_ID.
            query.Where.Conditions.Add(DQCondition.EQ(goodsDetailTable, "OutStoreType", OutStoreType));

            query.Columns.Add(DQSelectColumn.Field("TransferFeeCheckOut_ID", goodsDetailTable));
            query.Columns.Add(DQSelectColumn.Field("LoadTime", sourceTable));
            query.Columns.Add(DQSelectColumn.Field("Name", buyerTable, "Buyer_Name"));
            query.Columns.Add(DQSelectColumn.Field("MainUnitNum", goodsDetailTable));
            query.Columns.Add(DQSelectColumn.Field("TransferFeeMoney", goodsDetailTable));
            query.Columns.Add(DQSelectColumn.Field("UnitNum", goodsDetailTable));
            return query.Build(DbProviderType.SqlClient, DbmsType.SqlServer);
            #endregion
        }
        #endregion

        #region 属性
        /// <summary>
        /// Paired with SourceType: this value picks the detail rows and SourceType picks the table
        /// joined to them, so the two must name the same kind of outbound document.
        /// </summary>
        protected NamedValue<NameValueTemplate.出库单类型> OutStoreType
        {
            get
            {
                return NameValueTemplate.出库单类型.销售出库单;
            }
        }
        protected Type SourceType
        {
            get { return typeof(SaleOutStore); }
        }
        #endregion
    }
}
