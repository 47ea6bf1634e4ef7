/*
 * Gives the report-view classes their CreateView halves. Each one composes a SQL SELECT with
 * ViewBuilder from a base table alias, joins and subquery joins, computed columns and WHERE
 * conditions, then calls Build with the view's own type. ViewSql supplies table names resolved
 * from domain types, plus PostgreSQL text for day, month and ten-day grouping and for staff-name
 * lookups. The ledger and available-stock views append further SELECTs as union branches, each
 * built against the same view type. Bill states are compared either with the 单据状态 values or with
 * the Checked and Unchecked strings.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.SqlDoms;
using FendaVan.WebPluginFramework;
using Forks.Utils;
using FendaVan.WPFFrameworks;
using FendaVan.WPFFrameworks.NameValueTemplate;

// The database views of the report views: each SELECT reads the stored bills and their details; the fields of a view
// that no stored class holds are NULL (ViewBuilder).
namespace FendaVan.Sale.BO.Views
{
    /// <summary>
    /// Composes SQL text by concatenation. Every argument is pasted in verbatim, so it has to
    /// already be a valid SQL expression, such as a qualified column name.
    /// </summary>
    internal static class ViewSql
    {
        /// <summary>
        /// The table the domain layer maps the type to, so the SQL here follows that mapping
        /// instead of naming tables directly.
        /// </summary>
        public static string Table(Type t) { return DmoInfo.TableNameOf(t); }

        /// <summary>Day, month and ten-day period (1st, 11th, 21st) of a date.</summary>
        public static string Day(string date) { return "date_trunc('day', " + date + ")"; }
        public static string Month(string date) { return "date_trunc('month', " + date + ")"; }
        public static string TenDays(string date)
        {
            // (day − 1) / 10 is integer division: 0 for days 1–10, 1 for 11–20 and 2 for 21–30.
            // LEAST caps day 31 at 2. Adding that many tens of days to the month's start gives the
            // 1st, 11th or 21st.
            return "(date_trunc('month', " + date + ") + (LEAST((EXTRACT(DAY FROM " + date + ")::integer - 1) / 10, 2) * 10) * INTERVAL '1 day')";
        }

        /// <summary>The name of the staff member with the ID.</summary>
        public static string StaffName(string id) { return "(SELECT s.Name FROM " + Table(typeof(Staff)) + " s WHERE s.ID = " + id + ")"; }

        /// <summary>Values of the checked state 已审核 and the unchecked state 未审核.</summary>
        public const string Checked = "1", Unchecked = "0";
    }

    /// <summary>帐单：one row per checked (已审核/已完毕) account bill, with its invoices, warehouses and invoiced / uninvoiced money.</summary>
    public partial class AccountBill_View : ICreateView
    {
        [LogicName("系统标识")] public string SystemSign_Name { get; set; }
        [LogicName("销售地区")] public string Zone_Name { get; set; }
        [LogicName("会计单位")] public string AccountingUnit_Name { get; set; }
        [LogicName("客户分类")] public string BuyerClass_Name { get; set; }
        [LogicName("销售部门")] public string Dept_Name { get; set; }
        [LogicName("销售人员")] public string Staff_Name { get; set; }
        [LogicName("往来客户编号")] public string HeadOffice_Code { get; set; }
        [LogicName("往来客户")] public string HeadOffice_Name { get; set; }
        [LogicName("购货客户编号")] public string Buyer_Code { get; set; }
        [LogicName("购货客户")] public string Buyer_Name { get; set; }
        [LogicName("约定结算方式")] public string CheckOutManner_Name { get; set; }
        /// <summary>
        /// The bill total; the cancelled and remaining amounts below come from CreateView's cc
        /// join.
        /// </summary>
        [LogicName("金额")] public Money<金额>? Money { get; set; }
        [LogicName("已核销")] public Money<金额>? AlreadyCanceledMoney { get; set; }
        /// <summary>
        /// Money minus cancelled money, with each NULL read as 0. For example, 1000 with 400
        /// cancelled leaves 600, and an over-cancelled bill goes negative.
        /// </summary>
        [LogicName("剩余")] public Money<金额>? LeftMoney { get; set; }

        /// <summary>
        /// Invoice_ID keeps only the highest linked invoice ID, while Invoice_NOs joins all linked
        /// numbers in invoice-ID order. Store_Names lists each warehouse of the details once, and
        /// UnInvoicedMoney subtracts the invoiced money from the total.
        /// </summary>
        public ISqlDom CreateView()
        {
            var detail = ViewSql.Table(typeof(AccountBill_Detail));
            // The link table between invoices and account bills. A bill may appear under several
            // invoices, which is why its invoice columns aggregate.
            var invoiceLink = ViewSql.Table(typeof(Invoice_AccountBill_Detail));
            // State compares cancelled money with the total, and InvoiceState does the same for
            // invoiced money. Each is 0 when the amount is none, 1 when it is less than the total,
            // and 2 otherwise; so 400 of 1000 gives 1, and 1000 or more gives 2. The cc subquery
            // sums only cancellation rows whose TypeID is AccountBill's.
            return new ViewBuilder("a", typeof(AccountBill))
                .Column("AccountBill_ID", "a.ID")
                .Column("BuyerOrder_ID", "tsql_to_bigint(a.BuyerOrder_ID)")
                .Column("Invoice_ID", "(SELECT MAX(l.Invoice_ID) FROM " + invoiceLink + " l WHERE l.AccountBill_ID = a.ID)")
                .Column("Invoice_NOs", "(SELECT string_agg(i.Invoice_NO, ',' ORDER BY i.ID) FROM " + invoiceLink + " l JOIN " + ViewSql.Table(typeof(Invoice)) + " i ON i.ID = l.Invoice_ID WHERE l.AccountBill_ID = a.ID)")
                .Column("Store_Names", "(SELECT string_agg(DISTINCT st.Name, ',') FROM " + detail + " d JOIN " + ViewSql.Table(typeof(Store)) + " st ON st.ID = d.Store_ID WHERE d.AccountBill_ID = a.ID)")
                .Column("UnInvoicedMoney", "(COALESCE(a.Money, 0) - COALESCE(a.InvoicedMoney, 0))")
                .JoinQuery("cc", "SELECT BillID, SUM(AlreadyCanceledMoney) AS Money FROM " + ViewSql.Table(typeof(CancelAccount_AlreadyCanceledMoneyNotWithCancelTypeID_View))
                    + " WHERE TypeID = " + DmoTypeIDAttribute.GetID(typeof(AccountBill)) + " GROUP BY BillID", "cc.BillID = a.ID")
                .Column("AlreadyCanceledMoney", "COALESCE(cc.Money, 0)")
                .Column("LeftMoney", "(COALESCE(a.Money, 0) - COALESCE(cc.Money, 0))")
                .Column("State", "(CASE WHEN COALESCE(cc.Money, 0) = 0 THEN 0 WHEN cc.Money < a.Money THEN 1 ELSE 2 END)")
                .Column("InvoiceState", "(CASE WHEN COALESCE(a.InvoicedMoney, 0) = 0 THEN 0 WHEN a.InvoicedMoney < a.Money THEN 1 ELSE 2 END)")
                .Where("a.BillState IN (" + 单据状态.已审核.Value + ", " + 单据状态.已完毕.Value + ")")
                .Build(GetType());
        }
    }

    /// <summary>发票往来：invoices (debit, bill type 销售发票 as the ledger page names it) and receipts (credit) per account customer.</summary>
    public partial class InvoiceCurrentAccount_Union_View : ICreateView
    {
        public ISqlDom CreateView()
        {
            // The debit branch, limited to checked invoices. Credit is a NULL cast to numeric so
            // both branches agree on that column's type, and TaxName is looked up from the
            // invoice's tax record.
            var invoices = new ViewBuilder("i", typeof(Invoice))
                .Column("BillID", "i.ID").Column("BillType", "'销售发票'").Column("Date", "i.Invoice_Date")
                .Column("Debit", "i.InvoiceSumMoney").Column("Credit", "CAST(NULL AS numeric)").Column("Balance", "COALESCE(i.InvoiceSumMoney, 0)")
                .Column("Invoice_NO", "i.Invoice_NO")
                .Column("TaxName", "(SELECT t.Name FROM " + ViewSql.Table(typeof(Tax)) + " t WHERE t.ID = i.HeadOffice_Tax_ID)")
                .Where("i.BillState = " + ViewSql.Checked)
                .Build(GetType());
            // The credit branch, limited to checked receipts. Balance is negated so receipts
            // offset invoices; for example, 300 received gives −300. HeadOffice_Tax_ID is looked
            // up through the receipt's head office.
            var receipts = new ViewBuilder("g", typeof(Gathering))
                .Column("BillID", "g.ID").Column("BillType", "'收款单'").Column("Date", "g.GatheringDate")
                .Column("Debit", "CAST(NULL AS numeric)").Column("Credit", "g.Money").Column("Balance", "(0 - COALESCE(g.Money, 0))")
                .Column("HeadOffice_Tax_ID", "(SELECT h.Tax_ID FROM " + ViewSql.Table(typeof(HeadOffice)) + " h WHERE h.ID = g.HeadOffice_ID)")
                .Where("g.BillState = " + ViewSql.Checked)
                .Build(GetType());
            // Appends the receipt SELECT to the invoice SELECT as a union branch, so the returned
            // query yields both sets of rows.
            invoices.Unions.Add(new System.Collections.Generic.KeyValuePair<SelectDom, bool>(receipts, true));
            return invoices;
        }
    }

    /// <summary>成品入库单：one row per goods line of a finished-goods in-store bill.</summary>
    public partial class GoodsInStore_View : ICreateView
    {
        /// <summary>
        /// Rows are detail lines joined to their bill. BillTime and the day, month and ten-day
        /// columns all derive from the bill's GoodInStoreDate.
        /// </summary>
        public ISqlDom CreateView()
        {
            return new ViewBuilder("d", typeof(GoodsInStore_Detail))
                .Join("g", typeof(GoodsInStore), "g.ID = d.GoodsInStore_ID", true)
                .Column("BillID", "g.ID")
                .Column("BillTime", "g.GoodInStoreDate")
                .Column("DayOfGoodInStoreDate", ViewSql.Day("g.GoodInStoreDate"))
                .Column("MonthOGoodInStoreDate", ViewSql.Month("g.GoodInStoreDate"))
                .Column("TenDaysOfGoodInStoreDate", ViewSql.TenDays("g.GoodInStoreDate"))
                .Build(GetType());
        }
    }

    /// <summary>其他入库单：one row per goods line of an other in-store bill.</summary>
    public partial class OtherInStore_View : ICreateView
    {
        /// <summary>
        /// The ::numeric cast keeps the price division from being integer division, and NULLIF
        /// turns a zero quantity into a NULL price.
        /// </summary>
        public ISqlDom CreateView()
        {
            return new ViewBuilder("d", typeof(OtherInStore_Detail))
                .Join("o", typeof(OtherInStore), "o.ID = d.OtherInStore_ID", true)
                .Column("BillID", "o.ID")
                .Column("DayOfBillTime", ViewSql.Day("o.BillTime"))
                .Column("MonthOfBillTime", ViewSql.Month("o.BillTime"))
                .Column("TenDaysOfBillTime", ViewSql.TenDays("o.BillTime"))
                .Column("Price", "(d.Money::numeric / NULLIF(d.MainUnitNum, 0))")
                .Build(GetType());
        }
    }

    /// <summary>其他出库单：one row per goods line of an other out-store bill.</summary>
    public partial class OtherOutStore_View : ICreateView
    {
        /// <summary>
        /// Remark and GoodsRemark both need explicit columns, the first taken from the bill and the
        /// second from the line, because each table has a Remark.
        /// </summary>
        public ISqlDom CreateView()
        {
            return new ViewBuilder("d", typeof(OtherOutStore_Detail))
                .Join("o", typeof(OtherOutStore), "o.ID = d.OtherOutStore_ID", true)
                .Column("BillID", "o.ID")
                .Column("DayOfBillTime", ViewSql.Day("o.BillTime"))
                .Column("MonthOfBillTime", ViewSql.Month("o.BillTime"))
                .Column("TenDaysOfBillTime", ViewSql.TenDays("o.BillTime"))
                .Column("Remark", "o.Remark")
                .Column("GoodsRemark", "d.Remark")
                .Column("Price", "(d.Money::numeric / NULLIF(d.MainUnitNum, 0))")
                .Build(GetType());
        }
    }

    /// <summary>调出单：one row per goods line of a transfer-out bill, with what its transfer-in bills received.</summary>
    public partial class TransferOut_View : ICreateView
    {
        public ISqlDom CreateView()
        {
            // For each transfer-out line, this totals the checked transfer-in lines that point to
            // it, and takes the latest transfer date and the highest cargo space. The WHERE makes
            // MAX(BillState) the checked value in every group.
            var received = "SELECT x.TransferOut_Detail_ID, SUM(x.MainUnitNum) AS MainUnitNum, SUM(x.SecondaryUnit1Num) AS SecondaryUnit1Num, MAX(tin.TransferDate) AS TransferDate, MAX(x.CargoSpace) AS CargoSpace, MAX(tin.BillState) AS BillState"
                + " FROM " + ViewSql.Table(typeof(TransferIn_Detail)) + " x JOIN " + ViewSql.Table(typeof(TransferIn)) + " tin ON tin.ID = x.TransferIn_ID"
                + " WHERE tin.BillState = " + ViewSql.Checked + " GROUP BY x.TransferOut_Detail_ID";
            // Differ is sent minus received, with a missing value read as 0. For example, 50 sent
            // and 30 received gives 20, and a line whose received total is NULL keeps its full 50.
            // Staff_Name2 looks up the bill's second staff ID.
            return new ViewBuilder("d", typeof(TransferOut_Detail))
                .Join("t", typeof(TransferOut), "t.ID = d.TransferOut_ID", true)
                .JoinQuery("rcv", received, "rcv.TransferOut_Detail_ID = d.ID")
                .Column("BillID", "t.ID")
                .Column("OutSecondaryUnit1Num", "d.SecondaryUnit1Num")
                .Column("InSecondaryUnit1Num", "rcv.SecondaryUnit1Num")
                .Column("TransferInMainUnitNum", "rcv.MainUnitNum")
                .Column("TransferInDate", "rcv.TransferDate")
                .Column("TransferInBillState", "rcv.BillState")
                .Column("InCargoSpace", "rcv.CargoSpace")
                .Column("Differ", "(COALESCE(d.MainUnitNum, 0) - COALESCE(rcv.MainUnitNum, 0))")
                .Column("Staff_Name2", ViewSql.StaffName("t.Staff_ID2"))
                .Column("RemarkIn", "t.Remark")
                .Build(GetType());
        }
    }

    /// <summary>待出库明细：the goods lines of sale out-store bills not yet checked.</summary>
    public partial class AllOutStorePlus_View : ICreateView
    {
        /// <summary>
        /// BillState is selected even though the WHERE fixes it to the unchecked value on every
        /// row.
        /// </summary>
        public ISqlDom CreateView()
        {
            return new ViewBuilder("d", typeof(SaleOutStore_Detail))
                .Join("s", typeof(SaleOutStore), "s.ID = d.SaleOutStore_ID", true)
                .Column("BillID", "s.ID")
                .Column("BillState", "s.BillState")
                .Column("BillType", "'销售出库单'")
                .Where("s.BillState = " + ViewSql.Unchecked)
                .Build(GetType());
        }
    }

    /// <summary>
    /// 可用库存：the stock on hand (Direction 1, BillType 6 当前库存), the goods of unchecked bills to come in (Direction 1:
    /// 3 成品入库单, 4 调入单, 5 其他入库单) and to go out (Direction -1: 8 销售订单, 0 销售出库单, 1 调出单, 2 其他出库单),
    /// and of checked sale orders with nothing out yet (Direction -1, BillType 7); the *4Sum columns carry the sign.
    /// </summary>
    public partial class CanUsedStore_AllPlus_View : ICreateView
    {
        public ISqlDom CreateView()
        {
            // The stock branch: StoreDetail rows as type 6 with direction 1, their quantities left
            // unsigned, and their production date read as BeginProduceTime.
            var stock = new ViewBuilder("sd", typeof(StoreDetail))
                .Column("BillType", "6").Column("Direction", "1")
                .Column("BeginProduceTime", "sd.ProductionDate")
                .Column("MainUnitNum4Sum", "sd.MainUnitNum").Column("SecondaryUnit1Num4Sum", "sd.SecondaryUnit1Num")
                .Build(GetType());
            // Shared condition for the pending branches: the bill is still unchecked.
            var pending = "b.BillState = " + ViewSql.Unchecked;
            // Order_Detail appears twice under disjoint state conditions, so no order line is
            // counted in both. Summing MainUnitNum4Sum nets everything out; for example, 100 on
            // hand, 20 pending out and 5 pending in give 85.
            foreach (var part in new[]
            {
                Part(typeof(SaleOutStore_Detail), typeof(SaleOutStore), "SaleOutStore_ID", 0, -1, "b.Store_ID", pending),
                Part(typeof(TransferOut_Detail), typeof(TransferOut), "TransferOut_ID", 1, -1, "b.OutStore_ID", pending),
                Part(typeof(OtherOutStore_Detail), typeof(OtherOutStore), "OtherOutStore_ID", 2, -1, "b.Store_ID", pending),
                Part(typeof(GoodsInStore_Detail), typeof(GoodsInStore), "GoodsInStore_ID", 3, 1, "b.Store_ID", pending),
                Part(typeof(TransferIn_Detail), typeof(TransferIn), "TransferIn_ID", 4, 1, "b.InStore_ID", pending),
                Part(typeof(OtherInStore_Detail), typeof(OtherInStore), "OtherInStore_ID", 5, 1, "b.Store_ID", pending),
                Part(typeof(Order_Detail), typeof(Order), "Order_ID", 7, -1, "b.OutStore_ID", "b.BillState = " + ViewSql.Checked + " AND COALESCE(b.AlreadyOutStoreNum, 0) = 0"),
                Part(typeof(Order_Detail), typeof(Order), "Order_ID", 8, -1, "b.OutStore_ID", pending),
            })
                stock.Unions.Add(new System.Collections.Generic.KeyValuePair<SelectDom, bool>(part, true));
            return stock;
        }

        /// <summary>
        /// The goods lines of the bills that pass the condition, under the bill type and direction, in the warehouse given
        /// (and its accounting unit, unless the bill names its own).
        /// </summary>
        private SelectDom Part(Type detail, Type bill, string billID, int billType, int direction, string store, string where)
        {
            // The direction is spliced into the SQL text, so -1 yields (-1 * d.MainUnitNum). The
            // store expression differs by bill: OutStore_ID for transfer-out bills and orders, and
            // InStore_ID for transfer-in bills. The same expression also feeds Store_ID and the st
            // join.
            return new ViewBuilder("d", detail)
                .Join("b", bill, "b.ID = d." + billID, true)
                .Join("st", typeof(Store), "st.ID = " + store)
                .Column("BillType", billType.ToString()).Column("Direction", direction.ToString()).Column("Store_ID", store)
                .Column("MainUnitNum4Sum", "(" + direction + " * d.MainUnitNum)").Column("SecondaryUnit1Num4Sum", "(" + direction + " * d.SecondaryUnit1Num)")
                .Where(where)
                .Build(GetType());
        }
    }

    /// <summary>发货：the goods lines of checked, loaded sale out-store bills by load time (day and month of the time, as text: the chart pages read them as strings).</summary>
    public partial class SendMsgOutStore_View : ICreateView
    {
        /// <summary>
        /// Day and month numbers are unpadded text, so day 5 gives '5' and month 12 gives '12'. The
        /// LoadTime condition keeps these columns from being NULL.
        /// </summary>
        public ISqlDom CreateView()
        {
            return new ViewBuilder("d", typeof(SaleOutStore_Detail))
                .Join("s", typeof(SaleOutStore), "s.ID = d.SaleOutStore_ID", true)
                .Column("Time", "s.LoadTime")
                .Column("Days", "EXTRACT(DAY FROM s.LoadTime)::integer::varchar")
                .Column("Months", "EXTRACT(MONTH FROM s.LoadTime)::integer::varchar")
                .Where("s.BillState = " + ViewSql.Checked)
                .Where("s.LoadTime IS NOT NULL")
                .Build(GetType());
        }
    }
}

namespace FendaVan.Sale.BO
{
    using FendaVan.Sale.BO.Views;

    /// <summary>发票明细：one row per invoice and goods line of the account bills it invoices.</summary>
    public partial class Invoice_Detail_View : ICreateView
    {
        /// <summary>
        /// This is the invoice's ID rather than a row key, so it repeats across the rows of one
        /// invoice.
        /// </summary>
        [LogicName("发票ID")] public long? ID { get; set; }

        public ISqlDom CreateView()
        {
            // InvoiceNO converts only strings of digits with an optional decimal part. The doubled
            // backslash in the C# string reaches SQL as a single one, escaping the dot. For
            // example, '00123' gives 123, and anything else gives NULL because the CASE has no
            // ELSE.
            return new ViewBuilder("l", typeof(Invoice_AccountBill_Detail))
                .Join("i", typeof(Invoice), "i.ID = l.Invoice_ID", true)
                .Join("ad", typeof(AccountBill_Detail), "ad.AccountBill_ID = l.AccountBill_ID")
                .Column("ID", "i.ID")
                .Column("InvoiceNO", "(CASE WHEN i.Invoice_NO ~ '^[0-9]+(\\.[0-9]+)?$' THEN i.Invoice_NO::numeric END)")
                .Column("Tax_ID", "i.HeadOffice_Tax_ID")
                .Column("Summary", "i.Remark")
                .Build(GetType());
        }
    }
}
