/*
 * Builds the SQL for the approved guarantee-money receipt branch of GuaranteeMoney_Union_View.
 * Each approved GetGuaranteeMoney bill is joined to its buyer, the buyer's head office, its
 * department and up to eight department tree levels, its accounting unit, its handler, its creator
 * and its approver. CreateView first puts the joins and the state filter into a DQueryDom and
 * builds it into a SQL Server SelectDom. Only after that does it append raw column expressions,
 * whose aliases are the union view's property names. Those expressions name the join aliases by
 * string, so an alias string and every expression prefix that uses it must change together.
 */
using System.Linq;
using System.Data;
using FendaVan.Sale.BO;
using FendaVan.WebPluginFramework;
using FendaVan.WPFFrameworks;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices;
using Forks.Utils;
using Forks.Utils.Data;
using Forks.EnterpriseServices.SqlDoms;
using FendaVan.WPFFrameworks.NameValueTemplate;

namespace FendaVan.Sale.BO.Views
{
    [DFClass]
    [LogicName("保证金收款单视图")]
    [MapToView]
    public class GetGuaranteeMoney_View : GuaranteeMoney_Union_View, ICreateView
    {
        /// <summary>
        /// Returns the built select with its appended columns, so its rows are only receipts that
        /// pass every inner join and the approved-state filter.
        /// </summary>
        public ISqlDom CreateView()
        {

            // The first argument of each JoinAlias is the table alias that the column strings
            // below use; for example, "buyer.Name" reads through ja2.
            JoinAlias ja1 = new JoinAlias("GetGuaranteeMoney", typeof(GetGuaranteeMoney));
            JoinAlias ja2 = new JoinAlias("buyer", typeof(Buyer));
            JoinAlias ja3 = new JoinAlias("headOffice", typeof(HeadOffice));
            JoinAlias ja5 = new JoinAlias("AccountingUnit", typeof(AccountingUnit));
            JoinAlias ja6 = new JoinAlias("Staff", typeof(Staff));
            JoinAlias ja7 = new JoinAlias("WpfUser", typeof(WpfUser));
            // WpfUser is joined twice, so two aliases keep the approver and the creator apart: ja7
            // ("WpfUser") matches CheckUser_ID, and ja8 ("WpfUser2") matches CreateUser_ID.
            JoinAlias ja8 = new JoinAlias("WpfUser2", typeof(WpfUser));
            // ja9 is the bill's own department; ja10 to ja17 read the same Dept table again, once
            // for each TreeDeepNID column of ja9.
            JoinAlias ja9 = new JoinAlias("Dept", typeof(Dept));
            JoinAlias ja10 = new JoinAlias("Dept1", typeof(Dept));
            JoinAlias ja11 = new JoinAlias("Dept2", typeof(Dept));
            JoinAlias ja12 = new JoinAlias("Dept3", typeof(Dept));
            JoinAlias ja13 = new JoinAlias("Dept4", typeof(Dept));
            JoinAlias ja14 = new JoinAlias("Dept5", typeof(Dept));
            JoinAlias ja15 = new JoinAlias("Dept6", typeof(Dept));
            JoinAlias ja16 = new JoinAlias("Dept7", typeof(Dept));
            JoinAlias ja17 = new JoinAlias("Dept8", typeof(Dept));

            // Every join below but the eight department level joins is an inner join, so a receipt
            // missing its buyer, head office, department, accounting unit, handler, creator or
            // approver drops out of the view entirely.
            DQueryDom trekDom = new DQueryDom(ja1);
            trekDom.From
              .AddJoin(JoinType.InnerJoin, new DQDmoSource(ja2), DQCondition.EQ(ja1, "Buyer_ID", ja2, "ID"));

            // The condition reads HeadOffice_ID from the buyer and not from the bill, so this join
            // has to follow the join that brings in ja2.
            trekDom.From
               .AddJoin(JoinType.InnerJoin, new DQDmoSource(ja3), DQCondition.EQ(ja2, "HeadOffice_ID", ja3, "ID"));

            // This join comes before the eight level joins because their conditions read
            // TreeDeepNID columns from ja9.
            trekDom.From
                .AddJoin(JoinType.InnerJoin, new DQDmoSource(ja9), DQCondition.EQ(ja1, "Dept_ID", ja9, "ID"));

            // These are left joins; a department with fewer levels keeps its row, with a null
            // name where a TreeDeepNID references no valid row.
            trekDom.From
                .AddJoin(JoinType.Left, new DQDmoSource(ja10), DQCondition.EQ(ja9, "TreeDeep1ID", ja10, "ID"));

            trekDom.From
                .AddJoin(JoinType.Left, new DQDmoSource(ja11), DQCondition.EQ(ja9, "TreeDeep2ID", ja11, "ID"));

            trekDom.From
                .AddJoin(JoinType.Left, new DQDmoSource(ja12), DQCondition.EQ(ja9, "TreeDeep3ID", ja12, "ID"));

            trekDom.From
                .AddJoin(JoinType.Left, new DQDmoSource(ja13), DQCondition.EQ(ja9, "TreeDeep4ID", ja13, "ID"));

            trekDom.From
                .AddJoin(JoinType.Left, new DQDmoSource(ja14), DQCondition.EQ(ja9, "TreeDeep5ID", ja14, "ID"));

            trekDom.From
                .AddJoin(JoinType.Left, new DQDmoSource(ja15), DQCondition.EQ(ja9, "TreeDeep6ID", ja15, "ID"));

            trekDom.From
                .AddJoin(JoinType.Left, new DQDmoSource(ja16), DQCondition.EQ(ja9, "TreeDeep7ID", ja16, "ID"));

            trekDom.From
                .AddJoin(JoinType.Left, new DQDmoSource(ja17), DQCondition.EQ(ja9, "TreeDeep8ID", ja17, "ID"));

            // ja5作为收款单的会计单位
            trekDom.From
                .AddJoin(JoinType.InnerJoin, new DQDmoSource(ja5), DQCondition.EQ(ja1, "AccountingUnit_ID", ja5, "ID"));

            // The handler, creator and approver joins are all inner, so a bill whose user ID
            // matches no row is dropped rather than shown with empty names.
            trekDom.From
              .AddJoin(JoinType.InnerJoin, new DQDmoSource(ja6), DQCondition.EQ(ja1, "Staff_ID", ja6, "ID"));
            trekDom.From
              .AddJoin(JoinType.InnerJoin, new DQDmoSource(ja8), DQCondition.EQ(ja1, "CreateUser_ID", ja8, "ID"));
            trekDom.From
              .AddJoin(JoinType.InnerJoin, new DQDmoSource(ja7), DQCondition.EQ(ja1, "CheckUser_ID", ja7, "ID"));

            ((DQGroupCondition)trekDom.Where).Conditions.Add(DQCondition.EQ(ja1, "BillState", 单据状态.已审核));

            // The approved-state condition added to Where just above is the query's only Where
            // filter. Build renders the query for SqlClient on SQL Server 2008, and the columns
            // added afterwards are raw SQL text, which is why they can use IsNull and cast.
            SelectDom trek = (SelectDom)trekDom.Build(DbProviderType.SqlClient, DbmsType.SqlServer2008);

            // Each alias below is the name of a GuaranteeMoney_Union_View property; the receipt's
            // EntryTime becomes Date.
            trek.Columns.AddExpression("GetGuaranteeMoney.ID", "BillID");
            trek.Columns.AddExpression("GetGuaranteeMoney.EntryTime", "Date");
            trek.Columns.AddExpression("GetGuaranteeMoney.BillState", "BillState");
            trek.Columns.AddExpression("GetGuaranteeMoney.Remark", "Remark");

            // Every row of this branch gets the same constant, the DmoTypeID of GetGuaranteeMoney,
            // cast to smallint to match the Int16 BillType property.
            trek.Columns.AddExpression("cast(" + DmoTypeIDAttribute.GetID(typeof(GetGuaranteeMoney)) + " as smallint)", "BillType");

            trek.Columns.AddExpression("buyer.ID", "Buyer_ID");
            trek.Columns.AddExpression("buyer.Name", "Buyer_Name");
            trek.Columns.AddExpression("buyer.Organization_ID", "Buyer_Organization_ID");
            // The value is taken from the buyer; the inner join to headOffice makes it equal
            // headOffice.ID on every row that survives.
            trek.Columns.AddExpression("buyer.HeadOffice_ID", "HeadOffice_ID");
            trek.Columns.AddExpression("headOffice.Name", "HeadOffice_Name");
            // A receipt fills only the credit side, so Debit is a null literal.
            trek.Columns.AddExpression("null", "Debit");
            trek.Columns.AddExpression("GetGuaranteeMoney.Money", "Credit");
            // Balance is the negated money, and 0 when the money is null. For example, Money 1000
            // gives Credit 1000 and Balance -1000, while a null Money gives a null Credit and a
            // Balance of 0.
            trek.Columns.AddExpression("IsNull(-1*GetGuaranteeMoney.Money,0)", "Balance");
            trek.Columns.AddExpression("AccountingUnit.ID", "AccountingUnit_ID");
            trek.Columns.AddExpression("AccountingUnit.Name", "AccountingUnit_Name");
            trek.Columns.AddExpression("AccountingUnit.Organization_ID", "AccountingUnit_Organization_ID");
            trek.Columns.AddExpression("Staff.ID", "Staff_ID");
            trek.Columns.AddExpression("Staff.Name", "Staff_Name");
            trek.Columns.AddExpression("WpfUser2.ID", "CreateUser_ID");
            trek.Columns.AddExpression("WpfUser2.Name", "CreateUser_Name");
            trek.Columns.AddExpression("WpfUser.ID", "CheckUser_ID");
            trek.Columns.AddExpression("WpfUser.Name", "CheckUser_Name");

            // A level name is null wherever its left join found no Dept row.
            trek.Columns.AddExpression("Dept.ID", "Dept_ID");
            trek.Columns.AddExpression("Dept.Name", "Dept_Name");
            trek.Columns.AddExpression("Dept1.Name", "Dept_TreeDeep1Name");
            trek.Columns.AddExpression("Dept2.Name", "Dept_TreeDeep2Name");
            trek.Columns.AddExpression("Dept3.Name", "Dept_TreeDeep3Name");
            trek.Columns.AddExpression("Dept4.Name", "Dept_TreeDeep4Name");
            trek.Columns.AddExpression("Dept5.Name", "Dept_TreeDeep5Name");
            trek.Columns.AddExpression("Dept6.Name", "Dept_TreeDeep6Name");
            trek.Columns.AddExpression("Dept7.Name", "Dept_TreeDeep7Name");
            trek.Columns.AddExpression("Dept8.Name", "Dept_TreeDeep8Name");

            // These IDs come straight from the bill's department row, so they can hold a value
            // even when the matching level name above is null.
            trek.Columns.AddExpression("Dept.TreeDeep1ID", "Dept_TreeDeep1ID");
            trek.Columns.AddExpression("Dept.TreeDeep2ID", "Dept_TreeDeep2ID");
            trek.Columns.AddExpression("Dept.TreeDeep3ID", "Dept_TreeDeep3ID");
            trek.Columns.AddExpression("Dept.TreeDeep4ID", "Dept_TreeDeep4ID");
            trek.Columns.AddExpression("Dept.TreeDeep5ID", "Dept_TreeDeep5ID");
            trek.Columns.AddExpression("Dept.TreeDeep6ID", "Dept_TreeDeep6ID");
            trek.Columns.AddExpression("Dept.TreeDeep7ID", "Dept_TreeDeep7ID");
            trek.Columns.AddExpression("Dept.TreeDeep8ID", "Dept_TreeDeep8ID");

            return trek;
        }
    }
}
