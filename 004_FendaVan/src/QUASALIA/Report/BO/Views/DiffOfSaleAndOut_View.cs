/*
 * Produces one row per record of a sale-versus-outbound union view, enriched with the outbound
 * document and its reference data, for SQL Server. CreateView starts from the type returned by
 * UnionType and left-joins the outbound document, goods, buyer, store, staff, batch, head office
 * and two accounting units. For six tree-shaped lookups it also joins eight more copies of each
 * table, so that every tree level's name comes back on the same row. After building the SelectDom
 * it appends text column expressions, two of them computed, whose aliases are spelled like the
 * properties declared below. Each property holds one column of a result row.
 */
using System;
using Forks.EnterpriseServices.SqlDoms;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.WebPluginFramework;
using Forks.EnterpriseServices.DataForm;
using FendaVan.Sale.BO;
using FendaVan.WPFFrameworks;
using Forks.Utils.Data;
using FendaVan.Sale.MoneyTemplate;



namespace QUASALIA.Report.BO.Views
{
    /// <summary>
    /// 销售与出库差异
    /// </summary>
    [LogicName("销售与出库差异_视图")]
    [MapToView, DFClass]
    public class DiffOfSaleAndOut_View : ICreateView
    {
        /// <summary>
        /// Root source of the query, registered under the alias "_view". A subclass can override
        /// this to run the same joins and columns over another type. That type must still expose
        /// every column the query reads through "_view": SaleOutStore_ID, OtherAccountingUnit_ID,
        /// Goods_ID, BatchNo_ID and the pass-through quantity, price, money, unit, bill type, state
        /// and load-time columns.
        /// </summary>
        protected virtual Type UnionType
        {
            get
            {
                return typeof(DiffOfSaleAndOut_Union_View);
            }
        }

        /// <summary>
        /// Builds the whole query on each call from fresh aliases, so calls share no state. It
        /// declares aliases, adds left joins to a DQueryDom, builds a SQL Server SelectDom, then
        /// adds the output columns as raw SQL text. The SelectDom is returned without being run.
        /// </summary>
        public ISqlDom CreateView()
        {
            #region 申明

            // The alias string, not the variable name, is what the SQL text in the column list
            // refers to, so "_view.UnitNum" below resolves through this alias.
            JoinAlias ja = new JoinAlias("_view", this.UnionType);
            // Outbound document. Department, staff, driver, buyer, store and head office are all
            // reached through this alias, so its join must come before theirs.
            JoinAlias jsos = new JoinAlias("saleOutStore", typeof(FendaVan.Sale.BO.SaleOutStore));
            JoinAlias j商品 = new JoinAlias("goods", typeof(FendaVan.Sale.BO.Goods));
            // Staff row for the document's Staff_ID. It is output as Staff_ID and Staff_Name.
            JoinAlias j部门 = new JoinAlias("staff", typeof(FendaVan.WPFFrameworks.Staff));
            // The Staff table is joined a second time, so it needs its own alias. "staff3" follows
            // the document's Staff_ID3 and feeds Staff_Name3.
            JoinAlias j司机 = new JoinAlias("staff3", typeof(FendaVan.WPFFrameworks.Staff));
            JoinAlias j购货客户 = new JoinAlias("buyer", typeof(FendaVan.Sale.BO.Buyer));
            JoinAlias j发货仓库 = new JoinAlias("store", typeof(FendaVan.Sale.BO.Store));
            JoinAlias j批次号 = new JoinAlias("batch", typeof(FendaVan.Sale.BO.BatchNo));
            // Two aliases over the same AccountingUnit type. "accountingUnit" is reached through
            // the store, and "otherAccountingUnit" is reached straight from the root view.
            JoinAlias j会计单位 = new JoinAlias("accountingUnit", typeof(FendaVan.WPFFrameworks.AccountingUnit));
            JoinAlias j往来单位 = new JoinAlias("otherAccountingUnit", typeof(FendaVan.WPFFrameworks.AccountingUnit));
            // Department of the outbound document. Its TreeDeep1ID..TreeDeep8ID columns drive the
            // eight level joins declared next.
            JoinAlias j部门id = new JoinAlias("dept", typeof(FendaVan.WPFFrameworks.Dept));
            // Eight more Dept aliases, "Dept1" to "Dept8". Each is matched to one TreeDeepNID
            // column of "dept" so that level's name can be selected.
            JoinAlias jd = new JoinAlias("Dept1", typeof(FendaVan.WPFFrameworks.Dept));
            JoinAlias jd1 = new JoinAlias("Dept2", typeof(FendaVan.WPFFrameworks.Dept));
            JoinAlias jd2 = new JoinAlias("Dept3", typeof(FendaVan.WPFFrameworks.Dept));
            JoinAlias jd3 = new JoinAlias("Dept4", typeof(FendaVan.WPFFrameworks.Dept));
            JoinAlias jd4 = new JoinAlias("Dept5", typeof(FendaVan.WPFFrameworks.Dept));
            JoinAlias jd5 = new JoinAlias("Dept6", typeof(FendaVan.WPFFrameworks.Dept));
            JoinAlias jd6 = new JoinAlias("Dept7", typeof(FendaVan.WPFFrameworks.Dept));
            JoinAlias jd7 = new JoinAlias("Dept8", typeof(FendaVan.WPFFrameworks.Dept));
            // "GoodsClass" is the goods' own class. "GoodsClass1".."GoodsClass8" receive its level
            // rows in the same way as the department levels.
            JoinAlias j商品分类 = new JoinAlias("GoodsClass", typeof(FendaVan.Sale.BO.GoodsClass));
            JoinAlias j快商品分类1 = new JoinAlias("GoodsClass1", typeof(FendaVan.Sale.BO.GoodsClass));
            JoinAlias j快商品分类2 = new JoinAlias("GoodsClass2", typeof(FendaVan.Sale.BO.GoodsClass));
            JoinAlias j快商品分类3 = new JoinAlias("GoodsClass3", typeof(FendaVan.Sale.BO.GoodsClass));
            JoinAlias j快商品分类4 = new JoinAlias("GoodsClass4", typeof(FendaVan.Sale.BO.GoodsClass));
            JoinAlias j快商品分类5 = new JoinAlias("GoodsClass5", typeof(FendaVan.Sale.BO.GoodsClass));
            JoinAlias j快商品分类6 = new JoinAlias("GoodsClass6", typeof(FendaVan.Sale.BO.GoodsClass));
            JoinAlias j快商品分类7 = new JoinAlias("GoodsClass7", typeof(FendaVan.Sale.BO.GoodsClass));
            JoinAlias j快商品分类8 = new JoinAlias("GoodsClass8", typeof(FendaVan.Sale.BO.GoodsClass));
            // "Catalog33" is reached from the goods' Catalog33_ID. The level aliases are
            // "Catalog331".."Catalog338", for levels 1 to 8. Variable jb22 holds level 1 and jb29
            // holds level 8, so the variable digits and the alias digits do not line up.
            JoinAlias jb2 = new JoinAlias("Catalog33", typeof(FendaVan.WPFFrameworks.Catalog));
            JoinAlias jb22 = new JoinAlias("Catalog331", typeof(FendaVan.WPFFrameworks.Catalog));
            JoinAlias jb23 = new JoinAlias("Catalog332", typeof(FendaVan.WPFFrameworks.Catalog));
            JoinAlias jb24 = new JoinAlias("Catalog333", typeof(FendaVan.WPFFrameworks.Catalog));
            JoinAlias jb25 = new JoinAlias("Catalog334", typeof(FendaVan.WPFFrameworks.Catalog));
            JoinAlias jb26 = new JoinAlias("Catalog335", typeof(FendaVan.WPFFrameworks.Catalog));
            JoinAlias jb27 = new JoinAlias("Catalog336", typeof(FendaVan.WPFFrameworks.Catalog));
            JoinAlias jb28 = new JoinAlias("Catalog337", typeof(FendaVan.WPFFrameworks.Catalog));
            JoinAlias jb29 = new JoinAlias("Catalog338", typeof(FendaVan.WPFFrameworks.Catalog));
            // Same layout for Catalog34: jb32..jb39 hold aliases "Catalog341".."Catalog348", which
            // are levels 1 to 8.
            JoinAlias jb3 = new JoinAlias("Catalog34", typeof(FendaVan.WPFFrameworks.Catalog));
            JoinAlias jb32 = new JoinAlias("Catalog341", typeof(FendaVan.WPFFrameworks.Catalog));
            JoinAlias jb33 = new JoinAlias("Catalog342", typeof(FendaVan.WPFFrameworks.Catalog));
            JoinAlias jb34 = new JoinAlias("Catalog343", typeof(FendaVan.WPFFrameworks.Catalog));
            JoinAlias jb35 = new JoinAlias("Catalog344", typeof(FendaVan.WPFFrameworks.Catalog));
            JoinAlias jb36 = new JoinAlias("Catalog345", typeof(FendaVan.WPFFrameworks.Catalog));
            JoinAlias jb37 = new JoinAlias("Catalog346", typeof(FendaVan.WPFFrameworks.Catalog));
            JoinAlias jb38 = new JoinAlias("Catalog347", typeof(FendaVan.WPFFrameworks.Catalog));
            JoinAlias jb39 = new JoinAlias("Catalog348", typeof(FendaVan.WPFFrameworks.Catalog));
            // "Zone" is the buyer's zone, and "Zone1".."Zone8" are its levels.
            JoinAlias jz = new JoinAlias("Zone", typeof(FendaVan.Sale.BO.Zone));
            JoinAlias jz1 = new JoinAlias("Zone1", typeof(FendaVan.Sale.BO.Zone));
            JoinAlias jz2 = new JoinAlias("Zone2", typeof(FendaVan.Sale.BO.Zone));
            JoinAlias jz3 = new JoinAlias("Zone3", typeof(FendaVan.Sale.BO.Zone));
            JoinAlias jz4 = new JoinAlias("Zone4", typeof(FendaVan.Sale.BO.Zone));
            JoinAlias jz5 = new JoinAlias("Zone5", typeof(FendaVan.Sale.BO.Zone));
            JoinAlias jz6 = new JoinAlias("Zone6", typeof(FendaVan.Sale.BO.Zone));
            JoinAlias jz7 = new JoinAlias("Zone7", typeof(FendaVan.Sale.BO.Zone));
            JoinAlias jz8 = new JoinAlias("Zone8", typeof(FendaVan.Sale.BO.Zone));
            // "BuyerClass" is the buyer's class, and "BuyerClass1".."BuyerClass8" are its levels.
            JoinAlias jbc = new JoinAlias("BuyerClass", typeof(FendaVan.Sale.BO.BuyerClass));
            JoinAlias jbc1 = new JoinAlias("BuyerClass1", typeof(FendaVan.Sale.BO.BuyerClass));
            JoinAlias jbc2 = new JoinAlias("BuyerClass2", typeof(FendaVan.Sale.BO.BuyerClass));
            JoinAlias jbc3 = new JoinAlias("BuyerClass3", typeof(FendaVan.Sale.BO.BuyerClass));
            JoinAlias jbc4 = new JoinAlias("BuyerClass4", typeof(FendaVan.Sale.BO.BuyerClass));
            JoinAlias jbc5 = new JoinAlias("BuyerClass5", typeof(FendaVan.Sale.BO.BuyerClass));
            JoinAlias jbc6 = new JoinAlias("BuyerClass6", typeof(FendaVan.Sale.BO.BuyerClass));
            JoinAlias jbc7 = new JoinAlias("BuyerClass7", typeof(FendaVan.Sale.BO.BuyerClass));
            JoinAlias jbc8 = new JoinAlias("BuyerClass8", typeof(FendaVan.Sale.BO.BuyerClass));

            // Head office of the outbound document, joined through its HeadOffice_ID.
            JoinAlias jho = new JoinAlias("headOffice", typeof(FendaVan.Sale.BO.HeadOffice));
            #endregion

            #region 创建查询语句


            // Every join below is a LeftJoin, so each row of the root view survives even when a
            // referenced record is missing. Columns from a join that finds no match come back
            // NULL. In an ON condition, SQL can only use aliases joined earlier in the chain, so a
            // parent join must stay above its children.
            DQueryDom qd = new DQueryDom(ja);
            // If SaleOutStore_ID matches no document, all columns reached through "saleOutStore"
            // become NULL. That includes department, staff, driver, buyer, store and head office,
            // and through them zone, buyer class and accounting unit.
            qd.From.AddJoin(JoinType.LeftJoin,
                new DQDmoSource(jsos),
                DQCondition.EQ(ja, "SaleOutStore_ID", jsos, "ID"));
            // Joined from the root view rather than from the document, so it does not depend on
            // the document join finding a row.
            qd.From.AddJoin(JoinType.LeftJoin,
                new DQDmoSource(j往来单位),
                DQCondition.EQ(ja, "OtherAccountingUnit_ID", j往来单位, "ID"));
            // Must come before the Dept1..Dept8 joins further down, which read TreeDeepNID columns
            // from this alias.
            qd.From.AddJoin(JoinType.LeftJoin,
                new DQDmoSource(j部门id),
                DQCondition.EQ(jsos, "Dept_ID", j部门id, "ID"));
            // The alias named "staff" follows the document's Staff_ID.
            qd.From.AddJoin(JoinType.LeftJoin,
            new DQDmoSource(j部门),
                DQCondition.EQ(jsos, "Staff_ID", j部门, "ID"));
            // Goods comes from the root view. The class and both catalog joins below read columns
            // from it.
            qd.From.AddJoin(JoinType.LeftJoin,
            new DQDmoSource(j商品),
                DQCondition.EQ(ja, "Goods_ID", j商品, "ID"));
            // The goods' class. Its TreeDeepNID columns feed the GoodsClass1..8 joins later.
            qd.From.AddJoin(JoinType.LeftJoin,
                new DQDmoSource(j商品分类),
                DQCondition.EQ(j商品, "GoodsClass_ID", j商品分类, "ID"));
            // Catalog33 and Catalog34 are both looked up from columns on the goods row.
            qd.From.AddJoin(JoinType.LeftJoin,
                new DQDmoSource(jb2),
                DQCondition.EQ(j商品, "Catalog33_ID", jb2, "ID"));
            qd.From.AddJoin(JoinType.LeftJoin,
                new DQDmoSource(jb3),
                DQCondition.EQ(j商品, "Catalog34_ID", jb3, "ID"));
            // Second Staff join, on the document's Staff_ID3.
            qd.From.AddJoin(JoinType.LeftJoin,
            new DQDmoSource(j司机),
                DQCondition.EQ(jsos, "Staff_ID3", j司机, "ID"));

            // Level lookup for the department. Example: a dept row with TreeDeep1ID 1, TreeDeep2ID
            // 7 and TreeDeep3ID NULL. Dept1 matches Dept ID 1 and Dept2 matches ID 7. Dept3 to
            // Dept8 find nothing, so Dept_TreeDeep3Name to Dept_TreeDeep8Name are NULL.
            qd.From.AddJoin(JoinType.LeftJoin,
                    new DQDmoSource(jd),
                    DQCondition.EQ(j部门id, "TreeDeep1ID", jd, "ID"));
            qd.From.AddJoin(JoinType.LeftJoin,
                    new DQDmoSource(jd1),
                    DQCondition.EQ(j部门id, "TreeDeep2ID", jd1, "ID"));
            qd.From.AddJoin(JoinType.LeftJoin,
                    new DQDmoSource(jd2),
                    DQCondition.EQ(j部门id, "TreeDeep3ID", jd2, "ID"));
            qd.From.AddJoin(JoinType.LeftJoin,
                    new DQDmoSource(jd3),
                    DQCondition.EQ(j部门id, "TreeDeep4ID", jd3, "ID"));
            qd.From.AddJoin(JoinType.LeftJoin,
                    new DQDmoSource(jd4),
                    DQCondition.EQ(j部门id, "TreeDeep5ID", jd4, "ID"));
            qd.From.AddJoin(JoinType.LeftJoin,
                    new DQDmoSource(jd5),
                    DQCondition.EQ(j部门id, "TreeDeep6ID", jd5, "ID"));
            qd.From.AddJoin(JoinType.LeftJoin,
                    new DQDmoSource(jd6),
                    DQCondition.EQ(j部门id, "TreeDeep7ID", jd6, "ID"));
            qd.From.AddJoin(JoinType.LeftJoin,
                    new DQDmoSource(jd7),
                    DQCondition.EQ(j部门id, "TreeDeep8ID", jd7, "ID"));
            // Same level pattern for the goods class: GoodsClassN is the GoodsClass row whose ID
            // equals the class's TreeDeepNID.
            qd.From.AddJoin(JoinType.LeftJoin,
                new DQDmoSource(j快商品分类1),
                DQCondition.EQ(j商品分类, "TreeDeep1ID", j快商品分类1, "ID"));
            qd.From.AddJoin(JoinType.LeftJoin,
                new DQDmoSource(j快商品分类2),
                DQCondition.EQ(j商品分类, "TreeDeep2ID", j快商品分类2, "ID"));
            qd.From.AddJoin(JoinType.LeftJoin,
                new DQDmoSource(j快商品分类3),
                DQCondition.EQ(j商品分类, "TreeDeep3ID", j快商品分类3, "ID"));
            qd.From.AddJoin(JoinType.LeftJoin,
                new DQDmoSource(j快商品分类4),
                DQCondition.EQ(j商品分类, "TreeDeep4ID", j快商品分类4, "ID"));
            qd.From.AddJoin(JoinType.LeftJoin,
                new DQDmoSource(j快商品分类5),
                DQCondition.EQ(j商品分类, "TreeDeep5ID", j快商品分类5, "ID"));
            qd.From.AddJoin(JoinType.LeftJoin,
                new DQDmoSource(j快商品分类6),
                DQCondition.EQ(j商品分类, "TreeDeep6ID", j快商品分类6, "ID"));
            qd.From.AddJoin(JoinType.LeftJoin,
                new DQDmoSource(j快商品分类7),
                DQCondition.EQ(j商品分类, "TreeDeep7ID", j快商品分类7, "ID"));
            qd.From.AddJoin(JoinType.LeftJoin,
                new DQDmoSource(j快商品分类8),
                DQCondition.EQ(j商品分类, "TreeDeep8ID", j快商品分类8, "ID"));

            // Level rows for Catalog33. Level 1 goes to alias "Catalog331", level 8 to
            // "Catalog338".
            qd.From.AddJoin(JoinType.LeftJoin,
                new DQDmoSource(jb22),
                DQCondition.EQ(jb2, "TreeDeep1ID", jb22, "ID"));
            qd.From.AddJoin(JoinType.LeftJoin,
                new DQDmoSource(jb23),
                DQCondition.EQ(jb2, "TreeDeep2ID", jb23, "ID"));
            qd.From.AddJoin(JoinType.LeftJoin,
                new DQDmoSource(jb24),
                DQCondition.EQ(jb2, "TreeDeep3ID", jb24, "ID"));
            qd.From.AddJoin(JoinType.LeftJoin,
                new DQDmoSource(jb25),
                DQCondition.EQ(jb2, "TreeDeep4ID", jb25, "ID"));
            qd.From.AddJoin(JoinType.LeftJoin,
                new DQDmoSource(jb26),
                DQCondition.EQ(jb2, "TreeDeep5ID", jb26, "ID"));
            qd.From.AddJoin(JoinType.LeftJoin,
            new DQDmoSource(jb27),
                DQCondition.EQ(jb2, "TreeDeep6ID", jb27, "ID"));
            qd.From.AddJoin(JoinType.LeftJoin,
                new DQDmoSource(jb28),
                DQCondition.EQ(jb2, "TreeDeep7ID", jb28, "ID"));
            qd.From.AddJoin(JoinType.LeftJoin,
                new DQDmoSource(jb29),
                DQCondition.EQ(jb2, "TreeDeep8ID", jb29, "ID"));
            // Level rows for Catalog34, placed in aliases "Catalog341".."Catalog348".
            qd.From.AddJoin(JoinType.LeftJoin,
                new DQDmoSource(jb32),
                DQCondition.EQ(jb3, "TreeDeep1ID", jb32, "ID"));
            qd.From.AddJoin(JoinType.LeftJoin,
                new DQDmoSource(jb33),
                DQCondition.EQ(jb3, "TreeDeep2ID", jb33, "ID"));
            qd.From.AddJoin(JoinType.LeftJoin,
                new DQDmoSource(jb34),
                DQCondition.EQ(jb3, "TreeDeep3ID", jb34, "ID"));
            qd.From.AddJoin(JoinType.LeftJoin,
                new DQDmoSource(jb35),
                DQCondition.EQ(jb3, "TreeDeep4ID", jb35, "ID"));
            qd.From.AddJoin(JoinType.LeftJoin,
                new DQDmoSource(jb36),
                DQCondition.EQ(jb3, "TreeDeep5ID", jb36, "ID"));
            qd.From.AddJoin(JoinType.LeftJoin,
            new DQDmoSource(jb37),
                DQCondition.EQ(jb3, "TreeDeep6ID", jb37, "ID"));
            qd.From.AddJoin(JoinType.LeftJoin,
                new DQDmoSource(jb38),
                DQCondition.EQ(jb3, "TreeDeep7ID", jb38, "ID"));
            qd.From.AddJoin(JoinType.LeftJoin,
                new DQDmoSource(jb39),
                DQCondition.EQ(jb3, "TreeDeep8ID", jb39, "ID"));
            // The buyer comes from the document. It must precede the Zone and BuyerClass joins,
            // which read its Zone_ID and BuyerClass_ID.
            qd.From.AddJoin(JoinType.LeftJoin,
                new DQDmoSource(j购货客户),
                DQCondition.EQ(jsos, "Buyer_ID", j购货客户, "ID"));
            // The store must be joined before the accounting unit join, whose condition reads the
            // store's AccountingUnit_ID.
            qd.From.AddJoin(JoinType.LeftJoin,
                new DQDmoSource(j发货仓库),
                DQCondition.EQ(jsos, "Store_ID", j发货仓库, "ID"));
            // The batch is matched on the root view's BatchNo_ID, not on the document.
            qd.From.AddJoin(JoinType.LeftJoin,
                new DQDmoSource(j批次号),
                DQCondition.EQ(ja, "BatchNo_ID", j批次号, "ID"));
            qd.From.AddJoin(JoinType.LeftJoin,
                new DQDmoSource(jho),
                DQCondition.EQ(jsos, "HeadOffice_ID", jho, "ID"));
            // Operands are written joined-table first. Equality is symmetric, so the match is the
            // same either way. A store without an accounting unit, or a missing store, leaves
            // these columns NULL.
            qd.From.AddJoin(JoinType.LeftJoin,
                new DQDmoSource(j会计单位),
                DQCondition.EQ(j会计单位, "ID", j发货仓库, "AccountingUnit_ID"));
            // The zone is reached through the buyer. A missing document gives a NULL buyer and, in
            // turn, a NULL zone and NULL zone levels.
            qd.From.AddJoin(JoinType.LeftJoin,
                            new DQDmoSource(jz),
                            DQCondition.EQ(j购货客户, "Zone_ID", jz, "ID"));
            // Zone level joins, built the same way as the department levels.
            qd.From.AddJoin(JoinType.LeftJoin,
                new DQDmoSource(jz1),
                DQCondition.EQ(jz, "TreeDeep1ID", jz1, "ID"));
            qd.From.AddJoin(JoinType.LeftJoin,
                new DQDmoSource(jz2),
                DQCondition.EQ(jz, "TreeDeep2ID", jz2, "ID"));
            qd.From.AddJoin(JoinType.LeftJoin,
                new DQDmoSource(jz3),
                DQCondition.EQ(jz, "TreeDeep3ID", jz3, "ID"));
            qd.From.AddJoin(JoinType.LeftJoin,
                new DQDmoSource(jz4),
                DQCondition.EQ(jz, "TreeDeep4ID", jz4, "ID"));
            qd.From.AddJoin(JoinType.LeftJoin,
                new DQDmoSource(jz5),
                DQCondition.EQ(jz, "TreeDeep5ID", jz5, "ID"));
            qd.From.AddJoin(JoinType.LeftJoin,
                new DQDmoSource(jz6),
                DQCondition.EQ(jz, "TreeDeep6ID", jz6, "ID"));
            qd.From.AddJoin(JoinType.LeftJoin,
                new DQDmoSource(jz7),
                DQCondition.EQ(jz, "TreeDeep7ID", jz7, "ID"));
            qd.From.AddJoin(JoinType.LeftJoin,
                new DQDmoSource(jz8),
                DQCondition.EQ(jz, "TreeDeep8ID", jz8, "ID"));
            // The buyer class is also reached through the buyer, so it is NULL whenever the buyer
            // join finds nothing.
            qd.From.AddJoin(JoinType.LeftJoin,
                new DQDmoSource(jbc),
                DQCondition.EQ(j购货客户, "BuyerClass_ID", jbc, "ID"));
            // BuyerClass level joins, built the same way as the other trees.
            qd.From.AddJoin(JoinType.LeftJoin,
                new DQDmoSource(jbc1),
                DQCondition.EQ(jbc, "TreeDeep1ID", jbc1, "ID"));
            qd.From.AddJoin(JoinType.LeftJoin,
                new DQDmoSource(jbc2),
                DQCondition.EQ(jbc, "TreeDeep2ID", jbc2, "ID"));
            qd.From.AddJoin(JoinType.LeftJoin,
                new DQDmoSource(jbc3),
                DQCondition.EQ(jbc, "TreeDeep3ID", jbc3, "ID"));
            qd.From.AddJoin(JoinType.LeftJoin,
                new DQDmoSource(jbc4),
                DQCondition.EQ(jbc, "TreeDeep4ID", jbc4, "ID"));
            qd.From.AddJoin(JoinType.LeftJoin,
                new DQDmoSource(jbc5),
                DQCondition.EQ(jbc, "TreeDeep5ID", jbc5, "ID"));
            qd.From.AddJoin(JoinType.LeftJoin,
                new DQDmoSource(jbc6),
                DQCondition.EQ(jbc, "TreeDeep6ID", jbc6, "ID"));
            qd.From.AddJoin(JoinType.LeftJoin,
                new DQDmoSource(jbc7),
                DQCondition.EQ(jbc, "TreeDeep7ID", jbc7, "ID"));
            qd.From.AddJoin(JoinType.LeftJoin,
                new DQDmoSource(jbc8),
                DQCondition.EQ(jbc, "TreeDeep8ID", jbc8, "ID"));
            // Turns the join tree into SQL Server SQL for ADO.NET. The cast to SelectDom throws if
            // Build returns another ISqlDom type. Columns are added afterwards as SQL Server text,
            // so this target must stay SQL Server for NULLIF and the raw expressions to remain
            // valid.
            SelectDom sd = (SelectDom)qd.Build(DbProviderType.ADONET, DbmsType.MSSQLSERVER);


            // Pass-through columns from the root view. Each output alias is spelled like a
            // property of this class, so a rename on one side must be made on the other to keep
            // the pair matched.
            sd.Columns.AddExpression("_view.UnitNum", "UnitNum");
            sd.Columns.AddExpression("_view.SecondaryUnit1Num", "SecondaryUnit1Num");
            sd.Columns.AddExpression("_view.Price", "Price");
            sd.Columns.AddExpression("_view.Money", "Money");
            sd.Columns.AddExpression("_view.RebatedMoney", "RebatedMoney");
            sd.Columns.AddExpression("_view.MainUnitNum", "MainUnitNum");
            // Quantity in the statistic unit, from the goods ratio times the main-unit quantity.
            // For example, a ratio of 0.5 and a MainUnitNum of 12 give 6. A NULL ratio or quantity
            // gives NULL.
            sd.Columns.AddExpression("Goods.StatisticUnitRatio*_view.MainUnitNum", "StatisticUnitNum");
            // Money per statistic unit. For example, Money 30 over 0.5 × 12 = 6 gives 5. When the
            // product is 0, NULLIF turns it into NULL, so the division returns NULL instead of
            // raising SQL Server's divide-by-zero error.
            sd.Columns.AddExpression("_view.Money/NULLIF(Goods.StatisticUnitRatio*_view.MainUnitNum, 0)", "StatisticPrice");
            sd.Columns.AddExpression("_view.Unit", "Unit");
            sd.Columns.AddExpression("_view.BillType", "BillType");
            // The root view's own SaleOutStore_ID is selected, so it keeps its value even when no
            // document matched.
            sd.Columns.AddExpression("_view.SaleOutStore_ID", "SaleOutStore_ID");
            sd.Columns.AddExpression("_view.State", "State");
            sd.Columns.AddExpression("_view.LoadTime", "LoadTime");
            // The driver ID is read from the document, while the name comes from "staff3". The ID
            // can therefore be set while Staff_Name3 is NULL, when no Staff row matches.
            sd.Columns.AddExpression("saleOutStore.Staff_ID3", "Staff_ID3");
            sd.Columns.AddExpression("saleOutStore.Car_Number", "Car_Number");
            sd.Columns.AddExpression("staff3.Name", "Staff_Name3");
            // The ID is taken from the joined batch row, not from the root view's BatchNo_ID. It
            // is NULL when no BatchNo row matches, even if the view held a value. The same holds
            // for the other joined IDs below.
            sd.Columns.AddExpression("batch.ID", "BatchNo_ID");
            sd.Columns.AddExpression("batch.Name", "BatchNo_Name");
            sd.Columns.AddExpression("buyer.ID", "Buyer_ID");
            sd.Columns.AddExpression("buyer.Name", "Buyer_Name");
            // Organization IDs are carried for the buyer, store, both accounting units and the
            // head office. Each one comes from its joined row.
            sd.Columns.AddExpression("buyer.Organization_ID", "Buyer_Organization_ID");
            sd.Columns.AddExpression("buyer.Code", "Buyer_Code");
            sd.Columns.AddExpression("store.ID", "Store_ID");
            sd.Columns.AddExpression("store.Name", "Store_Name");
            sd.Columns.AddExpression("store.Organization_ID", "Store_Organization_ID");

            // The accounting unit as found through the store.
            sd.Columns.AddExpression("accountingUnit.ID", "AccountingUnit_ID");
            sd.Columns.AddExpression("accountingUnit.Name", "AccountingUnit_Name");
            sd.Columns.AddExpression("accountingUnit.Organization_ID", "AccountingUnit_Organization_ID");
            // The other accounting unit, found from the root view's OtherAccountingUnit_ID.
            sd.Columns.AddExpression("otherAccountingUnit.ID", "OtherAccountingUnit_ID");
            sd.Columns.AddExpression("otherAccountingUnit.Name", "OtherAccountingUnit_Name");
            sd.Columns.AddExpression("otherAccountingUnit.Organization_ID", "OtherAccountingUnit_Organization_ID");
            // ID and name of the Staff row on the document's Staff_ID.
            sd.Columns.AddExpression("staff.ID", "Staff_ID");
            sd.Columns.AddExpression("staff.Name", "Staff_Name");

            // Goods attributes come from the "goods" alias joined on the root view's Goods_ID.
            sd.Columns.AddExpression("Goods.ID", "Goods_ID");
            sd.Columns.AddExpression("Goods.Code", "Goods_Code");
            sd.Columns.AddExpression("Goods.Name", "Goods_Name");
            sd.Columns.AddExpression("Goods.Type", "Goods_Type");
            sd.Columns.AddExpression("Goods.TaxRate", "Goods_TaxRate");
            sd.Columns.AddExpression("Goods.SecondaryUnit1", "Goods_SecondaryUnit1");
            sd.Columns.AddExpression("Goods.StatisticUnit", "StatisticUnit");
            sd.Columns.AddExpression("Goods.MainUnit", "MainUnit");
            // The department as found through the document's Dept_ID.
            sd.Columns.AddExpression("dept.ID", "Dept_ID");
            sd.Columns.AddExpression("dept.Name", "Dept_Name");

            // The level names come from the eight level joins. The level IDs that follow are read
            // straight from the dept row. A level ID can therefore be non-NULL while its name is
            // NULL, when no Dept row carries that ID.
            sd.Columns.AddExpression("Dept1.Name", "Dept_TreeDeep1Name");
            sd.Columns.AddExpression("Dept2.Name", "Dept_TreeDeep2Name");
            sd.Columns.AddExpression("Dept3.Name", "Dept_TreeDeep3Name");
            sd.Columns.AddExpression("Dept4.Name", "Dept_TreeDeep4Name");
            sd.Columns.AddExpression("Dept5.Name", "Dept_TreeDeep5Name");
            sd.Columns.AddExpression("Dept6.Name", "Dept_TreeDeep6Name");
            sd.Columns.AddExpression("Dept7.Name", "Dept_TreeDeep7Name");
            sd.Columns.AddExpression("Dept8.Name", "Dept_TreeDeep8Name");
            sd.Columns.AddExpression("dept.TreeDeep1ID", "Dept_TreeDeep1ID");
            sd.Columns.AddExpression("dept.TreeDeep2ID", "Dept_TreeDeep2ID");
            sd.Columns.AddExpression("dept.TreeDeep3ID", "Dept_TreeDeep3ID");
            sd.Columns.AddExpression("dept.TreeDeep4ID", "Dept_TreeDeep4ID");
            sd.Columns.AddExpression("dept.TreeDeep5ID", "Dept_TreeDeep5ID");
            sd.Columns.AddExpression("dept.TreeDeep6ID", "Dept_TreeDeep6ID");
            sd.Columns.AddExpression("dept.TreeDeep7ID", "Dept_TreeDeep7ID");
            sd.Columns.AddExpression("dept.TreeDeep8ID", "Dept_TreeDeep8ID");

            // Goods class ID and name, followed by names and IDs for each of its eight levels,
            // laid out like the department block.
            sd.Columns.AddExpression("GoodsClass.ID", "GoodsClass_ID");
            sd.Columns.AddExpression("GoodsClass.Name", "GoodsClass_Name");
            sd.Columns.AddExpression("GoodsClass1.Name", "GoodsClass_TreeDeep1Name");
            sd.Columns.AddExpression("GoodsClass2.Name", "GoodsClass_TreeDeep2Name");
            sd.Columns.AddExpression("GoodsClass3.Name", "GoodsClass_TreeDeep3Name");
            sd.Columns.AddExpression("GoodsClass4.Name", "GoodsClass_TreeDeep4Name");
            sd.Columns.AddExpression("GoodsClass5.Name", "GoodsClass_TreeDeep5Name");
            sd.Columns.AddExpression("GoodsClass6.Name", "GoodsClass_TreeDeep6Name");
            sd.Columns.AddExpression("GoodsClass7.Name", "GoodsClass_TreeDeep7Name");
            sd.Columns.AddExpression("GoodsClass8.Name", "GoodsClass_TreeDeep8Name");
            sd.Columns.AddExpression("GoodsClass.TreeDeep1ID", "GoodsClass_TreeDeep1ID");
            sd.Columns.AddExpression("GoodsClass.TreeDeep2ID", "GoodsClass_TreeDeep2ID");
            sd.Columns.AddExpression("GoodsClass.TreeDeep3ID", "GoodsClass_TreeDeep3ID");
            sd.Columns.AddExpression("GoodsClass.TreeDeep4ID", "GoodsClass_TreeDeep4ID");
            sd.Columns.AddExpression("GoodsClass.TreeDeep5ID", "GoodsClass_TreeDeep5ID");
            sd.Columns.AddExpression("GoodsClass.TreeDeep6ID", "GoodsClass_TreeDeep6ID");
            sd.Columns.AddExpression("GoodsClass.TreeDeep7ID", "GoodsClass_TreeDeep7ID");
            sd.Columns.AddExpression("GoodsClass.TreeDeep8ID", "GoodsClass_TreeDeep8ID");

            // Catalog33 ID, name and Spell, then level names from "Catalog331".."Catalog338" and
            // level IDs from the Catalog33 row itself.
            sd.Columns.AddExpression("Catalog33.ID", "Catalog33_ID");
            sd.Columns.AddExpression("Catalog33.Name", "Catalog33_Name");
            sd.Columns.AddExpression("catalog33.Spell", "Catalog33_Spell");
            sd.Columns.AddExpression("Catalog331.Name", "Catalog33_TreeDeep1Name");
            sd.Columns.AddExpression("Catalog332.Name", "Catalog33_TreeDeep2Name");
            sd.Columns.AddExpression("Catalog333.Name", "Catalog33_TreeDeep3Name");
            sd.Columns.AddExpression("Catalog334.Name", "Catalog33_TreeDeep4Name");
            sd.Columns.AddExpression("Catalog335.Name", "Catalog33_TreeDeep5Name");
            sd.Columns.AddExpression("Catalog336.Name", "Catalog33_TreeDeep6Name");
            sd.Columns.AddExpression("Catalog337.Name", "Catalog33_TreeDeep7Name");
            sd.Columns.AddExpression("Catalog338.Name", "Catalog33_TreeDeep8Name");
            sd.Columns.AddExpression("Catalog33.TreeDeep1ID", "Catalog33_TreeDeep1ID");
            sd.Columns.AddExpression("Catalog33.TreeDeep2ID", "Catalog33_TreeDeep2ID");
            sd.Columns.AddExpression("Catalog33.TreeDeep3ID", "Catalog33_TreeDeep3ID");
            sd.Columns.AddExpression("Catalog33.TreeDeep4ID", "Catalog33_TreeDeep4ID");
            sd.Columns.AddExpression("Catalog33.TreeDeep5ID", "Catalog33_TreeDeep5ID");
            sd.Columns.AddExpression("Catalog33.TreeDeep6ID", "Catalog33_TreeDeep6ID");
            sd.Columns.AddExpression("Catalog33.TreeDeep7ID", "Catalog33_TreeDeep7ID");
            sd.Columns.AddExpression("Catalog33.TreeDeep8ID", "Catalog33_TreeDeep8ID");

            // Catalog34 block, with the same layout as Catalog33.
            sd.Columns.AddExpression("Catalog34.ID", "Catalog34_ID");
            sd.Columns.AddExpression("Catalog34.Name", "Catalog34_Name");
            sd.Columns.AddExpression("Catalog34.Spell", "Catalog34_Spell");
            sd.Columns.AddExpression("Catalog341.Name", "Catalog34_TreeDeep1Name");
            sd.Columns.AddExpression("Catalog342.Name", "Catalog34_TreeDeep2Name");
            sd.Columns.AddExpression("Catalog343.Name", "Catalog34_TreeDeep3Name");
            sd.Columns.AddExpression("Catalog344.Name", "Catalog34_TreeDeep4Name");
            sd.Columns.AddExpression("Catalog345.Name", "Catalog34_TreeDeep5Name");
            sd.Columns.AddExpression("Catalog346.Name", "Catalog34_TreeDeep6Name");
            sd.Columns.AddExpression("Catalog347.Name", "Catalog34_TreeDeep7Name");
            sd.Columns.AddExpression("Catalog348.Name", "Catalog34_TreeDeep8Name");
            sd.Columns.AddExpression("Catalog34.TreeDeep1ID", "Catalog34_TreeDeep1ID");
            sd.Columns.AddExpression("Catalog34.TreeDeep2ID", "Catalog34_TreeDeep2ID");
            sd.Columns.AddExpression("Catalog34.TreeDeep3ID", "Catalog34_TreeDeep3ID");
            sd.Columns.AddExpression("Catalog34.TreeDeep4ID", "Catalog34_TreeDeep4ID");
            sd.Columns.AddExpression("Catalog34.TreeDeep5ID", "Catalog34_TreeDeep5ID");
            sd.Columns.AddExpression("Catalog34.TreeDeep6ID", "Catalog34_TreeDeep6ID");
            sd.Columns.AddExpression("Catalog34.TreeDeep7ID", "Catalog34_TreeDeep7ID");
            sd.Columns.AddExpression("Catalog34.TreeDeep8ID", "Catalog34_TreeDeep8ID");

            // Buyer class ID, name and level IDs from the class row, then level names from
            // "BuyerClass1".."BuyerClass8".
            sd.Columns.AddExpression("buyerClass.ID", "BuyerClass_ID");
            sd.Columns.AddExpression("buyerClass.Name", "BuyerClass_Name");
            sd.Columns.AddExpression("buyerClass.TreeDeep1ID", "BuyerClass_TreeDeep1ID");
            sd.Columns.AddExpression("buyerClass.TreeDeep2ID", "BuyerClass_TreeDeep2ID");
            sd.Columns.AddExpression("buyerClass.TreeDeep3ID", "BuyerClass_TreeDeep3ID");
            sd.Columns.AddExpression("buyerClass.TreeDeep4ID", "BuyerClass_TreeDeep4ID");
            sd.Columns.AddExpression("buyerClass.TreeDeep5ID", "BuyerClass_TreeDeep5ID");
            sd.Columns.AddExpression("buyerClass.TreeDeep6ID", "BuyerClass_TreeDeep6ID");
            sd.Columns.AddExpression("buyerClass.TreeDeep7ID", "BuyerClass_TreeDeep7ID");
            sd.Columns.AddExpression("buyerClass.TreeDeep8ID", "BuyerClass_TreeDeep8ID");
            sd.Columns.AddExpression("BuyerClass1.Name", "BuyerClass_TreeDeep1Name");
            sd.Columns.AddExpression("BuyerClass2.Name", "BuyerClass_TreeDeep2Name");
            sd.Columns.AddExpression("BuyerClass3.Name", "BuyerClass_TreeDeep3Name");
            sd.Columns.AddExpression("BuyerClass4.Name", "BuyerClass_TreeDeep4Name");
            sd.Columns.AddExpression("BuyerClass5.Name", "BuyerClass_TreeDeep5Name");
            sd.Columns.AddExpression("BuyerClass6.Name", "BuyerClass_TreeDeep6Name");
            sd.Columns.AddExpression("BuyerClass7.Name", "BuyerClass_TreeDeep7Name");
            sd.Columns.AddExpression("BuyerClass8.Name", "BuyerClass_TreeDeep8Name");
            // Zone ID and name, level names from "Zone1".."Zone8", and level IDs from the zone
            // row.
            sd.Columns.AddExpression("Zone.ID", "Zone_ID");
            sd.Columns.AddExpression("Zone.Name", "Zone_Name");
            sd.Columns.AddExpression("Zone1.Name", "Zone_TreeDeep1Name");
            sd.Columns.AddExpression("Zone2.Name", "Zone_TreeDeep2Name");
            sd.Columns.AddExpression("Zone3.Name", "Zone_TreeDeep3Name");
            sd.Columns.AddExpression("Zone4.Name", "Zone_TreeDeep4Name");
            sd.Columns.AddExpression("Zone5.Name", "Zone_TreeDeep5Name");
            sd.Columns.AddExpression("Zone6.Name", "Zone_TreeDeep6Name");
            sd.Columns.AddExpression("Zone7.Name", "Zone_TreeDeep7Name");
            sd.Columns.AddExpression("Zone8.Name", "Zone_TreeDeep8Name");
            sd.Columns.AddExpression("Zone.TreeDeep1ID", "Zone_TreeDeep1ID");
            sd.Columns.AddExpression("Zone.TreeDeep2ID", "Zone_TreeDeep2ID");
            sd.Columns.AddExpression("Zone.TreeDeep3ID", "Zone_TreeDeep3ID");
            sd.Columns.AddExpression("Zone.TreeDeep4ID", "Zone_TreeDeep4ID");
            sd.Columns.AddExpression("Zone.TreeDeep5ID", "Zone_TreeDeep5ID");
            sd.Columns.AddExpression("Zone.TreeDeep6ID", "Zone_TreeDeep6ID");
            sd.Columns.AddExpression("Zone.TreeDeep7ID", "Zone_TreeDeep7ID");
            sd.Columns.AddExpression("Zone.TreeDeep8ID", "Zone_TreeDeep8ID");
            // Head office columns, all NULL when the document has no matching head office.
            sd.Columns.AddExpression("headOffice.ID", "HeadOffice_ID");
            sd.Columns.AddExpression("headOffice.Name", "HeadOffice_Name");
            sd.Columns.AddExpression("headOffice.Organization_ID", "HeadOffice_Organization_ID");

            // Returned as the view's SQL definition. Nothing is executed here.
            return sd;
            #endregion
        }




        /// <summary>
        /// 单据的状态
        /// </summary>
        public string State { get; set; }

        /// <summary>
        /// Main unit text from the goods row. MainUnitNum below is the quantity in that unit, taken
        /// from the root view.
        /// </summary>
        [LogicName("主单位")]
        public string MainUnit { get; set; }

        [LogicName("统计单位")]
        public string StatisticUnit { get; set; }

        [LogicName("主单位数量")]
        public System.Nullable<Forks.Utils.Money<System.Decimal>> MainUnitNum { get; set; }

        /// <summary>
        /// Computed in SQL as ratio × main-unit quantity. It is NULL when either input is NULL.
        /// </summary>
        [LogicName("统计单位数量")]
        public System.Nullable<Forks.Utils.Money<System.Decimal>> StatisticUnitNum { get; set; }

        /// <summary>
        /// Computed in SQL as Money divided by StatisticUnitNum. It is NULL when that quantity is 0
        /// or NULL.
        /// </summary>
        [LogicName("统计单位价格")]
        public System.Nullable<Forks.Utils.Money<System.Decimal>> StatisticPrice { get; set; }

        /// <summary>
        /// Filled from the head office joined through the document's HeadOffice_ID. This ID and the
        /// name below share one label.
        /// </summary>
        [LogicName("往来客户")]
        public System.Nullable<System.Int64> HeadOffice_ID { get; set; }

        [LogicName("往来客户")]
        public string HeadOffice_Name { get; set; }

        public System.Nullable<System.Int64> HeadOffice_Organization_ID { get; set; }

        public System.Nullable<Forks.Utils.Money<FendaVan.WPFFrameworks.金额>> BalRebatedMoney { get; set; }

        /// <summary>
        /// Passed through unchanged from the root view's RebatedMoney column.
        /// </summary>
        [LogicName("折扣后金额")]
        public System.Nullable<Forks.Utils.Money<FendaVan.WPFFrameworks.金额>> RebatedMoney { get; set; }

        /// <summary>
        /// From the "staff" alias, which follows the document's Staff_ID.
        /// </summary>
        [LogicName("经办人")]
        public System.Nullable<System.Int64> Staff_ID { get; set; }

        [LogicName("经办人")]
        public string Staff_Name { get; set; }

        /// <summary>
        /// Non-nullable Int16, filled from the root view's BillType column.
        /// </summary>
        public System.Int16 BillType { get; set; }


        [LogicName("摘要")]
        public string Remark { get; set; }

        /// <summary>
        /// Read from the joined batch row, so it is NULL when no BatchNo matches.
        /// </summary>
        [LogicName("批号")]
        public System.Nullable<System.Int64> BatchNo_ID { get; set; }

        [LogicName("批号")]
        public string BatchNo_Name { get; set; }

        /// <summary>
        /// Read from the joined goods row. It and the goods fields below are all NULL when the root
        /// view's Goods_ID matches nothing.
        /// </summary>
        [DFPrompt("存货")]
        [LogicName("存货")]
        public System.Nullable<System.Int64> Goods_ID { get; set; }

        [DFPrompt("存货编号")]
        [LogicName("存货编号")]
        public string Goods_Code { get; set; }

        [DFPrompt("存货名称")]
        [LogicName("存货名称")]
        public string Goods_Name { get; set; }

        [DFPrompt("规格")]
        [LogicName("规格")]
        public string Goods_Type { get; set; }

        [DFPrompt("辅单位")]
        [LogicName("辅单位")]
        public string Goods_SecondaryUnit1 { get; set; }

        /// <summary>
        /// Reached through the buyer, so it depends on both the document and buyer joins finding
        /// rows.
        /// </summary>
        [LogicName("购货分类ID")]
        [DFPrompt("客户分类")]
        public System.Nullable<System.Int64> BuyerClass_ID { get; set; }

        [LogicName("购货分类")]
        [DFPrompt("客户分类")]
        public string BuyerClass_Name { get; set; }

        /// <summary>
        /// Unit text taken from the root view. It is the unit that UnitNum and Price are expressed
        /// in, by their labels.
        /// </summary>
        [LogicName("报价单位")]
        public string Unit { get; set; }

        [DFPrompt("辅单位数量")]
        [LogicName("辅单位数量")]
        public System.Nullable<Forks.Utils.Money<System.Decimal>> SecondaryUnit1Num { get; set; }

        /// <summary>
        /// Pass-through quantity from the root view. It is separate from MainUnitNum, which feeds
        /// the computed statistic columns.
        /// </summary>
        [LogicName("报价数量")]
        public System.Nullable<Forks.Utils.Money<System.Decimal>> UnitNum { get; set; }

        [LogicName("单价")]
        public System.Nullable<Forks.Utils.Money<System.Decimal>> Price { get; set; }

        /// <summary>
        /// Pass-through from the root view. It is the numerator of StatisticPrice.
        /// </summary>
        [LogicName("金额")]
        public System.Nullable<Forks.Utils.Money<FendaVan.WPFFrameworks.金额>> Money { get; set; }

        /// <summary>
        /// Taken from the root view itself, so it stays set even when no outbound document row is
        /// found.
        /// </summary>
        [LogicName("出库单号")]
        public System.Nullable<System.Int64> SaleOutStore_ID { get; set; }

        /// <summary>
        /// Read from the joined document, so it is NULL when the document is missing.
        /// </summary>
        [LogicName("车牌号")]
        public string Car_Number { get; set; }

        /// <summary>
        /// The store comes from the document's Store_ID. It also supplies the accounting unit
        /// below.
        /// </summary>
        [LogicName("发货仓库")]
        public System.Nullable<System.Int64> Store_ID { get; set; }

        [LogicName("发货仓库")]
        public string Store_Name { get; set; }

        public System.Nullable<System.Int64> Store_Organization_ID { get; set; }

        /// <summary>
        /// The buyer comes from the document's Buyer_ID. Zone and buyer class are reached through
        /// it.
        /// </summary>
        [LogicName("购货客户")]
        public System.Nullable<System.Int64> Buyer_ID { get; set; }

        [LogicName("购货客户")]
        public string Buyer_Name { get; set; }

        public System.Nullable<System.Int64> Buyer_Organization_ID { get; set; }

        [LogicName("购货客户编码")]
        public string Buyer_Code { get; set; }

        /// <summary>
        /// Pass-through from the root view, not from the document.
        /// </summary>
        [LogicName("发货时间")]
        public System.Nullable<System.DateTime> LoadTime { get; set; }

        /// <summary>
        /// The raw ID on the document. Staff_Name3 comes from a separate Staff join, so either one
        /// can be NULL on its own.
        /// </summary>
        [LogicName("司机")]
        public System.Nullable<System.Int64> Staff_ID3 { get; set; }

        [LogicName("司机")]
        public string Staff_Name3 { get; set; }

        /// <summary>
        /// The accounting unit that belongs to the store, not one linked to the document directly.
        /// </summary>
        [DFPrompt("会计单位")]
        [LogicName("会计单位")]
        public System.Nullable<System.Int64> AccountingUnit_ID { get; set; }

        [DFPrompt("会计单位")]
        [LogicName("会计单位")]
        public string AccountingUnit_Name { get; set; }

        public System.Nullable<System.Int64> AccountingUnit_Organization_ID { get; set; }

        /// <summary>
        /// Looked up from the root view's OtherAccountingUnit_ID, so it is independent of the
        /// document join.
        /// </summary>
        [LogicName("往来单位")]
        public System.Nullable<System.Int64> OtherAccountingUnit_ID { get; set; }

        [LogicName("往来单位")]
        public string OtherAccountingUnit_Name { get; set; }

        public System.Nullable<System.Int64> OtherAccountingUnit_Organization_ID { get; set; }

        /// <summary>
        /// The department from the document's Dept_ID. Its tree levels are exposed in the
        /// Dept_TreeDeep properties.
        /// </summary>
        [DFPrompt("销售部门")]
        [LogicName("销售部门")]
        public System.Nullable<System.Int64> Dept_ID { get; set; }

        [LogicName("销售部门")]
        [DFPrompt("销售部门")]
        public string Dept_Name { get; set; }

        public System.Nullable<System.Int64> Dept_Organization_ID { get; set; }


        /// <summary>
        /// The class of the goods row.
        /// </summary>
        [DFPrompt("存货分类")]
        [LogicName("存货分类")]
        public System.Nullable<System.Int64> GoodsClass_ID { get; set; }

        [DFPrompt("存货分类")]
        [LogicName("存货分类")]
        public string GoodsClass_Name { get; set; }

        /// <summary>
        /// The Catalog33 row linked from the goods. Catalog33_Spell below is that row's Spell
        /// column.
        /// </summary>
        [DFPrompt("存货品牌")]
        [LogicName("存货品牌")]
        public System.Nullable<System.Int64> Catalog33_ID { get; set; }

        public string Catalog33_Spell { get; set; }

        [DFPrompt("存货品牌")]
        [LogicName("存货品牌")]
        public string Catalog33_Name { get; set; }

        /// <summary>
        /// The Catalog34 row linked from the goods. Catalog34_Spell is its Spell column.
        /// </summary>
        [LogicName("产品线")]
        [DFPrompt("产品线")]
        public System.Nullable<System.Int64> Catalog34_ID { get; set; }

        public string Catalog34_Spell { get; set; }

        [DFPrompt("产品线")]
        [LogicName("产品线")]
        public string Catalog34_Name { get; set; }

        

        /// <summary>
        /// long? is the same type as Nullable&lt;Int64&gt;, used for the zone IDs here and below.
        /// </summary>
        [LogicName("地区ID")]
        [DFPrompt("销售地区")]
        public long? Zone_ID { get; set; }

        [DFPrompt("销售地区")]
        [LogicName("地区")]
        public string Zone_Name { get; set; }

        /// <summary>
        /// The goods' tax rate, read from the joined goods row.
        /// </summary>
        [LogicName("税率")]
        public System.Nullable<Forks.Utils.Money<FendaVan.Sale.MoneyTemplate.税率>> Goods_TaxRate { get; set; }

        /// <summary>
        /// Level IDs copied from the department row's own TreeDeep1ID..TreeDeep8ID columns.
        /// </summary>
        public System.Nullable<System.Int64> Dept_TreeDeep1ID { get; set; }

        public System.Nullable<System.Int64> Dept_TreeDeep2ID { get; set; }

        public System.Nullable<System.Int64> Dept_TreeDeep3ID { get; set; }

        public System.Nullable<System.Int64> Dept_TreeDeep4ID { get; set; }

        public System.Nullable<System.Int64> Dept_TreeDeep5ID { get; set; }

        public System.Nullable<System.Int64> Dept_TreeDeep6ID { get; set; }

        public System.Nullable<System.Int64> Dept_TreeDeep7ID { get; set; }

        public System.Nullable<System.Int64> Dept_TreeDeep8ID { get; set; }


        /// <summary>
        /// Each name comes from the Dept row whose ID equals the matching level ID. It is NULL when
        /// that level ID is NULL or matches no row.
        /// </summary>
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
        /// Level IDs read from the goods class row.
        /// </summary>
        public System.Nullable<System.Int64> GoodsClass_TreeDeep1ID { get; set; }

        public System.Nullable<System.Int64> GoodsClass_TreeDeep2ID { get; set; }

        public System.Nullable<System.Int64> GoodsClass_TreeDeep3ID { get; set; }

        public System.Nullable<System.Int64> GoodsClass_TreeDeep4ID { get; set; }

        public System.Nullable<System.Int64> GoodsClass_TreeDeep5ID { get; set; }

        public System.Nullable<System.Int64> GoodsClass_TreeDeep6ID { get; set; }

        public System.Nullable<System.Int64> GoodsClass_TreeDeep7ID { get; set; }

        public System.Nullable<System.Int64> GoodsClass_TreeDeep8ID { get; set; }


        /// <summary>
        /// Names of the goods class levels. They are NULL wherever the level join found no row.
        /// </summary>
        [LogicName("存货分类")]
        public string GoodsClass_TreeDeep1Name { get; set; }

        [LogicName("存货分类")]
        public string GoodsClass_TreeDeep2Name { get; set; }

        [LogicName("存货分类")]

        public string GoodsClass_TreeDeep3Name { get; set; }

        [LogicName("存货分类")]
        public string GoodsClass_TreeDeep4Name { get; set; }

        [LogicName("存货分类")]
        public string GoodsClass_TreeDeep5Name { get; set; }

        [LogicName("存货分类")]
        public string GoodsClass_TreeDeep6Name { get; set; }

        [LogicName("存货分类")]
        public string GoodsClass_TreeDeep7Name { get; set; }

        [LogicName("存货分类")]
        public string GoodsClass_TreeDeep8Name { get; set; }

        /// <summary>
        /// Level IDs read from the Catalog33 row.
        /// </summary>
        public System.Nullable<System.Int64> Catalog33_TreeDeep1ID { get; set; }

        public System.Nullable<System.Int64> Catalog33_TreeDeep2ID { get; set; }

        public System.Nullable<System.Int64> Catalog33_TreeDeep3ID { get; set; }

        public System.Nullable<System.Int64> Catalog33_TreeDeep4ID { get; set; }

        public System.Nullable<System.Int64> Catalog33_TreeDeep5ID { get; set; }

        public System.Nullable<System.Int64> Catalog33_TreeDeep6ID { get; set; }

        public System.Nullable<System.Int64> Catalog33_TreeDeep7ID { get; set; }

        public System.Nullable<System.Int64> Catalog33_TreeDeep8ID { get; set; }

        /// <summary>
        /// Catalog33 level names, filled from aliases "Catalog331".."Catalog338".
        /// </summary>
        [DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep1Name { get; set; }

        [DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep2Name { get; set; }

        [DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep3Name { get; set; }

        [DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep4Name { get; set; }

        [DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep5Name { get; set; }

        [DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep6Name { get; set; }

        [DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep7Name { get; set; }

        [DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep8Name { get; set; }

        /// <summary>
        /// Level IDs read from the Catalog34 row.
        /// </summary>
        public System.Nullable<System.Int64> Catalog34_TreeDeep1ID { get; set; }

        public System.Nullable<System.Int64> Catalog34_TreeDeep2ID { get; set; }

        public System.Nullable<System.Int64> Catalog34_TreeDeep3ID { get; set; }

        public System.Nullable<System.Int64> Catalog34_TreeDeep4ID { get; set; }

        public System.Nullable<System.Int64> Catalog34_TreeDeep5ID { get; set; }

        public System.Nullable<System.Int64> Catalog34_TreeDeep6ID { get; set; }

        public System.Nullable<System.Int64> Catalog34_TreeDeep7ID { get; set; }

        public System.Nullable<System.Int64> Catalog34_TreeDeep8ID { get; set; }

        /// <summary>
        /// Catalog34 level names, filled from aliases "Catalog341".."Catalog348".
        /// </summary>
        [DFPrompt("产品线")]
        public string Catalog34_TreeDeep1Name { get; set; }

        [DFPrompt("产品线")]
        public string Catalog34_TreeDeep2Name { get; set; }

        [DFPrompt("产品线")]
        public string Catalog34_TreeDeep3Name { get; set; }

        [DFPrompt("产品线")]
        public string Catalog34_TreeDeep4Name { get; set; }

        [DFPrompt("产品线")]
        public string Catalog34_TreeDeep5Name { get; set; }

        [DFPrompt("产品线")]
        public string Catalog34_TreeDeep6Name { get; set; }

        [DFPrompt("产品线")]
        public string Catalog34_TreeDeep7Name { get; set; }

        [DFPrompt("产品线")]
        public string Catalog34_TreeDeep8Name { get; set; }

        /// <summary>
        /// Zone level IDs, declared as long? for levels 1–2 and Nullable&lt;Int64&gt; for the rest.
        /// These are the same type.
        /// </summary>
        public long? Zone_TreeDeep1ID { get; set; }

        public long? Zone_TreeDeep2ID { get; set; }

        public System.Nullable<System.Int64> Zone_TreeDeep3ID { get; set; }

        public System.Nullable<System.Int64> Zone_TreeDeep4ID { get; set; }

        public System.Nullable<System.Int64> Zone_TreeDeep5ID { get; set; }

        public System.Nullable<System.Int64> Zone_TreeDeep6ID { get; set; }

        public System.Nullable<System.Int64> Zone_TreeDeep7ID { get; set; }

        public System.Nullable<System.Int64> Zone_TreeDeep8ID { get; set; }


        /// <summary>
        /// Zone level names. They are NULL whenever the buyer, zone or level join misses.
        /// </summary>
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

        /// <summary>
        /// Buyer class level IDs read from the class row.
        /// </summary>
        public System.Nullable<System.Int64> BuyerClass_TreeDeep1ID { get; set; }

        public System.Nullable<System.Int64> BuyerClass_TreeDeep2ID { get; set; }

        public System.Nullable<System.Int64> BuyerClass_TreeDeep3ID { get; set; }

        public System.Nullable<System.Int64> BuyerClass_TreeDeep4ID { get; set; }

        public System.Nullable<System.Int64> BuyerClass_TreeDeep5ID { get; set; }

        public System.Nullable<System.Int64> BuyerClass_TreeDeep6ID { get; set; }

        public System.Nullable<System.Int64> BuyerClass_TreeDeep7ID { get; set; }

        public System.Nullable<System.Int64> BuyerClass_TreeDeep8ID { get; set; }


        /// <summary>
        /// Buyer class level names from the BuyerClass1..8 joins.
        /// </summary>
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

        /// <summary>
        /// Public parameterless constructor that sets nothing. Every property starts at its default
        /// value.
        /// </summary>
        public DiffOfSaleAndOut_View()
        {
        }
    }
}
