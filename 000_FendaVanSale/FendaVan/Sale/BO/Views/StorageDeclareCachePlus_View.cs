/*
 * Defines a per-line stock view. For each accounting unit it keeps the declaration lines stamped
 * with that unit's latest effective declaration time, then attaches outbound sale quantities
 * matched by unit, goods and batch. CreateView builds three DQueryDom subqueries: the latest time
 * per unit, the effective declaration lines, and non-voided sale out-store lines keyed by their
 * warehouse's accounting unit. It stitches them as SQL text into two nested SelectDom layers: the
 * inner one computes totals and correlated outbound sums, and the outer one derives
 * CanUsedStoreNum from them. Effective supplies the audited-or-finished filter shared by two of
 * the subqueries.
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
    /// <summary>
    /// 库存申报_视图：每个会计单位最近一次（已审核、已完毕的）库存申报单的各行——申报时点的帐存数量和
    /// 生产完工数量，加上该会计单位仓库的销售出库：待出库（未审核）与时点后已出库（已审核、已完毕且发货
    /// 时间不早于申报时点），可用库存 = 合计 − 待出库 − 时点后已出库。
    /// </summary>
    [DFClass, MapToView, LogicName("库存申报_视图")]
    public class StorageDeclareCachePlus_View : ICreateView
    {
        [LogicName("会计单位")] public long? AccountingUnit_ID { get; set; }
        /// <summary>
        /// CreateView selects only ID and quantity columns; the name and organization columns here
        /// are tied to those IDs by ReferenceTo and Join, which read the named field of the row
        /// whose ID matches.
        /// </summary>
        [LogicName("会计单位"), ReferenceTo(typeof(AccountingUnit), "Name"), Join("AccountingUnit_ID", "ID")]
        public string AccountingUnit_Name { get; set; }
        [LogicName("会计单位所属机构"), ReferenceTo(typeof(AccountingUnit), "Organization_ID"), Join("AccountingUnit_ID", "ID")]
        public long? AccountingUnit_Organization_ID { get; set; }
        [LogicName("时点后已出库")] public Money<decimal>? AlreadyOutStore { get; set; }
        [LogicName("批号")] public long? BatchNo_ID { get; set; }
        [LogicName("批号"), ReferenceTo(typeof(BatchNo), "Name"), Join("BatchNo_ID", "ID")]
        public string BatchNo_Name { get; set; }
        [LogicName("可用库存")] public Money<decimal>? CanUsedStoreNum { get; set; }
        [LogicName("存货品牌ID")] public long? Catalog33_ID { get; set; }
        [LogicName("存货品牌名称"), ReferenceTo(typeof(Catalog), "Name"), Join("Catalog33_ID", "ID")]
        public string Catalog33_Name { get; set; }
        [LogicName("产品线ID")] public long? Catalog34_ID { get; set; }
        [LogicName("产品线名称"), ReferenceTo(typeof(Catalog), "Name"), Join("Catalog34_ID", "ID")]
        public string Catalog34_Name { get; set; }
        [LogicName("存货编号"), ReferenceTo(typeof(Goods), "Code"), Join("Goods_ID", "ID")]
        public string Goods_Code { get; set; }
        [LogicName("存货显示名称"), ReferenceTo(typeof(Goods), "DisplayName"), Join("Goods_ID", "ID")]
        public string Goods_DisplayName { get; set; }
        [LogicName("存货ID")] public long? Goods_ID { get; set; }
        [LogicName("主单位"), ReferenceTo(typeof(Goods), "MainUnit"), Join("Goods_ID", "ID")]
        public string Goods_MainUnit { get; set; }
        [LogicName("存货名称"), ReferenceTo(typeof(Goods), "Name"), Join("Goods_ID", "ID")]
        public string Goods_Name { get; set; }
        [LogicName("规格"), ReferenceTo(typeof(Goods), "Type"), Join("Goods_ID", "ID")]
        public string Goods_Type { get; set; }
        [LogicName("存货分类ID")] public long? GoodsClass_ID { get; set; }
        [LogicName("存货分类"), ReferenceTo(typeof(GoodsClass), "Name"), Join("GoodsClass_ID", "ID")]
        public string GoodsClass_Name { get; set; }
        [LogicName("生产完工数量")] public Money<decimal>? ProduceFinishNum { get; set; }
        [LogicName("帐存数量")] public Money<decimal>? StoreMainUnitNum { get; set; }
        [LogicName("合计数量")] public Money<decimal>? TotalNum { get; set; }
        /// <summary>
        /// UpdateTime is filled from the declaration time of the line, not from any modification
        /// time.
        /// </summary>
        [LogicName("更新时间")] public DateTime? UpdateTime { get; set; }
        [LogicName("待出库数量")] public Money<decimal>? WillOutMainUnitNum { get; set; }
        [LogicName("辅单位"), ReferenceTo(typeof(Goods), "SecondaryUnit1"), Join("Goods_ID", "ID")]
        public string Goods_SecondaryUnit1 { get; set; }

        /// <summary>字段名</summary>
        public static class Attribute
        {
            /// <summary>
            /// Column names as constants, so callers filtering or sorting this view need not repeat
            /// the string literals.
            /// </summary>
            public const string AccountingUnit_ID = "AccountingUnit_ID";
            public const string AccountingUnit_Organization_ID = "AccountingUnit_Organization_ID";
            public const string BatchNo_Name = "BatchNo_Name";
            public const string CanUsedStoreNum = "CanUsedStoreNum";
            public const string CanUsedStoreSecondaryNum = "CanUsedStoreSecondaryNum";
            public const string Catalog33 = "Catalog33";
            public const string Catalog33_ID = "Catalog33_ID";
            public const string Catalog33_Name = "Catalog33_Name";
            public const string Catalog34 = "Catalog34";
            public const string Catalog34_ID = "Catalog34_ID";
            public const string Catalog34_Name = "Catalog34_Name";
            public const string GoodsClass = "GoodsClass";
            public const string GoodsClass_ID = "GoodsClass_ID";
            public const string GoodsClass_Name = "GoodsClass_Name";
            public const string Goods_Code = "Goods_Code";
            public const string Goods_DisplayName = "Goods_DisplayName";
            public const string Goods_ID = "Goods_ID";
            public const string Goods_MainUnit = "Goods_MainUnit";
            public const string Goods_Name = "Goods_Name";
            public const string Goods_SecondaryUnit1 = "Goods_SecondaryUnit1";
            public const string Goods_Type = "Goods_Type";
        }

        public ISqlDom CreateView()
        {
            // The latest effective declaration time of each accounting unit.
            var sd = new JoinAlias("sd", typeof(StorageDeclare));
            // Grouping by unit with MAX(Declare_Time) gives one row per unit; e.g. effective
            // declarations of unit 7 at times T1 < T2 yield the row (7, T2).
            var latest = new DQueryDom(sd);
            // Filtering before MAX means a later declaration that is not yet audited does not hide
            // the last audited or finished one.
            latest.Where.Conditions.Add(Effective(sd));
            latest.Columns.Add(DQSelectColumn.Field("AccountingUnit_ID", sd));
            latest.Columns.Add(DQSelectColumn.Max(sd, "Declare_Time", "Declare_Time"));
            latest.GroupBy.Expressions.Add(DQExpression.Field(sd, "AccountingUnit_ID"));

            // The lines of the effective declarations, with the goods' classes.
            var d = new JoinAlias("d", typeof(StorageDeclare_Detail));
            var h = new JoinAlias("h", typeof(StorageDeclare));
            var g = new JoinAlias("g", typeof(Goods));
            var lines = new DQueryDom(d);
            // The inner join keeps only lines with a header, which supplies unit, time and state.
            // Goods is left-joined, so a line without a goods row stays with NULL class and
            // catalog IDs.
            lines.From.AddJoin(JoinType.Inner, new DQDmoSource(h), DQCondition.EQ(h, "ID", d, "StorageDeclare_ID"));
            lines.From.AddJoin(JoinType.Left, new DQDmoSource(g), DQCondition.EQ(g, "ID", d, "Goods_ID"));
            // Same filter as latest, so a line can only pair with a time that came from an
            // effective declaration.
            lines.Where.Conditions.Add(Effective(h));
            lines.Columns.Add(DQSelectColumn.Field("AccountingUnit_ID", h));
            lines.Columns.Add(DQSelectColumn.Field("Declare_Time", h));
            foreach (var f in new[] { "Goods_ID", "BatchNo_ID", "StoreMainUnitNum", "ProduceFinishNum" }) lines.Columns.Add(DQSelectColumn.Field(f, d));
            // Class, brand and product-line IDs come from the goods row as it is now, not from the
            // declaration line.
            foreach (var f in new[] { "GoodsClass_ID", "Catalog33_ID", "Catalog34_ID" }) lines.Columns.Add(DQSelectColumn.Field(f, g));

            // Sales out-store lines, by the accounting unit of their warehouse.
            var od = new JoinAlias("od", typeof(SaleOutStore_Detail));
            var os = new JoinAlias("os", typeof(SaleOutStore));
            var st = new JoinAlias("st", typeof(Store));
            var outs = new DQueryDom(od);
            outs.From.AddJoin(JoinType.Inner, new DQDmoSource(os), DQCondition.EQ(os, "ID", od, "SaleOutStore_ID"));
            // Out lines are attributed to the accounting unit of the header's warehouse; lines
            // whose header or store row is missing drop out of the inner joins.
            outs.From.AddJoin(JoinType.Inner, new DQDmoSource(st), DQCondition.EQ(st, "ID", os, "Store_ID"));
            // Only voided bills are removed here; the split into pending and done states is made
            // later through outNum's condition.
            outs.Where.Conditions.Add(DQCondition.InEQ(os, "BillState", 单据状态.已作废));
            outs.Columns.Add(DQSelectColumn.Field("AccountingUnit_ID", st));
            outs.Columns.Add(DQSelectColumn.Field("BillState", os));
            outs.Columns.Add(DQSelectColumn.Field("LoadTime", os));
            foreach (var f in new[] { "Goods_ID", "BatchNo_ID", "MainUnitNum" }) outs.Columns.Add(DQSelectColumn.Field(f, od));
            // The subquery is kept as SQL text, aliased o, so that each correlated sum below can
            // embed it again.
            var outLines = "(" + outs.Build().ToSql() + ") o";
            // outNum builds a correlated scalar subquery that sums MainUnitNum of out lines
            // matching the declaration line's unit, goods and batch, plus cond; COALESCE turns no
            // match into 0. Batches compare with NULL mapped to 0, so a line without a batch
            // matches out lines without a batch.
            Func<string, string> outNum = cond => "COALESCE((SELECT SUM(o.MainUnitNum) FROM " + outLines
                + " WHERE o.AccountingUnit_ID = l.AccountingUnit_ID AND o.Goods_ID = l.Goods_ID AND COALESCE(o.BatchNo_ID, 0) = COALESCE(l.BatchNo_ID, 0) AND "
                + cond + "), 0)";

            // Joining on both unit and Declare_Time keeps only lines of each unit's latest
            // declaration. If two effective declarations of a unit share that exact time, lines of
            // both are kept.
            var inner = new SelectDom
            {
                From = "(" + lines.Build().ToSql() + ") l INNER JOIN (" + latest.Build().ToSql() + ") t"
                    + " ON t.AccountingUnit_ID = l.AccountingUnit_ID AND t.Declare_Time = l.Declare_Time"
            };
            foreach (var f in new[] { "AccountingUnit_ID", "Goods_ID", "BatchNo_ID", "GoodsClass_ID", "Catalog33_ID", "Catalog34_ID", "StoreMainUnitNum", "ProduceFinishNum" })
                inner.Columns.AddExpression("l." + f, f);
            // A missing quantity counts as 0; e.g. StoreMainUnitNum 100 with ProduceFinishNum NULL
            // gives TotalNum 100, so TotalNum is never NULL.
            inner.Columns.AddExpression("COALESCE(l.StoreMainUnitNum, 0) + COALESCE(l.ProduceFinishNum, 0)", "TotalNum");
            // Unaudited out lines are counted whatever their LoadTime.
            inner.Columns.AddExpression(outNum("o.BillState = " + 单据状态.未审核.Value), "WillOutMainUnitNum");
            // Audited or finished out lines count only from the declaration time on; the test is
            // >=, so a bill loaded exactly at Declare_Time is counted.
            inner.Columns.AddExpression(outNum("o.BillState IN (" + 单据状态.已审核.Value + ", " + 单据状态.已完毕.Value + ") AND o.LoadTime >= l.Declare_Time"), "AlreadyOutStore");
            inner.Columns.AddExpression("l.Declare_Time", "UpdateTime");

            // The outer layer lets CanUsedStoreNum refer to TotalNum and the two sums by name,
            // which a single SELECT cannot do with its own aliases.
            var view = new SelectDom { From = "(" + inner.ToSql() + ") x" };
            foreach (var f in new[] { "AccountingUnit_ID", "Goods_ID", "BatchNo_ID", "GoodsClass_ID", "Catalog33_ID", "Catalog34_ID", "StoreMainUnitNum", "ProduceFinishNum", "TotalNum", "WillOutMainUnitNum", "AlreadyOutStore", "UpdateTime" })
                view.Columns.AddExpression("x." + f, f);
            // For example, TotalNum 100, WillOut 15 and AlreadyOut 30 give 55. The result is
            // negative when outbound quantities exceed the declared total.
            view.Columns.AddExpression("x.TotalNum - x.WillOutMainUnitNum - x.AlreadyOutStore", "CanUsedStoreNum");
            return view;
        }

        /// <summary>
        /// This audited-or-finished predicate guards both the latest-time query and the line query,
        /// so changing it changes which declarations count in both.
        /// </summary>
        private static DQCondition Effective(JoinAlias declare)
        {
            return DQCondition.Or(DQCondition.EQ(declare, "BillState", 单据状态.已审核), DQCondition.EQ(declare, "BillState", 单据状态.已完毕));
        }
    }
}
