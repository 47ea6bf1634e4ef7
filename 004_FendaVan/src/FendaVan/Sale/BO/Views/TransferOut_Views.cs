/*
 * Builds the SQL Server view definition for transfer-out lines. Each TransferOut bill is joined to
 * its detail rows, any matching TransferIn, the out-store, the goods, two catalog trees, the goods
 * class tree and the department tree, with each tree flattened into eight named ancestor levels.
 * CreateView first assembles the joins and a bill-state filter as a DQueryDom, then builds it into
 * a SelectDom and appends raw column expressions that name the join aliases as plain strings. The
 * alias strings given to JoinAlias, the AddJoin conditions and the column texts must therefore
 * stay in step, or the generated SQL breaks.
 */
using System;
using System.Data;
using FendaVan.WebPluginFramework;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;

using FendaVan.WPFFrameworks; 

using FendaVan.Sale; 
using FendaVan.Sale.BO;  
using FendaVan.Sale.BO.Views;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.SqlDoms;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.Utils;
using Forks.Utils.Data;
using FendaVan.WPFFrameworks.NameValueTemplate;
using System.Security.Cryptography;


namespace FendaVan.Sale.BO.Views
{
    /// <summary>
    /// View class whose rows all carry the literal BillType '调出单'; it takes its shape from
    /// TransferOut_TransferIn_Union_View and supplies its query through ICreateView.CreateView.
    /// </summary>
    [MapToView]
    [DFClass]
    [LogicName("调出单_视图")]
    public class TransferOut_Views : 
				 TransferOut_TransferIn_Union_View,
				FendaVan.WebPluginFramework.ICreateView

    {
        /// <summary>
        /// Returns a newly built SelectDom on each call, since nothing is cached. One row comes out
        /// per bill and detail pair, and more if several TransferIn rows point at the same bill. A
        /// bill with no detail rows still yields one row, with null goods and category columns,
        /// because every join here is a left join.
        /// </summary>
        public ISqlDom CreateView()
        {
			        	
			string sql = @"select a.ID, a.Name, a.Price
                           from [FendaVan.Sale.BO.TransferOut] as a";
						   
			DQueryDom dom = DQueryDom.Parse(sql);
			// Each alias string here becomes the SQL table alias, and the AddExpression texts
			// below use these exact strings, such as "TransferOut.ID" or "Catalog331.Name".
			JoinAlias mainJoins = new JoinAlias("TransferOut", typeof(TransferOut));
			JoinAlias transferOut_detail = new JoinAlias("TransferOut_Detail", typeof(TransferOut_Detail));
			JoinAlias transferIn = new JoinAlias("TransferIn", typeof(TransferIn));
			JoinAlias store = new JoinAlias("Store", typeof(Store));
			JoinAlias goods = new JoinAlias("Goods", typeof(Goods));
			JoinAlias goodsClass = new JoinAlias("GoodsClass", typeof(GoodsClass));
			// GoodsClass1 to GoodsClass8 are separate aliases of the same GoodsClass table, one
			// per ancestor level, so each level's name can be read in the same row.
			JoinAlias goodsClass1 = new JoinAlias("GoodsClass1", typeof(GoodsClass));
			JoinAlias goodsClass2 = new JoinAlias("GoodsClass2", typeof(GoodsClass));
			JoinAlias goodsClass3 = new JoinAlias("GoodsClass3", typeof(GoodsClass));
			JoinAlias goodsClass4 = new JoinAlias("GoodsClass4", typeof(GoodsClass));
			JoinAlias goodsClass5 = new JoinAlias("GoodsClass5", typeof(GoodsClass));
			JoinAlias goodsClass6 = new JoinAlias("GoodsClass6", typeof(GoodsClass));
			JoinAlias goodsClass7 = new JoinAlias("GoodsClass7", typeof(GoodsClass));
			JoinAlias goodsClass8 = new JoinAlias("GoodsClass8", typeof(GoodsClass));
			// Catalog33 and Catalog34 are two different catalog links on Goods. Each gets a base
			// alias plus eight level aliases named by appending the level digit, so Catalog341 is
			// level 1 of Catalog34.
			JoinAlias catalog33 = new JoinAlias("Catalog33", typeof(Catalog));
			JoinAlias catalog331 = new JoinAlias("Catalog331", typeof(Catalog));
			JoinAlias catalog332 = new JoinAlias("Catalog332", typeof(Catalog));
			JoinAlias catalog333 = new JoinAlias("Catalog333", typeof(Catalog));
			JoinAlias catalog334 = new JoinAlias("Catalog334", typeof(Catalog));
			JoinAlias catalog335 = new JoinAlias("Catalog335", typeof(Catalog));
			JoinAlias catalog336 = new JoinAlias("Catalog336", typeof(Catalog));
			JoinAlias catalog337 = new JoinAlias("Catalog337", typeof(Catalog));
			JoinAlias catalog338 = new JoinAlias("Catalog338", typeof(Catalog));
			JoinAlias catalog34 = new JoinAlias("Catalog34", typeof(Catalog));
			JoinAlias catalog341 = new JoinAlias("Catalog341", typeof(Catalog));
			JoinAlias catalog342 = new JoinAlias("Catalog342", typeof(Catalog));
			JoinAlias catalog343 = new JoinAlias("Catalog343", typeof(Catalog));
			JoinAlias catalog344 = new JoinAlias("Catalog344", typeof(Catalog));
			JoinAlias catalog345 = new JoinAlias("Catalog345", typeof(Catalog));
			JoinAlias catalog346 = new JoinAlias("Catalog346", typeof(Catalog));
			JoinAlias catalog347 = new JoinAlias("Catalog347", typeof(Catalog));
			JoinAlias catalog348 = new JoinAlias("Catalog348", typeof(Catalog));
			// Dept aliases follow the same pattern, but the base alias is reached from the bill's
			// Dept_ID rather than from the goods.
			JoinAlias dept = new JoinAlias("Dept", typeof(Dept));
			JoinAlias dept1 = new JoinAlias("Dept1", typeof(Dept));
			JoinAlias dept2 = new JoinAlias("Dept2", typeof(Dept));
			JoinAlias dept3 = new JoinAlias("Dept3", typeof(Dept));
			JoinAlias dept4 = new JoinAlias("Dept4", typeof(Dept));
			JoinAlias dept5 = new JoinAlias("Dept5", typeof(Dept));
			JoinAlias dept6 = new JoinAlias("Dept6", typeof(Dept));
			JoinAlias dept7 = new JoinAlias("Dept7", typeof(Dept));
			JoinAlias dept8 = new JoinAlias("Dept8", typeof(Dept));

			// Roots the query at the TransferOut alias; all joins below hang off it, directly or
			// through an earlier join.
			dom = new DQueryDom(mainJoins);
			// Left joins keep the bill even when it has no detail row, no transfer-in or no store.
			// A filter on a left-joined column can still drop such rows, as the BillState
			// condition further down can.
			dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(transferOut_detail), DQCondition.EQ(mainJoins, "ID", transferOut_detail, "TransferOut_ID"));
			// TransferIn is matched by its TransferOut_ID, so this alias is any transfer-in raised
			// against this transfer-out bill.
			dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(transferIn), DQCondition.EQ(mainJoins, "ID", transferIn, "TransferOut_ID"));
			// Store is joined on OutStore_ID, so it is the source store, and AccountingUnit_ID
			// below is read from it.
			dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(store), DQCondition.EQ(mainJoins, "OutStore_ID", store, "ID"));
			// Goods is reached through the detail row, so this join has to come after the detail
			// join; SQL Server only lets an ON clause name tables already joined.
			dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(goods), DQCondition.EQ(goods, "ID", transferOut_detail, "Goods_ID"));
			// GoodsClass comes from Goods and must follow it. The eight level joins after it read
			// TreeDeepNID from this class row.
			dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(goodsClass), DQCondition.EQ(goods, "GoodsClass_ID", goodsClass, "ID"));
			// Each TreeDeepNID holds the ID of the ancestor at depth N. A null there, from a
			// shallower tree, leaves that level's alias unmatched and its Name column null. For a
			// class three levels deep, the level 4 to 8 names come back null.
			dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(goodsClass1), DQCondition.EQ(goodsClass, "TreeDeep1ID", goodsClass1, "ID"));
			dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(goodsClass2), DQCondition.EQ(goodsClass, "TreeDeep2ID", goodsClass2, "ID"));
			dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(goodsClass3), DQCondition.EQ(goodsClass, "TreeDeep3ID", goodsClass3, "ID"));
			dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(goodsClass4), DQCondition.EQ(goodsClass, "TreeDeep4ID", goodsClass4, "ID"));
			dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(goodsClass5), DQCondition.EQ(goodsClass, "TreeDeep5ID", goodsClass5, "ID"));
			dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(goodsClass6), DQCondition.EQ(goodsClass, "TreeDeep6ID", goodsClass6, "ID"));
			dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(goodsClass7), DQCondition.EQ(goodsClass, "TreeDeep7ID", goodsClass7, "ID"));
			dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(goodsClass8), DQCondition.EQ(goodsClass, "TreeDeep8ID", goodsClass8, "ID"));
			// The Catalog33 chain repeats the GoodsClass pattern: the base row comes from Goods,
			// then eight ancestor rows are matched by TreeDeepNID.
			dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(catalog33), DQCondition.EQ(goods, "Catalog33_ID", catalog33, "ID"));
			dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(catalog331), DQCondition.EQ(catalog33, "TreeDeep1ID", catalog331, "ID"));
			dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(catalog332), DQCondition.EQ(catalog33, "TreeDeep2ID", catalog332, "ID"));
			dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(catalog333), DQCondition.EQ(catalog33, "TreeDeep3ID", catalog333, "ID"));
			dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(catalog334), DQCondition.EQ(catalog33, "TreeDeep4ID", catalog334, "ID"));
			dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(catalog335), DQCondition.EQ(catalog33, "TreeDeep5ID", catalog335, "ID"));
			dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(catalog336), DQCondition.EQ(catalog33, "TreeDeep6ID", catalog336, "ID"));
			dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(catalog337), DQCondition.EQ(catalog33, "TreeDeep7ID", catalog337, "ID"));
			dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(catalog338), DQCondition.EQ(catalog33, "TreeDeep8ID", catalog338, "ID"));
			// Same chain for Catalog34, starting from the goods' Catalog34_ID.
			dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(catalog34), DQCondition.EQ(goods, "Catalog34_ID", catalog34, "ID"));
			dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(catalog341), DQCondition.EQ(catalog34, "TreeDeep1ID", catalog341, "ID"));
			dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(catalog342), DQCondition.EQ(catalog34, "TreeDeep2ID", catalog342, "ID"));
			dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(catalog343), DQCondition.EQ(catalog34, "TreeDeep3ID", catalog343, "ID"));
			dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(catalog344), DQCondition.EQ(catalog34, "TreeDeep4ID", catalog344, "ID"));
			dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(catalog345), DQCondition.EQ(catalog34, "TreeDeep5ID", catalog345, "ID"));
			dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(catalog346), DQCondition.EQ(catalog34, "TreeDeep6ID", catalog346, "ID"));
			dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(catalog347), DQCondition.EQ(catalog34, "TreeDeep7ID", catalog347, "ID"));
			dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(catalog348), DQCondition.EQ(catalog34, "TreeDeep8ID", catalog348, "ID"));
			// Dept hangs off the bill, not the goods, so all detail rows of one bill share the
			// same department levels.
			dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(dept), DQCondition.EQ(mainJoins, "Dept_ID", dept, "ID"));
			dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(dept1), DQCondition.EQ(dept, "TreeDeep1ID", dept1, "ID"));
			dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(dept2), DQCondition.EQ(dept, "TreeDeep2ID", dept2, "ID"));
			dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(dept3), DQCondition.EQ(dept, "TreeDeep3ID", dept3, "ID"));
			dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(dept4), DQCondition.EQ(dept, "TreeDeep4ID", dept4, "ID"));
			dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(dept5), DQCondition.EQ(dept, "TreeDeep5ID", dept5, "ID"));
			dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(dept6), DQCondition.EQ(dept, "TreeDeep6ID", dept6, "ID"));
			dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(dept7), DQCondition.EQ(dept, "TreeDeep7ID", dept7, "ID"));
			dom.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(dept8), DQCondition.EQ(dept, "TreeDeep8ID", dept8, "ID"));

			((DQGroupCondition)dom.Where).Conditions.Add(DQCondition.Or(
				DQCondition.EQ(mainJoins, "BillState", FendaVan.WPFFrameworks.NameValueTemplate.单据状态.已审核),
				DQCondition.EQ(transferIn, "BillState", FendaVan.WPFFrameworks.NameValueTemplate.单据状态.已完毕)));

			// The filter just added keeps a row when TransferOut.BillState is 已审核 or
			// TransferIn.BillState is 已完毕. With no matching TransferIn, the second test compares
			// null and is false, so only the bill's own state counts. Build then renders the joins
			// and filter for the SQL Server provider with the SQL Server 2000 dialect. The result
			// is cast to SelectDom so that columns can be added as raw SQL text. Those texts are
			// not checked against the domain types, so a misspelt alias or field only fails when
			// the database runs the view.
			SelectDom innerDom = (SelectDom)dom.Build(DbProviderType.SQLSERVER, DbmsType.SQLSERVER2000);
            // The second argument is the output column name; for example, TransferOut.ID is
            // exposed as TransferOut_ID.
            innerDom.Columns.AddExpression("TransferOut.ID", "TransferOut_ID");
            // The accounting unit comes from the out-store joined above, not from the in-store.
            innerDom.Columns.AddExpression("Store.AccountingUnit_ID", "AccountingUnit_ID");
            innerDom.Columns.AddExpression("TransferIn.ID", "TransferIn_ID");
            // The transfer-in's state is exposed next to its ID; both are null when no transfer-in
            // matched.
            innerDom.Columns.AddExpression("TransferIn.BillState", "TransferIn_BillState");
            // A quoted literal, so every row of this view reports the same BillType value.
            innerDom.Columns.AddExpression("'调出单'", "BillType");
            innerDom.Columns.AddExpression("TransferOut.ApplyDate", "ApplyDate");
            innerDom.Columns.AddExpression("TransferOut.BusinessProperty", "BusinessProperty");
            innerDom.Columns.AddExpression("TransferOut.TransferDate", "TransferDate");
            // Style 23 renders the date as year-month-day with dashes, exactly 10 characters.
            // nvarchar(10) therefore keeps the whole date and drops the time part, which lets rows
            // be compared or grouped by calendar day.
            innerDom.Columns.AddExpression("(Convert(nvarchar(10),TransferOut.ApplyDate, 23))", "DayOfApplyDate");
            innerDom.Columns.AddExpression("(Convert(nvarchar(10),TransferOut.TransferDate, 23))", "DayOfTransferDate");
            // This day comes from the left-joined TransferIn, so it is null when no transfer-in
            // exists.
            innerDom.Columns.AddExpression("(Convert(nvarchar(10),TransferIn.TransferDate, 23))", "DayOfTransferInDate");
            innerDom.Columns.AddExpression("TransferOut.Dept_ID", "Dept_ID");
            innerDom.Columns.AddExpression("TransferOut.Staff_ID", "Staff_ID");
            innerDom.Columns.AddExpression("TransferOut.OutStore_ID", "OutStore_ID");
            innerDom.Columns.AddExpression("TransferOut.InStore_ID", "InStore_ID");
            innerDom.Columns.AddExpression("TransferOut.TransportType_ID", "TransportType_ID");
            // Car_ID is cast explicitly so the view column is typed bigint whatever type the
            // source column has.
            innerDom.Columns.AddExpression("cast(TransferOut.Car_ID as bigint)", "Car_ID");
            innerDom.Columns.AddExpression("TransferOut.Staff_ID2", "Staff_ID2");
            // Goods, quantity and batch come from the detail row; for a bill without details these
            // are all null.
            innerDom.Columns.AddExpression("TransferOut_Detail.Goods_ID", "Goods_ID");
            innerDom.Columns.AddExpression("TransferOut_Detail.MainUnitNum", "MainUnitNum");
            innerDom.Columns.AddExpression("TransferOut_Detail.BatchNo_ID", "BatchNo_ID");
            // Each tree exposes, in this order, the node ID and name, the eight level names and
            // the eight level IDs.
            innerDom.Columns.AddExpression("GoodsClass.ID", "GoodsClass_ID");
            innerDom.Columns.AddExpression("GoodsClass.Name", "GoodsClass_Name");
            // Level names come from the separate level aliases. The level IDs further down are
            // read straight from the GoodsClass row, so they are filled even where a level join
            // found nothing.
            innerDom.Columns.AddExpression("GoodsClass1.Name", "GoodsClass_TreeDeep1Name");
            innerDom.Columns.AddExpression("GoodsClass2.Name", "GoodsClass_TreeDeep2Name");
            innerDom.Columns.AddExpression("GoodsClass3.Name", "GoodsClass_TreeDeep3Name");
            innerDom.Columns.AddExpression("GoodsClass4.Name", "GoodsClass_TreeDeep4Name");
            innerDom.Columns.AddExpression("GoodsClass5.Name", "GoodsClass_TreeDeep5Name");
            innerDom.Columns.AddExpression("GoodsClass6.Name", "GoodsClass_TreeDeep6Name");
            innerDom.Columns.AddExpression("GoodsClass7.Name", "GoodsClass_TreeDeep7Name");
            innerDom.Columns.AddExpression("GoodsClass8.Name", "GoodsClass_TreeDeep8Name");
            innerDom.Columns.AddExpression("GoodsClass.TreeDeep1ID", "GoodsClass_TreeDeep1ID");
            innerDom.Columns.AddExpression("GoodsClass.TreeDeep2ID", "GoodsClass_TreeDeep2ID");
            innerDom.Columns.AddExpression("GoodsClass.TreeDeep3ID", "GoodsClass_TreeDeep3ID");
            innerDom.Columns.AddExpression("GoodsClass.TreeDeep4ID", "GoodsClass_TreeDeep4ID");
            innerDom.Columns.AddExpression("GoodsClass.TreeDeep5ID", "GoodsClass_TreeDeep5ID");
            innerDom.Columns.AddExpression("GoodsClass.TreeDeep6ID", "GoodsClass_TreeDeep6ID");
            innerDom.Columns.AddExpression("GoodsClass.TreeDeep7ID", "GoodsClass_TreeDeep7ID");
            innerDom.Columns.AddExpression("GoodsClass.TreeDeep8ID", "GoodsClass_TreeDeep8ID");
            // Catalog33 follows the GoodsClass column layout and adds a Spell column after the
            // level names.
            innerDom.Columns.AddExpression("Catalog33.ID", "Catalog33_ID");
            innerDom.Columns.AddExpression("Catalog33.Name", "Catalog33_Name");
            innerDom.Columns.AddExpression("Catalog331.Name", "Catalog33_TreeDeep1Name");
            innerDom.Columns.AddExpression("Catalog332.Name", "Catalog33_TreeDeep2Name");
            innerDom.Columns.AddExpression("Catalog333.Name", "Catalog33_TreeDeep3Name");
            innerDom.Columns.AddExpression("Catalog334.Name", "Catalog33_TreeDeep4Name");
            innerDom.Columns.AddExpression("Catalog335.Name", "Catalog33_TreeDeep5Name");
            innerDom.Columns.AddExpression("Catalog336.Name", "Catalog33_TreeDeep6Name");
            innerDom.Columns.AddExpression("Catalog337.Name", "Catalog33_TreeDeep7Name");
            innerDom.Columns.AddExpression("Catalog338.Name", "Catalog33_TreeDeep8Name");
            innerDom.Columns.AddExpression("Catalog33.Spell", "Catalog33_Spell");
            innerDom.Columns.AddExpression("Catalog33.TreeDeep1ID", "Catalog33_TreeDeep1ID");
            innerDom.Columns.AddExpression("Catalog33.TreeDeep2ID", "Catalog33_TreeDeep2ID");
            innerDom.Columns.AddExpression("Catalog33.TreeDeep3ID", "Catalog33_TreeDeep3ID");
            innerDom.Columns.AddExpression("Catalog33.TreeDeep4ID", "Catalog33_TreeDeep4ID");
            innerDom.Columns.AddExpression("Catalog33.TreeDeep5ID", "Catalog33_TreeDeep5ID");
            innerDom.Columns.AddExpression("Catalog33.TreeDeep6ID", "Catalog33_TreeDeep6ID");
            innerDom.Columns.AddExpression("Catalog33.TreeDeep7ID", "Catalog33_TreeDeep7ID");
            innerDom.Columns.AddExpression("Catalog33.TreeDeep8ID", "Catalog33_TreeDeep8ID");
            // Catalog34 uses the same layout as Catalog33, including Spell.
            innerDom.Columns.AddExpression("Catalog34.ID", "Catalog34_ID");
            innerDom.Columns.AddExpression("Catalog34.Name", "Catalog34_Name");
            innerDom.Columns.AddExpression("Catalog341.Name", "Catalog34_TreeDeep1Name");
            innerDom.Columns.AddExpression("Catalog342.Name", "Catalog34_TreeDeep2Name");
            innerDom.Columns.AddExpression("Catalog343.Name", "Catalog34_TreeDeep3Name");
            innerDom.Columns.AddExpression("Catalog344.Name", "Catalog34_TreeDeep4Name");
            innerDom.Columns.AddExpression("Catalog345.Name", "Catalog34_TreeDeep5Name");
            innerDom.Columns.AddExpression("Catalog346.Name", "Catalog34_TreeDeep6Name");
            innerDom.Columns.AddExpression("Catalog347.Name", "Catalog34_TreeDeep7Name");
            innerDom.Columns.AddExpression("Catalog348.Name", "Catalog34_TreeDeep8Name");
            innerDom.Columns.AddExpression("Catalog34.Spell", "Catalog34_Spell");
            innerDom.Columns.AddExpression("Catalog34.TreeDeep1ID", "Catalog34_TreeDeep1ID");
            innerDom.Columns.AddExpression("Catalog34.TreeDeep2ID", "Catalog34_TreeDeep2ID");
            innerDom.Columns.AddExpression("Catalog34.TreeDeep3ID", "Catalog34_TreeDeep3ID");
            innerDom.Columns.AddExpression("Catalog34.TreeDeep4ID", "Catalog34_TreeDeep4ID");
            innerDom.Columns.AddExpression("Catalog34.TreeDeep5ID", "Catalog34_TreeDeep5ID");
            innerDom.Columns.AddExpression("Catalog34.TreeDeep6ID", "Catalog34_TreeDeep6ID");
            innerDom.Columns.AddExpression("Catalog34.TreeDeep7ID", "Catalog34_TreeDeep7ID");
            innerDom.Columns.AddExpression("Catalog34.TreeDeep8ID", "Catalog34_TreeDeep8ID");
            // Only the department level names and IDs are listed here; the bill's own department
            // is exposed earlier as Dept_ID.
            innerDom.Columns.AddExpression("Dept1.Name", "Dept_TreeDeep1Name");
            innerDom.Columns.AddExpression("Dept2.Name", "Dept_TreeDeep2Name");
            innerDom.Columns.AddExpression("Dept3.Name", "Dept_TreeDeep3Name");
            innerDom.Columns.AddExpression("Dept4.Name", "Dept_TreeDeep4Name");
            innerDom.Columns.AddExpression("Dept5.Name", "Dept_TreeDeep5Name");
            innerDom.Columns.AddExpression("Dept6.Name", "Dept_TreeDeep6Name");
            innerDom.Columns.AddExpression("Dept7.Name", "Dept_TreeDeep7Name");
            innerDom.Columns.AddExpression("Dept8.Name", "Dept_TreeDeep8Name");
            // The department level IDs are read from the Dept row itself, matching how the other
            // trees expose their level IDs.
            innerDom.Columns.AddExpression("Dept.TreeDeep1ID", "Dept_TreeDeep1ID");
            innerDom.Columns.AddExpression("Dept.TreeDeep2ID", "Dept_TreeDeep2ID");
            innerDom.Columns.AddExpression("Dept.TreeDeep3ID", "Dept_TreeDeep3ID");
            innerDom.Columns.AddExpression("Dept.TreeDeep4ID", "Dept_TreeDeep4ID");
            innerDom.Columns.AddExpression("Dept.TreeDeep5ID", "Dept_TreeDeep5ID");
            innerDom.Columns.AddExpression("Dept.TreeDeep6ID", "Dept_TreeDeep6ID");
            innerDom.Columns.AddExpression("Dept.TreeDeep7ID", "Dept_TreeDeep7ID");
            innerDom.Columns.AddExpression("Dept.TreeDeep8ID", "Dept_TreeDeep8ID");
            // Diff is a literal null column, so it has no value in any row of this view.
            innerDom.Columns.AddExpression("null", "Diff");


			// The returned SelectDom carries both the built joins and filter and the raw columns
			// added after Build.
			return innerDom;
        }

    }
} 
