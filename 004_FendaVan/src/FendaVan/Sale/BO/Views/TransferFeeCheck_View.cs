/*
 * Builds the transfer fee settlement report view. Each TransferFeeCheckOut header is left-joined
 * to its summed quantities and fee per load time and buyer, to its adjustment and paid amounts,
 * and to its sales department plus the department rows named by its eight TreeDeep IDs. Joins and
 * plain columns go through DQueryDom. After Build, raw SQL expressions are appended to the
 * SelectDom for the formatted date, the settlement amount and all department columns. The
 * properties below carry the column aliases, so renaming either side breaks the mapping.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.SqlDoms;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.Utils;
using FendaVan.WebPluginFramework;
using Forks.Utils.Data;
using FendaVan.Sale.BO;
using FendaVan.WPFFrameworks;
using Forks.EnterpriseServices.DataForm;
using FendaVan.WPFFrameworks.NameValueTemplate;

namespace FendaVan.Sale.BO.Views
{
    [DFClass]
    [LogicName("运费结算表_视图"), MapToView]
    public class TransferFeeCheck_View : ICreateView
    {
        #region ICreateView 成员
        public ISqlDom CreateView()
        {
            JoinAlias table = new JoinAlias(typeof(TransferFeeCheckOut));
            // Explicit aliases are needed because the raw expressions appended after Build refer
            // to these department tables by their alias names.
            JoinAlias dept = new JoinAlias("dept", typeof(Dept));
            JoinAlias depttr1 = new JoinAlias("Dept1", typeof(Dept));
            JoinAlias depttr2 = new JoinAlias("Dept2", typeof(Dept));
            JoinAlias depttr3 = new JoinAlias("Dept3", typeof(Dept));
            JoinAlias depttr4 = new JoinAlias("Dept4", typeof(Dept));
            JoinAlias depttr5 = new JoinAlias("Dept5", typeof(Dept));
            JoinAlias depttr6 = new JoinAlias("Dept6", typeof(Dept));
            JoinAlias depttr7 = new JoinAlias("Dept7", typeof(Dept));
            JoinAlias depttr8 = new JoinAlias("Dept8", typeof(Dept));
            // feeDetail and adMoney are likewise referenced by name in the raw BillDate and
            // CheckOutMoney expressions.
            JoinAlias feeDetail = new JoinAlias("feeDetail", typeof(TransferFeeCheck_Sum_View));
            JoinAlias adMoney = new JoinAlias("adMoney", typeof(TransferFeeCheck_AdjustmentMoney_View));
            DQueryDom query = new DQueryDom(table);
            // A header whose summed rows span several load times or buyers appears once per such
            // row. A header with none still appears, with null totals.
            query.From.AddJoin(JoinType.Left, new DQDmoSource(feeDetail), DQCondition.EQ(feeDetail, "TransferFeeCheckOut_ID", table, "ID"));
            // The adjustment view has one row per header, so this join does not add rows.
            query.From.AddJoin(JoinType.Left, new DQDmoSource(adMoney), DQCondition.EQ(table, "ID", adMoney, "TransferFeeCheckOut_ID"));
            // Left join: a header with a null Dept_ID keeps its row and gets null department
            // columns.
            query.From.AddJoin(JoinType.Left, new DQDmoSource(dept), DQCondition.EQ(table, "Dept_ID", dept, "ID"));
            // Each TreeDeepN ID on the department row is joined to its own Dept copy to fetch that
            // level's name. A null ID leaves that name null.
            query.From.AddJoin(JoinType.Left, new DQDmoSource(depttr1), DQCondition.EQ(dept, "TreeDeep1ID", depttr1, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(depttr2), DQCondition.EQ(dept, "TreeDeep2ID", depttr2, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(depttr3), DQCondition.EQ(dept, "TreeDeep3ID", depttr3, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(depttr4), DQCondition.EQ(dept, "TreeDeep4ID", depttr4, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(depttr5), DQCondition.EQ(dept, "TreeDeep5ID", depttr5, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(depttr6), DQCondition.EQ(dept, "TreeDeep6ID", depttr6, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(depttr7), DQCondition.EQ(dept, "TreeDeep7ID", depttr7, "ID"));
            query.From.AddJoin(JoinType.Left, new DQDmoSource(depttr8), DQCondition.EQ(dept, "TreeDeep8ID", depttr8, "ID"));
            // These header fields are taken as they are, each keeping its column name as its
            // alias.
            foreach (string columnName in new string[] { "AccountingUnit_ID", "CarMaster", "Car_ID", "Car_Number", "Labels", "BillState", "DriverTel" })
            {
                query.Columns.Add(DQSelectColumn.Field(columnName, table));
            }
            // The header's BillDate is exposed as Date. The BillDate alias is reused below for the
            // formatted LoadTime string.
            query.Columns.Add(DQSelectColumn.Field("BillDate", "Date"));
            query.Columns.Add(DQSelectColumn.Field("ID", table, "TransferFeeCheckOut_ID"));
            // Quantities, load time, buyer and fee come from the grouped Sum view row.
            query.Columns.Add(DQSelectColumn.Field("MainUnitNum", feeDetail));
            query.Columns.Add(DQSelectColumn.Field("LoadTime", feeDetail));
            query.Columns.Add(DQSelectColumn.Field("Buyer_Name", feeDetail));
            query.Columns.Add(DQSelectColumn.Field("UnitNum", feeDetail));
            query.Columns.Add(DQSelectColumn.Field("TransferFeeMoney", feeDetail));
            // Only AlreadyPayMoney is taken as a column; AdjustmentMoney enters only through
            // CheckOutMoney.
            query.Columns.Add(DQSelectColumn.Field("AlreadyPayMoney", adMoney));
            // Build yields the SelectDom, so raw column expressions can be appended to the
            // generated select.
            SelectDom selectDom =query.Build(DbProviderType.SqlClient, DbmsType.SqlServer);
            // SQL Server style 23 formats the value as yyyy-mm-dd, and nvarchar(10) holds just
            // that date part, dropping the time.
            selectDom.Columns.AddExpression("Convert(nvarchar(10),feeDetail.LoadTime,23)", "BillDate");
            // isnull makes a missing side count as 0. A fee of 100 with no adjustment row gives
            // 100, a fee of 100 with an adjustment of -20 gives 80, and both missing gives 0.
            selectDom.Columns.AddExpression("isnull(feeDetail.TransferFeeMoney,0)+isnull(adMoney.AdjustmentMoney,0)", "CheckOutMoney");
            // Department columns are added as raw SQL whose aliases match the Dept_ properties.
            selectDom.Columns.AddExpression("Dept.ID", "Dept_ID");
            selectDom.Columns.AddExpression("Dept.Name", "Dept_Name");
            selectDom.Columns.AddExpression("Dept.Depth", "Dept_Depth");
            // Names of the eight tree levels; a level whose ID is null yields a null name.
            selectDom.Columns.AddExpression("Dept1.Name", "Dept_TreeDeep1Name");
            selectDom.Columns.AddExpression("Dept2.Name", "Dept_TreeDeep2Name");
            selectDom.Columns.AddExpression("Dept3.Name", "Dept_TreeDeep3Name");
            selectDom.Columns.AddExpression("Dept4.Name", "Dept_TreeDeep4Name");
            selectDom.Columns.AddExpression("Dept5.Name", "Dept_TreeDeep5Name");
            selectDom.Columns.AddExpression("Dept6.Name", "Dept_TreeDeep6Name");
            selectDom.Columns.AddExpression("Dept7.Name", "Dept_TreeDeep7Name");
            selectDom.Columns.AddExpression("Dept8.Name", "Dept_TreeDeep8Name");
            // The level IDs are read straight from the department row, so they are filled even
            // when the joined level row is missing.
            selectDom.Columns.AddExpression("Dept.TreeDeep1ID", "Dept_TreeDeep1ID");
            selectDom.Columns.AddExpression("Dept.TreeDeep2ID", "Dept_TreeDeep2ID");
            selectDom.Columns.AddExpression("Dept.TreeDeep3ID", "Dept_TreeDeep3ID");
            selectDom.Columns.AddExpression("Dept.TreeDeep4ID", "Dept_TreeDeep4ID");
            selectDom.Columns.AddExpression("Dept.TreeDeep5ID", "Dept_TreeDeep5ID");
            selectDom.Columns.AddExpression("Dept.TreeDeep6ID", "Dept_TreeDeep6ID");
            selectDom.Columns.AddExpression("Dept.TreeDeep7ID", "Dept_TreeDeep7ID");
            selectDom.Columns.AddExpression("Dept.TreeDeep8ID", "Dept_TreeDeep8ID");
            return selectDom;
        }
        #endregion

        #region 属性
        /// <summary>
        /// 结算金额
        /// </summary>
        public Money<金额>? TransferFeeMoney { get; set; }
        /// <summary>
        /// Summed over the union rows of one settlement, load time and buyer.
        /// </summary>
        [LogicName("计价数量")]
        public Money<decimal>? UnitNum { get; set; }
        [LogicName("单据状态")]
        public NamedValue<单据状态> BillState { get; set; }
        //单据日期
        [LogicName("单据日期")]
        public DateTime? Date { get; set; }
        /// <summary>
        /// 结算单
        /// </summary>
        public long TransferFeeCheckOut_ID { get; set; }
        /// <summary>
        /// 会计单位
        /// </summary>
        [LogicName("会计单位")]
        public long? AccountingUnit_ID { get; set; }
        /// <summary>
        /// 会计单位名称
        /// </summary>
        [Join("AccountingUnit_ID", "ID")]
        [ReferenceTo(typeof(AccountingUnit), "Name")]
        [LogicName("会计单位")]
        public string AccountingUnit_Name { get; set; }
        /// <summary>
        /// 会计单位组织。
        /// </summary>
        [Join("AccountingUnit_ID", "ID")]
        [ReferenceTo(typeof(AccountingUnit), "Organization_ID")]
        public long? AccountingUnit_Organization_ID { get; set; }
        /// <summary>
        /// 车主
        /// </summary>
        [LogicName("车主")]
        public string CarMaster { get; set; }
        /// <summary>
        /// 发货日期
        /// </summary>
        [LogicName("发货日期")]
        public DateTime LoadTime { get; set; }
        /// <summary>
        /// 购货客户
        /// </summary>
        [LogicName("购货客户")]
        public string Buyer_Name { get; set; }
        /// <summary>
        /// 运输车辆
        /// </summary>
        [LogicName("车牌号")]
        public long? Car_ID { get; set; }
        /// <summary>
        /// 运输车辆名称
        /// </summary>
        [Join("Car_ID", "ID")]
        [ReferenceTo(typeof(Car), "Name")]
        [LogicName("车牌号")]
        public string Car_Name { get; set; }
        /// <summary>
        /// 车牌号（手输）
        /// </summary>
        [LogicName("车牌号")]
        public string Car_Number { get; set; }
        /// <summary>
        /// 标签
        /// </summary>
        [LogicName("标签")]
        public string Labels { get; set; }
        /// <summary>
        /// 司机电话
        /// </summary>
        [LogicName("司机电话")]
        public string DriverTel { get; set; }
        /// <summary>
        /// 摘要
        /// </summary>
        [Join("TransferFeeCheckOut_ID", "ID")]
        [ReferenceTo(typeof(TransferFeeCheckOut), "Remark")]
        [LogicName("摘要")]
        public string Remark { get; set; }
        /// <summary>
        /// 应结算金额
        /// </summary>
        [LogicName("应结算金额")]
        public Money<金额>? CheckOutMoney { get; set; }
        /// <summary>
        /// 已付金额
        /// </summary>
        [LogicName("已付金额")]
        public Money<金额>? AlreadyPayMoney { get; set; }
        /// <summary>
        /// 销售部门ID
        /// </summary>
        [DFPrompt("销售部门")]
        [LogicName("销售部门ID")]
        public long? Dept_ID { get; set; }
        /// <summary>
        /// 销售部门名称
        /// </summary>
        [LogicName("销售部门")]
        public string Dept_Name { get; set; }
        /// <summary>
        /// 销售部门组织
        /// </summary>
        [Join("Dept_ID", "ID")]
        [ReferenceTo(typeof(Dept), "Organization_ID")]
        public long? Dept_Organization_ID { get; set; }
        /// <summary>
        /// Summed the same way as UnitNum.
        /// </summary>
        public Money<decimal>? MainUnitNum { get; set; }
        /// <summary>
        /// Holds LoadTime formatted as a yyyy-mm-dd string, not the header's own BillDate, which is
        /// mapped to Date.
        /// </summary>
        [LogicName("发货日期")]
        public string BillDate { get; set; }
        /// <summary>
        /// Tree level IDs copied from the department row; each pairs with the name of the same
        /// number below.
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
        /// Each level name comes from the Dept copy joined on the tree ID of the same number.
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
        #endregion
    }
}
