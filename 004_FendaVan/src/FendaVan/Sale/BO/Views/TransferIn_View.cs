/*
 * Builds the SQL Server select behind a read-only view of transfer-in documents that are in the
 * 已审核 or 已完毕 state. The query starts from the TransferIn header and left-joins its detail lines,
 * the receiving store, the matching TransferOut, and the goods on each line. It also left-joins
 * the goods' class tree, two catalog trees and, through the transfer-out, a department tree, each
 * up to eight ancestor levels. After the joins and filter are built as a DQueryDom, it is turned
 * into a SelectDom, and the output columns are appended as raw SQL text that names the join
 * aliases. As a result, every alias string and column expression must stay in step.
 */
using System;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.SqlDoms;
using FendaVan.WebPluginFramework;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.Utils.Data;
using Forks.EnterpriseServices.DataForm;
using FendaVan.WPFFrameworks;
using FendaVan.WPFFrameworks.NameValueTemplate;
using Forks.EnterpriseServices;

namespace FendaVan.Sale.BO.Views
{
    /// <summary>
    /// The attributes map the class to a view and give it the logic name 调入单_视图; the row shape
    /// comes from the select that CreateView returns.
    /// </summary>
    [MapToView()]
    [DFClass()]
    [LogicName("调入单_视图")]
    public class TransferIn_View : TransferOut_TransferIn_Union_View, ICreateView
    {
        #region ICreateView成员

        /// <summary>
        /// Works in two phases. Joins and the where filter are added to a DQueryDom first, because
        /// Build freezes them into a SelectDom. Columns are then added to that SelectDom as SQL
        /// text such as "Catalog331.Name", so they only resolve if a JoinAlias with exactly that
        /// name was joined earlier.
        /// </summary>
        public ISqlDom CreateView()
        {
            // The first argument of each JoinAlias becomes the SQL table alias. The column
            // expressions below refer to these literal strings, so renaming an alias here without
            // editing the matching expressions produces invalid SQL.
            JoinAlias tabTransferIn = new JoinAlias("TransferIn", typeof(TransferIn));
            JoinAlias tabTransferIn_Detail = new JoinAlias("TransferIn_Detail", typeof(TransferIn_Detail));

            JoinAlias tabStore = new JoinAlias("Store", typeof(Store));
            JoinAlias tabTransferOut = new JoinAlias("TransferOut", typeof(TransferOut));
            JoinAlias tabGoods = new JoinAlias("Goods", typeof(Goods));
            JoinAlias tabGoodsClass = new JoinAlias("GoodsClass", typeof(GoodsClass));
            // The GoodsClass table is joined nine times, once for the goods' own class and once
            // per ancestor depth 1 to 8. Each copy needs a distinct alias so that each depth's
            // Name can be selected separately.
            JoinAlias tabGoodsClass1 = new JoinAlias("GoodsClass1", typeof(GoodsClass));
            JoinAlias tabGoodsClass2 = new JoinAlias("GoodsClass2", typeof(GoodsClass));
            JoinAlias tabGoodsClass3 = new JoinAlias("GoodsClass3", typeof(GoodsClass));
            JoinAlias tabGoodsClass4 = new JoinAlias("GoodsClass4", typeof(GoodsClass));
            JoinAlias tabGoodsClass5 = new JoinAlias("GoodsClass5", typeof(GoodsClass));
            JoinAlias tabGoodsClass6 = new JoinAlias("GoodsClass6", typeof(GoodsClass));
            JoinAlias tabGoodsClass7 = new JoinAlias("GoodsClass7", typeof(GoodsClass));
            JoinAlias tabGoodsClass8 = new JoinAlias("GoodsClass8", typeof(GoodsClass));
            // The first catalog tree uses alias "Catalog33" for the goods' own catalog and
            // "Catalog331" to "Catalog338" for depths 1 to 8. Depth N is the prefix with the digit
            // N appended.
            JoinAlias tabCatalog = new JoinAlias("Catalog33", typeof(Catalog));
            JoinAlias tabCatalog1 = new JoinAlias("Catalog331", typeof(Catalog));
            JoinAlias tabCatalog2 = new JoinAlias("Catalog332", typeof(Catalog));
            JoinAlias tabCatalog3 = new JoinAlias("Catalog333", typeof(Catalog));
            JoinAlias tabCatalog4 = new JoinAlias("Catalog334", typeof(Catalog));
            JoinAlias tabCatalog5 = new JoinAlias("Catalog335", typeof(Catalog));
            JoinAlias tabCatalog6 = new JoinAlias("Catalog336", typeof(Catalog));
            JoinAlias tabCatalog7 = new JoinAlias("Catalog337", typeof(Catalog));
            JoinAlias tabCatalog8 = new JoinAlias("Catalog338", typeof(Catalog));

            // The second catalog tree uses the same scheme with prefix "Catalog34", giving
            // "Catalog341" to "Catalog348". Its aliases never collide with the first family, whose
            // names end at "Catalog338".
            JoinAlias tabCatalog34 = new JoinAlias("Catalog34", typeof(Catalog));
            JoinAlias tabCatalog341 = new JoinAlias("Catalog341", typeof(Catalog));
            JoinAlias tabCatalog342 = new JoinAlias("Catalog342", typeof(Catalog));
            JoinAlias tabCatalog343 = new JoinAlias("Catalog343", typeof(Catalog));
            JoinAlias tabCatalog344 = new JoinAlias("Catalog344", typeof(Catalog));
            JoinAlias tabCatalog345 = new JoinAlias("Catalog345", typeof(Catalog));
            JoinAlias tabCatalog346 = new JoinAlias("Catalog346", typeof(Catalog));
            JoinAlias tabCatalog347 = new JoinAlias("Catalog347", typeof(Catalog));
            JoinAlias tabCatalog348 = new JoinAlias("Catalog348", typeof(Catalog));


            // The department tree is built the same way: "Dept" is the department itself and
            // "Dept1" to "Dept8" are its ancestors at depths 1 to 8.
            JoinAlias tabDept = new JoinAlias("Dept", typeof(Dept));
            JoinAlias tabDept1 = new JoinAlias("Dept1", typeof(Dept));
            JoinAlias tabDept2 = new JoinAlias("Dept2", typeof(Dept));
            JoinAlias tabDept3 = new JoinAlias("Dept3", typeof(Dept));
            JoinAlias tabDept4 = new JoinAlias("Dept4", typeof(Dept));
            JoinAlias tabDept5 = new JoinAlias("Dept5", typeof(Dept));
            JoinAlias tabDept6 = new JoinAlias("Dept6", typeof(Dept));
            JoinAlias tabDept7 = new JoinAlias("Dept7", typeof(Dept));
            JoinAlias tabDept8 = new JoinAlias("Dept8", typeof(Dept));

            // TransferIn is the root, and the detail join is a left join. A header with three
            // detail lines yields three rows. A header with no detail lines still yields one row,
            // with every detail, goods, class and catalog column null.
            DQueryDom dqDom = new DQueryDom(tabTransferIn);
            // The store join uses TransferIn.InStore_ID. The transfer-out is found by its
            // TransferIn_ID pointing back at this header. If no transfer-out references the
            // header, every TransferOut-sourced column and the whole department tree come back
            // null.
            dqDom.From.AddJoin(JoinType.Left, new DQDmoSource(tabTransferIn_Detail), DQCondition.EQ(tabTransferIn, "ID", tabTransferIn_Detail, "TransferIn_ID"));


            //==== 调入仓库 ====
            dqDom.From.AddJoin(JoinType.Left, new DQDmoSource(tabStore), DQCondition.EQ(tabTransferIn, "InStore_ID", tabStore, "ID"));
            //==== 调出单 ====
            dqDom.From.AddJoin(JoinType.Left, new DQDmoSource(tabTransferOut), DQCondition.EQ(tabTransferIn, "ID", tabTransferOut, "TransferIn_ID"));


            //商品
            dqDom.From.AddJoin(JoinType.Left, new DQDmoSource(tabGoods), DQCondition.EQ(tabGoods, "ID", tabTransferIn_Detail, "Goods_ID"));
            // The goods' class is reached through Goods, which is reached through the detail
            // line's Goods_ID. Because every join is left, a line whose goods or class row is
            // missing keeps its row with null class columns.
            dqDom.From.AddJoin(JoinType.Left, new DQDmoSource(tabGoodsClass), DQCondition.EQ(tabGoods, "GoodsClass_ID", tabGoodsClass, "ID"));
            // The class row stores the ID of its depth-N ancestor in TreeDeepN. Joining that ID to
            // its own alias fetches the ancestor's name. Wherever a TreeDeepN is null or
            // unmatched, that depth's name is null while the other depths are unaffected.
            dqDom.From.AddJoin(JoinType.Left, new DQDmoSource(tabGoodsClass1), DQCondition.EQ(tabGoodsClass, "TreeDeep1ID", tabGoodsClass1, "ID"));

            dqDom.From.AddJoin(JoinType.Left, new DQDmoSource(tabGoodsClass2), DQCondition.EQ(tabGoodsClass, "TreeDeep2ID", tabGoodsClass2, "ID"));

            dqDom.From.AddJoin(JoinType.Left, new DQDmoSource(tabGoodsClass3), DQCondition.EQ(tabGoodsClass, "TreeDeep3ID", tabGoodsClass3, "ID"));

            dqDom.From.AddJoin(JoinType.Left, new DQDmoSource(tabGoodsClass4), DQCondition.EQ(tabGoodsClass, "TreeDeep4ID", tabGoodsClass4, "ID"));

            dqDom.From.AddJoin(JoinType.Left, new DQDmoSource(tabGoodsClass5), DQCondition.EQ(tabGoodsClass, "TreeDeep5ID", tabGoodsClass5, "ID"));

            dqDom.From.AddJoin(JoinType.Left, new DQDmoSource(tabGoodsClass6), DQCondition.EQ(tabGoodsClass, "TreeDeep6ID", tabGoodsClass6, "ID"));

            dqDom.From.AddJoin(JoinType.Left, new DQDmoSource(tabGoodsClass7), DQCondition.EQ(tabGoodsClass, "TreeDeep7ID", tabGoodsClass7, "ID"));

            // Depth 8 is the deepest level joined. Ancestors beyond it would need another alias,
            // another join and another pair of columns.
            dqDom.From.AddJoin(JoinType.Left, new DQDmoSource(tabGoodsClass8), DQCondition.EQ(tabGoodsClass, "TreeDeep8ID", tabGoodsClass8, "ID"));




            // The first catalog tree hangs off Goods.Catalog33_ID and is expanded by the same
            // eight TreeDeepN joins as the class tree.
            dqDom.From.AddJoin(JoinType.Left, new DQDmoSource(tabCatalog), DQCondition.EQ(tabGoods, "Catalog33_ID", tabCatalog, "ID"));
            dqDom.From.AddJoin(JoinType.Left, new DQDmoSource(tabCatalog1), DQCondition.EQ(tabCatalog, "TreeDeep1ID", tabCatalog1, "ID"));

            dqDom.From.AddJoin(JoinType.Left, new DQDmoSource(tabCatalog2), DQCondition.EQ(tabCatalog, "TreeDeep2ID", tabCatalog2, "ID"));

            dqDom.From.AddJoin(JoinType.Left, new DQDmoSource(tabCatalog3), DQCondition.EQ(tabCatalog, "TreeDeep3ID", tabCatalog3, "ID"));

            dqDom.From.AddJoin(JoinType.Left, new DQDmoSource(tabCatalog4), DQCondition.EQ(tabCatalog, "TreeDeep4ID", tabCatalog4, "ID"));

            dqDom.From.AddJoin(JoinType.Left, new DQDmoSource(tabCatalog5), DQCondition.EQ(tabCatalog, "TreeDeep5ID", tabCatalog5, "ID"));

            dqDom.From.AddJoin(JoinType.Left, new DQDmoSource(tabCatalog6), DQCondition.EQ(tabCatalog, "TreeDeep6ID", tabCatalog6, "ID"));

            dqDom.From.AddJoin(JoinType.Left, new DQDmoSource(tabCatalog7), DQCondition.EQ(tabCatalog, "TreeDeep7ID", tabCatalog7, "ID"));

            dqDom.From.AddJoin(JoinType.Left, new DQDmoSource(tabCatalog8), DQCondition.EQ(tabCatalog, "TreeDeep8ID", tabCatalog8, "ID"));


            // The second catalog tree hangs off Goods.Catalog34_ID, joined with its own alias
            // family so that both trees appear side by side on one row.
            dqDom.From.AddJoin(JoinType.Left, new DQDmoSource(tabCatalog34), DQCondition.EQ(tabGoods, "Catalog34_ID", tabCatalog34, "ID"));
            dqDom.From.AddJoin(JoinType.Left, new DQDmoSource(tabCatalog341), DQCondition.EQ(tabCatalog34, "TreeDeep1ID", tabCatalog341, "ID"));

            dqDom.From.AddJoin(JoinType.Left, new DQDmoSource(tabCatalog342), DQCondition.EQ(tabCatalog34, "TreeDeep2ID", tabCatalog342, "ID"));

            dqDom.From.AddJoin(JoinType.Left, new DQDmoSource(tabCatalog343), DQCondition.EQ(tabCatalog34, "TreeDeep3ID", tabCatalog343, "ID"));

            dqDom.From.AddJoin(JoinType.Left, new DQDmoSource(tabCatalog344), DQCondition.EQ(tabCatalog34, "TreeDeep4ID", tabCatalog344, "ID"));

            dqDom.From.AddJoin(JoinType.Left, new DQDmoSource(tabCatalog345), DQCondition.EQ(tabCatalog34, "TreeDeep5ID", tabCatalog345, "ID"));

            dqDom.From.AddJoin(JoinType.Left, new DQDmoSource(tabCatalog346), DQCondition.EQ(tabCatalog34, "TreeDeep6ID", tabCatalog346, "ID"));

            dqDom.From.AddJoin(JoinType.Left, new DQDmoSource(tabCatalog347), DQCondition.EQ(tabCatalog34, "TreeDeep7ID", tabCatalog347, "ID"));

            dqDom.From.AddJoin(JoinType.Left, new DQDmoSource(tabCatalog348), DQCondition.EQ(tabCatalog34, "TreeDeep8ID", tabCatalog348, "ID"));

            //部门
            dqDom.From.AddJoin(JoinType.Left, new DQDmoSource(tabDept), DQCondition.EQ(tabTransferOut, "Dept_ID", tabDept, "ID"));
            // The department is taken from TransferOut.Dept_ID, not from the transfer-in. Its
            // ancestors are then joined by TreeDeepN like the other trees.
            dqDom.From.AddJoin(JoinType.Left, new DQDmoSource(tabDept1), DQCondition.EQ(tabDept, "TreeDeep1ID", tabDept1, "ID"));

            dqDom.From.AddJoin(JoinType.Left, new DQDmoSource(tabDept2), DQCondition.EQ(tabDept, "TreeDeep2ID", tabDept2, "ID"));

            dqDom.From.AddJoin(JoinType.Left, new DQDmoSource(tabDept3), DQCondition.EQ(tabDept, "TreeDeep3ID", tabDept3, "ID"));

            dqDom.From.AddJoin(JoinType.Left, new DQDmoSource(tabDept4), DQCondition.EQ(tabDept, "TreeDeep4ID", tabDept4, "ID"));

            dqDom.From.AddJoin(JoinType.Left, new DQDmoSource(tabDept5), DQCondition.EQ(tabDept, "TreeDeep5ID", tabDept5, "ID"));

            dqDom.From.AddJoin(JoinType.Left, new DQDmoSource(tabDept6), DQCondition.EQ(tabDept, "TreeDeep6ID", tabDept6, "ID"));

            dqDom.From.AddJoin(JoinType.Left, new DQDmoSource(tabDept7), DQCondition.EQ(tabDept, "TreeDeep7ID", tabDept7, "ID"));

            dqDom.From.AddJoin(JoinType.Left, new DQDmoSource(tabDept8), DQCondition.EQ(tabDept, "TreeDeep8ID", tabDept8, "ID"));



            // Only headers whose BillState is 已审核 or 已完毕 are kept; every other state drops out of
            // the view. The test is on the header alone, so all detail lines of a kept header
            // remain.
            dqDom.Where.Conditions.Add(DQCondition.Or(
                  DQCondition.EQ(tabTransferIn, "BillState", 单据状态.已审核)
                  , DQCondition.EQ(tabTransferIn, "BillState", 单据状态.已完毕)
                  )
                  );
            // Build renders the joins and filter as T-SQL for ADO.NET on SQL Server, and the
            // result is cast to SelectDom so that raw column expressions can be appended. The
            // Convert style used below is SQL Server syntax, tying the view to that DBMS.
            SelectDom selDom = (SelectDom)dqDom.Build(DbProviderType.ADODotNet, DbmsType.SQLServer);
            // The transfer-out and transfer-in IDs are exposed as separate columns. TransferOut_ID
            // is null when no transfer-out points at the header.
            selDom.Columns.AddExpression("TransferOut.ID", "TransferOut_ID");
            selDom.Columns.AddExpression("TransferIn.ID", "TransferIn_ID");
            selDom.Columns.AddExpression("TransferIn.BillState", "TransferIn_BillState");
            // The quoted literal gives every row the constant BillType 调入单. This lets rows from
            // this view be told apart wherever they are read together with rows of another bill
            // type.
            selDom.Columns.AddExpression("'调入单'", "BillType");
            // Both ApplyDate and TransferDate are read from the transfer-out, so both are null for
            // a header without one.
            selDom.Columns.AddExpression("TransferOut.ApplyDate", "ApplyDate");
            selDom.Columns.AddExpression("TransferOut.TransferDate", "TransferDate");
            // Convert with style 23 formats a date as yyyy-mm-dd, which is exactly ten characters
            // and fits nvarchar(10) with the time part dropped. Rows on the same day therefore
            // share one string for grouping.
            selDom.Columns.AddExpression("(Convert(nvarchar(10),TransferOut.ApplyDate, 23))", "DayOfApplyDate");
            selDom.Columns.AddExpression("(Convert(nvarchar(10),TransferOut.TransferDate, 23))", "DayOfTransferDate");
            // DayOfTransferInDate is the only date column read from the transfer-in header itself,
            // so it is present even when the transfer-out is missing.
            selDom.Columns.AddExpression("(Convert(nvarchar(10),TransferIn.TransferDate, 23))", "DayOfTransferInDate");
            // Department, staff, both store IDs and transport type all come from the transfer-out
            // row rather than the transfer-in header.
            selDom.Columns.AddExpression("TransferOut.Dept_ID", "Dept_ID");
            selDom.Columns.AddExpression("TransferOut.Staff_ID", "Staff_ID");
            selDom.Columns.AddExpression("TransferOut.OutStore_ID", "OutStore_ID");
            selDom.Columns.AddExpression("TransferOut.InStore_ID", "InStore_ID");
            selDom.Columns.AddExpression("TransferOut.TransportType_ID", "TransportType_ID");
            // Car_ID is cast to bigint, so the view's column is bigint whatever type
            // TransferOut.Car_ID has.
            selDom.Columns.AddExpression("cast(TransferOut.Car_ID as bigint)", "Car_ID");
            selDom.Columns.AddExpression("TransferOut.Staff_ID2", "Staff_ID2");

            // BusinessProperty is read from the transfer-in header, unlike the neighbouring
            // columns taken from the transfer-out.
            selDom.Columns.AddExpression("TransferIn.BusinessProperty", "BusinessProperty");//业务类型

            // The accounting unit comes from the store joined on TransferIn.InStore_ID. The
            // InStore_ID column above comes from TransferOut.InStore_ID, so the two can refer to
            // different stores if the documents disagree.
            selDom.Columns.AddExpression("Store.AccountingUnit_ID", "AccountingUnit_ID");//仓库核算单位
            // The goods, main-unit quantity and batch columns are per detail line and are null on
            // the single row of a header with no lines.
            selDom.Columns.AddExpression("TransferIn_Detail.Goods_ID", "Goods_ID");
            selDom.Columns.AddExpression("TransferIn_Detail.MainUnitNum", "MainUnitNum");
            selDom.Columns.AddExpression("TransferIn_Detail.BatchNo_ID", "BatchNo_ID");

            // The class's own ID and Name are followed by the names of its eight ancestors, each
            // from its own alias.
            selDom.Columns.AddExpression("GoodsClass.ID", "GoodsClass_ID");
            selDom.Columns.AddExpression("GoodsClass.Name", "GoodsClass_Name");
            selDom.Columns.AddExpression("GoodsClass1.Name", "GoodsClass_TreeDeep1Name");
            selDom.Columns.AddExpression("GoodsClass2.Name", "GoodsClass_TreeDeep2Name");
            selDom.Columns.AddExpression("GoodsClass3.Name", "GoodsClass_TreeDeep3Name");
            selDom.Columns.AddExpression("GoodsClass4.Name", "GoodsClass_TreeDeep4Name");
            selDom.Columns.AddExpression("GoodsClass5.Name", "GoodsClass_TreeDeep5Name");
            selDom.Columns.AddExpression("GoodsClass6.Name", "GoodsClass_TreeDeep6Name");
            selDom.Columns.AddExpression("GoodsClass7.Name", "GoodsClass_TreeDeep7Name");
            selDom.Columns.AddExpression("GoodsClass8.Name", "GoodsClass_TreeDeep8Name");

            // The ancestor IDs are read from the class row's own TreeDeepN fields, not from the
            // joined aliases. An ID can therefore be non-null while the matching name is null if
            // the ancestor row is missing.
            selDom.Columns.AddExpression("GoodsClass.TreeDeep1ID", "GoodsClass_TreeDeep1ID");
            selDom.Columns.AddExpression("GoodsClass.TreeDeep2ID", "GoodsClass_TreeDeep2ID");
            selDom.Columns.AddExpression("GoodsClass.TreeDeep3ID", "GoodsClass_TreeDeep3ID");
            selDom.Columns.AddExpression("GoodsClass.TreeDeep4ID", "GoodsClass_TreeDeep4ID");
            selDom.Columns.AddExpression("GoodsClass.TreeDeep5ID", "GoodsClass_TreeDeep5ID");
            selDom.Columns.AddExpression("GoodsClass.TreeDeep6ID", "GoodsClass_TreeDeep6ID");
            selDom.Columns.AddExpression("GoodsClass.TreeDeep7ID", "GoodsClass_TreeDeep7ID");
            selDom.Columns.AddExpression("GoodsClass.TreeDeep8ID", "GoodsClass_TreeDeep8ID");

            selDom.Columns.AddExpression("Catalog33.ID", "Catalog33_ID");
            selDom.Columns.AddExpression("Catalog33.Name", "Catalog33_Name");
            selDom.Columns.AddExpression("Catalog331.Name", "Catalog33_TreeDeep1Name");
            selDom.Columns.AddExpression("Catalog332.Name", "Catalog33_TreeDeep2Name");
            selDom.Columns.AddExpression("Catalog333.Name", "Catalog33_TreeDeep3Name");
            selDom.Columns.AddExpression("Catalog334.Name", "Catalog33_TreeDeep4Name");
            selDom.Columns.AddExpression("Catalog335.Name", "Catalog33_TreeDeep5Name");
            selDom.Columns.AddExpression("Catalog336.Name", "Catalog33_TreeDeep6Name");
            selDom.Columns.AddExpression("Catalog337.Name", "Catalog33_TreeDeep7Name");
            selDom.Columns.AddExpression("Catalog338.Name", "Catalog33_TreeDeep8Name");

            // Spell and the eight ancestor IDs come from the Catalog33 row itself, mirroring the
            // class-tree columns.
            selDom.Columns.AddExpression("Catalog33.Spell", "Catalog33_Spell");
            selDom.Columns.AddExpression("Catalog33.TreeDeep1ID", "Catalog33_TreeDeep1ID");
            selDom.Columns.AddExpression("Catalog33.TreeDeep2ID", "Catalog33_TreeDeep2ID");
            selDom.Columns.AddExpression("Catalog33.TreeDeep3ID", "Catalog33_TreeDeep3ID");
            selDom.Columns.AddExpression("Catalog33.TreeDeep4ID", "Catalog33_TreeDeep4ID");
            selDom.Columns.AddExpression("Catalog33.TreeDeep5ID", "Catalog33_TreeDeep5ID");
            selDom.Columns.AddExpression("Catalog33.TreeDeep6ID", "Catalog33_TreeDeep6ID");
            selDom.Columns.AddExpression("Catalog33.TreeDeep7ID", "Catalog33_TreeDeep7ID");
            selDom.Columns.AddExpression("Catalog33.TreeDeep8ID", "Catalog33_TreeDeep8ID");


            selDom.Columns.AddExpression("Catalog34.ID", "Catalog34_ID");
            selDom.Columns.AddExpression("Catalog34.Name", "Catalog34_Name");
            selDom.Columns.AddExpression("Catalog341.Name", "Catalog34_TreeDeep1Name");
            selDom.Columns.AddExpression("Catalog342.Name", "Catalog34_TreeDeep2Name");
            selDom.Columns.AddExpression("Catalog343.Name", "Catalog34_TreeDeep3Name");
            selDom.Columns.AddExpression("Catalog344.Name", "Catalog34_TreeDeep4Name");
            selDom.Columns.AddExpression("Catalog345.Name", "Catalog34_TreeDeep5Name");
            selDom.Columns.AddExpression("Catalog346.Name", "Catalog34_TreeDeep6Name");
            selDom.Columns.AddExpression("Catalog347.Name", "Catalog34_TreeDeep7Name");
            selDom.Columns.AddExpression("Catalog348.Name", "Catalog34_TreeDeep8Name");

            // Same layout as the first catalog tree, with every alias name starting "Catalog34_".
            selDom.Columns.AddExpression("Catalog34.Spell", "Catalog34_Spell");
            selDom.Columns.AddExpression("Catalog34.TreeDeep1ID", "Catalog34_TreeDeep1ID");
            selDom.Columns.AddExpression("Catalog34.TreeDeep2ID", "Catalog34_TreeDeep2ID");
            selDom.Columns.AddExpression("Catalog34.TreeDeep3ID", "Catalog34_TreeDeep3ID");
            selDom.Columns.AddExpression("Catalog34.TreeDeep4ID", "Catalog34_TreeDeep4ID");
            selDom.Columns.AddExpression("Catalog34.TreeDeep5ID", "Catalog34_TreeDeep5ID");
            selDom.Columns.AddExpression("Catalog34.TreeDeep6ID", "Catalog34_TreeDeep6ID");
            selDom.Columns.AddExpression("Catalog34.TreeDeep7ID", "Catalog34_TreeDeep7ID");
            selDom.Columns.AddExpression("Catalog34.TreeDeep8ID", "Catalog34_TreeDeep8ID");

            // The department tree exposes only ancestor names and IDs. The department's own ID is
            // the Dept_ID column taken from TransferOut, and its own name is not selected.
            selDom.Columns.AddExpression("Dept1.Name", "Dept_TreeDeep1Name");
            selDom.Columns.AddExpression("Dept2.Name", "Dept_TreeDeep2Name");
            selDom.Columns.AddExpression("Dept3.Name", "Dept_TreeDeep3Name");
            selDom.Columns.AddExpression("Dept4.Name", "Dept_TreeDeep4Name");
            selDom.Columns.AddExpression("Dept5.Name", "Dept_TreeDeep5Name");
            selDom.Columns.AddExpression("Dept6.Name", "Dept_TreeDeep6Name");
            selDom.Columns.AddExpression("Dept7.Name", "Dept_TreeDeep7Name");
            selDom.Columns.AddExpression("Dept8.Name", "Dept_TreeDeep8Name");

            selDom.Columns.AddExpression("Dept.TreeDeep1ID", "Dept_TreeDeep1ID");
            selDom.Columns.AddExpression("Dept.TreeDeep2ID", "Dept_TreeDeep2ID");
            selDom.Columns.AddExpression("Dept.TreeDeep3ID", "Dept_TreeDeep3ID");
            selDom.Columns.AddExpression("Dept.TreeDeep4ID", "Dept_TreeDeep4ID");
            selDom.Columns.AddExpression("Dept.TreeDeep5ID", "Dept_TreeDeep5ID");
            selDom.Columns.AddExpression("Dept.TreeDeep6ID", "Dept_TreeDeep6ID");
            selDom.Columns.AddExpression("Dept.TreeDeep7ID", "Dept_TreeDeep7ID");
            selDom.Columns.AddExpression("Dept.TreeDeep8ID", "Dept_TreeDeep8ID");

            selDom.Columns.AddExpression("null", "Diff");//用来标明明细or坐标轴的虚拟列
            // The SelectDom is returned as the ISqlDom, with the raw column expressions already in
            // place.
            return selDom;
        }

        #endregion
    }
}
