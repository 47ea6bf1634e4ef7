/*
 * Defines a read-only row shape for delivery-route stops and the SQL query that fills it.
 * CreateView roots the query at SendLine_Detail and inner-joins each stop to its route and to the
 * route's staff member and car. It also inner-joins the stop's customer and that customer's
 * salesperson, head office, region, class and department. It then left-joins up to eight ancestor
 * levels for each of the region, class and department trees. After building the query for SQL
 * Server, it adds 73 aliased column expressions, and each alias equals the name of one property
 * below. The properties are plain get/set pairs over private fields, with no logic or checks of
 * their own.
 */
using System;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using Forks.Utils.Data;

using FendaVan.WebPluginFramework;

using FendaVan.Sale.BO;
using DataForm = Forks.EnterpriseServices.DataForm;

namespace QUASALIA.UseCar.BO.Views
{
    [LogicName("送货路线_视图"), DataForm.DFClass(), MapToView()]
    public class UseCar_SendLine_View : ICreateView
    {
		#region members
		/// <summary>
		/// Each backing field holds one column of a view row. The ID fields are
		/// Nullable&lt;Int64&gt; so that a null from one of the left-joined ancestor levels can be
		/// stored without a default of zero.
		/// </summary>
		private System.Nullable<Int64> mCar_id;
		private System.Nullable<Int64> mID;
		private System.String mRemark;
		/// <summary>
		/// Holds the staff member of the route itself, read through SendLine.Staff_ID. It is
		/// separate from mStaff_ID2, which holds the customer's salesperson.
		/// </summary>
		private System.Nullable<Int64> mStaff_ID;
		private System.String mCar_Name;
		private System.String mStaff_Name;
		private System.String mName;
		private System.Nullable<Int64> mBuyer_ID;
		/// <summary>
		/// Holds the stop's position within its route, taken from the detail row and not from the
		/// route.
		/// </summary>
		private System.Nullable<Int32> mSendQueue;
		private System.String mAddress;
		private System.String mBuyer_Code;
		private System.String mBuyer_Name;
		/// <summary>
		/// Holds the salesperson of the customer, read through Buyer.Staff_ID. It is a second copy
		/// of the staff columns, so the view can carry two different staff members on one row.
		/// </summary>
		private System.Nullable<Int64> mStaff_ID2;
		private System.String mStaff_Name2;
		private System.Nullable<Int64> mDept_ID;
		private System.String mDept_Name;
		private System.Nullable<Int64> mZone_ID;
		private System.String mZone_Name;
		private System.Nullable<Int64> mBuyerClass_ID;
		private System.String mBuyerClass_Name;
		private System.Nullable<Int64> mBuyer_Organization_ID;
		private System.Nullable<Int64> mHeadOffice_ID;
		private System.String mHeadOffice_Code;
		private System.String mHeadOffice_Name;
		private System.Nullable<Int64> mHeadOffice_Organization_ID;
		/// <summary>
		/// Depth 1 to 8 of the department tree. The number in each field name matches the TreeDeepN
		/// column it is read from and the DeptN join whose name fills the matching Name field.
		/// </summary>
		private System.Nullable<Int64> mDept_TreeDeep1ID;
		private System.Nullable<Int64> mDept_TreeDeep2ID;
		private System.Nullable<Int64> mDept_TreeDeep3ID;
		private System.Nullable<Int64> mDept_TreeDeep4ID;
		private System.Nullable<Int64> mDept_TreeDeep5ID;
		private System.Nullable<Int64> mDept_TreeDeep6ID;
		private System.Nullable<Int64> mDept_TreeDeep7ID;
		private System.Nullable<Int64> mDept_TreeDeep8ID;
		private System.String mDept_TreeDeep1Name;
		private System.String mDept_TreeDeep2Name;
		private System.String mDept_TreeDeep3Name;
		private System.String mDept_TreeDeep4Name;
		private System.String mDept_TreeDeep5Name;
		private System.String mDept_TreeDeep6Name;
		private System.String mDept_TreeDeep7Name;
		private System.String mDept_TreeDeep8Name;
		/// <summary>
		/// Same depth-indexed layout as the department fields, filled from the BuyerClass chain.
		/// </summary>
		private System.Nullable<Int64> mBuyerClass_TreeDeep1ID;
		private System.Nullable<Int64> mBuyerClass_TreeDeep2ID;
		private System.Nullable<Int64> mBuyerClass_TreeDeep3ID;
		private System.Nullable<Int64> mBuyerClass_TreeDeep4ID;
		private System.Nullable<Int64> mBuyerClass_TreeDeep5ID;
		private System.Nullable<Int64> mBuyerClass_TreeDeep6ID;
		private System.Nullable<Int64> mBuyerClass_TreeDeep7ID;
		private System.Nullable<Int64> mBuyerClass_TreeDeep8ID;
		private System.String mBuyerClass_TreeDeep1Name;
		private System.String mBuyerClass_TreeDeep2Name;
		private System.String mBuyerClass_TreeDeep3Name;
		private System.String mBuyerClass_TreeDeep4Name;
		private System.String mBuyerClass_TreeDeep5Name;
		private System.String mBuyerClass_TreeDeep6Name;
		private System.String mBuyerClass_TreeDeep7Name;
		private System.String mBuyerClass_TreeDeep8Name;
		/// <summary>
		/// Same depth-indexed layout again, filled from the Zone chain.
		/// </summary>
		private System.Nullable<Int64> mZone_TreeDeep1ID;
		private System.Nullable<Int64> mZone_TreeDeep2ID;
		private System.Nullable<Int64> mZone_TreeDeep3ID;
		private System.Nullable<Int64> mZone_TreeDeep4ID;
		private System.Nullable<Int64> mZone_TreeDeep5ID;
		private System.Nullable<Int64> mZone_TreeDeep6ID;
		private System.Nullable<Int64> mZone_TreeDeep7ID;
		private System.Nullable<Int64> mZone_TreeDeep8ID;
		private System.String mZone_TreeDeep1Name;
		private System.String mZone_TreeDeep2Name;
		private System.String mZone_TreeDeep3Name;
		private System.String mZone_TreeDeep4Name;
		private System.String mZone_TreeDeep5Name;
		private System.String mZone_TreeDeep6Name;
		private System.String mZone_TreeDeep7Name;
		private System.String mZone_TreeDeep8Name;
		#endregion

        /// <summary>
        /// Builds the view in two stages. First a DQueryDom describes the joins, and Build turns it
        /// into a SQL Server SelectDom. Then raw column expressions are added to that SelectDom.
        /// The expression strings refer to the JoinAlias names declared at the top, so an alias
        /// renamed there must also be renamed in every matching expression.
        /// </summary>
        public ISqlDom CreateView(){
            // The first argument of each JoinAlias is the table alias that the column strings such
            // as "SendLine.ID" refer to later.
            JoinAlias SendLine = new JoinAlias("SendLine", typeof(SendLine));
            JoinAlias SendLine_Detail = new JoinAlias("SendLine_Detail", typeof(SendLine_Detail));
            JoinAlias Buyer = new JoinAlias("Buyer", typeof(FendaVan.Sale.BO.Buyer));
            JoinAlias HeadOffice = new JoinAlias("HeadOffice", typeof(FendaVan.Sale.BO.HeadOffice));
            JoinAlias Zone = new JoinAlias("Zone", typeof(FendaVan.Sale.BO.Zone));
            // Zone1 to Zone8 are eight more aliases of the same Zone type. Each one lets the query
            // join the Zone table again, once for each ancestor depth, without alias clashes.
            JoinAlias Zone1 = new JoinAlias("Zone1", typeof(FendaVan.Sale.BO.Zone));
            JoinAlias Zone2 = new JoinAlias("Zone2", typeof(FendaVan.Sale.BO.Zone));
            JoinAlias Zone3 = new JoinAlias("Zone3", typeof(FendaVan.Sale.BO.Zone));
            JoinAlias Zone4 = new JoinAlias("Zone4", typeof(FendaVan.Sale.BO.Zone));
            JoinAlias Zone5 = new JoinAlias("Zone5", typeof(FendaVan.Sale.BO.Zone));
            JoinAlias Zone6 = new JoinAlias("Zone6", typeof(FendaVan.Sale.BO.Zone));
            JoinAlias Zone7 = new JoinAlias("Zone7", typeof(FendaVan.Sale.BO.Zone));
            JoinAlias Zone8 = new JoinAlias("Zone8", typeof(FendaVan.Sale.BO.Zone));
            JoinAlias BuyerClass = new JoinAlias("BuyerClass", typeof(FendaVan.Sale.BO.BuyerClass));
            // Same pattern as the zone aliases, with one BuyerClass alias per ancestor depth.
            JoinAlias BuyerClass1 = new JoinAlias("BuyerClass1", typeof(FendaVan.Sale.BO.BuyerClass));
            JoinAlias BuyerClass2 = new JoinAlias("BuyerClass2", typeof(FendaVan.Sale.BO.BuyerClass));
            JoinAlias BuyerClass3 = new JoinAlias("BuyerClass3", typeof(FendaVan.Sale.BO.BuyerClass));
            JoinAlias BuyerClass4 = new JoinAlias("BuyerClass4", typeof(FendaVan.Sale.BO.BuyerClass));
            JoinAlias BuyerClass5 = new JoinAlias("BuyerClass5", typeof(FendaVan.Sale.BO.BuyerClass));
            JoinAlias BuyerClass6 = new JoinAlias("BuyerClass6", typeof(FendaVan.Sale.BO.BuyerClass));
            JoinAlias BuyerClass7 = new JoinAlias("BuyerClass7", typeof(FendaVan.Sale.BO.BuyerClass));
            JoinAlias BuyerClass8 = new JoinAlias("BuyerClass8", typeof(FendaVan.Sale.BO.BuyerClass));
            JoinAlias Dept = new JoinAlias("Dept", typeof(FendaVan.WPFFrameworks.Dept));
            // Same pattern, with one Dept alias per ancestor depth.
            JoinAlias Dept1 = new JoinAlias("Dept1", typeof(FendaVan.WPFFrameworks.Dept));
            JoinAlias Dept2 = new JoinAlias("Dept2", typeof(FendaVan.WPFFrameworks.Dept));
            JoinAlias Dept3 = new JoinAlias("Dept3", typeof(FendaVan.WPFFrameworks.Dept));
            JoinAlias Dept4 = new JoinAlias("Dept4", typeof(FendaVan.WPFFrameworks.Dept));
            JoinAlias Dept5 = new JoinAlias("Dept5", typeof(FendaVan.WPFFrameworks.Dept));
            JoinAlias Dept6 = new JoinAlias("Dept6", typeof(FendaVan.WPFFrameworks.Dept));
            JoinAlias Dept7 = new JoinAlias("Dept7", typeof(FendaVan.WPFFrameworks.Dept));
            JoinAlias Dept8 = new JoinAlias("Dept8", typeof(FendaVan.WPFFrameworks.Dept));
            JoinAlias Staff = new JoinAlias("Staff", typeof(FendaVan.WPFFrameworks.Staff));
            // Two aliases of Staff are needed because staff is reached by two paths: the route's
            // Staff_ID and the customer's Staff_ID.
            JoinAlias Staff2 = new JoinAlias("Staff2", typeof(FendaVan.WPFFrameworks.Staff));
JoinAlias Car = new JoinAlias("Car", typeof(FendaVan.Sale.BO.Car));
            // The query is rooted at the detail table, so each result row stands for one stop. The
            // route's columns repeat on every stop of that route.
            var qDom = new DQueryDom(SendLine_Detail);
            // Every join in this view is inner except the ancestor joins, so a stop shows only
            // when each other joined row exists.
            // A stop drops out of the view when its route has no matching driver or vehicle. It
            // also drops out when its customer has no salesperson, head office, region, class or
            // department row.
            qDom.From.AddJoin(JoinType.Inner, new DQDmoSource(SendLine), DQCondition.EQ(SendLine_Detail, "SendLine_ID", SendLine, "ID"));
            // The route's staff member is joined from SendLine, not from the detail row, so every
            // stop of a route shows the same Staff_ID and Staff_Name.
            qDom.From.AddJoin(JoinType.Inner, new DQDmoSource(Staff), DQCondition.EQ(SendLine, "Staff_ID", Staff, "ID"));
            qDom.From.AddJoin(JoinType.Inner, new DQDmoSource(Car), DQCondition.EQ(SendLine, "Car_ID", Car, "ID"));
            qDom.From.AddJoin(JoinType.Inner, new DQDmoSource(Buyer), DQCondition.EQ(SendLine_Detail, "Buyer_ID", Buyer, "ID"));
            // Staff2 hangs off Buyer and not off SendLine. Two stops on one route can therefore
            // show different Staff_ID2 values when their customers have different salespeople.
            qDom.From.AddJoin(JoinType.Inner, new DQDmoSource(Staff2), DQCondition.EQ(Buyer, "Staff_ID", Staff2, "ID"));
            qDom.From.AddJoin(JoinType.Inner, new DQDmoSource(HeadOffice), DQCondition.EQ(Buyer, "HeadOffice_ID", HeadOffice, "ID"));
            qDom.From.AddJoin(JoinType.Inner, new DQDmoSource(Zone), DQCondition.EQ(Buyer, "Zone_ID", Zone, "ID"));
            // The ancestor joins are left joins, so a region whose TreeDeep1ID to TreeDeep8ID is
            // null at some depth keeps the stop, with null names at those depths. The same rule
            // holds for the class and department chains below.
            qDom.From.AddJoin(JoinType.Left, new DQDmoSource(Zone1), DQCondition.EQ(Zone, "TreeDeep1ID", Zone1, "ID"));
            qDom.From.AddJoin(JoinType.Left, new DQDmoSource(Zone2), DQCondition.EQ(Zone, "TreeDeep2ID", Zone2, "ID"));
            qDom.From.AddJoin(JoinType.Left, new DQDmoSource(Zone3), DQCondition.EQ(Zone, "TreeDeep3ID", Zone3, "ID"));
            qDom.From.AddJoin(JoinType.Left, new DQDmoSource(Zone4), DQCondition.EQ(Zone, "TreeDeep4ID", Zone4, "ID"));
            qDom.From.AddJoin(JoinType.Left, new DQDmoSource(Zone5), DQCondition.EQ(Zone, "TreeDeep5ID", Zone5, "ID"));
            qDom.From.AddJoin(JoinType.Left, new DQDmoSource(Zone6), DQCondition.EQ(Zone, "TreeDeep6ID", Zone6, "ID"));
            qDom.From.AddJoin(JoinType.Left, new DQDmoSource(Zone7), DQCondition.EQ(Zone, "TreeDeep7ID", Zone7, "ID"));
            qDom.From.AddJoin(JoinType.Left, new DQDmoSource(Zone8), DQCondition.EQ(Zone, "TreeDeep8ID", Zone8, "ID"));
            // The class itself is an inner join, so a customer without a matching class row drops
            // its stops. Only the ancestor levels after it are optional.
            qDom.From.AddJoin(JoinType.Inner, new DQDmoSource(BuyerClass), DQCondition.EQ(Buyer, "BuyerClass_ID", BuyerClass, "ID"));
            // Example: a class with TreeDeep1ID 10, TreeDeep2ID 20 and TreeDeep3ID to TreeDeep8ID
            // null matches BuyerClass1 to row 10 and BuyerClass2 to row 20. BuyerClass3 to
            // BuyerClass8 match nothing, so their Name columns come back null while the stop stays
            // in the view.
            qDom.From.AddJoin(JoinType.Left, new DQDmoSource(BuyerClass1), DQCondition.EQ(BuyerClass, "TreeDeep1ID", BuyerClass1, "ID"));
            qDom.From.AddJoin(JoinType.Left, new DQDmoSource(BuyerClass2), DQCondition.EQ(BuyerClass, "TreeDeep2ID", BuyerClass2, "ID"));
            qDom.From.AddJoin(JoinType.Left, new DQDmoSource(BuyerClass3), DQCondition.EQ(BuyerClass, "TreeDeep3ID", BuyerClass3, "ID"));
            qDom.From.AddJoin(JoinType.Left, new DQDmoSource(BuyerClass4), DQCondition.EQ(BuyerClass, "TreeDeep4ID", BuyerClass4, "ID"));
            qDom.From.AddJoin(JoinType.Left, new DQDmoSource(BuyerClass5), DQCondition.EQ(BuyerClass, "TreeDeep5ID", BuyerClass5, "ID"));
            qDom.From.AddJoin(JoinType.Left, new DQDmoSource(BuyerClass6), DQCondition.EQ(BuyerClass, "TreeDeep6ID", BuyerClass6, "ID"));
            qDom.From.AddJoin(JoinType.Left, new DQDmoSource(BuyerClass7), DQCondition.EQ(BuyerClass, "TreeDeep7ID", BuyerClass7, "ID"));
            qDom.From.AddJoin(JoinType.Left, new DQDmoSource(BuyerClass8), DQCondition.EQ(BuyerClass, "TreeDeep8ID", BuyerClass8, "ID"));
            // Dept is joined from the customer's Dept_ID, so the department columns describe the
            // customer's department, not the route's.
            qDom.From.AddJoin(JoinType.Inner, new DQDmoSource(Dept), DQCondition.EQ(Buyer, "Dept_ID", Dept, "ID"));
            qDom.From.AddJoin(JoinType.Left, new DQDmoSource(Dept1), DQCondition.EQ(Dept, "TreeDeep1ID", Dept1, "ID"));
            qDom.From.AddJoin(JoinType.Left, new DQDmoSource(Dept2), DQCondition.EQ(Dept, "TreeDeep2ID", Dept2, "ID"));
            qDom.From.AddJoin(JoinType.Left, new DQDmoSource(Dept3), DQCondition.EQ(Dept, "TreeDeep3ID", Dept3, "ID"));
            qDom.From.AddJoin(JoinType.Left, new DQDmoSource(Dept4), DQCondition.EQ(Dept, "TreeDeep4ID", Dept4, "ID"));
            qDom.From.AddJoin(JoinType.Left, new DQDmoSource(Dept5), DQCondition.EQ(Dept, "TreeDeep5ID", Dept5, "ID"));
            qDom.From.AddJoin(JoinType.Left, new DQDmoSource(Dept6), DQCondition.EQ(Dept, "TreeDeep6ID", Dept6, "ID"));
            qDom.From.AddJoin(JoinType.Left, new DQDmoSource(Dept7), DQCondition.EQ(Dept, "TreeDeep7ID", Dept7, "ID"));
            qDom.From.AddJoin(JoinType.Left, new DQDmoSource(Dept8), DQCondition.EQ(Dept, "TreeDeep8ID", Dept8, "ID"));
            // Build produces SQL Server SQL through the NetDataProvider. The result is cast to
            // SelectDom because column expressions can only be added to a select; if Build
            // returned a different ISqlDom type, the cast would throw InvalidCastException.
            SelectDom dom = (SelectDom)qDom.Build(DbProviderType.NetDataProvider,DbmsType.SQLServer);
// ID comes from the route, not the detail row, so it is not unique in the view. A route with three
// stops gives three rows that share one ID and differ in SendQueue and the customer columns.
dom.Columns.AddExpression("SendLine.ID","ID");
dom.Columns.AddExpression("SendLine.Name","Name");
dom.Columns.AddExpression("SendLine.Remark","Remark");
// The stop order is exposed only as a column. No ordering is added to the query here, so rows come
// back in whatever order the database returns them.
dom.Columns.AddExpression("SendLine_Detail.SendQueue","SendQueue");
// The address comes from the customer row, not the detail row. Two stops for the same customer
// show the same address.
dom.Columns.AddExpression("Buyer.Address","Address");
// Car.ID equals SendLine.Car_ID through the inner join, so reading it from Car or from SendLine
// gives the same value on every row.
dom.Columns.AddExpression("Car.ID","Car_ID");
dom.Columns.AddExpression("Car.Name","Car_Name");
// Because of the inner join on Buyer.Dept_ID, Dept.ID equals the customer's Dept_ID.
dom.Columns.AddExpression("Dept.ID","Dept_ID");
dom.Columns.AddExpression("Dept.Name","Dept_Name");
dom.Columns.AddExpression("Dept1.Name","Dept_TreeDeep1Name");
dom.Columns.AddExpression("Dept2.Name","Dept_TreeDeep2Name");
dom.Columns.AddExpression("Dept3.Name","Dept_TreeDeep3Name");
dom.Columns.AddExpression("Dept4.Name","Dept_TreeDeep4Name");
dom.Columns.AddExpression("Dept5.Name","Dept_TreeDeep5Name");
dom.Columns.AddExpression("Dept6.Name","Dept_TreeDeep6Name");
dom.Columns.AddExpression("Dept7.Name","Dept_TreeDeep7Name");
dom.Columns.AddExpression("Dept8.Name","Dept_TreeDeep8Name");
// The ancestor IDs are read from the department's own columns, and the ancestor names come from
// the joined Dept1 to Dept8 rows. Through these joins, each ID here matches the name at the same
// depth.
dom.Columns.AddExpression("Dept.TreeDeep1ID","Dept_TreeDeep1ID");
dom.Columns.AddExpression("Dept.TreeDeep2ID","Dept_TreeDeep2ID");
dom.Columns.AddExpression("Dept.TreeDeep3ID","Dept_TreeDeep3ID");
dom.Columns.AddExpression("Dept.TreeDeep4ID","Dept_TreeDeep4ID");
dom.Columns.AddExpression("Dept.TreeDeep5ID","Dept_TreeDeep5ID");
dom.Columns.AddExpression("Dept.TreeDeep6ID","Dept_TreeDeep6ID");
dom.Columns.AddExpression("Dept.TreeDeep7ID","Dept_TreeDeep7ID");
dom.Columns.AddExpression("Dept.TreeDeep8ID","Dept_TreeDeep8ID");
// The zone block follows the department block's layout. The IDs come from Zone's own TreeDeep
// columns, and the names come from the Zone1 to Zone8 joins.
dom.Columns.AddExpression("Zone.ID","Zone_ID");
dom.Columns.AddExpression("Zone.Name","Zone_Name");
dom.Columns.AddExpression("Zone1.Name","Zone_TreeDeep1Name");
dom.Columns.AddExpression("Zone2.Name","Zone_TreeDeep2Name");
dom.Columns.AddExpression("Zone3.Name","Zone_TreeDeep3Name");
dom.Columns.AddExpression("Zone4.Name","Zone_TreeDeep4Name");
dom.Columns.AddExpression("Zone5.Name","Zone_TreeDeep5Name");
dom.Columns.AddExpression("Zone6.Name","Zone_TreeDeep6Name");
dom.Columns.AddExpression("Zone7.Name","Zone_TreeDeep7Name");
dom.Columns.AddExpression("Zone8.Name","Zone_TreeDeep8Name");
// Where a TreeDeepN ID is null, the left join at that depth matched no row, so the name at the
// same depth above is null too.
dom.Columns.AddExpression("Zone.TreeDeep1ID","Zone_TreeDeep1ID");
dom.Columns.AddExpression("Zone.TreeDeep2ID","Zone_TreeDeep2ID");
dom.Columns.AddExpression("Zone.TreeDeep3ID","Zone_TreeDeep3ID");
dom.Columns.AddExpression("Zone.TreeDeep4ID","Zone_TreeDeep4ID");
dom.Columns.AddExpression("Zone.TreeDeep5ID","Zone_TreeDeep5ID");
dom.Columns.AddExpression("Zone.TreeDeep6ID","Zone_TreeDeep6ID");
dom.Columns.AddExpression("Zone.TreeDeep7ID","Zone_TreeDeep7ID");
dom.Columns.AddExpression("Zone.TreeDeep8ID","Zone_TreeDeep8ID");
// The class block has the same layout as the zone and department blocks.
dom.Columns.AddExpression("BuyerClass.ID","BuyerClass_ID");
dom.Columns.AddExpression("BuyerClass.Name","BuyerClass_Name");
dom.Columns.AddExpression("BuyerClass1.Name","BuyerClass_TreeDeep1Name");
dom.Columns.AddExpression("BuyerClass2.Name","BuyerClass_TreeDeep2Name");
dom.Columns.AddExpression("BuyerClass3.Name","BuyerClass_TreeDeep3Name");
dom.Columns.AddExpression("BuyerClass4.Name","BuyerClass_TreeDeep4Name");
dom.Columns.AddExpression("BuyerClass5.Name","BuyerClass_TreeDeep5Name");
dom.Columns.AddExpression("BuyerClass6.Name","BuyerClass_TreeDeep6Name");
dom.Columns.AddExpression("BuyerClass7.Name","BuyerClass_TreeDeep7Name");
dom.Columns.AddExpression("BuyerClass8.Name","BuyerClass_TreeDeep8Name");
dom.Columns.AddExpression("BuyerClass.TreeDeep1ID","BuyerClass_TreeDeep1ID");
dom.Columns.AddExpression("BuyerClass.TreeDeep2ID","BuyerClass_TreeDeep2ID");
dom.Columns.AddExpression("BuyerClass.TreeDeep3ID","BuyerClass_TreeDeep3ID");
dom.Columns.AddExpression("BuyerClass.TreeDeep4ID","BuyerClass_TreeDeep4ID");
dom.Columns.AddExpression("BuyerClass.TreeDeep5ID","BuyerClass_TreeDeep5ID");
dom.Columns.AddExpression("BuyerClass.TreeDeep6ID","BuyerClass_TreeDeep6ID");
dom.Columns.AddExpression("BuyerClass.TreeDeep7ID","BuyerClass_TreeDeep7ID");
dom.Columns.AddExpression("BuyerClass.TreeDeep8ID","BuyerClass_TreeDeep8ID");
// Staff here is the route's staff member. The aliases Staff_ID and Staff_Name must stay distinct
// from Staff_ID2 and Staff_Name2 below, which carry the customer's salesperson.
dom.Columns.AddExpression("Staff.ID","Staff_ID");
dom.Columns.AddExpression("Staff.Name","Staff_Name");
dom.Columns.AddExpression("Staff2.ID","Staff_ID2");
dom.Columns.AddExpression("Staff2.Name","Staff_Name2");
// Buyer.ID equals SendLine_Detail.Buyer_ID through the inner join.
dom.Columns.AddExpression("Buyer.ID","Buyer_ID");
dom.Columns.AddExpression("Buyer.Code","Buyer_Code");
dom.Columns.AddExpression("Buyer.Name","Buyer_Name");
// The customer's and the head office's Organization_ID are both exposed, because they come from
// different rows and can differ.
dom.Columns.AddExpression("Buyer.Organization_ID","Buyer_Organization_ID");
// HeadOffice is reached through Buyer.HeadOffice_ID with an inner join. A customer without a
// matching head-office row has no stops in the view.
dom.Columns.AddExpression("HeadOffice.ID","HeadOffice_ID");
dom.Columns.AddExpression("HeadOffice.Code","HeadOffice_Code");
dom.Columns.AddExpression("HeadOffice.Name","HeadOffice_Name");
dom.Columns.AddExpression("HeadOffice.Organization_ID","HeadOffice_Organization_ID");
            // The returned SelectDom holds all 73 columns, and each alias matches one property of
            // this class.
            return dom;
        }


		#region properties

		/// <summary>
		/// Filled from the "Car_ID" column alias. The backing field is spelled mCar_id, so a search
		/// for the usual mCar_ID spelling will not find it.
		/// </summary>
		[LogicName("车辆ID"), DataForm.DFPromptAttribute("车辆")]
		public System.Nullable<Int64> Car_ID
		{
			get { return mCar_id; }
			set { mCar_id= value;}
		}
		/// <summary>
		/// Carries the route's ID, repeated on every stop of that route, so it cannot serve as a
		/// unique row key for the view.
		/// </summary>
		public System.Nullable<Int64> ID
		{
			get { return mID; }
			set { mID= value;}
		}
		[LogicName("摘要")]
		public System.String Remark
		{
			get { return mRemark; }
			set { mRemark= value;}
		}
		/// <summary>
		/// The route's staff member, shared by all stops of the route.
		/// </summary>
		[LogicName("送货员")]
		public System.Nullable<Int64> Staff_ID
		{
			get { return mStaff_ID; }
			set { mStaff_ID= value;}
		}
		[LogicName("车牌号")]
		public System.String Car_Name
		{
			get { return mCar_Name; }
			set { mCar_Name= value;}
		}
		[LogicName("送货员")]
		public System.String Staff_Name
		{
			get { return mStaff_Name; }
			set { mStaff_Name= value;}
		}
		[LogicName("送货线路名称")]
		public System.String Name
		{
			get { return mName; }
			set { mName= value;}
		}
		/// <summary>
		/// Identifies the customer served at this stop. It is the same value as
		/// SendLine_Detail.Buyer_ID.
		/// </summary>
		[LogicName("购货客户")]
		public System.Nullable<Int64> Buyer_ID
		{
			get { return mBuyer_ID; }
			set { mBuyer_ID= value;}
		}
		/// <summary>
		/// The stop's order within the route, from the detail row. It is Int32, unlike the Int64
		/// IDs.
		/// </summary>
		[LogicName("送货线路顺序")]
		public System.Nullable<Int32> SendQueue
		{
			get { return mSendQueue; }
			set { mSendQueue= value;}
		}
		/// <summary>
		/// The customer's address at the time of the query, not a value stored on the route stop.
		/// </summary>
		[LogicName("送货地址")]
		public System.String Address
		{
			get { return mAddress; }
			set { mAddress= value;}
		}
		[LogicName("${购货客户}编号")]
		public System.String Buyer_Code
		{
			get { return mBuyer_Code; }
			set { mBuyer_Code= value;}
		}
		[LogicName("${购货客户}名称")]
		public System.String Buyer_Name
		{
			get { return mBuyer_Name; }
			set { mBuyer_Name= value;}
		}
		/// <summary>
		/// The customer's salesperson, read through Buyer.Staff_ID. It can differ from Staff_ID on
		/// the same row.
		/// </summary>
		[LogicName("销售人员ID"), DataForm.DFPromptAttribute("销售人员")]
		public System.Nullable<Int64> Staff_ID2
		{
			get { return mStaff_ID2; }
			set { mStaff_ID2= value;}
		}
		[LogicName("销售人员")]
		public System.String Staff_Name2
		{
			get { return mStaff_Name2; }
			set { mStaff_Name2= value;}
		}
		/// <summary>
		/// The customer's department, reached through Buyer.Dept_ID.
		/// </summary>
		[LogicName("部门")]
		public System.Nullable<Int64> Dept_ID
		{
			get { return mDept_ID; }
			set { mDept_ID= value;}
		}
		[LogicName("部门")]
		public System.String Dept_Name
		{
			get { return mDept_Name; }
			set { mDept_Name= value;}
		}
		/// <summary>
		/// The customer's region, reached through Buyer.Zone_ID.
		/// </summary>
		[LogicName("销售地区ID"), DataForm.DFPromptAttribute("销售地区")]
		public System.Nullable<Int64> Zone_ID
		{
			get { return mZone_ID; }
			set { mZone_ID= value;}
		}
		[LogicName("销售地区")]
		public System.String Zone_Name
		{
			get { return mZone_Name; }
			set { mZone_Name= value;}
		}
		[LogicName("客户分类ID"), DataForm.DFPromptAttribute("客户分类")]
		public System.Nullable<Int64> BuyerClass_ID
		{
			get { return mBuyerClass_ID; }
			set { mBuyerClass_ID= value;}
		}
		[LogicName("客户分类")]
		public System.String BuyerClass_Name
		{
			get { return mBuyerClass_Name; }
			set { mBuyerClass_Name= value;}
		}
		/// <summary>
		/// From Buyer.Organization_ID. It is separate from HeadOffice_Organization_ID because the
		/// two come from different rows.
		/// </summary>
		[LogicName("${购货客户}组织")]
		public System.Nullable<Int64> Buyer_Organization_ID
		{
			get { return mBuyer_Organization_ID; }
			set { mBuyer_Organization_ID= value;}
		}
		/// <summary>
		/// The customer's head office. A stop only appears when this row exists, because of the
		/// inner join.
		/// </summary>
		[LogicName("往来客户ID"), DataForm.DFPromptAttribute("往来客户")]
		public System.Nullable<Int64> HeadOffice_ID
		{
			get { return mHeadOffice_ID; }
			set { mHeadOffice_ID= value;}
		}
		[LogicName("往来客户编号")]
		public System.String HeadOffice_Code
		{
			get { return mHeadOffice_Code; }
			set { mHeadOffice_Code= value;}
		}
		[LogicName("往来客户名称")]
		public System.String HeadOffice_Name
		{
			get { return mHeadOffice_Name; }
			set { mHeadOffice_Name= value;}
		}
		[LogicName("往来客户组织")]
		public System.Nullable<Int64> HeadOffice_Organization_ID
		{
			get { return mHeadOffice_Organization_ID; }
			set { mHeadOffice_Organization_ID= value;}
		}
		/// <summary>
		/// Read directly from Dept.TreeDeep1ID. It can be non-null even if no Dept1 row matched,
		/// and in that case Dept_TreeDeep1Name is null.
		/// </summary>
		public System.Nullable<Int64> Dept_TreeDeep1ID
		{
			get { return mDept_TreeDeep1ID; }
			set { mDept_TreeDeep1ID= value;}
		}
		public System.Nullable<Int64> Dept_TreeDeep2ID
		{
			get { return mDept_TreeDeep2ID; }
			set { mDept_TreeDeep2ID= value;}
		}
		public System.Nullable<Int64> Dept_TreeDeep3ID
		{
			get { return mDept_TreeDeep3ID; }
			set { mDept_TreeDeep3ID= value;}
		}
		public System.Nullable<Int64> Dept_TreeDeep4ID
		{
			get { return mDept_TreeDeep4ID; }
			set { mDept_TreeDeep4ID= value;}
		}
		public System.Nullable<Int64> Dept_TreeDeep5ID
		{
			get { return mDept_TreeDeep5ID; }
			set { mDept_TreeDeep5ID= value;}
		}
		public System.Nullable<Int64> Dept_TreeDeep6ID
		{
			get { return mDept_TreeDeep6ID; }
			set { mDept_TreeDeep6ID= value;}
		}
		public System.Nullable<Int64> Dept_TreeDeep7ID
		{
			get { return mDept_TreeDeep7ID; }
			set { mDept_TreeDeep7ID= value;}
		}
		public System.Nullable<Int64> Dept_TreeDeep8ID
		{
			get { return mDept_TreeDeep8ID; }
			set { mDept_TreeDeep8ID= value;}
		}
		/// <summary>
		/// All eight department depth names share one LogicName, so only the number in the property
		/// name tells the depths apart.
		/// </summary>
		[LogicName("销售部门")]
		public System.String Dept_TreeDeep1Name
		{
			get { return mDept_TreeDeep1Name; }
			set { mDept_TreeDeep1Name= value;}
		}
		[LogicName("销售部门")]
		public System.String Dept_TreeDeep2Name
		{
			get { return mDept_TreeDeep2Name; }
			set { mDept_TreeDeep2Name= value;}
		}
		[LogicName("销售部门")]
		public System.String Dept_TreeDeep3Name
		{
			get { return mDept_TreeDeep3Name; }
			set { mDept_TreeDeep3Name= value;}
		}
		[LogicName("销售部门")]
		public System.String Dept_TreeDeep4Name
		{
			get { return mDept_TreeDeep4Name; }
			set { mDept_TreeDeep4Name= value;}
		}
		[LogicName("销售部门")]
		public System.String Dept_TreeDeep5Name
		{
			get { return mDept_TreeDeep5Name; }
			set { mDept_TreeDeep5Name= value;}
		}
		[LogicName("销售部门")]
		public System.String Dept_TreeDeep6Name
		{
			get { return mDept_TreeDeep6Name; }
			set { mDept_TreeDeep6Name= value;}
		}
		[LogicName("销售部门")]
		public System.String Dept_TreeDeep7Name
		{
			get { return mDept_TreeDeep7Name; }
			set { mDept_TreeDeep7Name= value;}
		}
		[LogicName("销售部门")]
		public System.String Dept_TreeDeep8Name
		{
			get { return mDept_TreeDeep8Name; }
			set { mDept_TreeDeep8Name= value;}
		}
		/// <summary>
		/// Read from BuyerClass.TreeDeep1ID. It pairs with BuyerClass_TreeDeep1Name at the same
		/// depth.
		/// </summary>
		public System.Nullable<Int64> BuyerClass_TreeDeep1ID
		{
			get { return mBuyerClass_TreeDeep1ID; }
			set { mBuyerClass_TreeDeep1ID= value;}
		}
		public System.Nullable<Int64> BuyerClass_TreeDeep2ID
		{
			get { return mBuyerClass_TreeDeep2ID; }
			set { mBuyerClass_TreeDeep2ID= value;}
		}
		public System.Nullable<Int64> BuyerClass_TreeDeep3ID
		{
			get { return mBuyerClass_TreeDeep3ID; }
			set { mBuyerClass_TreeDeep3ID= value;}
		}
		public System.Nullable<Int64> BuyerClass_TreeDeep4ID
		{
			get { return mBuyerClass_TreeDeep4ID; }
			set { mBuyerClass_TreeDeep4ID= value;}
		}
		public System.Nullable<Int64> BuyerClass_TreeDeep5ID
		{
			get { return mBuyerClass_TreeDeep5ID; }
			set { mBuyerClass_TreeDeep5ID= value;}
		}
		public System.Nullable<Int64> BuyerClass_TreeDeep6ID
		{
			get { return mBuyerClass_TreeDeep6ID; }
			set { mBuyerClass_TreeDeep6ID= value;}
		}
		public System.Nullable<Int64> BuyerClass_TreeDeep7ID
		{
			get { return mBuyerClass_TreeDeep7ID; }
			set { mBuyerClass_TreeDeep7ID= value;}
		}
		public System.Nullable<Int64> BuyerClass_TreeDeep8ID
		{
			get { return mBuyerClass_TreeDeep8ID; }
			set { mBuyerClass_TreeDeep8ID= value;}
		}
		/// <summary>
		/// All eight class depth names share one LogicName. The depth is known only from the
		/// property name.
		/// </summary>
		[LogicName("客户分类")]
		public System.String BuyerClass_TreeDeep1Name
		{
			get { return mBuyerClass_TreeDeep1Name; }
			set { mBuyerClass_TreeDeep1Name= value;}
		}
		[LogicName("客户分类")]
		public System.String BuyerClass_TreeDeep2Name
		{
			get { return mBuyerClass_TreeDeep2Name; }
			set { mBuyerClass_TreeDeep2Name= value;}
		}
		[LogicName("客户分类")]
		public System.String BuyerClass_TreeDeep3Name
		{
			get { return mBuyerClass_TreeDeep3Name; }
			set { mBuyerClass_TreeDeep3Name= value;}
		}
		[LogicName("客户分类")]
		public System.String BuyerClass_TreeDeep4Name
		{
			get { return mBuyerClass_TreeDeep4Name; }
			set { mBuyerClass_TreeDeep4Name= value;}
		}
		[LogicName("客户分类")]
		public System.String BuyerClass_TreeDeep5Name
		{
			get { return mBuyerClass_TreeDeep5Name; }
			set { mBuyerClass_TreeDeep5Name= value;}
		}
		[LogicName("客户分类")]
		public System.String BuyerClass_TreeDeep6Name
		{
			get { return mBuyerClass_TreeDeep6Name; }
			set { mBuyerClass_TreeDeep6Name= value;}
		}
		[LogicName("客户分类")]
		public System.String BuyerClass_TreeDeep7Name
		{
			get { return mBuyerClass_TreeDeep7Name; }
			set { mBuyerClass_TreeDeep7Name= value;}
		}
		[LogicName("客户分类")]
		public System.String BuyerClass_TreeDeep8Name
		{
			get { return mBuyerClass_TreeDeep8Name; }
			set { mBuyerClass_TreeDeep8Name= value;}
		}
		/// <summary>
		/// Read from Zone.TreeDeep1ID. It pairs with Zone_TreeDeep1Name at the same depth.
		/// </summary>
		public System.Nullable<Int64> Zone_TreeDeep1ID
		{
			get { return mZone_TreeDeep1ID; }
			set { mZone_TreeDeep1ID= value;}
		}
		public System.Nullable<Int64> Zone_TreeDeep2ID
		{
			get { return mZone_TreeDeep2ID; }
			set { mZone_TreeDeep2ID= value;}
		}
		public System.Nullable<Int64> Zone_TreeDeep3ID
		{
			get { return mZone_TreeDeep3ID; }
			set { mZone_TreeDeep3ID= value;}
		}
		public System.Nullable<Int64> Zone_TreeDeep4ID
		{
			get { return mZone_TreeDeep4ID; }
			set { mZone_TreeDeep4ID= value;}
		}
		public System.Nullable<Int64> Zone_TreeDeep5ID
		{
			get { return mZone_TreeDeep5ID; }
			set { mZone_TreeDeep5ID= value;}
		}
		public System.Nullable<Int64> Zone_TreeDeep6ID
		{
			get { return mZone_TreeDeep6ID; }
			set { mZone_TreeDeep6ID= value;}
		}
		public System.Nullable<Int64> Zone_TreeDeep7ID
		{
			get { return mZone_TreeDeep7ID; }
			set { mZone_TreeDeep7ID= value;}
		}
		public System.Nullable<Int64> Zone_TreeDeep8ID
		{
			get { return mZone_TreeDeep8ID; }
			set { mZone_TreeDeep8ID= value;}
		}
		/// <summary>
		/// The zone depth names carry only a DFPromptAttribute and no LogicName, unlike the
		/// department and class depth names.
		/// </summary>
		[DataForm.DFPromptAttribute("销售地区")]
		public System.String Zone_TreeDeep1Name
		{
			get { return mZone_TreeDeep1Name; }
			set { mZone_TreeDeep1Name= value;}
		}
		[DataForm.DFPromptAttribute("销售地区")]
		public System.String Zone_TreeDeep2Name
		{
			get { return mZone_TreeDeep2Name; }
			set { mZone_TreeDeep2Name= value;}
		}
		[DataForm.DFPromptAttribute("销售地区")]
		public System.String Zone_TreeDeep3Name
		{
			get { return mZone_TreeDeep3Name; }
			set { mZone_TreeDeep3Name= value;}
		}
		[DataForm.DFPromptAttribute("销售地区")]
		public System.String Zone_TreeDeep4Name
		{
			get { return mZone_TreeDeep4Name; }
			set { mZone_TreeDeep4Name= value;}
		}
		[DataForm.DFPromptAttribute("销售地区")]
		public System.String Zone_TreeDeep5Name
		{
			get { return mZone_TreeDeep5Name; }
			set { mZone_TreeDeep5Name= value;}
		}
		[DataForm.DFPromptAttribute("销售地区")]
		public System.String Zone_TreeDeep6Name
		{
			get { return mZone_TreeDeep6Name; }
			set { mZone_TreeDeep6Name= value;}
		}
		[DataForm.DFPromptAttribute("销售地区")]
		public System.String Zone_TreeDeep7Name
		{
			get { return mZone_TreeDeep7Name; }
			set { mZone_TreeDeep7Name= value;}
		}
		/// <summary>
		/// The deepest zone level the view exposes. The query joins no level after Zone8.
		/// </summary>
		[DataForm.DFPromptAttribute("销售地区")]
		public System.String Zone_TreeDeep8Name
		{
			get { return mZone_TreeDeep8Name; }
			set { mZone_TreeDeep8Name= value;}
		}
	#endregion
	}
}
