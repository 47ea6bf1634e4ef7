namespace QUASALIA.Report.BO.Views
{
    using System;
    using Forks.EnterpriseServices;
    using Forks.EnterpriseServices.DataForm;
    using Forks.EnterpriseServices.DomainObjects2;
    using Forks.Utils;
    using FendaVan.Sale;
    using FendaVan.Sale.BL;
    using FendaVan.Sale.BO;
    using FendaVan.Sale.MoneyTemplate;
    using FendaVan.Sale.NamedValueTemplate;
    using FendaVan.WebPluginFramework;
    using FendaVan.WPFFrameworks;
    using FendaVan.WPFFrameworks.NameValueTemplate;

    // 通过单位销售分销_视图
    [Forks.EnterpriseServices.DataForm.DFClass]
    [MapToView]
    [Forks.EnterpriseServices.LogicName("单位销售分销_视图(报表模块)")]
    public class UnitSaleAnalyse_View : ICreateUnionView
    {
        /// <summary>
        /// 销售报价
        /// </summary>
        [LogicName("销售报价")]
        [DFPrompt("销售净价")]
        public Money<decimal>? SaleOfferPrice { get; set; }

        /// <summary>
        /// 运费单价，有时场会要求在报表中统计运费
        /// </summary>
        [LogicName("运费单价")]
        [DFPrompt("价内费用")]
        public Money<decimal>? ShareExpense { get; set; }

        /// <summary>
        /// 引用帐单字段
        /// </summary>
        [LogicName("帐单类型")]
        public NamedValue<帐单类型> AccountBillType { get; set; }

        /// <summary>
        /// 费用差额处理货送：定义税后底价（要求客户不能低于底价销售）
        /// </summary>
        [LogicName("销售底价")]
        public Money<decimal>? BasePrice_Price { get; set; }

        /// <summary>
        /// 为比金额处理用，如保底交易利润 = 底价金额-标准金额
        /// </summary>
        [LogicName("底价金额")]
        public Money<金额>? BasePrice_Money { get; set; }

        /// <summary>
        /// 如实际交易利润 = 标准金额-差异金额
        /// </summary>
        [LogicName("差异金额")]
        public Money<金额>? DiffMoney { get; set; }

        /// <summary>
        /// 不含税单价，经销模式
        /// </summary>
        [LogicName("不含税单价")]
        public Money<decimal>? NotInclude_TaxPrice { get; set; }

        /// <summary>
        /// 不含税金额，经销模式
        /// </summary>
        [LogicName("不含税金额")]
        public Money<金额>? NotInclude_TaxMoney { get; set; }

        #region 根上面帐单的清单辅助字段
        /// <summary>
        /// 帐单ID
        /// </summary>
        [LogicName("帐单号")]
        public long? AccountBill_ID { get; set; }

        /// <summary>
        /// 合同外键
        /// </summary>
        [LogicName("合同号")]
        public long? Contract_ID { get; set; }

        /// <summary>
        /// 会计单位
        /// </summary>
        [LogicName("会计单位ID")]
        [DFPrompt("会计单位")]
        public long? AccountingUnit_ID { get; set; }

        /// <summary>
        /// 会计单位
        /// </summary>
        [LogicName("会计单位")]
        public string AccountingUnit_Name { get; set; }

        /// <summary>
        /// 送货员ID
        /// </summary>
        [LogicName("送货人员")]
        public long? Staff_ID2 { get; set; }

        /// <summary>
        /// 送货员姓名
        /// </summary>
        [LogicName("送货人员")]
        public string Staff_Name2 { get; set; }

        /// <summary>
        /// 司机ID
        /// </summary>
        [LogicName("司机ID")]
        [DFPrompt("司机")]
        public long? Staff_ID3 { get; set; }

        /// <summary>
        /// 司机姓名
        /// </summary>
        [DFPrompt("司机")]
        public string Staff_Name3 { get; set; }

        /// <summary>
        /// 运输车辆
        /// </summary>
        [LogicName("运输车辆")]
        [DFPrompt("车辆")]
        public long? Car_ID { get; set; }

        /// <summary>
        /// 运输车辆
        /// </summary>
        [LogicName("运输车辆")]
        public string Car_Name { get; set; }
        #endregion 根上面帐单的清单辅助字段.
        #region 基础属性：索引常用字段
        /// <summary>
        /// 会计单位所属机构
        /// </summary>
        [LogicName("会计单位所属机构")]
        public long? AccountingUnit_Organization_ID { get; set; }

        /// <summary>
        /// 金额审核状态（只参考：“金额审核后”）
        /// </summary>
        [LogicName("帐单状态")]
        public NamedValue<单据状态> BillState { get; set; }

        /// <summary>
        /// 用于标识历史单据，单据有两种标识方式（按名称，按类型）
        /// </summary>
        [LogicName("单据类型")]
        public long? SystemSign_ID { get; set; }

        /// <summary>
        /// 用于标识历史单据，单据有两种标识方式（按名称，按类型）
        /// </summary>
        [LogicName("单据类型")]
        [Join("SystemSign_ID", "ID")]
        [ReferenceTo(typeof(SystemSign), "Name")]
        public string SystemSign_Name { get; set; }

        /// <summary>
        /// 对应的单据系统标识
        /// </summary>
        [LogicName("系统标识所属机构")]
        [Join("SystemSign_ID", "ID")]
        [ReferenceTo(typeof(SystemSign), "Organization_ID")]
        public long? SystemSign_Organization_ID { get; set; }

        /// <summary>
        /// 订货日期
        /// </summary>
        [LogicName("创建时间")]
        public DateTime? CreateDate { get; set; }

        /// <summary>
        /// 订货日期的年月日值
        /// </summary>
        [LogicName("创建时间的日期")]
        public string DayOfCreateDate { get; set; }

        /// <summary>
        /// 订货日期的年月值
        /// </summary>
        [LogicName("创建时间的月份")]
        public string MonthOfCreateDate { get; set; }

        /// <summary>
        /// 订货日期
        /// </summary>
        [LogicName("订货时间")]
        public DateTime? OrderTime { get; set; }

        /// <summary>
        /// 订货日期的年月日值
        /// </summary>
        [LogicName("订货时间的日期")]
        public string DayOfOrderTime { get; set; }

        /// <summary>
        /// 订货日期的年月值
        /// </summary>
        [LogicName("订货时间的月份")]
        public string MonthOfOrderTime { get; set; }

        /// <summary>
        /// 订货日期
        /// </summary>
        [LogicName("到货时间")]
        public DateTime? ArriveTime { get; set; }

        /// <summary>
        /// 订货日期的年月日值
        /// </summary>
        [LogicName("到货时间的日期")]
        public string DayOfArriveTime { get; set; }

        /// <summary>
        /// 订货日期的年月值
        /// </summary>
        [LogicName("到货时间的月份")]
        public string MonthOfArriveTime { get; set; }

        /// <summary>
        ///入账日期
        /// </summary>
        [LogicName("入帐时间")]
        public DateTime? EntryTime { get; set; }

        /// <summary>
        ///入账日期的年月日值
        /// </summary>
        [LogicName("入帐时间的日期")]
        [DFPrompt("每日")]
        public string DayOfEntryTime { get; set; }

        /// <summary>
        ///入账日期的年月值
        /// </summary>
        [LogicName("入帐时间的月份")]
        [DFPrompt("每月")]
        public string MonthOfEntryTime { get; set; }

        /// <summary>
        ///入账日期的年月值
        /// </summary>
        [LogicName("入帐时间的年份")]
        [DFPrompt("每年")]
        public string YearOfEntryTime { get; set; }

        /// <summary>
        ///入账日期的周区间
        /// </summary>
        [LogicName("入帐时间的周区间")]
        [DFPrompt("每周")]
        public string WeekOfEntryTime { get; set; }

        /// <summary>
        /// 发货日期
        /// </summary>
        [LogicName("发货时间")]
        public DateTime? LoadTime { get; set; }

        /// <summary>
        /// 发货日期的年月日值
        /// </summary>
        [LogicName("发货时间的日期")]
        public string DayOfLoadTime { get; set; }

        /// <summary>
        /// 发货日期的年月值
        /// </summary>
        [LogicName("发货时间的月份")]
        public string MonthOfLoadTime { get; set; }
        #endregion

        #region 特别属性（属于冗余属性：重要数据的再整理）

        /// <summary>
        /// 订单外键
        /// </summary>
        [LogicName("订单号")]
        public long? Order_ID { get; set; }

        /// <summary>
        /// 订单类型：-1：返回单、0:普通型、1：赠送、2：捆绑、3：临时帐
        /// </summary>
        [LogicName("订单类型")]
        public NamedValue<订单类型>? OrderType { get; set; }

        /// <summary>
        /// 送货地址
        /// </summary>
        [LogicName("送货地址")]
        public string DeliverAddress { get; set; }

        /// <summary>
        /// 出库单号
        /// </summary>
        [LogicName("出库单号")]
        public long? SaleOutStore_ID { get; set; }

        /// <summary>
        /// 出库单类型：-1：返回单、0:普通型、1：赠送、2：捆绑、3：临时帐
        /// </summary>
        [LogicName("出库单类型")]
        public NamedValue<出库单类型>? SaleOutStoreType { get; set; }

        /// <summary>
        /// 仓库
        /// </summary>
        [LogicName("仓库ID")]
        [DFPrompt("仓库")]
        public long? Store_ID { get; set; }

        /// <summary>
        /// 仓库编码
        /// </summary>
        [LogicName("仓库编号")]
        public string Store_Code { get; set; }

        /// <summary>
        /// 仓库名称
        /// </summary>
        [LogicName("仓库名称")]
        public string Store_Name { get; set; }

        /// <summary>
        /// 对应仓库的权限组织
        /// </summary>
        [LogicName("仓库组织")]
        public long? Store_Organization_ID { get; set; }

        /// <summary>
        /// 销售部门
        /// </summary>
        [LogicName("销售部门ID")]
        [DFPrompt("销售部门")]
        public long? Dept_ID { get; set; }

        /// <summary>
        /// 销售部门
        /// </summary>
        [LogicName("销售部门")]
        public string Dept_Name { get; set; }

        /// <summary>
        /// 销售地区
        /// </summary>
        [LogicName("销售地区ID")]
        [DFPrompt("销售地区")]
        public long? Zone_ID { get; set; }

        /// <summary>
        /// 销售地区
        /// </summary>
        [LogicName("销售地区")]
        public string Zone_Name { get; set; }

        /// <summary>
        /// 客户分类
        /// </summary>
        [LogicName("客户分类ID")]
        [DFPrompt("客户分类")]
        public long? BuyerClass_ID { get; set; }

        /// <summary>
        /// 客户分类
        /// </summary>
        [LogicName("客户分类")]
        public string BuyerClass_Name { get; set; }

        /// <summary>
        /// 销售人员：参考单据主表
        /// </summary>
        [LogicName("销售人员ID")]
        [DFPrompt("销售人员")]
        public long? Staff_ID { get; set; }

        /// <summary>
        /// 销售人员
        /// </summary>
        [LogicName("销售人员")]
        public string Staff_Name { get; set; }

        /// <summary>
        /// 销售人员对应的权限组织串
        /// </summary>
        [Join("Staff_ID", "ID")]
        [ReferenceTo(typeof(Staff), "Organization_ID")]
        public long? Staff_Organization_ID { get; set; }

        /// <summary>
        /// 往来单位（购货单位）
        /// </summary>
        [LogicName("往来客户")]
        public long? HeadOffice_ID { get; set; }

        /// <summary>
        /// 往来单位（购货单位）
        /// </summary>
        [LogicName("往来客户")]
        [Join("HeadOffice_ID", "ID")]
        [ReferenceTo(typeof(HeadOffice), "Name")]
        public string HeadOffice_Name { get; set; }

        /// <summary>
        /// 往来单位（购货单位）
        /// </summary>
        [LogicName("往来客户编号")]
        [Join("HeadOffice_ID", "ID")]
        [ReferenceTo(typeof(HeadOffice), "Code")]
        public string HeadOffice_Code { get; set; }

        /// <summary>
        /// 往来单位
        /// </summary>
        [LogicName("往来客户权限树")]
        [Join("HeadOffice_ID", "ID")]
        [ReferenceTo(typeof(HeadOffice), "Organization_ID")]
        public long? HeadOffice_Organization_ID { get; set; }

        /// <summary>
        /// 购货客户
        /// </summary>
        [LogicName("${购货客户}ID")]
        [DFPrompt("${购货客户}")]
        public long? Buyer_ID { get; set; }

        /// <summary>
        /// 购货客户
        /// </summary>
        [LogicName("${购货客户}编号")]
        public string Buyer_Code { get; set; }

        /// <summary>
        /// 购货客户
        /// </summary>
        [LogicName("${购货客户}名称")]
        public string Buyer_Name { get; set; }

        /// <summary>
        /// 客户分类
        /// </summary>
        [LogicName("${购货客户}组织")]
        public long? Buyer_Organization_ID { get; set; }

        /// <summary>
        /// 存货分类
        /// </summary>
        [LogicName("存货分类ID")]
        [DFPrompt("存货分类")]
        public long? GoodsClass_ID { get; set; }

        /// <summary>
        /// 存货分类
        /// </summary>
        [LogicName("存货分类")]
        public string GoodsClass_Name { get; set; }

        /// <summary>
        /// 存货
        /// </summary>
        [LogicName("存货ID")]
        [DFPrompt("存货")]
        public long? Goods_ID { get; set; }

        /// <summary>
        /// 存货编码
        /// </summary>
        [LogicName("存货编号")]
        public string Goods_Code { get; set; }

        /// <summary>
        /// 存货名称
        /// </summary>
        [LogicName("存货名称")]
        public string Goods_Name { get; set; }

        /// <summary>
        /// Name of the goods' secondary unit. It is read together with SecondaryUnit1Num, which
        /// holds the quantity counted in this unit, while Unit names the quoting unit used by
        /// UnitNum.
        /// </summary>
        [LogicName("辅单位")]
        public string Goods_SecondaryUnit1 { get; set; }

        /// <summary>
        /// 订货存货名称（动态显示）
        /// </summary>
        [LogicName("存货显示名称")]
        [Join("Goods_ID", "ID")]
        [ReferenceTo(typeof(Goods), "DisplayName")]
        public string Goods_DisplayName { get; set; }

        /// <summary>
        /// 存货的单位字段（注意：存货数量有Money类型的）
        /// </summary>
        [LogicName("报价单位")]
        public string Unit { get; set; }

        /// <summary>
        /// 存货规格
        /// </summary>
        [LogicName("规格")]
        public string Goods_Type { get; set; }

        /// <summary>
        /// 订货税率
        /// </summary>
        [LogicName("税率")]
        public Money<税率>? Goods_TaxRate { get; set; }

        /// <summary>
        /// 主单位数量：参与统计
        /// </summary>
        public Money<decimal>? MainUnitNum { get; set; }

        /// <summary>
        /// 报价数量：参与统计
        /// </summary>
        [LogicName("报价数量")]
        public Money<decimal>? UnitNum { get; set; }

        /// <summary>
        /// 二级单位数量：参与统计
        /// </summary>
        [LogicName("辅单位数量")]
        public Money<decimal>? SecondaryUnit1Num { get; set; }

        /// <summary>
        /// 报价价格
        /// </summary>
        [LogicName("价格")]
        public Money<decimal>? Price { get; set; }

        /// <summary>
        /// 报价金额
        /// </summary>
        [LogicName("金额")]
        public Money<金额>? Money { get; set; }

        /// <summary>
        /// 折扣
        /// </summary>
        [LogicName("折扣")]
        public Money<decimal>? Rebate { get; set; }

        /// <summary>
        /// 折扣后金额
        /// </summary>
        [LogicName("折扣后金额")]
        public Money<金额>? RebatedMoney { get; set; }

        /// <summary>
        /// 工艺描述
        /// </summary>
        [LogicName("工艺描述")]
        public string TechnicalDescribe { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [LogicName("备注")]
        public string Remark { get; set; }

        /// <summary>
        /// 整单自由备注-摘要
        /// </summary>
        [LogicName("单据备注")]
        [DFPrompt("摘要")]
        public string BillRemark { get; set; }
        #endregion

        #region 存货对应的自有属性

        /// <summary>
        /// 存货品牌ID
        /// </summary>
        [LogicName("存货品牌ID")]
        [DFPrompt("存货品牌")]
        public long? Catalog33_ID { get; set; }

        /// <summary>
        /// 存货品牌的拼音缩写（冗余）
        /// </summary>
        public string Catalog33_Spell { get; set; }

        /// <summary>
        /// 字段品牌名称
        /// </summary>
        [LogicName("存货品牌名称")]
        [DFPrompt("存货品牌")]
        public string Catalog33_Name { get; set; }

        /// <summary>
        /// 产品线ID
        /// </summary>
        [LogicName("产品线ID")]
        [DFPrompt("产品线")]
        public long? Catalog34_ID { get; set; }

        /// <summary>
        /// 产品线的拼音缩写（冗余）
        /// </summary>
        public string Catalog34_Spell { get; set; }

        /// <summary>
        /// 产品线名称
        /// </summary>
        [LogicName("产品线名称")]
        [DFPrompt("产品线")]
        public string Catalog34_Name { get; set; }

        /// <summary>
        /// 车辆电话
        /// </summary>
        [LogicName("车辆电话")]
        public string DriverTel { get; set; }
        #endregion
        #region TreeDeep：返回的加载了TreeDeep的字段

        /// <summary>
        /// 销售部门TreeDeep
        /// </summary>
        public long? Dept_TreeDeep1ID { get; set; }
        /// <summary>
        /// 销售部门TreeDeep
        /// </summary>
        public long? Dept_TreeDeep2ID { get; set; }
        /// <summary>
        /// 销售部门TreeDeep
        /// </summary>
        public long? Dept_TreeDeep3ID { get; set; }
        /// <summary>
        /// 销售部门TreeDeep
        /// </summary>
        public long? Dept_TreeDeep4ID { get; set; }
        /// <summary>
        /// 销售部门TreeDeep
        /// </summary>
        public long? Dept_TreeDeep5ID { get; set; }
        /// <summary>
        /// 销售部门TreeDeep
        /// </summary>
        public long? Dept_TreeDeep6ID { get; set; }
        /// <summary>
        /// 销售部门TreeDeep
        /// </summary>
        public long? Dept_TreeDeep7ID { get; set; }
        /// <summary>
        /// 销售部门TreeDeep
        /// </summary>
        public long? Dept_TreeDeep8ID { get; set; }
        /// <summary>
        /// 销售部门TreeDeep
        /// </summary>
        [LogicName("销售部门")]
        public string Dept_TreeDeep1Name { get; set; }
        /// <summary>
        /// 销售部门TreeDeep
        /// </summary>
        [LogicName("销售部门")]
        public string Dept_TreeDeep2Name { get; set; }
        /// <summary>
        /// 销售部门TreeDeep
        /// </summary>
        [LogicName("销售部门")]
        public string Dept_TreeDeep3Name { get; set; }
        /// <summary>
        /// 销售部门TreeDeep
        /// </summary>
        [LogicName("销售部门")]
        public string Dept_TreeDeep4Name { get; set; }
        /// <summary>
        /// 销售部门TreeDeep
        /// </summary>
        [LogicName("销售部门")]
        public string Dept_TreeDeep5Name { get; set; }
        /// <summary>
        /// 销售部门TreeDeep
        /// </summary>
        [LogicName("销售部门")]
        public string Dept_TreeDeep6Name { get; set; }
        /// <summary>
        /// 销售部门TreeDeep
        /// </summary>
        [LogicName("销售部门")]
        public string Dept_TreeDeep7Name { get; set; }
        /// <summary>
        /// 销售部门TreeDeep
        /// </summary>
        [LogicName("销售部门")]
        public string Dept_TreeDeep8Name { get; set; }
        /// <summary>
        /// 存货分类TreeDeep
        /// </summary>
        public long? GoodsClass_TreeDeep1ID { get; set; }
        /// <summary>
        /// 存货分类TreeDeep
        /// </summary>
        public long? GoodsClass_TreeDeep2ID { get; set; }
        /// <summary>
        /// 存货分类TreeDeep
        /// </summary>
        public long? GoodsClass_TreeDeep3ID { get; set; }
        /// <summary>
        /// 存货分类TreeDeep
        /// </summary>
        public long? GoodsClass_TreeDeep4ID { get; set; }
        /// <summary>
        /// 存货分类TreeDeep
        /// </summary>
        public long? GoodsClass_TreeDeep5ID { get; set; }
        /// <summary>
        /// 存货分类TreeDeep
        /// </summary>
        public long? GoodsClass_TreeDeep6ID { get; set; }
        /// <summary>
        /// 存货分类TreeDeep
        /// </summary>
        public long? GoodsClass_TreeDeep7ID { get; set; }
        /// <summary>
        /// 存货分类TreeDeep
        /// </summary>
        public long? GoodsClass_TreeDeep8ID { get; set; }
        /// <summary>
        /// 存货分类TreeDeep
        /// </summary>
        [LogicName("存货分类")]
        public string GoodsClass_TreeDeep1Name { get; set; }
        /// <summary>
        /// 存货分类TreeDeep
        /// </summary>
        [LogicName("存货分类")]
        public string GoodsClass_TreeDeep2Name { get; set; }
        /// <summary>
        /// 存货分类TreeDeep
        /// </summary>
        [LogicName("存货分类")]
        public string GoodsClass_TreeDeep3Name { get; set; }
        /// <summary>
        /// 存货分类TreeDeep
        /// </summary>
        [LogicName("存货分类")]
        public string GoodsClass_TreeDeep4Name { get; set; }
        /// <summary>
        /// 存货分类TreeDeep
        /// </summary>
        [LogicName("存货分类")]
        public string GoodsClass_TreeDeep5Name { get; set; }
        /// <summary>
        /// 存货分类TreeDeep
        /// </summary>
        [LogicName("存货分类")]
        public string GoodsClass_TreeDeep6Name { get; set; }
        /// <summary>
        /// 存货分类TreeDeep
        /// </summary>
        [LogicName("存货分类")]
        public string GoodsClass_TreeDeep7Name { get; set; }
        /// <summary>
        /// 存货分类TreeDeep
        /// </summary>
        [LogicName("存货分类")]
        public string GoodsClass_TreeDeep8Name { get; set; }
        /// <summary>
        /// 客户分类TreeDeep
        /// </summary>
        public long? BuyerClass_TreeDeep1ID { get; set; }
        /// <summary>
        /// 客户分类TreeDeep
        /// </summary>
        public long? BuyerClass_TreeDeep2ID { get; set; }
        /// <summary>
        /// 客户分类TreeDeep
        /// </summary>
        public long? BuyerClass_TreeDeep3ID { get; set; }
        /// <summary>
        /// 客户分类TreeDeep
        /// </summary>
        public long? BuyerClass_TreeDeep4ID { get; set; }
        /// <summary>
        /// 客户分类TreeDeep
        /// </summary>
        public long? BuyerClass_TreeDeep5ID { get; set; }
        /// <summary>
        /// 客户分类TreeDeep
        /// </summary>
        public long? BuyerClass_TreeDeep6ID { get; set; }
        /// <summary>
        /// 客户分类TreeDeep
        /// </summary>
        public long? BuyerClass_TreeDeep7ID { get; set; }
        /// <summary>
        /// 客户分类TreeDeep
        /// </summary>
        public long? BuyerClass_TreeDeep8ID { get; set; }
        /// <summary>
        /// 客户分类TreeDeep
        /// </summary>
        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep1Name { get; set; }
        /// <summary>
        /// 客户分类TreeDeep
        /// </summary>
        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep2Name { get; set; }
        /// <summary>
        /// 客户分类TreeDeep
        /// </summary>
        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep3Name { get; set; }
        /// <summary>
        /// 客户分类TreeDeep
        /// </summary>
        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep4Name { get; set; }
        /// <summary>
        /// 客户分类TreeDeep
        /// </summary>
        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep5Name { get; set; }
        /// <summary>
        /// 客户分类TreeDeep
        /// </summary>
        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep6Name { get; set; }
        /// <summary>
        /// 客户分类TreeDeep
        /// </summary>
        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep7Name { get; set; }
        /// <summary>
        /// 客户分类TreeDeep
        /// </summary>
        [LogicName("客户分类")]
        public string BuyerClass_TreeDeep8Name { get; set; }
        /// <summary>
        /// 销售地区TreeDeep
        /// </summary>
        public long? Zone_TreeDeep1ID { get; set; }
        /// <summary>
        /// 销售地区TreeDeep
        /// </summary>
        public long? Zone_TreeDeep2ID { get; set; }
        /// <summary>
        /// 销售地区TreeDeep
        /// </summary>
        public long? Zone_TreeDeep3ID { get; set; }
        /// <summary>
        /// 销售地区TreeDeep
        /// </summary>
        public long? Zone_TreeDeep4ID { get; set; }
        /// <summary>
        /// 销售地区TreeDeep
        /// </summary>
        public long? Zone_TreeDeep5ID { get; set; }
        /// <summary>
        /// 销售地区TreeDeep
        /// </summary>
        public long? Zone_TreeDeep6ID { get; set; }
        /// <summary>
        /// 销售地区TreeDeep
        /// </summary>
        public long? Zone_TreeDeep7ID { get; set; }
        /// <summary>
        /// 销售地区TreeDeep
        /// </summary>
        public long? Zone_TreeDeep8ID { get; set; }
        /// <summary>
        /// 销售地区TreeDeep
        /// </summary>
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep1Name { get; set; }
        /// <summary>
        /// 销售地区TreeDeep
        /// </summary>
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep2Name { get; set; }
        /// <summary>
        /// 销售地区TreeDeep
        /// </summary>
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep3Name { get; set; }
        /// <summary>
        /// 销售地区TreeDeep
        /// </summary>
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep4Name { get; set; }
        /// <summary>
        /// 销售地区TreeDeep
        /// </summary>
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep5Name { get; set; }
        /// <summary>
        /// 销售地区TreeDeep
        /// </summary>
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep6Name { get; set; }
        /// <summary>
        /// 销售地区TreeDeep
        /// </summary>
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep7Name { get; set; }
        /// <summary>
        /// 销售地区TreeDeep
        /// </summary>
        [DFPrompt("销售地区")]
        public string Zone_TreeDeep8Name { get; set; }
        /// <summary>
        /// 存货品牌TreeDeep
        /// </summary>
        public long? Catalog33_TreeDeep1ID { get; set; }
        /// <summary>
        /// 存货品牌TreeDeep
        /// </summary>
        public long? Catalog33_TreeDeep2ID { get; set; }
        /// <summary>
        /// 存货品牌TreeDeep
        /// </summary>
        public long? Catalog33_TreeDeep3ID { get; set; }
        /// <summary>
        /// 存货品牌TreeDeep
        /// </summary>
        public long? Catalog33_TreeDeep4ID { get; set; }
        /// <summary>
        /// 存货品牌TreeDeep
        /// </summary>
        public long? Catalog33_TreeDeep5ID { get; set; }
        /// <summary>
        /// 存货品牌TreeDeep
        /// </summary>
        public long? Catalog33_TreeDeep6ID { get; set; }
        /// <summary>
        /// 存货品牌TreeDeep
        /// </summary>
        public long? Catalog33_TreeDeep7ID { get; set; }
        /// <summary>
        /// 存货品牌TreeDeep
        /// </summary>
        public long? Catalog33_TreeDeep8ID { get; set; }
        /// <summary>
        /// 存货品牌TreeDeep
        /// </summary>
        [DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep1Name { get; set; }
        /// <summary>
        /// 存货品牌TreeDeep
        /// </summary>
        [DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep2Name { get; set; }
        /// <summary>
        /// 存货品牌TreeDeep
        /// </summary>
        [DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep3Name { get; set; }
        /// <summary>
        /// 存货品牌TreeDeep
        /// </summary>
        [DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep4Name { get; set; }
        /// <summary>
        /// 存货品牌TreeDeep
        /// </summary>
        [DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep5Name { get; set; }
        /// <summary>
        /// 存货品牌TreeDeep
        /// </summary>
        [DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep6Name { get; set; }
        /// <summary>
        /// 存货品牌TreeDeep
        /// </summary>
        [DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep7Name { get; set; }
        /// <summary>
        /// 存货品牌TreeDeep
        /// </summary>
        [DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep8Name { get; set; }
        /// <summary>
        /// 产品线TreeDeep
        /// </summary>
        public long? Catalog34_TreeDeep1ID { get; set; }
        /// <summary>
        /// 产品线TreeDeep
        /// </summary>
        public long? Catalog34_TreeDeep2ID { get; set; }
        /// <summary>
        /// 产品线TreeDeep
        /// </summary>
        public long? Catalog34_TreeDeep3ID { get; set; }
        /// <summary>
        /// 产品线TreeDeep
        /// </summary>
        public long? Catalog34_TreeDeep4ID { get; set; }
        /// <summary>
        /// 产品线TreeDeep
        /// </summary>
        public long? Catalog34_TreeDeep5ID { get; set; }
        /// <summary>
        /// 产品线TreeDeep
        /// </summary>
        public long? Catalog34_TreeDeep6ID { get; set; }
        /// <summary>
        /// 产品线TreeDeep
        /// </summary>
        public long? Catalog34_TreeDeep7ID { get; set; }
        /// <summary>
        /// 产品线TreeDeep
        /// </summary>
        public long? Catalog34_TreeDeep8ID { get; set; }
        /// <summary>
        /// 产品线TreeDeep
        /// </summary>
        [DFPrompt("产品线")]
        public string Catalog34_TreeDeep1Name { get; set; }
        /// <summary>
        /// 产品线TreeDeep
        /// </summary>
        [DFPrompt("产品线")]
        public string Catalog34_TreeDeep2Name { get; set; }
        /// <summary>
        /// 产品线TreeDeep
        /// </summary>
        [DFPrompt("产品线")]
        public string Catalog34_TreeDeep3Name { get; set; }
        /// <summary>
        /// 产品线TreeDeep
        /// </summary>
        [DFPrompt("产品线")]
        public string Catalog34_TreeDeep4Name { get; set; }
        /// <summary>
        /// 产品线TreeDeep
        /// </summary>
        [DFPrompt("产品线")]
        public string Catalog34_TreeDeep5Name { get; set; }
        /// <summary>
        /// 产品线TreeDeep
        /// </summary>
        [DFPrompt("产品线")]
        public string Catalog34_TreeDeep6Name { get; set; }
        /// <summary>
        /// 产品线TreeDeep
        /// </summary>
        [DFPrompt("产品线")]
        public string Catalog34_TreeDeep7Name { get; set; }
        /// <summary>
        /// 产品线TreeDeep
        /// </summary>
        [DFPrompt("产品线")]
        public string Catalog34_TreeDeep8Name { get; set; }
        #endregion

        /// <summary>
        /// Lists the child views whose rows make up this view. Account-bill rows are always
        /// included. Internal transfer-out rows are added only when the group-sales module is
        /// installed, so totals from the same report can differ between installations with and
        /// without that module. Every type returned here feeds the same set of properties declared
        /// above, so a property added to or removed from this class has to be matched in each child
        /// view.
        /// </summary>
        public Type[] GetChildViewType()
        {
            // The module check runs on every call and is not cached, so the result follows
            // whatever Util.HasModule reports at that moment. The string must match the module's
            // registered name exactly, or the transfer-out rows are silently left out.
            if (Util.HasModule("GroupSale"))
            {
                // The account-bill view stays first in both branches, so it leads the list whether
                // or not the module is present. The transfer-out view is looked up by its
                // assembly-qualified name at run time, so this project needs no compile-time
                // reference to the group-sales assembly. Because the compiler never checks that
                // string, renaming the type, its namespace or its assembly must be mirrored here
                // by hand. Type.GetType returns null rather than throwing when the name does not
                // resolve.
                return new Type[] 
                {
                    typeof(UnitSaleAnalyse_AccountBill_View),
                    Type.GetType("FendaVan.GroupSale.BO.Views.UnitSaleAnalyse_InnerTransferOut_View, FendaVan.GroupSale"),                    
                };
            }
            else
            {
                // Without the group-sales module, only account-bill rows reach the view, and no
                // transfer-out lines appear in any total.
                return new Type[] { typeof(UnitSaleAnalyse_AccountBill_View) };
            }
        }
    }
}
