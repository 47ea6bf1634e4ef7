/*
 * Builds a database view that totals sale-out detail quantities per bill header, goods, gift flag,
 * buyer and sales zone, and maps each result row onto a typed class. CreateView starts from detail
 * rows, inner-joins each one to its bill, buyer, goods and the buyer's zone, and drops goods that
 * are not available. It groups by header, goods and zone fields, and adds route columns from the
 * UseCar module when that module exists, or NULL placeholders when it does not. It then builds SQL
 * Server text and appends the plain columns and the two sums to the built select. The properties
 * take the output column names, and the ReferenceTo/Join properties pull names and tree-level ids
 * from related entities through those id columns.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.Sale.BO;
using FendaVan.WebPluginFramework;
using Forks.EnterpriseServices.SqlDoms;
using Forks.Utils;
using Forks.Utils.Data;
using FendaVan.Sale.BL;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using FendaVan.WPFFrameworks;
using NameValueTemplate = FendaVan.WPFFrameworks.NameValueTemplate;


namespace QUASALIA.Report.BO.Views
{
    /// <summary>
    /// Row type of the view. Each plain property has the same name as a column alias emitted by
    /// CreateView, so renaming one side needs the same rename on the other.
    /// </summary>
    [DFClass()]
    [Forks.EnterpriseServices.DomainObjects2.MapToView()]
    [LogicName("备货二维表_视图")]
    public class SaleOutGoods2D_View : ICreateView
    {
        #region ICreateView 成员

        /// <summary>
        /// Builds the query in two stages. The DQueryDom stage sets joins, the filter, the grouping
        /// and the route columns. After Build, the raw SelectDom stage adds the remaining columns
        /// as text that refers to the join aliases by name. Every column added in either stage is
        /// either listed in GroupBy or wrapped in sum(), as SQL Server requires for a grouped
        /// select.
        /// </summary>
        public ISqlDom CreateView()
        {
            // These alias strings ("detail", "saleOutStore", "buyer", "goods", "Zone") reappear as
            // text in the AddExpression calls below, so changing one here without changing it
            // there breaks the generated SQL.
            JoinAlias saleOutStore_ItemAlias = new JoinAlias("detail", typeof(SaleOutStore_Detail));
            JoinAlias saleOutStoreAlias = new JoinAlias("saleOutStore", typeof(SaleOutStore));
            JoinAlias buyerAlias = new JoinAlias("buyer", typeof(Buyer));
            JoinAlias goodsAlias = new JoinAlias("goods", typeof(Goods));
            JoinAlias  zoneAlias = new JoinAlias("Zone", typeof(Zone));

            // Detail lines are the driving table: before grouping, each input row is one bill
            // line.
            DQueryDom query = new DQueryDom(saleOutStore_ItemAlias);
            // Every join in this block is inner, so a detail line missing its bill, buyer, goods
            // or the buyer's zone falls out of the view and its quantity is not counted.
            query.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(saleOutStoreAlias),
              DQExpression.EQ(DQExpression.Field(saleOutStore_ItemAlias, "SaleOutStore_ID"), DQExpression.Field(saleOutStoreAlias, "ID")));
            query.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(buyerAlias),
                DQExpression.EQ(DQExpression.Field(saleOutStoreAlias, "Buyer_ID"), DQExpression.Field(buyerAlias, "ID")));
            query.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(goodsAlias),
                DQExpression.EQ(DQExpression.Field(saleOutStore_ItemAlias, "Goods_ID"), DQExpression.Field(goodsAlias, "ID")));
            // A buyer with no matching Zone row loses all of its lines here, because the join is
            // inner rather than left.
            query.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(zoneAlias), 
                DQCondition.EQ(buyerAlias, "Zone_ID", zoneAlias, "ID"));
            // Lines for goods whose Available flag is false are excluded before summing.
            query.Where.Conditions.Add(DQCondition.EQ(goodsAlias, "Available", true));

            // The grouping key defines one output row. For example, two lines of the same goods on
            // the same bill with quantities 3 and 5 give a single row with UnitNum 8. If one of
            // those lines is flagged IsPresent, the view gives two rows, one with 3 and one with
            // 5.
            query.GroupBy.Expressions.Add(DQExpression.Field(saleOutStoreAlias, "LoadTime"));
            query.GroupBy.Expressions.Add(DQExpression.Field(saleOutStoreAlias, "Store_ID"));
            query.GroupBy.Expressions.Add(DQExpression.Field(saleOutStoreAlias, "Car_ID"));
            query.GroupBy.Expressions.Add(DQExpression.Field(saleOutStoreAlias, "TransferBillID"));
            query.GroupBy.Expressions.Add(DQExpression.Field(saleOutStoreAlias, "Buyer_ID"));
            query.GroupBy.Expressions.Add(DQExpression.Field(saleOutStoreAlias, "OrderTime"));
            query.GroupBy.Expressions.Add(DQExpression.Field(saleOutStoreAlias, "Summary"));
            query.GroupBy.Expressions.Add(DQExpression.Field(saleOutStoreAlias, "TakeGoods_Type"));
            // Grouping by goods and by the gift flag keeps gift quantities apart from sold
            // quantities of the same item.
            query.GroupBy.Expressions.Add(DQExpression.Field(saleOutStore_ItemAlias, "Goods_ID"));
            query.GroupBy.Expressions.Add(DQExpression.Field(saleOutStore_ItemAlias,"IsPresent"));
            query.GroupBy.Expressions.Add(DQExpression.Field(goodsAlias, "GoodsClass_ID"));
            query.GroupBy.Expressions.Add(DQExpression.Field(goodsAlias, "Catalog33_ID"));
            query.GroupBy.Expressions.Add(DQExpression.Field(goodsAlias, "Catalog34_ID"));
            query.GroupBy.Expressions.Add(DQExpression.Field(buyerAlias, "ID"));   //客户放在分组里面避免客户重复关联出来的销售地区的不同
            // Zone ID is selected later as Zone_ID, so it has to appear in the grouping list.
            query.GroupBy.Expressions.Add(DQExpression.Field(zoneAlias, "ID"));
            // Bills in different states never merge into one row, because BillState is part of the
            // key.
            query.GroupBy.Expressions.Add(DQExpression.Field(saleOutStoreAlias, "BillState"));


            //如果有发货路线模块
            if (Util.HasModule("UseCar"))
            {
                // Both types are resolved at runtime from their assembly-qualified names, so this
                // assembly needs no compile-time reference to the UseCar assembly. Type.GetType
                // returns null when a type cannot be loaded.
                JoinAlias buyerSend_LineAlias = new JoinAlias("buyerSendLine", Type.GetType("QUASALIA.UseCar.BO.Views.Buyer_SendLine_View, QUASALIA.UseCar"));
                JoinAlias send_LineAlias = new JoinAlias("sendLine", Type.GetType("QUASALIA.UseCar.BO.SendLine, QUASALIA.UseCar"));
                // Left joins keep a bill whose buyer has no route entry, with empty route columns.
                // Buyer_SendLine_View holds one row (one route) per buyer, so no quantity repeats.
                query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(buyerSend_LineAlias),
                    DQCondition.EQ(buyerAlias, "ID", buyerSend_LineAlias, "Buyer_ID"));
                // The route name comes from the route entity, matched through the SendLine_ID held
                // in the buyer's route view row.
                query.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(send_LineAlias),
                    DQCondition.EQ(send_LineAlias, "ID", buyerSend_LineAlias, "SendLine_ID"));
                // These route columns are added before Build, unlike the other columns, because
                // they exist only in this branch.
                query.Columns.Add(DQSelectColumn.Create(DQExpression.Field(buyerSend_LineAlias, "SendLine_ID"), "SendLine_ID"));
                query.Columns.Add(DQSelectColumn.Create(DQExpression.Field(send_LineAlias, "Name"), "SendLine_Name"));
                query.Columns.Add(DQSelectColumn.Create(DQExpression.Field(buyerSend_LineAlias, "SendQueue"), "SendQueue"));
                // The three route columns are selected without aggregation, so they must also be
                // grouped. Otherwise SQL Server rejects the statement.
                query.GroupBy.Expressions.Add(DQExpression.Field(buyerSend_LineAlias, "SendLine_ID"));
                query.GroupBy.Expressions.Add(DQExpression.Field(send_LineAlias, "Name"));
                query.GroupBy.Expressions.Add(DQExpression.Field(buyerSend_LineAlias, "SendQueue"));
            }
            else
            {
                // Without the module, the same three aliases are emitted as NULL, so the row shape
                // stays fixed and the route properties read null.
                query.Columns.Add(DQSelectColumn.Create(DQExpression.NULL, "SendLine_ID"));
                query.Columns.Add(DQSelectColumn.Create(DQExpression.NULL, "SendLine_Name"));
                query.Columns.Add(DQSelectColumn.Create(DQExpression.NULL, "SendQueue"));
            }

            // Produces SQL for the SQL Server provider and casts the result to SelectDom, so that
            // raw column text can be appended to the built statement.
            SelectDom select =(SelectDom)
                query.Build(DbProviderType.SqlProvider, DbmsType.Sql200012000);
            // Each expression here repeats a field from the GroupBy list above. Adding a new plain
            // column requires adding it to GroupBy as well.
            select.Columns.AddExpression("saleOutStore.BillState", "BillState");
            select.Columns.AddExpression("saleOutStore.Summary", "Summary");
            select.Columns.AddExpression("saleOutStore.TakeGoods_Type", "TakeGoods_Type");
            select.Columns.AddExpression("saleOutStore.LoadTime", "LoadTime");
            select.Columns.AddExpression("saleOutStore.OrderTime", "OrderTime");
            select.Columns.AddExpression("saleOutStore.Store_ID", "Store_ID");
            select.Columns.AddExpression("saleOutStore.Car_ID", "Car_ID");
            select.Columns.AddExpression("saleOutStore.TransferBillID", "TransferBillID");
            select.Columns.AddExpression("saleOutStore.Buyer_ID", "Buyer_ID");
            // The buyer join condition equals saleOutStore.Buyer_ID, so the ID column always
            // carries the same value as Buyer_ID.
            select.Columns.AddExpression("buyer.ID", "ID");
            select.Columns.AddExpression("detail.Goods_ID", "Goods_ID");
            select.Columns.AddExpression("detail.IsPresent", "IsPresent");
            select.Columns.AddExpression("goods.GoodsClass_ID", "GoodsClass_ID");
            select.Columns.AddExpression("goods.Catalog33_ID", "Catalog33_ID");
            select.Columns.AddExpression("goods.Catalog34_ID", "Catalog34_ID");
            // These are the only aggregated columns. Under SQL semantics, a group whose values are
            // all NULL sums to NULL, which the nullable Money properties can hold.
            select.Columns.AddExpression("sum(detail.UnitNum)", "UnitNum");
            select.Columns.AddExpression("sum(detail.SecondaryUnit1Num)", "SecondaryUnit1Num");
            // The zone key is exposed under the alias Zone_ID, which all the Zone reference
            // properties below use as their join column.
            select.Columns.AddExpression("Zone.ID", "Zone_ID");

            return select;
        }

        #endregion
        /// <summary>
        /// Nullable, so a bill without a pickup type maps to null.
        /// </summary>
        [LogicName("提货方式")]
        public NamedValue<FendaVan.Sale.NamedValueTemplate.提货方式>? TakeGoods_Type { get; set; }

        /// <summary>
        /// Not nullable: the mapping expects every bill to have a state.
        /// </summary>
        [LogicName("单据状态")]
        public NamedValue<NameValueTemplate.单据状态> BillState { get; set; }

        [LogicName("赠品")]
        public bool IsPresent { get; set; }

        /// <summary>
        /// Null when the UseCar module is absent, or when the buyer has no route row, because of
        /// the left join.
        /// </summary>
        public int? SendQueue { get; set; }
        [LogicName("送货路线ID")]
        public long? SendLine_ID { get; set; }
        [LogicName("送货路线")]
        public string SendLine_Name { get; set; }
        /// <summary>
        /// Taken from buyer.ID, and equal to Buyer_ID for every row.
        /// </summary>
        [LogicName("购货客户ID")]
        public long? ID { get; set; }
        /// <summary>
        /// Declared non-nullable, so every bill in the view is expected to have an order time.
        /// </summary>
        [LogicName("订货时间")]
        public DateTime OrderTime { get; set; }
        [LogicName("发货时间")]
        public DateTime? LoadTime { get; set; }
        [LogicName("仓库")]
        public long? Store_ID { get; set; }
        [LogicName("运输车辆")]
        public long? Car_ID { get; set; }
        [LogicName("装车单号")]
        public long? TransferBillID { get; set; }
        [LogicName("购货客户")]
        public long? Buyer_ID { get; set; }
        [LogicName("存货")]
        public long? Goods_ID { get; set; }
        [LogicName("存货分类")]
        public long? GoodsClass_ID { get; set; }
        [LogicName("存货品牌")]
        public long? Catalog33_ID { get; set; }
        [LogicName("产品线")]
        public long? Catalog34_ID { get; set; }
        /// <summary>
        /// Sum of detail.UnitNum over the group; SecondaryUnit1Num is summed the same way from its
        /// own column.
        /// </summary>
        [LogicName("报价数量")]
        public Money<decimal>? UnitNum { get; set; }
        [LogicName("辅数量")]
        public Money<decimal>? SecondaryUnit1Num { get; set; }
        [LogicName("摘要")]
        public string Summary { get; set; }
        [LogicName("销售地区")]
        public long? Zone_ID { get; set; }
        
        //连接的引用字段
        [LogicName("销售地区")]
        [ReferenceTo(typeof(Zone), "Name"), Join("Zone_ID", "ID")]
        public string Zone_Name { get; set; }
        
        /// <summary>
        /// Resolves the store name through Store_ID, by looking up Store.ID.
        /// </summary>
        [LogicName("仓库")]
        [ReferenceTo(typeof(Store), "Name"), Join("Store_ID", "ID")]
        public string Store_Name { get; set; }

        /// <summary>
        /// Carries the store's Organization_ID, read through the same Store_ID join as the store
        /// name.
        /// </summary>
        [LogicName("仓库权限树")]
        [ReferenceTo(typeof(Store), "Organization_ID"), Join("Store_ID", "ID")]
        public long? Store_Organization_ID { get; set; }
        
        /// <summary>
        /// Car name looked up from Car_ID, which is grouped per bill header.
        /// </summary>
        [LogicName("运输车辆")]
        [ReferenceTo(typeof(Car), "Name"), Join("Car_ID", "ID")]
        public string Car_Name { get; set; }
        
        /// <summary>
        /// Buyer name resolved through Buyer_ID. The logic name is a placeholder text kept as
        /// written.
        /// </summary>
        [LogicName("${购货客户}")]
        [ReferenceTo(typeof(Buyer), "Name"), Join("Buyer_ID", "ID")]
        public string Buyer_Name { get; set; }

        /// <summary>
        /// The buyer's Organization_ID, joined on Buyer_ID like the name above.
        /// </summary>
        [LogicName("购货客户权限树")]
        [ReferenceTo(typeof(Buyer), "Organization_ID"), Join("Buyer_ID", "ID")]
        public long? Buyer_Organization_ID { get; set; }
        
        /// <summary>
        /// Goods code and, below, goods name are both read through Goods_ID.
        /// </summary>
        [LogicName("存货编号")]
        [ReferenceTo(typeof(Goods), "Code"), Join("Goods_ID", "ID")]
        public string Goods_Code { get; set; }
        
        [LogicName("存货名称")]
        [ReferenceTo(typeof(Goods), "Name"), Join("Goods_ID", "ID")]
        public string Goods_Name { get; set; }

        /// <summary>
        /// The buyer's class id is read from the Buyer row itself, not from a column of the view.
        /// </summary>
        [LogicName("客户分类")]
        [ReferenceTo(typeof(Buyer), "BuyerClass_ID"), Join("Buyer_ID", "ID")]
        public long? BuyerClass_ID { get; set; }

        /// <summary>
        /// The class name is looked up through the grouped GoodsClass_ID.
        /// </summary>
        [LogicName("存货分类")]
        [ReferenceTo(typeof(GoodsClass), "Name"), Join("GoodsClass_ID", "ID")]
        public string GoodsClass_Name { get; set; }

        /// <summary>
        /// Parent id and tree-level ids 1 to 8 of the goods class, each read through GoodsClass_ID.
        /// </summary>
        [ReferenceTo(typeof(GoodsClass), "ParentID"), Join("GoodsClass_ID", "ID")]
        public long? GoodsClass_ParentID { get; set; }
        [ReferenceTo(typeof(GoodsClass), "TreeDeep1ID"), Join("GoodsClass_ID", "ID")]
        public long? GoodsClass_TreeDeep1ID { get; set; }
        [ReferenceTo(typeof(GoodsClass), "TreeDeep2ID"), Join("GoodsClass_ID", "ID")]
        public long? GoodsClass_TreeDeep2ID { get; set; }
        [ReferenceTo(typeof(GoodsClass), "TreeDeep3ID"), Join("GoodsClass_ID", "ID")]
        public long? GoodsClass_TreeDeep3ID { get; set; }
        [ReferenceTo(typeof(GoodsClass), "TreeDeep4ID"), Join("GoodsClass_ID", "ID")]
        public long? GoodsClass_TreeDeep4ID { get; set; }
        [ReferenceTo(typeof(GoodsClass), "TreeDeep5ID"), Join("GoodsClass_ID", "ID")]
        public long? GoodsClass_TreeDeep5ID { get; set; }
        [ReferenceTo(typeof(GoodsClass), "TreeDeep6ID"), Join("GoodsClass_ID", "ID")]
        public long? GoodsClass_TreeDeep6ID { get; set; }
        [ReferenceTo(typeof(GoodsClass), "TreeDeep7ID"), Join("GoodsClass_ID", "ID")]
        public long? GoodsClass_TreeDeep7ID { get; set; }
        [ReferenceTo(typeof(GoodsClass), "TreeDeep8ID"), Join("GoodsClass_ID", "ID")]
        public long? GoodsClass_TreeDeep8ID { get; set; }


        /// <summary>
        /// The buyer-class tree levels 1 to 8 are read directly from Buyer through Buyer_ID, not
        /// through BuyerClass_ID.
        /// </summary>
        [ReferenceTo(typeof(Buyer), "BuyerClass_TreeDeep1ID"), Join("Buyer_ID", "ID")]
        public long? BuyerClass_TreeDeep1ID { get; set; }
        [ReferenceTo(typeof(Buyer), "BuyerClass_TreeDeep2ID"), Join("Buyer_ID", "ID")]
        public long? BuyerClass_TreeDeep2ID { get; set; }
        [ReferenceTo(typeof(Buyer), "BuyerClass_TreeDeep3ID"), Join("Buyer_ID", "ID")]
        public long? BuyerClass_TreeDeep3ID { get; set; }
        [ReferenceTo(typeof(Buyer), "BuyerClass_TreeDeep4ID"), Join("Buyer_ID", "ID")]
        public long? BuyerClass_TreeDeep4ID { get; set; }
        [ReferenceTo(typeof(Buyer), "BuyerClass_TreeDeep5ID"), Join("Buyer_ID", "ID")]
        public long? BuyerClass_TreeDeep5ID { get; set; }
        [ReferenceTo(typeof(Buyer), "BuyerClass_TreeDeep6ID"), Join("Buyer_ID", "ID")]
        public long? BuyerClass_TreeDeep6ID { get; set; }
        [ReferenceTo(typeof(Buyer), "BuyerClass_TreeDeep7ID"), Join("Buyer_ID", "ID")]
        public long? BuyerClass_TreeDeep7ID { get; set; }
        [ReferenceTo(typeof(Buyer), "BuyerClass_TreeDeep8ID"), Join("Buyer_ID", "ID")]
        public long? BuyerClass_TreeDeep8ID { get; set; }

        // 附加的被连接的实体字段
        [LogicName("存货品牌名称")]
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.Catalog), "Name"), Join("Catalog33_ID", "ID")]
        [DFPrompt("存货品牌")]
        public string Catalog33_Name { get; set; }

        /// <summary>
        /// Parent id and tree levels 1 to 8 of the Catalog33 entry, each joined on Catalog33_ID.
        /// </summary>
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.Catalog), "ParentID"), Join("Catalog33_ID", "ID")]
        public long? Catalog33_ParentID { get; set; }
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.Catalog), "TreeDeep1ID"), Join("Catalog33_ID", "ID")]
        public long? Catalog33_TreeDeep1ID { get; set; }
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.Catalog), "TreeDeep2ID"), Join("Catalog33_ID", "ID")]
        public long? Catalog33_TreeDeep2ID { get; set; }
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.Catalog), "TreeDeep3ID"), Join("Catalog33_ID", "ID")]
        public long? Catalog33_TreeDeep3ID { get; set; }
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.Catalog), "TreeDeep4ID"), Join("Catalog33_ID", "ID")]
        public long? Catalog33_TreeDeep4ID { get; set; }
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.Catalog), "TreeDeep5ID"), Join("Catalog33_ID", "ID")]
        public long? Catalog33_TreeDeep5ID { get; set; }
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.Catalog), "TreeDeep6ID"), Join("Catalog33_ID", "ID")]
        public long? Catalog33_TreeDeep6ID { get; set; }
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.Catalog), "TreeDeep7ID"), Join("Catalog33_ID", "ID")]
        public long? Catalog33_TreeDeep7ID { get; set; }
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.Catalog), "TreeDeep8ID"), Join("Catalog33_ID", "ID")]
        public long? Catalog33_TreeDeep8ID { get; set; }

        // 附加的被连接的实体字段
        [LogicName("产品线")]
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.Catalog), "Name"), Join("Catalog34_ID", "ID")]
        public string Catalog34_Name { get; set; }

        /// <summary>
        /// Same eight-level tree and parent id, read for the Catalog34 entry through Catalog34_ID.
        /// </summary>
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.Catalog), "ParentID"), Join("Catalog34_ID", "ID")]
        public long? Catalog34_ParentID { get; set; }
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.Catalog), "TreeDeep1ID"), Join("Catalog34_ID", "ID")]
        public long? Catalog34_TreeDeep1ID { get; set; }
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.Catalog), "TreeDeep2ID"), Join("Catalog34_ID", "ID")]
        public long? Catalog34_TreeDeep2ID { get; set; }
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.Catalog), "TreeDeep3ID"), Join("Catalog34_ID", "ID")]
        public long? Catalog34_TreeDeep3ID { get; set; }
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.Catalog), "TreeDeep4ID"), Join("Catalog34_ID", "ID")]
        public long? Catalog34_TreeDeep4ID { get; set; }
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.Catalog), "TreeDeep5ID"), Join("Catalog34_ID", "ID")]
        public long? Catalog34_TreeDeep5ID { get; set; }
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.Catalog), "TreeDeep6ID"), Join("Catalog34_ID", "ID")]
        public long? Catalog34_TreeDeep6ID { get; set; }
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.Catalog), "TreeDeep7ID"), Join("Catalog34_ID", "ID")]
        public long? Catalog34_TreeDeep7ID { get; set; }
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.Catalog), "TreeDeep8ID"), Join("Catalog34_ID", "ID")]
        public long? Catalog34_TreeDeep8ID { get; set; }

        // 附加的被连接的实体字段
        [ReferenceTo(typeof(Zone), "TreeDeep1ID"), Join("Zone_ID", "ID")]
        public long? Zone_TreeDeep1ID { get; set; }

        /// <summary>
        /// Zone tree levels 1 to 8 all join on Zone_ID, the alias emitted for Zone.ID in
        /// CreateView.
        /// </summary>
        [ReferenceTo(typeof(Zone), "TreeDeep2ID"), Join("Zone_ID", "ID")]
        public long? Zone_TreeDeep2ID { get; set; }

        [ReferenceTo(typeof(Zone), "TreeDeep3ID"), Join("Zone_ID", "ID")]
        public long? Zone_TreeDeep3ID { get; set; }

        [ReferenceTo(typeof(Zone), "TreeDeep4ID"), Join("Zone_ID", "ID")]
        public long? Zone_TreeDeep4ID { get; set; }

        [ReferenceTo(typeof(Zone), "TreeDeep5ID"), Join("Zone_ID", "ID")]
        public long? Zone_TreeDeep5ID { get; set; }

        [ReferenceTo(typeof(Zone), "TreeDeep6ID"), Join("Zone_ID", "ID")]
        public long? Zone_TreeDeep6ID { get; set; }

        [ReferenceTo(typeof(Zone), "TreeDeep7ID"), Join("Zone_ID", "ID")]
        public long? Zone_TreeDeep7ID { get; set; }

        [ReferenceTo(typeof(Zone), "TreeDeep8ID"), Join("Zone_ID", "ID")]
        public long? Zone_TreeDeep8ID { get; set; }
    }
}
