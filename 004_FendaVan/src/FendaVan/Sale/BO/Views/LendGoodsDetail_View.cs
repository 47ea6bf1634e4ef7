/*
 * Describes one row per LendGoodsDetail record and builds the query that fills it. CreateView
 * starts from LendGoodsDetail and left-joins each row to its Goods record. From the goods it
 * reaches three classification rows: GoodsClass, and two Catalog rows named Catalog33 and
 * Catalog34. For each of those it joins one more row per stored TreeDeep level, up to eight. It
 * then adds a quantity filter and builds the query for SQL Server. Finally it adds output columns
 * whose aliases equal this class's property names, which is how each property gets its value.
 * Store and buyer names and codes are not in that column list; they come from Join and ReferenceTo
 * attributes keyed on Store_ID and Buyer_ID.
 */
namespace FendaVan.Sale.BO.Views
{
    using System;
    using System.Linq;
    using Forks.EnterpriseServices.SqlDoms;
    using FendaVan.Sale.BO;
    using Forks.Utils;
    using FendaVan.WebPluginFramework;
    using Forks.EnterpriseServices;
    using Forks.EnterpriseServices.DataForm;
    using Forks.EnterpriseServices.DomainObjects2;

    /// <summary>
    /// 借还货明细表_视图
    ///</summary>
    [DFClass()]
    [LogicName("借还货明细表_视图")]
    [Forks.EnterpriseServices.DomainObjects2.MapToView()]
    public class LendGoodsDetail_View : ICreateView
    {
        //<GenerateCode>
        /// <summary>
        /// ID
        ///</summary>
        public long? ID { get; set; }
        /// <summary>
        /// 仓库
        ///</summary>
        [LogicName("仓库ID")]
        [DFPrompt("仓库")]
        public long? Store_ID { get; set; }

        /// <summary>
        /// 购货客户
        ///</summary>
        [LogicName("购货客户ID")]
        [DFPrompt("购货客户")]
        public long? Buyer_ID { get; set; }

        /// <summary>
        /// 存货
        ///</summary>
      
        [LogicName("存货")]
        public long? Goods_ID { get; set; }
        /// <summary>
        /// 存货编号
        ///</summary>

        [LogicName("存货编号")]
        public string Goods_Code { get; set; }
        /// <summary>
        /// 存货规格
        ///</summary>
        [LogicName("存货规格")]
        public string Goods_Type { get; set; }
        /// <summary>
        /// 主单位
        ///</summary>
        [LogicName("主单位")]
        public string Goods_MainUnit { get; set; }
        /// <summary>
        /// 辅单位
        ///</summary>
        [LogicName("辅单位")]
        public string Goods_SecondaryUnit1 { get; set; }
        /// <summary>
        /// 存货名称
        ///</summary>
        [LogicName("存货名称")]
        public string Goods_Name { get; set; }
        /// <summary>
        /// 拼音首字母
        ///</summary>
        [LogicName("拼音首字")]
        public string Spell { get; set; }
        /// <summary>
        /// 数量
        ///</summary>
        [LogicName("数量")]
        public Money<decimal>? MainUnitNum { get; set; }
        /// <summary>
        /// 辅单位数量
        ///</summary>
        [LogicName("辅单位数量")]
        public Money<decimal>? SecondaryUnit1Num { get; set; }


        /// <summary>
        /// 存货分类
        ///</summary>
        [DFPrompt("存货分类")]
        [LogicName("存货分类ID")]
        public long? GoodsClass_ID { get; set; }

        /// <summary>
        /// Filled from GoodsClass.Name, the class row that Goods.GoodsClass_ID points at directly,
        /// not from any TreeDeep level. It is null when the goods has no matching class row,
        /// because every join in CreateView is a left join.
        /// </summary>
        [LogicName("存货分类")]
        public string GoodsClass_Name { get; set; }

        /// <summary>
        /// 存货品牌
        ///</summary>
        [LogicName("存货品牌ID")]
        [DFPrompt("存货品牌")]
        public long? Catalog33_ID { get; set; }

        /// <summary>
        /// Selected from Catalog33.Spell, the catalog row reached through Goods.Catalog33_ID. The
        /// SQL alias Catalog33 belongs to the variable Catalog331 in CreateView, so search by alias
        /// string, not by variable name.
        /// </summary>
        public string Catalog33_Spell { get; set; }

        /// <summary>
        /// Carries the same DFPrompt text as Catalog33_ID. Its value comes from Catalog33.Name and
        /// is null when Goods.Catalog33_ID finds no catalog row.
        /// </summary>
        [DFPrompt("存货品牌")]
        [LogicName("存货品牌名称")]
        public string Catalog33_Name { get; set; }
        /// <summary>
        /// 产品线
        ///</summary>
        [LogicName("产品线ID")]
        [DFPrompt("产品线")]
        public long? Catalog34_ID { get; set; }

        /// <summary>
        /// Selected from Catalog34.Spell. The alias Catalog34 is held by the variable Catalog341,
        /// which is joined on Goods.Catalog34_ID.
        /// </summary>
        public string Catalog34_Spell { get; set; }

        /// <summary>
        /// Filled from Catalog34.Name, the row joined directly from the goods. It shares its
        /// DFPrompt text with Catalog34_ID.
        /// </summary>
        [DFPrompt("产品线")]
        [LogicName("产品线名称")]
        public string Catalog34_Name { get; set; }

        // 存货分类
      public long? GoodsClass_TreeDeep1ID { get; set; }
      /// <summary>
      /// Each GoodsClass_TreeDeepNID is copied from the TreeDeepNID column of the direct class row,
      /// not from the joined ancestor rows. So an ID can be present while the matching
      /// TreeDeepNName is null, when no GoodsClass row has that ID.
      /// </summary>
      public long? GoodsClass_TreeDeep2ID { get; set; }

      public long? GoodsClass_TreeDeep3ID { get; set; }

      public long? GoodsClass_TreeDeep4ID { get; set; }

      public long? GoodsClass_TreeDeep5ID { get; set; }

      public long? GoodsClass_TreeDeep6ID { get; set; }

      public long? GoodsClass_TreeDeep7ID { get; set; }

      public long? GoodsClass_TreeDeep8ID { get; set; }

      /// <summary>
      /// Each GoodsClass_TreeDeepNName is the Name of the GoodsClass row whose ID equals the
      /// class's TreeDeepNID, read through alias GoodsClassN. Example: a class with TreeDeep1ID=10,
      /// TreeDeep2ID=20 and TreeDeep3ID=30 yields the names of rows 10, 20 and 30 in levels 1 to 3.
      /// Any level whose ID finds no row gives null.
      /// </summary>
      [DFPrompt("存货分类")]         
      public string GoodsClass_TreeDeep1Name { get; set; }

      /// <summary>
      /// All eight GoodsClass level names carry the same DFPrompt text as GoodsClass_ID, so the
      /// prompt alone does not tell the levels apart.
      /// </summary>
      [DFPrompt("存货分类")]
      public string GoodsClass_TreeDeep2Name { get; set; }

      [DFPrompt("存货分类")]
      public string GoodsClass_TreeDeep3Name { get; set; }

      [DFPrompt("存货分类")]
      public string GoodsClass_TreeDeep4Name { get; set; }

      [DFPrompt("存货分类")]
      public string GoodsClass_TreeDeep5Name { get; set; }

      [DFPrompt("存货分类")]
      public string GoodsClass_TreeDeep6Name { get; set; }

      [DFPrompt("存货分类")]
      public string GoodsClass_TreeDeep7Name { get; set; }

      [DFPrompt("存货分类")]
      public string GoodsClass_TreeDeep8Name { get; set; }

      //存货品牌
      public long? Catalog33_TreeDeep1ID { get; set; }
      /// <summary>
      /// Copied from Catalog33.TreeDeepNID on the catalog row the goods points at. They stay filled
      /// even when the ancestor join for that level finds nothing.
      /// </summary>
      public long? Catalog33_TreeDeep2ID { get; set; }

      public long? Catalog33_TreeDeep3ID { get; set; }

      public long? Catalog33_TreeDeep4ID { get; set; }

      public long? Catalog33_TreeDeep5ID { get; set; }

      public long? Catalog33_TreeDeep6ID { get; set; }

      public long? Catalog33_TreeDeep7ID { get; set; }

      public long? Catalog33_TreeDeep8ID { get; set; }

      /// <summary>
      /// Read from aliases Catalog331 to Catalog338, each joined on Catalog33.TreeDeepNID. Level
      /// N's name comes from alias Catalog33N, whatever the variable holding that alias is called.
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
      //产品线
      public long? Catalog34_TreeDeep1ID { get; set; }
      /// <summary>
      /// Copied from Catalog34.TreeDeepNID, the ancestor IDs stored on the product-line catalog row
      /// itself.
      /// </summary>
      public long? Catalog34_TreeDeep2ID { get; set; }

      public long? Catalog34_TreeDeep3ID { get; set; }

      public long? Catalog34_TreeDeep4ID { get; set; }

      public long? Catalog34_TreeDeep5ID { get; set; }

      public long? Catalog34_TreeDeep6ID { get; set; }

      public long? Catalog34_TreeDeep7ID { get; set; }

      public long? Catalog34_TreeDeep8ID { get; set; }
      /// <summary>
      /// Read from aliases Catalog341 to Catalog348, each joined on Catalog34.TreeDeepNID. All
      /// eight carry the same DFPrompt text.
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


        // 引用仓库的字段
        [LogicName("仓库编号")]
        [Join("Store_ID", "ID")]
        [Forks.EnterpriseServices.DomainObjects2.ReferenceTo(typeof(Store), "Code")]
        public string Store_Code { get; set; }

        /// <summary>
        /// Uses the same Store_ID to ID join as Store_Code but reads Store.Name. Store_ID is taken
        /// straight from LendGoodsDetail in CreateView, so these attribute-driven fields depend on
        /// that column staying in the select list.
        /// </summary>
        [LogicName("仓库名称")]
        [Join("Store_ID", "ID")]
        [Forks.EnterpriseServices.DomainObjects2.ReferenceTo(typeof(Store), "Name")]
        public string Store_Name { get; set; }


        /// <summary>
        /// Brings the store's Organization_ID into the view through the same attribute join, typed
        /// long? so a missing store yields null.
        /// </summary>
        [LogicName("仓库组织")]
        [Join("Store_ID", "ID")]
        [Forks.EnterpriseServices.DomainObjects2.ReferenceTo(typeof(Store), "Organization_ID")]
        public long? Store_Organization_ID { get; set; }

        // 引用购货客户的字段
        [LogicName("购货客户名称")]
        [Join("Buyer_ID", "ID")]
        [Forks.EnterpriseServices.DomainObjects2.ReferenceTo(typeof(Buyer), "Name")]
        public string Buyer_Name { get; set; }

        /// <summary>
        /// Same Buyer_ID to ID join as Buyer_Name, reading Buyer.Code. The order of the attributes
        /// differs from Buyer_Name but does not change what is joined.
        /// </summary>
        [LogicName("购货客户编号")]
        [Forks.EnterpriseServices.DomainObjects2.ReferenceTo(typeof(Buyer), "Code")]
        [Join("Buyer_ID", "ID")]
        public string Buyer_Code { get; set; }

     
        //</GenerateCode>
        #region ICreateView 成员

        public Forks.EnterpriseServices.SqlDoms.ISqlDom CreateView()
        {

            // The variable goods holds the LendGoodsDetail alias and is the root of the query.
            // Every column expression below that starts with "LendGoodsDetail." refers to this
            // alias string.
            var goods = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("LendGoodsDetail", typeof(FendaVan.Sale.BO.LendGoodsDetail));

            // goods1 is the Goods alias. Its alias string "Goods" is what the ID, code, name, unit
            // and spell columns are read from.
            var goods1 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Goods", typeof(FendaVan.Sale.BO.Goods));

            // Variable names and alias strings are swapped here. GoodsClass1 carries alias
            // "GoodsClass", the class row linked from the goods. GoodsClass carries alias
            // "GoodsClass1", tree level 1. The column expressions use only the strings, so
            // renaming a variable is harmless, but changing a string breaks the AddExpression that
            // names it.
            var GoodsClass1 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("GoodsClass", typeof(FendaVan.Sale.BO.GoodsClass));
            // Aliases GoodsClass1 to GoodsClass8 are the eight ancestor levels. All of them are
            // the same GoodsClass type, told apart only by alias.
            var GoodsClass = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("GoodsClass1", typeof(FendaVan.Sale.BO.GoodsClass));
            var GoodsClass2 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("GoodsClass2", typeof(FendaVan.Sale.BO.GoodsClass));
            var GoodsClass3 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("GoodsClass3", typeof(FendaVan.Sale.BO.GoodsClass));
            var GoodsClass4 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("GoodsClass4", typeof(FendaVan.Sale.BO.GoodsClass));
            var GoodsClass5 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("GoodsClass5", typeof(FendaVan.Sale.BO.GoodsClass));
            var GoodsClass6 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("GoodsClass6", typeof(FendaVan.Sale.BO.GoodsClass));
            var GoodsClass7 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("GoodsClass7", typeof(FendaVan.Sale.BO.GoodsClass));
            var GoodsClass8 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("GoodsClass8", typeof(FendaVan.Sale.BO.GoodsClass));

            // Catalog331 carries alias "Catalog33", the catalog row linked from the goods.
            // Catalog332 carries "Catalog331" for level 1, and Catalog3321 carries "Catalog332"
            // for level 2. From level 3 on, the variables Catalog3332 to Catalog3338 carry
            // "Catalog333" to "Catalog338".
            var Catalog331 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Catalog33", typeof(FendaVan.WPFFrameworks.Catalog));
            var Catalog332 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Catalog331", typeof(FendaVan.WPFFrameworks.Catalog));
            var Catalog3321 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Catalog332", typeof(FendaVan.WPFFrameworks.Catalog));
            var Catalog3332 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Catalog333", typeof(FendaVan.WPFFrameworks.Catalog));
            var Catalog3334 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Catalog334", typeof(FendaVan.WPFFrameworks.Catalog));
            var Catalog3335 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Catalog335", typeof(FendaVan.WPFFrameworks.Catalog));
            var Catalog3336 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Catalog336", typeof(FendaVan.WPFFrameworks.Catalog));
            var Catalog3337 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Catalog337", typeof(FendaVan.WPFFrameworks.Catalog));
            var Catalog3338 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Catalog338", typeof(FendaVan.WPFFrameworks.Catalog));

            // Catalog341 carries alias "Catalog34", the row linked from the goods. Catalog342 to
            // Catalog345 carry "Catalog341" to "Catalog344". Catalog345New carries "Catalog345"
            // for level 5, and Catalog346 to Catalog348 carry their own names for levels 6 to 8.
            // Both catalog trees use the Catalog type.
            var Catalog341 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Catalog34", typeof(FendaVan.WPFFrameworks.Catalog));
            var Catalog342 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Catalog341", typeof(FendaVan.WPFFrameworks.Catalog));
            var Catalog343 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Catalog342", typeof(FendaVan.WPFFrameworks.Catalog));
            var Catalog344 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Catalog343", typeof(FendaVan.WPFFrameworks.Catalog));
            var Catalog345 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Catalog344", typeof(FendaVan.WPFFrameworks.Catalog));
            var Catalog345New = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Catalog345", typeof(FendaVan.WPFFrameworks.Catalog));
            var Catalog346 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Catalog346", typeof(FendaVan.WPFFrameworks.Catalog));
            var Catalog347 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Catalog347", typeof(FendaVan.WPFFrameworks.Catalog));
            var Catalog348 = new Forks.EnterpriseServices.DomainObjects2.JoinAlias("Catalog348", typeof(FendaVan.WPFFrameworks.Catalog));

            // The DQueryDom is rooted at the LendGoodsDetail alias, so the query yields one row
            // per detail record. Each of the following joins has at most one matching row when the
            // joined ID is unique, which keeps that row count.
            var dqDom = new Forks.EnterpriseServices.DomainObjects2.DQuery.DQueryDom(goods);
            // Left join from the detail to its goods on Goods.ID = LendGoodsDetail.Goods_ID. A
            // detail whose goods is missing is still returned, with every goods-derived column
            // null. This join comes first because the class and catalog joins below reference
            // goods1 in their ON conditions.
            dqDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left,
                               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(goods1),
                               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(goods1, "ID", goods,
                                                                                             "Goods_ID"));
            // Joins the goods' own class row, which is alias "GoodsClass", on Goods.GoodsClass_ID.
            // Every GoodsClass level join below reads its TreeDeepNID from this row.
            dqDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left,
                               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(GoodsClass1),
                               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(goods1, "GoodsClass_ID",
                                                                                             GoodsClass1, "ID"));
            // Level 1: alias GoodsClass1 is the row whose ID equals GoodsClass.TreeDeep1ID. All
            // eight level joins hang off the direct class row rather than chaining from each
            // other, so a missing level does not blank the levels after it.
            dqDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left,
                               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(GoodsClass),
                               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(GoodsClass1,
                                                                                             "TreeDeep1ID",
                                                                                             GoodsClass, "ID"));
            // Level 2 joins alias GoodsClass2 on GoodsClass.TreeDeep2ID, following the same
            // pattern up to level 8 below.
            dqDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left,
                               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(GoodsClass2),
                               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(GoodsClass1,
                                                                                             "TreeDeep2ID",
                                                                                             GoodsClass2, "ID"));
            dqDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left,
                               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(GoodsClass3),
                               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(GoodsClass1,
                                                                                             "TreeDeep3ID",
                                                                                             GoodsClass3, "ID"));
            dqDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left,
                               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(GoodsClass4),
                               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(GoodsClass1,
                                                                                             "TreeDeep4ID",
                                                                                             GoodsClass4, "ID"));
            dqDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left,
                               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(GoodsClass5),
                               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(GoodsClass1,
                                                                                             "TreeDeep5ID",
                                                                                             GoodsClass5, "ID"));
            dqDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left,
                               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(GoodsClass6),
                               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(GoodsClass1,
                                                                                             "TreeDeep6ID",
                                                                                             GoodsClass6, "ID"));
            dqDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left,
                               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(GoodsClass7),
                               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(GoodsClass1,
                                                                                             "TreeDeep7ID",
                                                                                             GoodsClass7, "ID"));
            // Level 8 is the deepest level this view resolves. A class tree deeper than
            // TreeDeep8ID has no column here.
            dqDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left,
                               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(GoodsClass8),
                               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(GoodsClass1,
                                                                                             "TreeDeep8ID",
                                                                                             GoodsClass8, "ID"));

            // Joins the Catalog33 row from Goods.Catalog33_ID. Being a left join, goods without
            // this reference keep their row with the Catalog33 columns null.
            dqDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left,
                               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(Catalog331),
                               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(goods1, "Catalog33_ID",
                                                                                             Catalog331, "ID"));
            // Catalog33 level 1: alias Catalog331 is joined on Catalog33.TreeDeep1ID. Levels 2 to
            // 8 below repeat this with TreeDeep2ID to TreeDeep8ID, all hanging off the alias
            // "Catalog33" row.
            dqDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left,
                               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(Catalog332),
                               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(Catalog331,
                                                                                             "TreeDeep1ID",
                                                                                             Catalog332, "ID"));
            // The variable Catalog3321 holds alias "Catalog332", matched here on TreeDeep2ID. The
            // alias, not the variable name, is what the Catalog33_TreeDeep2Name column reads.
            dqDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left,
                               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(Catalog3321),
                               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(Catalog331,
                                                                                             "TreeDeep2ID",
                                                                                             Catalog3321, "ID"));
            dqDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left,
                               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(Catalog3332),
                               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(Catalog331,
                                                                                             "TreeDeep3ID",
                                                                                             Catalog3332, "ID"));
            dqDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left,
                               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(Catalog3334),
                               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(Catalog331,
                                                                                             "TreeDeep4ID",
                                                                                             Catalog3334, "ID"));
            dqDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left,
                               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(Catalog3335),
                               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(Catalog331,
                                                                                             "TreeDeep5ID",
                                                                                             Catalog3335, "ID"));
            dqDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left,
                               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(Catalog3336),
                               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(Catalog331,
                                                                                             "TreeDeep6ID",
                                                                                             Catalog3336, "ID"));
            dqDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left,
                               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(Catalog3337),
                               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(Catalog331,
                                                                                             "TreeDeep7ID",
                                                                                             Catalog3337, "ID"));
            dqDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left,
                               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(Catalog3338),
                               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(Catalog331,
                                                                                             "TreeDeep8ID",
                                                                                             Catalog3338, "ID"));


            // Joins the Catalog34 row from Goods.Catalog34_ID. Its eight level joins below mirror
            // the Catalog33 ones.
            dqDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left,
                               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(Catalog341),
                               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(goods1, "Catalog34_ID",
                                                                                             Catalog341, "ID"));
            // Catalog34 level 1: the variable Catalog342 (alias "Catalog341") is joined on
            // Catalog34.TreeDeep1ID.
            dqDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left,
                               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(Catalog342),
                               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(Catalog341,
                                                                                             "TreeDeep1ID",
                                                                                             Catalog342, "ID"));
            dqDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left,
                               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(Catalog343),
                               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(Catalog341,
                                                                                             "TreeDeep2ID",
                                                                                             Catalog343, "ID"));
            dqDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left,
                               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(Catalog344),
                               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(Catalog341,
                                                                                             "TreeDeep3ID",
                                                                                             Catalog344, "ID"));
            // The variable Catalog345 holds alias "Catalog344" and serves level 4 here, not level
            // 5.
            dqDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left,
                               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(Catalog345),
                               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(Catalog341,
                                                                                             "TreeDeep4ID",
                                                                                             Catalog345, "ID"));
            // Catalog345New holds alias "Catalog345" and is the level 5 join.
            // Catalog34_TreeDeep5Name reads "Catalog345.Name", so this is the row it gets.
            dqDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left,
                               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(Catalog345New),
                               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(Catalog341,
                                                                                             "TreeDeep5ID",
                                                                                             Catalog345New, "ID"));
            dqDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left,
                               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(Catalog346),
                               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(Catalog341,
                                                                                             "TreeDeep6ID",
                                                                                             Catalog346, "ID"));
            dqDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left,
                               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(Catalog347),
                               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(Catalog341,
                                                                                             "TreeDeep7ID",
                                                                                             Catalog347, "ID"));
            // The last Catalog34 level join. After it, the Where filter is added before the query
            // is built.
            dqDom.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left,
                               new Forks.EnterpriseServices.DomainObjects2.DQuery.DQDmoSource(Catalog348),
                               Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(Catalog341,
                                                                                             "TreeDeep8ID",
                                                                                             Catalog348, "ID"));

            ((Forks.EnterpriseServices.DomainObjects2.DQuery.DQGroupCondition)dqDom.Where)
                    .Conditions.Add(Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.Or(Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.InEQ("MainUnitNum", 0),
                                                                                    Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.InEQ("SecondaryUnit1Num", 0)));




            // The line just above adds the row filter. It casts Where to DQGroupCondition, which
            // throws InvalidCastException if Where is another type. It then adds one Or of two
            // InEQ tests against 0, on MainUnitNum and on SecondaryUnit1Num, so a detail row only
            // has to pass one of them. Build then turns the joins and filter into a select for the
            // ieDbProvider type with MsSql2000 and MsSql2005 flags. The result is cast to
            // SelectDom so columns can be added to it.
            var selectDom1 = (Forks.EnterpriseServices.SqlDoms.SelectDom)dqDom.Build(Forks.Utils.Data.DbProviderType.ieDbProvider,
                                           Forks.Utils.Data.DbmsType.MsSql2000 |
                                           Forks.Utils.Data.DbmsType.MsSql2005);

            // Columns are added to the built SelectDom, so these lines must run after Build. Each
            // second argument must equal a property name of this class. Store_ID and Buyer_ID are
            // needed here because the Store and Buyer attribute joins on the properties use them.
            selectDom1.Columns.AddExpression("LendGoodsDetail.Store_ID", "Store_ID");
            selectDom1.Columns.AddExpression("LendGoodsDetail.Buyer_ID", "Buyer_ID");
            // GoodsClass_ID comes from the joined class row's ID, not from Goods.GoodsClass_ID. So
            // it is null when that ID finds no GoodsClass row, even if the goods holds a value.
            selectDom1.Columns.AddExpression("GoodsClass.ID", "GoodsClass_ID");
            selectDom1.Columns.AddExpression("GoodsClass.Name", "GoodsClass_Name");
            // Level names: alias GoodsClassN gives GoodsClass_TreeDeepNName for N from 1 to 8. If
            // an alias string above changes, the matching line here must change with it.
            selectDom1.Columns.AddExpression("GoodsClass1.Name", "GoodsClass_TreeDeep1Name");
            selectDom1.Columns.AddExpression("GoodsClass2.Name", "GoodsClass_TreeDeep2Name");
            selectDom1.Columns.AddExpression("GoodsClass3.Name", "GoodsClass_TreeDeep3Name");
            selectDom1.Columns.AddExpression("GoodsClass4.Name", "GoodsClass_TreeDeep4Name");
            selectDom1.Columns.AddExpression("GoodsClass5.Name", "GoodsClass_TreeDeep5Name");
            selectDom1.Columns.AddExpression("GoodsClass6.Name", "GoodsClass_TreeDeep6Name");
            selectDom1.Columns.AddExpression("GoodsClass7.Name", "GoodsClass_TreeDeep7Name");
            selectDom1.Columns.AddExpression("GoodsClass8.Name", "GoodsClass_TreeDeep8Name");

            // Level IDs are read from the direct class row's TreeDeepNID columns, the same values
            // the level joins above match on.
            selectDom1.Columns.AddExpression("GoodsClass.TreeDeep1ID", "GoodsClass_TreeDeep1ID");
            selectDom1.Columns.AddExpression("GoodsClass.TreeDeep2ID", "GoodsClass_TreeDeep2ID");
            selectDom1.Columns.AddExpression("GoodsClass.TreeDeep3ID", "GoodsClass_TreeDeep3ID");
            selectDom1.Columns.AddExpression("GoodsClass.TreeDeep4ID", "GoodsClass_TreeDeep4ID");
            selectDom1.Columns.AddExpression("GoodsClass.TreeDeep5ID", "GoodsClass_TreeDeep5ID");
            selectDom1.Columns.AddExpression("GoodsClass.TreeDeep6ID", "GoodsClass_TreeDeep6ID");
            selectDom1.Columns.AddExpression("GoodsClass.TreeDeep7ID", "GoodsClass_TreeDeep7ID");
            selectDom1.Columns.AddExpression("GoodsClass.TreeDeep8ID", "GoodsClass_TreeDeep8ID");
            // ID and Goods_ID are both filled from Goods.ID, so ID identifies the goods rather
            // than the detail record. Two detail rows for the same goods therefore carry the same
            // ID, and a detail with no goods row gets a null ID.
            selectDom1.Columns.AddExpression("Goods.ID", "ID");
            selectDom1.Columns.AddExpression("Goods.ID", "Goods_ID");
            // Code, type, units, name and spell all come from the Goods row. They are null
            // together when the first left join finds no goods.
            selectDom1.Columns.AddExpression("Goods.Code", "Goods_Code");
            selectDom1.Columns.AddExpression("Goods.Type", "Goods_Type");
            selectDom1.Columns.AddExpression("Goods.MainUnit", "Goods_MainUnit");
            selectDom1.Columns.AddExpression("Goods.SecondaryUnit1", "Goods_SecondaryUnit1");
            selectDom1.Columns.AddExpression("Goods.Name", "Goods_Name");
            selectDom1.Columns.AddExpression("Goods.Spell", "Spell");
            // The two quantities are the only output values read from the detail row itself apart
            // from Store_ID and Buyer_ID. They map to the Money<decimal>? properties MainUnitNum
            // and SecondaryUnit1Num.
            selectDom1.Columns.AddExpression("LendGoodsDetail.MainUnitNum", "MainUnitNum");
            selectDom1.Columns.AddExpression("LendGoodsDetail.SecondaryUnit1Num", "SecondaryUnit1Num");
            // Catalog33 ID and name come from the row joined on Goods.Catalog33_ID, alias
            // "Catalog33", held by the variable Catalog331.
            selectDom1.Columns.AddExpression("Catalog33.ID", "Catalog33_ID");
            selectDom1.Columns.AddExpression("Catalog33.Name", "Catalog33_Name");
            // Level names for Catalog33 are read from aliases Catalog331 to Catalog338. For
            // example, "Catalog333.Name" is the row the variable Catalog3332 joined on
            // TreeDeep3ID.
            selectDom1.Columns.AddExpression("Catalog331.Name", "Catalog33_TreeDeep1Name");
            selectDom1.Columns.AddExpression("Catalog332.Name", "Catalog33_TreeDeep2Name");
            selectDom1.Columns.AddExpression("Catalog333.Name", "Catalog33_TreeDeep3Name");
            selectDom1.Columns.AddExpression("Catalog334.Name", "Catalog33_TreeDeep4Name");
            selectDom1.Columns.AddExpression("Catalog335.Name", "Catalog33_TreeDeep5Name");
            selectDom1.Columns.AddExpression("Catalog336.Name", "Catalog33_TreeDeep6Name");
            selectDom1.Columns.AddExpression("Catalog337.Name", "Catalog33_TreeDeep7Name");
            selectDom1.Columns.AddExpression("Catalog338.Name", "Catalog33_TreeDeep8Name");
            // Spell and the eight level IDs are taken from the direct Catalog33 row, matching the
            // values its level joins use.
            selectDom1.Columns.AddExpression("Catalog33.Spell", "Catalog33_Spell");
            selectDom1.Columns.AddExpression("Catalog33.TreeDeep1ID", "Catalog33_TreeDeep1ID");
            selectDom1.Columns.AddExpression("Catalog33.TreeDeep2ID", "Catalog33_TreeDeep2ID");
            selectDom1.Columns.AddExpression("Catalog33.TreeDeep3ID", "Catalog33_TreeDeep3ID");
            selectDom1.Columns.AddExpression("Catalog33.TreeDeep4ID", "Catalog33_TreeDeep4ID");
            selectDom1.Columns.AddExpression("Catalog33.TreeDeep5ID", "Catalog33_TreeDeep5ID");
            selectDom1.Columns.AddExpression("Catalog33.TreeDeep6ID", "Catalog33_TreeDeep6ID");
            selectDom1.Columns.AddExpression("Catalog33.TreeDeep7ID", "Catalog33_TreeDeep7ID");
            selectDom1.Columns.AddExpression("Catalog33.TreeDeep8ID", "Catalog33_TreeDeep8ID");
            // Catalog34 ID and name come from the row joined on Goods.Catalog34_ID, alias
            // "Catalog34".
            selectDom1.Columns.AddExpression("Catalog34.ID", "Catalog34_ID");
            selectDom1.Columns.AddExpression("Catalog34.Name", "Catalog34_Name");
            selectDom1.Columns.AddExpression("Catalog341.Name", "Catalog34_TreeDeep1Name");
            selectDom1.Columns.AddExpression("Catalog342.Name", "Catalog34_TreeDeep2Name");
            selectDom1.Columns.AddExpression("Catalog343.Name", "Catalog34_TreeDeep3Name");
            selectDom1.Columns.AddExpression("Catalog344.Name", "Catalog34_TreeDeep4Name");
            // "Catalog345.Name" is the row of the variable Catalog345New, joined on TreeDeep5ID,
            // so it lines up with Catalog34_TreeDeep5Name.
            selectDom1.Columns.AddExpression("Catalog345.Name", "Catalog34_TreeDeep5Name");
            selectDom1.Columns.AddExpression("Catalog346.Name", "Catalog34_TreeDeep6Name");
            selectDom1.Columns.AddExpression("Catalog347.Name", "Catalog34_TreeDeep7Name");
            selectDom1.Columns.AddExpression("Catalog348.Name", "Catalog34_TreeDeep8Name");
            // Spell and level IDs are taken from the direct Catalog34 row.
            selectDom1.Columns.AddExpression("Catalog34.Spell", "Catalog34_Spell");
            selectDom1.Columns.AddExpression("Catalog34.TreeDeep1ID", "Catalog34_TreeDeep1ID");
            selectDom1.Columns.AddExpression("Catalog34.TreeDeep2ID", "Catalog34_TreeDeep2ID");
            selectDom1.Columns.AddExpression("Catalog34.TreeDeep3ID", "Catalog34_TreeDeep3ID");
            selectDom1.Columns.AddExpression("Catalog34.TreeDeep4ID", "Catalog34_TreeDeep4ID");
            selectDom1.Columns.AddExpression("Catalog34.TreeDeep5ID", "Catalog34_TreeDeep5ID");
            selectDom1.Columns.AddExpression("Catalog34.TreeDeep6ID", "Catalog34_TreeDeep6ID");
            selectDom1.Columns.AddExpression("Catalog34.TreeDeep7ID", "Catalog34_TreeDeep7ID");
            selectDom1.Columns.AddExpression("Catalog34.TreeDeep8ID", "Catalog34_TreeDeep8ID");


            // Returns the built select as ISqlDom. Each call creates new aliases and a new query,
            // and no state is kept between calls.
            return selectDom1;
        }

        #endregion            
    }
}
