/*
 * Lists the goods lines loaded on each car-loading bill by unioning three sources: sale out-store
 * details, transfer-out details and other out-store details. Each source is joined to
 * CarLoading_BillDetail, whose SaleOutStore_ID holds the source bill's ID and whose BillType picks
 * which source that ID belongs to. The three SELECTs emit the same columns in the same order, with
 * NULL where a source has no such value, so they can be stacked. Store, goods code, name, type and
 * units are then resolved through the ReferenceTo/Join properties on the view.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using Forks.Utils;
using Forks.Utils.Data;
using FendaVan.Sale.BO;
using FendaVan.Sale.NamedValueTemplate;
using FendaVan.WebPluginFramework;
using FendaVan.WPFFrameworks;
using FendaVan.WPFFrameworks.NameValueTemplate;
using NameValueTemplate = FendaVan.WPFFrameworks.NameValueTemplate;


namespace QUASALIA.UseCar.BO.Views
{
    /// <summary>
    /// 装车单存货明细视图
    /// </summary>
    [LogicName("装车单存货明细视图")]
    [DFClass]
    [MapToView]
    [Serializable]
    public class CarLoadingGoodsDetails_View : ICreateView
    {
        /// <summary>
        /// Builds one SELECT per source bill type, chains them with UnionNext and emits SQL for
        /// SqlClient; a column added to one branch must be added at the same position in all three.
        /// </summary>
        public ISqlDom CreateView()
        {
            JoinAlias saleOutStore = new JoinAlias("SaleOutStore", typeof(SaleOutStore));
            JoinAlias saleOutStore_Detail = new JoinAlias("SaleOutStore_Detail", typeof(SaleOutStore_Detail));
            JoinAlias carLoading_BillDetail = new JoinAlias("CarLoading_BillDetail", typeof(CarLoading_BillDetail));
            JoinAlias otherOutStore = new JoinAlias("otherOutStore", typeof(OtherOutStore));
            JoinAlias otherOutStoreDetail = new JoinAlias("OtherOutStoreDetail", typeof(OtherOutStore_Detail));
            JoinAlias transferOut = new JoinAlias("TransferOutDetail", typeof(TransferOut));
            JoinAlias transferOut_Detail= new JoinAlias("TransferOut_Detail", typeof(TransferOut_Detail));
            // First branch, sale out-store details, also supplies the column names of the union
            // result.
            var dto = new DQueryDom(saleOutStore_Detail);
            dto.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(saleOutStore), DQCondition.EQ(saleOutStore, "ID", saleOutStore_Detail, "SaleOutStore_ID"));
            // Matching on both the bill ID and BillType is needed because SaleOutStore_ID holds
            // IDs from three tables; without the type test, a transfer or other bill with the same
            // numeric ID would pull in these sale rows.
            dto.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(carLoading_BillDetail),
                             DQCondition.And(DQCondition.EQ(saleOutStore_Detail, "SaleOutStore_ID", carLoading_BillDetail,
                                                            "SaleOutStore_ID"),
                                             DQCondition.EQ(carLoading_BillDetail, "BillType",
                                                            单据类型_Sale.销售出库单)));
            dto.Columns.Add(DQSelectColumn.Field("CarLoading_ID", carLoading_BillDetail));
            dto.Columns.Add(DQSelectColumn.Field("SendQueue", carLoading_BillDetail));
            dto.Columns.Add(DQSelectColumn.Field("BillType", carLoading_BillDetail));
            dto.Columns.Add(DQSelectColumn.Field("SaleOutStore_ID", carLoading_BillDetail));
            // Only this branch aliases the column as Store_ID; the others call it OutStore_ID, but
            // a union takes names from its first SELECT, so all rows land in the Store_ID
            // property.
            dto.Columns.Add(DQSelectColumn.Field("Store_ID", saleOutStore));
            dto.Columns.Add(DQSelectColumn.Field("Order_ID", saleOutStore));
            dto.Columns.Add(DQSelectColumn.Field("Goods_ID", saleOutStore_Detail));
            dto.Columns.Add(DQSelectColumn.Field("PlanSecondaryUnit1Num", saleOutStore_Detail));
            dto.Columns.Add(DQSelectColumn.Field("PlanMainUnitNum", saleOutStore_Detail));
            dto.Columns.Add(DQSelectColumn.Field("SecondaryUnit1Num", saleOutStore_Detail));
            dto.Columns.Add(DQSelectColumn.Field("MainUnitNum", saleOutStore_Detail));
            dto.Columns.Add(DQSelectColumn.Field("TransitBase", saleOutStore_Detail));
            // Renamed so it fills Goods_Remark rather than a plain Remark column.
            dto.Columns.Add(DQSelectColumn.Field("Remark", saleOutStore_Detail, "Goods_Remark"));
            dto.Columns.Add(DQSelectColumn.Field("BatchNo_Name", saleOutStore_Detail, "BatchNo_Name"));
            dto.Columns.Add(DQSelectColumn.Field("BeginProduceTime", saleOutStore_Detail));
            dto.Columns.Add(DQSelectColumn.Field("Buyer_Name", saleOutStore, "Buyer_Name"));
            dto.Columns.Add(DQSelectColumn.Field("Money", saleOutStore_Detail));
            dto.Columns.Add(DQSelectColumn.Field("Buyer_ID", saleOutStore, "Buyer_ID"));
            // Aliased to DetailID; the value is the row ID of whichever detail table the row came
            // from.
            dto.Columns.Add(DQSelectColumn.Field("ID", saleOutStore_Detail, "DetailID"));
            // Each branch applies the same InEQ test on its bill header's BillState against 已作废,
            // so the state rule matches across all three sources.
            dto.Where.Conditions.Add(DQCondition.InEQ(saleOutStore, "BillState", NameValueTemplate.单据状态.已作废));

            // Second branch, transfer-out details, selected through the 调出单 bill type.
            var dto2 = new DQueryDom(transferOut_Detail);
            dto2.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(transferOut), DQCondition.EQ(transferOut, "ID", transferOut_Detail, "TransferOut_ID"));
            dto2.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(carLoading_BillDetail),
                             DQCondition.And(DQCondition.EQ(transferOut_Detail, "TransferOut_ID", carLoading_BillDetail,
                                                            "SaleOutStore_ID"),
                                             DQCondition.EQ(carLoading_BillDetail, "BillType",
                                                            单据类型_Sale.调出单)));
            dto2.Columns.Add(DQSelectColumn.Field("CarLoading_ID", carLoading_BillDetail));
            dto2.Columns.Add(DQSelectColumn.Field("SendQueue", carLoading_BillDetail));
            dto2.Columns.Add(DQSelectColumn.Field("BillType", carLoading_BillDetail));
            dto2.Columns.Add(DQSelectColumn.Field("SaleOutStore_ID", carLoading_BillDetail));
            // Position, not the OutStore_ID alias, decides where this value goes in the union; it
            // fills Store_ID.
            dto2.Columns.Add(DQSelectColumn.Field("OutStore_ID", transferOut, "Store_ID"));
            // Transfer-out bills carry no order, planned quantities, buyer name or buyer ID here,
            // so those positions are filled with NULL to keep the column count and order aligned
            // with the first branch.
            dto2.Columns.Add(DQSelectColumn.Create(DQExpression.NULL,"Order_ID"));
            dto2.Columns.Add(DQSelectColumn.Field("Goods_ID", transferOut_Detail));
            dto2.Columns.Add(DQSelectColumn.Create(DQExpression.NULL, "PlanSecondaryUnit1Num"));
            dto2.Columns.Add(DQSelectColumn.Create(DQExpression.NULL, "PlanMainUnitNum"));
            dto2.Columns.Add(DQSelectColumn.Field("SecondaryUnit1Num", transferOut_Detail));
            dto2.Columns.Add(DQSelectColumn.Field("MainUnitNum", transferOut_Detail));
            dto2.Columns.Add(DQSelectColumn.Field("TransitBase", transferOut_Detail));
            dto2.Columns.Add(DQSelectColumn.Field("Remark", transferOut_Detail, "Goods_Remark"));
            dto2.Columns.Add(DQSelectColumn.Field("BatchNo_Name", transferOut_Detail, "BatchNo_Name"));
            dto2.Columns.Add(DQSelectColumn.Field("BeginProduceTime", transferOut_Detail));
            dto2.Columns.Add(DQSelectColumn.Create(DQExpression.NULL, "Buyer_Name"));
            // Money is taken from the transfer-out detail row itself, just as the other branches
            // take it from their own details.
            dto2.Columns.Add(DQSelectColumn.Field("Money", transferOut_Detail));
            dto2.Columns.Add(DQSelectColumn.Create(DQExpression.NULL, "Buyer_ID"));
            dto2.Columns.Add(DQSelectColumn.Field("ID", transferOut_Detail, "DetailID"));
            dto2.Where.Conditions.Add(DQCondition.InEQ(transferOut, "BillState", NameValueTemplate.单据状态.已作废));

            // Third branch, other out-store details, selected through the 其他出库单 bill type.
            var dto3 = new DQueryDom(otherOutStoreDetail);
            dto3.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(otherOutStore), DQCondition.EQ(otherOutStore,"ID",otherOutStoreDetail,"OtherOutStore_ID"));
            dto3.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(carLoading_BillDetail),
                             DQCondition.And(DQCondition.EQ(otherOutStoreDetail, "OtherOutStore_ID", carLoading_BillDetail,
                                                            "SaleOutStore_ID"), DQCondition.EQ(carLoading_BillDetail, "BillType",
                                                                      单据类型_Sale.其他出库单)));
            dto3.Columns.Add(DQSelectColumn.Field("CarLoading_ID", carLoading_BillDetail));
            dto3.Columns.Add(DQSelectColumn.Field("SendQueue", carLoading_BillDetail));
            dto3.Columns.Add(DQSelectColumn.Field("BillType", carLoading_BillDetail));
            dto3.Columns.Add(DQSelectColumn.Field("SaleOutStore_ID", carLoading_BillDetail));
            // Like the transfer branch, the warehouse sits at the fifth position and ends up in
            // Store_ID.
            dto3.Columns.Add(DQSelectColumn.Field("OutStore_ID", otherOutStore, "Store_ID"));
            dto3.Columns.Add(DQSelectColumn.Create(DQExpression.NULL, "Order_ID"));
            dto3.Columns.Add(DQSelectColumn.Field("Goods_ID", otherOutStoreDetail));
            dto3.Columns.Add(DQSelectColumn.Create(DQExpression.NULL, "PlanSecondaryUnit1Num"));
            dto3.Columns.Add(DQSelectColumn.Create(DQExpression.NULL, "PlanMainUnitNum"));
            dto3.Columns.Add(DQSelectColumn.Field("SecondaryUnit1Num", otherOutStoreDetail));
            dto3.Columns.Add(DQSelectColumn.Field("MainUnitNum", otherOutStoreDetail));
            // Unlike the transfer branch, this source also gives NULL for TransitBase.
            dto3.Columns.Add(DQSelectColumn.Create(DQExpression.NULL, "TransitBase"));
            dto3.Columns.Add(DQSelectColumn.Field("Remark", otherOutStoreDetail, "Goods_Remark"));
            dto3.Columns.Add(DQSelectColumn.Field("BatchNo_Name", otherOutStoreDetail, "BatchNo_Name"));
            dto3.Columns.Add(DQSelectColumn.Field("BeginProduceTime", otherOutStoreDetail));
            dto3.Columns.Add(DQSelectColumn.Create(DQExpression.NULL, "Buyer_Name"));
            dto3.Columns.Add(DQSelectColumn.Field("Money", otherOutStoreDetail));
            // Rows from this source, like transfer-out rows, therefore always have a NULL Buyer_ID
            // and Buyer_Name.
            dto3.Columns.Add(DQSelectColumn.Create(DQExpression.NULL, "Buyer_ID"));
            dto3.Columns.Add(DQSelectColumn.Field("ID", otherOutStoreDetail, "DetailID"));
            dto3.Where.Conditions.Add(DQCondition.InEQ(otherOutStore, "BillState", NameValueTemplate.单据状态.已作废));


            // The union is chained: the sale SELECT links to the transfer SELECT, which in turn
            // links to the other out-store SELECT, giving sale UNION transfer UNION other.
            dto.UnionNext.Select = dto2;
            // AutoEleminateDistinct is set on both links, so the two unions use the same mode.
            dto.UnionNext.Type = UnionType.AutoEleminateDistinct;

            dto2.UnionNext.Select = dto3;
            dto2.UnionNext.Type = UnionType.AutoEleminateDistinct;

            // Only the head of the chain is built; the other two branches are reached through
            // UnionNext.
            return dto.Build(DbProviderType.SqlClient);
        }

        /// <summary>
        /// Row IDs from three detail tables share this column, so the same number can appear for
        /// different sources; pair it with BillType to tell rows apart.
        /// </summary>
        public long DetailID { get; set; }

        //装车单号
        [LogicName("装车单号")]
        public long CarLoading_ID { get; set; }

        //排序
        [LogicName("排序")]
        public int? SendQueue { get; set; }

        //单据类型
        [LogicName("单据类型")]
        public NamedValue<单据类型>? BillType { get; set; }

        //出库单号
        [LogicName("出库单号")]
        public long? SaleOutStore_ID { get; set; }

        //仓库ID
        [LogicName("仓库ID")]
        public long? Store_ID { get; set; }

        //客户ID
        [LogicName("客户ID")]
        public long? Buyer_ID { get; set; }

        //客户
        [LogicName("客户")]
        public string Buyer_Name { get; set; }

        /// <summary>
        /// Resolved by joining the view's Store_ID to Store.ID, so it works for all three sources
        /// as long as the warehouse is non-null.
        /// </summary>
        [ReferenceTo(typeof (Store), "Name")]
        [Join("Store_ID", "ID")]
        [LogicName("仓库")]
        public string Store_Name { get; set; }

        //订单号
        [LogicName("订单号")]
        public long? Order_ID { get; set; }

        //存货ID
        [LogicName("存货ID")]
        public long? Goods_ID { get; set; }

        /// <summary>
        /// Goods_Code, Goods_Name, Goods_Type and both unit columns each join Goods_ID to Goods.ID
        /// and read one Goods field.
        /// </summary>
        [Join("Goods_ID", "ID")]
        [LogicName("存货编号")]
        [ReferenceTo(typeof(Goods), "Code")]
        public string Goods_Code { get; set; }

        [ReferenceTo(typeof(Goods), "Name")]
        [Join("Goods_ID", "ID")]
        [LogicName("存货名称")]
        public string Goods_Name { get; set; }

        //存货规格
        [LogicName("存货规格")]
        [ReferenceTo(typeof(Goods), "Type")]
        [Join("Goods_ID", "ID")]
        public string Goods_Type { get; set; }

        //辅单位
        [LogicName("辅单位")]
        [ReferenceTo(typeof(Goods), "SecondaryUnit1")]
        [Join("Goods_ID", "ID")]
        public string Goods_SecondaryUnit1 { get; set; }

        /// <summary>
        /// A NULL Goods_ID leaves this and the other Goods-derived columns empty.
        /// </summary>
        [ReferenceTo(typeof(Goods), "MainUnit")]
        //主单位
        [LogicName("主单位")]
        [Join("Goods_ID", "ID")]
        public string Goods_MainUnit { get; set; }

        //计划件数
        [LogicName("计划件数")]
        public Money<decimal>? PlanSecondaryUnit1Num { get; set; }

        //计划数量
        [LogicName("计划数量")]
        public Money<decimal>? PlanMainUnitNum { get; set; }

        //件数
        [LogicName("件数")]
        public Money<decimal>? SecondaryUnit1Num { get; set; }

        //数量
        [LogicName("数量")]
        public Money<decimal>? MainUnitNum { get; set; }

        //金额
        [LogicName("金额")]
        public Money<金额>? Money { get; set; }

        //运输基数
        [LogicName("运输基数")]
        public Money<decimal>? TransitBase { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [LogicName("备注")]
        public string Goods_Remark { get; set; }

        /// <summary>
        /// 批号
        /// </summary>
        [LogicName("批号")]
        public string BatchNo_Name { get; set; }

        /// <summary>
        /// 生产日期
        /// </summary>
        [LogicName("生产日期")]
        [DFPrompt("生产日期")]
        public DateTime? BeginProduceTime { get; set; }
    }
}
