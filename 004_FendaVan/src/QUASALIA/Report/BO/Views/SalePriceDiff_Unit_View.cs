/*
 * Builds a database view listing each distinct account bill, goods and unit combination from bill
 * detail rows whose parent bill is in one of two listed states. CreateView joins details to their
 * bills, selects three detail columns, then filters on the bill's state; the three properties
 * match those columns.
 */
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DataForm;
using FendaVan.WebPluginFramework;
using Forks.EnterpriseServices;
using FendaVan.Sale.BO;
using DQuery = Forks.EnterpriseServices.DomainObjects2.DQuery;

namespace QUASALIA.Report.BO.Views
{
#region SalePriceDiff_Unit_View
/// <summary>
/// SalePriceDiff_Unit_View
/// </summary>
[MapToView()]
[DFClass()]
[LogicName("销售价格差异查询_报价单位_视图")]
public class SalePriceDiff_Unit_View :  ICreateView
{
    public Forks.EnterpriseServices.SqlDoms.ISqlDom CreateView()
    {
        JoinAlias jd_AccountBill = new JoinAlias(typeof(AccountBill));
        JoinAlias jd_AccountBill_Detail = new JoinAlias(typeof(AccountBill_Detail));
        DQuery.DQueryDom dq = new DQuery.DQueryDom(jd_AccountBill_Detail);
        // An inner join drops detail rows whose AccountBill_ID matches no bill.
        dq.From.AddJoin(
            Forks.EnterpriseServices.SqlDoms.JoinType.Inner,
            new DQuery.DQDmoSource(jd_AccountBill),
            DQuery.DQCondition.EQ(jd_AccountBill, "ID", jd_AccountBill_Detail, "AccountBill_ID"));
        FendaVan.Sale.BL.Util.AddSelectColumns(dq, jd_AccountBill_Detail, new string[] { "AccountBill_ID", "Goods_ID", "Unit" });
        // Two detail lines on one bill with the same goods and unit yield a single view row.
        dq.Distinct = true;
        ((DQuery.DQGroupCondition)dq.Where).Conditions.Add(
        DQuery.DQCondition.Or(DQuery.DQCondition.EQ(jd_AccountBill, "BillState", FendaVan.WPFFrameworks.NameValueTemplate.单据状态.已审核),
            DQuery.DQCondition.EQ(jd_AccountBill, "BillState", FendaVan.WPFFrameworks.NameValueTemplate.单据状态.已完毕)
        ));
        // The generated SQL targets SQL Server only.
        return dq.Build(Forks.Utils.Data.DbProviderType.SqlClient, Forks.Utils.Data.DbmsType.MSSqlServer);
    }

    public long AccountBill_ID { get; set; }

    public long Goods_ID { get; set; }

    public string Unit { get; set; }
}
#endregion
}
