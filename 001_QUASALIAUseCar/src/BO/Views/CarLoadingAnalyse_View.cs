/*
 * Builds a SQL Server select that starts from each car-loading bill and left-joins its detail
 * rows. It then joins the sale-out-store bill each detail row points to, that bill's detail lines,
 * and the store named on that bill. The column aliases match this class's properties, so each
 * result row fills one view object. Properties carrying JoinAttribute and ReferenceTo are not in
 * the select list. Their attributes pair a selected ID column with a field of a referenced type
 * such as Car, Staff, Buyer, AccountingUnit or Goods.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.Utils.Data;
using FendaVan.WebPluginFramework;
using Forks.EnterpriseServices.SqlDoms;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.DataForm;
using FendaVan.WPFFrameworks;
using Forks.Utils;
using FendaVan.Sale.BO;
using NameValueTemplate = FendaVan.WPFFrameworks.NameValueTemplate;

namespace QUASALIA.UseCar.BO.Views
{
    /// <summary>
    /// 用车-装车单分析视图
    /// </summary>
    [LogicName("装车单分析_视图")]
    [DFClass]
    [MapToView]
    public class CarLoadingAnalyse_View :ICreateView
    {
        /// <summary>
        /// All joins are left joins, so a loading bill with no detail rows still yields one row
        /// with null out-store columns. Rows multiply along the joins: two detail rows, each
        /// pointing to an out-store bill with three lines, give six rows for one loading bill.
        /// </summary>
        public ISqlDom CreateView()
        {
            JoinAlias CarLoading = new JoinAlias("CarLoading", typeof(CarLoading));
            JoinAlias CarLoading_BillDetail = new JoinAlias("CarLoading_BillDetail", typeof(CarLoading_BillDetail));        //装车单明细                                
            JoinAlias SaleOutStore = new JoinAlias("SaleOutStore", typeof(SaleOutStore));     //销售出库单
            JoinAlias SaleOutStore_Detail=new JoinAlias("SaleOutStore_Detail",typeof(SaleOutStore_Detail));
            JoinAlias Store = new JoinAlias("Store", typeof(Store));            //仓库
             
            var builder = new DQueryDom(CarLoading);
            builder.From.AddJoin(JoinType.Left, new DQDmoSource(CarLoading_BillDetail), DQCondition.EQ(CarLoading, "ID", CarLoading_BillDetail, "CarLoading_ID"));
            // BillType 1 is tested inside the join condition, not in a WHERE clause. Detail rows
            // of any other type keep their row, but their SaleOutStore columns stay null. That
            // null ID also leaves the SaleOutStore_Detail and Store joins empty.
            builder.From.AddJoin(JoinType.Left, new DQDmoSource(SaleOutStore), DQCondition.And(DQCondition.EQ(CarLoading_BillDetail, "SaleOutStore_ID", SaleOutStore, "ID"), DQCondition.EQ(CarLoading_BillDetail, "BillType", 1)));
            builder.From.AddJoin(JoinType.Left, new DQDmoSource(SaleOutStore_Detail), DQCondition.EQ(SaleOutStore, "ID", SaleOutStore_Detail, "SaleOutStore_ID"));
            // The store comes from the out-store bill, not from the loading bill or its details.
            // It is null whenever no out-store bill matched.
            builder.From.AddJoin(JoinType.Left, new DQDmoSource(Store), DQCondition.EQ(SaleOutStore, "Store_ID", Store, "ID"));
             
            // The cast to SelectDom lets columns be appended after Build. Each expression is SQL
            // text for the MSSQL dialect chosen here, aliased to a property name.
            var select = (SelectDom)builder.Build(DbProviderType.Sql, DbmsType.MSSQLSERVER);

            // BuyerCount is a loading-bill header value, so it repeats on every joined row. In the
            // six-row example, summing BuyerNum would count it six times.
            select.Columns.AddExpression("CarLoading.BuyerCount", "BuyerNum");
            select.Columns.AddExpression("CarLoading.ID", "CarLoading_ID");
            select.Columns.AddExpression("CarLoading.BillState", "BillState");
            select.Columns.AddExpression("CarLoading.BillDate", "BillDate");
            select.Columns.AddExpression("CarLoading.Car_ID", "Car_ID");
            select.Columns.AddExpression("CarLoading.Staff_ID2", "Staff_ID2");
            select.Columns.AddExpression("CarLoading.Staff_ID", "Staff_ID");
            select.Columns.AddExpression("CarLoading.AccountingUnit_ID", "AccountingUnit_ID");
            select.Columns.AddExpression("CarLoading.Remark", "Remark");      
            select.Columns.AddExpression("SaleOutStore.Buyer_ID", "Buyer_ID");
            select.Columns.AddExpression("SaleOutStore.BillState", "SaleOutStore_State");
            select.Columns.AddExpression("SaleOutStore.DeliverAddress", "DeliverAddress");
            select.Columns.AddExpression("SaleOutStore.LoadTime", "LoadTime");
            select.Columns.AddExpression("SaleOutStore_Detail.Goods_ID", "Goods_ID");
            select.Columns.AddExpression("Store.ID", "Store_ID");
            select.Columns.AddExpression("Store.Name", "Store_Name");
            // ISNULL turns a missing out-store line into 0, so loading bills without matching
            // lines show zero quantity rather than null.
            select.Columns.AddExpression("Isnull(SaleOutStore_Detail.MainUnitNum,0)", "MainUnitNum");


            return select;
        }

        /// <summary>
        /// 送货客户数量
        /// </summary>
        [LogicName("送货客户数量")]
        public int BuyerNum { get; set; }


        #region 单头相关

        /// <summary>
        /// 单据编号
        /// </summary>
        [LogicName("装车单号")]
        public long CarLoading_ID { get; set; }

        /// <summary>
        /// 单据状态
        /// </summary>
        [LogicName("单据状态")]
        public NamedValue<NameValueTemplate.单据状态> BillState { get; set; }

        /// <summary>
        /// 业务日期
        /// </summary>
        [LogicName("装车单日期")]
        public DateTime BillDate { get; set; }


        /// <summary>
        /// 摘要
        /// </summary>
        [LogicName("摘要")]
        public string Remark { get; set; }

        /// <summary>
        /// 运输车辆编号
        /// </summary>
        [LogicName("运输车辆")]
        public long? Car_ID { get; set; }

        /// <summary>
        /// 运输车辆
        /// </summary>
        [JoinAttribute("Car_ID", "ID")]
        [ReferenceTo(typeof(Car), "Name")]
        [LogicName("运输车辆")]
        public string Car_Name { get; set; }

        /// <summary>
        /// 送货运输员
        /// </summary>
        [LogicName("送货人员")]
        public long? Staff_ID2 { get; set; }

        /// <summary>
        /// 经办人编号与名称
        /// </summary>
        [LogicName("经办人")]
        public long? Staff_ID { get; set; }

        /// <summary>
        /// Resolves the handler's name by matching the selected Staff_ID column against Staff.ID.
        /// </summary>
        [LogicName("经办人")]
        [JoinAttribute("Staff_ID", "ID")]
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.Staff), "Name")]
        public string Staff_Name { get; set; }


        /// <summary>
        /// Uses the same Staff type as Staff_Name, but through Staff_ID2, the delivery staff
        /// column.
        /// </summary>
        [LogicName("送货人员")]
        [JoinAttribute("Staff_ID2", "ID")]
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.Staff), "Name")]
        public string Staff_Name2 { get; set; }



        /// <summary>
        /// 会计单位
        /// </summary>
        [LogicName("会计单位")]
        public long? AccountingUnit_ID { get; set; }

        /// <summary>
        /// Reads Name from AccountingUnit through the selected AccountingUnit_ID column.
        /// </summary>
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.AccountingUnit), "Name")]
        [JoinAttribute("AccountingUnit_ID", "ID")]
        [LogicName("会计单位")]
        public string AccountingUnit_Name { get; set; }

        /// <summary>
        /// Uses the same AccountingUnit_ID join as AccountingUnit_Name, but reads Organization_ID
        /// instead of Name.
        /// </summary>
        [JoinAttribute("AccountingUnit_ID", "ID")]
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.AccountingUnit), "Organization_ID")]
        [LogicName("会计单位所属机构")]
        public long? AccountingUnit_Organization_ID { get; set; }
        #endregion

        #region 销售出库单
        /// <summary>
        /// 客户编号
        /// </summary>
        [LogicName("${购货客户}")]
        public long? Buyer_ID { get; set; }

        /// <summary>
        /// 客户编号
        /// </summary>
        [LogicName("${购货客户}编号")]
        [ReferenceTo(typeof(Buyer), "Code")]
        [JoinAttribute("Buyer_ID", "ID")]
        public string Buyer_Code { get; set; }



        /// <summary>
        /// 客户名称
        /// </summary>
        [LogicName("${购货客户}名称")]
        [ReferenceTo(typeof(Buyer), "Name")]
        [JoinAttribute("Buyer_ID", "ID")]
        public string Buyer_Name { get; set; }

        /// <summary>
        /// 客户权限ID
        /// </summary>
        [LogicName("购货客户权限树ID")]
        [JoinAttribute("Buyer_ID", "ID")]
        [ReferenceTo(typeof(Buyer), "Organization_ID")]
        public long? Buyer_Organization_ID { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        [LogicName("销售出库单状态")]
        public NamedValue<NameValueTemplate.单据状态>? SaleOutStore_State { get; set; }

        /// <summary>
        /// Comes from the out-store bill, so it is null for detail rows that are not BillType 1.
        /// </summary>
        [LogicName("送货地址")]
        public string DeliverAddress { get; set; }

        /// <summary>
        /// 发货日期
        /// </summary>
        [LogicName("发货日期")]
        public DateTime? LoadTime { get; set; }
        #endregion

        #region 单身 相关

        /// <summary>
        /// 存货编号
        /// </summary>
        [LogicName("存货ID")]
        public long? Goods_ID { get; set; }


        /// <summary>
        /// Resolved through Goods_ID, which is null when no out-store line matched, so the unit is
        /// then empty.
        /// </summary>
        [JoinAttribute("Goods_ID", "ID")]
        [ReferenceTo(typeof(Goods), "MainUnit")]
        [LogicName("主单位")]
        public string Goods_MainUnit { get; set; }

        /// <summary>
        /// Filled from the ISNULL expression, so it receives 0 rather than null when a row has no
        /// out-store line.
        /// </summary>
        [DFPrompt("数量")]
        public Money<decimal>? MainUnitNum { get; set; }

        /// <summary>
        /// 仓库
        /// </summary>
        [LogicName("仓库")]
        public long? Store_ID { get; set; }

        /// <summary>
        /// 仓库
        /// </summary>
        [LogicName("仓库")]
        public string Store_Name { get; set; }
        #endregion
    }
}
