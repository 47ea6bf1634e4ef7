/*
 * An exported business method that returns sale out-store bills whose customer appears on
 * delivery-line details, as [ID text, customer name] pairs in space["result"]. MinLoadTime and
 * MaxLoadTime are required. BillState, SendLine_ID and Top are optional filters, applied only when
 * defined in the space. The query goes through SaleOutStoreBL.AddAuthorizing before it runs.
 */
using System;
using System.Collections.Generic;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.BusinessInterfaces;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.SqlDoms;
using FendaVan.WebPluginFramework;
using FendaVan.WebPluginFramework.BL;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.Sale.BL;
using QUASALIA.UseCar.BO;
using FendaVan.Sale.BO;


namespace QUASALIA.UseCar.BL.SendLines
{
    [BLExport]
    public class GetSaleOutStoreInfoBySendLine : IBLMethod
    {
        private readonly IEnumerable<IBLValidator> mValidators;

        public void Execute(IBMContext context, DomainSpace space)
        {
            space["result"] = Get(space, context);
        }

        public IEnumerable<IBLValidator> Validators
        {
            get
            {
                return mValidators;
            }
        }

        private static string[][] Get(DomainSpace space, IDmoContext context)
        {
            // The "as" cast gives null when the stored value is not a DateTime, so a wrongly typed
            // value fails the same check as a missing bound.
            DateTime? minLoadTime = space["MinLoadTime"] as Nullable<DateTime>;
            DateTime? maxLoadTime = space["MaxLoadTime"] as Nullable<DateTime>;
            if (maxLoadTime == null || minLoadTime == null)
            {
                throw new ApplicationException("开始和结束时间输入有误");
            }
            var saleOutStorealias = new JoinAlias(typeof(SaleOutStore));
            var slsMethodPram = new JoinAlias(typeof(SendLine_Detail));
            var query = new DQueryDom(saleOutStorealias);
            // With an inner join, bills whose customer is on no delivery-line detail drop out. A
            // customer on several details would repeat the bill, and the GroupBy below collapses
            // that back to one row per bill ID and name.
            query.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(slsMethodPram),
                               DQCondition.EQ(query.From.RootSource.Alias, "Buyer_ID", slsMethodPram, "Buyer_ID"));
            query.Columns.Add(DQSelectColumn.Field("ID", saleOutStorealias));
            query.Columns.Add(DQSelectColumn.Field("Buyer_Name", saleOutStorealias));
            if (space.Defined("BillState"))
            {
                query.Where.Conditions.Add(DQCondition.EQ(saleOutStorealias, "BillState", space["BillState"]));
            }
            if (space.Defined("SendLine_ID"))
            {
                query.Where.Conditions.Add(DQCondition.EQ(slsMethodPram, "SendLine_ID", space["SendLine_ID"]));
            }
            // Both bounds are inclusive. For example, a minimum of 08:00 and a maximum of 18:00
            // include loads at exactly 08:00 and at exactly 18:00.
            query.Where.Conditions.Add(DQCondition.And(new IDQExpression[]
                {
                    DQCondition.GreaterThanOrEqual( "LoadTime",space["MinLoadTime"]),
                    DQCondition.LessThanOrEqual("LoadTime", space["MaxLoadTime"])
                }));
            query.GroupBy.Expressions.Add(DQExpression.Field(saleOutStorealias, "ID"));
            query.GroupBy.Expressions.Add(DQExpression.Field(saleOutStorealias, "Buyer_Name"));

            if (space.Defined("Top"))
            {
                // Top must be stored as a boxed long. An int value would throw
                // InvalidCastException when unboxed here.
                query.Range = Forks.EnterpriseServices.SqlDoms.SelectRange.Top((long)space["Top"]);
            }
            List<string[]> list = new List<string[]>();
            using (IDQDataReader reader = context.Session.ExecuteReader(SaleOutStoreBL.AddAuthorizing(query)))
            {
                while (reader.Read())
                {
                    // The ID is sent as decimal text. A null Buyer_Name passes through the string
                    // cast as a null element.
                    list.Add(new string[] { ((long)reader[0]).ToString(), (string)reader[1] });
                }
            }
            return list.ToArray();
        }
    }
}
