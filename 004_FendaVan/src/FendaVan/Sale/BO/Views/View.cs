/*
 * Defines two database views of delivered goods quantities, one from account bill detail lines and
 * one from sales-return out-store detail lines. Each class implements ICreateView.CreateView
 * explicitly. It declares JoinAlias objects, joins the detail table to its header, goods, buyer
 * and buyer zone through a DQueryDom, and filters on bill state. It then builds a SQL Server
 * select and appends raw SQL column expressions under fixed aliases. The raw expressions name
 * tables by the alias strings given to JoinAlias, so an alias and every expression that uses it
 * must change together. Many column aliases are shared, but only the bill view adds SystemSign_ID
 * and department columns, and only the return view adds AbsMainUnitNum.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using Forks.Utils.Data;
using FendaVan.Sale.BO;
using FendaVan.WebPluginFramework;
using FendaVan.WPFFrameworks;
using NameValueTemplate = FendaVan.WPFFrameworks.NameValueTemplate;

namespace FendaVan.Sale.BO.Views
{
    #region 自身

    #region 送货差异_销售帐单_视图

    
    /// <summary>
    /// View over account bill detail lines. Its column set is produced only by CreateView below,
    /// and it shares the DeliverGoodsDiff_Union_View base with the sales-return view.
    /// </summary>
    [LogicName("送货差异_销售帐单_视图")]
    [MapToView]
    [DFClass]
    public class DeliverGoodsDiff_AccountBill_View : DeliverGoodsDiff_Union_View, ICreateView
    {
        /// <summary>
        /// Builds the query in two phases: the typed DQueryDom supplies FROM, joins and WHERE, then
        /// the built SelectDom receives raw column expressions. A row survives only if the detail
        /// has its bill, its goods, the bill's buyer, the buyer's zone and the bill's department,
        /// since those five joins are inner. The sixteen level joins never remove rows.
        /// </summary>
        ISqlDom ICreateView.CreateView()
        {
            // The alias strings are reused verbatim inside the raw column expressions below, e.g.
            // accountBill.ArriveTime and Zone.ID. Renaming one here without editing those strings
            // yields SQL that refers to an alias the query does not define.
            var accountBill = new JoinAlias("accountBill", typeof(AccountBill));
            var accountBillDetail = new JoinAlias("accountBillDetail", typeof(AccountBill_Detail));
            var goods = new JoinAlias("goods", typeof(Goods));
            var buyer = new JoinAlias("Buyer", typeof(Buyer));
            var zone = new JoinAlias("Zone", typeof(Zone));
            // Zone1 to Zone8 are separate aliases of the same Zone table, one per tree level,
            // because a table joined several times needs a distinct alias for each join.
            var zone1 = new JoinAlias("Zone1", typeof(Zone));
            var zone2 = new JoinAlias("Zone2", typeof(Zone));
            var zone3 = new JoinAlias("Zone3", typeof(Zone));
            var zone4 = new JoinAlias("Zone4", typeof(Zone));
            var zone5 = new JoinAlias("Zone5", typeof(Zone));
            var zone6 = new JoinAlias("Zone6", typeof(Zone));
            var zone7 = new JoinAlias("Zone7", typeof(Zone));
            var zone8 = new JoinAlias("Zone8", typeof(Zone));

            // Dept resolves the bill's own department, not the buyer's. Dept1 to Dept8 repeat the
            // per-level aliasing used for zones.
            var dept = new JoinAlias("Dept", typeof(Dept));
            var dept1 = new JoinAlias("Dept1", typeof(Dept));
            var dept2 = new JoinAlias("Dept2", typeof(Dept));
            var dept3 = new JoinAlias("Dept3", typeof(Dept));
           
            var dept4 = new JoinAlias("Dept4", typeof(Dept));
            var dept5 = new JoinAlias("Dept5", typeof(Dept));
            var dept6 = new JoinAlias("Dept6", typeof(Dept));
          
            var dept7 = new JoinAlias("Dept7", typeof(Dept));
            var dept8 = new JoinAlias("Dept8", typeof(Dept));

            //账单表
            var dqd = new DQueryDom(accountBillDetail);
            // The detail table is the root, so each output row is one detail line joined out to
            // its header and the related rows.
            dqd.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(accountBill), DQCondition.EQ(accountBillDetail, "AccountBill_ID", accountBill, "ID"));
            dqd.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(goods), DQCondition.EQ(accountBillDetail, "Goods_ID", goods, "ID"));
            dqd.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(buyer), DQCondition.EQ(accountBill, "Buyer_ID", buyer, "ID"));
            // Zone is reached through the buyer, so the zone columns describe the buyer's zone
            // rather than a value stored on the bill.
            dqd.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(zone), DQCondition.EQ(buyer, "Zone_ID", zone, "ID"));
            // Every level join is a left join on the zone's TreeDeepNID. A bill whose zone has
            // no matching row at some of the eight levels stays in the view, because a NULL or
            // dangling level ID leaves a null name instead of removing the row.
            dqd.From.AddJoin(JoinType.Left, new DQDmoSource(zone1), DQCondition.EQ(zone, "TreeDeep1ID", zone1, "ID"));
            dqd.From.AddJoin(JoinType.Left, new DQDmoSource(zone2), DQCondition.EQ(zone, "TreeDeep2ID", zone2, "ID"));
            dqd.From.AddJoin(JoinType.Left, new DQDmoSource(zone3), DQCondition.EQ(zone, "TreeDeep3ID", zone3, "ID"));
            dqd.From.AddJoin(JoinType.Left, new DQDmoSource(zone4), DQCondition.EQ(zone, "TreeDeep4ID", zone4, "ID"));
            dqd.From.AddJoin(JoinType.Left, new DQDmoSource(zone5), DQCondition.EQ(zone, "TreeDeep5ID", zone5, "ID"));
            dqd.From.AddJoin(JoinType.Left, new DQDmoSource(zone6), DQCondition.EQ(zone, "TreeDeep6ID", zone6, "ID"));
            dqd.From.AddJoin(JoinType.Left, new DQDmoSource(zone7), DQCondition.EQ(zone, "TreeDeep7ID", zone7, "ID"));
            dqd.From.AddJoin(JoinType.Left, new DQDmoSource(zone8), DQCondition.EQ(zone, "TreeDeep8ID", zone8, "ID"));
        
            // Department comes from the bill's Dept_ID. Being an inner join, it excludes any bill
            // with no matching department row.
            dqd.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(dept), DQCondition.EQ(accountBill, "Dept_ID", dept, "ID"));
            // The department levels are left-joined as well. A department that does not resolve
            // at some TreeDeep level gets a null name there, as with the zone levels.
            dqd.From.AddJoin(JoinType.Left, new DQDmoSource(dept1), DQCondition.EQ(dept, "TreeDeep1ID", dept1, "ID"));
            dqd.From.AddJoin(JoinType.Left, new DQDmoSource(dept2), DQCondition.EQ(dept, "TreeDeep2ID", dept2, "ID"));
            dqd.From.AddJoin(JoinType.Left, new DQDmoSource(dept3), DQCondition.EQ(dept, "TreeDeep3ID", dept3, "ID"));
            dqd.From.AddJoin(JoinType.Left, new DQDmoSource(dept4), DQCondition.EQ(dept, "TreeDeep4ID", dept4, "ID"));
            dqd.From.AddJoin(JoinType.Left, new DQDmoSource(dept5), DQCondition.EQ(dept, "TreeDeep5ID", dept5, "ID"));
            dqd.From.AddJoin(JoinType.Left, new DQDmoSource(dept6), DQCondition.EQ(dept, "TreeDeep6ID", dept6, "ID"));
            dqd.From.AddJoin(JoinType.Left, new DQDmoSource(dept7), DQCondition.EQ(dept, "TreeDeep7ID", dept7, "ID"));
            dqd.From.AddJoin(JoinType.Left, new DQDmoSource(dept8), DQCondition.EQ(dept, "TreeDeep8ID", dept8, "ID"));

            // Only bills whose BillState equals one of the two 单据状态 values 已审核 or 已完毕 are
            // included; rows in any other state are filtered out.
            dqd.Where.Conditions.Add(DQCondition.Or(
                DQCondition.EQ(accountBill,"BillState",NameValueTemplate.单据状态.已审核),
                DQCondition.EQ(accountBill,"BillState",NameValueTemplate.单据状态.已完毕)));
            

            // Build renders the typed query for SQL Server. Everything after this appends columns
            // to the resulting select as raw SQL text keyed to the alias names above.
            var result = dqd.Build(DbProviderType.ADONET, DbmsType.SqlServer2005) as SelectDom;
            result.Columns.AddExpression("accountBill.ArriveTime", "BillDate");
            // Convert style 23 formats the date as yyyy-mm-dd, ten characters, so Left(...,7)
            // keeps yyyy-mm and Left(...,4) keeps yyyy. The day, month and year buckets all derive
            // from ArriveTime.
            result.Columns.AddExpression("(Convert(nvarchar(10),accountBill.ArriveTime, 23))", "DayOfBillDate");
            result.Columns.AddExpression("Left(Convert(nvarchar(10),accountBill.ArriveTime, 23),7)", "MonthOfBillDate");
            result.Columns.AddExpression("Left(Convert(nvarchar(10),accountBill.ArriveTime, 23),4)", "YearOfBillDate");
            // A string constant tags each row with its source. The return view writes a different
            // constant into the same BillType column.
            result.Columns.AddExpression("'帐单'", "BillType");
            result.Columns.AddExpression("accountBill.SystemSign_ID", "SystemSign_ID");
            result.Columns.AddExpression("accountBill.Staff_ID2", "Staff_ID2");
            // Quantities come straight from the detail line, in both the main unit and the first
            // secondary unit.
            result.Columns.AddExpression("accountBillDetail.Goods_ID", "Goods_ID");
            result.Columns.AddExpression("accountBillDetail.MainUnitNum", "MainUnitNum");
            result.Columns.AddExpression("accountBillDetail.SecondaryUnit1Num", "SecondaryUnit1Num");
            // Price and Money are emitted as SQL null because neither value is read from these
            // tables. The columns still exist, so the view exposes them under those names.
            result.Columns.AddExpression("null", "Price");
            result.Columns.AddExpression("null", "Money");
        
            result.Columns.AddExpression("accountBill.Buyer_ID", "Buyer_ID");
            result.Columns.AddExpression("accountBill.HeadOffice_ID", "HeadOffice_ID");
            // Goods classification columns come from the goods row joined by the detail's
            // Goods_ID.
            result.Columns.AddExpression("goods.GoodsClass_ID", "GoodsClass_ID");
            result.Columns.AddExpression("goods.Catalog33_ID", "Catalog33_ID");
            result.Columns.AddExpression("goods.Catalog34_ID", "Catalog34_ID");
            // The zone's own ID and name come from the Zone alias. The level names come from
            // left-joined aliases and may be null. The TreeDeepNID columns are read straight from
            // Zone and keep their value even when no level row matched.
            result.Columns.AddExpression("Zone.ID", "Zone_ID");
            result.Columns.AddExpression("Zone.Name", "Zone_Name");
            result.Columns.AddExpression("Zone1.Name", "Zone_TreeDeep1Name");
            result.Columns.AddExpression("Zone2.Name", "Zone_TreeDeep2Name");
            result.Columns.AddExpression("Zone3.Name", "Zone_TreeDeep3Name");
            result.Columns.AddExpression("Zone4.Name", "Zone_TreeDeep4Name");
            result.Columns.AddExpression("Zone5.Name", "Zone_TreeDeep5Name");
            result.Columns.AddExpression("Zone6.Name", "Zone_TreeDeep6Name");
            result.Columns.AddExpression("Zone7.Name", "Zone_TreeDeep7Name");
            result.Columns.AddExpression("Zone8.Name", "Zone_TreeDeep8Name");
            result.Columns.AddExpression("Zone.TreeDeep1ID", "Zone_TreeDeep1ID");
            result.Columns.AddExpression("Zone.TreeDeep2ID", "Zone_TreeDeep2ID");
            result.Columns.AddExpression("Zone.TreeDeep3ID", "Zone_TreeDeep3ID");
            result.Columns.AddExpression("Zone.TreeDeep4ID", "Zone_TreeDeep4ID");
            result.Columns.AddExpression("Zone.TreeDeep5ID", "Zone_TreeDeep5ID");
            result.Columns.AddExpression("Zone.TreeDeep6ID", "Zone_TreeDeep6ID");
            result.Columns.AddExpression("Zone.TreeDeep7ID", "Zone_TreeDeep7ID");
            result.Columns.AddExpression("Zone.TreeDeep8ID", "Zone_TreeDeep8ID");
            // Department columns mirror the zone layout: the department's own ID and name, eight
            // level names that can be null, and eight level IDs taken directly from Dept.
            result.Columns.AddExpression("Dept.ID", "Dept_ID");
            result.Columns.AddExpression("Dept.Name", "Dept_Name");
            result.Columns.AddExpression("Dept1.Name", "Dept_TreeDeep1Name");
            result.Columns.AddExpression("Dept2.Name", "Dept_TreeDeep2Name");
            result.Columns.AddExpression("Dept3.Name", "Dept_TreeDeep3Name");
            result.Columns.AddExpression("Dept4.Name", "Dept_TreeDeep4Name");
            result.Columns.AddExpression("Dept5.Name", "Dept_TreeDeep5Name");
            result.Columns.AddExpression("Dept6.Name", "Dept_TreeDeep6Name");
            result.Columns.AddExpression("Dept7.Name", "Dept_TreeDeep7Name");
            result.Columns.AddExpression("Dept8.Name", "Dept_TreeDeep8Name");
            result.Columns.AddExpression("Dept.TreeDeep1ID", "Dept_TreeDeep1ID");
            result.Columns.AddExpression("Dept.TreeDeep2ID", "Dept_TreeDeep2ID");
            result.Columns.AddExpression("Dept.TreeDeep3ID", "Dept_TreeDeep3ID");
            result.Columns.AddExpression("Dept.TreeDeep4ID", "Dept_TreeDeep4ID");
            result.Columns.AddExpression("Dept.TreeDeep5ID", "Dept_TreeDeep5ID");
            result.Columns.AddExpression("Dept.TreeDeep6ID", "Dept_TreeDeep6ID");
            result.Columns.AddExpression("Dept.TreeDeep7ID", "Dept_TreeDeep7ID");
            result.Columns.AddExpression("Dept.TreeDeep8ID", "Dept_TreeDeep8ID");
            return result;
        }
        
    }

  #endregion

    #region  [ 送货差异_销售退货_视图 ]


    /// <summary>
    /// View over sales-return out-store detail lines. It has no department joins, so it yields no
    /// Dept columns, and it adds AbsMainUnitNum.
    /// </summary>
    [DFClass]
    [LogicName("送货差异_销售退货_视图")]
    [MapToView]
    public class DeliverGoodsDiff_SaleOutStoreReturn_View : DeliverGoodsDiff_Union_View, ICreateView
    {
        /// <summary>
        /// Uses the same two-phase build as the bill view, with four inner joins (header, goods,
        /// buyer, zone) and eight left-joined zone levels. SaleOutStore.LoadTime replaces
        /// ArriveTime as the date source.
        /// </summary>
        ISqlDom ICreateView.CreateView()
        {
            // These alias strings, including the capitalised Buyer and Zone, appear verbatim in
            // the column expressions below.
            var saleOutStore = new JoinAlias("saleOutStore", typeof(SaleOutStore));
            var saleOutStoreDetail = new JoinAlias("saleOutStoreDetail", typeof(SaleOutStore_Detail));
            var goods = new JoinAlias("goods", typeof(Goods));
            var buyer = new JoinAlias("Buyer", typeof(Buyer));
            var zone = new JoinAlias("Zone", typeof(Zone));
            var zone1 = new JoinAlias("Zone1", typeof(Zone));
            var zone2 = new JoinAlias("Zone2", typeof(Zone));
            var zone3 = new JoinAlias("Zone3", typeof(Zone));
            var zone4 = new JoinAlias("Zone4", typeof(Zone));
            var zone5 = new JoinAlias("Zone5", typeof(Zone));
            var zone6 = new JoinAlias("Zone6", typeof(Zone));
            var zone7 = new JoinAlias("Zone7", typeof(Zone));
            var zone8 = new JoinAlias("Zone8", typeof(Zone));

            //销售退货单表
            var dqd = new DQueryDom(saleOutStoreDetail);
            // Detail lines are the root again. The inner joins drop any line whose header, goods,
            // buyer or zone row is missing.
            dqd.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(saleOutStore), DQCondition.EQ(saleOutStoreDetail, "SaleOutStore_ID", saleOutStore, "ID"));
            dqd.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(goods), DQCondition.EQ(saleOutStoreDetail, "Goods_ID", goods, "ID"));
            dqd.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(buyer), DQCondition.EQ(saleOutStore, "Buyer_ID", buyer, "ID"));
            dqd.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(zone), DQCondition.EQ(buyer, "Zone_ID", zone, "ID"));
            // Same left-join rule as the bill view. A return whose buyer zone lacks any of the
            // eight level rows keeps a null name at that level.
            dqd.From.AddJoin(JoinType.Left, new DQDmoSource(zone1), DQCondition.EQ(zone, "TreeDeep1ID", zone1, "ID"));
            dqd.From.AddJoin(JoinType.Left, new DQDmoSource(zone2), DQCondition.EQ(zone, "TreeDeep2ID", zone2, "ID"));
            dqd.From.AddJoin(JoinType.Left, new DQDmoSource(zone3), DQCondition.EQ(zone, "TreeDeep3ID", zone3, "ID"));
            dqd.From.AddJoin(JoinType.Left, new DQDmoSource(zone4), DQCondition.EQ(zone, "TreeDeep4ID", zone4, "ID"));
            dqd.From.AddJoin(JoinType.Left, new DQDmoSource(zone5), DQCondition.EQ(zone, "TreeDeep5ID", zone5, "ID"));
            dqd.From.AddJoin(JoinType.Left, new DQDmoSource(zone6), DQCondition.EQ(zone, "TreeDeep6ID", zone6, "ID"));
            dqd.From.AddJoin(JoinType.Left, new DQDmoSource(zone7), DQCondition.EQ(zone, "TreeDeep7ID", zone7, "ID"));
            dqd.From.AddJoin(JoinType.Left, new DQDmoSource(zone8), DQCondition.EQ(zone, "TreeDeep8ID", zone8, "ID"));
       
            // The bill-state filter matches the bill view: only the two 单据状态 values 已审核 and 已完毕
            // pass.
            dqd.Where.Conditions.Add(DQCondition.Or(
                DQCondition.EQ(saleOutStore, "BillState", NameValueTemplate.单据状态.已审核),
                DQCondition.EQ(saleOutStore, "BillState", NameValueTemplate.单据状态.已完毕)));
            // A second filter keeps only headers whose SystemSign_ID equals "2", and this view
            // adds no SystemSign_ID column.
            dqd.Where.Conditions.Add(DQCondition.EQ(saleOutStore, "SystemSign_ID", "2"));

            var result = dqd.Build(DbProviderType.ADONET, DbmsType.SqlServer2005) as SelectDom;
            // Date buckets are derived from LoadTime with the same Convert style 23 and Left
            // trimming as the bill view.
            result.Columns.AddExpression("saleOutStore.LoadTime", "BillDate");
            result.Columns.AddExpression("(Convert(nvarchar(10),saleOutStore.LoadTime, 23))", "DayOfBillDate");
            result.Columns.AddExpression("Left(Convert(nvarchar(10),saleOutStore.LoadTime, 23),7)", "MonthOfBillDate");
            result.Columns.AddExpression("Left(Convert(nvarchar(10),saleOutStore.LoadTime, 23),4)", "YearOfBillDate");
                        
            // Rows are labelled with the constant '销售退货', which distinguishes them from the bill
            // view's label in BillType.
            result.Columns.AddExpression("'销售退货'", "BillType");
            result.Columns.AddExpression("saleOutStore.Staff_ID2", "Staff_ID2");
            result.Columns.AddExpression("saleOutStoreDetail.Goods_ID", "Goods_ID");
            result.Columns.AddExpression("saleOutStoreDetail.MainUnitNum", "MainUnitNum");
            result.Columns.AddExpression("saleOutStoreDetail.SecondaryUnit1Num", "SecondaryUnit1Num");
            result.Columns.AddExpression("null", "Price");
            result.Columns.AddExpression("null", "Money");
            // AbsMainUnitNum is the magnitude of MainUnitNum: a line with MainUnitNum -5 gives 5
            // and one with 3 gives 3, while MainUnitNum itself keeps its sign.
            result.Columns.AddExpression("abs(saleOutStoreDetail.MainUnitNum)", "AbsMainUnitNum");
            result.Columns.AddExpression("saleOutStore.Buyer_ID", "Buyer_ID");
            result.Columns.AddExpression("saleOutStore.HeadOffice_ID", "HeadOffice_ID");
            result.Columns.AddExpression("goods.GoodsClass_ID", "GoodsClass_ID");
            result.Columns.AddExpression("goods.Catalog33_ID", "Catalog33_ID");
            result.Columns.AddExpression("goods.Catalog34_ID", "Catalog34_ID");
            // Zone columns follow the same layout as in the bill view. Level names can be null,
            // but level IDs are read directly from Zone.
            result.Columns.AddExpression("Zone.ID", "Zone_ID");
            result.Columns.AddExpression("Zone.Name", "Zone_Name");
            result.Columns.AddExpression("Zone1.Name", "Zone_TreeDeep1Name");
            result.Columns.AddExpression("Zone2.Name", "Zone_TreeDeep2Name");
            result.Columns.AddExpression("Zone3.Name", "Zone_TreeDeep3Name");
            result.Columns.AddExpression("Zone4.Name", "Zone_TreeDeep4Name");
            result.Columns.AddExpression("Zone5.Name", "Zone_TreeDeep5Name");
            result.Columns.AddExpression("Zone6.Name", "Zone_TreeDeep6Name");
            result.Columns.AddExpression("Zone7.Name", "Zone_TreeDeep7Name");
            result.Columns.AddExpression("Zone8.Name", "Zone_TreeDeep8Name");
            result.Columns.AddExpression("Zone.TreeDeep1ID", "Zone_TreeDeep1ID");
            result.Columns.AddExpression("Zone.TreeDeep2ID", "Zone_TreeDeep2ID");
            result.Columns.AddExpression("Zone.TreeDeep3ID", "Zone_TreeDeep3ID");
            result.Columns.AddExpression("Zone.TreeDeep4ID", "Zone_TreeDeep4ID");
            result.Columns.AddExpression("Zone.TreeDeep5ID", "Zone_TreeDeep5ID");
            result.Columns.AddExpression("Zone.TreeDeep6ID", "Zone_TreeDeep6ID");
            result.Columns.AddExpression("Zone.TreeDeep7ID", "Zone_TreeDeep7ID");
            result.Columns.AddExpression("Zone.TreeDeep8ID", "Zone_TreeDeep8ID");
            // The column list ends with the zone fields; unlike the bill view, this select has no
            // Dept_* or SystemSign_ID columns.
            return result;
        } 
    }

    #endregion

    #endregion




}
