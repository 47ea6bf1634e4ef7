/*
 * Defines a read-only analysis view in which each row is one transfer-out detail line, enriched
 * with its bill header, both stores, the goods and the goods' catalog entry. CreateView builds the
 * query in two stages. First a DQueryDom joins the tables through named aliases. Then the built
 * SelectDom gets raw "alias.column" expressions whose output names match this class's properties
 * one to one, 19 in all. Renaming a property or an alias means editing the matching string in
 * CreateView as well.
 */
using System;
using Forks.Utils;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.SqlDoms;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using FendaVan.WebPluginFramework;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.WPFFrameworks;
using FendaVan.WPFFrameworks.NameValueTemplate;
using FendaVan.Sale.BO;

namespace QUASALIA.GalvaLor.BO.Views
{
    /// <summary>
    /// 调出分析
    /// </summary>
    [LogicName("调出分析_视图"), MapToView, DFClass]
    public class TransferOut_View : ICreateView
    {
        /// <summary>
        /// 辅数量
        /// </summary>
        [LogicName("辅数量")]
        public Money<decimal>? SecondaryUnit1Num { get; set; }

        /// <summary>
        /// 存货品牌
        /// </summary>
        [LogicName("存货品牌")]
        public long Catalog33_ID { get; set; }

        /// <summary>
        /// 存货品牌
        /// </summary>
        [LogicName("存货品牌")]
        public string Catalog33_Name { get; set; }

        /// <summary>
        /// 辅单位
        /// </summary>
        [LogicName("辅单位")]
        public string Goods_SecondaryUnit1 { get; set; }

        /// <summary>
        /// 调出时间
        /// </summary>
        [LogicName("调出时间")]
        public DateTime TransferDate { get; set; }

        /// <summary>
        /// ID
        /// </summary>
        public long? ID { get; set; }



        /// <summary>
        /// 调出单单据状态
        /// </summary>
        [LogicName("调出单单据状态"), DFPrompt("单据状态")]
        public NamedValue<单据状态> BillState { get; set; }

        /// <summary>
        /// 调出仓库
        /// </summary>
        [DFPrompt("调出仓库"), LogicName("调出仓库ID")]
        public long? OutStore_ID { get; set; }

        /// <summary>
        /// 调出仓库
        /// </summary>
        [LogicName("调出仓库名称")]
        public string OutStore_Name { get; set; }

        /// <summary>
        /// 申请时间
        /// </summary>
        [LogicName("申请时间")]
        public DateTime ApplyDate { get; set; }

        /// <summary>
        /// 出货仓库权限
        /// </summary>
        [LogicName("出货仓库权限树ID"), DFPrompt("出货仓库权限树")]
        public long? OutStore_Organization_ID { get; set; }

        /// <summary>
        /// 调入仓库 
        /// </summary>
        [DFPrompt("调入仓库"), LogicName("调入仓库ID")]
        public long? InStore_ID { get; set; }

        /// <summary>
        /// 调入仓库 
        /// </summary>
        [LogicName("调入仓库名称")]
        public string InStore_Name { get; set; }

        /// <summary>
        /// 入货仓库权限
        /// </summary>
        [LogicName("入货仓库权限树ID"), DFPrompt("入货仓库权限树")]
        public long? InStore_Organization_ID { get; set; }

        /// <summary>
        /// 存货
        /// </summary> 
        [DFPrompt("存货"), LogicName("存货ID")]
        public long? Goods_ID { get; set; }

        /// <summary>
        /// 存货编号
        /// </summary>
        [LogicName("存货编号")]
        public string Goods_Code { get; set; }

        /// <summary>
        /// 存货名称
        /// </summary>
        [LogicName("存货名称")]
        public string Goods_Name { get; set; }

        /// <summary>
        /// 存货规格
        /// </summary>
        [LogicName("存货规格")]
        public string Goods_Type { get; set; }

        /// <summary>
        /// 主单位数量
        /// </summary>
        [DFPrompt("调出数量"), LogicName("主单位数量")]
        public Money<decimal>? MainUnitNum { get; set; }

        /// <summary>
        /// Returns the SQL definition of the view: a join tree rooted at detail rows, followed by
        /// an explicit column list added after the build step.
        /// </summary>
        public ISqlDom CreateView()
        {
            // Each alias string here is repeated verbatim in the column expressions below, such as
            // "TransferOut.TransferDate", so the two places must be changed together.
            JoinAlias transferOut = new JoinAlias("TransferOut", typeof(FendaVan.Sale.BO.TransferOut));
            JoinAlias transferOut_Detail = new JoinAlias("TransferOut_Detail", typeof(FendaVan.Sale.BO.TransferOut_Detail));
            JoinAlias goods = new JoinAlias("Goods", typeof(FendaVan.Sale.BO.Goods));
            // The Store type is aliased twice so the outgoing and incoming stores can be joined
            // independently against different header columns.
            JoinAlias outStore = new JoinAlias("OutStore", typeof(FendaVan.Sale.BO.Store));
            JoinAlias inStore = new JoinAlias("InStore", typeof(FendaVan.Sale.BO.Store));
            JoinAlias catelog33 = new JoinAlias("catalog33", typeof(FendaVan.WPFFrameworks.Catalog));
            // Rooting the query at the detail entity sets one row per detail line, so a bill with
            // three lines yields three rows that repeat the same header, date and store values.
            DQueryDom view = new DQueryDom(transferOut_Detail);
            // Every join is a left join, so a detail row is kept even when its header, store,
            // goods or catalog row is missing, and the columns from that side come back null.
            view.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(transferOut), DQCondition.EQ(transferOut_Detail, "TransferOut_ID", transferOut, "ID"));
            view.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(outStore), DQCondition.EQ(transferOut, "OutStore_ID", outStore, "ID"));
            view.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(inStore), DQCondition.EQ(transferOut, "InStore_ID", inStore, "ID"));
            view.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(goods), DQCondition.EQ(transferOut_Detail, "Goods_ID", goods, "ID"));
            // This condition refers to the goods alias rather than the detail, so it is placed
            // after the goods join that it depends on.
            view.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(catelog33), DQCondition.EQ(goods, "Catalog33_ID", catelog33, "ID"));

            // The query is built for the OleDb/MS Access dialect. The result is cast to SelectDom
            // so that columns can be added as raw expressions, and this relies on Build returning
            // that type.
            SelectDom selectDom = (SelectDom)view.Build(Forks.Utils.Data.DbProviderType.OleDb, Forks.Utils.Data.DbmsType.MsAccess);
            selectDom.Columns.AddExpression("TransferOut.TransferDate", "TransferDate");
            selectDom.Columns.AddExpression("TransferOut.ApplyDate", "ApplyDate");
            // The stored bill state value is read as is and is exposed through the
            // NamedValue<单据状态> property.
            selectDom.Columns.AddExpression("TransferOut.BillState", "BillState");
            selectDom.Columns.AddExpression("OutStore.ID", "OutStore_ID");
            selectDom.Columns.AddExpression("OutStore.Name", "OutStore_Name");
            selectDom.Columns.AddExpression("OutStore.Organization_ID", "OutStore_Organization_ID");
            selectDom.Columns.AddExpression("InStore.ID", "InStore_ID");
            selectDom.Columns.AddExpression("InStore.Name", "InStore_Name");
            selectDom.Columns.AddExpression("InStore.Organization_ID", "InStore_Organization_ID");
            selectDom.Columns.AddExpression("Goods.Name", "Goods_Name");
            selectDom.Columns.AddExpression("Goods.Type", "Goods_Type");
            selectDom.Columns.AddExpression("Goods.Code", "Goods_Code");
            selectDom.Columns.AddExpression("Goods.ID", "Goods_ID");
            // ID is taken from Goods.ID, the same source as Goods_ID, so rows for the same goods
            // share one ID value.
            selectDom.Columns.AddExpression("Goods.ID", "ID");
            selectDom.Columns.AddExpression("Goods.SecondaryUnit1", "Goods_SecondaryUnit1");
            // Both quantity columns come from the detail line, not from the header, so each row
            // carries its own line quantity.
            selectDom.Columns.AddExpression("TransferOut_Detail.MainUnitNum", "MainUnitNum");
            selectDom.Columns.AddExpression("TransferOut_Detail.SecondaryUnit1Num", "SecondaryUnit1Num");
            // The catalog columns reach the goods through Goods.Catalog33_ID and are null when the
            // goods has no matching catalog row.
            selectDom.Columns.AddExpression("catalog33.ID", "Catalog33_ID");
            selectDom.Columns.AddExpression("catalog33.Name", "Catalog33_Name");
            return selectDom;
        }
    }
}
