/*
 * Keeps sales-flow records keyed by a bill kind and a bill ID. Records are inserted as given,
 * marked deleted rather than removed, and read back as the top non-deleted record for a bill. Each
 * method does its session work inside Run.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.BusinessInterfaces;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.WebPluginFramework;
using FendaVan.Sale.BO;

namespace FendaVan.Sale.BL
{
    /// <summary>销售流程</summary>
    [LogicName("销售流程"), BusinessInterface(typeof(SaleFlowBL))]
    public interface ISaleFlowBL
    {
        void Insert(SaleFlow flow);

        void Insert(SaleFlowCollection flows);

        /// <summary>Marks every flow record of the bill as deleted.</summary>
        void UpdateDeleteSign(short billType, long billID);

        /// <summary>The latest flow record of the bill that is not marked deleted; null when there is none.</summary>
        SaleFlow LoadFromBillInfo(short? billType, long billId);
    }

    public class SaleFlowBL : BLBase, ISaleFlowBL
    {
        public void Insert(SaleFlow flow)
        {
            Run(() => Session.Insert(flow));
        }

        public void Insert(SaleFlowCollection flows)
        {
            // Each flow is a separate Session.Insert within one Run call, and an empty collection
            // inserts nothing.
            Run(() => { foreach (var flow in flows) Session.Insert(flow); });
        }

        public void UpdateDeleteSign(short billType, long billID)
        {
            Run(() =>
            {
                var update = new DQUpdateDom(typeof(SaleFlow));
                // One UPDATE covers every row with this BillType and BillID. The rows stay in the
                // table, and LoadFromBillInfo skips them through DeleteSign.
                update.Where.Conditions.Add(DQCondition.EQ("BillType", billType));
                update.Where.Conditions.Add(DQCondition.EQ("BillID", billID));
                update.Columns.Add(new DQUpdateColumn("DeleteSign", true));
                Session.ExecuteNonQuery(update);
            });
        }

        public SaleFlow LoadFromBillInfo(short? billType, long billId)
        {
            // A null bill kind returns null without querying.
            if (billType == null) return null;
            return Run(() =>
            {
                var dom = new DQueryDom(new JoinAlias(typeof(SaleFlow)));
                dom.Columns.Add(DQSelectColumn.Field("ID"));
                dom.Where.Conditions.Add(DQCondition.EQ("BillType", billType.Value));
                dom.Where.Conditions.Add(DQCondition.EQ("BillID", billId));
                dom.Where.Conditions.Add(DQCondition.EQ("DeleteSign", false));
                dom.OrderBy.Expressions.Add(DQOrderByExpression.Create("ID", true));
                dom.Range = Forks.EnterpriseServices.SqlDoms.SelectRange.Top(1);
                // Only the ID is fetched first; the whole record is then loaded by that ID through
                // a DmoQuery, and no match returns null. Example: if rows 5 and 7 belong to the
                // bill and row 9 is marked deleted, only 5 and 7 are left to choose from.
                var id = Session.ExecuteScalar(dom);
                if (id == null) return null;
                var q = new DmoQuery(typeof(SaleFlow));
                q.Where.Conditions.Add(DQCondition.EQ("ID", id));
                return (SaleFlow)Session.ExecuteScalar(q);
            });
        }
    }
}
