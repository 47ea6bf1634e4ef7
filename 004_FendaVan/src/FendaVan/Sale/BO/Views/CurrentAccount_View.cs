/*
 * Reads current-account bill lines: each row of CurrentAccount_Union_View is left-joined on
 * HeadOffice_ID to HeadOffice_View, so every line also carries its customer's department, zone,
 * buyer class and staff details. CreateView builds that join with the DQuery API and turns it into
 * a SQL Server SelectDom. It then lists each output column by hand as SQL text. Customer and
 * organisation attributes come from HeadOffice_View, while amounts, bill data, buyers and
 * accounting units come from the union view. One column, TenDaysOfBillDate, is computed in SQL
 * from BillDate, and each column alias equals the name of a property below.
 */
namespace FendaVan.Sale.BO.Views
{
    using System;
    using Forks.EnterpriseServices;
    using Forks.EnterpriseServices.DataForm;
    using Forks.EnterpriseServices.DomainObjects2;
    using Forks.EnterpriseServices.DomainObjects2.DQuery;
    using Forks.EnterpriseServices.SqlDoms;
    using Forks.Utils;
    using Forks.Utils.Data;
    using FendaVan.WebPluginFramework;
    using FendaVan.WPFFrameworks;
    using 金额 = FendaVan.WPFFrameworks.金额;

    /// <summary>
    /// The class implements ICreateView, and its CreateView supplies the SELECT whose column
    /// aliases line up one-for-one with the properties declared after it.
    /// </summary>
    [MapToView, LogicName("往来款明细_帐单_视图"),DFClass]
    public class CurrentAccount_View : ICreateView
    {
        /// <summary>
        /// Returns the built SelectDom rather than the DQueryDom. The join is modelled in DQuery,
        /// but the columns are then appended to the SelectDom as raw SQL expressions. They must
        /// therefore use SQL Server syntax and refer to the alias names 'currentAccountUnion' and
        /// 'HeadOffice_View' exactly as spelled.
        /// </summary>
        public ISqlDom CreateView()
        {
            // alias2 is declared here but assigned inside the AddJoin call below, so the join
            // source and the join condition use the same alias object.
            JoinAlias alias2;
            // The union view is the driving (left) side, so all of its rows are kept whether or
            // not a head office matches. The string 'currentAccountUnion' is the table prefix used
            // by many column expressions below, so renaming it means editing every one of them.
            JoinAlias alias = new JoinAlias("currentAccountUnion", typeof(FendaVan.Sale.BO.Views.CurrentAccount_Union_View));
            DQueryDom dom = new DQueryDom(alias);
            (dom.From as DQFromClause).AddJoin(JoinType.Left, new DQDmoSource((alias2 = new JoinAlias("HeadOffice_View", typeof(FendaVan.Sale.BO.Views.HeadOffice_View)))), DQCondition.EQ(alias, "HeadOffice_ID", alias2, "HeadOffice_ID"));
            // Building for MsSql/SqlServer fixes the dialect that the hand-written columns rely
            // on: day(), YEAR() and cast(... as nvarchar) in the CASE below are SQL Server
            // functions. The 'as SelectDom' cast yields null if Build returns another ISqlDom
            // type, and the next line would then throw.
            SelectDom dom2 = dom.Build(DbProviderType.MsSql, DbmsType.SqlServer) as SelectDom;
            // Customer columns, including HeadOffice_ID itself, come from the joined
            // HeadOffice_View rather than from the union view. For a union row whose HeadOffice_ID
            // has no match, this column and every other HeadOffice_View column come back NULL.
            dom2.Columns.AddExpression("HeadOffice_View.HeadOffice_ID", "HeadOffice_ID");
            dom2.Columns.AddExpression("HeadOffice_View.HeadOffice_Code", "HeadOffice_Code");
            dom2.Columns.AddExpression("HeadOffice_View.HeadOffice_Name", "HeadOffice_Name");
            dom2.Columns.AddExpression("HeadOffice_View.Dept_ID", "Dept_ID");
            dom2.Columns.AddExpression("HeadOffice_View.Dept_Name", "Dept_Name");
            // The TreeDeep groups repeat for Dept, Zone and BuyerClass, each with eight name
            // columns followed by eight ID columns. Adding or removing a level means changing this
            // select list and the matching properties together.
            dom2.Columns.AddExpression("HeadOffice_View.Dept_TreeDeep1Name", "Dept_TreeDeep1Name");
            dom2.Columns.AddExpression("HeadOffice_View.Dept_TreeDeep2Name", "Dept_TreeDeep2Name");
            dom2.Columns.AddExpression("HeadOffice_View.Dept_TreeDeep3Name", "Dept_TreeDeep3Name");
            dom2.Columns.AddExpression("HeadOffice_View.Dept_TreeDeep4Name", "Dept_TreeDeep4Name");
            dom2.Columns.AddExpression("HeadOffice_View.Dept_TreeDeep5Name", "Dept_TreeDeep5Name");
            dom2.Columns.AddExpression("HeadOffice_View.Dept_TreeDeep6Name", "Dept_TreeDeep6Name");
            dom2.Columns.AddExpression("HeadOffice_View.Dept_TreeDeep7Name", "Dept_TreeDeep7Name");
            dom2.Columns.AddExpression("HeadOffice_View.Dept_TreeDeep8Name", "Dept_TreeDeep8Name");
            dom2.Columns.AddExpression("HeadOffice_View.Dept_TreeDeep1ID", "Dept_TreeDeep1ID");
            dom2.Columns.AddExpression("HeadOffice_View.Dept_TreeDeep2ID", "Dept_TreeDeep2ID");
            dom2.Columns.AddExpression("HeadOffice_View.Dept_TreeDeep3ID", "Dept_TreeDeep3ID");
            dom2.Columns.AddExpression("HeadOffice_View.Dept_TreeDeep4ID", "Dept_TreeDeep4ID");
            dom2.Columns.AddExpression("HeadOffice_View.Dept_TreeDeep5ID", "Dept_TreeDeep5ID");
            dom2.Columns.AddExpression("HeadOffice_View.Dept_TreeDeep6ID", "Dept_TreeDeep6ID");
            dom2.Columns.AddExpression("HeadOffice_View.Dept_TreeDeep7ID", "Dept_TreeDeep7ID");
            dom2.Columns.AddExpression("HeadOffice_View.Dept_TreeDeep8ID", "Dept_TreeDeep8ID");
            dom2.Columns.AddExpression("HeadOffice_View.Zone_ID", "Zone_ID");
            dom2.Columns.AddExpression("HeadOffice_View.Zone_Name", "Zone_Name");
            dom2.Columns.AddExpression("HeadOffice_View.Zone_TreeDeep1Name", "Zone_TreeDeep1Name");
            dom2.Columns.AddExpression("HeadOffice_View.Zone_TreeDeep2Name", "Zone_TreeDeep2Name");
            dom2.Columns.AddExpression("HeadOffice_View.Zone_TreeDeep3Name", "Zone_TreeDeep3Name");
            dom2.Columns.AddExpression("HeadOffice_View.Zone_TreeDeep4Name", "Zone_TreeDeep4Name");
            dom2.Columns.AddExpression("HeadOffice_View.Zone_TreeDeep5Name", "Zone_TreeDeep5Name");
            dom2.Columns.AddExpression("HeadOffice_View.Zone_TreeDeep6Name", "Zone_TreeDeep6Name");
            dom2.Columns.AddExpression("HeadOffice_View.Zone_TreeDeep7Name", "Zone_TreeDeep7Name");
            dom2.Columns.AddExpression("HeadOffice_View.Zone_TreeDeep8Name", "Zone_TreeDeep8Name");
            dom2.Columns.AddExpression("HeadOffice_View.Zone_TreeDeep1ID", "Zone_TreeDeep1ID");
            dom2.Columns.AddExpression("HeadOffice_View.Zone_TreeDeep2ID", "Zone_TreeDeep2ID");
            dom2.Columns.AddExpression("HeadOffice_View.Zone_TreeDeep3ID", "Zone_TreeDeep3ID");
            dom2.Columns.AddExpression("HeadOffice_View.Zone_TreeDeep4ID", "Zone_TreeDeep4ID");
            dom2.Columns.AddExpression("HeadOffice_View.Zone_TreeDeep5ID", "Zone_TreeDeep5ID");
            dom2.Columns.AddExpression("HeadOffice_View.Zone_TreeDeep6ID", "Zone_TreeDeep6ID");
            dom2.Columns.AddExpression("HeadOffice_View.Zone_TreeDeep7ID", "Zone_TreeDeep7ID");
            dom2.Columns.AddExpression("HeadOffice_View.Zone_TreeDeep8ID", "Zone_TreeDeep8ID");
            dom2.Columns.AddExpression("HeadOffice_View.BuyerClass_ID", "BuyerClass_ID");
            dom2.Columns.AddExpression("HeadOffice_View.BuyerClass_Name", "BuyerClass_Name");
            dom2.Columns.AddExpression("HeadOffice_View.BuyerClass_TreeDeep1Name", "BuyerClass_TreeDeep1Name");
            dom2.Columns.AddExpression("HeadOffice_View.BuyerClass_TreeDeep2Name", "BuyerClass_TreeDeep2Name");
            dom2.Columns.AddExpression("HeadOffice_View.BuyerClass_TreeDeep3Name", "BuyerClass_TreeDeep3Name");
            dom2.Columns.AddExpression("HeadOffice_View.BuyerClass_TreeDeep4Name", "BuyerClass_TreeDeep4Name");
            dom2.Columns.AddExpression("HeadOffice_View.BuyerClass_TreeDeep5Name", "BuyerClass_TreeDeep5Name");
            dom2.Columns.AddExpression("HeadOffice_View.BuyerClass_TreeDeep6Name", "BuyerClass_TreeDeep6Name");
            dom2.Columns.AddExpression("HeadOffice_View.BuyerClass_TreeDeep7Name", "BuyerClass_TreeDeep7Name");
            dom2.Columns.AddExpression("HeadOffice_View.BuyerClass_TreeDeep8Name", "BuyerClass_TreeDeep8Name");
            dom2.Columns.AddExpression("HeadOffice_View.BuyerClass_TreeDeep1ID", "BuyerClass_TreeDeep1ID");
            dom2.Columns.AddExpression("HeadOffice_View.BuyerClass_TreeDeep2ID", "BuyerClass_TreeDeep2ID");
            dom2.Columns.AddExpression("HeadOffice_View.BuyerClass_TreeDeep3ID", "BuyerClass_TreeDeep3ID");
            dom2.Columns.AddExpression("HeadOffice_View.BuyerClass_TreeDeep4ID", "BuyerClass_TreeDeep4ID");
            dom2.Columns.AddExpression("HeadOffice_View.BuyerClass_TreeDeep5ID", "BuyerClass_TreeDeep5ID");
            dom2.Columns.AddExpression("HeadOffice_View.BuyerClass_TreeDeep6ID", "BuyerClass_TreeDeep6ID");
            dom2.Columns.AddExpression("HeadOffice_View.BuyerClass_TreeDeep7ID", "BuyerClass_TreeDeep7ID");
            dom2.Columns.AddExpression("HeadOffice_View.BuyerClass_TreeDeep8ID", "BuyerClass_TreeDeep8ID");
            // Unlike the customer columns around them, buyer columns are taken from the union
            // view, so they stay filled even when the head-office join finds nothing.
            dom2.Columns.AddExpression("currentAccountUnion.Buyer_ID", "Buyer_ID");
            dom2.Columns.AddExpression("currentAccountUnion.Buyer_Code", "Buyer_Code");
            dom2.Columns.AddExpression("currentAccountUnion.Buyer_Name", "Buyer_Name");
            dom2.Columns.AddExpression("HeadOffice_View.HeadOffice_Organization_ID", "HeadOffice_Organization_ID");
            dom2.Columns.AddExpression("HeadOffice_View.Staff_ID", "Staff_ID");
            dom2.Columns.AddExpression("HeadOffice_View.Staff_Name", "Staff_Name");
            // Amounts are passed through from the union view unchanged and land in the nullable
            // Money<金额> properties Debit, Credit, Balance and LeftMoney.
            dom2.Columns.AddExpression("currentAccountUnion.Debit", "Debit");
            dom2.Columns.AddExpression("currentAccountUnion.Credit", "Credit");
            dom2.Columns.AddExpression("currentAccountUnion.Balance", "Balance");
            dom2.Columns.AddExpression("currentAccountUnion.LeftMoney", "LeftMoney");
            dom2.Columns.AddExpression("currentAccountUnion.BillID", "BillID");
            dom2.Columns.AddExpression("currentAccountUnion.BillType", "BillType");
            dom2.Columns.AddExpression("currentAccountUnion.BillDate", "BillDate");
            // DayOfBillDate and MonthOfBillDate are read ready-made from the union view, while the
            // ten-day bucket on the next line is derived here.
            dom2.Columns.AddExpression("currentAccountUnion.DayOfBillDate", "DayOfBillDate");
            dom2.Columns.AddExpression("currentAccountUnion.MonthOfBillDate", "MonthOfBillDate");
            // Splits each month into three buckets by the day of BillDate: days 1–10, 11–20 and 21
            // onward. Each bucket is labelled as year + '年' + month + '月' plus a bucket suffix.
            // Example: for a BillDate whose day is 15 and month is 3, the first WHEN fails (15 >
            // 10) and the second matches, giving '<year>年3月中旬'. Day 31 falls in the last bucket.
            // The month is not zero-padded. If BillDate is NULL, no WHEN matches and the CASE
            // returns NULL.
            dom2.Columns.AddExpression("CASE WHEN day(currentAccountUnion.BillDate) > 0 AND day(currentAccountUnion.BillDate)<= 10 \r\n\t\t\t\t\t\t\tTHEN cast(YEAR(currentAccountUnion.BillDate)as nvarchar)+'年'+cast(MONTH(currentAccountUnion.BillDate)as nvarchar) + '月上旬' \r\n\t\t\t\t\t\t\tWHEN day(currentAccountUnion.BillDate) > 10 AND day(currentAccountUnion.BillDate)<= 20 \r\n\t\t\t\t\t\t\tTHEN cast(YEAR(currentAccountUnion.BillDate)as nvarchar)+'年'+cast(MONTH(currentAccountUnion.BillDate)as nvarchar) + '月中旬' \r\n\t\t\t\t\t\t\tWHEN day(currentAccountUnion.BillDate) > 20 \r\n\t\t\t\t\t\t\tTHEN cast(YEAR(currentAccountUnion.BillDate)as nvarchar)+'年'+cast(MONTH(currentAccountUnion.BillDate)as nvarchar) + '月下旬' END", "TenDaysOfBillDate");
            // The accounting unit and its counterpart unit each bring an ID, a name and an
            // organisation ID from the union view.
            dom2.Columns.AddExpression("currentAccountUnion.AccountingUnit_ID", "AccountingUnit_ID");
            dom2.Columns.AddExpression("currentAccountUnion.AccountingUnit_Name", "AccountingUnit_Name");
            dom2.Columns.AddExpression("currentAccountUnion.AccountingUnit_Organization_ID", "AccountingUnit_Organization_ID");
            dom2.Columns.AddExpression("currentAccountUnion.OtherAccountingUnit_ID", "OtherAccountingUnit_ID");
            dom2.Columns.AddExpression("currentAccountUnion.OtherAccountingUnit_Name", "OtherAccountingUnit_Name");
            dom2.Columns.AddExpression("currentAccountUnion.OtherAccountingUnit_Organization_ID", "OtherAccountingUnit_Organization_ID");
            dom2.Columns.AddExpression("currentAccountUnion.Remark", "Remark");
            dom2.Columns.AddExpression("currentAccountUnion.SaleOutStoreIDs", "SaleOutStoreIDs");
            // The SelectDom is returned with exactly the columns appended above. Keep this list
            // and the property names in step, since each alias is written to match a property on
            // this class.
            return dom2;
        }

        [LogicName("销售出库单号")]
        public string SaleOutStoreIDs { get; set; }
        [DFPrompt("往来客户"), LogicName("往来客户ID")]
        public long? HeadOffice_ID { get; set; }
        [LogicName("往来客户编号")]
        public string HeadOffice_Code { get; set; }
        [LogicName("往来客户名称")]
        public string HeadOffice_Name { get; set; }
        /// <summary>
        /// LeftMoney, like the other Money&lt;金额&gt; amounts, is nullable, so a NULL from the
        /// source column stays distinct from a zero amount.
        /// </summary>
        [LogicName("未核销金额")]
        public Money<金额>? LeftMoney { get; set; }
        [DFPrompt("销售部门"), LogicName("销售部门ID")]
        public long? Dept_ID { get; set; }
        [LogicName("销售部门")]
        public string Dept_Name { get; set; }
        /// <summary>
        /// Dept_Organization_ID has no column in CreateView's select list. It is described only by
        /// its attributes, which pair Dept_ID with Dept's ID and refer to Dept's Organization_ID.
        /// </summary>
        [Join("Dept_ID", "ID"), ReferenceTo(typeof(Dept), "Organization_ID")]
        public long? Dept_Organization_ID { get; set; }
        [LogicName("销售部门")]
        public string Dept_TreeDeep1Name { get; set; }
        [LogicName("销售部门")]
        public string Dept_TreeDeep2Name { get; set; }
        [LogicName("销售部门")]
        public string Dept_TreeDeep3Name { get; set; }
        [LogicName("销售部门")]
        public string Dept_TreeDeep4Name { get; set; }
        [LogicName("销售部门")]
        public string Dept_TreeDeep5Name { get; set; }
        [LogicName("销售部门")]
        public string Dept_TreeDeep6Name { get; set; }
        [LogicName("销售部门")]
        public string Dept_TreeDeep7Name { get; set; }
        [LogicName("销售部门")]
        public string Dept_TreeDeep8Name { get; set; }
        /// <summary>
        /// Unlike the name properties above, the per-level ID properties carry no attributes. They
        /// receive the Dept_TreeDeepNID columns of the same names.
        /// </summary>
        public long? Dept_TreeDeep1ID { get; set; }
        public long? Dept_TreeDeep2ID { get; set; }
        public long? Dept_TreeDeep3ID { get; set; }
        public long? Dept_TreeDeep4ID { get; set; }
        public long? Dept_TreeDeep5ID { get; set; }
        public long? Dept_TreeDeep6ID { get; set; }
        public long? Dept_TreeDeep7ID { get; set; }
        public long? Dept_TreeDeep8ID { get; set; }
        [LogicName("销售地区ID"), DFPrompt("销售地区")]
        public long? Zone_ID { get; set; }
        [LogicName("销售地区")]
        public string Zone_Name { get; set; }
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep1Name { get; set; }
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep2Name { get; set; }
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep3Name { get; set; }
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep4Name { get; set; }
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep5Name { get; set; }
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep6Name { get; set; }
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep7Name { get; set; }
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep8Name { get; set; }
        public long? Zone_TreeDeep1ID { get; set; }
        public long? Zone_TreeDeep2ID { get; set; }
        public long? Zone_TreeDeep3ID { get; set; }
        public long? Zone_TreeDeep4ID { get; set; }
        public long? Zone_TreeDeep5ID { get; set; }
        public long? Zone_TreeDeep6ID { get; set; }
        public long? Zone_TreeDeep7ID { get; set; }
        public long? Zone_TreeDeep8ID { get; set; }
        [DFPrompt("客户分类"), LogicName("客户分类ID")]
        public long? BuyerClass_ID { get; set; }
        [LogicName("客户分类")]
        public string BuyerClass_Name { get; set; }
        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep1Name { get; set; }
        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep2Name { get; set; }
        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep3Name { get; set; }
        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep4Name { get; set; }
        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep5Name { get; set; }
        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep6Name { get; set; }
        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep7Name { get; set; }
        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep8Name { get; set; }
        public long? BuyerClass_TreeDeep1ID { get; set; }
        public long? BuyerClass_TreeDeep2ID { get; set; }
        public long? BuyerClass_TreeDeep3ID { get; set; }
        public long? BuyerClass_TreeDeep4ID { get; set; }
        public long? BuyerClass_TreeDeep5ID { get; set; }
        public long? BuyerClass_TreeDeep6ID { get; set; }
        public long? BuyerClass_TreeDeep7ID { get; set; }
        public long? BuyerClass_TreeDeep8ID { get; set; }
        /// <summary>
        /// The display texts for the buyer properties contain the ${购货客户} token as written; nothing
        /// in this class substitutes it.
        /// </summary>
        [DFPrompt("${购货客户}"), LogicName("${购货客户}ID")]
        public long? Buyer_ID { get; set; }
        [LogicName("${购货客户}编号")]
        public string Buyer_Code { get; set; }
        [LogicName("${购货客户}名称")]
        public string Buyer_Name { get; set; }
        [LogicName("往来客户组织")]
        public long? HeadOffice_Organization_ID { get; set; }
        [DFPrompt("销售人员"), LogicName("销售人员ID")]
        public long? Staff_ID { get; set; }
        [LogicName("销售人员")]
        public string Staff_Name { get; set; }
        /// <summary>
        /// Like Dept_Organization_ID, Staff_Organization_ID is not selected in CreateView. It is
        /// defined by its Join and ReferenceTo attributes, which start from Staff_ID.
        /// </summary>
        [ReferenceTo(typeof(Staff), "Organization_ID"), Join("Staff_ID", "ID")]
        public long? Staff_Organization_ID { get; set; }
        [LogicName("借方")]
        public Money<金额>? Debit { get; set; }
        [LogicName("贷方")]
        public Money<金额>? Credit { get; set; }
        [LogicName("余额")]
        public Money<金额>? Balance { get; set; }
        [LogicName("单据号")]
        public long? BillID { get; set; }
        [LogicName("单据类型")]
        public string BillType { get; set; }
        /// <summary>
        /// BillDate is the one non-nullable DateTime among these properties. It is also the input
        /// to the SQL that derives TenDaysOfBillDate.
        /// </summary>
        [LogicName("日期")]
        public DateTime BillDate { get; set; }
        [LogicName("每日")]
        public string DayOfBillDate { get; set; }
        [LogicName("每月")]
        public string MonthOfBillDate { get; set; }
        /// <summary>
        /// Filled from the CASE expression in CreateView with a string such as '&lt;year&gt;年3月中旬',
        /// or null when BillDate is NULL.
        /// </summary>
        [LogicName("每旬")]
        public string TenDaysOfBillDate { get; set; }
        [DFPrompt("会计单位"), LogicName("会计单位ID")]
        public long? AccountingUnit_ID { get; set; }
        [LogicName("会计单位名称"), DFPrompt("会计单位")]
        public string AccountingUnit_Name { get; set; }
        [LogicName("会计单位所属机构")]
        public long? AccountingUnit_Organization_ID { get; set; }
        /// <summary>
        /// The counterpart unit mirrors the AccountingUnit_* trio above, with its own ID, name and
        /// organisation ID.
        /// </summary>
        [LogicName("对方单位ID"), DFPrompt("对方单位")]
        public long? OtherAccountingUnit_ID { get; set; }
        [LogicName("对方单位"), DFPrompt("对方单位")]
        public string OtherAccountingUnit_Name { get; set; }
        [LogicName("对方单位所属机构")]
        public long? OtherAccountingUnit_Organization_ID { get; set; }

        [LogicName("摘要")]
        public string Remark { get; set; }
    }
}
