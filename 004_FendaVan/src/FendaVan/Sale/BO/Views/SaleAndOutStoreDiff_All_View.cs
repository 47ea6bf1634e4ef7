/*
 * Compares each row of SaleAndOutStoreDiff_SaleOutStore_View with the matching rows of a second
 * view and reports both sides' quantities, prices and amounts, plus their differences. The second
 * view is chosen by UnionType and defaults to SaleAndOutStoreDiff_Union_View. GetDQueryDom builds
 * the query: the out-store view is the root, and the union view plus the goods, buyer, store,
 * department, staff, zone and classification records are left-joined to it. Each tree-shaped
 * dimension is joined eight more times to fetch the name at every level. CreateView calls
 * GetDQueryDom, renders the result for SQL Server and appends the select list, aliasing each
 * column to the property of the same name. The Bal* columns are out-store value minus union value,
 * which is why the out-store alias is kept as Minuend and the union alias as Subtrahend.
 */
using Forks.Utils;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Forks.EnterpriseServices;
using Forks.Utils.Data;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using FendaVan.Sale.BO;
using FendaVan.WebPluginFramework;
using FendaVan.Sale.MoneyTemplate;
using FendaVan.WPFFrameworks;


namespace FendaVan.Sale.BO.Views
{
    /// <summary>对应视图《差异统计-查询报价和出库单所有数据》</summary>
    [DFClass, MapToView, LogicName("销售与出库差异_所有数据_视图")]
    public class SaleAndOutStoreDiff_All_View : ICreateView
    {
        /// <summary>
        /// Builds the view definition in one pass: it gets the joined and filtered query from the
        /// overridable GetDQueryDom, renders it, then appends every output column. The expressions
        /// are plain strings that name join aliases such as unionView, saleOutStore, Goods or
        /// Dept3. Each alias named here must therefore be declared and joined in GetDQueryDom under
        /// that name. The C# compiler does not check these strings, so renaming an alias in only
        /// one of the two methods still compiles.
        /// </summary>
        ISqlDom ICreateView.CreateView()
        {
            // At this point the query already holds the root, every join and the SaleOutStore_ID
            // filter. Output columns are added afterwards on the built SelectDom, not on the
            // DQueryDom.
            var aliasMng = GetDQueryDom();
            // The cast requires Build to return a SelectDom; any other result throws
            // InvalidCastException. The MsSql target matters because the difference expressions
            // below use isnull, a SQL Server function, alongside the standard NULLIF.
            var selectDom = (SelectDom)aliasMng.Build(DbProviderType.Default, DbmsType.MsSql);

            #region 报价单
            //unionView
            selectDom.Columns.AddExpression("unionView.BillType", "BillType");
            // The union-side figures are copied unchanged. When the left join finds no union row
            // for an out-store row, every unionView column in this group is null for that row.
            selectDom.Columns.AddExpression("unionView.UnitNum", "UnitNum");
            selectDom.Columns.AddExpression("unionView.SecondaryUnit1Num", "SecondaryUnit1Num");
            selectDom.Columns.AddExpression("unionView.Price", "Price");
            selectDom.Columns.AddExpression("unionView.Money", "Money");
            selectDom.Columns.AddExpression("unionView.RebatedMoney", "RebatedMoney");
            selectDom.Columns.AddExpression("unionView.MainUnitNum", "MainUnitNum");
            // The statistic quantity is the main-unit quantity scaled by the goods'
            // StatisticUnitRatio. For example, a ratio of 0.5 with MainUnitNum 40 gives 20. If
            // either factor is null, the product is null.
            selectDom.Columns.AddExpression("Goods.StatisticUnitRatio*unionView.MainUnitNum", "StatisticUnitNum");
            // The statistic price divides the amount by the same product computed for
            // StatisticUnitNum. NULLIF turns a zero divisor into null, so the price comes back
            // null instead of raising a divide-by-zero error. Example: Money 120, ratio 2 and
            // MainUnitNum 30 give 120 / 60 = 2. MainUnitNum 0 gives null.
            selectDom.Columns.AddExpression("unionView.Money/NULLIF(Goods.StatisticUnitRatio*unionView.MainUnitNum, 0)", "StatisticPrice");
            selectDom.Columns.AddExpression("unionView.Remark", "Remark");

            #endregion
            #region 出库单

            #region 主表字段
            //saleOutStore
            selectDom.Columns.AddExpression("saleOutStore.SaleOutStore_ID", "SaleOutStore_ID");
            // Header fields come from the root out-store view, so they do not depend on a union
            // match. Staff_Name3 comes from the staff3 join on Staff_ID3 and is null when that ID
            // matches no Staff record.
            selectDom.Columns.AddExpression("saleOutStore.LoadTime", "LoadTime");
            selectDom.Columns.AddExpression("saleOutStore.Staff_ID3", "Staff_ID3");
            selectDom.Columns.AddExpression("staff3.Name", "Staff_Name3");
            selectDom.Columns.AddExpression("saleOutStore.Car_Number", "Car_Number"); 
            selectDom.Columns.AddExpression("saleOutStore.EntryTime", "EntryTime"); 
                
            #endregion
            #region 详细数据
            // Unit is read from saleOutStore, not from unionView, even though the property it
            // fills sits among the union-side quantity properties.
            selectDom.Columns.AddExpression("saleOutStore.Unit", "Unit");
            selectDom.Columns.AddExpression("saleOutStore.OutUnitNum", "OutUnitNum");
            selectDom.Columns.AddExpression("saleOutStore.OutSecondaryUnit1Num", "OutSecondaryUnit1Num");
            selectDom.Columns.AddExpression("saleOutStore.OutPrice", "OutPrice");
            selectDom.Columns.AddExpression("saleOutStore.OutMoney", "OutMoney");
            selectDom.Columns.AddExpression("saleOutStore.OutRebatedMoney", "OutRebatedMoney");
            selectDom.Columns.AddExpression("saleOutStore.OutMainUnitNum", "OutMainUnitNum");
            // Same derivation as StatisticUnitNum, but applied to the out-store main-unit
            // quantity. It uses the same Goods row, which is joined on the out-store Goods_ID.
            selectDom.Columns.AddExpression("Goods.StatisticUnitRatio*saleOutStore.OutMainUnitNum", "OutStatisticUnitNum");
            // NULLIF guards this division the same way. OutMoney 90, ratio 3 and OutMainUnitNum 10
            // give 90 / 30 = 3. OutMainUnitNum 0 gives null.
            selectDom.Columns.AddExpression("saleOutStore.OutMoney/NULLIF(Goods.StatisticUnitRatio*saleOutStore.OutMainUnitNum, 0)", "OutStatisticPrice");
            #endregion
            #endregion

            #region 差异
            // Each difference is out-store value minus union value, with a missing side counted as
            // 0 so that a one-sided row still shows its full figure. When both sides are null the
            // CASE has no ELSE, so it yields null rather than 0. Examples: OutUnitNum 10 and
            // UnitNum 12 give -2. OutUnitNum 10 and UnitNum null give 10. Both null give null.
            selectDom.Columns.AddExpression("case when saleOutStore.OutUnitNum is not null or unionView.UnitNum is not null then isnull(saleOutStore.OutUnitNum,0)-isnull(unionView.UnitNum,0) end", "BalUnitNum");
            // Same rule for the secondary-unit quantity. OutSecondaryUnit1Num null and
            // SecondaryUnit1Num 4 give 0 - 4 = -4.
            selectDom.Columns.AddExpression("case when saleOutStore.OutSecondaryUnit1Num is not null or unionView.SecondaryUnit1Num is not null then isnull(saleOutStore.OutSecondaryUnit1Num,0)-isnull(unionView.SecondaryUnit1Num,0) end", "BalSecondaryUnit1Num");
            // BalPrice subtracts the unit prices directly; it is not derived from BalMoney and
            // BalUnitNum. With OutPrice null and Price 8 it becomes -8.
            selectDom.Columns.AddExpression("case when saleOutStore.OutPrice is not null or unionView.Price is not null then isnull(saleOutStore.OutPrice,0)-isnull(unionView.Price,0) end", "BalPrice");
            // BalMoney follows the same rule. OutMoney 500 and Money 550 give -50, so a negative
            // value means the union-side amount is the larger one.
            selectDom.Columns.AddExpression("case when saleOutStore.OutMoney is not null or unionView.Money is not null then isnull(saleOutStore.OutMoney,0)-isnull(unionView.Money,0) end", "BalMoney");
            // Main-unit difference. This is the only quantity difference expressed in the unit
            // that the statistic columns are scaled from.
            selectDom.Columns.AddExpression("case when saleOutStore.OutMainUnitNum is not null or unionView.MainUnitNum is not null then isnull(saleOutStore.OutMainUnitNum,0)-isnull(unionView.MainUnitNum,0) end", "BalMainUnitNum");
            // This is the last Bal* column. No difference expression is added for the statistic
            // quantity or the statistic price, so BalStatisticUnitNum and BalStatisticPrice
            // receive nothing from this SQL.
            selectDom.Columns.AddExpression("case when saleOutStore.OutRebatedMoney is not null or unionView.RebatedMoney is not null then isnull(saleOutStore.OutRebatedMoney,0)-isnull(unionView.RebatedMoney,0) end", "BalRebatedMoney");
            #endregion

            #region 联接字段
            //BatchNo
            selectDom.Columns.AddExpression("batch.ID", "BatchNo_ID");
            // The batch is joined on the out-store BatchNo_ID, so these columns describe the
            // out-store batch. For a null out-store batch they stay null even when a union row
            // matched through the IfNull(…, 0) batch rule.
            selectDom.Columns.AddExpression("batch.Name", "BatchNo_Name");
            //Buyer
            selectDom.Columns.AddExpression("buyer.ID", "Buyer_ID");
            selectDom.Columns.AddExpression("buyer.Name", "Buyer_Name");
            // Buyer columns come from the buyer record joined on the out-store Buyer_ID. The
            // Organization_ID of each joined master record is passed through unchanged as its
            // *_Organization_ID column.
            selectDom.Columns.AddExpression("buyer.Organization_ID", "Buyer_Organization_ID");
            selectDom.Columns.AddExpression("buyer.Code", "Buyer_Code");
            //Store
            selectDom.Columns.AddExpression("store.ID", "Store_ID");
            // Store columns come from the store joined on the out-store Store_ID.
            selectDom.Columns.AddExpression("store.Name", "Store_Name");
            selectDom.Columns.AddExpression("store.Organization_ID", "Store_Organization_ID");
            //AccountingUnit
            selectDom.Columns.AddExpression("accountingUnit.ID", "AccountingUnit_ID");
            // The accounting unit is reached through the store's AccountingUnit_ID, not from the
            // out-store row. It is therefore null whenever the store join finds nothing.
            selectDom.Columns.AddExpression("accountingUnit.Name", "AccountingUnit_Name");
            selectDom.Columns.AddExpression("accountingUnit.Organization_ID", "AccountingUnit_Organization_ID");
            //otherAccountingUnit
            selectDom.Columns.AddExpression("otherAccountingUnit.ID", "OtherAccountingUnit_ID");
            // This is the only master record joined from the union side, on
            // unionView.OtherAccountingUnit_ID. It is null for out-store rows that matched no
            // union row.
            selectDom.Columns.AddExpression("otherAccountingUnit.Name", "OtherAccountingUnit_Name");
            selectDom.Columns.AddExpression("otherAccountingUnit.Organization_ID", "OtherAccountingUnit_Organization_ID");
            //staff
            selectDom.Columns.AddExpression("staff.ID", "Staff_ID");
            // staff (joined on Staff_ID) and staff3 (joined on Staff_ID3) are separate aliases of
            // Staff, so both names can appear on the same row.
            selectDom.Columns.AddExpression("staff.Name", "Staff_Name");
            //Goods
            selectDom.Columns.AddExpression("Goods.ID", "Goods_ID");
            // Goods columns come from the Goods row joined on the out-store Goods_ID. The union
            // join also requires the same Goods_ID, so this row describes both sides.
            selectDom.Columns.AddExpression("Goods.Code", "Goods_Code");
            selectDom.Columns.AddExpression("Goods.Name", "Goods_Name");
            selectDom.Columns.AddExpression("Goods.Type", "Goods_Type");
            selectDom.Columns.AddExpression("Goods.TaxRate", "Goods_TaxRate");
            selectDom.Columns.AddExpression("Goods.SecondaryUnit1", "Goods_SecondaryUnit1");
            // StatisticUnit and MainUnit come from the goods record and label the statistic and
            // main-unit quantities computed above.
            selectDom.Columns.AddExpression("Goods.StatisticUnit", "StatisticUnit");
            selectDom.Columns.AddExpression("Goods.MainUnit", "MainUnit");
            //dept
            selectDom.Columns.AddExpression("dept.ID", "Dept_ID");
            selectDom.Columns.AddExpression("dept.Name", "Dept_Name");
            selectDom.Columns.AddExpression("dept.Organization_ID", "Dept_Organization_ID");
            //dept2
            selectDom.Columns.AddExpression("Dept1.Name", "Dept_TreeDeep1Name");
            selectDom.Columns.AddExpression("Dept2.Name", "Dept_TreeDeep2Name");
            selectDom.Columns.AddExpression("Dept3.Name", "Dept_TreeDeep3Name");
            selectDom.Columns.AddExpression("Dept4.Name", "Dept_TreeDeep4Name");
            selectDom.Columns.AddExpression("Dept5.Name", "Dept_TreeDeep5Name");
            selectDom.Columns.AddExpression("Dept6.Name", "Dept_TreeDeep6Name");
            selectDom.Columns.AddExpression("Dept7.Name", "Dept_TreeDeep7Name");
            selectDom.Columns.AddExpression("Dept8.Name", "Dept_TreeDeep8Name");
            //dept3
            selectDom.Columns.AddExpression("dept.TreeDeep1ID", "Dept_TreeDeep1ID");
            selectDom.Columns.AddExpression("dept.TreeDeep2ID", "Dept_TreeDeep2ID");
            selectDom.Columns.AddExpression("dept.TreeDeep3ID", "Dept_TreeDeep3ID");
            selectDom.Columns.AddExpression("dept.TreeDeep4ID", "Dept_TreeDeep4ID");
            selectDom.Columns.AddExpression("dept.TreeDeep5ID", "Dept_TreeDeep5ID");
            selectDom.Columns.AddExpression("dept.TreeDeep6ID", "Dept_TreeDeep6ID");
            selectDom.Columns.AddExpression("dept.TreeDeep7ID", "Dept_TreeDeep7ID");
            selectDom.Columns.AddExpression("dept.TreeDeep8ID", "Dept_TreeDeep8ID");
            //GoodsClass
            selectDom.Columns.AddExpression("GoodsClass.ID", "GoodsClass_ID");
            selectDom.Columns.AddExpression("GoodsClass.Name", "GoodsClass_Name");
            //GoodsClass2
            selectDom.Columns.AddExpression("GoodsClass1.Name", "GoodsClass_TreeDeep1Name");
            selectDom.Columns.AddExpression("GoodsClass2.Name", "GoodsClass_TreeDeep2Name");
            selectDom.Columns.AddExpression("GoodsClass3.Name", "GoodsClass_TreeDeep3Name");
            selectDom.Columns.AddExpression("GoodsClass4.Name", "GoodsClass_TreeDeep4Name");
            selectDom.Columns.AddExpression("GoodsClass5.Name", "GoodsClass_TreeDeep5Name");
            selectDom.Columns.AddExpression("GoodsClass6.Name", "GoodsClass_TreeDeep6Name");
            selectDom.Columns.AddExpression("GoodsClass7.Name", "GoodsClass_TreeDeep7Name");
            selectDom.Columns.AddExpression("GoodsClass8.Name", "GoodsClass_TreeDeep8Name");
            //GoodsClass3
            selectDom.Columns.AddExpression("GoodsClass.TreeDeep1ID", "GoodsClass_TreeDeep1ID");
            selectDom.Columns.AddExpression("GoodsClass.TreeDeep2ID", "GoodsClass_TreeDeep2ID");
            selectDom.Columns.AddExpression("GoodsClass.TreeDeep3ID", "GoodsClass_TreeDeep3ID");
            selectDom.Columns.AddExpression("GoodsClass.TreeDeep4ID", "GoodsClass_TreeDeep4ID");
            selectDom.Columns.AddExpression("GoodsClass.TreeDeep5ID", "GoodsClass_TreeDeep5ID");
            selectDom.Columns.AddExpression("GoodsClass.TreeDeep6ID", "GoodsClass_TreeDeep6ID");
            selectDom.Columns.AddExpression("GoodsClass.TreeDeep7ID", "GoodsClass_TreeDeep7ID");
            selectDom.Columns.AddExpression("GoodsClass.TreeDeep8ID", "GoodsClass_TreeDeep8ID");
            //Catalog33
            selectDom.Columns.AddExpression("Catalog33.ID", "Catalog33_ID");
            // Catalog33 is a Catalog record reached through goods.Catalog33_ID. Its Spell value is
            // passed through unchanged.
            selectDom.Columns.AddExpression("Catalog33.Name", "Catalog33_Name");
            selectDom.Columns.AddExpression("catalog33.Spell", "Catalog33_Spell");
            #region 存货品牌
            //Catalog332
            selectDom.Columns.AddExpression("Catalog331.Name", "Catalog33_TreeDeep1Name");
            selectDom.Columns.AddExpression("Catalog332.Name", "Catalog33_TreeDeep2Name");
            selectDom.Columns.AddExpression("Catalog333.Name", "Catalog33_TreeDeep3Name");
            selectDom.Columns.AddExpression("Catalog334.Name", "Catalog33_TreeDeep4Name");
            selectDom.Columns.AddExpression("Catalog335.Name", "Catalog33_TreeDeep5Name");
            selectDom.Columns.AddExpression("Catalog336.Name", "Catalog33_TreeDeep6Name");
            selectDom.Columns.AddExpression("Catalog337.Name", "Catalog33_TreeDeep7Name");
            selectDom.Columns.AddExpression("Catalog338.Name", "Catalog33_TreeDeep8Name");
            //Catalog333
            selectDom.Columns.AddExpression("Catalog33.TreeDeep1ID", "Catalog33_TreeDeep1ID");
            selectDom.Columns.AddExpression("Catalog33.TreeDeep2ID", "Catalog33_TreeDeep2ID");
            selectDom.Columns.AddExpression("Catalog33.TreeDeep3ID", "Catalog33_TreeDeep3ID");
            selectDom.Columns.AddExpression("Catalog33.TreeDeep4ID", "Catalog33_TreeDeep4ID");
            selectDom.Columns.AddExpression("Catalog33.TreeDeep5ID", "Catalog33_TreeDeep5ID");
            selectDom.Columns.AddExpression("Catalog33.TreeDeep6ID", "Catalog33_TreeDeep6ID");
            selectDom.Columns.AddExpression("Catalog33.TreeDeep7ID", "Catalog33_TreeDeep7ID");
            selectDom.Columns.AddExpression("Catalog33.TreeDeep8ID", "Catalog33_TreeDeep8ID");
            #endregion
            #region 产品线
            //Catalog34
            selectDom.Columns.AddExpression("Catalog34.ID", "Catalog34_ID");
            // Catalog34 uses the same Catalog type as Catalog33 but a separate alias and a
            // different goods key, goods.Catalog34_ID.
            selectDom.Columns.AddExpression("Catalog34.Name", "Catalog34_Name");
            selectDom.Columns.AddExpression("Catalog34.Spell", "Catalog34_Spell");
            //Catalog342
            selectDom.Columns.AddExpression("Catalog341.Name", "Catalog34_TreeDeep1Name");
            selectDom.Columns.AddExpression("Catalog342.Name", "Catalog34_TreeDeep2Name");
            selectDom.Columns.AddExpression("Catalog343.Name", "Catalog34_TreeDeep3Name");
            selectDom.Columns.AddExpression("Catalog344.Name", "Catalog34_TreeDeep4Name");
            selectDom.Columns.AddExpression("Catalog345.Name", "Catalog34_TreeDeep5Name");
            selectDom.Columns.AddExpression("Catalog346.Name", "Catalog34_TreeDeep6Name");
            selectDom.Columns.AddExpression("Catalog347.Name", "Catalog34_TreeDeep7Name");
            selectDom.Columns.AddExpression("Catalog348.Name", "Catalog34_TreeDeep8Name");
            //Catalog343
            selectDom.Columns.AddExpression("Catalog34.TreeDeep1ID", "Catalog34_TreeDeep1ID");
            selectDom.Columns.AddExpression("Catalog34.TreeDeep2ID", "Catalog34_TreeDeep2ID");
            selectDom.Columns.AddExpression("Catalog34.TreeDeep3ID", "Catalog34_TreeDeep3ID");
            selectDom.Columns.AddExpression("Catalog34.TreeDeep4ID", "Catalog34_TreeDeep4ID");
            selectDom.Columns.AddExpression("Catalog34.TreeDeep5ID", "Catalog34_TreeDeep5ID");
            selectDom.Columns.AddExpression("Catalog34.TreeDeep6ID", "Catalog34_TreeDeep6ID");
            selectDom.Columns.AddExpression("Catalog34.TreeDeep7ID", "Catalog34_TreeDeep7ID");
            selectDom.Columns.AddExpression("Catalog34.TreeDeep8ID", "Catalog34_TreeDeep8ID");            
            #endregion
            //BuyerClass
            selectDom.Columns.AddExpression("buyerClass.ID", "BuyerClass_ID");
            // The buyer class is reached through buyer.BuyerClass_ID, so it is null whenever the
            // buyer join finds nothing.
            selectDom.Columns.AddExpression("buyerClass.Name", "BuyerClass_Name");
            //BuyerClass3
            selectDom.Columns.AddExpression("buyerClass.TreeDeep1ID", "BuyerClass_TreeDeep1ID");
            // The buyer-class level IDs come from the buyer class row. The names in the next group
            // come from BuyerClass1 to BuyerClass8.
            selectDom.Columns.AddExpression("buyerClass.TreeDeep2ID", "BuyerClass_TreeDeep2ID");
            selectDom.Columns.AddExpression("buyerClass.TreeDeep3ID", "BuyerClass_TreeDeep3ID");
            selectDom.Columns.AddExpression("buyerClass.TreeDeep4ID", "BuyerClass_TreeDeep4ID");
            selectDom.Columns.AddExpression("buyerClass.TreeDeep5ID", "BuyerClass_TreeDeep5ID");
            selectDom.Columns.AddExpression("buyerClass.TreeDeep6ID", "BuyerClass_TreeDeep6ID");
            selectDom.Columns.AddExpression("buyerClass.TreeDeep7ID", "BuyerClass_TreeDeep7ID");
            selectDom.Columns.AddExpression("buyerClass.TreeDeep8ID", "BuyerClass_TreeDeep8ID");
            //BuyerClass2
            selectDom.Columns.AddExpression("BuyerClass1.Name", "BuyerClass_TreeDeep1Name");
            // Each of these names is null where the corresponding buyerClass.TreeDeepNID is null
            // or matches no record.
            selectDom.Columns.AddExpression("BuyerClass2.Name", "BuyerClass_TreeDeep2Name");
            selectDom.Columns.AddExpression("BuyerClass3.Name", "BuyerClass_TreeDeep3Name");
            selectDom.Columns.AddExpression("BuyerClass4.Name", "BuyerClass_TreeDeep4Name");
            selectDom.Columns.AddExpression("BuyerClass5.Name", "BuyerClass_TreeDeep5Name");
            selectDom.Columns.AddExpression("BuyerClass6.Name", "BuyerClass_TreeDeep6Name");
            selectDom.Columns.AddExpression("BuyerClass7.Name", "BuyerClass_TreeDeep7Name");
            selectDom.Columns.AddExpression("BuyerClass8.Name", "BuyerClass_TreeDeep8Name"); 
            
            #region 地区
            //Zone
            selectDom.Columns.AddExpression("Zone.ID", "Zone_ID");
            // The zone is the buyer's zone, joined on buyer.Zone_ID, not the store's.
            selectDom.Columns.AddExpression("Zone.Name", "Zone_Name");
            //Zone2
            selectDom.Columns.AddExpression("Zone1.Name", "Zone_TreeDeep1Name");
            // Zone level names come from Zone1 to Zone8, each joined on the matching
            // Zone.TreeDeepNID.
            selectDom.Columns.AddExpression("Zone2.Name", "Zone_TreeDeep2Name");
            selectDom.Columns.AddExpression("Zone3.Name", "Zone_TreeDeep3Name");
            selectDom.Columns.AddExpression("Zone4.Name", "Zone_TreeDeep4Name");
            selectDom.Columns.AddExpression("Zone5.Name", "Zone_TreeDeep5Name");
            selectDom.Columns.AddExpression("Zone6.Name", "Zone_TreeDeep6Name");
            selectDom.Columns.AddExpression("Zone7.Name", "Zone_TreeDeep7Name");
            selectDom.Columns.AddExpression("Zone8.Name", "Zone_TreeDeep8Name");
            //Zone3
            selectDom.Columns.AddExpression("Zone.TreeDeep1ID", "Zone_TreeDeep1ID");
            // The zone level IDs are read from the Zone row itself.
            selectDom.Columns.AddExpression("Zone.TreeDeep2ID", "Zone_TreeDeep2ID");
            selectDom.Columns.AddExpression("Zone.TreeDeep3ID", "Zone_TreeDeep3ID");
            selectDom.Columns.AddExpression("Zone.TreeDeep4ID", "Zone_TreeDeep4ID");
            selectDom.Columns.AddExpression("Zone.TreeDeep5ID", "Zone_TreeDeep5ID");
            selectDom.Columns.AddExpression("Zone.TreeDeep6ID", "Zone_TreeDeep6ID");
            selectDom.Columns.AddExpression("Zone.TreeDeep7ID", "Zone_TreeDeep7ID");
            selectDom.Columns.AddExpression("Zone.TreeDeep8ID", "Zone_TreeDeep8ID"); 
            #endregion

            //HeadOffice
            selectDom.Columns.AddExpression("headOffice.ID", "HeadOffice_ID");
            // The head office is joined on the out-store HeadOffice_ID.
            selectDom.Columns.AddExpression("headOffice.Name", "HeadOffice_Name");
            selectDom.Columns.AddExpression("headOffice.Organization_ID", "HeadOffice_Organization_ID");

            #endregion

            // The returned SelectDom is the complete view definition. The SaleOutStore_ID filter
            // set in GetDQueryDom was already part of the query before Build ran.
            return selectDom;
        }
        /// <summary>
        /// Declares every join alias, roots the query at the out-store view, adds the joins in
        /// dependency order and filters on SaleOutStore_ID. All joins are left joins, so a missing
        /// dimension record never drops an out-store row. Only the union join can multiply rows: an
        /// out-store row appears once per union row sharing its SaleOutStore_ID, Goods_ID and
        /// batch. An override must keep the alias names that CreateView uses as strings, and must
        /// assign Minuend and Subtrahend, which this method sets as a side effect.
        /// </summary>
        virtual protected DQueryDom GetDQueryDom()
        {
            // The union side's type comes from the virtual UnionType, so a subclass can compare
            // against another view while reusing every join. The replacement must expose
            // SaleOutStore_ID, Goods_ID, BatchNo_ID and OtherAccountingUnit_ID. It must also
            // expose the BillType, quantity, price, money and Remark columns that CreateView reads
            // from unionView.
            var union = new JoinAlias("unionView", UnionType);
            // Subtrahend records the union alias, the side subtracted in every Bal* expression.
            Subtrahend = union;

            // Goods is joined from the out-store Goods_ID. The same row supplies
            // StatisticUnitRatio for both sides' statistic figures.
            JoinAlias goods = new JoinAlias("goods", typeof(Goods));
            JoinAlias goodsClass = new JoinAlias("GoodsClass", typeof(GoodsClass));
            // Catalog33 and Catalog34 are two aliases over the same Catalog type, reached through
            // different goods keys. Both appear in one FROM clause, so each needs its own alias
            // name.
            JoinAlias catalog33 = new JoinAlias("Catalog33", typeof(Catalog));
            JoinAlias catalog34 = new JoinAlias("Catalog34", typeof(Catalog));
            // Two aliases of AccountingUnit: one reached from the store, the other from the union
            // row.
            JoinAlias accountingUnit = new JoinAlias("accountingUnit", typeof(AccountingUnit));
            JoinAlias otherAccountingUnit = new JoinAlias("otherAccountingUnit", typeof(AccountingUnit));
            JoinAlias dept = new JoinAlias("dept", typeof(Dept));
            JoinAlias staff = new JoinAlias("staff", typeof(Staff));
            // A second Staff alias, joined on the out-store Staff_ID3 and separate from the staff
            // alias joined on Staff_ID.
            JoinAlias staff3 = new JoinAlias("staff3", typeof(Staff));
            // The out-store view is the query's root. Its alias must stay "saleOutStore", because
            // CreateView refers to it by that name.
            JoinAlias outStore = new JoinAlias("saleOutStore", typeof(SaleAndOutStoreDiff_SaleOutStore_View));
            // Minuend records the out-store alias, the side the Bal* expressions subtract from.
            Minuend = outStore;

            #region 联接字段
            // Buyer, store and batch are all keyed from the out-store row. Zone, buyer class and
            // accounting unit are reached through buyer and store.
            JoinAlias buyer = new JoinAlias("buyer", typeof(Buyer));
            JoinAlias store = new JoinAlias("store", typeof(Store));
            JoinAlias batch = new JoinAlias("batch", typeof(BatchNo));

            //部门
            JoinAlias dept1 = new JoinAlias("Dept1", typeof(Dept));
            // Eight Dept aliases, one per tree level, each joined on the matching
            // dept.TreeDeepNID.
            JoinAlias dept2 = new JoinAlias("Dept2", typeof(Dept));
            JoinAlias dept3 = new JoinAlias("Dept3", typeof(Dept));
            JoinAlias dept4 = new JoinAlias("Dept4", typeof(Dept));
            JoinAlias dept5 = new JoinAlias("Dept5", typeof(Dept));
            JoinAlias dept6 = new JoinAlias("Dept6", typeof(Dept));
            JoinAlias dept7 = new JoinAlias("Dept7", typeof(Dept));
            JoinAlias dept8 = new JoinAlias("Dept8", typeof(Dept));

            //存货分类
            JoinAlias goodsClass1 = new JoinAlias("GoodsClass1", typeof(GoodsClass));
            // Eight GoodsClass aliases, one per tree level of the goods class.
            JoinAlias goodsClass2 = new JoinAlias("GoodsClass2", typeof(GoodsClass));
            JoinAlias goodsClass3 = new JoinAlias("GoodsClass3", typeof(GoodsClass));
            JoinAlias goodsClass4 = new JoinAlias("GoodsClass4", typeof(GoodsClass));
            JoinAlias goodsClass5 = new JoinAlias("GoodsClass5", typeof(GoodsClass));
            JoinAlias goodsClass6 = new JoinAlias("GoodsClass6", typeof(GoodsClass));
            JoinAlias goodsClass7 = new JoinAlias("GoodsClass7", typeof(GoodsClass));
            JoinAlias goodsClass8 = new JoinAlias("GoodsClass8", typeof(GoodsClass));
        
            #region 存货品牌
            // One Catalog alias for each of the eight Catalog33 levels.
            JoinAlias catalog331 = new JoinAlias("Catalog331", typeof(Catalog));
            JoinAlias catalog332 = new JoinAlias("Catalog332", typeof(Catalog));
            JoinAlias catalog333 = new JoinAlias("Catalog333", typeof(Catalog));
            JoinAlias catalog334 = new JoinAlias("Catalog334", typeof(Catalog));
            JoinAlias catalog335 = new JoinAlias("Catalog335", typeof(Catalog));
            JoinAlias catalog336 = new JoinAlias("Catalog336", typeof(Catalog));
            JoinAlias catalog337 = new JoinAlias("Catalog337", typeof(Catalog));
            JoinAlias catalog338 = new JoinAlias("Catalog338", typeof(Catalog)); 
            #endregion
            #region 产品线
            // One Catalog alias for each of the eight Catalog34 levels.
            JoinAlias catalog341 = new JoinAlias("Catalog341", typeof(Catalog));
            JoinAlias catalog342 = new JoinAlias("Catalog342", typeof(Catalog));
            JoinAlias catalog343 = new JoinAlias("Catalog343", typeof(Catalog));
            JoinAlias catalog344 = new JoinAlias("Catalog344", typeof(Catalog));
            JoinAlias catalog345 = new JoinAlias("Catalog345", typeof(Catalog));
            JoinAlias catalog346 = new JoinAlias("Catalog346", typeof(Catalog));
            JoinAlias catalog347 = new JoinAlias("Catalog347", typeof(Catalog));
            JoinAlias catalog348 = new JoinAlias("Catalog348", typeof(Catalog));
            #endregion
            #region 地区
            // Zone holds the buyer's zone; Zone1 to Zone8 hold its eight levels.
            JoinAlias zone = new JoinAlias("Zone", typeof(Zone));
            JoinAlias zone1 = new JoinAlias("Zone1", typeof(Zone));
            JoinAlias zone2 = new JoinAlias("Zone2", typeof(Zone));
            JoinAlias zone3 = new JoinAlias("Zone3", typeof(Zone));
            JoinAlias zone4 = new JoinAlias("Zone4", typeof(Zone));
            JoinAlias zone5 = new JoinAlias("Zone5", typeof(Zone));
            JoinAlias zone6 = new JoinAlias("Zone6", typeof(Zone));
            JoinAlias zone7 = new JoinAlias("Zone7", typeof(Zone));
            JoinAlias zone8 = new JoinAlias("Zone8", typeof(Zone)); 
            #endregion
            //客户分类
            JoinAlias buyerClass = new JoinAlias("BuyerClass", typeof(BuyerClass));
            // BuyerClass1 to BuyerClass8 hold the eight levels of the buyer's class.
            JoinAlias buyerClass1 = new JoinAlias("BuyerClass1", typeof(BuyerClass));
            JoinAlias buyerClass2 = new JoinAlias("BuyerClass2", typeof(BuyerClass));
            JoinAlias buyerClass3 = new JoinAlias("BuyerClass3", typeof(BuyerClass));
            JoinAlias buyerClass4 = new JoinAlias("BuyerClass4", typeof(BuyerClass));
            JoinAlias buyerClass5 = new JoinAlias("BuyerClass5", typeof(BuyerClass));
            JoinAlias buyerClass6 = new JoinAlias("BuyerClass6", typeof(BuyerClass));
            JoinAlias buyerClass7 = new JoinAlias("BuyerClass7", typeof(BuyerClass));
            JoinAlias buyerClass8 = new JoinAlias("BuyerClass8", typeof(BuyerClass));

            // The head office alias, joined on the out-store HeadOffice_ID.
            JoinAlias headOffice = new JoinAlias("headOffice", typeof(HeadOffice));
            #endregion

            // Rooting the query at outStore and left-joining the union view keeps every out-store
            // row, while union rows with no matching out-store row never appear. The union join
            // matches on SaleOutStore_ID and Goods_ID, and on BatchNo_ID with nulls replaced by 0.
            // Two null batches therefore match (0 = 0), but a null batch against batch 5 does not
            // (0 vs 5). A batch whose ID really is 0 is treated the same as a null batch.
            var aliasMng = new DQueryDom(outStore);

            //with outStore
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(union), DQCondition.And(
                DQCondition.EQ(outStore, "SaleOutStore_ID", union, "SaleOutStore_ID"),
                DQCondition.EQ(outStore, "Goods_ID", union, "Goods_ID"),
                DQCondition.EQ(
                     DQExpression.IfNull(
                         DQExpression.Field(outStore, "BatchNo_ID"), DQExpression.Value(0)),
                  
                     DQExpression.IfNull(
                         DQExpression.Field(union, "BatchNo_ID"), DQExpression.Value(0)))
                
            ));
            // This join must come after the union join, because its condition reads
            // union.OtherAccountingUnit_ID.
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(otherAccountingUnit), DQCondition.EQ(union, "OtherAccountingUnit_ID", otherAccountingUnit, "ID"));
            // The department is taken from the out-store row, not from the union row.
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(dept), DQCondition.EQ(outStore, "Dept_ID", dept, "ID"));
            // The staff member is likewise taken from the out-store Staff_ID.
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(staff), DQCondition.EQ(outStore, "Staff_ID", staff, "ID"));

            #region 联接物料
            // Goods must be joined before the goods-class and catalog joins, since their
            // conditions read goods columns.
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(goods), DQCondition.EQ(outStore, "Goods_ID", goods, "ID"));
            // The goods class is reached through goods.GoodsClass_ID, so it is null when the goods
            // record is missing.
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(goodsClass), DQCondition.EQ(goods, "GoodsClass_ID", goodsClass, "ID"));
            // The Catalog33 and Catalog34 joins both read goods, so they follow the goods join.
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(catalog33), DQCondition.EQ(goods, "Catalog33_ID", catalog33, "ID"));
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(catalog34), DQCondition.EQ(goods, "Catalog34_ID", catalog34, "ID"));
            
            // staff3 reads only out-store columns, so its place in the order is free.
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(staff3), DQCondition.EQ(outStore, "Staff_ID3", staff3, "ID"));
            //部门
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(dept1), DQCondition.EQ(dept, "TreeDeep1ID", dept1, "ID"));
            // Every department level join reads dept columns, so these joins must follow the dept
            // join. The same order applies to each tree below.
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(dept2), DQCondition.EQ(dept, "TreeDeep2ID", dept2, "ID"));
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(dept3), DQCondition.EQ(dept, "TreeDeep3ID", dept3, "ID"));
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(dept4), DQCondition.EQ(dept, "TreeDeep4ID", dept4, "ID"));
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(dept5), DQCondition.EQ(dept, "TreeDeep5ID", dept5, "ID"));
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(dept6), DQCondition.EQ(dept, "TreeDeep6ID", dept6, "ID"));
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(dept7), DQCondition.EQ(dept, "TreeDeep7ID", dept7, "ID"));
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(dept8), DQCondition.EQ(dept, "TreeDeep8ID", dept8, "ID"));

            #region 存货分类
            // The goods-class level joins read GoodsClass.TreeDeepNID and must follow the
            // goods-class join.
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(goodsClass1), DQCondition.EQ(goodsClass, "TreeDeep1ID", goodsClass1, "ID"));
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(goodsClass2), DQCondition.EQ(goodsClass, "TreeDeep2ID", goodsClass2, "ID"));
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(goodsClass3), DQCondition.EQ(goodsClass, "TreeDeep3ID", goodsClass3, "ID"));
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(goodsClass4), DQCondition.EQ(goodsClass, "TreeDeep4ID", goodsClass4, "ID"));
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(goodsClass5), DQCondition.EQ(goodsClass, "TreeDeep5ID", goodsClass5, "ID"));
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(goodsClass6), DQCondition.EQ(goodsClass, "TreeDeep6ID", goodsClass6, "ID"));
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(goodsClass7), DQCondition.EQ(goodsClass, "TreeDeep7ID", goodsClass7, "ID"));
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(goodsClass8), DQCondition.EQ(goodsClass, "TreeDeep8ID", goodsClass8, "ID"));

            #region 存货品牌

            // The Catalog33 level joins read Catalog33.TreeDeepNID.
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(catalog331), DQCondition.EQ(catalog33, "TreeDeep1ID", catalog331, "ID"));
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(catalog332), DQCondition.EQ(catalog33, "TreeDeep2ID", catalog332, "ID"));
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(catalog333), DQCondition.EQ(catalog33, "TreeDeep3ID", catalog333, "ID"));
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(catalog334), DQCondition.EQ(catalog33, "TreeDeep4ID", catalog334, "ID"));
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(catalog335), DQCondition.EQ(catalog33, "TreeDeep5ID", catalog335, "ID"));
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(catalog336), DQCondition.EQ(catalog33, "TreeDeep6ID", catalog336, "ID"));
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(catalog337), DQCondition.EQ(catalog33, "TreeDeep7ID", catalog337, "ID"));
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(catalog338), DQCondition.EQ(catalog33, "TreeDeep8ID", catalog338, "ID"));

            #endregion

            #region 产品线

            // The Catalog34 level joins read Catalog34.TreeDeepNID.
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(catalog341), DQCondition.EQ(catalog34, "TreeDeep1ID", catalog341, "ID"));
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(catalog342), DQCondition.EQ(catalog34, "TreeDeep2ID", catalog342, "ID"));
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(catalog343), DQCondition.EQ(catalog34, "TreeDeep3ID", catalog343, "ID"));
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(catalog344), DQCondition.EQ(catalog34, "TreeDeep4ID", catalog344, "ID"));
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(catalog345), DQCondition.EQ(catalog34, "TreeDeep5ID", catalog345, "ID"));
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(catalog346), DQCondition.EQ(catalog34, "TreeDeep6ID", catalog346, "ID"));
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(catalog347), DQCondition.EQ(catalog34, "TreeDeep7ID", catalog347, "ID"));
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(catalog348), DQCondition.EQ(catalog34, "TreeDeep8ID", catalog348, "ID")); 
                            #endregion

            #endregion

            #endregion

            #region 联接字段
            // Buyer is joined here because the zone and buyer-class joins further down depend on
            // it.
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(buyer), DQCondition.EQ(outStore, "Buyer_ID", buyer, "ID"));
            // The store must come before the accounting unit join, which reads
            // store.AccountingUnit_ID.
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(store), DQCondition.EQ(outStore, "Store_ID", store, "ID"));
            // The batch is joined on the out-store BatchNo_ID only. The IfNull(…, 0) rule applies
            // solely to the union join.
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(batch), DQCondition.EQ(outStore, "BatchNo_ID", batch, "ID"));
            // The operand order inside EQ, with accountingUnit first, does not change the
            // equality. What matters is that store is already joined.
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(accountingUnit), DQCondition.EQ(accountingUnit, "ID", store, "AccountingUnit_ID"));

            //地区
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(zone), DQCondition.EQ(buyer, "Zone_ID", zone, "ID"));
            // The zone level joins read zone columns and follow the zone join above.
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(zone1), DQCondition.EQ(zone, "TreeDeep1ID", zone1, "ID"));
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(zone2), DQCondition.EQ(zone, "TreeDeep2ID", zone2, "ID"));
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(zone3), DQCondition.EQ(zone, "TreeDeep3ID", zone3, "ID"));
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(zone4), DQCondition.EQ(zone, "TreeDeep4ID", zone4, "ID"));
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(zone5), DQCondition.EQ(zone, "TreeDeep5ID", zone5, "ID"));
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(zone6), DQCondition.EQ(zone, "TreeDeep6ID", zone6, "ID"));
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(zone7), DQCondition.EQ(zone, "TreeDeep7ID", zone7, "ID"));
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(zone8), DQCondition.EQ(zone, "TreeDeep8ID", zone8, "ID"));

            //客户分类
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(buyerClass), DQCondition.EQ(buyer, "BuyerClass_ID", buyerClass, "ID"));
            // The buyer-class level joins read buyerClass columns and follow the buyer-class join.
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(buyerClass1), DQCondition.EQ(buyerClass, "TreeDeep1ID", buyerClass1, "ID"));
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(buyerClass2), DQCondition.EQ(buyerClass, "TreeDeep2ID", buyerClass2, "ID"));
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(buyerClass3), DQCondition.EQ(buyerClass, "TreeDeep3ID", buyerClass3, "ID"));
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(buyerClass4), DQCondition.EQ(buyerClass, "TreeDeep4ID", buyerClass4, "ID"));
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(buyerClass5), DQCondition.EQ(buyerClass, "TreeDeep5ID", buyerClass5, "ID"));
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(buyerClass6), DQCondition.EQ(buyerClass, "TreeDeep6ID", buyerClass6, "ID"));
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(buyerClass7), DQCondition.EQ(buyerClass, "TreeDeep7ID", buyerClass7, "ID"));
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(buyerClass8), DQCondition.EQ(buyerClass, "TreeDeep8ID", buyerClass8, "ID"));
            

            // The head office is joined from the out-store row and has no dependants.
            aliasMng.From.AddJoin(JoinType.LeftJoin, new DQDmoSource(headOffice), DQCondition.EQ(outStore, "HeadOffice_ID", headOffice, "ID"));

            #endregion

            //发货出库中所有单据
            aliasMng.Where.Conditions.Add(DQCondition.IsNotNull(DQExpression.Field("SaleOutStore_ID")));

            // The filter added just before this return keeps only rows whose SaleOutStore_ID is
            // not null. Its field reference carries no alias.
            return aliasMng;
        }

        /// <summary>
        /// Overridable type of the union-side view. GetDQueryDom reads it once when it creates the
        /// unionView alias.
        /// </summary>
        virtual protected Type UnionType { get { return typeof(SaleAndOutStoreDiff_Union_View); } }

        /// <summary>
        /// The out-store alias. It is assigned only inside GetDQueryDom.
        /// </summary>
        protected JoinAlias Minuend { get; set; }

        /// <summary>
        /// The union alias. It is assigned only inside GetDQueryDom.
        /// </summary>
        protected JoinAlias Subtrahend { get; set; }

        [LogicName("主单位")]
        public string MainUnit { get; set; }

        [LogicName("统计单位")]
        public string StatisticUnit { get; set; }

        /// <summary>
        /// The union-side main-unit quantity. The out-store figure is OutMainUnitNum.
        /// </summary>
        [LogicName("主单位数量")]
        public Money<decimal>? MainUnitNum { get; set; }

        /// <summary>
        /// Filled by Goods.StatisticUnitRatio multiplied by the union MainUnitNum.
        /// </summary>
        [LogicName("统计单位数量")]
        public Money<decimal>? StatisticUnitNum { get; set; }

        /// <summary>
        /// Filled by the union amount divided by StatisticUnitNum, or null when that divisor is 0.
        /// </summary>
        [LogicName("统计单位价格")]
        public Money<decimal>? StatisticPrice { get; set; }

        /// <summary>
        /// Filled from the head office joined on the out-store HeadOffice_ID.
        /// </summary>
        [LogicName("往来客户")]
        public long? HeadOffice_ID { get; set; }

        [LogicName("往来客户")]
        public string HeadOffice_Name { get; set; }

        public long? HeadOffice_Organization_ID { get; set; }

        /// <summary>
        /// OutUnitNum minus UnitNum, with a null side counted as 0. It is null only when both sides
        /// are null.
        /// </summary>
        [LogicName("差异报价数量")]
        public Money<decimal>? BalUnitNum { get; set; }

        /// <summary>
        /// OutSecondaryUnit1Num minus SecondaryUnit1Num, using the same null rule.
        /// </summary>
        [LogicName("差异辅数量")]
        public Money<decimal>? BalSecondaryUnit1Num { get; set; }

        /// <summary>
        /// OutPrice minus Price, subtracted directly rather than derived from the amount and
        /// quantity differences.
        /// </summary>
        [LogicName("差异单价")]
        public Money<decimal>? BalPrice { get; set; }

        /// <summary>
        /// OutMoney minus Money, using the same null rule.
        /// </summary>
        [LogicName("差异金额")]
        public Money<金额>? BalMoney { get; set; }

        /// <summary>
        /// OutMainUnitNum minus MainUnitNum, using the same null rule.
        /// </summary>
        [LogicName("差异主单位数量")]
        public Money<decimal>? BalMainUnitNum { get; set; }

        /// <summary>
        /// CreateView adds no column with this alias, so the view's SQL never fills it.
        /// </summary>
        [NonDmoProperty]
        [LogicName("差异统计单位数量")]
        public Money<decimal>? BalStatisticUnitNum { get; set; }

        /// <summary>
        /// CreateView adds no column with this alias either.
        /// </summary>
        [NonDmoProperty]
        [LogicName("差异统计单位价格")]
        public Money<decimal>? BalStatisticPrice { get; set; }

        /// <summary>
        /// OutRebatedMoney minus RebatedMoney, using the same null rule.
        /// </summary>
        [LogicName("差异折扣后金额")]
        public Money<金额>? BalRebatedMoney { get; set; }

        /// <summary>
        /// The union-side amount after discount. It is the subtrahend of BalRebatedMoney.
        /// </summary>
        [LogicName("折扣后金额")]
        public Money<金额>? RebatedMoney { get; set; }

        [LogicName("经办人")]
        public long? Staff_ID { get; set; }

        [LogicName("经办人")]
        public string Staff_Name { get; set; }

        /// <summary>
        /// Comes from unionView, so it is null for out-store rows that matched no union row.
        /// </summary>
        public string BillType { get; set; }

        [LogicName("摘要")]
        public string Remark { get; set; }

        /// <summary>
        /// Comes from the batch joined on the out-store BatchNo_ID.
        /// </summary>
        [LogicName("批号")]
        public long? BatchNo_ID { get; set; }

        [LogicName("批号")]
        public string BatchNo_Name { get; set; }

        [LogicName("存货")]
        [DFPrompt("存货")]
        public long? Goods_ID { get; set; }

        [LogicName("存货编号")]
        [DFPrompt("存货编号")]
        public string Goods_Code { get; set; }

        [DFPrompt("存货名称")]
        [LogicName("存货名称")]
        public string Goods_Name { get; set; }

        [LogicName("规格")]
        [DFPrompt("规格")]
        public string Goods_Type { get; set; }

        [DFPrompt("辅单位")]
        [LogicName("辅单位")]
        public string Goods_SecondaryUnit1 { get; set; }

        [DFPrompt("客户分类")]
        [LogicName("购货分类ID")]
        public long? BuyerClass_ID { get; set; }

        [DFPrompt("客户分类")]
        [LogicName("购货分类")]
        public string BuyerClass_Name { get; set; }

        /// <summary>
        /// Filled from saleOutStore.Unit, not from the union view.
        /// </summary>
        [LogicName("报价单位")]
        public string Unit { get; set; }

        [LogicName("辅单位数量")]
        [DFPrompt("辅单位数量")]
        public Money<decimal>? SecondaryUnit1Num { get; set; }

        /// <summary>
        /// The union-side quantity, subtracted from OutUnitNum in BalUnitNum.
        /// </summary>
        [LogicName("报价数量")]
        public Money<decimal>? UnitNum { get; set; }

        [LogicName("单价")]
        public Money<decimal>? Price { get; set; }

        [LogicName("金额")]
        public Money<金额>? Money { get; set; }

        /// <summary>
        /// Never null in the view's rows, because of the filter in GetDQueryDom.
        /// </summary>
        [LogicName("出库单号")]
        public long? SaleOutStore_ID { get; set; }

        [LogicName("车牌号")]
        public string Car_Number { get; set; }

        /// <summary>
        /// Filled from the root out-store row.
        /// </summary>
        [LogicName("入帐时间")]
        public DateTime EntryTime { get; set; }

        [LogicName("发货仓库")]
        public long? Store_ID { get; set; }

        [LogicName("发货仓库")]
        public string Store_Name { get; set; }

        public long? Store_Organization_ID { get; set; }

        [LogicName("购货客户")]
        public long? Buyer_ID { get; set; }

        [LogicName("购货客户")]
        public string Buyer_Name { get; set; }

        public long? Buyer_Organization_ID { get; set; }

        [LogicName("购货客户编码")]
        public string Buyer_Code { get; set; }

        /// <summary>
        /// Filled from the out-store row.
        /// </summary>
        [LogicName("发货时间")]
        public DateTime? LoadTime { get; set; }

        [LogicName("司机")]
        public long? Staff_ID3 { get; set; }

        [LogicName("司机")]
        public string Staff_Name3 { get; set; }

        [LogicName("辅单位数量")]
        [DFPrompt("辅单位数量")]
        public Money<decimal>? OutSecondaryUnit1Num { get; set; }

        /// <summary>
        /// The out-store counterpart of UnitNum, and the minuend of BalUnitNum.
        /// </summary>
        public Money<decimal>? OutUnitNum { get; set; }

        public Money<decimal>? OutPrice { get; set; }

        public Money<金额>? OutMoney { get; set; }

        public Money<金额>? OutRebatedMoney { get; set; }

        /// <summary>
        /// The out-store main-unit quantity, scaled into OutStatisticUnitNum and used as the
        /// minuend of BalMainUnitNum.
        /// </summary>
        [LogicName("发货主单位数量")]
        public Money<decimal>? OutMainUnitNum { get; set; }

        /// <summary>
        /// Filled by Goods.StatisticUnitRatio multiplied by OutMainUnitNum.
        /// </summary>
        [LogicName("发货统计单位数量")]
        public Money<decimal>? OutStatisticUnitNum { get; set; }

        /// <summary>
        /// Filled by OutMoney divided by OutStatisticUnitNum, or null when that divisor is 0.
        /// </summary>
        [LogicName("发货统计单位价格")]
        public Money<decimal>? OutStatisticPrice { get; set; }

        [DFPrompt("会计单位")]
        [LogicName("会计单位")]
        public long? AccountingUnit_ID { get; set; }

        [LogicName("会计单位")]
        [DFPrompt("会计单位")]
        public string AccountingUnit_Name { get; set; }

        public long? AccountingUnit_Organization_ID { get; set; }

        /// <summary>
        /// The only master record keyed from the union side, so it is null when no union row
        /// matched.
        /// </summary>
        [LogicName("往来单位")]
        public long? OtherAccountingUnit_ID { get; set; }

        [LogicName("往来单位")]
        public string OtherAccountingUnit_Name { get; set; }

        public long? OtherAccountingUnit_Organization_ID { get; set; }

        [LogicName("销售部门")]
        [DFPrompt("销售部门")]
        public long? Dept_ID { get; set; }

        [LogicName("销售部门")]
        [DFPrompt("销售部门")]
        public string Dept_Name { get; set; }

        public long? Dept_Organization_ID { get; set; }

        [DFPrompt("存货分类")]
        [LogicName("存货分类")]
        public long? GoodsClass_ID { get; set; }

        [LogicName("存货分类")]
        [DFPrompt("存货分类")]
        public string GoodsClass_Name { get; set; }

        [LogicName("存货品牌")]
        [DFPrompt("存货品牌")]
        public long? Catalog33_ID { get; set; }

        public string Catalog33_Spell { get; set; }

        [DFPrompt("存货品牌")]
        [LogicName("存货品牌")]
        public string Catalog33_Name { get; set; }

        [LogicName("产品线")]
        [DFPrompt("产品线")]
        public long? Catalog34_ID { get; set; }

        public string Catalog34_Spell { get; set; }

        [DFPrompt("产品线")]
        [LogicName("产品线")]
        public string Catalog34_Name { get; set; }

        /// <summary>
        /// The buyer's zone, joined on buyer.Zone_ID.
        /// </summary>
        [LogicName("地区ID")]
        [DFPrompt("销售地区")]
        public long? Zone_ID { get; set; }

        [LogicName("地区")]
        [DFPrompt("销售地区")]
        public string Zone_Name { get; set; }

        /// <summary>
        /// Filled from Goods.TaxRate on the goods joined by the out-store Goods_ID.
        /// </summary>
        [LogicName("税率")]
        public Money<税率>? Goods_TaxRate { get; set; }

        /// <summary>
        /// Copied from dept.TreeDeep1ID to TreeDeep8ID of the department joined on the out-store
        /// Dept_ID.
        /// </summary>
        public long? Dept_TreeDeep1ID { get; set; }
        public long? Dept_TreeDeep2ID { get; set; }
        public long? Dept_TreeDeep3ID { get; set; }
        public long? Dept_TreeDeep4ID { get; set; }
        public long? Dept_TreeDeep5ID { get; set; }
        public long? Dept_TreeDeep6ID { get; set; }
        public long? Dept_TreeDeep7ID { get; set; }
        public long? Dept_TreeDeep8ID { get; set; }

        /// <summary>
        /// Each level name comes from the matching Dept1 to Dept8 join and is null when that
        /// level's ID is null or unmatched.
        /// </summary>
        [LogicName("销售部门")]
        public string Dept_TreeDeep1Name { get; set; }
        [LogicName("销售部门")]
        public string Dept_TreeDeep2Name { get; set; }
        [LogicName("销售部门")]
        public string Dept_TreeDeep3Name { get; set; }
        [LogicName("销售部门")]
        public string Dept_TreeDeep4Name { get; set; }
        [LogicName("销售部门")]
        public string Dept_TreeDeep5Name { get; set; }
        [LogicName("销售部门")]
        public string Dept_TreeDeep6Name { get; set; }
        [LogicName("销售部门")]
        public string Dept_TreeDeep7Name { get; set; }
        [LogicName("销售部门")]
        public string Dept_TreeDeep8Name { get; set; }

        /// <summary>
        /// Copied from the goods class reached through goods.GoodsClass_ID.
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
        /// Level names come from GoodsClass1 to GoodsClass8.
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
        /// Copied from the Catalog33 record joined through goods.Catalog33_ID.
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
        /// Level names come from Catalog331 to Catalog338.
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
        /// Copied from the Catalog34 record joined through goods.Catalog34_ID.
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
        /// Level names come from Catalog341 to Catalog348.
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

        /// <summary>
        /// Copied from the buyer's zone row.
        /// </summary>
        public long? Zone_TreeDeep1ID { get; set; }
        public long? Zone_TreeDeep2ID { get; set; }
        public long? Zone_TreeDeep3ID { get; set; }
        public long? Zone_TreeDeep4ID { get; set; }
        public long? Zone_TreeDeep5ID { get; set; }
        public long? Zone_TreeDeep6ID { get; set; }
        public long? Zone_TreeDeep7ID { get; set; }
        public long? Zone_TreeDeep8ID { get; set; }

        /// <summary>
        /// Level names come from Zone1 to Zone8.
        /// </summary>
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep1Name { get; set; }
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep2Name { get; set; }
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep3Name { get; set; }
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep4Name { get; set; }
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep5Name { get; set; }
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep6Name { get; set; }
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep7Name { get; set; }
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep8Name { get; set; }

        /// <summary>
        /// Copied from the buyer class reached through buyer.BuyerClass_ID.
        /// </summary>
        public long? BuyerClass_TreeDeep1ID { get; set; }
        public long? BuyerClass_TreeDeep2ID { get; set; }
        public long? BuyerClass_TreeDeep3ID { get; set; }
        public long? BuyerClass_TreeDeep4ID { get; set; }
        public long? BuyerClass_TreeDeep5ID { get; set; }
        public long? BuyerClass_TreeDeep6ID { get; set; }
        public long? BuyerClass_TreeDeep7ID { get; set; }
        public long? BuyerClass_TreeDeep8ID { get; set; }

        /// <summary>
        /// Level names come from BuyerClass1 to BuyerClass8.
        /// </summary>
        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep1Name { get; set; }
        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep2Name { get; set; }
        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep3Name { get; set; }
        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep4Name { get; set; }
        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep5Name { get; set; }
        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep6Name { get; set; }
        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep7Name { get; set; }
        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep8Name { get; set; }
    }
}
