/*
 * Business rules for delivery lines (送货线路). Before each save, the line is rejected if any of its
 * customers already appears on another available line, and the error names those customers. Print
 * increments a print counter with a direct update instead of saving the object. Two lookups read
 * the detail rows by customer: one returns the assigned car, loaded through the car business
 * interface, and the other returns the delivery order for a car and customer pair.
 */
using System;
using System.Collections.Generic;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.BusinessInterfaces;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using Forks.Utils;
using FendaVan.Sale.BL;
using FendaVan.Sale.BO;
using FendaVan.WebPluginFramework;
using FendaVan.WPFFrameworks;
using System.Linq;
using System.Text;

namespace QUASALIA.UseCar.BL
{
    public class SendLineBL : BaseInfoBL<BO.SendLine>, ISendLineBL
    {
        protected override void BeforeSave(BO.SendLine dmo)
        {
            // The base checks run first, so the customer check only sees an object that has
            // already passed them.
            base.BeforeSave(dmo);
            CheckBuyerIDUseInfo(dmo);
        }

        // 检查送货线路中的客户是否已经被加到其它的送货线路
        private void CheckBuyerIDUseInfo(BO.SendLine dmo)
        {
            var repeatedBuyerIDs = new List<long>();

            // Details are left-joined to lines so that the Available filter can sit on the line,
            // while the customer IDs come from the detail rows.
            var sendlineDetailAlias = new JoinAlias(typeof(BO.SendLine_Detail));
            var sendlineAlias = new JoinAlias(typeof(BO.SendLine));
            var query = new DQueryDom(sendlineAlias);
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(sendlineDetailAlias), DQCondition.EQ(sendlineAlias, "ID", sendlineDetailAlias, "SendLine_ID"));
            query.Columns.Add(DQSelectColumn.Field("Buyer_ID", sendlineDetailAlias));
            query.Where.Conditions.Add(DQCondition.EQ(sendlineAlias, "Available", true));
            // A saved line (ID > 0) has its own ID filtered out with InEQ, so its stored details
            // do not count as repeats of themselves. A new line has no stored rows to exclude.
            if (dmo.ID > 0)
            {
                query.Where.Conditions.Add(DQCondition.InEQ(sendlineAlias, "ID", dmo.ID));
            }
            query.Distinct = true;
            using (var reader = Session.ExecuteReader(query))
            {
                while (reader.Read())
                {
                    // Available lines with no details still produce one row through the left join,
                    // with a null Buyer_ID, and that row is skipped here.
                    if (reader[0] != null)
                    {
                        repeatedBuyerIDs.Add((long)reader[0]);
                    }
                }
            }
            // Details without a customer are ignored. For the names A and B, the loop below builds
            // "[A],[B]".
            var buyerNames = dmo.Details.Where(detail => detail.Buyer_ID != null)
                .Where(detail => repeatedBuyerIDs.Contains((long)detail.Buyer_ID))
                .Select(detail => detail.Buyer_Name).ToList();
            if (buyerNames.Count > 0)
            {
                StringBuilder desc = new StringBuilder();
                foreach (string name in buyerNames)
                {
                    if (desc.Length > 0)
                    {
                        desc.Append(",[").Append(name + "]");
                    }
                    else
                    {
                        desc.Append("[" + name + "]");
                    }
                }
                throw new ApplicationException("客户 " + desc + "  \n已经被加入到其它送货线路中了");
            }
        }

        public override void Print(BO.SendLine dmo)
        {
            DQUpdateDom query = new DQUpdateDom(typeof(BO.SendLine));
            query.Where.Conditions.Add(DQCondition.EQ("ID", dmo.ID));
            // A null PrintDegree counts as 0, so the first print stores 1. The count comes from
            // the in-memory object, not from the stored row.
            query.Columns.Add(new DQUpdateColumn("PrintDegree", (dmo.PrintDegree ?? 0) + 1));
            Session.ExecuteNonQuery(query);
        }

        public Car GetCarByBuyerID(long buyerID)
        {
            JoinAlias left = new JoinAlias(typeof(BO.SendLine_Detail));
            DQueryDom query = new DQueryDom(left);
            query.Columns.Add(DQSelectColumn.Field("Car_ID"));
            query.Where.Conditions.Add(DQCondition.EQ("Buyer_ID", buyerID));
            // ExecuteScalar yields the first column of the first row. If a customer sits on
            // several detail rows, the database decides which car comes back.
            var result = Session.ExecuteScalar(query);
            if (result != null)
            {
                return BIFactory.Create<ICarBL>(BCWrapClassType.SCRIPT, this).Load((long)result);
            }
            return null;
        }

        public int? GetSendQueue(long carID, long buyerID)
        {
            JoinAlias left = new JoinAlias(typeof(BO.SendLine_Detail));
            DQueryDom query = new DQueryDom(left);
            query.Columns.Add(DQSelectColumn.Field("SendQueue"));
            query.Where.Conditions.Add(DQCondition.EQ("Buyer_ID", buyerID));
            query.Where.Conditions.Add(DQCondition.EQ("Car_ID", carID));
            // A missing row gives null, and the cast to int? passes that null through.
            return (int?)Session.ExecuteScalar(query);
        }
    }
}
