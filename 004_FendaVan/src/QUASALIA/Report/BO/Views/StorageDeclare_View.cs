/*
 * Builds a SQL Server select that flattens stock-declaration detail lines into one row per detail
 * line, and declares the properties those rows fill. CreateView starts from the detail table and
 * inner-joins its header, goods, goods class and two catalog entries. It then left-joins up to
 * eight ancestor levels for the class and for each catalog, and keeps only headers in two bill
 * states. After building the SelectDom it appends raw column expressions whose aliases match the
 * property names below. Two accounting-unit properties are not selected there; their attributes
 * tie them to AccountingUnit through AccountingUnit_ID.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DomainObjects2;
using FendaVan.WebPluginFramework;
using Forks.EnterpriseServices.SqlDoms;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.WPFFrameworks;
using Forks.EnterpriseServices.DataForm;
using Forks.Utils;
using Forks.Utils.Data;
using FendaVan.Sale.BO;
using NameValueTemplate = FendaVan.WPFFrameworks.NameValueTemplate;
namespace QUASALIA.Report.BO.Views
{
    /// <summary>
    /// The class implements ICreateView through CreateView below, and its properties carry the
    /// names that method gives its columns.
    /// </summary>
    [LogicName("库存申报二维查询")]
    [DFClass]
    [MapToView]
    public class StorageDeclare_View : ICreateView
    {
        
        #region 重载

        /// <summary>
        /// A new SelectDom is built on every call; nothing is cached or kept on the instance.
        /// </summary>
        public ISqlDom CreateView()
        {
            // Each alias string becomes a table alias in the generated SQL, and the text column
            // expressions later refer to those same names (for example "GoodsClass3.Name").
            // Renaming an alias means changing every matching "Alias.Column" string as well.
            JoinAlias joinAlias = new JoinAlias("StorageDeclare", typeof(StorageDeclare));
            JoinAlias joinAlias2 = new JoinAlias("StorageDeclare_Detail", typeof(StorageDeclare_Detail));
            JoinAlias joinAlias3 = new JoinAlias("Goods", typeof(Goods));
            JoinAlias joinAlias4 = new JoinAlias("GoodsClass", typeof(GoodsClass));
            // GoodsClass is joined nine times under separate aliases: "GoodsClass" is the goods'
            // own class, and "GoodsClass1" to "GoodsClass8" are its ancestor levels, with alias
            // number N matching the TreeDeepNID column it is joined on.
            JoinAlias joinAlias5 = new JoinAlias("GoodsClass1", typeof(GoodsClass));
            JoinAlias joinAlias6 = new JoinAlias("GoodsClass2", typeof(GoodsClass));
            JoinAlias joinAlias7 = new JoinAlias("GoodsClass3", typeof(GoodsClass));
            JoinAlias joinAlias8 = new JoinAlias("GoodsClass4", typeof(GoodsClass));
            JoinAlias joinAlias9 = new JoinAlias("GoodsClass5", typeof(GoodsClass));
            JoinAlias joinAlias10 = new JoinAlias("GoodsClass6", typeof(GoodsClass));
            JoinAlias joinAlias11 = new JoinAlias("GoodsClass7", typeof(GoodsClass));
            JoinAlias joinAlias12 = new JoinAlias("GoodsClass8", typeof(GoodsClass));

            // Same layout for Catalog: "Catalog33" is the goods' own entry through
            // Goods.Catalog33_ID, and "Catalog331" to "Catalog338" are its eight ancestor levels.
            JoinAlias joinAlias13 = new JoinAlias("Catalog33", typeof(Catalog));
            JoinAlias joinAlias14 = new JoinAlias("Catalog331", typeof(Catalog));
            JoinAlias joinAlias15 = new JoinAlias("Catalog332", typeof(Catalog));
            JoinAlias joinAlias16 = new JoinAlias("Catalog333", typeof(Catalog));
            JoinAlias joinAlias17 = new JoinAlias("Catalog334", typeof(Catalog));
            JoinAlias joinAlias18 = new JoinAlias("Catalog335", typeof(Catalog));
            JoinAlias joinAlias19 = new JoinAlias("Catalog336", typeof(Catalog));
            JoinAlias joinAlias20 = new JoinAlias("Catalog337", typeof(Catalog));
            JoinAlias joinAlias21 = new JoinAlias("Catalog338", typeof(Catalog));
            
            // Third tree, same layout: "Catalog34" is reached through Goods.Catalog34_ID, and
            // "Catalog341" to "Catalog348" are its ancestor levels.
            JoinAlias joinAlias22 = new JoinAlias("Catalog34", typeof(Catalog));
            JoinAlias joinAlias23 = new JoinAlias("Catalog341", typeof(Catalog));
            JoinAlias joinAlias24 = new JoinAlias("Catalog342", typeof(Catalog));
            JoinAlias joinAlias25 = new JoinAlias("Catalog343", typeof(Catalog));
            JoinAlias joinAlias26 = new JoinAlias("Catalog344", typeof(Catalog));
            JoinAlias joinAlias27 = new JoinAlias("Catalog345", typeof(Catalog));
            JoinAlias joinAlias28 = new JoinAlias("Catalog346", typeof(Catalog));
            JoinAlias joinAlias29 = new JoinAlias("Catalog347", typeof(Catalog));
            JoinAlias joinAlias30 = new JoinAlias("Catalog348", typeof(Catalog)); 
            // The query is rooted at the detail alias, so the result has one row per declaration
            // detail line. Every other table is reached by a join from it.
            DQueryDom dQueryDom = new DQueryDom(joinAlias2);
            // Inner join to the header. A detail whose StorageDeclare_ID has no header row is
            // dropped. The header supplies BillState for the filter and the unit and date columns.
            dQueryDom.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(joinAlias), DQCondition.EQ(joinAlias2, "StorageDeclare_ID", joinAlias, "ID"));
            // A detail line whose Goods_ID finds no Goods row is dropped.
            dQueryDom.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(joinAlias3), DQCondition.EQ(joinAlias2, "Goods_ID", joinAlias3, "ID"));
            // The goods' own class. Because this is an inner join, goods without a matching class
            // never appear. The eight level joins below compare against this alias, not against
            // Goods.
            dQueryDom.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(joinAlias4), DQCondition.EQ(joinAlias3, "GoodsClass_ID", joinAlias4, "ID"));
            // Every join here is an inner join except the TreeDeep level joins, which are left
            // joins, so a detail row stays in the view even if some TreeDeep ancestor IDs of its
            // class do not resolve to existing GoodsClass rows. A class whose TreeDeepNID is NULL
            // for a depth N gets a null name at that depth.
            dQueryDom.From.AddJoin(JoinType.Left, new DQDmoSource(joinAlias5), DQCondition.EQ(joinAlias4, "TreeDeep1ID", joinAlias5, "ID"));
            dQueryDom.From.AddJoin(JoinType.Left, new DQDmoSource(joinAlias6), DQCondition.EQ(joinAlias4, "TreeDeep2ID", joinAlias6, "ID"));
            dQueryDom.From.AddJoin(JoinType.Left, new DQDmoSource(joinAlias7), DQCondition.EQ(joinAlias4, "TreeDeep3ID", joinAlias7, "ID"));
            dQueryDom.From.AddJoin(JoinType.Left, new DQDmoSource(joinAlias8), DQCondition.EQ(joinAlias4, "TreeDeep4ID", joinAlias8, "ID"));
            dQueryDom.From.AddJoin(JoinType.Left, new DQDmoSource(joinAlias9), DQCondition.EQ(joinAlias4, "TreeDeep5ID", joinAlias9, "ID"));
            dQueryDom.From.AddJoin(JoinType.Left, new DQDmoSource(joinAlias10), DQCondition.EQ(joinAlias4, "TreeDeep6ID", joinAlias10, "ID"));
            dQueryDom.From.AddJoin(JoinType.Left, new DQDmoSource(joinAlias11), DQCondition.EQ(joinAlias4, "TreeDeep7ID", joinAlias11, "ID"));
            dQueryDom.From.AddJoin(JoinType.Left, new DQDmoSource(joinAlias12), DQCondition.EQ(joinAlias4, "TreeDeep8ID", joinAlias12, "ID"));

            dQueryDom.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(joinAlias13), DQCondition.EQ(joinAlias3, "Catalog33_ID", joinAlias13, "ID"));
            // Same rule for the brand hierarchy: a row survives only if the goods has a Catalog33
            // entry, and a missing TreeDeep ancestor leaves a null name.
            dQueryDom.From.AddJoin(JoinType.Left, new DQDmoSource(joinAlias14), DQCondition.EQ(joinAlias13, "TreeDeep1ID", joinAlias14, "ID"));
            dQueryDom.From.AddJoin(JoinType.Left, new DQDmoSource(joinAlias15), DQCondition.EQ(joinAlias13, "TreeDeep2ID", joinAlias15, "ID"));
            dQueryDom.From.AddJoin(JoinType.Left, new DQDmoSource(joinAlias16), DQCondition.EQ(joinAlias13, "TreeDeep3ID", joinAlias16, "ID"));
            dQueryDom.From.AddJoin(JoinType.Left, new DQDmoSource(joinAlias17), DQCondition.EQ(joinAlias13, "TreeDeep4ID", joinAlias17, "ID"));
            dQueryDom.From.AddJoin(JoinType.Left, new DQDmoSource(joinAlias18), DQCondition.EQ(joinAlias13, "TreeDeep5ID", joinAlias18, "ID"));
            dQueryDom.From.AddJoin(JoinType.Left, new DQDmoSource(joinAlias19), DQCondition.EQ(joinAlias13, "TreeDeep6ID", joinAlias19, "ID"));
            dQueryDom.From.AddJoin(JoinType.Left, new DQDmoSource(joinAlias20), DQCondition.EQ(joinAlias13, "TreeDeep7ID", joinAlias20, "ID"));
            dQueryDom.From.AddJoin(JoinType.Left, new DQDmoSource(joinAlias21), DQCondition.EQ(joinAlias13, "TreeDeep8ID", joinAlias21, "ID"));

            dQueryDom.From.AddJoin(JoinType.InnerJoin, new DQDmoSource(joinAlias22), DQCondition.EQ(joinAlias3, "Catalog34_ID", joinAlias22, "ID"));
            // Same rule for the product-line hierarchy through Catalog34; goods without a product
            // line are excluded, and an unresolved ancestor level leaves a null name.
            dQueryDom.From.AddJoin(JoinType.Left, new DQDmoSource(joinAlias23), DQCondition.EQ(joinAlias22, "TreeDeep1ID", joinAlias23, "ID"));
            dQueryDom.From.AddJoin(JoinType.Left, new DQDmoSource(joinAlias24), DQCondition.EQ(joinAlias22, "TreeDeep2ID", joinAlias24, "ID"));
            dQueryDom.From.AddJoin(JoinType.Left, new DQDmoSource(joinAlias25), DQCondition.EQ(joinAlias22, "TreeDeep3ID", joinAlias25, "ID"));
            dQueryDom.From.AddJoin(JoinType.Left, new DQDmoSource(joinAlias26), DQCondition.EQ(joinAlias22, "TreeDeep4ID", joinAlias26, "ID"));
            dQueryDom.From.AddJoin(JoinType.Left, new DQDmoSource(joinAlias27), DQCondition.EQ(joinAlias22, "TreeDeep5ID", joinAlias27, "ID"));
            dQueryDom.From.AddJoin(JoinType.Left, new DQDmoSource(joinAlias28), DQCondition.EQ(joinAlias22, "TreeDeep6ID", joinAlias28, "ID"));
            dQueryDom.From.AddJoin(JoinType.Left, new DQDmoSource(joinAlias29), DQCondition.EQ(joinAlias22, "TreeDeep7ID", joinAlias29, "ID"));
            dQueryDom.From.AddJoin(JoinType.Left, new DQDmoSource(joinAlias30), DQCondition.EQ(joinAlias22, "TreeDeep8ID", joinAlias30, "ID"));

            // Only two BillState values pass: 已审核 or 已完毕. A declaration in any other state
            // contributes no rows, whatever its details hold.
            dQueryDom.Where.AddCondition(DQCondition.Or(DQCondition.EQ(joinAlias, "BillState", NameValueTemplate.单据状态.已审核), DQCondition.EQ(joinAlias, "BillState", NameValueTemplate.单据状态.已完毕)));
            // Build turns the DQueryDom into SQL Server syntax. The columns are then added to the
            // built SelectDom as raw SQL text rather than through the DQueryDom. The `as` cast
            // gives null if Build returns another kind of ISqlDom.
            var sqlDom = dQueryDom.Build(DbProviderType.MsSqlDataProvider, DbmsType.MsSql) as SelectDom;
            // The unit and date come from the header, so every detail line of one declaration
            // repeats the same two values.
            sqlDom.Columns.AddExpression("StorageDeclare.AccountingUnit_ID", "AccountingUnit_ID");//会计单位ID
            sqlDom.Columns.AddExpression("StorageDeclare.Declare_Time" , "Declare_Time");//库存申报日期
            
            // Selected as stored, without ISNULL. A NULL here stays null in the nullable
            // StoreMainUnitNum property, while the TotalNum expression below treats the same NULL
            // as 0.
            sqlDom.Columns.AddExpression("StorageDeclare_Detail.StoreMainUnitNum", "StoreMainUnitNum");
            // TotalNum is the sum of the two detail columns in SQL; if either StoreMainUnitNum or
            // ProduceFinishNum is NULL in a row, it is counted as 0, e.g. 12 +
            // NULL gives 12, while 12 + 3 gives 15. The mapped property is a non-nullable
            // Money<decimal>.
            sqlDom.Columns.AddExpression("ISNULL(StorageDeclare_Detail.StoreMainUnitNum,0)+ISNULL(StorageDeclare_Detail.ProduceFinishNum,0)", "TotalNum");//合计数量

            // ID and name of the goods' own class. Its ancestors follow as TreeDeep1 to TreeDeep8.
            sqlDom.Columns.AddExpression("GoodsClass.ID", "GoodsClass_ID");
            sqlDom.Columns.AddExpression("GoodsClass.Name", "GoodsClass_Name");
            // Level N's name is read from the joined alias GoodsClassN, so it is null when that
            // level's ancestor row was not found by the left join.
            sqlDom.Columns.AddExpression("GoodsClass1.Name", "GoodsClass_TreeDeep1Name");
            sqlDom.Columns.AddExpression("GoodsClass2.Name", "GoodsClass_TreeDeep2Name");
            sqlDom.Columns.AddExpression("GoodsClass3.Name", "GoodsClass_TreeDeep3Name");
            sqlDom.Columns.AddExpression("GoodsClass4.Name", "GoodsClass_TreeDeep4Name");
            sqlDom.Columns.AddExpression("GoodsClass5.Name", "GoodsClass_TreeDeep5Name");
            sqlDom.Columns.AddExpression("GoodsClass6.Name", "GoodsClass_TreeDeep6Name");
            sqlDom.Columns.AddExpression("GoodsClass7.Name", "GoodsClass_TreeDeep7Name");
            sqlDom.Columns.AddExpression("GoodsClass8.Name", "GoodsClass_TreeDeep8Name");
            // These IDs are read from the leaf class row itself, not from the joined ancestor
            // rows, so an ID can be set while its name is null. For example, TreeDeep2ID = 15 with
            // no GoodsClass row whose ID is 15 gives GoodsClass_TreeDeep2ID 15 and
            // GoodsClass_TreeDeep2Name null.
            sqlDom.Columns.AddExpression("GoodsClass.TreeDeep1ID", "GoodsClass_TreeDeep1ID");
            sqlDom.Columns.AddExpression("GoodsClass.TreeDeep2ID", "GoodsClass_TreeDeep2ID");
            sqlDom.Columns.AddExpression("GoodsClass.TreeDeep3ID", "GoodsClass_TreeDeep3ID");
            sqlDom.Columns.AddExpression("GoodsClass.TreeDeep4ID", "GoodsClass_TreeDeep4ID");
            sqlDom.Columns.AddExpression("GoodsClass.TreeDeep5ID", "GoodsClass_TreeDeep5ID");
            sqlDom.Columns.AddExpression("GoodsClass.TreeDeep6ID", "GoodsClass_TreeDeep6ID");
            sqlDom.Columns.AddExpression("GoodsClass.TreeDeep7ID", "GoodsClass_TreeDeep7ID");
            sqlDom.Columns.AddExpression("GoodsClass.TreeDeep8ID", "GoodsClass_TreeDeep8ID");

            // Goods.ID is emitted twice, as ID and as Goods_ID, so both carry the same value.
            // Detail lines for the same goods in different declarations therefore share one ID.
            sqlDom.Columns.AddExpression("Goods.ID", "ID");
            sqlDom.Columns.AddExpression("Goods.ID", "Goods_ID");
            sqlDom.Columns.AddExpression("Goods.Code", "Goods_Code");
            sqlDom.Columns.AddExpression("Goods.Name", "Goods_Name");
            sqlDom.Columns.AddExpression("Goods.Type", "Goods_Type");
            sqlDom.Columns.AddExpression("Goods.MainUnit", "Goods_MainUnit");
            sqlDom.Columns.AddExpression("Goods.SecondaryUnit1", "Goods_SecondaryUnit1");               

            // The Catalog33 block mirrors the class block: own ID and name, eight level names from
            // the ancestor aliases, Spell, then the eight level IDs from the entry's own row.
            sqlDom.Columns.AddExpression("Catalog33.ID", "Catalog33_ID");
            sqlDom.Columns.AddExpression("Catalog33.Name", "Catalog33_Name");
            sqlDom.Columns.AddExpression("Catalog331.Name", "Catalog33_TreeDeep1Name");
            sqlDom.Columns.AddExpression("Catalog332.Name", "Catalog33_TreeDeep2Name");
            sqlDom.Columns.AddExpression("Catalog333.Name", "Catalog33_TreeDeep3Name");
            sqlDom.Columns.AddExpression("Catalog334.Name", "Catalog33_TreeDeep4Name");
            sqlDom.Columns.AddExpression("Catalog335.Name", "Catalog33_TreeDeep5Name");
            sqlDom.Columns.AddExpression("Catalog336.Name", "Catalog33_TreeDeep6Name");
            sqlDom.Columns.AddExpression("Catalog337.Name", "Catalog33_TreeDeep7Name");
            sqlDom.Columns.AddExpression("Catalog338.Name", "Catalog33_TreeDeep8Name");
            // Spell is taken only from the goods' own catalog entry; no Spell is selected for the
            // ancestor levels.
            sqlDom.Columns.AddExpression("Catalog33.Spell", "Catalog33_Spell");
            // As with the class levels, these IDs come from the Catalog33 row, so one may be
            // non-null while the matching TreeDeepName is null.
            sqlDom.Columns.AddExpression("Catalog33.TreeDeep1ID", "Catalog33_TreeDeep1ID");
            sqlDom.Columns.AddExpression("Catalog33.TreeDeep2ID", "Catalog33_TreeDeep2ID");
            sqlDom.Columns.AddExpression("Catalog33.TreeDeep3ID", "Catalog33_TreeDeep3ID");
            sqlDom.Columns.AddExpression("Catalog33.TreeDeep4ID", "Catalog33_TreeDeep4ID");
            sqlDom.Columns.AddExpression("Catalog33.TreeDeep5ID", "Catalog33_TreeDeep5ID");
            sqlDom.Columns.AddExpression("Catalog33.TreeDeep6ID", "Catalog33_TreeDeep6ID");
            sqlDom.Columns.AddExpression("Catalog33.TreeDeep7ID", "Catalog33_TreeDeep7ID");
            sqlDom.Columns.AddExpression("Catalog33.TreeDeep8ID", "Catalog33_TreeDeep8ID");
            
            // Same column set for the Catalog34 tree, with names from Catalog341 to Catalog348 and
            // IDs from the Catalog34 row.
            sqlDom.Columns.AddExpression("Catalog34.ID", "Catalog34_ID");
            sqlDom.Columns.AddExpression("Catalog34.Name", "Catalog34_Name");
            sqlDom.Columns.AddExpression("Catalog341.Name", "Catalog34_TreeDeep1Name");
            sqlDom.Columns.AddExpression("Catalog342.Name", "Catalog34_TreeDeep2Name");
            sqlDom.Columns.AddExpression("Catalog343.Name", "Catalog34_TreeDeep3Name");
            sqlDom.Columns.AddExpression("Catalog344.Name", "Catalog34_TreeDeep4Name");
            sqlDom.Columns.AddExpression("Catalog345.Name", "Catalog34_TreeDeep5Name");
            sqlDom.Columns.AddExpression("Catalog346.Name", "Catalog34_TreeDeep6Name");
            sqlDom.Columns.AddExpression("Catalog347.Name", "Catalog34_TreeDeep7Name");
            sqlDom.Columns.AddExpression("Catalog348.Name", "Catalog34_TreeDeep8Name");
            sqlDom.Columns.AddExpression("Catalog34.Spell", "Catalog34_Spell");
            sqlDom.Columns.AddExpression("Catalog34.TreeDeep1ID", "Catalog34_TreeDeep1ID");
            sqlDom.Columns.AddExpression("Catalog34.TreeDeep2ID", "Catalog34_TreeDeep2ID");
            sqlDom.Columns.AddExpression("Catalog34.TreeDeep3ID", "Catalog34_TreeDeep3ID");
            sqlDom.Columns.AddExpression("Catalog34.TreeDeep4ID", "Catalog34_TreeDeep4ID");
            sqlDom.Columns.AddExpression("Catalog34.TreeDeep5ID", "Catalog34_TreeDeep5ID");
            sqlDom.Columns.AddExpression("Catalog34.TreeDeep6ID", "Catalog34_TreeDeep6ID");
            sqlDom.Columns.AddExpression("Catalog34.TreeDeep7ID", "Catalog34_TreeDeep7ID");
            sqlDom.Columns.AddExpression("Catalog34.TreeDeep8ID", "Catalog34_TreeDeep8ID");
            // Returned as ISqlDom. Callers receive the SelectDom with the joins, the BillState
            // filter and every column added above.
            return sqlDom;
        }
        #endregion

        #region 字段

        /// <summary>
        /// Filled from StorageDeclare.AccountingUnit_ID. It is also the key that the two
        /// AccountingUnit properties below join on.
        /// </summary>
        [LogicName("会计单位")]
        public long? AccountingUnit_ID { get; set; }

        /// <summary>
        /// Filled from the header's Declare_Time. Every line of one declaration carries the same
        /// date.
        /// </summary>
        [LogicName("库存申报日期")]
        public DateTime Declare_Time { get; set; }
     
        /// <summary>
        /// Null when the detail's StoreMainUnitNum column is NULL. It is not defaulted to 0 as it
        /// is inside TotalNum.
        /// </summary>
        [LogicName("帐存数量")]
        [DFPrompt("时点库存")]
        public Money<decimal>? StoreMainUnitNum { get; set; }

        /// <summary>
        /// Filled from the TotalNum expression in CreateView, not from a stored column.
        /// </summary>
        [LogicName("合计数量")]
        public Money<decimal> TotalNum { get; set; }

        /// <summary>
        /// No column in CreateView produces this value. The attributes link AccountingUnit_ID to
        /// AccountingUnit.ID and name that unit's Name field.
        /// </summary>
        [LogicName("会计单位")]
        [Join("AccountingUnit_ID", "ID")]
        [ReferenceTo(typeof(AccountingUnit), "Name")]
        public string AccountingUnit_Name { get; set; }
        
        /// <summary>
        /// Like AccountingUnit_Name, this is not selected in CreateView. The attributes read
        /// Organization_ID from the AccountingUnit whose ID equals AccountingUnit_ID.
        /// </summary>
        [LogicName("会计单位所属机构")]
        [Join("AccountingUnit_ID", "ID")]
        [ReferenceTo(typeof(AccountingUnit), "Organization_ID")]
        public long? AccountingUnit_Organization_ID { get; set; }

        /// <summary>
        /// The goods' own class, reached by an inner join on GoodsClass.ID. Rows the view returns
        /// therefore carry a value here even though the type is nullable.
        /// </summary>
        [DFPrompt("存货分类")]
        [LogicName("存货分类ID")]
        public long? GoodsClass_ID { get; set; }
        
        /// <summary>
        /// Name of the goods' own class only. The names of its ancestors are in the
        /// GoodsClass_TreeDeepNName properties.
        /// </summary>
        [LogicName("存货分类")]
        public string GoodsClass_Name { get; set; }
        
        /// <summary>
        /// Same value as the view's ID column, since both come from Goods.ID.
        /// </summary>
        [LogicName("存货ID")]
        [DFPrompt("存货")]
        public long? Goods_ID { get; set; }
        
        /// <summary>
        /// Code, name, type and both unit names are copied straight from the Goods row, with no
        /// joins or conversion.
        /// </summary>
        [LogicName("存货编号")]
        public string Goods_Code { get; set; }
        
        [LogicName("存货名称")]
        public string Goods_Name { get; set; }
        
        [LogicName("存货规格")]
        public string Goods_Type { get; set; }
        
        [LogicName("主单位")]
        public string Goods_MainUnit { get; set; }
        
        [LogicName("辅单位")]
        public string Goods_SecondaryUnit1 { get; set; }

        [LogicName("数量")] 
        public Money<decimal>? MainUnitNum { get; set; }

        [LogicName("辅单位数量")]
        public Money<decimal>? SecondaryUnit1Num { get; set; }
        
        /// <summary>
        /// Reached by an inner join on Catalog33 ID, so returned rows always carry a value here.
        /// </summary>
        [DFPrompt("存货品牌")]
        [LogicName("存货品牌ID")]
        public long? Catalog33_ID { get; set; }
        
        /// <summary>
        /// Spell of the goods' own Catalog33 entry. It has no LogicName or DFPrompt attribute.
        /// </summary>
        public string Catalog33_Spell { get; set; }

        [LogicName("存货品牌名称")]
        [DFPrompt("存货品牌")]
        public string Catalog33_Name { get; set; }

        /// <summary>
        /// Inner-joined like Catalog33_ID, so returned rows always hold a Catalog34 ID.
        /// </summary>
        [DFPrompt("产品线")]
        [LogicName("产品线ID")]
        public long? Catalog34_ID { get; set; }
        
        /// <summary>
        /// Spell of the goods' own Catalog34 entry, with no display attributes.
        /// </summary>
        public string Catalog34_Spell { get; set; }

        [LogicName("产品线名称")]
        [DFPrompt("产品线")]
        public string Catalog34_Name { get; set; }

        /// <summary>
        /// Property N holds the class row's TreeDeepNID and pairs with GoodsClass_TreeDeepNName. A
        /// class shallower than N levels has whatever that column stores, possibly null.
        /// </summary>
        public long? GoodsClass_TreeDeep1ID { get; set; }
        public long? GoodsClass_TreeDeep2ID { get; set; }
        public long? GoodsClass_TreeDeep3ID { get; set; }
        public long? GoodsClass_TreeDeep4ID { get; set; }
        public long? GoodsClass_TreeDeep5ID { get; set; }
        public long? GoodsClass_TreeDeep6ID { get; set; }
        public long? GoodsClass_TreeDeep7ID { get; set; }
        public long? GoodsClass_TreeDeep8ID { get; set; }

        /// <summary>
        /// All eight level names share the same LogicName; only the property name tells the depth.
        /// Level N is read from alias GoodsClassN.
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
        /// Copied from the Catalog33 row itself. Each ID pairs with the Catalog33_TreeDeepNName of
        /// the same N.
        /// </summary>
        public long? Catalog33_TreeDeep1ID { get; set; }
        public long? Catalog33_TreeDeep2ID { get; set; }
        public long? Catalog33_TreeDeep3ID { get; set; }
        public long? Catalog33_TreeDeep4ID { get; set; }
        public long? Catalog33_TreeDeep5ID { get; set; }
        public long? Catalog33_TreeDeep6ID { get; set; }
        public long? Catalog33_TreeDeep7ID { get; set; }
        public long? Catalog33_TreeDeep8ID { get; set; }

        /// <summary>
        /// Level N name from alias Catalog33N. All eight share one DFPrompt, and each is null when
        /// that ancestor row is not found.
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
        /// Copied from the Catalog34 row. Each pairs with Catalog34_TreeDeepNName of the same N.
        /// </summary>
        public long? Catalog34_TreeDeep1ID { get; set; }
        public long? Catalog34_TreeDeep2ID { get; set; }
        public long? Catalog34_TreeDeep3ID { get; set; }
        public long? Catalog34_TreeDeep4ID { get; set; }
        public long? Catalog34_TreeDeep5ID { get; set; }
        public long? Catalog34_TreeDeep6ID { get; set; }
        public long? Catalog34_TreeDeep7ID { get; set; }
        public long? Catalog34_TreeDeep8ID { get; set; }

        /// <summary>
        /// Level N name from alias Catalog34N, null when unresolved. All eight share one DFPrompt.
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
        #endregion              
    }
}
