/*
 * Builds a per-customer shipment summary view over Buyer rows whose Available flag is true.
 * CreateView assembles one outer query on Buyer with two correlated subqueries on SaleOutStore.
 * The first takes the customer's latest LoadTime among shipments in state 已审核 or 已完毕, and the
 * second takes the Money of a shipment at that same LoadTime, so the second nests the first. After
 * building, a raw SQL column counts the days since the latest shipment. Properties without a
 * selected column get their values through Join and ReferenceTo attributes to Staff, Dept,
 * BuyerClass and Zone, including eight tree-level ID and name pairs for each of Zone, BuyerClass
 * and Dept.
 */
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using Forks.Utils;
using Forks.Utils.Data;
using FendaVan.Sale.BO;
using FendaVan.WebPluginFramework;
using FendaVan.WPFFrameworks; 
using DomainObjects2 = Forks.EnterpriseServices.DomainObjects2;
using 单据状态 = FendaVan.WPFFrameworks.NameValueTemplate.单据状态;

namespace QUASALIA.Report.BO.Views
{
    [MapToView]
    [LogicName("未发货客户统计")]
    [DFClass]
    public class UnLoadGoodsStatistic_View : ICreateView
    {
        /// <summary>
        /// Returns the built SQL DOM for the view. The outer DQueryDom is created before the
        /// subqueries' conditions because those conditions reference its root alias to tie each
        /// subquery to the current Buyer row.
        /// </summary>
        public ISqlDom CreateView()
        {
            JoinAlias buyerAlias = new JoinAlias("Buyer", typeof(Buyer));
            JoinAlias saleOutStorAlias = new JoinAlias("SaleOutStore",typeof(SaleOutStore));
             // This is a separate alias object for the second subquery, so moneyDom gets its own
             // root source instead of sharing subSelectDom's, even though both carry the name
             // SaleOutStore.
             JoinAlias saleOutStorAlias2 = new JoinAlias("SaleOutStore",typeof(SaleOutStore));
             
            DQueryDom selectBuyerDom=new DQueryDom(buyerAlias);
            DQueryDom subSelectDom = new DQueryDom(saleOutStorAlias);
            // Max over the correlated rows yields one LoadTime per customer, or null when the
            // customer has no matching shipment.
            subSelectDom.Columns.Add(DQSelectColumn.Max("LoadTime"));
            // Correlates the subquery: SaleOutStore.Buyer_ID must equal the ID of the outer Buyer
            // row, so the Max is computed per customer.
            subSelectDom.Where.Conditions.Add(DQCondition.EQ(subSelectDom.From.RootSource.Alias, "Buyer_ID", selectBuyerDom.From.RootSource.Alias, "ID"));
            // Only shipments in state 已审核 or 已完毕 count. The same pair is repeated in moneyDom so
            // that both subqueries look at the same shipment set.
            subSelectDom.Where.Conditions.Add(DQCondition.Or(DQCondition.EQ("BillState", 单据状态.已审核),DQCondition.EQ("BillState", 单据状态.已完毕)));

            DQueryDom moneyDom = new DQueryDom(saleOutStorAlias2); 
            // Several qualifying shipments may share the latest LoadTime. Top(1) keeps the
            // subquery to a single value so it can serve as a column, and with no ordering the
            // database decides which row is picked among ties.
            moneyDom.Range = SelectRange.Top(1);
            moneyDom.Columns.Add(DQSelectColumn.Field("Money", moneyDom.From.RootSource.Alias));
            moneyDom.Where.Conditions.Add(DQCondition.EQ(moneyDom.From.RootSource.Alias, "Buyer_ID", selectBuyerDom.From.RootSource.Alias, "ID"));
            // Matches shipments whose LoadTime equals subSelectDom's result for this customer. For
            // example, loads at 10:00 for 500 and at 15:00 for 800 give a Max of 15:00, so Money
            // is 800. When the Max is null the equality is never true and Money is null.
            moneyDom.Where.Conditions.Add(DQCondition.EQ(DQExpression.Field(moneyDom.From.RootSource.Alias, "LoadTime"), DQExpression.SubQuery(subSelectDom)));
            moneyDom.Where.Conditions.Add(DQCondition.Or(DQCondition.EQ("BillState", 单据状态.已审核),DQCondition.EQ("BillState", 单据状态.已完毕)));

            // The third argument renames the column so that the result column names match the
            // Buyer_ID, Buyer_Name and Buyer_Code properties.
            selectBuyerDom.Columns.Add(DQSelectColumn.Field("ID",buyerAlias,"Buyer_ID"));
            selectBuyerDom.Columns.Add(DQSelectColumn.Field("Name",buyerAlias,"Buyer_Name"));
            selectBuyerDom.Columns.Add(DQSelectColumn.Field("Code",buyerAlias,"Buyer_Code"));
            // Staff_ID, Dept_ID, BuyerClass_ID and Zone_ID keep their names. The Join attributes
            // on the name and tree properties use these columns as their keys.
            selectBuyerDom.Columns.Add(DQSelectColumn.Field("Staff_ID",buyerAlias));
            selectBuyerDom.Columns.Add(DQSelectColumn.Field("Dept_ID",buyerAlias));
            selectBuyerDom.Columns.Add(DQSelectColumn.Field("BuyerClass_ID",buyerAlias));
            selectBuyerDom.Columns.Add(DQSelectColumn.Field("Zone_ID",buyerAlias));
            // Outer column named LoadTime. A customer with no qualifying shipment gets a null here.
            selectBuyerDom.Columns.Add(DQSelectColumn.SubQuery(subSelectDom,"LoadTime"));
            // This column holds the Money of the latest qualifying shipment, taken from moneyDom
            // and exposed as column Money.
            selectBuyerDom.Columns.Add(DQSelectColumn.SubQuery(moneyDom,"Money"));
            // Customers whose Available flag is not true are left out of the view entirely, even
            // if they have shipments.
            selectBuyerDom.Where.Conditions.Add(DQCondition.EQ(buyerAlias, "Available", true));
            // Build turns the DQueryDom into a SQL DOM for the given provider and DBMS. The raw
            // column below is added to the resulting SelectDom's Columns, not to the DQueryDom, so
            // it has to come after this call.
            SelectDom selectDom = selectBuyerDom.Build(DbProviderType.AseManaged520,DbmsType.SQL2005) as SelectDom;
            // Adds column LoadSpace as the number of days from the customer's latest LoadTime to
            // the current server date, or null when no row matches. DATEDIFF with day counts date
            // boundaries crossed, so a load at 23:00 yesterday gives 1 at 01:00 today. Its filter
            // is BillState<>0, not the 已审核/已完毕 pair, so it can include shipments that LoadTime
            // does not. [Buyer].[ID] is written by hand and matches the name given to buyerAlias,
            // so changing one without the other breaks the correlation.
            selectDom.Columns.AddExpression(@"(SELECT DATEDIFF(day, MAX([SaleOutStore].[LoadTime]), getdate())  
                                         FROM [Sale_SaleOutStore] [SaleOutStore] 
                                         WHERE [SaleOutStore].[Buyer_ID]=[Buyer].[ID] AND [SaleOutStore].[BillState]<>0)", "LoadSpace");
            return selectDom;
        }

        #region Properties

        /// <summary>
        /// Matches the column name given to the LoadTime subquery; keep the two names in step.
        /// </summary>
        [LogicName("日期")]
        public System.Nullable<System.DateTime> LoadTime
        {
            get;
            set;
        }

        /// <summary>
        /// Holds the int from the DATEDIFF expression. It is null when the customer has no shipment
        /// with BillState&lt;&gt;0, since MAX over no rows is null.
        /// </summary>
        [LogicName("发货间隔时间")]
        public System.Nullable<System.Int32> LoadSpace
        {
            get;
            set;
        }

        /// <summary>
        /// Non-nullable because it comes from Buyer.ID, which every row of the view has since the
        /// query starts from Buyer.
        /// </summary>
        [DFPrompt("购货客户")]
        [LogicName("购货客户ID")]
        public System.Int64 Buyer_ID
        {
            get;
            set;
        }

        [LogicName("购货客户名称")]
        public System.String Buyer_Name
        {
            get;
            set;
        }

        [LogicName("购货客户编码")]
        public System.String Buyer_Code
        {
            get;
            set;
        }

        /// <summary>
        /// Staff_ID from Buyer is the join key for Staff_Name and Staff_Organization_ID.
        /// </summary>
        [DFPrompt("销售人员")]
        [LogicName("销售人员ID")]
        public System.Nullable<System.Int64> Staff_ID
        {
            get;
            set;
        }

        /// <summary>
        /// This is not a selected column: the Join attribute pairs this view's Staff_ID with
        /// Staff.ID, and ReferenceTo names the Staff field Name to read.
        /// </summary>
        [LogicName("销售人员名称")]
        [DFPrompt("销售人员")]
        [DomainObjects2.Join("Staff_ID", "ID")] 
        [DomainObjects2.ReferenceTo(typeof(FendaVan.WPFFrameworks.Staff), "Name")]
        public  System.String Staff_Name  { get; set; }

        /// <summary>
        /// Uses the same Staff join, reading Organization_ID instead of Name.
        /// </summary>
        [DomainObjects2.Join("Staff_ID", "ID")] 
        [DomainObjects2.ReferenceTo(typeof(FendaVan.WPFFrameworks.Staff), "Organization_ID")]
        public  System.Nullable<System.Int64> Staff_Organization_ID  { get; set; }

        [DFPrompt("销售部门")]
        [LogicName("部门ID")]
        public System.Nullable<System.Int64> Dept_ID
        {
            get;
            set;
        }

        [LogicName("部门名称")]
        [DFPrompt("销售部门")]
        [DomainObjects2.Join("Dept_ID", "ID")] 
        [DomainObjects2.ReferenceTo(typeof(FendaVan.WPFFrameworks.Dept), "Name")]
        public  System.String Dept_Name  { get; set; }

        /// <summary>
        /// Reads Dept's Organization_ID through the Dept_ID join, alongside the one read from
        /// Staff.
        /// </summary>
        [DomainObjects2.Join("Dept_ID", "ID")] 
        [DomainObjects2.ReferenceTo(typeof(FendaVan.WPFFrameworks.Dept), "Organization_ID")]
        public  System.Nullable<System.Int64> Dept_Organization_ID  { get; set; }

        /// <summary>
        /// BuyerClass_ID is the key for BuyerClass_Name and for the first hop of the BuyerClass
        /// tree pairs below.
        /// </summary>
        [DFPrompt("客户分类")]
        [LogicName("客户分类ID")]
        public System.Nullable<System.Int64> BuyerClass_ID
        {
            get;
            set;
        }

        [LogicName("客户分类名称")]
        [DFPrompt("客户分类")]
        [DomainObjects2.Join("BuyerClass_ID", "ID")] 
        [DomainObjects2.ReferenceTo(typeof(FendaVan.Sale.BO.BuyerClass), "Name")]
        public  System.String BuyerClass_Name  { get; set; }

        [DFPrompt("销售地区")]
        [LogicName("销售地区ID")]
        public System.Nullable<System.Int64> Zone_ID
        {
            get;
            set;
        }

        [LogicName("销售地区名称")]
        [DFPrompt("销售地区")]
        [DomainObjects2.Join("Zone_ID", "ID")] 
        [DomainObjects2.ReferenceTo(typeof(FendaVan.Sale.BO.Zone), "Name")]
        public System.String Zone_Name
        {
            get;
            set;
        }

        /// <summary>
        /// Nullable because moneyDom returns no row when no shipment matches the latest LoadTime,
        /// which includes customers with no qualifying shipment.
        /// </summary>
        [LogicName("上次发货金额")]
        public System.Nullable<Money<金额>> Money
        {
            get;
            set;
        }

        /// <summary>
        /// Zone tree levels come in pairs: a TreeDeepN ID read from the customer's Zone, then that
        /// ID joined back to Zone to read the level's Name. The pattern repeats for N from 1 to 8.
        /// </summary>
        [DomainObjects2.Join("Zone_ID", "ID")] 
        [DomainObjects2.ReferenceTo(typeof(FendaVan.Sale.BO.Zone), "TreeDeep1ID")]
        public  System.Nullable<System.Int64> Zone_TreeDeep1ID  { get; set; }

        /// <summary>
        /// Joined through Zone_TreeDeep1ID to Zone "Name".
        /// </summary>
        [DomainObjects2.Join("Zone_TreeDeep1ID", "ID")] 
        [DomainObjects2.ReferenceTo(typeof(FendaVan.Sale.BO.Zone), "Name")]
        public  System.String Zone_TreeDeep1Name  { get; set; }

        [DomainObjects2.Join("Zone_ID", "ID")] 
        [DomainObjects2.ReferenceTo(typeof(FendaVan.Sale.BO.Zone), "TreeDeep2ID")]
        public  System.Nullable<System.Int64> Zone_TreeDeep2ID  { get; set; }

        /// <summary>
        /// This is a chained join: its key is Zone_TreeDeep2ID, not Zone_ID, so the name depends on
        /// the level ID declared just above it.
        /// </summary>
        [DomainObjects2.Join("Zone_TreeDeep2ID", "ID")] 
        [DomainObjects2.ReferenceTo(typeof(FendaVan.Sale.BO.Zone), "Name")]
        public  System.String Zone_TreeDeep2Name  { get; set; }

        [DomainObjects2.Join("Zone_ID", "ID")] 
        [DomainObjects2.ReferenceTo(typeof(FendaVan.Sale.BO.Zone), "TreeDeep3ID")]
        public  System.Nullable<System.Int64> Zone_TreeDeep3ID  { get; set; }

        [DomainObjects2.Join("Zone_TreeDeep3ID", "ID")] 
        [DomainObjects2.ReferenceTo(typeof(FendaVan.Sale.BO.Zone), "Name")]
        public  System.String Zone_TreeDeep3Name  { get; set; }

        [DomainObjects2.Join("Zone_ID", "ID")] 
        [DomainObjects2.ReferenceTo(typeof(FendaVan.Sale.BO.Zone), "TreeDeep4ID")]
        public  System.Nullable<System.Int64> Zone_TreeDeep4ID  { get; set; }

        [DomainObjects2.Join("Zone_TreeDeep4ID", "ID")] 
        [DomainObjects2.ReferenceTo(typeof(FendaVan.Sale.BO.Zone), "Name")]
        public  System.String Zone_TreeDeep4Name  { get; set; }

        [DomainObjects2.Join("Zone_ID", "ID")] 
        [DomainObjects2.ReferenceTo(typeof(FendaVan.Sale.BO.Zone), "TreeDeep5ID")]
        public  System.Nullable<System.Int64> Zone_TreeDeep5ID  { get; set; }

        [DomainObjects2.Join("Zone_TreeDeep5ID", "ID")] 
        [DomainObjects2.ReferenceTo(typeof(FendaVan.Sale.BO.Zone), "Name")]
        public  System.String Zone_TreeDeep5Name  { get; set; }

        [DomainObjects2.Join("Zone_ID", "ID")] 
        [DomainObjects2.ReferenceTo(typeof(FendaVan.Sale.BO.Zone), "TreeDeep6ID")]
        public  System.Nullable<System.Int64> Zone_TreeDeep6ID  { get; set; }

        [DomainObjects2.Join("Zone_TreeDeep6ID", "ID")] 
        [DomainObjects2.ReferenceTo(typeof(FendaVan.Sale.BO.Zone), "Name")]
        public  System.String Zone_TreeDeep6Name  { get; set; }

        [DomainObjects2.Join("Zone_ID", "ID")] 
        [DomainObjects2.ReferenceTo(typeof(FendaVan.Sale.BO.Zone), "TreeDeep7ID")]
        public  System.Nullable<System.Int64> Zone_TreeDeep7ID  { get; set; }

        [DomainObjects2.Join("Zone_TreeDeep7ID", "ID")] 
        [DomainObjects2.ReferenceTo(typeof(FendaVan.Sale.BO.Zone), "Name")]
        public  System.String Zone_TreeDeep7Name  { get; set; }

        [DomainObjects2.Join("Zone_ID", "ID")] 
        [DomainObjects2.ReferenceTo(typeof(FendaVan.Sale.BO.Zone), "TreeDeep8ID")]
        public  System.Nullable<System.Int64> Zone_TreeDeep8ID  { get; set; }

        [DomainObjects2.Join("Zone_TreeDeep8ID", "ID")] 
        [DomainObjects2.ReferenceTo(typeof(FendaVan.Sale.BO.Zone), "Name")]
        public  System.String Zone_TreeDeep8Name  { get; set; }

        /// <summary>
        /// BuyerClass uses the same eight-level pattern as Zone, starting from BuyerClass_ID.
        /// </summary>
        [DomainObjects2.Join("BuyerClass_ID", "ID")] 
        [DomainObjects2.ReferenceTo(typeof(FendaVan.Sale.BO.BuyerClass), "TreeDeep1ID")]
        public  System.Nullable<System.Int64> BuyerClass_TreeDeep1ID  { get; set; }

        [DomainObjects2.Join("BuyerClass_TreeDeep1ID", "ID")] 
        [DomainObjects2.ReferenceTo(typeof(FendaVan.Sale.BO.BuyerClass), "Name")]
        public  System.String BuyerClass_TreeDeep1Name  { get; set; }

        [DomainObjects2.Join("BuyerClass_ID", "ID")] 
        [DomainObjects2.ReferenceTo(typeof(FendaVan.Sale.BO.BuyerClass), "TreeDeep2ID")]
        public  System.Nullable<System.Int64> BuyerClass_TreeDeep2ID  { get; set; }

        [DomainObjects2.Join("BuyerClass_TreeDeep2ID", "ID")] 
        [DomainObjects2.ReferenceTo(typeof(FendaVan.Sale.BO.BuyerClass), "Name")]
        public  System.String BuyerClass_TreeDeep2Name  { get; set; }

        [DomainObjects2.Join("BuyerClass_ID", "ID")] 
        [DomainObjects2.ReferenceTo(typeof(FendaVan.Sale.BO.BuyerClass), "TreeDeep3ID")]
        public  System.Nullable<System.Int64> BuyerClass_TreeDeep3ID  { get; set; }

        [DomainObjects2.Join("BuyerClass_TreeDeep3ID", "ID")] 
        [DomainObjects2.ReferenceTo(typeof(FendaVan.Sale.BO.BuyerClass), "Name")]
        public  System.String BuyerClass_TreeDeep3Name  { get; set; }

        [DomainObjects2.Join("BuyerClass_ID", "ID")] 
        [DomainObjects2.ReferenceTo(typeof(FendaVan.Sale.BO.BuyerClass), "TreeDeep4ID")]
        public  System.Nullable<System.Int64> BuyerClass_TreeDeep4ID  { get; set; }

        [DomainObjects2.Join("BuyerClass_TreeDeep4ID", "ID")] 
        [DomainObjects2.ReferenceTo(typeof(FendaVan.Sale.BO.BuyerClass), "Name")]
        public  System.String BuyerClass_TreeDeep4Name  { get; set; }

        [DomainObjects2.Join("BuyerClass_ID", "ID")] 
        [DomainObjects2.ReferenceTo(typeof(FendaVan.Sale.BO.BuyerClass), "TreeDeep5ID")]
        public  System.Nullable<System.Int64> BuyerClass_TreeDeep5ID  { get; set; }

        [DomainObjects2.Join("BuyerClass_TreeDeep5ID", "ID")] 
        [DomainObjects2.ReferenceTo(typeof(FendaVan.Sale.BO.BuyerClass), "Name")]
        public  System.String BuyerClass_TreeDeep5Name  { get; set; }

        [DomainObjects2.Join("BuyerClass_ID", "ID")] 
        [DomainObjects2.ReferenceTo(typeof(FendaVan.Sale.BO.BuyerClass), "TreeDeep6ID")]
        public  System.Nullable<System.Int64> BuyerClass_TreeDeep6ID  { get; set; }

        [DomainObjects2.Join("BuyerClass_TreeDeep6ID", "ID")] 
        [DomainObjects2.ReferenceTo(typeof(FendaVan.Sale.BO.BuyerClass), "Name")]
        public  System.String BuyerClass_TreeDeep6Name  { get; set; }

        [DomainObjects2.Join("BuyerClass_ID", "ID")] 
        [DomainObjects2.ReferenceTo(typeof(FendaVan.Sale.BO.BuyerClass), "TreeDeep7ID")]
        public  System.Nullable<System.Int64> BuyerClass_TreeDeep7ID  { get; set; }

        [DomainObjects2.Join("BuyerClass_TreeDeep7ID", "ID")] 
        [DomainObjects2.ReferenceTo(typeof(FendaVan.Sale.BO.BuyerClass), "Name")]
        public  System.String BuyerClass_TreeDeep7Name  { get; set; }

        [DomainObjects2.Join("BuyerClass_ID", "ID")] 
        [DomainObjects2.ReferenceTo(typeof(FendaVan.Sale.BO.BuyerClass), "TreeDeep8ID")]
        public  System.Nullable<System.Int64> BuyerClass_TreeDeep8ID  { get; set; }

        [DomainObjects2.Join("BuyerClass_TreeDeep8ID", "ID")] 
        [DomainObjects2.ReferenceTo(typeof(FendaVan.Sale.BO.BuyerClass), "Name")]
        public  System.String BuyerClass_TreeDeep8Name  { get; set; }

        /// <summary>
        /// Dept repeats the pattern, with Dept_ID as the starting key.
        /// </summary>
        [DomainObjects2.Join("Dept_ID", "ID")] 
        [DomainObjects2.ReferenceTo(typeof(FendaVan.WPFFrameworks.Dept), "TreeDeep1ID")]
        public  System.Nullable<System.Int64> Dept_TreeDeep1ID  { get; set; }

        [DomainObjects2.Join("Dept_TreeDeep1ID", "ID")] 
        [DomainObjects2.ReferenceTo(typeof(FendaVan.WPFFrameworks.Dept), "Name")]
        public  System.String Dept_TreeDeep1Name  { get; set; }

        [DomainObjects2.Join("Dept_ID", "ID")] 
        [DomainObjects2.ReferenceTo(typeof(FendaVan.WPFFrameworks.Dept), "TreeDeep2ID")]
        public  System.Nullable<System.Int64> Dept_TreeDeep2ID  { get; set; }

        [DomainObjects2.Join("Dept_TreeDeep2ID", "ID")] 
        [DomainObjects2.ReferenceTo(typeof(FendaVan.WPFFrameworks.Dept), "Name")]
        public  System.String Dept_TreeDeep2Name  { get; set; }

        [DomainObjects2.Join("Dept_ID", "ID")] 
        [DomainObjects2.ReferenceTo(typeof(FendaVan.WPFFrameworks.Dept), "TreeDeep3ID")]
        public  System.Nullable<System.Int64> Dept_TreeDeep3ID  { get; set; }

        [DomainObjects2.Join("Dept_TreeDeep3ID", "ID")] 
        [DomainObjects2.ReferenceTo(typeof(FendaVan.WPFFrameworks.Dept), "Name")]
        public  System.String Dept_TreeDeep3Name  { get; set; }

        [DomainObjects2.Join("Dept_ID", "ID")] 
        [DomainObjects2.ReferenceTo(typeof(FendaVan.WPFFrameworks.Dept), "TreeDeep4ID")]
        public  System.Nullable<System.Int64> Dept_TreeDeep4ID  { get; set; }

        [DomainObjects2.Join("Dept_TreeDeep4ID", "ID")] 
        [DomainObjects2.ReferenceTo(typeof(FendaVan.WPFFrameworks.Dept), "Name")]
        public  System.String Dept_TreeDeep4Name  { get; set; }

        [DomainObjects2.Join("Dept_ID", "ID")] 
        [DomainObjects2.ReferenceTo(typeof(FendaVan.WPFFrameworks.Dept), "TreeDeep5ID")]
        public  System.Nullable<System.Int64> Dept_TreeDeep5ID  { get; set; }

        [DomainObjects2.Join("Dept_TreeDeep5ID", "ID")] 
        [DomainObjects2.ReferenceTo(typeof(FendaVan.WPFFrameworks.Dept), "Name")]
        public  System.String Dept_TreeDeep5Name  { get; set; }

        [DomainObjects2.Join("Dept_ID", "ID")] 
        [DomainObjects2.ReferenceTo(typeof(FendaVan.WPFFrameworks.Dept), "TreeDeep6ID")]
        public  System.Nullable<System.Int64> Dept_TreeDeep6ID  { get; set; }

        [DomainObjects2.Join("Dept_TreeDeep6ID", "ID")] 
        [DomainObjects2.ReferenceTo(typeof(FendaVan.WPFFrameworks.Dept), "Name")]
        public  System.String Dept_TreeDeep6Name  { get; set; }

        [DomainObjects2.Join("Dept_ID", "ID")] 
        [DomainObjects2.ReferenceTo(typeof(FendaVan.WPFFrameworks.Dept), "TreeDeep7ID")]
        public  System.Nullable<System.Int64> Dept_TreeDeep7ID  { get; set; }

        [DomainObjects2.Join("Dept_TreeDeep7ID", "ID")] 
        [DomainObjects2.ReferenceTo(typeof(FendaVan.WPFFrameworks.Dept), "Name")]
        public  System.String Dept_TreeDeep7Name  { get; set; }

        [DomainObjects2.Join("Dept_ID", "ID")] 
        [DomainObjects2.ReferenceTo(typeof(FendaVan.WPFFrameworks.Dept), "TreeDeep8ID")]
        public  System.Nullable<System.Int64> Dept_TreeDeep8ID  { get; set; }

        /// <summary>
        /// This is the deepest Dept level, read through Dept_TreeDeep8ID. None of the three trees
        /// declares a level beyond 8.
        /// </summary>
        [DomainObjects2.Join("Dept_TreeDeep8ID", "ID")] 
        [DomainObjects2.ReferenceTo(typeof(FendaVan.WPFFrameworks.Dept), "Name")]
        public  System.String Dept_TreeDeep8Name  { get; set; }
         

        #endregion 
    }
}
