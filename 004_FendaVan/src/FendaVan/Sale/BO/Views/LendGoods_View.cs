/*
 * Builds the SQL select for a view of lending-out detail lines, one row per
 * LendGoodsOutStore_Detail whose bill has BillState equal to NameValueTemplate.单据状态.已审核.
 * CreateView first declares a JoinAlias for every table it reads, then chains joins from the
 * detail row to its goods, bill, buyer, store, people and department, and to the goods class and
 * two catalogs. The department, the goods class and each catalog are also resolved through eight
 * tree levels. After the filter is set, the query is built into a SelectDom and the output columns
 * are appended as raw alias-qualified text, so alias names in the constructors and in the column
 * strings must match exactly. Amounts fill only the debit and balance columns, and the credit
 * columns are nulls.
 */
using System;





using FendaVan.Sale.BO;

using FendaVan.WebPluginFramework;

using Forks.EnterpriseServices;

using Forks.EnterpriseServices.DataForm;

using Forks.EnterpriseServices.DomainObjects2;

using FendaVan.WPFFrameworks;

using DQuery = Forks.EnterpriseServices.DomainObjects2.DQuery;
using NameValueTemplate = FendaVan.WPFFrameworks.NameValueTemplate;



namespace FendaVan.Sale.BO.Views

{
    /// <summary>

    /// 借货视图

    /// </summary>

    [MapToView()]

    [DFClass]

    [LogicName("借货视图")]

    public class LendGoods_View : LendAndReturnGoods_Union_View, ICreateView

    {



        /// <summary>

        /// 生成查询视图(只生成查询制定的字段的SQL语句)

        /// </summary>

        /// <returns></returns>

        public Forks.EnterpriseServices.SqlDoms.ISqlDom CreateView()

        {

            // The bill header. Its alias text "LendGoodsOutStore" is repeated in column strings
            // such as "LendGoodsOutStore.ID", so renaming it here means changing those strings
            // too.
            JoinAlias j1 = new JoinAlias("LendGoodsOutStore", typeof(LendGoodsOutStore));

            // The alias is spelled "buyer" in lower case, and the column strings use the same
            // "buyer." prefix. Keep the two spellings identical.
            JoinAlias j2 = new JoinAlias("buyer", typeof(Buyer));

            // The detail line is the root of the query (see the DQueryDom constructor below), so
            // the view has one row per detail line rather than one per bill.
            JoinAlias j3 = new JoinAlias("Detail", typeof(LendGoodsOutStore_Detail));

            JoinAlias j4 = new JoinAlias("Store", typeof(Store));

            JoinAlias j5 = new JoinAlias("Goods", typeof(Goods));

            JoinAlias j7 = new JoinAlias("AccountingUnit", typeof(AccountingUnit));

            JoinAlias j8 = new JoinAlias("Staff", typeof(Staff));

            // The numbering is crossed: j9 "WpfUser" is joined on CheckUser_ID and feeds the
            // CheckUser_* columns, while j10 "WpfUser2" is joined on CreateUser_ID and feeds the
            // CreateUser_* columns.
            JoinAlias j9 = new JoinAlias("WpfUser", typeof(WpfUser));

            JoinAlias j10 = new JoinAlias("WpfUser2", typeof(WpfUser));

            // "Dept" is the bill's own department. "Dept1" to "Dept8" are the same Dept table
            // joined again, once per tree level, because one table can appear several times in a
            // query only under distinct aliases.
            JoinAlias j11 = new JoinAlias("Dept", typeof(Dept));

            JoinAlias j12 = new JoinAlias("Dept1", typeof(Dept));

            JoinAlias j13 = new JoinAlias("Dept2", typeof(Dept));

            JoinAlias j14 = new JoinAlias("Dept3", typeof(Dept));

            JoinAlias j15 = new JoinAlias("Dept4", typeof(Dept));

            JoinAlias j16 = new JoinAlias("Dept5", typeof(Dept));

            JoinAlias j17 = new JoinAlias("Dept6", typeof(Dept));

            JoinAlias j18 = new JoinAlias("Dept7", typeof(Dept));

            JoinAlias j19 = new JoinAlias("Dept8", typeof(Dept));

            // "car" and "carrying" are lower case, like "buyer", and the column strings must use
            // the same prefixes.
            JoinAlias j20 = new JoinAlias("car", typeof(Car));

            JoinAlias j21 = new JoinAlias("carrying", typeof(Carrying));

            // Same layout as the department: "GoodsClass" is the goods' own class and
            // "GoodsClass1" to "GoodsClass8" are its eight tree levels.
            JoinAlias j22 = new JoinAlias("GoodsClass", typeof(GoodsClass));

            JoinAlias j23 = new JoinAlias("GoodsClass1", typeof(GoodsClass));

            JoinAlias j24 = new JoinAlias("GoodsClass2", typeof(GoodsClass));

            JoinAlias j25 = new JoinAlias("GoodsClass3", typeof(GoodsClass));

            JoinAlias j26 = new JoinAlias("GoodsClass4", typeof(GoodsClass));

            JoinAlias j27 = new JoinAlias("GoodsClass5", typeof(GoodsClass));

            JoinAlias j28 = new JoinAlias("GoodsClass6", typeof(GoodsClass));

            JoinAlias j29 = new JoinAlias("GoodsClass7", typeof(GoodsClass));

            JoinAlias j30 = new JoinAlias("GoodsClass8", typeof(GoodsClass));

            // Each catalog level alias is the base alias plus a level digit, so "Catalog331" is
            // level 1 of "Catalog33". The column block for Catalog33 depends on these exact names.
            JoinAlias j31 = new JoinAlias("Catalog33", typeof(Catalog));

            JoinAlias j32 = new JoinAlias("Catalog331", typeof(Catalog));

            JoinAlias j33 = new JoinAlias("Catalog332", typeof(Catalog));

            JoinAlias j34 = new JoinAlias("Catalog333", typeof(Catalog));

            JoinAlias j35 = new JoinAlias("Catalog334", typeof(Catalog));

            JoinAlias j36 = new JoinAlias("Catalog335", typeof(Catalog));

            JoinAlias j37 = new JoinAlias("Catalog336", typeof(Catalog));

            JoinAlias j38 = new JoinAlias("Catalog337", typeof(Catalog));

            JoinAlias j39 = new JoinAlias("Catalog338", typeof(Catalog));

            // Catalog34 follows the same scheme, with levels "Catalog341" to "Catalog348".
            JoinAlias j40 = new JoinAlias("Catalog34", typeof(Catalog));

            JoinAlias j41 = new JoinAlias("Catalog341", typeof(Catalog));

            JoinAlias j42 = new JoinAlias("Catalog342", typeof(Catalog));

            JoinAlias j43 = new JoinAlias("Catalog343", typeof(Catalog));

            JoinAlias j44 = new JoinAlias("Catalog344", typeof(Catalog));

            JoinAlias j45 = new JoinAlias("Catalog345", typeof(Catalog));

            JoinAlias j46 = new JoinAlias("Catalog346", typeof(Catalog));

            JoinAlias j47 = new JoinAlias("Catalog347", typeof(Catalog));

            JoinAlias j48 = new JoinAlias("Catalog348", typeof(Catalog));



            // Only the detail alias is the FROM source. Every other alias enters through a join
            // whose condition refers to an alias that is already present.
            DQuery.DQueryDom query = new DQuery.DQueryDom(j3);



            // Every join here but the tree-level joins is an inner join. A detail line appears only
            // if its goods, bill, vehicle, carrier, buyer, store, department, accounting unit,
            // staff, creator and checker rows all exist. A null or dangling key on any of these
            // removes the line from the view.
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.InnerJoin, new DQuery.DQDmoSource(j5), DQuery.DQCondition.EQ(j3, "Goods_ID", j5, "ID"));

            // The bill header is reached through the detail's LendGoodsOutStore_ID. The car,
            // carrying, store, department, accounting unit, staff and user joins below read their
            // keys from j1, so they must stay after this join.
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.InnerJoin, new DQuery.DQDmoSource(j1), DQuery.DQCondition.EQ(j3, "LendGoodsOutStore_ID", j1, "ID"));

            // Car and carrying keys come from the bill header, so every line of one bill shows the
            // same car and carrying.
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.InnerJoin, new DQuery.DQDmoSource(j20), DQuery.DQCondition.EQ(j1, "Car_ID", j20, "ID"));

            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.InnerJoin, new DQuery.DQDmoSource(j21), DQuery.DQCondition.EQ(j1, "Carrying_ID", j21, "ID"));

            // The buyer key is read from the detail line's own Buyer_ID, not from the bill header.
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.InnerJoin, new DQuery.DQDmoSource(j2), DQuery.DQCondition.EQ(j3, "Buyer_ID", j2, "ID"));

            // The store is the bill's OutStore_ID. It is reported through the Store_* columns.
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.InnerJoin, new DQuery.DQDmoSource(j4), DQuery.DQCondition.EQ(j1, "OutStore_ID", j4, "ID"));

            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.InnerJoin, new DQuery.DQDmoSource(j11), DQuery.DQCondition.EQ(j1, "Dept_ID", j11, "ID"));

            // Each of the eight department levels is joined separately from the bill's department.
            // Because these are left joins, a level whose TreeDeep ID points at no existing Dept
            // row leaves a null name.
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQuery.DQDmoSource(j12), DQuery.DQCondition.EQ(j11, "TreeDeep1ID", j12, "ID"));

            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQuery.DQDmoSource(j13), DQuery.DQCondition.EQ(j11, "TreeDeep2ID", j13, "ID"));

            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQuery.DQDmoSource(j14), DQuery.DQCondition.EQ(j11, "TreeDeep3ID", j14, "ID"));

            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQuery.DQDmoSource(j15), DQuery.DQCondition.EQ(j11, "TreeDeep4ID", j15, "ID"));

            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQuery.DQDmoSource(j16), DQuery.DQCondition.EQ(j11, "TreeDeep5ID", j16, "ID"));

            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQuery.DQDmoSource(j17), DQuery.DQCondition.EQ(j11, "TreeDeep6ID", j17, "ID"));

            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQuery.DQDmoSource(j18), DQuery.DQCondition.EQ(j11, "TreeDeep7ID", j18, "ID"));

            // TreeDeep8ID is the deepest level resolved. A deeper level would need another alias,
            // another join and its own name and ID columns.
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQuery.DQDmoSource(j19), DQuery.DQCondition.EQ(j11, "TreeDeep8ID", j19, "ID"));

            // Accounting unit and staff both come from bill-level keys, so they are shared by all
            // lines of one bill.
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.InnerJoin, new DQuery.DQDmoSource(j7), DQuery.DQCondition.EQ(j1, "AccountingUnit_ID", j7, "ID"));

            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.InnerJoin, new DQuery.DQDmoSource(j8), DQuery.DQCondition.EQ(j1, "Staff_ID", j8, "ID"));

            // Creator lookup. As an inner join, it drops the line when the bill's CreateUser_ID
            // matches no WpfUser row.
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.InnerJoin, new DQuery.DQDmoSource(j10), DQuery.DQCondition.EQ(j1, "CreateUser_ID", j10, "ID"));

            // Checker lookup on CheckUser_ID. It is also an inner join, so a checked bill whose
            // checker row is missing contributes no lines.
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.InnerJoin, new DQuery.DQDmoSource(j9), DQuery.DQCondition.EQ(j1, "CheckUser_ID", j9, "ID"));



            // The goods class and the two catalogs are each resolved through eight tree levels, in
            // the same way as the department. Each level is a left join, so a level that does not
            // resolve leaves a null name and the line stays in the view.
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.InnerJoin, new DQuery.DQDmoSource(j22), DQuery.DQCondition.EQ(j5, "GoodsClass_ID", j22, "ID"));

            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQuery.DQDmoSource(j23), DQuery.DQCondition.EQ(j22, "TreeDeep1ID", j23, "ID"));

            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQuery.DQDmoSource(j24), DQuery.DQCondition.EQ(j22, "TreeDeep2ID", j24, "ID"));

            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQuery.DQDmoSource(j25), DQuery.DQCondition.EQ(j22, "TreeDeep3ID", j25, "ID"));

            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQuery.DQDmoSource(j26), DQuery.DQCondition.EQ(j22, "TreeDeep4ID", j26, "ID"));

            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQuery.DQDmoSource(j27), DQuery.DQCondition.EQ(j22, "TreeDeep5ID", j27, "ID"));

            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQuery.DQDmoSource(j28), DQuery.DQCondition.EQ(j22, "TreeDeep6ID", j28, "ID"));

            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQuery.DQDmoSource(j29), DQuery.DQCondition.EQ(j22, "TreeDeep7ID", j29, "ID"));

            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQuery.DQDmoSource(j30), DQuery.DQCondition.EQ(j22, "TreeDeep8ID", j30, "ID"));

            // Unlike its levels, Catalog33 itself is an inner join on the goods' Catalog33_ID.
            // Goods with no matching Catalog33 drop out of the view, and the same holds for
            // GoodsClass above and Catalog34 below.
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.InnerJoin, new DQuery.DQDmoSource(j31), DQuery.DQCondition.EQ(j5, "Catalog33_ID", j31, "ID"));

            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQuery.DQDmoSource(j32), DQuery.DQCondition.EQ(j31, "TreeDeep1ID", j32, "ID"));

            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQuery.DQDmoSource(j33), DQuery.DQCondition.EQ(j31, "TreeDeep2ID", j33, "ID"));

            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQuery.DQDmoSource(j34), DQuery.DQCondition.EQ(j31, "TreeDeep3ID", j34, "ID"));

            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQuery.DQDmoSource(j35), DQuery.DQCondition.EQ(j31, "TreeDeep4ID", j35, "ID"));

            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQuery.DQDmoSource(j36), DQuery.DQCondition.EQ(j31, "TreeDeep5ID", j36, "ID"));

            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQuery.DQDmoSource(j37), DQuery.DQCondition.EQ(j31, "TreeDeep6ID", j37, "ID"));

            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQuery.DQDmoSource(j38), DQuery.DQCondition.EQ(j31, "TreeDeep7ID", j38, "ID"));

            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQuery.DQDmoSource(j39), DQuery.DQCondition.EQ(j31, "TreeDeep8ID", j39, "ID"));

            // Catalog34 is joined from the goods row, not from Catalog33, so the two catalogs are
            // independent of each other.
            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.InnerJoin, new DQuery.DQDmoSource(j40), DQuery.DQCondition.EQ(j5, "Catalog34_ID", j40, "ID"));

            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQuery.DQDmoSource(j41), DQuery.DQCondition.EQ(j40, "TreeDeep1ID", j41, "ID"));

            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQuery.DQDmoSource(j42), DQuery.DQCondition.EQ(j40, "TreeDeep2ID", j42, "ID"));

            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQuery.DQDmoSource(j43), DQuery.DQCondition.EQ(j40, "TreeDeep3ID", j43, "ID"));

            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQuery.DQDmoSource(j44), DQuery.DQCondition.EQ(j40, "TreeDeep4ID", j44, "ID"));

            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQuery.DQDmoSource(j45), DQuery.DQCondition.EQ(j40, "TreeDeep5ID", j45, "ID"));

            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQuery.DQDmoSource(j46), DQuery.DQCondition.EQ(j40, "TreeDeep6ID", j46, "ID"));

            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQuery.DQDmoSource(j47), DQuery.DQCondition.EQ(j40, "TreeDeep7ID", j47, "ID"));

            query.From.AddJoin(Forks.EnterpriseServices.SqlDoms.JoinType.Left, new DQuery.DQDmoSource(j48), DQuery.DQCondition.EQ(j40, "TreeDeep8ID", j48, "ID"));

            // The filter is on the bill header, so it keeps or drops all lines of a bill together.
            // Because of it, the BillState output column has the same value on every row.
            query.Where.Conditions.Add(Forks.EnterpriseServices.DomainObjects2.DQuery.DQCondition.EQ(j1, "BillState", NameValueTemplate.单据状态.已审核));



            // The filter is added before Build, so it is part of the built select. Build returns
            // an ISqlDom, and the cast throws InvalidCastException if it is not a SelectDom. The
            // columns below are added to this built select as raw SQL text.
            Forks.EnterpriseServices.SqlDoms.SelectDom som = (Forks.EnterpriseServices.SqlDoms.SelectDom)query.Build();

            // Each call takes an SQL expression over the aliases declared above and the output
            // column name. The output names are what the view exposes, so they should be treated
            // as fixed.
            som.Columns.AddExpression("LendGoodsOutStore.Carrying_ID", "Carrying_ID");
            som.Columns.AddExpression("LendGoodsOutStore.Car_ID", "Car_ID");
            som.Columns.AddExpression("car.Name", "Car_Name");
            som.Columns.AddExpression("carrying.Name", "Carrying_Name");
            // BillID is the header ID. A bill with three detail lines yields three rows sharing
            // one BillID.
            som.Columns.AddExpression("LendGoodsOutStore.ID", "BillID");

            // The view's Date is the bill's OutStoreDate.
            som.Columns.AddExpression("LendGoodsOutStore.OutStoreDate", "Date");
            som.Columns.AddExpression("LendGoodsOutStore.BillState", "BillState");
            som.Columns.AddExpression("LendGoodsOutStore.Remark", "Remark");
            // BillType is a constant. The type ID of LendGoodsOutStore is concatenated into the
            // SQL text: if GetID returned N, the expression reads "cast(N as smallint)". The ID
            // must fit smallint, -32768 to 32767, or the database will fail the cast.
            som.Columns.AddExpression(string.Concat("cast(", DmoTypeIDAttribute.GetID(typeof(LendGoodsOutStore)), " as smallint)"), "BillType");
            som.Columns.AddExpression("buyer.ID", "Buyer_ID");
            som.Columns.AddExpression("buyer.Name", "Buyer_Name");
            som.Columns.AddExpression("buyer.Code", "Buyer_Code");
            som.Columns.AddExpression("buyer.Organization_ID", "Buyer_Organization_ID");

            som.Columns.AddExpression("Store.ID", "Store_ID");
            som.Columns.AddExpression("Store.Name", "Store_Name");
            som.Columns.AddExpression("Store.Organization_ID", "Store_Organization_ID");
            // Debit, DebitPrice and DebitNum copy the detail's Money, Price and MainUnitNum
            // unchanged, so a null there stays null.
            som.Columns.AddExpression("Detail.Money", "Debit");

            som.Columns.AddExpression("Detail.Price", "DebitPrice");
            som.Columns.AddExpression("Detail.MainUnitNum", "DebitNum");
            // All three credit columns are the SQL literal null on every row. Only the debit side
            // carries this view's amounts.
            som.Columns.AddExpression("null", "Credit");
            som.Columns.AddExpression("null", "CreditPrice");
            som.Columns.AddExpression("null", "CreditNum");
            // Balance wraps Money in IsNull while Debit does not. With Money 120, Price 12 and
            // MainUnitNum 10, the row has Debit 120, DebitPrice 12, DebitNum 10, Balance 120 and
            // BalanceNum 10. With Money null, Debit is null but Balance is 0.
            som.Columns.AddExpression("IsNull(Detail.Money,0)", "Balance");

            // BalanceNum and MainUnitNum use the same expression, so they always hold the same
            // value, with a null quantity becoming 0.
            som.Columns.AddExpression("IsNull(Detail.MainUnitNum,0)", "BalanceNum");
            som.Columns.AddExpression("IsNull(Detail.MainUnitNum,0)", "MainUnitNum");
            // The secondary-unit quantity also defaults to 0 when null. No unit price is given for
            // it.
            som.Columns.AddExpression("IsNull(Detail.SecondaryUnit1Num,0)", "SecondaryUnit1Num");

            // The ID column holds Goods.ID, the same value as Goods_ID, not the detail or bill ID.
            // Two lines for the same goods therefore share an ID.
            som.Columns.AddExpression("Goods.ID", "ID");
            som.Columns.AddExpression("Goods.ID", "Goods_ID");
            som.Columns.AddExpression("Goods.Name", "Goods_Name");
            som.Columns.AddExpression("Goods.Code", "Goods_Code");
            som.Columns.AddExpression("Goods.Type", "Goods_Type");
            som.Columns.AddExpression("Goods.MainUnit", "Goods_MainUnit");
            som.Columns.AddExpression("Goods.SecondaryUnit1", "Goods_SecondaryUnit1");
            // The goods' Spell is exposed under the bare name "Spell", while the catalog spells
            // below get a Catalog33_ or Catalog34_ prefix.
            som.Columns.AddExpression("Goods.Spell", "Spell");
            // Accounting unit, staff, department, buyer and store each also expose their own
            // Organization_ID.
            som.Columns.AddExpression("AccountingUnit.ID", "AccountingUnit_ID");
            som.Columns.AddExpression("AccountingUnit.Name", "AccountingUnit_Name");
            som.Columns.AddExpression("AccountingUnit.Organization_ID", "AccountingUnit_Organization_ID");
            som.Columns.AddExpression("Staff.ID", "Staff_ID");
            som.Columns.AddExpression("Staff.Name", "Staff_Name");
            som.Columns.AddExpression("Staff.Organization_ID", "Staff_Organization_ID");
            // Creator columns read from "WpfUser2", the alias joined on CreateUser_ID.
            som.Columns.AddExpression("WpfUser2.ID", "CreateUser_ID");
            som.Columns.AddExpression("WpfUser2.Name", "CreateUser_Name");
            // Checker columns read from "WpfUser", the alias joined on CheckUser_ID.
            som.Columns.AddExpression("WpfUser.ID", "CheckUser_ID");
            som.Columns.AddExpression("WpfUser.Name", "CheckUser_Name");
            // Dept_* describes the bill's own department, which the inner join guarantees is
            // present.
            som.Columns.AddExpression("Dept.ID", "Dept_ID");
            som.Columns.AddExpression("Dept.Name", "Dept_Name");
            som.Columns.AddExpression("Dept.Organization_ID", "Dept_Organization_ID");
            // The level names come from the left-joined level aliases. Any level whose ID points
            // at no Dept row, or is null, gives a null name here.
            som.Columns.AddExpression("Dept1.Name", "Dept_TreeDeep1Name");
            som.Columns.AddExpression("Dept2.Name", "Dept_TreeDeep2Name");
            som.Columns.AddExpression("Dept3.Name", "Dept_TreeDeep3Name");
            som.Columns.AddExpression("Dept4.Name", "Dept_TreeDeep4Name");
            som.Columns.AddExpression("Dept5.Name", "Dept_TreeDeep5Name");
            som.Columns.AddExpression("Dept6.Name", "Dept_TreeDeep6Name");
            som.Columns.AddExpression("Dept7.Name", "Dept_TreeDeep7Name");
            som.Columns.AddExpression("Dept8.Name", "Dept_TreeDeep8Name");
            // The level IDs are read from the Dept row itself, not from the level aliases. A level
            // ID can therefore be present while the matching name above is null because no Dept
            // row has that ID.
            som.Columns.AddExpression("Dept.TreeDeep1ID", "Dept_TreeDeep1ID");
            som.Columns.AddExpression("Dept.TreeDeep2ID", "Dept_TreeDeep2ID");
            som.Columns.AddExpression("Dept.TreeDeep3ID", "Dept_TreeDeep3ID");
            som.Columns.AddExpression("Dept.TreeDeep4ID", "Dept_TreeDeep4ID");
            som.Columns.AddExpression("Dept.TreeDeep5ID", "Dept_TreeDeep5ID");
            som.Columns.AddExpression("Dept.TreeDeep6ID", "Dept_TreeDeep6ID");
            som.Columns.AddExpression("Dept.TreeDeep7ID", "Dept_TreeDeep7ID");
            som.Columns.AddExpression("Dept.TreeDeep8ID", "Dept_TreeDeep8ID");

            // Catalog33 block: ID, Name, eight level names, Spell, then eight level IDs. The level
            // names and IDs follow the same null behavior as the department's.
            som.Columns.AddExpression("Catalog33.ID", "Catalog33_ID");
            som.Columns.AddExpression("Catalog33.Name", "Catalog33_Name");
            som.Columns.AddExpression("Catalog331.Name", "Catalog33_TreeDeep1Name");
            som.Columns.AddExpression("Catalog332.Name", "Catalog33_TreeDeep2Name");
            som.Columns.AddExpression("Catalog333.Name", "Catalog33_TreeDeep3Name");
            som.Columns.AddExpression("Catalog334.Name", "Catalog33_TreeDeep4Name");
            som.Columns.AddExpression("Catalog335.Name", "Catalog33_TreeDeep5Name");
            som.Columns.AddExpression("Catalog336.Name", "Catalog33_TreeDeep6Name");
            som.Columns.AddExpression("Catalog337.Name", "Catalog33_TreeDeep7Name");
            som.Columns.AddExpression("Catalog338.Name", "Catalog33_TreeDeep8Name");
            som.Columns.AddExpression("Catalog33.Spell", "Catalog33_Spell");
            som.Columns.AddExpression("Catalog33.TreeDeep1ID", "Catalog33_TreeDeep1ID");
            som.Columns.AddExpression("Catalog33.TreeDeep2ID", "Catalog33_TreeDeep2ID");
            som.Columns.AddExpression("Catalog33.TreeDeep3ID", "Catalog33_TreeDeep3ID");
            som.Columns.AddExpression("Catalog33.TreeDeep4ID", "Catalog33_TreeDeep4ID");
            som.Columns.AddExpression("Catalog33.TreeDeep5ID", "Catalog33_TreeDeep5ID");
            som.Columns.AddExpression("Catalog33.TreeDeep6ID", "Catalog33_TreeDeep6ID");
            som.Columns.AddExpression("Catalog33.TreeDeep7ID", "Catalog33_TreeDeep7ID");
            som.Columns.AddExpression("Catalog33.TreeDeep8ID", "Catalog33_TreeDeep8ID");

            // Catalog34 block, with the same layout and null behavior as Catalog33.
            som.Columns.AddExpression("Catalog34.ID", "Catalog34_ID");
            som.Columns.AddExpression("Catalog34.Name", "Catalog34_Name");
            som.Columns.AddExpression("Catalog341.Name", "Catalog34_TreeDeep1Name");
            som.Columns.AddExpression("Catalog342.Name", "Catalog34_TreeDeep2Name");
            som.Columns.AddExpression("Catalog343.Name", "Catalog34_TreeDeep3Name");
            som.Columns.AddExpression("Catalog344.Name", "Catalog34_TreeDeep4Name");
            som.Columns.AddExpression("Catalog345.Name", "Catalog34_TreeDeep5Name");
            som.Columns.AddExpression("Catalog346.Name", "Catalog34_TreeDeep6Name");
            som.Columns.AddExpression("Catalog347.Name", "Catalog34_TreeDeep7Name");
            som.Columns.AddExpression("Catalog348.Name", "Catalog34_TreeDeep8Name");
            som.Columns.AddExpression("Catalog34.Spell", "Catalog34_Spell");
            som.Columns.AddExpression("Catalog34.TreeDeep1ID", "Catalog34_TreeDeep1ID");
            som.Columns.AddExpression("Catalog34.TreeDeep2ID", "Catalog34_TreeDeep2ID");
            som.Columns.AddExpression("Catalog34.TreeDeep3ID", "Catalog34_TreeDeep3ID");
            som.Columns.AddExpression("Catalog34.TreeDeep4ID", "Catalog34_TreeDeep4ID");
            som.Columns.AddExpression("Catalog34.TreeDeep5ID", "Catalog34_TreeDeep5ID");
            som.Columns.AddExpression("Catalog34.TreeDeep6ID", "Catalog34_TreeDeep6ID");
            som.Columns.AddExpression("Catalog34.TreeDeep7ID", "Catalog34_TreeDeep7ID");
            som.Columns.AddExpression("Catalog34.TreeDeep8ID", "Catalog34_TreeDeep8ID");

            // GoodsClass block: ID, Name, eight level names and eight level IDs. Unlike the
            // catalogs, it has no Spell column.
            som.Columns.AddExpression("GoodsClass.ID", "GoodsClass_ID");
            som.Columns.AddExpression("GoodsClass.Name", "GoodsClass_Name");
            som.Columns.AddExpression("GoodsClass1.Name", "GoodsClass_TreeDeep1Name");
            som.Columns.AddExpression("GoodsClass2.Name", "GoodsClass_TreeDeep2Name");
            som.Columns.AddExpression("GoodsClass3.Name", "GoodsClass_TreeDeep3Name");
            som.Columns.AddExpression("GoodsClass4.Name", "GoodsClass_TreeDeep4Name");
            som.Columns.AddExpression("GoodsClass5.Name", "GoodsClass_TreeDeep5Name");
            som.Columns.AddExpression("GoodsClass6.Name", "GoodsClass_TreeDeep6Name");
            som.Columns.AddExpression("GoodsClass7.Name", "GoodsClass_TreeDeep7Name");
            som.Columns.AddExpression("GoodsClass8.Name", "GoodsClass_TreeDeep8Name");
            som.Columns.AddExpression("GoodsClass.TreeDeep1ID", "GoodsClass_TreeDeep1ID");
            som.Columns.AddExpression("GoodsClass.TreeDeep2ID", "GoodsClass_TreeDeep2ID");
            som.Columns.AddExpression("GoodsClass.TreeDeep3ID", "GoodsClass_TreeDeep3ID");
            som.Columns.AddExpression("GoodsClass.TreeDeep4ID", "GoodsClass_TreeDeep4ID");
            som.Columns.AddExpression("GoodsClass.TreeDeep5ID", "GoodsClass_TreeDeep5ID");
            som.Columns.AddExpression("GoodsClass.TreeDeep6ID", "GoodsClass_TreeDeep6ID");
            som.Columns.AddExpression("GoodsClass.TreeDeep7ID", "GoodsClass_TreeDeep7ID");
            som.Columns.AddExpression("GoodsClass.TreeDeep8ID", "GoodsClass_TreeDeep8ID");
            // The caller receives the built select, carrying the joins, the BillState filter and
            // every column added above.
            return som;
        }
    }
}
