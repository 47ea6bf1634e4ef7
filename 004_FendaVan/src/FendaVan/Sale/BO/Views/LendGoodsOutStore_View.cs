/*
 * Defines two SQL views over goods bills: one for lend-out stock bills and one for return-in stock
 * bills, each produced by CreateView from ICreateView. Each CreateView starts a DQueryDom at the
 * bill header and joins its detail lines and the buyer on each detail. It also joins the
 * department and its eight TreeDeep ancestor levels, the accounting unit, the staff and two users.
 * It keeps only bills whose BillState equals the NameValueTemplate.单据状态.已审核 value. The query is
 * then built into a SQL Server SelectDom, and the output columns are appended as raw expressions
 * over the join alias names. Both views emit the same column names; the lend view fills Debit and
 * a positive Balance, while the return view fills Credit and a negated Balance.
 */
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.Sale.BO;
using FendaVan.WebPluginFramework;
using FendaVan.WPFFrameworks;
using NameValueTemplate = FendaVan.WPFFrameworks.NameValueTemplate;

namespace FendaVan.Sale.BO.Views
{
    /// <summary>
    /// 借货出库单视图
    /// </summary>
    [LogicName("借货出库单视图")]
    [DFClass]
    [MapToView ]
    public class LendGoodsOutStore_View: GuaranteeMoney_Union_View,ICreateView
    {
        #region ICreateView 成员

        /// <summary>
        /// Returns the view's SQL as a SelectDom. Aliases are created first, then joins (and the
        /// state filter) go onto the DQueryDom before Build, so they are part of the generated SQL.
        /// The column expressions are added only after Build, to the built SelectDom, because that
        /// object exists only once Build has run.
        /// </summary>
        public Forks.EnterpriseServices.SqlDoms.ISqlDom CreateView()
        {
            // The alias strings given here, such as "detail", "buyer" and "WpfUser2", are the
            // table names that the column expressions below spell out as plain text. Renaming an
            // alias therefore means editing every matching expression string; the C# variable
            // names have no effect on the SQL.
            JoinAlias LendGoodsOutStore = new JoinAlias("LendGoodsOutStore", typeof(LendGoodsOutStore));
            JoinAlias LendGoodsOutStore_Detail = new JoinAlias("detail", typeof(LendGoodsOutStore_Detail));
            JoinAlias Buyer = new JoinAlias("buyer", typeof(Buyer));
            JoinAlias AccountingUnit = new JoinAlias("AccountingUnit", typeof(AccountingUnit));
            JoinAlias Staff = new JoinAlias("Staff", typeof(Staff));
            JoinAlias WpfUser = new JoinAlias("WpfUser", typeof(WpfUser));
            // Two aliases of the same user type are needed because the bill points to a user
            // twice. WpfUser2 is joined on CreateUser_ID and WpfUser on CheckUser_ID, and the
            // output columns keep that pairing: CreateUser_* from WpfUser2 and CheckUser_* from
            // WpfUser.
            JoinAlias WpfUser2 = new JoinAlias("WpfUser2", typeof(WpfUser));
            JoinAlias Dept = new JoinAlias("Dept", typeof(Dept));
            // Dept1 to Dept8 are separate aliases of the department type, one per ancestor level,
            // so each level can be joined and named independently of the others.
            JoinAlias Dept1 = new JoinAlias("Dept1", typeof(Dept));
            JoinAlias Dept2 = new JoinAlias("Dept2", typeof(Dept));
            JoinAlias Dept3 = new JoinAlias("Dept3", typeof(Dept));
            JoinAlias Dept4 = new JoinAlias("Dept4", typeof(Dept));
            JoinAlias Dept5 = new JoinAlias("Dept5", typeof(Dept));
            JoinAlias Dept6 = new JoinAlias("Dept6", typeof(Dept));
            JoinAlias Dept7 = new JoinAlias("Dept7", typeof(Dept));
            JoinAlias Dept8 = new JoinAlias("Dept8", typeof(Dept));

            // Every join but the TreeDeepNID level joins is an inner join. A bill appears only if
            // its detail, buyer, department, accounting unit, staff, creator and checker all
            // resolve. The level joins are left joins, so a department whose TreeDeepNID is null
            // at some level keeps its bills, with a null name at that level.
            DQueryDom query = new DQueryDom(LendGoodsOutStore);
            // Joining details from the header gives one output row per detail line. For example, a
            // bill with three detail lines yields three rows that repeat the header columns and
            // differ in buyer and Money.
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.InnerJoin,
                new DQDmoSource(LendGoodsOutStore_Detail)
                , DQCondition.EQ(LendGoodsOutStore, "ID", LendGoodsOutStore_Detail, "LendGoodsOutStore_ID"));
            // The buyer comes from each detail line's Buyer_ID, not from the header, so lines of
            // one bill can carry different buyers.
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.InnerJoin,
                  new DQDmoSource(Buyer), DQCondition.EQ(LendGoodsOutStore_Detail, "Buyer_ID", Buyer, "ID"));
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.InnerJoin,
              new DQDmoSource(Dept), DQCondition.EQ(LendGoodsOutStore, "Dept_ID",  Dept, "ID"));
            // Each level join looks up the department whose ID equals Dept.TreeDeepNID. For
            // example, a department with TreeDeep1ID and TreeDeep2ID set and later levels null
            // gets names for levels one and two and nulls for levels three to eight.
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left,
             new DQDmoSource(Dept1), DQCondition.EQ(Dept, "TreeDeep1ID" , Dept1, "ID"));
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left,
             new DQDmoSource(Dept2), DQCondition.EQ(Dept, "TreeDeep2ID", Dept2, "ID"));
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left,
             new DQDmoSource(Dept3), DQCondition.EQ(Dept, "TreeDeep3ID" , Dept3, "ID"));
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left,
             new DQDmoSource(Dept4), DQCondition.EQ(Dept, "TreeDeep4ID" , Dept4, "ID"));
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left,
             new DQDmoSource(Dept5), DQCondition.EQ(Dept, "TreeDeep5ID", Dept5, "ID"));
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left,
             new DQDmoSource(Dept6), DQCondition.EQ(Dept, "TreeDeep6ID", Dept6, "ID"));
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left,
             new DQDmoSource(Dept7), DQCondition.EQ(Dept, "TreeDeep7ID", Dept7, "ID"));
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left,
             new DQDmoSource(Dept8), DQCondition.EQ(Dept, "TreeDeep8ID", Dept8, "ID"));
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.InnerJoin,
             new DQDmoSource(AccountingUnit), DQCondition.EQ(LendGoodsOutStore, "AccountingUnit_ID", AccountingUnit, "ID"));


            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.InnerJoin,
                  new DQDmoSource(Staff), DQCondition.EQ(LendGoodsOutStore, "Staff_ID", Staff, "ID"));

            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.InnerJoin,
                 new DQDmoSource(WpfUser2), DQCondition.EQ(LendGoodsOutStore, "CreateUser_ID", WpfUser2, "ID"));
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.InnerJoin,
                new DQDmoSource(WpfUser), DQCondition.EQ(LendGoodsOutStore, "CheckUser_ID", WpfUser, "ID"));

            ((DQGroupCondition)query.Where).Conditions.Add(DQCondition.EQ(LendGoodsOutStore, "BillState", NameValueTemplate.单据状态.已审核));
            // Build renders the query for the SqlClient provider and the SQL Server 2005 dialect.
            // The result is cast to SelectDom so columns can be appended; the cast throws
            // InvalidCastException if Build returns any other ISqlDom type.
            Forks.EnterpriseServices.SqlDoms.SelectDom select = (Forks.EnterpriseServices.SqlDoms.SelectDom)query.Build(Forks.Utils.Data.DbProviderType.SqlClient, Forks.Utils.Data.DbmsType.SqlServer2005);
            // BillID carries the header ID, so it repeats on every detail row of the same bill.
            select.Columns.AddExpression("LendGoodsOutStore.ID", "BillID");

            // OutStoreDate is exposed as Date, the same column name the return view fills from
            // InStoreDate.
            select.Columns.AddExpression("LendGoodsOutStore.OutStoreDate", "Date");
            select.Columns.AddExpression("LendGoodsOutStore.BillState", "BillState");

            select.Columns.AddExpression("LendGoodsOutStore.Remark", "Remark");

            // The type ID that DmoTypeIDAttribute reports for LendGoodsOutStore is concatenated
            // into the SQL as a literal and cast to smallint, so every row of this view carries
            // the same BillType value.
            select.Columns.AddExpression("cast(" + DmoTypeIDAttribute.GetID(typeof(LendGoodsOutStore)) + " as smallint)", "BillType");

            // Buyer_Organization_ID is exported beside the buyer's ID and name, taken from the
            // buyer row resolved through the detail line.
            select.Columns.AddExpression("buyer.ID", "Buyer_ID");
            select.Columns.AddExpression("buyer.Name", "Buyer_Name");
            select.Columns.AddExpression("buyer.Organization_ID", "Buyer_Organization_ID");


            // Debit takes the detail Money as stored, null included, while Credit is the literal
            // null. For Money 150 the row has Debit 150 and Credit null.
            select.Columns.AddExpression("detail.Money", "Debit");
            select.Columns.AddExpression("null", "Credit");

            // Balance is the signed amount of the row, positive for a lend-out. Money 150 gives
            // 150, and a null Money gives 0 rather than null, so this column is never null even
            // when Debit is.
            select.Columns.AddExpression("IsNull(detail.Money,0)", "Balance");

            select.Columns.AddExpression("AccountingUnit.ID", "AccountingUnit_ID");
            select.Columns.AddExpression("AccountingUnit.Name", "AccountingUnit_Name");
            select.Columns.AddExpression("AccountingUnit.Organization_ID", "AccountingUnit_Organization_ID");

            select.Columns.AddExpression("Staff.ID", "Staff_ID");
            select.Columns.AddExpression("Staff.Name", "Staff_Name");
            // Creator and checker are exported as ID and name pairs from their own user aliases;
            // both come from inner joins, so neither ID column is null in the output.
            select.Columns.AddExpression("WpfUser2.ID", "CreateUser_ID");
            select.Columns.AddExpression("WpfUser2.Name", "CreateUser_Name");
            select.Columns.AddExpression("WpfUser.ID", "CheckUser_ID");
            select.Columns.AddExpression("WpfUser.Name", "CheckUser_Name");
            select.Columns.AddExpression("Dept.ID", "Dept_ID");
            select.Columns.AddExpression("Dept.Name", "Dept_Name");
            // Level names come from the left-joined aliases and are null wherever the level ID is
            // unset or no department row matches it.
            select.Columns.AddExpression("Dept1.Name", "Dept_TreeDeep1Name");
            select.Columns.AddExpression("Dept2.Name", "Dept_TreeDeep2Name");
            select.Columns.AddExpression("Dept3.Name", "Dept_TreeDeep3Name");
            select.Columns.AddExpression("Dept4.Name", "Dept_TreeDeep4Name");
            select.Columns.AddExpression("Dept5.Name", "Dept_TreeDeep5Name");
            select.Columns.AddExpression("Dept6.Name", "Dept_TreeDeep6Name");
            select.Columns.AddExpression("Dept7.Name", "Dept_TreeDeep7Name");
            select.Columns.AddExpression("Dept8.Name", "Dept_TreeDeep8Name");

            // The raw TreeDeepNID values are read from Dept itself, not from the level aliases, so
            // a level ID can be present while its name column is null if no department row has
            // that ID.
            select.Columns.AddExpression("Dept.TreeDeep1ID", "Dept_TreeDeep1ID");
            select.Columns.AddExpression("Dept.TreeDeep2ID", "Dept_TreeDeep2ID");
            select.Columns.AddExpression("Dept.TreeDeep3ID", "Dept_TreeDeep3ID");
            select.Columns.AddExpression("Dept.TreeDeep4ID", "Dept_TreeDeep4ID");
            select.Columns.AddExpression("Dept.TreeDeep5ID", "Dept_TreeDeep5ID");
            select.Columns.AddExpression("Dept.TreeDeep6ID", "Dept_TreeDeep6ID");
            select.Columns.AddExpression("Dept.TreeDeep7ID", "Dept_TreeDeep7ID");
            select.Columns.AddExpression("Dept.TreeDeep8ID", "Dept_TreeDeep8ID");
            return select;
        }

        #endregion
    }

    /// <summary>
    /// 还货入库单视图
    /// </summary>
    [LogicName("还货入库单视图")]
    [MapToView ]
    [DFClass ]
    public class ReturnGoodsInStore_View :GuaranteeMoney_Union_View, ICreateView
    {
        #region ICreateView 成员

        /// <summary>
        /// Builds the return-in view in the same steps and with the same column names as the lend
        /// view. The differences are the source bill type, its InStoreDate as Date, and the sign
        /// and null handling of the money columns.
        /// </summary>
        public Forks.EnterpriseServices.SqlDoms.ISqlDom CreateView()
        {
            // As in the lend view, these alias strings are the table names used word for word in
            // the column expressions below.
            JoinAlias ReturnGoodsInStore = new JoinAlias("ReturnGoodsInStore", typeof(ReturnGoodsInStore));
            JoinAlias ReturnGoodsInStore_Detail = new JoinAlias("detail", typeof(ReturnGoodsInStore_Detail));
            JoinAlias Buyer = new JoinAlias("buyer", typeof(Buyer));
            JoinAlias AccountingUnit = new JoinAlias("AccountingUnit", typeof(AccountingUnit));
            JoinAlias Staff = new JoinAlias("Staff", typeof(Staff));
            JoinAlias WpfUser = new JoinAlias("WpfUser", typeof(WpfUser));
            JoinAlias WpfUser2 = new JoinAlias("WpfUser2", typeof(WpfUser));
            JoinAlias Dept = new JoinAlias("Dept", typeof(Dept));
            JoinAlias Dept1 = new JoinAlias("Dept1", typeof(Dept));
            JoinAlias Dept2 = new JoinAlias("Dept2", typeof(Dept));
            JoinAlias Dept3 = new JoinAlias("Dept3", typeof(Dept));
            JoinAlias Dept4 = new JoinAlias("Dept4", typeof(Dept));
            JoinAlias Dept5 = new JoinAlias("Dept5", typeof(Dept));
            JoinAlias Dept6 = new JoinAlias("Dept6", typeof(Dept));
            JoinAlias Dept7 = new JoinAlias("Dept7", typeof(Dept));
            JoinAlias Dept8 = new JoinAlias("Dept8", typeof(Dept));

            // The joins have the same effect as in the lend-out view. Any unresolved user, staff,
            // accounting unit or buyer excludes the row, an unresolved department level leaves a
            // null name, and there is one row per detail line, with the buyer taken from the
            // detail.
            DQueryDom query = new DQueryDom(ReturnGoodsInStore);
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.InnerJoin,
                new DQDmoSource(ReturnGoodsInStore_Detail)
                , DQCondition.EQ(ReturnGoodsInStore, "ID", ReturnGoodsInStore_Detail, "ReturnGoodsInStore_ID"));
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.InnerJoin,
                  new DQDmoSource(Buyer), DQCondition.EQ(ReturnGoodsInStore_Detail, "Buyer_ID", Buyer, "ID"));
            // The department is joined from the header's Dept_ID, so all detail rows of one bill
            // share the same department and level names.
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.InnerJoin,
         new DQDmoSource(Dept), DQCondition.EQ(ReturnGoodsInStore, "Dept_ID",  Dept, "ID"));
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left,
             new DQDmoSource(Dept1), DQCondition.EQ(Dept, "TreeDeep1ID", Dept1, "ID"));
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left,
             new DQDmoSource(Dept2), DQCondition.EQ(Dept, "TreeDeep2ID" , Dept2, "ID"));
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left,
             new DQDmoSource(Dept3), DQCondition.EQ(Dept, "TreeDeep3ID" , Dept3, "ID"));
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left,
             new DQDmoSource(Dept4), DQCondition.EQ(Dept, "TreeDeep4ID", Dept4, "ID"));
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left,
             new DQDmoSource(Dept5), DQCondition.EQ(Dept, "TreeDeep5ID", Dept5, "ID"));
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left,
             new DQDmoSource(Dept6), DQCondition.EQ(Dept, "TreeDeep6ID", Dept6, "ID"));
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left,
             new DQDmoSource(Dept7), DQCondition.EQ(Dept, "TreeDeep7ID", Dept7, "ID"));
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left,
             new DQDmoSource(Dept8), DQCondition.EQ(Dept, "TreeDeep8ID", Dept8, "ID"));
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.InnerJoin,
             new DQDmoSource(AccountingUnit), DQCondition.EQ(ReturnGoodsInStore, "AccountingUnit_ID", AccountingUnit, "ID"));


            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.InnerJoin,
                  new DQDmoSource(Staff), DQCondition.EQ(ReturnGoodsInStore, "Staff_ID", Staff, "ID"));

            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.InnerJoin,
                 new DQDmoSource(WpfUser2), DQCondition.EQ(ReturnGoodsInStore, "CreateUser_ID", WpfUser2, "ID"));
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.InnerJoin,
                new DQDmoSource(WpfUser), DQCondition.EQ(ReturnGoodsInStore, "CheckUser_ID", WpfUser, "ID"));

            ((DQGroupCondition)query.Where).Conditions.Add(DQCondition.EQ(ReturnGoodsInStore, "BillState", NameValueTemplate.单据状态.已审核));
            // Built for the same provider and dialect as the lend view; the same cast to SelectDom
            // applies.
            Forks.EnterpriseServices.SqlDoms.SelectDom select = (Forks.EnterpriseServices.SqlDoms.SelectDom)query.Build(Forks.Utils.Data.DbProviderType.SqlClient, Forks.Utils.Data.DbmsType.SqlServer2005);
            select.Columns.AddExpression("ReturnGoodsInStore.ID", "BillID");

            // InStoreDate fills Date, the column that the lend view fills from OutStoreDate.
            select.Columns.AddExpression("ReturnGoodsInStore.InStoreDate", "Date");
            select.Columns.AddExpression("ReturnGoodsInStore.BillState", "BillState");

            select.Columns.AddExpression("ReturnGoodsInStore.Remark", "Remark");

            // BillType here uses the type ID of ReturnGoodsInStore. Its rows therefore carry a
            // different literal from the lend view's rows as long as the two types report
            // different IDs.
            select.Columns.AddExpression("cast(" + DmoTypeIDAttribute.GetID(typeof(ReturnGoodsInStore)) + " as smallint)", "BillType");

            select.Columns.AddExpression("buyer.ID", "Buyer_ID");
            select.Columns.AddExpression("buyer.Name", "Buyer_Name");
            select.Columns.AddExpression("buyer.Organization_ID", "Buyer_Organization_ID");


            // Unlike the lend view's Debit, this amount is wrapped in IsNull, so Credit is 0, not
            // null, when Money is null. Debit is the literal null.
            select.Columns.AddExpression("IsNull(detail.Money,0)", "Credit");
            select.Columns.AddExpression("null", "Debit");
            // Balance is the negated Money: Money 150 gives -150, and a null Money gives
            // IsNull(null, 0) = 0. A return of 150 thus offsets a lend of 150 when Balance values
            // are added.
            select.Columns.AddExpression("IsNull(-1*detail.Money,0)", "Balance");

            select.Columns.AddExpression("AccountingUnit.ID", "AccountingUnit_ID");
            select.Columns.AddExpression("AccountingUnit.Name", "AccountingUnit_Name");
            select.Columns.AddExpression("AccountingUnit.Organization_ID", "AccountingUnit_Organization_ID");

            select.Columns.AddExpression("Staff.ID", "Staff_ID");
            select.Columns.AddExpression("Staff.Name", "Staff_Name");
            select.Columns.AddExpression("WpfUser2.ID", "CreateUser_ID");
            select.Columns.AddExpression("WpfUser2.Name", "CreateUser_Name");
            select.Columns.AddExpression("WpfUser.ID", "CheckUser_ID");
            select.Columns.AddExpression("WpfUser.Name", "CheckUser_Name");
            select.Columns.AddExpression("Dept.ID", "Dept_ID");
            select.Columns.AddExpression("Dept.Name", "Dept_Name");
            select.Columns.AddExpression("Dept1.Name", "Dept_TreeDeep1Name");
            select.Columns.AddExpression("Dept2.Name", "Dept_TreeDeep2Name");
            select.Columns.AddExpression("Dept3.Name", "Dept_TreeDeep3Name");
            select.Columns.AddExpression("Dept4.Name", "Dept_TreeDeep4Name");
            select.Columns.AddExpression("Dept5.Name", "Dept_TreeDeep5Name");
            select.Columns.AddExpression("Dept6.Name", "Dept_TreeDeep6Name");
            select.Columns.AddExpression("Dept7.Name", "Dept_TreeDeep7Name");
            select.Columns.AddExpression("Dept8.Name", "Dept_TreeDeep8Name");

            // As in the lend view, the level IDs come straight from Dept and can be non-null while
            // the matching level name is null.
            select.Columns.AddExpression("Dept.TreeDeep1ID", "Dept_TreeDeep1ID");
            select.Columns.AddExpression("Dept.TreeDeep2ID", "Dept_TreeDeep2ID");
            select.Columns.AddExpression("Dept.TreeDeep3ID", "Dept_TreeDeep3ID");
            select.Columns.AddExpression("Dept.TreeDeep4ID", "Dept_TreeDeep4ID");
            select.Columns.AddExpression("Dept.TreeDeep5ID", "Dept_TreeDeep5ID");
            select.Columns.AddExpression("Dept.TreeDeep6ID", "Dept_TreeDeep6ID");
            select.Columns.AddExpression("Dept.TreeDeep7ID", "Dept_TreeDeep7ID");
            select.Columns.AddExpression("Dept.TreeDeep8ID", "Dept_TreeDeep8ID");
            return select;
        }

        #endregion
    }
}
