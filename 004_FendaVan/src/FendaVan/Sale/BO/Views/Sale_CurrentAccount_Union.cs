/*
 * Defines a merged current-account detail view over several bill types. CurrentAccount_Union_View
 * declares the shared column set, and GetChildViewType lists the per-bill-type views to combine.
 * Each child's CreateView builds a SQL Server select over its own source bill table and aliases
 * every output column to one of these property names. Columns that a bill type has no value for
 * are filled with constants such as -1, '' or null. Debit, Credit and Balance carry the amount on
 * opposite sides depending on the bill type.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using Forks.Utils;
using Forks.Utils.Data;

using FendaVan.WPFFrameworks;
using FendaVan.WebPluginFramework;

using DataForm = Forks.EnterpriseServices.DataForm;
using DomainObjects2 = Forks.EnterpriseServices.DomainObjects2;
using NameValueTemplate = FendaVan.WPFFrameworks.NameValueTemplate;

namespace FendaVan.Sale.BO.Views
{
    /// <summary>
    /// Row shape shared by the merged view and its children; each child's CreateView names its
    /// columns after these properties.
    /// </summary>
    [DomainObjects2.MapToView]
    [LogicName("往来款明细合并_视图")]
    [DataForm.DFClass]
    public class CurrentAccount_Union_View : ICreateUnionView
    {
        [LogicName("${购货客户}ID")]
        [DataForm.DFPrompt("${购货客户}")]
        public long? Buyer_ID { get; set; }

         [LogicName("${购货客户}编号")]
        public string Buyer_Code { get; set; }

         [LogicName("${购货客户}名称")]
        public string Buyer_Name { get; set; }

        /// <summary>
        /// Only the account-bill child computes this, as its amount minus the amount already
        /// cancelled against it.
        /// </summary>
        [LogicName("未核销金额")]
        public Money<金额>? LeftMoney
        { get; set; }

        /// <summary>
        /// Read straight from the source bill's HeadOffice_ID column in both child views shown
        /// here.
        /// </summary>
        [LogicName("往来客户ID")]
        [DataForm.DFPrompt("往来客户")]
        public long? HeadOffice_ID { get; set; }

        /// <summary>
        /// Account bills put their amount here, while fee-application rows leave it null.
        /// </summary>
        [LogicName("借方")]
        public Money<金额>? Debit
        { get; set; }

        /// <summary>
        /// Fee-application rows put ApplyMoney here, while account-bill rows leave it null.
        /// </summary>
        [LogicName("贷方")]
        public Money<金额>? Credit
        { get; set; }

        /// <summary>
        /// Signed amount for the row: positive for account bills and negated for fee applications,
        /// so summing it nets the two sides.
        /// </summary>
        [LogicName("余额")]
        public Money<金额>? Balance
        { get; set; }

        /// <summary>
        /// Holds the source bill's own ID; BillType tells which table it came from, so two rows may
        /// share a BillID.
        /// </summary>
        [LogicName("单据号")]
        public long? BillID
        { get; set; }



        [LogicName("单据类型")]
        public string BillType
        { get; set; }

        /// <summary>
        /// Filled from EntryTime for account bills and from ApplyDate for fee applications.
        /// </summary>
        [LogicName("日期")]
        public DateTime BillDate
        { get; set; }

        /// <summary>
        /// yyyy-mm-dd text from SQL Server CONVERT style 23, for grouping rows by day.
        /// </summary>
        [LogicName("每日")]
        public string DayOfBillDate
        { get; set; }

        /// <summary>
        /// First seven characters of the style-23 text, i.e. yyyy-mm, for grouping by month.
        /// </summary>
        [LogicName("每月")]
        public string MonthOfBillDate
        { get; set; }

        [LogicName("会计单位ID")]
        [DataForm.DFPrompt("会计单位")]
        public long? AccountingUnit_ID
        { get; set; }

        [LogicName("会计单位名称")]
        [DataForm.DFPrompt("会计单位")]
        public string AccountingUnit_Name
        { get; set; }

        [LogicName("会计单位所属机构")]
        public long? AccountingUnit_Organization_ID
        { get; set; }

        /// <summary>
        /// Both child views shown write the constant -1 here, with an empty name and null
        /// organization.
        /// </summary>
        [LogicName("对方单位ID")]
        [DataForm.DFPrompt("对方单位")]
        public long? OtherAccountingUnit_ID
        { get; set; }

        [LogicName("对方单位")]
        [DataForm.DFPrompt("对方单位")]
        public string OtherAccountingUnit_Name
        { get; set; }

        [LogicName("对方单位所属机构")]
        public long? OtherAccountingUnit_Organization_ID
        { get; set; }

        [LogicName("摘要")]
        public string Remark
        { get; set; }

        [LogicName("销售人员ID")]
        [DataForm.DFPrompt("销售人员")]
        public long? Staff_ID
        { get; set; }

        [LogicName("销售人员")]
        public string Staff_Name
        { get; set; }

        [LogicName("销售部门ID")]
        [DataForm.DFPrompt("销售部门")]
        public long? Dept_ID
        { get; set; }

        [LogicName("销售部门")]
        public string Dept_Name
        { get; set; }


        /// <summary>
        /// The account-bill child casts its SaleOutStore_IDs column to nvarchar(max) to fill this.
        /// </summary>
        [LogicName("销售出库单号")]
        public string SaleOutStoreIDs
        { get; set; }

        /// <summary>
        /// Ancestor department IDs copied from the bill department's TreeDeep1ID through
        /// TreeDeep8ID columns, one per tree level.
        /// </summary>
        public long? Dept_TreeDeep1ID
        { get; set; }

        public long? Dept_TreeDeep2ID
        { get; set; }

        public long? Dept_TreeDeep3ID
        { get; set; }

        public long? Dept_TreeDeep4ID
        { get; set; }

        public long? Dept_TreeDeep5ID
        { get; set; }

        public long? Dept_TreeDeep6ID
        { get; set; }

        public long? Dept_TreeDeep7ID
        { get; set; }

        public long? Dept_TreeDeep8ID
        { get; set; }

        /// <summary>
        /// Names of those ancestors, read from a separate Dept join per level; they share one
        /// logical name and differ only by level.
        /// </summary>
        [LogicName("销售部门")]
        public string Dept_TreeDeep1Name
        { get; set; }

        [LogicName("销售部门")]
        public string Dept_TreeDeep2Name
        { get; set; }

        [LogicName("销售部门")]
        public string Dept_TreeDeep3Name
        { get; set; }

        [LogicName("销售部门")]
        public string Dept_TreeDeep4Name
        { get; set; }

        [LogicName("销售部门")]
        public string Dept_TreeDeep5Name
        { get; set; }

        [LogicName("销售部门")]
        public string Dept_TreeDeep6Name
        { get; set; }

        [LogicName("销售部门")]
        public string Dept_TreeDeep7Name
        { get; set; }

        [LogicName("销售部门")]
        public string Dept_TreeDeep8Name
        { get; set; }

        #region Interface
        /// <summary>
        /// Returns the four view types whose rows make up the merged view.
        /// </summary>
        public Type[] GetChildViewType()
        {
            return new[] { typeof(CurrentAccount_AccountBill_View),
                typeof(CurrentAccount_OtherStrikeABalance_View),
                typeof(CurrentAccount_Gathering_View),
                typeof(CurrentAccount_RefundMent_View)
            };
        }


        #endregion
    }

    /// <summary>
    /// 往来款明细_帐单_视图
    /// </summary>
    [DataForm.DFClass]
    [LogicName("往来款明细_帐单_视图")]
    [DomainObjects2.MapToView]
    public class CurrentAccount_AccountBill_View : CurrentAccount_Union_View, ICreateView
    {
        /// <summary>
        /// Builds the account-bill part of the merged view. The query starts at AccountBill and
        /// left-joins the other sources, so a bill with no buyer, department, staff or cancellation
        /// row is still returned with nulls in those columns. Only audited or finished bills are
        /// kept. The built select is then extended with one aliased column for each property of the
        /// merged view.
        /// </summary>
        public ISqlDom CreateView()
        {
            //creater join object;
            JoinAlias alreadyCanceledMoney = new JoinAlias("alreadyCanceledMoney", typeof(CancelAccount_AlreadyCanceledMoneyNotWithCancelTypeID_View));
            // Each alias becomes the table name used in the raw expressions below, so renaming one
            // requires changing the matching strings.
            JoinAlias AccountBill = new JoinAlias("AccountBill", typeof(AccountBill));
            JoinAlias Buyer = new JoinAlias("Buyer", typeof(Buyer));
            JoinAlias AccountingUnit = new JoinAlias("AccountingUnit", typeof(AccountingUnit));
            // Dept is the bill's own department, and Dept1 to Dept8 are separate copies of the
            // same table, one per ancestor level.
            JoinAlias Dept = new JoinAlias("Dept", typeof(Dept));
            JoinAlias Dept1 = new JoinAlias("Dept1", typeof(Dept));
            JoinAlias Dept2 = new JoinAlias("Dept2", typeof(Dept));
            JoinAlias Dept3 = new JoinAlias("Dept3", typeof(Dept));
            JoinAlias Dept4 = new JoinAlias("Dept4", typeof(Dept));
            JoinAlias Dept5 = new JoinAlias("Dept5", typeof(Dept));
            JoinAlias Dept6 = new JoinAlias("Dept6", typeof(Dept));
            JoinAlias Dept7 = new JoinAlias("Dept7", typeof(Dept));
            JoinAlias Dept8 = new JoinAlias("Dept8", typeof(Dept));
            JoinAlias Staff = new JoinAlias("Staff", typeof(Staff));

            //creater data query;
            DQueryDom query = new DQueryDom(AccountBill);
            // The match on BillID and TypeID 196 selects the cancellation total that belongs to
            // account bills.
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(alreadyCanceledMoney), DQCondition.And(DQCondition.EQ(alreadyCanceledMoney, "BillID", AccountBill, "ID"), DQCondition.EQ(alreadyCanceledMoney, "TypeID", 196)));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Dept), DQCondition.EQ(AccountBill, "Dept_ID", Dept, "ID"));
            // Each TreeDeepN join resolves the Nth ancestor ID stored on the bill's department to
            // that ancestor's name. When a level's ID is null, the left join still returns the row
            // with a null name.
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Dept1), DQCondition.EQ(Dept, "TreeDeep1ID", Dept1, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Dept2), DQCondition.EQ(Dept, "TreeDeep2ID", Dept2, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Dept3), DQCondition.EQ(Dept, "TreeDeep3ID", Dept3, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Dept4), DQCondition.EQ(Dept, "TreeDeep4ID", Dept4, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Dept5), DQCondition.EQ(Dept, "TreeDeep5ID", Dept5, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Dept6), DQCondition.EQ(Dept, "TreeDeep6ID", Dept6, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Dept7), DQCondition.EQ(Dept, "TreeDeep7ID", Dept7, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Dept8), DQCondition.EQ(Dept, "TreeDeep8ID", Dept8, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Buyer), DQCondition.EQ(AccountBill, "Buyer_ID", Buyer, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(AccountingUnit), DQCondition.EQ(AccountBill, "AccountingUnit_ID", AccountingUnit, "ID"));
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(Staff), DQCondition.EQ(AccountBill, "Staff_ID", Staff, "ID"));
            // Bills in any other state are left out, so drafts never reach the merged view.
            query.Where.Conditions.Add(DQCondition.Or(DQCondition.EQ(AccountBill, "BillState", NameValueTemplate.单据状态.已审核), DQCondition.EQ(AccountBill, "BillState", NameValueTemplate.单据状态.已完毕)));

            // The built query is cast to SelectDom so that raw SQL column expressions can be
            // appended, which ties this view to SQL Server syntax such as IsNull and Convert.
            SelectDom dom = (SelectDom)query.Build(DbProviderType.DataAccess, DbmsType.SqlServer);
            // The cast gives this column a single text type in every row.
            dom.Columns.AddExpression("cast(AccountBill.SaleOutStore_IDs  as nvarchar(max))", "SaleOutStoreIDs");

            dom.Columns.AddExpression("AccountBill.HeadOffice_ID", "HeadOffice_ID");
            dom.Columns.AddExpression("Buyer.ID", "Buyer_ID");
            dom.Columns.AddExpression("Buyer.Code", "Buyer_Code");
            dom.Columns.AddExpression("Buyer.Name", "Buyer_Name");

            //借方[实际上不代表借方]
            dom.Columns.AddExpression("AccountBill.Money", "Debit");
            //贷方[实际贷方]
            dom.Columns.AddExpression("Cast(null as decimal(28,2))", "Credit");
            //余额
            dom.Columns.AddExpression("AccountBill.Money", "Balance");

            //剩余未核销
            dom.Columns.AddExpression("IsNull(AccountBill.Money,0) - IsNull(alreadyCanceledMoney.AlreadyCanceledMoney,0)", "LeftMoney");

            //单据ID
            dom.Columns.AddExpression("AccountBill.ID", "BillID");

            //单据类型
            dom.Columns.AddExpression("'帐单'", "BillType");
            // BillDate is a non-nullable DateTime, so rows whose EntryTime is null may not load
            // into it.
            dom.Columns.AddExpression("AccountBill.EntryTime", "BillDate");
            // Convert with style 23 yields a yyyy-mm-dd string, and the next line's Left(...,7)
            // cuts it to yyyy-mm.
            dom.Columns.AddExpression("(Convert(nvarchar(10),AccountBill.EntryTime, 23))", "DayOfBillDate");
            dom.Columns.AddExpression("Left(Convert(nvarchar(10),AccountBill.EntryTime, 23),7)", "MonthOfBillDate");

            // 会计单位
            dom.Columns.AddExpression("AccountingUnit.ID", "AccountingUnit_ID");
            // AccountingUnit fields come from the left join and are null when the bill has no
            // accounting unit.
            dom.Columns.AddExpression("AccountingUnit.Name", "AccountingUnit_Name");
            dom.Columns.AddExpression("AccountingUnit.Organization_ID", "AccountingUnit_Organization_ID");

            // 对方会计单位
            dom.Columns.AddExpression("-1", "OtherAccountingUnit_ID");
            // Account bills have no counterpart unit, so -1, an empty string and null fill those
            // columns.
            dom.Columns.AddExpression("''", "OtherAccountingUnit_Name");
            dom.Columns.AddExpression("null", "OtherAccountingUnit_Organization_ID");


            //摘要
            dom.Columns.AddExpression("AccountBill.Remark", "Remark");
            // User
            dom.Columns.AddExpression("Staff.ID", "Staff_ID");
            // Null when the bill has no staff member or the staff ID does not match.
            dom.Columns.AddExpression("Staff.Name", "Staff_Name");

            // Dept 
            dom.Columns.AddExpression("Dept.ID", "Dept_ID");
            // Holds the bill's own department name; the ancestor names follow, and the ancestor
            // IDs come straight from Dept without a join.
            dom.Columns.AddExpression("Dept.Name", "Dept_Name");
            dom.Columns.AddExpression("Dept1.Name", "Dept_TreeDeep1Name");
            dom.Columns.AddExpression("Dept2.Name", "Dept_TreeDeep2Name");
            dom.Columns.AddExpression("Dept3.Name", "Dept_TreeDeep3Name");
            dom.Columns.AddExpression("Dept4.Name", "Dept_TreeDeep4Name");
            dom.Columns.AddExpression("Dept5.Name", "Dept_TreeDeep5Name");
            dom.Columns.AddExpression("Dept6.Name", "Dept_TreeDeep6Name");
            dom.Columns.AddExpression("Dept7.Name", "Dept_TreeDeep7Name");
            dom.Columns.AddExpression("Dept8.Name", "Dept_TreeDeep8Name");
            // These IDs come from the bill's own department row, so they stay set even when a
            // level's ancestor row is missing.
            dom.Columns.AddExpression("Dept.TreeDeep1ID", "Dept_TreeDeep1ID");
            dom.Columns.AddExpression("Dept.TreeDeep2ID", "Dept_TreeDeep2ID");
            dom.Columns.AddExpression("Dept.TreeDeep3ID", "Dept_TreeDeep3ID");
            dom.Columns.AddExpression("Dept.TreeDeep4ID", "Dept_TreeDeep4ID");
            dom.Columns.AddExpression("Dept.TreeDeep5ID", "Dept_TreeDeep5ID");
            dom.Columns.AddExpression("Dept.TreeDeep6ID", "Dept_TreeDeep6ID");
            dom.Columns.AddExpression("Dept.TreeDeep7ID", "Dept_TreeDeep7ID");
            dom.Columns.AddExpression("Dept.TreeDeep8ID", "Dept_TreeDeep8ID");

            // The caller gets the modified SelectDom rather than the DQueryDom it started from.
            return dom;
        }

    }


    /// <summary>
    /// Fee-application rows, recorded on the credit side of the current account.
    /// </summary>
    [LogicName("往来款明细_帐扣费用申报单_视图")]
    [DomainObjects2.MapToView]
    [DataForm.DFClass]
    public class Sale_CurrentAccount_DeductFareApply_View : CurrentAccount_Union_View, ICreateView
    {
        /// <summary>
        /// Builds the fee-application part: only DeductFareApply and AccountingUnit are joined, and
        /// buyer and counterpart columns are filled with constants. The same audited-or-finished
        /// filter as account bills applies.
        /// </summary>
        public ISqlDom CreateView()
        {
            //creater join object;
            JoinAlias DeductFareApply = new JoinAlias("DeductFareApply", typeof(DeductFareApply));
            JoinAlias AccountingUnit = new JoinAlias("AccountingUnit", typeof(AccountingUnit));

            //creater data query;
            DQueryDom query = new DQueryDom(DeductFareApply);
            // With a left join, a fee application with no matching accounting unit is still
            // returned, with null unit columns.
            query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(AccountingUnit), DQCondition.EQ(DeductFareApply, "AccountingUnit_ID", AccountingUnit, "ID"));

            // Uses the same two bill states as the account-bill view, so both kinds of rows pass
            // the same approval filter.
            query.Where.Conditions.Add(DQCondition.Or(DQCondition.EQ(DeductFareApply, "BillState", NameValueTemplate.单据状态.已审核), DQCondition.EQ(DeductFareApply, "BillState", NameValueTemplate.单据状态.已完毕)));

            // Raw expressions appended below reference the DeductFareApply and AccountingUnit
            // alias names directly.
            SelectDom dom = (SelectDom)query.Build(DbProviderType.DataAccess, DbmsType.SqlServer);

            // Of all the merged-view columns, only HeadOffice_ID identifies a customer for these
            // rows.
            dom.Columns.AddExpression("DeductFareApply.HeadOffice_ID", "HeadOffice_ID");

            // Fee applications carry no buyer, so -1 and empty strings stand in for it.
            dom.Columns.AddExpression("-1", "Buyer_ID");
            dom.Columns.AddExpression("''", "Buyer_Code");
            dom.Columns.AddExpression("''", "Buyer_Name");

            //借方[实际上不代表借方]
            dom.Columns.AddExpression("null", "Debit");
            //贷方[实际贷方]
            dom.Columns.AddExpression("DeductFareApply.ApplyMoney", "Credit");
            //余额
            dom.Columns.AddExpression("IsNull(-1*DeductFareApply.ApplyMoney,0)", "Balance");

            //单据ID
            dom.Columns.AddExpression("DeductFareApply.ID", "BillID");

            //单据类型
            dom.Columns.AddExpression("'帐扣费用申报单'", "BillType");
            // The apply date is used as the bill date, and the next two lines derive the day and
            // month grouping strings the same way as for account bills.
            dom.Columns.AddExpression("DeductFareApply.ApplyDate", "BillDate");
            dom.Columns.AddExpression("(Convert(nvarchar(10),DeductFareApply.ApplyDate, 23))", "DayOfBillDate");
            dom.Columns.AddExpression("Left(Convert(nvarchar(10),DeductFareApply.ApplyDate, 23),7)", "MonthOfBillDate");

            // 会计单位
            dom.Columns.AddExpression("AccountingUnit.ID", "AccountingUnit_ID");
            // Unit name and organization are null when the left join found no accounting unit.
            dom.Columns.AddExpression("AccountingUnit.Name", "AccountingUnit_Name");
            dom.Columns.AddExpression("AccountingUnit.Organization_ID", "AccountingUnit_Organization_ID");

            // 对方会计单位
            dom.Columns.AddExpression("-1", "OtherAccountingUnit_ID");
            // The counterpart unit is filled with the same constants as in the account-bill view.
            dom.Columns.AddExpression("''", "OtherAccountingUnit_Name");
            dom.Columns.AddExpression("null", "OtherAccountingUnit_Organization_ID");

            //摘要
            dom.Columns.AddExpression("DeductFareApply.Remark", "Remark");

            // The caller gets the SelectDom with its appended columns.
            return dom;
        }
    }
}
