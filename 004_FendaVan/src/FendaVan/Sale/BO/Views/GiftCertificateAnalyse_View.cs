/*
 * Defines a read-only analysis view over issued gift certificates: CreateView supplies the SQL,
 * and each property receives the result column of the same name. The query starts from certificate
 * detail rows, left-joins each row to its certificate header and to any callback detail row, and
 * turns the presence or absence of a callback into a 收回状态 value. Properties tagged with Join and
 * ReferenceTo select a field of Buyer, Store, AccountingUnit, Dept or Staff through the matching
 * ID column chosen in CreateView. If a detail row matches several callback rows, it appears once
 * for each match.
 */
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using Forks.Utils;
using Forks.Utils.Data;
using System;
using System.Linq;
using FendaVan.Sale.BO;
using FendaVan.Sale.NamedValueTemplate;
using FendaVan.WebPluginFramework;
using FendaVan.WPFFrameworks;
using FendaVan.WPFFrameworks.NameValueTemplate;
using Forks.EnterpriseServices;

namespace FendaVan.Sale.BO.Views
{
    /// <summary>
    /// 礼券单分析视图
    /// </summary>
    [MapToView]
    [DFClass]
    [LogicName("礼券单分析视图")]
    public class GiftCertificateAnalyse_View : ICreateView
    {
        /// <summary>
        /// Builds the view's SELECT statement from a DQueryDom and returns the built SQL. Every
        /// output column alias set here must match a property name below, or that property gets no
        /// value.
        /// </summary>
        public ISqlDom CreateView()
        {
            // The three aliases name each table's role in the join. The join conditions and column
            // selections refer to these aliases rather than to the types.
            JoinAlias joinAliasgift = new JoinAlias("gift", typeof(GiftCertificate));
            // Detail rows are the query root, so each certificate line in GiftCertificate_Detail
            // yields at least one result row.
            JoinAlias joinAliasDetail = new JoinAlias("giftDetail", typeof(GiftCertificate_Detail));
            // The callback detail table is joined only to find out whether a certificate line has
            // been recalled and by which callback bill.
            JoinAlias joinAliasBack = new JoinAlias("giftBackDetail", typeof(GiftCertificateCallBack_Detail));
            // Passing the detail alias makes it the FROM source that the joins below are attached
            // to.
            DQueryDom dQuery = new DQueryDom(joinAliasDetail);
            // A left join keeps a detail row even if no header matches detail.GiftCertificate_ID =
            // gift.ID. In that case every header column, such as Buyer_ID or BillState, comes back
            // null.
            dQuery.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(joinAliasgift), DQCondition.EQ(joinAliasDetail, "GiftCertificate_ID", joinAliasgift, "ID"));
            // Matches callback rows on giftBackDetail.GiftCertificateDetail_ID = giftDetail.ID.
            // Because this is a left join, a line that was never recalled keeps its row, with null
            // in every callback column, and the CallBackState expression below relies on that
            // null.
            dQuery.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(joinAliasBack), DQCondition.EQ(joinAliasBack, "GiftCertificateDetail_ID", joinAliasDetail, "ID"));
            // The first argument is the source field and the third is the result column name. Here
            // the header's own ID is exposed as GiftCertificate_ID to match that property.
            dQuery.Columns.Add(DQSelectColumn.Field("ID", joinAliasgift, "GiftCertificate_ID"));
            // The header fields from here to BillState keep their source names. The reference
            // properties such as Buyer_Name use the ID columns among them as their Join keys.
            dQuery.Columns.Add(DQSelectColumn.Field("Buyer_ID", joinAliasgift, "Buyer_ID"));
            dQuery.Columns.Add(DQSelectColumn.Field("Store_ID", joinAliasgift, "Store_ID"));
            dQuery.Columns.Add(DQSelectColumn.Field("AccountingUnit_ID", joinAliasgift, "AccountingUnit_ID"));
            dQuery.Columns.Add(DQSelectColumn.Field("SaleManner", joinAliasgift, "SaleManner"));
            dQuery.Columns.Add(DQSelectColumn.Field("Dept_ID",joinAliasgift, "Dept_ID"));
            dQuery.Columns.Add(DQSelectColumn.Field("Staff_ID", joinAliasgift, "Staff_ID"));
            dQuery.Columns.Add(DQSelectColumn.Field("StartDate", joinAliasgift, "StartDate"));
            dQuery.Columns.Add(DQSelectColumn.Field("ValidityDate", joinAliasgift, "ValidityDate"));
            dQuery.Columns.Add(DQSelectColumn.Field("BillState", joinAliasgift, "BillState"));
            // Code, kind and amount come from the detail row, so each result row describes a
            // single certificate, not the whole bill.
            dQuery.Columns.Add(DQSelectColumn.Field("GiftCertificateCode", joinAliasDetail, "GiftCertificateCode"));
            dQuery.Columns.Add(DQSelectColumn.Field("GiftCertificateKinds", joinAliasDetail, "GiftCertificateKinds"));
            dQuery.Columns.Add(DQSelectColumn.Field("Money", joinAliasDetail, "Money"));
            // Null when no callback detail row matched, so a null GiftCertificateCallBack_ID marks
            // a line that has not been recalled.
            dQuery.Columns.Add(DQSelectColumn.Field("GiftCertificateCallBack_ID", joinAliasBack, "GiftCertificateCallBack_ID"));
            // Derives CallBackState with a CASE expression instead of reading the callback's state
            // directly. If giftBackDetail.CallBackState is null, the column gets 收回状态.未收回.Value;
            // otherwise it gets 收回状态.已收回.Value. For example, a line with no matching callback row
            // gets null from the left join and so reads as 未收回. A matched callback row whose
            // CallBackState is non-null reads as 已收回, whatever that stored value is.
            dQuery.Columns.Add(DQSelectColumn.Create(
                DQExpression.LogicCase(
                    DQCondition.IsNull(DQExpression.Field(joinAliasBack, "CallBackState")), DQExpression.Value(收回状态.未收回.Value),
                    DQExpression.Value(收回状态.已收回.Value)), "CallBackState"));
            // Generates the statement in the SqlClient provider and MSSql2000 dialect, then casts
            // the result to SelectDom. The cast throws InvalidCastException if Build returns some
            // other ISqlDom.
            var select = (SelectDom)dQuery.Build(DbProviderType.SqlClient, DbmsType.MSSql2000);
            // The SelectDom is returned through the ISqlDom interface that ICreateView requires.
            return select;
        }
        /// <summary>
        /// 礼券编号
        /// </summary>
        [LogicName("礼券编号")]
        public string GiftCertificateCode { get; set; }
        /// <summary>
        /// 礼券种类
        /// </summary>
        [LogicName("礼券种类")]
        public string GiftCertificateKinds { get; set; }
        /// <summary>
        /// 单据状态 
        /// </summary>
        [LogicName("礼券单状态")]
        public NamedValue<单据状态> BillState { get; set; }
        /// <summary>
        /// 礼券金额
        /// </summary>
        [LogicName("礼券金额")]
        public Money<金额>? Money { get; set; }
        /// <summary>
        /// 礼券单号
        /// </summary>
        [LogicName("礼券单号")]
        public long? GiftCertificate_ID { get; set; }
        /// <summary>
        /// 购货客户编号
        /// </summary>
        [DFPrompt("${购货客户}")]
        [LogicName("${购货客户}ID")]
        public long? Buyer_ID { get; set; }
        /// <summary>
        /// 购货客户名称
        /// </summary>
        [LogicName("${购货客户}名称")]
        [Join("Buyer_ID", "ID"), ReferenceTo(typeof(Buyer), "Name")]
        public string Buyer_Name { get; set; }
        /// <summary>
        /// 购货客户所属机构编号
        /// </summary>
        [LogicName("${购货客户}所属机构")]
        [Join("Buyer_ID", "ID"), ReferenceTo(typeof(Buyer), "Organization_ID")]
        public long? Buyer_Organization_ID { get; set; }
        /// <summary>
        /// 仓库内码
        /// </summary>
        [LogicName("仓库")]
        [DFPrompt("提货地点")]
        public long? Store_ID { get; set; }
        /// <summary>
        /// 会计单位ID
        /// </summary>
        [LogicName("会计单位")]
        public long? AccountingUnit_ID { get; set; }
        /// <summary>
        /// 会计单位名称
        /// </summary>
        [LogicName("会计单位")]
        [ReferenceTo(typeof(AccountingUnit), "Name")]
        [Join("AccountingUnit_ID", "ID")]
        public string AccountingUnit_Name { get; set; }
        /// <summary>
        /// 会计单位所属机构ID
        /// </summary>
        [Join("AccountingUnit_ID", "ID")]
        [ReferenceTo(typeof(AccountingUnit), "Organization_ID")]
        public long? AccountingUnit_Organization_ID { get; set; }
        /// <summary>
        /// 仓库名称
        /// </summary>
        [ReferenceTo(typeof(Store), "Name")]
        [Join("Store_ID", "ID")]
        [LogicName("提货地点")]
        public string Store_Name { get; set; }
        /// <summary>
        /// 仓库所属机构编号
        /// </summary>
        [Join("Store_ID", "ID")]
        [ReferenceTo(typeof(Store), "Organization_ID")]
        [LogicName("仓库所属机构")]
        public Nullable<long> Store_Organization_ID { get; set; }
        /// <summary>
        /// 销售形式
        /// </summary>
        [LogicName("销售形式")]
        public string SaleManner { get; set; }
        /// <summary>
        /// 部门编号
        /// </summary>
        [LogicName("部门")]
        public Nullable<long> Dept_ID { get; set; }
        /// <summary>
        /// 部门名称
        /// </summary>
        [Join("Dept_ID", "ID")]
        [LogicName("部门")]
        [ReferenceTo(typeof(Dept), "Name")]
        public string Dept_Name { get; set; }
        /// <summary>
        /// 部门所属机构编号
        /// </summary>
        [Join("Dept_ID", "ID")]
        [ReferenceTo(typeof(Dept), "Organization_ID")]
        public long? Dept_Organization_ID { get; set; }
        /// <summary>
        /// 业务员编号
        /// </summary>
        [LogicName("经办人")]
        public long? Staff_ID { get; set; }
        /// <summary>
        /// 业务员名称
        /// </summary>
        [LogicName("经办人")]
        [ReferenceTo(typeof(Staff), "Name")]
        [Join("Staff_ID", "ID")]
        public string Staff_Name { get; set; }
        /// <summary>
        /// 业务员所属机构编号
        /// </summary>
        [Join("Staff_ID", "ID")]
        [ReferenceTo(typeof(Staff), "Organization_ID")]
        public long? Staff_Organization_ID { get; set; }

        /// <summary>
        /// 有效期至
        /// </summary>
        [LogicName("有效期至")]
        public DateTime? ValidityDate { get; set; }
        /// <summary>
        /// 发券时间
        /// </summary>
        [LogicName("发券时间")]
        public DateTime? StartDate { get; set; }
        /// <summary>
        /// 收回状态
        /// </summary>
        [LogicName("收回状态")]
        public NamedValue<收回状态>? CallBackState { get; set; }
        /// <summary>
        /// 礼券收回单号
        /// </summary>
        [LogicName("礼券收回单号")]
        public long? GiftCertificateCallBack_ID { get; set; }

        /// <summary>
        /// 销售部门一级编号
        /// </summary>
        [ReferenceTo(typeof(Dept), "TreeDeep1ID")]
        [Join("Dept_ID", "ID")]
        public Nullable<long> Dept_TreeDeep1ID { get; set; }
        /// <summary>
        /// 销售部门二级编号
        /// </summary>
        [Join("Dept_ID", "ID")]
        [ReferenceTo(typeof(Dept), "TreeDeep2ID")]
        public Nullable<long> Dept_TreeDeep2ID { get; set; }
        /// <summary>
        /// 销售部门三级编号
        /// </summary>
        [Join("Dept_ID", "ID")]
        [ReferenceTo(typeof(Dept), "TreeDeep3ID")]
        public Nullable<long> Dept_TreeDeep3ID { get; set; }
        /// <summary>
        /// 销售部门四级编号
        /// </summary>
        [Join("Dept_ID", "ID")]
        [ReferenceTo(typeof(Dept), "TreeDeep4ID")]
        public Nullable<long> Dept_TreeDeep4ID { get; set; }
        /// <summary>
        /// 销售部门五级编号
        /// </summary>
        [Join("Dept_ID", "ID")]
        [ReferenceTo(typeof(Dept), "TreeDeep5ID")]
        public Nullable<long> Dept_TreeDeep5ID { get; set; }
        /// <summary>
        /// 销售部门六级编号
        /// </summary>
        [Join("Dept_ID", "ID")]
        [ReferenceTo(typeof(Dept), "TreeDeep6ID")]
        public Nullable<long> Dept_TreeDeep6ID { get; set; }
        /// <summary>
        /// 销售部门七级编号
        /// </summary>
        [Join("Dept_ID", "ID")]
        [ReferenceTo(typeof(Dept), "TreeDeep7ID")]
        public Nullable<long> Dept_TreeDeep7ID { get; set; }
        /// <summary>
        /// 销售部门八级编号
        /// </summary>
        [Join("Dept_ID", "ID")]
        [ReferenceTo(typeof(Dept), "TreeDeep8ID")]
        public Nullable<long> Dept_TreeDeep8ID { get; set; } 
    }
}
