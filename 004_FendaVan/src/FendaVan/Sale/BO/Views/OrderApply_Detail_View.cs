/*
 * Builds the SQL for a read-only view with one row per OrderApply_Detail line. Each row is widened
 * with the line's goods and goods class, and with the parent OrderApply and that order's buyer,
 * zone, buyer class, dept and staff. CreateView first puts the joins into a DQueryDom keyed by
 * string aliases. It then builds that into a SelectDom and appends named column expressions that
 * refer to those alias strings. Most output column names equal a property declared further down,
 * each labelled through LogicName.
 */
using System;
using System.Linq;
using Forks.EnterpriseServices;
using Forks.Utils;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using System.Data.OleDb;
using Forks.Utils.Data;
using Forks.EnterpriseServices.DataForm;
using FendaVan.Sale.BO;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO.Views
{
    /// <summary>
    /// 订单申请存货明细视图
    /// </summary>
    [DFClass]
    [MapToView]
    [LogicName("订单申请_存货明细_视图")]
    public class OrderApply_Detail_View : FendaVan.WebPluginFramework.ICreateView
    {
        /// <summary>
        /// Returns the query as an ISqlDom and runs nothing itself. The steps must stay in this
        /// order: joins, then Build, then columns, because the columns are added to the built
        /// SelectDom and not to the DQueryDom.
        /// </summary>
        public ISqlDom CreateView()
        {       
           
            // The first JoinAlias argument is the alias written into the SQL. Column texts below
            // such as "Goods.Name" and "OrderApply.OrderTime" use these exact strings, so renaming
            // an alias means editing those expressions as well.
            JoinAlias alias1 = new JoinAlias("OrderApply_Detail", typeof(OrderApply_Detail));
            JoinAlias alias2 = new JoinAlias("Goods", typeof(Goods));
            JoinAlias alias3 = new JoinAlias("GoodsClass", typeof(GoodsClass));
            JoinAlias alias4 = new JoinAlias("OrderApply", typeof(OrderApply));
            JoinAlias alias5 = new JoinAlias("Buyer", typeof(Buyer));
            JoinAlias alias6 = new JoinAlias("Zone", typeof(Zone));
            JoinAlias alias7 = new JoinAlias("BuyerClass", typeof(BuyerClass));
            JoinAlias alias8 = new JoinAlias("Dept", typeof(Dept));
            JoinAlias alias9 = new JoinAlias("Staff", typeof(Staff));           

            // alias1 (OrderApply_Detail) is the root source, and the other eight aliases reach the
            // FROM clause only through the joins below.
            DQueryDom dqueryDom = new DQueryDom(alias1);

            //连接语句

            dqueryDom.From.AddJoin(JoinType.Join, new DQDmoSource(alias2), DQCondition.EQ(alias1, "Goods_ID", alias2, "ID"));
            // GoodsClass is reached through Goods.GoodsClass_ID, not from the detail line. This
            // join therefore has to follow the Goods join, since an SQL ON condition may only
            // refer to sources already joined.
            dqueryDom.From.AddJoin(JoinType.Join, new DQDmoSource(alias3), DQCondition.EQ(alias2, "GoodsClass_ID", alias3, "ID"));
            dqueryDom.From.AddJoin(JoinType.Join, new DQDmoSource(alias4), DQCondition.EQ(alias1, "OrderApply_ID", alias4, "ID"));
            // The same chain rule applies here. Buyer hangs off OrderApply.Buyer_ID, so it must
            // come after the OrderApply join, and Zone and BuyerClass are read from the Buyer row,
            // so they must come after Buyer.
            dqueryDom.From.AddJoin(JoinType.Join, new DQDmoSource(alias5), DQCondition.EQ(alias4, "Buyer_ID", alias5, "ID"));
            dqueryDom.From.AddJoin(JoinType.Join, new DQDmoSource(alias6), DQCondition.EQ(alias5, "Zone_ID", alias6, "ID"));
            dqueryDom.From.AddJoin(JoinType.Join, new DQDmoSource(alias7), DQCondition.EQ(alias5, "BuyerClass_ID", alias7, "ID"));
            // Dept and Staff are taken from the OrderApply header rather than the buyer, so a row
            // shows the department and salesperson recorded on the order.
            dqueryDom.From.AddJoin(JoinType.Join, new DQDmoSource(alias8), DQCondition.EQ(alias4, "Dept_ID", alias8, "ID"));
            dqueryDom.From.AddJoin(JoinType.Join, new DQDmoSource(alias9), DQCondition.EQ(alias4, "Staff_ID", alias9, "ID"));   
            
 

            // Build turns the source and joins into a SelectDom, and the cast relies on Build
            // returning that type here. Each column is then added as expression text plus an
            // output name. For example, "Dept.Name" with the name "Dept_Name" supplies the
            // Dept_Name property.
            SelectDom selectDom = (SelectDom)dqueryDom.Build();

            
            #region 销售订单
            //订单日期
            selectDom.Columns.AddExpression("OrderApply.OrderTime",  "OrderTime");
            // The parent order's key is exported as OrderApply_ID, next to the order date.
            selectDom.Columns.AddExpression("OrderApply.ID", "OrderApply_ID");
            #endregion

            #region 部门
            //部门ID
            selectDom.Columns.AddExpression("Dept.ID",  "Dept_ID");
            //部门名称
            selectDom.Columns.AddExpression("Dept.Name",  "Dept_Name");
            #endregion

            #region 销售地区
            //销售地区ID
            selectDom.Columns.AddExpression("Zone.ID",  "Zone_ID");
            //销售地区
            selectDom.Columns.AddExpression("Zone.Name",  "Zone_Name");
            #endregion

            #region 客户分类
            //客户分类ID
            selectDom.Columns.AddExpression("BuyerClass.ID",  "BuyerClass_ID");
            //客户分类
            selectDom.Columns.AddExpression("BuyerClass.Name",  "BuyerClass_Name");
            #endregion

            #region 销售人员
            //销售人员ID
            selectDom.Columns.AddExpression("Staff.ID",  "Staff_ID");
            //销售人员
            selectDom.Columns.AddExpression("Staff.Name",  "Staff_Name");
            #endregion

            #region 客户
            //客户ID
            selectDom.Columns.AddExpression("Buyer.ID", "Buyer_ID");
            //客户
            selectDom.Columns.AddExpression("Buyer.Name",  "Buyer_Name");
            #endregion
               
            #region 存货
            //存货分类ID
            selectDom.Columns.AddExpression("GoodsClass.ID", "GoodsClass_ID");
            //存货分类
            selectDom.Columns.AddExpression("GoodsClass.Name", "GoodsClass_Name");

            //存货ID
            selectDom.Columns.AddExpression("Goods.ID", "Goods_ID");
            //存货
            selectDom.Columns.AddExpression("Goods.Name", "Goods_Name");
            //规格

            selectDom.Columns.AddExpression("Goods.Type", "Goods_Type");
            //订单申请存货明细ID
            selectDom.Columns.AddExpression("OrderApply_Detail.ID",  "ID");         
            ////数量             
            selectDom.Columns.AddExpression("OrderApply_Detail.UnitNum", "UnitNum");           
            ////主数量             
            selectDom.Columns.AddExpression("OrderApply_Detail.SecondaryUnit1Num", "SecondaryUnit1Num");            
            #endregion
             // The row key comes from OrderApply_Detail.ID under the name ID, so each view row is
             // identified by its detail line. UnitNum and SecondaryUnit1Num are copied from that
             // same line without change.
             return selectDom;
        }
       #region 订单日期
        /// <summary>
        /// 订单日期
        /// </summary>
        [LogicName("订单申请时间")]
        public DateTime? OrderTime { get; set; }
        #endregion


        #region 销售部门
        /// <summary>
        /// 销售部门ID
        /// </summary>
        [LogicName("销售部门ID")]
        public long? Dept_ID { get; set; }
        /// <summary>
        /// 销售部门
        /// </summary>
        [LogicName("销售部门")]
        public string Dept_Name { get; set; }
        #endregion

        #region 销售地区
        /// <summary>
        /// 销售地区ID
        /// </summary>
        [LogicName("销售地区ID")]
        public long? Zone_ID { get; set; }
        /// <summary>
        /// 销售地区
        /// </summary>
        [LogicName("销售地区")]
        public string Zone_Name { get; set; }
        #endregion




        #region 客户分类
        /// <summary>
        /// 客户分类ID
        /// </summary>
        [LogicName("客户分类ID")]
        public long? BuyerClass_ID { get; set; }
        /// <summary>
        /// 客户分类
        /// </summary>
        [LogicName("客户分类")]
        public string BuyerClass_Name { get; set; }
        #endregion

        #region 销售人员
        /// <summary>
        /// 销售人员ID
        /// </summary>
        [LogicName("销售人员ID")]
        public long? Staff_ID { get; set; }
        /// <summary>
        /// 销售人员
        /// </summary>
        [LogicName("销售人员")]
        public string Staff_Name { get; set; }
        #endregion

        #region 客户
        /// <summary>
        /// 客户ID
        /// </summary>
        [LogicName("${购货客户}ID")]
        public long? Buyer_ID { get; set; }
        /// <summary>
        /// 客户
        /// </summary>
        [LogicName("${购货客户}")]
        public string Buyer_Name { get; set; }
        #endregion


        #region 存货
        #region 存货分类
        /// <summary>
        /// 存货分类ID
        /// </summary>
        [LogicName("存货分类ID")]
        public long? GoodsClass_ID { get; set; }
        /// <summary>
        /// 存货分类
        /// </summary>
        [LogicName("存货分类")]
        public string GoodsClass_Name { get; set; }
        #endregion

        #region 存货
        /// <summary>
        /// 存货ID
        /// </summary>
        [LogicName("存货ID")]
        public long? Goods_ID { get; set; }
        /// <summary>
        /// 存货名称
        /// </summary>
        [LogicName("存货")]
        public string Goods_Name { get; set; }
        #endregion

        #region 规格
        /// <summary>
        /// 规格
        /// </summary>
        [LogicName("规格")]
        public string Goods_Type { get; set; }
        #endregion
        #endregion
        #region ID
        /// <summary>
        /// 订单申请存货明细ID
        /// </summary>
        [LogicName("订单申请存货明细ID")]
        public Money<decimal>? ID { get; set; }
        #endregion

        #region 数量
        /// <summary>
        /// 数量
        /// </summary>
        [LogicName("申请报价数量")]
        public Money<decimal>? UnitNum { get; set; }
        #endregion


    }
}
