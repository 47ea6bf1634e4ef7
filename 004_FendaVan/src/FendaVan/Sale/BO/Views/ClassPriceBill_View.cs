/*
 * Lists each goods price line of a class price bill as one view row, together with the goods'
 * code, name, type and units, its goods class, two Catalog records and the bill's name and
 * availability. CreateView builds the query in two stages. First it roots a DQueryDom at the
 * price-line table and adds five inner joins. Then it calls Build and adds raw column expressions
 * to the resulting SelectDom, each under an alias equal to a property of this class. The
 * auto-properties below receive those columns, one object per row.
 */
using System;

using Forks.Utils;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using Forks.Utils.Data;

using FendaVan.WebPluginFramework;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO.Views
{
    /// <summary>
    /// 分类价格单视图
    /// </summary>
    [LogicName("分类价格单视图")]
    [MapToView]
    [DFClass]
    public class ClassPriceBill_View : ICreateView
    {
        #region ICreateView 成员

        public ISqlDom CreateView()
        {
            //定义要查询的view.
            JoinAlias classPrice_Goods = new JoinAlias("ClassPrice_Goods", typeof(ClassPriceBill_Goods));
            JoinAlias classPriceBill = new JoinAlias("ClassPriceBill", typeof(ClassPriceBill));
            JoinAlias goods = new JoinAlias("Goods", typeof(Goods));
            JoinAlias goodsClass = new JoinAlias("GoodsClass", typeof(GoodsClass));
            // Catalog33 and Catalog34 both map to Catalog. The two distinct alias names are what
            // let the same table be joined twice, once through each of the goods' two catalog
            // references.
            JoinAlias ct33 = new JoinAlias("Catalog33", typeof(Catalog));
            JoinAlias ct34 = new JoinAlias("Catalog34", typeof(Catalog));

            DQueryDom query = new DQueryDom(classPrice_Goods);
            // All five joins are inner joins. A price line drops out of the view when its goods,
            // the goods' class, either Catalog record or its bill has no matching ID. A goods item
            // whose Catalog33_ID or Catalog34_ID is null therefore never appears here.
            query.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(goods), DQCondition.EQ(classPrice_Goods, "Goods_ID", goods, "ID"));
            query.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(goodsClass), DQCondition.EQ(goods, "GoodsClass_ID", goodsClass, "ID"));
            query.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(ct33), DQCondition.EQ(goods, "Catalog33_ID", ct33, "ID"));
            query.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(ct34), DQCondition.EQ(goods, "Catalog34_ID", ct34, "ID"));
            query.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(classPriceBill), DQCondition.EQ(classPrice_Goods, "ClassPriceBill_ID", classPriceBill, "ID"));


            // Build turns the joined sources into a SelectDom, so it must come after every
            // AddJoin. Columns are then added as raw SQL text on that statement, and the second
            // argument of each call is the property name the value lands in.
            SelectDom selectDmo = (SelectDom)query.Build();
            selectDmo.Columns.AddExpression("Goods.ID", "Goods_ID");
            selectDmo.Columns.AddExpression("Goods.Code", "Goods_Code");
            selectDmo.Columns.AddExpression("Goods.Name", "Goods_Names");
            selectDmo.Columns.AddExpression("Goods.Type", "Type");
            selectDmo.Columns.AddExpression("Goods.SecondaryUnit1", "SecondaryUnit1");
            selectDmo.Columns.AddExpression("Goods.MainUnit", "MainUnit");
            // ClassPrice_ID is taken from the line's ClassPriceBill_ID, so it holds the bill's ID,
            // not a class ID. All lines of one bill share it, just as they share ClassPrice_Name
            // and Available from the joined bill row.
            selectDmo.Columns.AddExpression("ClassPrice_Goods.ClassPriceBill_ID", "ClassPrice_ID");
            selectDmo.Columns.AddExpression("ClassPrice_Goods.ClassPrice", "ClassPrice");
            selectDmo.Columns.AddExpression("ClassPrice_Goods.PriceUpdateTime", "PriceUpdateTime");
            selectDmo.Columns.AddExpression("ClassPriceBill.Name", "ClassPrice_Name");
            selectDmo.Columns.AddExpression("ClassPriceBill.Available", "Available");
            selectDmo.Columns.AddExpression("GoodsClass.ID", "GoodsClass_ID");
            selectDmo.Columns.AddExpression("GoodsClass.Name", "GoodsClass_Name");
            // The TreeDeep1ID to TreeDeep8ID columns are copied unchanged from GoodsClass, and the
            // same eight follow for each Catalog alias. Each one fills the nullable long property
            // of the same name at the end of the class.
            selectDmo.Columns.AddExpression("GoodsClass.TreeDeep1ID", "GoodsClass_TreeDeep1ID");
            selectDmo.Columns.AddExpression("GoodsClass.TreeDeep2ID", "GoodsClass_TreeDeep2ID");
            selectDmo.Columns.AddExpression("GoodsClass.TreeDeep3ID", "GoodsClass_TreeDeep3ID");
            selectDmo.Columns.AddExpression("GoodsClass.TreeDeep4ID", "GoodsClass_TreeDeep4ID");
            selectDmo.Columns.AddExpression("GoodsClass.TreeDeep5ID", "GoodsClass_TreeDeep5ID");
            selectDmo.Columns.AddExpression("GoodsClass.TreeDeep6ID", "GoodsClass_TreeDeep6ID");
            selectDmo.Columns.AddExpression("GoodsClass.TreeDeep7ID", "GoodsClass_TreeDeep7ID");
            selectDmo.Columns.AddExpression("GoodsClass.TreeDeep8ID", "GoodsClass_TreeDeep8ID");

            selectDmo.Columns.AddExpression("Catalog33.ID", "Catalog33_ID");
            selectDmo.Columns.AddExpression("Catalog33.Name", "Catalog33_Name");
            selectDmo.Columns.AddExpression("Catalog33.TreeDeep1ID", "Catalog33_TreeDeep1ID");
            selectDmo.Columns.AddExpression("Catalog33.TreeDeep2ID", "Catalog33_TreeDeep2ID");
            selectDmo.Columns.AddExpression("Catalog33.TreeDeep3ID", "Catalog33_TreeDeep3ID");
            selectDmo.Columns.AddExpression("Catalog33.TreeDeep4ID", "Catalog33_TreeDeep4ID");
            selectDmo.Columns.AddExpression("Catalog33.TreeDeep5ID", "Catalog33_TreeDeep5ID");
            selectDmo.Columns.AddExpression("Catalog33.TreeDeep6ID", "Catalog33_TreeDeep6ID");
            selectDmo.Columns.AddExpression("Catalog33.TreeDeep7ID", "Catalog33_TreeDeep7ID");
            selectDmo.Columns.AddExpression("Catalog33.TreeDeep8ID", "Catalog33_TreeDeep8ID");

            selectDmo.Columns.AddExpression("Catalog34.ID", "Catalog34_ID");
            selectDmo.Columns.AddExpression("Catalog34.Name", "Catalog34_Name");
            selectDmo.Columns.AddExpression("Catalog34.TreeDeep1ID", "Catalog34_TreeDeep1ID");
            selectDmo.Columns.AddExpression("Catalog34.TreeDeep2ID", "Catalog34_TreeDeep2ID");
            selectDmo.Columns.AddExpression("Catalog34.TreeDeep3ID", "Catalog34_TreeDeep3ID");
            selectDmo.Columns.AddExpression("Catalog34.TreeDeep4ID", "Catalog34_TreeDeep4ID");
            selectDmo.Columns.AddExpression("Catalog34.TreeDeep5ID", "Catalog34_TreeDeep5ID");
            selectDmo.Columns.AddExpression("Catalog34.TreeDeep6ID", "Catalog34_TreeDeep6ID");
            selectDmo.Columns.AddExpression("Catalog34.TreeDeep7ID", "Catalog34_TreeDeep7ID");
            selectDmo.Columns.AddExpression("Catalog34.TreeDeep8ID", "Catalog34_TreeDeep8ID");
            return selectDmo;
        }
        #endregion

        /// <summary>
        /// 价格单是否可用
        /// </summary>
        public bool Available
        {
            get;
            set;
        }

        [LogicName("价格分类ID")]
        public long? ClassPrice_ID
        {
            get;
            set;
        }

        [LogicName("价格分类名称")]
        public string ClassPrice_Name
        {
            get;
            set;
        }

        [LogicName("价格更新时间")]
        public DateTime? PriceUpdateTime
        {
            get;
            set;
        }

        [DFPrompt("单价")]
        [LogicName("单价")]
        public Money<decimal>? ClassPrice
        {
            get;
            set;
        }

        [LogicName("存货分类")]
        public long? GoodsClass_ID
        {
            get;
            set;
        }

        [LogicName("主单位")]
        public string MainUnit
        {
            get;
            set;
        }

        [LogicName("辅单位")]
        public string SecondaryUnit1
        {
            get;
            set;
        }

        [LogicName("辅单位数量")]
        public Money<decimal>? SecondaryUnit1Num
        {
            get;
            set;
        }

        [LogicName("规格")]
        public string Type
        {
            get;
            set;
        }

        /// <summary>
        /// Filled from Goods.Name under the alias Goods_Names used in CreateView. The property name
        /// and that alias string have to change together.
        /// </summary>
        [LogicName("存货名称")]
        public string Goods_Names
        {
            get;
            set;
        }

        [LogicName("存货ID")]
        [DFPrompt("存货")]
        public long? Goods_ID
        {
            get;
            set;
        }

        [LogicName("存货编号")]
        public string Goods_Code
        {
            get;
            set;
        }


        [LogicName("存货分类")]
        public string GoodsClass_Name
        {
            get;
            set;
        }
        [LogicName("存货品牌ID")]
        [DFPrompt("存货品牌")]
        public long? Catalog33_ID
        {
            get;
            set;
        }
        public string Catalog33_Spell{ get; set; }
        [DFPrompt("存货品牌")]
        [LogicName("存货品牌名称")]
        public string Catalog33_Name
        {
            get;
            set;
        }

        [LogicName("产品线ID")]
        [DFPrompt("产品线")]
        public long? Catalog34_ID
        {
            get;
            set;
        }
        public string Catalog34_Spell{ get; set; }
        [DFPrompt("产品线")]
        [LogicName("产品线名称")]
        public string Catalog34_Name
        {
            get;
            set;
        }

        /// <summary>
        /// These hold ancestor IDs of the goods class, copied level by level from GoodsClass in
        /// CreateView. The Catalog33_ and Catalog34_ groups that follow hold the same eight levels
        /// for their own joined Catalog rows.
        /// </summary>
        public long? GoodsClass_TreeDeep1ID { get; set; }

        public long? GoodsClass_TreeDeep2ID { get; set; }

        public long? GoodsClass_TreeDeep3ID { get; set; }

        public long? GoodsClass_TreeDeep4ID { get; set; }

        public long? GoodsClass_TreeDeep5ID { get; set; }

        public long? GoodsClass_TreeDeep6ID { get; set; }

        public long? GoodsClass_TreeDeep7ID { get; set; }

        public long? GoodsClass_TreeDeep8ID { get; set; }

        public long? Catalog33_TreeDeep1ID { get; set; }

        public long? Catalog33_TreeDeep2ID { get; set; }

        public long? Catalog33_TreeDeep3ID { get; set; }

        public long? Catalog33_TreeDeep4ID { get; set; }

        public long? Catalog33_TreeDeep5ID { get; set; }

        public long? Catalog33_TreeDeep6ID { get; set; }

        public long? Catalog33_TreeDeep7ID { get; set; }

        public long? Catalog33_TreeDeep8ID { get; set; }

        public long? Catalog34_TreeDeep1ID { get; set; }

        public long? Catalog34_TreeDeep2ID { get; set; }

        public long? Catalog34_TreeDeep3ID { get; set; }

        public long? Catalog34_TreeDeep4ID { get; set; }

        public long? Catalog34_TreeDeep5ID { get; set; }

        public long? Catalog34_TreeDeep6ID { get; set; }

        public long? Catalog34_TreeDeep7ID { get; set; }

        public long? Catalog34_TreeDeep8ID { get; set; }
    }
}
