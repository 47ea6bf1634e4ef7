/*
 * Collects sales detail lines whose documents have not moved past an early stage, and shapes them
 * into one report source. Three child views, for account bills, sales orders and sales outbound
 * bills, each join a header table to its detail table, filter by bill state, and emit one row per
 * detail line. Every child uses the same seventeen column aliases, which are the properties
 * declared on the union view that the children inherit, and tags its rows with a constant
 * bill-type label. UnEnterAccount_View then reads the union as one source and inner-joins it to
 * buyer, head office, accounting unit and goods to add names, codes and organisation IDs.
 */
using System;
using System.Linq;
using Forks.EnterpriseServices;
using Forks.Utils;
using Forks.Utils.Data;
using FendaVan.Sale.BO;
using FendaVan.WPFFrameworks.NameValueTemplate;
using FendaVan.WPFFrameworks;
using Forks.EnterpriseServices.DataForm;
using FendaVan.WebPluginFramework;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using Forks.EnterpriseServices.DomainObjects2;

namespace FendaVan.Sale.BO.Views
{
    #region [未入帐]
    /// <summary>
    /// 未入帐合并_视图
    /// </summary>
    [MapToView]
    [LogicName("未入帐合并_视图")]
    [Forks.EnterpriseServices.DataForm.DFClass]
    public class UnEnterAccount_Union_View : FendaVan.WebPluginFramework.ICreateUnionView
    {
        #region ICreateUnionView 成员

        /// <summary>
        /// 合并视图需重载此方法，返回参与合并的视图。
        /// </summary>
        /// <returns>参与合并的视图。</returns>
        public Type[] GetChildViewType()
        {
            // Lists the three children of the union. Each child's CreateView emits the same
            // seventeen aliases that this class declares as properties. A child added here must
            // emit every one of them, filling any column its source lacks with a literal null, as
            // the existing children do for LoadTime or EntryTime.
            return new Type[]{typeof(UnEnterAccount_Order_View),//销售订单
                              typeof(UnEnterAccount_SaleOutStore_View),//销售出库单
                              typeof(UnEnterAccount_AccountBill_View)};//销售账单
        }

        #endregion

        #region 属性

        /// <summary>
        /// 单据状态
        /// </summary>
        [LogicName("单据状态")]
        public NamedValue<单据状态> BillState { get; set; }


        /// <summary>
        /// 存货
        /// </summary>
        public long? Goods_ID { get; set; }
        /// <summary>
        /// 报价单位
        /// </summary>
        [LogicName("报价单位")]
        public string Unit { get; set; }
        /// <summary>
        /// 报价数量
        /// </summary>
        public Money<decimal>? UnitNum { get; set; }
        /// <summary>
        /// 辅数量
        /// </summary>
        public Money<decimal>? SecondaryUnit1Num { get; set; }
        /// <summary>
        /// 报价
        /// </summary>
        public Money<decimal>? Price { get; set; }
        /// <summary>
        /// 金额
        /// </summary>
        public Money<金额>? Money { get; set; }

        /// <summary>
        /// 订货时间
        /// </summary>
        [LogicName("订货时间")]
        public DateTime? OrderTime { get; set; }
        /// <summary>
        /// 发货时间
        /// </summary>
        [LogicName("发货时间")]
        public DateTime? LoadTime { get; set; }
        /// <summary>
        /// 到货时间
        /// </summary>
        [LogicName("到货时间")]
        public DateTime? ArriveTime { get; set; }
        /// <summary>
        /// 入帐时间
        /// </summary>
        [LogicName("入帐时间")]
        public DateTime? EntryTime { get; set; }
        /// <summary>
        /// 往来客户
        /// </summary>
        [DFPrompt("往来客户")]
        [LogicName("往来客户ID")]
        public long? HeadOffice_ID { get; set; }
        /// <summary>
        /// 客户
        /// </summary>
        public long? Buyer_ID { get; set; }

        /// <summary>
        /// 单据ID
        /// </summary>
        public long? BillID { get; set; }
        /// <summary>
        /// 单据类型
        /// </summary>
        public string BillType { get; set; }

        /// <summary>
        /// 会计单位
        /// </summary>
        [DFPrompt("会计单位")]
        [LogicName("会计单位ID")]
        public long? AccountingUnit_ID { get; set; }
        /// <summary>
        /// 客户订单号
        /// </summary>
        [LogicName("客户订单号")]
        public string BuyerOrder_ID { get; set; }

        #endregion
    }

    /// <summary>
    /// 未入帐_帐单_视图
    /// </summary>
    [MapToView]
    [Forks.EnterpriseServices.DataForm.DFClass]
    [LogicName("未入帐_帐单_视图")]
    public class UnEnterAccount_AccountBill_View : UnEnterAccount_Union_View, ICreateView
    {
        #region ICreateView 成员
        /// <summary>
        /// Produces one row per account bill detail line whose header is still in the 未审核 state.
        /// Once the header is in any other state, all of its lines leave the view.
        /// </summary>
        public ISqlDom CreateView()
        {
            // These alias names are the table prefixes used inside the raw column strings below,
            // such as accountBill.ID. Renaming an alias means renaming every string that uses it,
            // or the generated SQL will refer to an unknown table.
            JoinAlias join_AccountBill = new JoinAlias("accountBill", typeof(AccountBill));//帐单
            JoinAlias join_AccountBillDetail = new JoinAlias("accountBillDetail", typeof(AccountBill_Detail));//帐单明细

            //连接
            var query = new DQueryDom(join_AccountBillDetail);
            // Inner join from detail to header on AccountBill_ID. A detail whose header row is
            // missing produces no row, and a header with no details contributes nothing.
            query.From.AddJoin(JoinType.Join,
                new DQDmoSource(join_AccountBill),
                DQCondition.EQ(join_AccountBillDetail, "AccountBill_ID", join_AccountBill, "ID"));

            //帐单：未审核
            query.Where.Conditions.Add(DQCondition.EQ(join_AccountBill, "BillState", 单据状态.未审核));

            // Builds the query for SQL Server and casts it to SelectDom, whose Columns collection
            // accepts raw SQL expressions paired with an output alias.
            var sel = (SelectDom)query.Build(DbProviderType.SqlClient, DbmsType.SqlServerCustom);

            // Header columns repeat on every detail line of the same bill, so BillID is not unique
            // in the view. For example, a bill with three lines yields three rows that share one
            // BillID.
            sel.Columns.AddExpression("accountBill.ID", "BillID");
            // This is a quoted SQL string literal, not a column. It labels every row from this
            // source so rows can still be told apart after the union.
            sel.Columns.AddExpression("'帐单'", "BillType");
            sel.Columns.AddExpression("accountBill.Buyer_ID", "Buyer_ID");

            // No load time is read for account bills. The literal null keeps a LoadTime column
            // present, so this child emits the same aliases as its siblings.
            sel.Columns.AddExpression("null", "LoadTime");//订单发货时间
            sel.Columns.AddExpression("accountBill.OrderTime", "OrderTime");
            sel.Columns.AddExpression("accountBill.ArriveTime", "ArriveTime");
            // This child is the only one of the three that supplies a real EntryTime. The order
            // and outbound children emit null for it.
            sel.Columns.AddExpression("accountBill.EntryTime", "EntryTime");

            sel.Columns.AddExpression("accountBill.HeadOffice_ID", "HeadOffice_ID");
            sel.Columns.AddExpression("accountBill.AccountingUnit_ID", "AccountingUnit_ID");
            sel.Columns.AddExpression("accountBill.BillState", "BillState");
            sel.Columns.AddExpression("accountBill.BuyerOrder_ID", "BuyerOrder_ID");

            // Line-level goods, unit, quantities, price and amount come from the detail table, one
            // value per row.
            sel.Columns.AddExpression("accountBillDetail.Goods_ID", "Goods_ID");
            sel.Columns.AddExpression("accountBillDetail.Unit", "Unit");
            sel.Columns.AddExpression("accountBillDetail.UnitNum", "UnitNum");
            sel.Columns.AddExpression("accountBillDetail.SecondaryUnit1Num", "SecondaryUnit1Num");
            sel.Columns.AddExpression("accountBillDetail.Price", "Price");
            sel.Columns.AddExpression("accountBillDetail.Money", "Money");

            return sel;
        }

        #endregion
    }

    /// <summary>
    /// 未入帐_销售订单_视图
    /// </summary>
    [MapToView]
    [LogicName("未入帐_销售订单_视图")]
    [Forks.EnterpriseServices.DataForm.DFClass]
    public class UnEnterAccount_Order_View : UnEnterAccount_Union_View, ICreateView
    {
        #region ICreateView 成员
        /// <summary>
        /// Produces one row per sales order detail line whose order is either still 未审核, or is 已审核
        /// with no outbound quantity recorded.
        /// </summary>
        public ISqlDom CreateView()
        {
            JoinAlias join_Order = new JoinAlias("orders", typeof(Order));//销售订单
            JoinAlias join_OrderDetail = new JoinAlias("orderDetail", typeof(Order_Detail));//销售订单子表

            //连接
            var query = new DQueryDom(join_OrderDetail);
            // Inner join from detail to order header on Order_ID, so orphan details and orders
            // without details yield no rows.
            query.From.AddJoin(JoinType.Join,
                new DQDmoSource(join_Order),
                DQCondition.EQ(join_OrderDetail, "Order_ID", join_Order, "ID"));

            //审核：未审核 或 审核完未出库的单据 BillState=0 or(BillState=1 and (AlreadyOutStoreNum is null or AlreadyOutStoreNum=0))
            var conds = query.Where.Conditions;
            // Example: a 已审核 order with AlreadyOutStoreNum null or 0 is kept, while the same order
            // with AlreadyOutStoreNum 5 is dropped. An order in any state other than these two is
            // dropped whatever its quantity. The IsNull branch is needed because in SQL an
            // equality test against a NULL column is never true, so null quantities would
            // otherwise be lost.
            conds.Add(
                DQCondition.Or(
                    DQCondition.EQ(join_Order, "BillState", 单据状态.未审核),
                    DQCondition.And(DQCondition.EQ(join_Order, "BillState", 单据状态.已审核),
                                    DQCondition.Or(DQCondition.IsNull(DQExpression.Field(join_Order, "AlreadyOutStoreNum")),
                                                   DQCondition.EQ(join_Order, "AlreadyOutStoreNum", 0)))));

            // Builds the SQL Server select so that columns can be appended as raw expressions
            // under the union's aliases.
            var sel = (SelectDom)query.Build(DbProviderType.SqlClient, DbmsType.SqlServerCustom);

            sel.Columns.AddExpression("orders.ID", "BillID");
            // A constant label that marks each row from this source after the union.
            sel.Columns.AddExpression("'销售订单'", "BillType");
            sel.Columns.AddExpression("orders.Buyer_ID", "Buyer_ID");

            // Orders supply their own LoadTime, unlike account bills, while EntryTime is a literal
            // null here.
            sel.Columns.AddExpression("orders.LoadTime", "LoadTime");//订单发货时间
            sel.Columns.AddExpression("orders.OrderTime", "OrderTime");
            sel.Columns.AddExpression("orders.ArriveTime", "ArriveTime");
            sel.Columns.AddExpression("null", "EntryTime");//入帐时间

            sel.Columns.AddExpression("orders.HeadOffice_ID", "HeadOffice_ID");
            // AccountingUnit_ID is read from the order header, whereas the outbound child takes it
            // from the joined warehouse.
            sel.Columns.AddExpression("orders.AccountingUnit_ID", "AccountingUnit_ID");
            sel.Columns.AddExpression("orders.BillState", "BillState");
            sel.Columns.AddExpression("orders.BuyerOrder_ID", "BuyerOrder_ID");

            // Detail-line values, one per order line, under the same aliases as the other
            // children.
            sel.Columns.AddExpression("orderDetail.Goods_ID", "Goods_ID");
            sel.Columns.AddExpression("orderDetail.Unit", "Unit");
            sel.Columns.AddExpression("orderDetail.UnitNum", "UnitNum");
            sel.Columns.AddExpression("orderDetail.SecondaryUnit1Num", "SecondaryUnit1Num");
            sel.Columns.AddExpression("orderDetail.Price", "Price");
            sel.Columns.AddExpression("orderDetail.Money", "Money");

            return sel;
        }

        #endregion
    }

    /// <summary>
    /// 未入帐_销售出库单_视图
    /// </summary>
    [MapToView]
    [LogicName("未入帐_销售出库单_视图")]
    [Forks.EnterpriseServices.DataForm.DFClass]
    public class UnEnterAccount_SaleOutStore_View : UnEnterAccount_Union_View, ICreateView
    {
        #region ICreateView 成员
        /// <summary>
        /// Produces one row per sales outbound detail line whose bill is 未审核, or is 已审核 and has no
        /// AccountBillSaleOutStoreLinker row whose UniqueID equals the bill's ID.
        /// </summary>
        public ISqlDom CreateView()
        {
            JoinAlias join_SaleOutStore = new JoinAlias("saleOutStore", typeof(SaleOutStore));//销售出库单
            JoinAlias join_SaleOutStoreDetail = new JoinAlias("saleOutStoreDetail", typeof(SaleOutStore_Detail));//销售出库明细
            // The warehouse is joined only to supply AccountingUnit_ID for this child.
            JoinAlias join_Store = new JoinAlias("store", typeof(Store));//仓库
            //帐单出库关联
            JoinAlias join_AccountBillSaleOutStoreLinker = new JoinAlias(typeof(AccountBillSaleOutStoreLinker));

            //连接
            var query = new DQueryDom(join_SaleOutStoreDetail);
            // Inner join from detail to outbound header on SaleOutStore_ID.
            query.From.AddJoin(JoinType.Join,
                new DQDmoSource(join_SaleOutStore),
                DQCondition.EQ(join_SaleOutStoreDetail, "SaleOutStore_ID", join_SaleOutStore, "ID"));
            // Inner join to the warehouse on Store_ID. An outbound bill whose Store_ID is null or
            // matches no store row drops out of the view entirely, whatever its state.
            query.From.AddJoin(JoinType.Join,
                new DQDmoSource(join_Store),
                DQCondition.EQ(join_SaleOutStore, "Store_ID", join_Store, "ID"));

            //帐单出库明细 和 销售出库单
            query.From.AddJoin(JoinType.Left,
                new DQDmoSource(join_AccountBillSaleOutStoreLinker),
                DQCondition.EQ(join_SaleOutStore, "ID", join_AccountBillSaleOutStoreLinker, "UniqueID"));

            //销售出库： 未审核 或 已审核且没有明细单号
            var conds = query.Where.Conditions;
            // After the left join, the linker's UniqueID is null only when no linker row matched
            // the bill's ID. An approved bill that a linker row already points to is therefore
            // excluded. The linker alias needs no name, because its column is referenced only
            // through DQExpression and never in the raw strings.
            conds.Add(
                DQCondition.Or(
                    DQCondition.EQ(join_SaleOutStore, "BillState", 单据状态.未审核),
                    DQCondition.And(DQCondition.EQ(join_SaleOutStore, "BillState", 单据状态.已审核),
                                    DQCondition.IsNull(DQExpression.Field(join_AccountBillSaleOutStoreLinker, "UniqueID")))));


            // Builds the SQL Server select so that columns can be appended as raw expressions.
            var sel = (SelectDom)query.Build(DbProviderType.SqlClient, DbmsType.SqlServerCustom);

            sel.Columns.AddExpression("saleOutStore.ID", "BillID");
            // A constant label marking rows from outbound bills.
            sel.Columns.AddExpression("'销售出库单'", "BillType");
            sel.Columns.AddExpression("saleOutStore.Buyer_ID", "Buyer_ID");

            sel.Columns.AddExpression("saleOutStore.LoadTime", "LoadTime");//订单发货时间
            sel.Columns.AddExpression("saleOutStore.OrderTime", "OrderTime");
            sel.Columns.AddExpression("saleOutStore.ArriveTime", "ArriveTime");
            // EntryTime has no source here and is emitted as a literal null.
            sel.Columns.AddExpression("null", "EntryTime");//入帐时间

            sel.Columns.AddExpression("saleOutStore.HeadOffice_ID", "HeadOffice_ID");
            sel.Columns.AddExpression("saleOutStore.BillState", "BillState");
            sel.Columns.AddExpression("saleOutStore.BuyerOrder_ID", "BuyerOrder_ID");

            // AccountingUnit_ID comes from the joined warehouse rather than the outbound header,
            // which is why the store join above is required.
            sel.Columns.AddExpression("store.AccountingUnit_ID", "AccountingUnit_ID");

            // Detail-line values, one per outbound line.
            sel.Columns.AddExpression("saleOutStoreDetail.Goods_ID", "Goods_ID");
            sel.Columns.AddExpression("saleOutStoreDetail.Unit", "Unit");
            sel.Columns.AddExpression("saleOutStoreDetail.UnitNum", "UnitNum");
            sel.Columns.AddExpression("saleOutStoreDetail.SecondaryUnit1Num", "SecondaryUnit1Num");
            sel.Columns.AddExpression("saleOutStoreDetail.Price", "Price");
            sel.Columns.AddExpression("saleOutStoreDetail.Money", "Money");

            return sel;
        }

        #endregion
    }

    /// <summary>
    /// 未入帐_视图
    /// </summary>
    [MapToView]
    [Forks.EnterpriseServices.DataForm.DFClass]
    [LogicName("未入帐_视图")]
    public class UnEnterAccount_View : ICreateView
    {
        #region ICreateView 成员

        /// <summary>
        /// Reads the union view as if it were a table under the alias UnEnterAccount, and widens
        /// each row with master-data columns.
        /// </summary>
        public ISqlDom CreateView()
        {
            // The union view type is the root source of this query. Its alias UnEnterAccount is
            // the prefix used by the column strings below, so the two must stay identical.
            JoinAlias join_UnEnterAccount = new JoinAlias("UnEnterAccount", typeof(UnEnterAccount_Union_View));//未入帐合并视图
            JoinAlias join_Buyer = new JoinAlias("buyer", typeof(Buyer));//购货客户
            JoinAlias join_HeachOffice = new JoinAlias("headOffice", typeof(HeadOffice));//往来客户
            JoinAlias join_AccountingUnit = new JoinAlias("accountingUnit", typeof(AccountingUnit));//会计单位
            JoinAlias join_Goods = new JoinAlias("goods", typeof(Goods));//存货

            var query = new DQueryDom(join_UnEnterAccount);
            // All four joins are inner joins, so a union row is dropped whenever its Buyer_ID,
            // HeadOffice_ID, AccountingUnit_ID or Goods_ID is null or matches no row. For example,
            // a union row with a null Buyer_ID appears in the union but not here.
            query.From.AddJoin(JoinType.Join, new DQDmoSource(join_Buyer),
                DQCondition.EQ(join_UnEnterAccount, "Buyer_ID", join_Buyer, "ID"));
            query.From.AddJoin(JoinType.Join, new DQDmoSource(join_HeachOffice),
                DQCondition.EQ(join_UnEnterAccount, "HeadOffice_ID", join_HeachOffice, "ID"));
            query.From.AddJoin(JoinType.Join, new DQDmoSource(join_AccountingUnit),
                DQCondition.EQ(join_UnEnterAccount, "AccountingUnit_ID", join_AccountingUnit, "ID"));
            query.From.AddJoin(JoinType.Join, new DQDmoSource(join_Goods),
                DQCondition.EQ(join_UnEnterAccount, "Goods_ID", join_Goods, "ID"));

            // Builds the SQL Server select so the output columns can be listed explicitly.
            var sel = (SelectDom)query.Build(DbProviderType.SqlClient, DbmsType.SqlServerCustom);

            // Bill identity, type label and state pass through unchanged from the union row.
            sel.Columns.AddExpression("UnEnterAccount.BillID", "BillID");
            sel.Columns.AddExpression("UnEnterAccount.BillType", "BillType");
            sel.Columns.AddExpression("UnEnterAccount.BillState", "BillState");

            sel.Columns.AddExpression("UnEnterAccount.LoadTime", "LoadTime");//订单发货时间
            sel.Columns.AddExpression("UnEnterAccount.OrderTime", "OrderTime");
            sel.Columns.AddExpression("UnEnterAccount.ArriveTime", "ArriveTime");
            sel.Columns.AddExpression("UnEnterAccount.EntryTime", "EntryTime");

            sel.Columns.AddExpression("UnEnterAccount.BuyerOrder_ID", "BuyerOrder_ID");

            // IDs are read from the joined master tables rather than the union. Under the
            // inner-join conditions they equal the union's values.
            sel.Columns.AddExpression("headOffice.ID", "HeadOffice_ID");
            sel.Columns.AddExpression("headOffice.Name", "HeadOffice_Name");
            // Organisation IDs of the head office, accounting unit and buyer are exposed alongside
            // their names.
            sel.Columns.AddExpression("headOffice.Organization_ID", "HeadOffice_Organization_ID");

            sel.Columns.AddExpression("accountingUnit.ID", "AccountingUnit_ID");
            sel.Columns.AddExpression("accountingUnit.Name", "AccountingUnit_Name");
            sel.Columns.AddExpression("accountingUnit.Organization_ID", "AccountingUnit_Organization_ID");

            sel.Columns.AddExpression("buyer.ID", "Buyer_ID");
            sel.Columns.AddExpression("buyer.Name", "Buyer_Name");
            sel.Columns.AddExpression("buyer.Organization_ID", "Buyer_Organization_ID");

            // Goods columns add code, name, spell, type and the secondary unit name. The secondary
            // quantity itself still comes from the union row below.
            sel.Columns.AddExpression("goods.ID", "Goods_ID");
            sel.Columns.AddExpression("goods.Code", "Goods_Code");
            sel.Columns.AddExpression("goods.Name", "Goods_Name");
            sel.Columns.AddExpression("goods.Spell", "Goods_Spell");
            sel.Columns.AddExpression("goods.Type", "Goods_Type");
            sel.Columns.AddExpression("goods.SecondaryUnit1", "SecondaryUnit1");

            // Unit, quantities, price and amount pass through unchanged from the union row.
            sel.Columns.AddExpression("UnEnterAccount.Unit", "Unit");
            sel.Columns.AddExpression("UnEnterAccount.UnitNum", "UnitNum");
            sel.Columns.AddExpression("UnEnterAccount.SecondaryUnit1Num", "SecondaryUnit1Num");
            sel.Columns.AddExpression("UnEnterAccount.Price", "Price");
            sel.Columns.AddExpression("UnEnterAccount.Money", "Money");

            return sel;
        }

        #region 属性

        /// <summary>
        /// 单据状态
        /// </summary>
        [LogicName("单据状态")]
        public NamedValue<单据状态> BillState { get; set; }

        /// <summary>
        /// 往来客户ID
        /// </summary>
        [LogicName("往来客户ID")]
        [DFPrompt("往来客户")]
        public long? HeadOffice_ID { get; set; }
        /// <summary>
        /// 往来客户名称
        /// </summary>
        [LogicName("往来客户名称")]
        public string HeadOffice_Name { get; set; }
        /// <summary>
        /// 往来客户组织
        /// </summary>
        [LogicName("往来客户组织")]
        public long? HeadOffice_Organization_ID { get; set; }

        /// <summary>
        /// 存货ID
        /// </summary>
        [LogicName("存货ID")]        
        [DFPrompt("存货")]
        public long? Goods_ID { get; set; }
        /// <summary>
        /// 存货编号
        /// </summary>
        [LogicName("存货编号")]
        public string Goods_Code { get; set; }
        /// <summary>
        /// 存货名称
        /// </summary>
        [LogicName("存货名称")]
        public string Goods_Name { get; set; }
        /// <summary>
        /// 规格
        /// </summary>
        [LogicName("规格")]
        public string Goods_Type { get; set; }
        /// <summary>
        /// 存货简码
        /// </summary>
        public string Goods_Spell { get; set; }

        /// <summary>
        /// 报价单位
        /// </summary>
        [LogicName("报价单位")]
        public string Unit { get; set; }
        /// <summary>
        /// 辅单位
        /// </summary>
        [LogicName("辅单位")]
        [DFPrompt("辅单位")]
        public string SecondaryUnit1 { get; set; }

        /// <summary>
        /// 单据号
        /// </summary>
        [DFPrompt("单据号")]
        [LogicName("单据号")]
        public long? BillID { get; set; }
        /// <summary>
        /// 单据类型
        /// </summary>
        [LogicName("单据类型")]
        public string BillType { get; set; }

        /// <summary>
        /// 订单时间
        /// </summary>
        [LogicName("订单时间")]
        public DateTime? OrderTime { get; set; }
        /// <summary>
        /// 订单发货时间
        /// </summary>
        [LogicName("订单发货时间")]
        public DateTime? LoadTime { get; set; }
        /// <summary>
        /// 到货时间
        /// </summary>
        [LogicName("到货时间")]
        public DateTime? ArriveTime { get; set; }
        /// <summary>
        /// 入帐时间
        /// </summary>
        [LogicName("入帐时间")]
        public DateTime? EntryTime { get; set; }

        /// <summary>
        /// 报价数量
        /// </summary>
        [LogicName("报价数量")]
        public Money<Decimal>? UnitNum { get; set; }     
        /// <summary>
        /// 辅数量
        /// </summary>
        [LogicName("辅数量")]
        public Money<Decimal>? SecondaryUnit1Num { get; set; }
        /// <summary>
        /// 单价
        /// </summary>
        [LogicName("单价")]
        public Money<Decimal>? Price { get; set; }
        /// <summary>
        /// 金额
        /// </summary>
        [LogicName("金额")]
        public Money<金额>? Money { get; set; }

        /// <summary>
        /// 购货客户
        /// </summary>
        [LogicName("${购货客户}ID")]
        [DFPrompt("${购货客户}")]
        public long? Buyer_ID { get; set; }
        /// <summary>
        /// 购货客户
        /// </summary>
        [LogicName("${购货客户}名称")]
        public string Buyer_Name { get; set; }
        /// <summary>
        /// 购货客户
        /// </summary>
        [LogicName("${购货客户}组织")]
        public long? Buyer_Organization_ID { get; set; }

        /// <summary>
        /// 会计单位
        /// </summary>
        [LogicName("会计单位组织")]
        public long? AccountingUnit_Organization_ID { get; set; }
        /// <summary>
        /// 会计单位
        /// </summary>
        [DFPrompt("会计单位")]
        [LogicName("会计单位ID")]
        public long? AccountingUnit_ID { get; set; }
        /// <summary>
        /// 会计单位
        /// </summary>
        [DFPrompt("会计单位")]
        [LogicName("会计单位名称")]
        public string AccountingUnit_Name { get; set; }

        /// <summary>
        /// 客户订单号
        /// </summary>
        [LogicName("客户订单号")]
        public string BuyerOrder_ID { get; set; }

        #endregion

        #endregion
    }
    #endregion
}
