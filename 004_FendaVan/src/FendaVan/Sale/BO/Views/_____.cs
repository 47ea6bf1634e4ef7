/*
 * Defines two SQL views as classes whose CreateView methods build a SELECT with the Forks DQuery
 * builder for an OLE DB provider and the MS SQL 2000 dialect. Order_LastOrderTimeWithMoney_View
 * pairs each row of Order_LastOrderTime_View with the orders of the same buyer at exactly the same
 * OrderTime, and totals their Money per buyer and time. UnReserveStatistic_View starts from Buyer,
 * keeps only available buyers, and left joins the first view on the buyer key. It then appends a
 * raw SQL column counting days from that order time to the current date. The second view refers to
 * the first by type and by the column names Buyer_ID, OrderTime and Money, so those names must
 * stay aligned across both classes. Properties carrying Join and ReferenceTo attributes declare
 * further columns looked up from Staff, Dept, BuyerClass and Zone, rather than columns selected in
 * CreateView.
 */
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using Forks.Utils;
using System;
using Forks.Utils.Data;
using FendaVan.WebPluginFramework;
using FendaVan.Sale.BO;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO.Views
{
    #region
    /// <summary>
    /// View: Order_LastOrderTimeWithMoney_View
    /// </summary>
    [LogicName("订单上次订货日期(金额)_视图")]
    [DFClass]
    [MapToView]
    public class Order_LastOrderTimeWithMoney_View : ICreateView
    {
        #region 视图定义
        /// <summary>
        /// Builds the view's SELECT. Order_LastOrderTime_View is the root under alias "view" and is
        /// inner joined to Order. The rows are then grouped so that each (Buyer_ID, OrderTime) pair
        /// yields one row holding the summed Money of its joined orders.
        /// </summary>
        public ISqlDom CreateView()
        {
            // The query is rooted on the source view's rows, so a buyer and time can appear here
            // only if that source view yields them.
            JoinAlias view_alias = new JoinAlias("view", typeof(Order_LastOrderTime_View));
            // Order rows are matched on both Buyer_ID and OrderTime. The time must be equal, so an
            // order by the same buyer at any other time contributes nothing.
            JoinAlias order_alias = new JoinAlias("_Order", typeof(FendaVan.Sale.BO.Order));
            DQueryDom view_dom = new DQueryDom(view_alias);
            // Inner join: a source row with no Order for the same buyer at the same time drops out
            // of this view entirely. Example: source row (buyer 7, time T) and orders for buyer 7
            // of 100 at T and 40 at a later time; only the 100 joins.
            view_dom.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(order_alias), DQCondition.And(DQCondition.EQ(view_alias, "Buyer_ID", order_alias, "Buyer_ID"), DQCondition.EQ(view_alias, "OrderTime", order_alias, "OrderTime")));
            // Buyer_ID and OrderTime are given without an alias, unlike the Money sum, which names
            // order_alias explicitly.
            view_dom.Columns.Add(DQSelectColumn.Field("Buyer_ID"));
            view_dom.Columns.Add(DQSelectColumn.Field("OrderTime"));
            // Sums Order.Money across every joined order, so several orders sharing a buyer and
            // the exact same OrderTime are added together. Example: orders of 100 and 50 for buyer
            // 7 at time T give one row (7, T, 150).
            view_dom.Columns.Add(DQSelectColumn.Sum(order_alias, "Money", "Money"));
            // Grouping on the same two fields that are selected keeps the statement valid in SQL
            // Server, where every non-aggregated select column must appear in GROUP BY. Removing
            // either grouping field without removing its column would make the built statement
            // fail.
            view_dom.GroupBy.Expressions.Add(DQExpression.Field("Buyer_ID"));
            view_dom.GroupBy.Expressions.Add(DQExpression.Field("OrderTime"));

            // Fixes the SQL for OLE DB and MS SQL 2000 and returns it as a SelectDom.
            // UnReserveStatistic_View builds for the same target.
            return (SelectDom)view_dom.Build(DbProviderType.OleDb, DbmsType.MsSql2000);
        }
        #endregion

        #region OrderTime
        /// <summary>
        /// OrderTime
        /// </summary>
        [LogicName("上次订货日期")]
        [DFPrompt("日期")]
        public DateTime OrderTime
        {
            // This is the OrderTime shared by the source view row and its joined orders. Together
            // with Buyer_ID it forms the grouping key.
            get;
            set;
        }
        #endregion
        #region Buyer_ID
        /// <summary>
        /// Buyer_ID
        /// </summary>
        [DFPrompt("购货客户")]
        [LogicName("购货客户ID")]
        public long? Buyer_ID
        {
            // This is the buyer key and the other half of the grouping key.
            // UnReserveStatistic_View joins this column against Buyer.ID, so renaming it breaks
            // that view.
            get;
            set;
        }
        #endregion
        #region Money
        /// <summary>
        /// Money
        /// </summary>
        [LogicName("金额")]
        public Money<金额>? Money
        {
            // Holds the total of Money over the orders joined for this buyer and time. Because of
            // the inner join, every row has at least one joined order behind it.
            get;
            set;
        }
        #endregion
    }
    #endregion

    #region
    /// <summary>
    /// View: UnReserveStatistic_View
    /// </summary>
    [LogicName("未订货客户统计_视图")]
    [DFClass]
    [MapToView]
    public class UnReserveStatistic_View : ICreateView
    {
        #region 视图定义
        /// <summary>
        /// Builds the statistics view with Buyer as the root and filters it to available buyers.
        /// Each buyer is listed with OrderTime and Money from Order_LastOrderTimeWithMoney_View.
        /// Order_Space, a day count, is added as raw SQL after the query is built.
        /// </summary>
        public ISqlDom CreateView()
        {
            // The alias name "view" is also hard-coded as [view] in the DATEDIFF text added after
            // Build. Changing this name means changing that expression too, or the statement will
            // refer to an unknown table alias.
            JoinAlias view_alias = new JoinAlias("view", typeof(Order_LastOrderTimeWithMoney_View));
            JoinAlias buyer_alias = new JoinAlias("Buyer", typeof(FendaVan.Sale.BO.Buyer));
            // Buyer is the query root, so Buyer rows drive the result and the joined view only
            // adds columns to them.
            DQueryDom view_dom = new DQueryDom(buyer_alias);
            // This is a left join, so a buyer with no row in the joined view, such as one with
            // no matching order, is kept with empty order columns. A buyer with several rows in
            // the joined view appears once per row.
            view_dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(view_alias), DQCondition.EQ(view_alias, "Buyer_ID", buyer_alias, "ID"));
            // Each column names the alias it is read from. ID here is Buyer.ID, exposed as this
            // view's ID property, while the joined view is matched through its own Buyer_ID.
            view_dom.Columns.Add(DQSelectColumn.Field("ID", buyer_alias));
            view_dom.Columns.Add(DQSelectColumn.Field("Name", buyer_alias));
            view_dom.Columns.Add(DQSelectColumn.Field("Code", buyer_alias));
            // Staff_ID, Dept_ID, BuyerClass_ID and Zone_ID are the keys that the Join attributes
            // on the properties below use for their lookups.
            view_dom.Columns.Add(DQSelectColumn.Field("Staff_ID", buyer_alias));
            view_dom.Columns.Add(DQSelectColumn.Field("Dept_ID", buyer_alias));
            view_dom.Columns.Add(DQSelectColumn.Field("BuyerClass_ID", buyer_alias));
            view_dom.Columns.Add(DQSelectColumn.Field("Zone_ID", buyer_alias));
            // OrderTime and Money come from the joined view. They are empty for a buyer with no
            // row there.
            view_dom.Columns.Add(DQSelectColumn.Field("OrderTime", view_alias));
            view_dom.Columns.Add(DQSelectColumn.Field("Money", view_alias));

            ((DQGroupCondition)view_dom.Where).Conditions.Add(DQCondition.EQ(buyer_alias, "Available", true));
            // Before this step the Where group receives Buyer.Available = true, so unavailable
            // buyers never appear. That earlier cast assumes the builder's Where is a
            // DQGroupCondition and throws InvalidCastException otherwise. Build then produces a
            // SelectDom, which is extended directly afterwards.
            SelectDom dom = (SelectDom)view_dom.Build(DbProviderType.OleDb, DbmsType.MsSql2000);
            // Appends a raw SQL column named Order_Space. DATEDIFF(day, ...) counts midnight
            // boundaries between OrderTime and the server's current time. An order at 23:59
            // yesterday therefore reads 1 at 00:01 today, and one earlier today reads 0. With no
            // joined row, [view].[OrderTime] is NULL, and SQL Server's DATEDIFF then returns NULL.
            dom.Columns.AddExpression("DATEDIFF(day, [view].[OrderTime], getdate()) ", "Order_Space");

            // Returns the extended SelectDom rather than building view_dom again, which would lose
            // the Order_Space column added only to dom.
            return dom;
        }
        #endregion

        #region OrderTime
        /// <summary>
        /// OrderTime
        /// </summary>
        [LogicName("订货日期")]
        [DFPrompt("日期")]
        public DateTime OrderTime
        {
            // Holds the order time taken from Order_LastOrderTimeWithMoney_View. It is empty for
            // buyers with no joined row.
            get;
            set;
        }
        #endregion
        #region Order_Space
        /// <summary>
        /// Order_Space
        /// </summary>
        [LogicName("订货间隔时间")]
        public int Order_Space
        {
            // Filled from the DATEDIFF column added in CreateView after Build, not from the DQuery
            // select list. It holds whole days from OrderTime to the database's current date.
            get;
            set;
        }
        #endregion
        #region ID
        /// <summary>
        /// ID
        /// </summary>
        [DFPrompt("购货客户")]
        [LogicName("购货客户ID")]
        public long? ID
        {
            // Holds Buyer.ID, the key the left join compares with the joined view's Buyer_ID.
            get;
            set;
        }
        #endregion
        #region Name
        /// <summary>
        /// Name
        /// </summary>
        [LogicName("购货客户名称")]
        public string Name
        {
            // Read directly from Buyer.Name.
            get;
            set;
        }
        #endregion
        #region Code
        /// <summary>
        /// Code
        /// </summary>
        [LogicName("购货客户编码")]
        public string Code
        {
            // Read directly from Buyer.Code.
            get;
            set;
        }
        #endregion
        #region Staff_ID
        /// <summary>
        /// Staff_ID
        /// </summary>
        [DFPrompt("销售人员")]
        [LogicName("销售人员ID")]
        public long? Staff_ID
        {
            // Holds the buyer's Staff_ID. Staff_Name and Staff_Organization_ID are looked up from
            // Staff through this key.
            get;
            set;
        }
        #endregion
        #region Staff_Name
        /// <summary>
        /// Staff_Name
        /// </summary>
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.Staff), "Name")]
        [LogicName("销售人员名称")]
        [DFPrompt("销售人员")]
        [Join("Staff_ID", "ID")]
        public string Staff_Name
        {
            // Not selected in CreateView. Join(Staff_ID, ID) and ReferenceTo(Staff, Name) declare
            // that the value comes from the Staff row whose ID equals this row's Staff_ID.
            get;
            set;
        }
        #endregion
        #region Staff_Organization_ID
        /// <summary>
        /// Staff_Organization_ID
        /// </summary>
        [Join("Staff_ID", "ID")]
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.Staff), "Organization_ID")]
        public long? Staff_Organization_ID
        {
            // Holds the Organization_ID of the same Staff row used for Staff_Name, reached through
            // the same Staff_ID join.
            get;
            set;
        }
        #endregion
        #region Dept_ID
        /// <summary>
        /// Dept_ID
        /// </summary>
        [LogicName("部门ID")]
        [DFPrompt("销售部门")]
        public long? Dept_ID
        {
            // Holds the buyer's Dept_ID. It is the key for Dept_Name, Dept_Organization_ID and the
            // Dept tree-level properties.
            get;
            set;
        }
        #endregion
        #region Dept_Name
        /// <summary>
        /// Dept_Name
        /// </summary>
        [DFPrompt("销售部门")]
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.Dept), "Name")]
        [Join("Dept_ID", "ID")]
        [LogicName("部门名称")]
        public string Dept_Name
        {
            // Takes Dept.Name for this row's Dept_ID through the Join and ReferenceTo pair, not
            // from the CreateView select list.
            get;
            set;
        }
        #endregion
        #region Dept_Organization_ID
        /// <summary>
        /// Dept_Organization_ID
        /// </summary>
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.Dept), "Organization_ID")]
        [Join("Dept_ID", "ID")]
        public long? Dept_Organization_ID
        {
            // Holds the Organization_ID of the Dept row matched on Dept_ID.
            get;
            set;
        }
        #endregion
        #region BuyerClass_ID
        /// <summary>
        /// BuyerClass_ID
        /// </summary>
        [DFPrompt("客户分类")]
        [LogicName("客户分类ID")]
        public long? BuyerClass_ID
        {
            // Holds the buyer's BuyerClass_ID. It is the key for BuyerClass_Name and the
            // BuyerClass tree-level properties.
            get;
            set;
        }
        #endregion
        #region BuyerClass_Name
        /// <summary>
        /// BuyerClass_Name
        /// </summary>
        [ReferenceTo(typeof(FendaVan.Sale.BO.BuyerClass), "Name")]
        [Join("BuyerClass_ID", "ID")]
        [DFPrompt("客户分类")]
        [LogicName("客户分类名称")]
        public string BuyerClass_Name
        {
            // Takes BuyerClass.Name for this row's BuyerClass_ID through the declared join.
            get;
            set;
        }
        #endregion
        #region Zone_ID
        /// <summary>
        /// Zone_ID
        /// </summary>
        [LogicName("销售地区ID")]
        [DFPrompt("销售地区")]
        public long? Zone_ID
        {
            // Holds the buyer's Zone_ID. It is the key for Zone_Name and the Zone tree-level
            // properties.
            get;
            set;
        }
        #endregion
        #region Zone_Name
        /// <summary>
        /// Zone_Name
        /// </summary>
        [DFPrompt("销售地区")]
        [ReferenceTo(typeof(FendaVan.Sale.BO.Zone), "Name")]
        [Join("Zone_ID", "ID")]
        [LogicName("销售地区名称")]
        public string Zone_Name
        {
            // Takes Zone.Name for this row's Zone_ID through the declared join.
            get;
            set;
        }
        #endregion
        #region Money
        /// <summary>
        /// Money
        /// </summary>
        [LogicName("上次订货金额")]
        public Money<金额>? Money
        {
            // Holds the summed order Money from the joined view for this buyer's OrderTime. It is
            // empty when the buyer has no joined row.
            get;
            set;
        }
        #endregion
        #region Zone_TreeDeep1ID
        /// <summary>
        /// Zone_TreeDeep1ID
        /// </summary>
        [ReferenceTo(typeof(FendaVan.Sale.BO.Zone), "TreeDeep1ID")]
        [Join("Zone_ID", "ID")]
        public long? Zone_TreeDeep1ID
        {
            // Reads Zone's TreeDeep1ID column through the Zone_ID join. TreeDeep2ID through
            // TreeDeep8ID below each read the Zone column of the matching number in the same way.
            get;
            set;
        }
        #endregion
        #region Zone_TreeDeep1Name
        /// <summary>
        /// Zone_TreeDeep1Name
        /// </summary>
        [LogicName("销售地区")]
        [ReferenceTo(typeof(FendaVan.Sale.BO.Zone), "Name")]
        [Join("Zone_ID", "ID")]
        public string Zone_TreeDeep1Name
        {
            // Declared with ReferenceTo(Zone, Name) over the Zone_ID join, the same pair of
            // attributes as Zone_Name. The TreeDeep2Name through TreeDeep8Name properties repeat
            // this declaration.
            get;
            set;
        }
        #endregion
        #region Zone_TreeDeep2ID
        /// <summary>
        /// Zone_TreeDeep2ID
        /// </summary>
        [Join("Zone_ID", "ID")]
        [ReferenceTo(typeof(FendaVan.Sale.BO.Zone), "TreeDeep2ID")]
        public long? Zone_TreeDeep2ID
        {
            // Reads Zone's TreeDeep2ID through the Zone_ID join.
            get;
            set;
        }
        #endregion
        #region Zone_TreeDeep2Name
        /// <summary>
        /// Zone_TreeDeep2Name
        /// </summary>
        [ReferenceTo(typeof(FendaVan.Sale.BO.Zone), "Name")]
        [LogicName("销售地区")]
        [Join("Zone_ID", "ID")]
        public string Zone_TreeDeep2Name
        {
            get;
            set;
        }
        #endregion
        #region Zone_TreeDeep3ID
        /// <summary>
        /// Zone_TreeDeep3ID
        /// </summary>
        [ReferenceTo(typeof(FendaVan.Sale.BO.Zone), "TreeDeep3ID")]
        [Join("Zone_ID", "ID")]
        public long? Zone_TreeDeep3ID
        {
            get;
            set;
        }
        #endregion
        #region Zone_TreeDeep3Name
        /// <summary>
        /// Zone_TreeDeep3Name
        /// </summary>
        [Join("Zone_ID", "ID")]
        [LogicName("销售地区")]
        [ReferenceTo(typeof(FendaVan.Sale.BO.Zone), "Name")]
        public string Zone_TreeDeep3Name
        {
            get;
            set;
        }
        #endregion
        #region Zone_TreeDeep4ID
        /// <summary>
        /// Zone_TreeDeep4ID
        /// </summary>
        [Join("Zone_ID", "ID")]
        [ReferenceTo(typeof(FendaVan.Sale.BO.Zone), "TreeDeep4ID")]
        public long? Zone_TreeDeep4ID
        {
            get;
            set;
        }
        #endregion
        #region Zone_TreeDeep4Name
        /// <summary>
        /// Zone_TreeDeep4Name
        /// </summary>
        [Join("Zone_ID", "ID")]
        [ReferenceTo(typeof(FendaVan.Sale.BO.Zone), "Name")]
        [LogicName("销售地区")]
        public string Zone_TreeDeep4Name
        {
            get;
            set;
        }
        #endregion
        #region Zone_TreeDeep5ID
        /// <summary>
        /// Zone_TreeDeep5ID
        /// </summary>
        [Join("Zone_ID", "ID")]
        [ReferenceTo(typeof(FendaVan.Sale.BO.Zone), "TreeDeep5ID")]
        public long? Zone_TreeDeep5ID
        {
            get;
            set;
        }
        #endregion
        #region Zone_TreeDeep5Name
        /// <summary>
        /// Zone_TreeDeep5Name
        /// </summary>
        [Join("Zone_ID", "ID")]
        [LogicName("销售地区")]
        [ReferenceTo(typeof(FendaVan.Sale.BO.Zone), "Name")]
        public string Zone_TreeDeep5Name
        {
            get;
            set;
        }
        #endregion
        #region Zone_TreeDeep6ID
        /// <summary>
        /// Zone_TreeDeep6ID
        /// </summary>
        [Join("Zone_ID", "ID")]
        [ReferenceTo(typeof(FendaVan.Sale.BO.Zone), "TreeDeep6ID")]
        public long? Zone_TreeDeep6ID
        {
            get;
            set;
        }
        #endregion
        #region Zone_TreeDeep6Name
        /// <summary>
        /// Zone_TreeDeep6Name
        /// </summary>
        [ReferenceTo(typeof(FendaVan.Sale.BO.Zone), "Name")]
        [LogicName("销售地区")]
        [Join("Zone_ID", "ID")]
        public string Zone_TreeDeep6Name
        {
            get;
            set;
        }
        #endregion
        #region Zone_TreeDeep7ID
        /// <summary>
        /// Zone_TreeDeep7ID
        /// </summary>
        [Join("Zone_ID", "ID")]
        [ReferenceTo(typeof(FendaVan.Sale.BO.Zone), "TreeDeep7ID")]
        public long? Zone_TreeDeep7ID
        {
            get;
            set;
        }
        #endregion
        #region Zone_TreeDeep7Name
        /// <summary>
        /// Zone_TreeDeep7Name
        /// </summary>
        [LogicName("销售地区")]
        [ReferenceTo(typeof(FendaVan.Sale.BO.Zone), "Name")]
        [Join("Zone_ID", "ID")]
        public string Zone_TreeDeep7Name
        {
            get;
            set;
        }
        #endregion
        #region Zone_TreeDeep8ID
        /// <summary>
        /// Zone_TreeDeep8ID
        /// </summary>
        [Join("Zone_ID", "ID")]
        [ReferenceTo(typeof(FendaVan.Sale.BO.Zone), "TreeDeep8ID")]
        public long? Zone_TreeDeep8ID
        {
            // Reads Zone's TreeDeep8ID, the last Zone tree level declared on this view.
            get;
            set;
        }
        #endregion
        #region Zone_TreeDeep8Name
        /// <summary>
        /// Zone_TreeDeep8Name
        /// </summary>
        [ReferenceTo(typeof(FendaVan.Sale.BO.Zone), "Name")]
        [LogicName("销售地区")]
        [Join("Zone_ID", "ID")]
        public string Zone_TreeDeep8Name
        {
            get;
            set;
        }
        #endregion
        #region BuyerClass_TreeDeep1ID
        /// <summary>
        /// BuyerClass_TreeDeep1ID
        /// </summary>
        [ReferenceTo(typeof(FendaVan.Sale.BO.BuyerClass), "TreeDeep1ID")]
        [Join("BuyerClass_ID", "ID")]
        public long? BuyerClass_TreeDeep1ID
        {
            // Reads BuyerClass's TreeDeep1ID through the BuyerClass_ID join. TreeDeep2ID through
            // TreeDeep8ID follow the same pattern.
            get;
            set;
        }
        #endregion
        #region BuyerClass_TreeDeep1Name
        /// <summary>
        /// BuyerClass_TreeDeep1Name
        /// </summary>
        [ReferenceTo(typeof(FendaVan.Sale.BO.BuyerClass), "Name")]
        [LogicName("客户分类")]
        [Join("BuyerClass_ID", "ID")]
        public string BuyerClass_TreeDeep1Name
        {
            // Declared with ReferenceTo(BuyerClass, Name) over the BuyerClass_ID join, the same
            // attributes as BuyerClass_Name. The TreeDeep2Name through TreeDeep8Name properties
            // repeat this declaration.
            get;
            set;
        }
        #endregion
        #region BuyerClass_TreeDeep2ID
        /// <summary>
        /// BuyerClass_TreeDeep2ID
        /// </summary>
        [Join("BuyerClass_ID", "ID")]
        [ReferenceTo(typeof(FendaVan.Sale.BO.BuyerClass), "TreeDeep2ID")]
        public long? BuyerClass_TreeDeep2ID
        {
            get;
            set;
        }
        #endregion
        #region BuyerClass_TreeDeep2Name
        /// <summary>
        /// BuyerClass_TreeDeep2Name
        /// </summary>
        [LogicName("客户分类")]
        [ReferenceTo(typeof(FendaVan.Sale.BO.BuyerClass), "Name")]
        [Join("BuyerClass_ID", "ID")]
        public string BuyerClass_TreeDeep2Name
        {
            get;
            set;
        }
        #endregion
        #region BuyerClass_TreeDeep3ID
        /// <summary>
        /// BuyerClass_TreeDeep3ID
        /// </summary>
        [Join("BuyerClass_ID", "ID")]
        [ReferenceTo(typeof(FendaVan.Sale.BO.BuyerClass), "TreeDeep3ID")]
        public long? BuyerClass_TreeDeep3ID
        {
            get;
            set;
        }
        #endregion
        #region BuyerClass_TreeDeep3Name
        /// <summary>
        /// BuyerClass_TreeDeep3Name
        /// </summary>
        [ReferenceTo(typeof(FendaVan.Sale.BO.BuyerClass), "Name")]
        [LogicName("客户分类")]
        [Join("BuyerClass_ID", "ID")]
        public string BuyerClass_TreeDeep3Name
        {
            get;
            set;
        }
        #endregion
        #region BuyerClass_TreeDeep4ID
        /// <summary>
        /// BuyerClass_TreeDeep4ID
        /// </summary>
        [ReferenceTo(typeof(FendaVan.Sale.BO.BuyerClass), "TreeDeep4ID")]
        [Join("BuyerClass_ID", "ID")]
        public long? BuyerClass_TreeDeep4ID
        {
            get;
            set;
        }
        #endregion
        #region BuyerClass_TreeDeep4Name
        /// <summary>
        /// BuyerClass_TreeDeep4Name
        /// </summary>
        [Join("BuyerClass_ID", "ID")]
        [LogicName("客户分类")]
        [ReferenceTo(typeof(FendaVan.Sale.BO.BuyerClass), "Name")]
        public string BuyerClass_TreeDeep4Name
        {
            get;
            set;
        }
        #endregion
        #region BuyerClass_TreeDeep5ID
        /// <summary>
        /// BuyerClass_TreeDeep5ID
        /// </summary>
        [ReferenceTo(typeof(FendaVan.Sale.BO.BuyerClass), "TreeDeep5ID")]
        [Join("BuyerClass_ID", "ID")]
        public long? BuyerClass_TreeDeep5ID
        {
            get;
            set;
        }
        #endregion
        #region BuyerClass_TreeDeep5Name
        /// <summary>
        /// BuyerClass_TreeDeep5Name
        /// </summary>
        [ReferenceTo(typeof(FendaVan.Sale.BO.BuyerClass), "Name")]
        [Join("BuyerClass_ID", "ID")]
        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep5Name
        {
            get;
            set;
        }
        #endregion
        #region BuyerClass_TreeDeep6ID
        /// <summary>
        /// BuyerClass_TreeDeep6ID
        /// </summary>
        [Join("BuyerClass_ID", "ID")]
        [ReferenceTo(typeof(FendaVan.Sale.BO.BuyerClass), "TreeDeep6ID")]
        public long? BuyerClass_TreeDeep6ID
        {
            get;
            set;
        }
        #endregion
        #region BuyerClass_TreeDeep6Name
        /// <summary>
        /// BuyerClass_TreeDeep6Name
        /// </summary>
        [Join("BuyerClass_ID", "ID")]
        [LogicName("客户分类")]
        [ReferenceTo(typeof(FendaVan.Sale.BO.BuyerClass), "Name")]
        public string BuyerClass_TreeDeep6Name
        {
            get;
            set;
        }
        #endregion
        #region BuyerClass_TreeDeep7ID
        /// <summary>
        /// BuyerClass_TreeDeep7ID
        /// </summary>
        [Join("BuyerClass_ID", "ID")]
        [ReferenceTo(typeof(FendaVan.Sale.BO.BuyerClass), "TreeDeep7ID")]
        public long? BuyerClass_TreeDeep7ID
        {
            get;
            set;
        }
        #endregion
        #region BuyerClass_TreeDeep7Name
        /// <summary>
        /// BuyerClass_TreeDeep7Name
        /// </summary>
        [Join("BuyerClass_ID", "ID")]
        [ReferenceTo(typeof(FendaVan.Sale.BO.BuyerClass), "Name")]
        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep7Name
        {
            get;
            set;
        }
        #endregion
        #region BuyerClass_TreeDeep8ID
        /// <summary>
        /// BuyerClass_TreeDeep8ID
        /// </summary>
        [ReferenceTo(typeof(FendaVan.Sale.BO.BuyerClass), "TreeDeep8ID")]
        [Join("BuyerClass_ID", "ID")]
        public long? BuyerClass_TreeDeep8ID
        {
            // Reads BuyerClass's TreeDeep8ID, the last BuyerClass tree level declared on this
            // view.
            get;
            set;
        }
        #endregion
        #region BuyerClass_TreeDeep8Name
        /// <summary>
        /// BuyerClass_TreeDeep8Name
        /// </summary>
        [LogicName("客户分类")]
        [ReferenceTo(typeof(FendaVan.Sale.BO.BuyerClass), "Name")]
        [Join("BuyerClass_ID", "ID")]
        public string BuyerClass_TreeDeep8Name
        {
            get;
            set;
        }
        #endregion
        #region Dept_TreeDeep1ID
        /// <summary>
        /// Dept_TreeDeep1ID
        /// </summary>
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.Dept), "TreeDeep1ID")]
        [Join("Dept_ID", "ID")]
        public long? Dept_TreeDeep1ID
        {
            // Reads Dept's TreeDeep1ID through the Dept_ID join. TreeDeep2ID through TreeDeep8ID
            // follow the same pattern.
            get;
            set;
        }
        #endregion
        #region Dept_TreeDeep1Name
        /// <summary>
        /// Dept_TreeDeep1Name
        /// </summary>
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.Dept), "Name")]
        [Join("Dept_ID", "ID")]
        [LogicName("销售部门")]
        public string Dept_TreeDeep1Name
        {
            // Declared with ReferenceTo(Dept, Name) over the Dept_ID join, the same attributes as
            // Dept_Name. The TreeDeep2Name through TreeDeep8Name properties repeat this
            // declaration.
            get;
            set;
        }
        #endregion
        #region Dept_TreeDeep2ID
        /// <summary>
        /// Dept_TreeDeep2ID
        /// </summary>
        [Join("Dept_ID", "ID")]
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.Dept), "TreeDeep2ID")]
        public long? Dept_TreeDeep2ID
        {
            get;
            set;
        }
        #endregion
        #region Dept_TreeDeep2Name
        /// <summary>
        /// Dept_TreeDeep2Name
        /// </summary>
        [LogicName("销售部门")]
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.Dept), "Name")]
        [Join("Dept_ID", "ID")]
        public string Dept_TreeDeep2Name
        {
            get;
            set;
        }
        #endregion
        #region Dept_TreeDeep3ID
        /// <summary>
        /// Dept_TreeDeep3ID
        /// </summary>
        [Join("Dept_ID", "ID")]
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.Dept), "TreeDeep3ID")]
        public long? Dept_TreeDeep3ID
        {
            get;
            set;
        }
        #endregion
        #region Dept_TreeDeep3Name
        /// <summary>
        /// Dept_TreeDeep3Name
        /// </summary>
        [LogicName("销售部门")]
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.Dept), "Name")]
        [Join("Dept_ID", "ID")]
        public string Dept_TreeDeep3Name
        {
            get;
            set;
        }
        #endregion
        #region Dept_TreeDeep4ID
        /// <summary>
        /// Dept_TreeDeep4ID
        /// </summary>
        [Join("Dept_ID", "ID")]
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.Dept), "TreeDeep4ID")]
        public long? Dept_TreeDeep4ID
        {
            get;
            set;
        }
        #endregion
        #region Dept_TreeDeep4Name
        /// <summary>
        /// Dept_TreeDeep4Name
        /// </summary>
        [Join("Dept_ID", "ID")]
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.Dept), "Name")]
        [LogicName("销售部门")]
        public string Dept_TreeDeep4Name
        {
            get;
            set;
        }
        #endregion
        #region Dept_TreeDeep5ID
        /// <summary>
        /// Dept_TreeDeep5ID
        /// </summary>
        [Join("Dept_ID", "ID")]
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.Dept), "TreeDeep5ID")]
        public long? Dept_TreeDeep5ID
        {
            get;
            set;
        }
        #endregion
        #region Dept_TreeDeep5Name
        /// <summary>
        /// Dept_TreeDeep5Name
        /// </summary>
        [Join("Dept_ID", "ID")]
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.Dept), "Name")]
        [LogicName("销售部门")]
        public string Dept_TreeDeep5Name
        {
            get;
            set;
        }
        #endregion
        #region Dept_TreeDeep6ID
        /// <summary>
        /// Dept_TreeDeep6ID
        /// </summary>
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.Dept), "TreeDeep6ID")]
        [Join("Dept_ID", "ID")]
        public long? Dept_TreeDeep6ID
        {
            get;
            set;
        }
        #endregion
        #region Dept_TreeDeep6Name
        /// <summary>
        /// Dept_TreeDeep6Name
        /// </summary>
        [Join("Dept_ID", "ID")]
        [LogicName("销售部门")]
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.Dept), "Name")]
        public string Dept_TreeDeep6Name
        {
            get;
            set;
        }
        #endregion
        #region Dept_TreeDeep7ID
        /// <summary>
        /// Dept_TreeDeep7ID
        /// </summary>
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.Dept), "TreeDeep7ID")]
        [Join("Dept_ID", "ID")]
        public long? Dept_TreeDeep7ID
        {
            get;
            set;
        }
        #endregion
        #region Dept_TreeDeep7Name
        /// <summary>
        /// Dept_TreeDeep7Name
        /// </summary>
        [Join("Dept_ID", "ID")]
        [LogicName("销售部门")]
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.Dept), "Name")]
        public string Dept_TreeDeep7Name
        {
            get;
            set;
        }
        #endregion
        #region Dept_TreeDeep8ID
        /// <summary>
        /// Dept_TreeDeep8ID
        /// </summary>
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.Dept), "TreeDeep8ID")]
        [Join("Dept_ID", "ID")]
        public long? Dept_TreeDeep8ID
        {
            // Reads Dept's TreeDeep8ID, the last Dept tree level declared on this view.
            get;
            set;
        }
        #endregion
        #region Dept_TreeDeep8Name
        /// <summary>
        /// Dept_TreeDeep8Name
        /// </summary>
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.Dept), "Name")]
        [LogicName("销售部门")]
        [Join("Dept_ID", "ID")]
        public string Dept_TreeDeep8Name
        {
            // Like the other Dept TreeDeep Name properties, declared with ReferenceTo(Dept, Name)
            // over the Dept_ID join.
            get;
            set;
        }
        #endregion
    }
    #endregion
}
