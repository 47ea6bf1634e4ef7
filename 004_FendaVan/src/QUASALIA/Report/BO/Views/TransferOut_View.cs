/*
 * Builds the SQL select for transfer-out detail lines. Each detail is joined to its TransferOut
 * header and exposed under the column names of the inherited statistics view, labelled with a
 * constant bill type.
 */
using FendaVan.Sale.BO;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.SqlDoms;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.Utils;
using Forks.Utils.Data;
using FendaVan.WebPluginFramework;

namespace QUASALIA.Report.BO.Views
{
    /// <summary>
    /// 调拨出库单_视图
    /// </summary>
    [MapToView]
    [LogicName("调拨出库单_视图")]
    [Forks.EnterpriseServices.DataForm.DFClass]
    public class TransferOut_View : OrderStatistics_UnionView, ICreateView
    {
        #region ICreateView 成员

        /// <summary>
        /// 构建视图
        /// </summary>
        /// <returns></returns>
        public ISqlDom CreateView()
        {
            var join_Detail= new JoinAlias("detail",typeof(TransferOut_Detail));
            var join_Order = new JoinAlias("transferOut", typeof(TransferOut));
            var query = new DQueryDom(join_Detail);
            // Inner join from detail to header on TransferOut_ID. There is no where clause, so
            // lines of bills in every state are included.
            query.From.AddJoin(JoinType.Join, new DQDmoSource(join_Order), DQExpression.EQ(DQExpression.Field(join_Detail, "TransferOut_ID"), DQExpression.Field(join_Order, "ID")));

            var sel = (SelectDom)query.Build(DbProviderType.SqlClient, DbmsType.SqlServerCustom);

            sel.Columns.AddExpression("transferOut.TransferDate", "BillDateTime");
            // The outbound warehouse fills Store_ID, while the receiving warehouse goes to a
            // separate InStore_ID column.
            sel.Columns.AddExpression("transferOut.OutStore_ID", "Store_ID");
            sel.Columns.AddExpression("transferOut.ID", "ID");
            sel.Columns.AddExpression("transferOut.BillState", "BillState");
            sel.Columns.AddExpression("'调拨出库单'", "BillType");
            // No buyer is read from the transfer, so Buyer_ID is a literal null that keeps the
            // column present.
            sel.Columns.AddExpression("null", "Buyer_ID");
            sel.Columns.AddExpression("transferOut.InStore_ID", "InStore_ID");
            sel.Columns.AddExpression("detail.Goods_ID", "Goods_ID");
            sel.Columns.AddExpression("detail.MainUnitNum", "MainUnitNum");
            sel.Columns.AddExpression("detail.SecondaryUnit1Num", "SecondaryUnit1Num");

            return sel;
        }

        #endregion
    }
}
