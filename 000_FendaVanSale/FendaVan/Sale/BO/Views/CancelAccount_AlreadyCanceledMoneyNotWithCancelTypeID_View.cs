/*
 * Builds a view of the amount already written off for each bill, using both the debit and the
 * credit lines of write-off bills. CreateView calls CanceledLines once for each line type and
 * joins the two SQL texts with UNION ALL into a derived table. It then groups by bill number and
 * type and sums the money.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using Forks.Utils;
using FendaVan.WebPluginFramework;
using FendaVan.WPFFrameworks;
using 单据状态 = FendaVan.WPFFrameworks.NameValueTemplate.单据状态;

namespace FendaVan.Sale.BO.Views
{
    /// <summary>单据已核销金额_视图：每张单据（单据类型 + 单号）在已审核、已完毕的核销单上已核销的金额，借贷两方合计</summary>
    [DFClass, MapToView, LogicName("单据已核销金额_视图")]
    public class CancelAccount_AlreadyCanceledMoneyNotWithCancelTypeID_View : ICreateView
    {
        [LogicName("已核销金额")] public Money<金额>? AlreadyCanceledMoney { get; set; }
        [LogicName("单号")] public long? BillID { get; set; }
        [LogicName("单据类型"), DmoTypeIDFormat] public long? TypeID { get; set; }

        public ISqlDom CreateView()
        {
            // UNION ALL keeps duplicate rows. A plain UNION would drop a debit and a credit line
            // with the same bill, type and amount, and the sum would come out too low. Both
            // selects must return BillID, TypeID and Money in that order.
            var lines = "(" + CanceledLines(typeof(CancelAccount_Debit)).ToSql() + " UNION ALL " + CanceledLines(typeof(CancelAccount_Credit)).ToSql() + ") lines";
            var select = new SelectDom { From = lines, GroupBy = "lines.BillID, lines.TypeID" };
            select.Columns.AddExpression("lines.BillID", "BillID");
            select.Columns.AddExpression("lines.TypeID", "TypeID");
            // Example: a bill written off by 100 on a debit line and 30 on a credit line gives one
            // row of 130. The two sides are added, not netted.
            select.Columns.AddExpression("SUM(lines.Money)", "AlreadyCanceledMoney");
            return select;
        }

        /// <summary>BillID, TypeID and the money written off of one side's lines of the effective write-offs.</summary>
        private static SelectDom CanceledLines(Type lineType)
        {
            var line = new JoinAlias("line", lineType);
            var cancelAccount = new JoinAlias("cancelAccount", typeof(CancelAccount));
            var dom = new DQueryDom(line);
            // The inner join drops lines whose CancelAccount_ID matches no write-off bill.
            dom.From.AddJoin(JoinType.Inner, new DQDmoSource(cancelAccount), DQCondition.EQ(cancelAccount, "ID", line, "CancelAccount_ID"));
            // Only write-offs that are audited or finished count.
            dom.Where.Conditions.Add(DQCondition.Or(DQCondition.EQ(cancelAccount, "BillState", 单据状态.已审核), DQCondition.EQ(cancelAccount, "BillState", 单据状态.已完毕)));
            dom.Columns.Add(DQSelectColumn.Field("BillID", line));
            dom.Columns.Add(DQSelectColumn.Field("TypeID", line));
            // Renamed to Money so both sides match the outer SUM(lines.Money).
            dom.Columns.Add(DQSelectColumn.Field("ThisTimeCanceledMoney", line, "Money"));
            return dom.Build();
        }
    }
}
