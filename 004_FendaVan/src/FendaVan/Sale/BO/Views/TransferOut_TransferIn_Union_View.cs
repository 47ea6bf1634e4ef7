/*
 * Describes the column shape of a view that brings transfer-out and transfer-in records together,
 * and names, through GetChildViewType, the two child view types behind it. Apart from that one
 * method, the class is made only of auto-properties. Foreign-key IDs are paired with properties
 * that carry Join and ReferenceTo and pull a column such as Name, Code, Type, MainUnit or
 * Organization_ID from the referenced type. Goods class, Catalog33, Catalog34 and Dept each carry
 * eight TreeDeep levels of ID and name. Per their summaries, these serve as link fields for
 * grouping summary queries by tree depth.
 */
using System;
using System.Linq;
using Forks.EnterpriseServices;
using Forks.Utils;
using Forks.EnterpriseServices.DomainObjects2;
using FendaVan.WebPluginFramework;
using DataForm = Forks.EnterpriseServices.DataForm;
using DomainObjects2 = Forks.EnterpriseServices.DomainObjects2;
using DataDictionary = Forks.EnterpriseServices.DataDictionary;

namespace FendaVan.Sale.BO.Views
{
    /// <summary>
    /// The join keys are Dept_ID, Staff_ID, Staff_ID2, AccountingUnit_ID, OutStore_ID, InStore_ID,
    /// TransportType_ID, Car_ID, Goods_ID and BatchNo_ID. Goods_ID alone feeds four lookups: Name,
    /// Code, Type and MainUnit. Dept_ID and Staff_ID each feed both a Name and an Organization_ID
    /// lookup. Staff_ID and Staff_ID2 both join Staff, and OutStore_ID and InStore_ID both join
    /// Store. TransferOut_ID and TransferIn_ID are declared as long, while the other key columns
    /// are long?. BatchNo_ID is the only member with a DbColumn index attribute. Some LogicName
    /// texts repeat across members, for example the apply-time name on both ApplyDate and
    /// DayOfApplyDate.
    /// </summary>
    [LogicName("调出单_调入单_视图")]
    [MapToView]
    [DataForm.DFClass]
    public class TransferOut_TransferIn_Union_View:ICreateUnionView
    {
       /// <summary>
       /// Builds a fresh two-element array on each call, so a caller that changes the returned
       /// array does not affect later calls.
       /// </summary>
       public Type[] GetChildViewType()
        {
            // The order is fixed: TransferOut_Views comes first and TransferIn_View second.
            return new System.Type[]
            {
                typeof(TransferOut_Views),
                typeof(TransferIn_View)
            };
        }

        /// <summary>
        /// 调拨出库单(ID)
        /// </summary>
        [LogicName("调拨出库单号")]
        public long TransferOut_ID { get; set; }

        /// <summary>
        /// 会计单位
        /// </summary>
        [LogicName("会计单位")]
        public long? AccountingUnit_ID { get; set; }
        /// <summary>
        /// 会计单位
        /// </summary>
        [DomainObjects2.Join("AccountingUnit_ID", "ID")]
        [DomainObjects2.ReferenceTo(typeof(WPFFrameworks.AccountingUnit), "Name")]
        [LogicName("会计单位")]
        [DataForm.DFPrompt("会计单位")]
        public  string AccountingUnit_Name { get; set; }

        /// <summary>
        /// 调入单(ID)
        /// </summary>
        [LogicName("调拨入库单号")]
        public long TransferIn_ID { get; set; }

        /// <summary>
        /// 申请时间，年月日
        /// </summary>
        [LogicName("申请时间")]
        public string DayOfApplyDate { get; set; }

        /// <summary>
        /// 调出时间，年月日
        /// </summary>
        [LogicName("调出时间")]
        public string DayOfTransferDate { get; set; }

        /// <summary>
        /// 调入时间，年月日
        /// </summary>
        [LogicName("调入时间")]
        public string DayOfTransferInDate { get; set; }

        /// <summary>
        /// 差异数量（申请存货数量-出库数-入库数）
        /// </summary>
        [LogicName("差异数量")]
        public Money<decimal>? Diff { get; set; }
        /// <summary>
        /// 单据类型
        /// </summary>
        [LogicName("单据类型")]
        public string BillType { get; set; }

        /// <summary>
        /// 申请时间
        /// </summary>
        [LogicName("申请时间")]
        public DateTime ApplyDate { get; set; }

        /// <summary>
        /// 调出时间
        /// </summary>
        [LogicName("调出时间")]
        public DateTime TransferDate { get; set; }

        /// <summary>
        /// 部门id
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("部门")]
        [Forks.EnterpriseServices.LogicName("部门ID")]
        public long? Dept_ID { get; set; }

     
        /// <summary>
        /// 部门名称
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("部门")]
        [DomainObjects2.Join("Dept_ID", "ID")]
        [DomainObjects2.ReferenceTo(typeof(WPFFrameworks.Dept), "Name")]
        [LogicName("部门名称")]
        public  string Dept_Name { get; set; }

        /// <summary>
        /// 部门
        /// </summary>
        [DomainObjects2.Join("Dept_ID", "ID")]
        [DomainObjects2.ReferenceTo(typeof(WPFFrameworks.Dept), "Organization_ID")]
        public  long? Dept_Organization_ID { get; set; }
        /// <summary>
        /// 经办人id
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("经办人")]
        [Forks.EnterpriseServices.LogicName("经办人ID")]
        public long? Staff_ID { get; set; }

        /// <summary>
        /// 经办人名称
        /// </summary>
        [DomainObjects2.Join("Staff_ID", "ID")]
        [DomainObjects2.ReferenceTo(typeof(WPFFrameworks.Staff), "Name")]
        [LogicName("经办人")]
        public  string Staff_Name { get; set; }

        /// <summary>
        /// 经办人
        /// </summary>
        [DomainObjects2.Join("Staff_ID", "ID")]
        [DomainObjects2.ReferenceTo(typeof(WPFFrameworks.Staff), "Organization_ID")]
        public  long? Staff_Organization_ID { get; set; }

       
        /// <summary>
        /// 调出仓库id
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("调出仓库")]
        [Forks.EnterpriseServices.LogicName("调出仓库ID")]
        public long? OutStore_ID { get; set; }
       
        /// <summary>
        /// 调出仓库名称
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("调出仓库")]
        [DomainObjects2.Join("OutStore_ID", "ID")]
        [DomainObjects2.ReferenceTo(typeof(Store), "Name")]
        [LogicName("调出仓库名称")]
        public  string OutStore_Name { get; set; }

        /// <summary>
        /// 调入仓库id
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("调入仓库")]
        [Forks.EnterpriseServices.LogicName("调入仓库ID")]
        public long? InStore_ID { get; set; }
       
        /// <summary>
        /// 调入仓库名称
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("调入仓库")]
        [DomainObjects2.Join("InStore_ID", "ID")]
        [DomainObjects2.ReferenceTo(typeof(Store), "Name")]
        [LogicName("调入仓库名称")]
        public string InStore_Name { get; set; }

        /// <summary>
        /// 运输方式id
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("运输方式")]
        [Forks.EnterpriseServices.LogicName("运输方式ID")]
        public long? TransportType_ID { get; set; }

        /// <summary>
        /// 运输方式名称
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("运输方式")]
        [DomainObjects2.Join("TransportType_ID", "ID")]
        [DomainObjects2.ReferenceTo(typeof(TransportType), "Name")]
        [LogicName("运输方式名称")]
        public  string TransportType_Name { get; set; }

        /// <summary>
        /// 车辆id
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("车辆")]
        [Forks.EnterpriseServices.LogicName("车辆ID")]
        public long? Car_ID { get; set; }
        
        /// <summary>
        /// 车辆名称
        /// </summary>
        [DomainObjects2.Join("Car_ID", "ID")]
        [DomainObjects2.ReferenceTo(typeof(Car), "Name")]
        [LogicName("车辆")]
        public string Car_Name { get; set; }

        /// <summary>
        /// 调拨人
        /// </summary>
        [DataForm.DFPrompt("调拨人")]
        [LogicName("调拨人ID")]
        public long? Staff_ID2 { get; set; }
        /// <summary>
        /// 调拨人名称
        /// </summary>
        [DomainObjects2.Join("Staff_ID2", "ID")]
        [DomainObjects2.ReferenceTo(typeof(WPFFrameworks.Staff), "Name")]
        [LogicName("调拨人")]
        public string Staff2_Name { get; set; }

        /// <summary>
        /// 存货id
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("存货")]
        [Forks.EnterpriseServices.LogicName("存货ID")]
        public long? Goods_ID { get; set; }

        /// <summary>
        /// 存货名称
        /// </summary>
        [DomainObjects2.Join("Goods_ID", "ID")]
        [DomainObjects2.ReferenceTo(typeof(Goods),"Name")]
        [LogicName("存货名称")]
        public  string Goods_Name { get; set; }

        /// <summary>
        /// 存货编号
        /// </summary>
        [DomainObjects2.Join("Goods_ID", "ID")]
        [ReferenceTo(typeof(Goods),"Code")]
        [LogicName("存货编号")]
        public  string Goods_Code { get; set; }

         /// <summary>
        /// 规格
        /// </summary>
       [Forks.EnterpriseServices.LogicName("存货规格")]
        [Forks.EnterpriseServices.DataForm.DFPrompt("规格")]
        [DomainObjects2.Join("Goods_ID", "ID")]
        [Forks.EnterpriseServices.DomainObjects2.ReferenceTo(typeof(Goods), "Type")]
        public  string Goods_Type { get; set; }
        /// <summary>
        /// 主单位
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("主单位")]
        [DomainObjects2.Join("Goods_ID", "ID")]
        [Forks.EnterpriseServices.DomainObjects2.ReferenceTo(typeof(Goods), "MainUnit")]
        [Forks.EnterpriseServices.LogicName("存货主单位")]
        public  string Goods_MainUnit { get; set; }

        /// <summary>
        /// 主单位数量 
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("数量")]
        [Forks.EnterpriseServices.LogicName("主单位数量")]
        public Money<decimal>? MainUnitNum { get; set; }

        /// <summary>
        /// 批号id
        /// </summary>
        [Forks.EnterpriseServices.DomainObjects2.DbColumn(Index = DataDictionary.IndexType.Index)]
        [Forks.EnterpriseServices.LogicName("批号")]
        public long? BatchNo_ID { get; set; }
       
        /// <summary>
        /// 批号名称
        /// </summary>
       [Forks.EnterpriseServices.LogicName("批号")]
        [DomainObjects2.Join("BatchNo_ID", "ID")]
        [Forks.EnterpriseServices.DomainObjects2.ReferenceTo(typeof(BatchNo), "Name")]
        public  string BatchNo_Name { get; set; }

        /// <summary>
        /// 存货分类id
        /// </summary>
        [DataForm.DFPrompt("存货分类")]
        [Forks.EnterpriseServices.LogicName("存货分类ID")]
        public long? GoodsClass_ID { get; set; }

        /// <summary>
        /// 存货分类
        /// </summary>
        [Forks.EnterpriseServices.LogicName("存货分类")]
        public string GoodsClass_Name { get; set; }

        /// <summary>
        /// 存货品牌
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("存货品牌")]
        [Forks.EnterpriseServices.LogicName("存货品牌ID")]
        public long? Catalog33_ID { get; set; }
        /// <summary>
        /// Unlike the Catalog33 ID and name members around it, this property carries no LogicName,
        /// DFPrompt, Join or ReferenceTo attribute.
        /// </summary>
        public string Catalog33_Spell { get; set; }
        /// <summary>
        /// 存货品牌名称
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("存货品牌")]
        [Forks.EnterpriseServices.LogicName("存货品牌名称")]
        public string Catalog33_Name { get; set; }

        /// <summary>
        /// 产品线id
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("产品线")]
        [Forks.EnterpriseServices.LogicName("产品线ID")]
        public long? Catalog34_ID { get; set; }
        /// <summary>
        /// Has no attributes, the same as Catalog33_Spell and unlike its Catalog34 neighbours.
        /// </summary>
        public string Catalog34_Spell { get; set; }
         /// <summary>
        /// 产品线
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("产品线")]
        [Forks.EnterpriseServices.LogicName("产品线名称")]
        public string Catalog34_Name { get; set; }
        /// <summary>
        /// 业务属性
        /// </summary>
        [Forks.EnterpriseServices.LogicName("调拨业务属性")]
        public NamedValue<WPFFrameworks.NameValueTemplate.业务属性>? BusinessProperty { get; set; }
        /// <summary>
        /// 单据状态
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("审核状态")]
        [Forks.EnterpriseServices.LogicName("入库单审核状态")]
        public NamedValue<WPFFrameworks.NameValueTemplate.单据状态>? TransferIn_BillState { get; set; }

        /// <summary>
        /// 存货分类1级ID-关联查询
        /// 分类树深度，1级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        public long? GoodsClass_TreeDeep1ID { get; set; }
        /// <summary>
        /// 存货分类2级ID-关联查询
        /// 分类树深度，2级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        public long? GoodsClass_TreeDeep2ID { get; set; }
        /// <summary>
        /// 存货分类3级ID-关联查询
        /// 分类树深度，3级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        public long? GoodsClass_TreeDeep3ID { get; set; }
        /// <summary>
        /// 存货分类4级ID-关联查询
        /// 分类树深度，4级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        public long? GoodsClass_TreeDeep4ID { get; set; }
        /// <summary>
        /// 存货分类5级ID-关联查询
        /// 分类树深度，5级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        public long? GoodsClass_TreeDeep5ID { get; set; }
        /// <summary>
        /// 存货分类6级ID-关联查询
        /// 分类树深度，6级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        public long? GoodsClass_TreeDeep6ID { get; set; }
        /// <summary>
        /// 存货分类7级ID-关联查询
        /// 分类树深度，7级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        public long? GoodsClass_TreeDeep7ID { get; set; }
        /// <summary>
        /// 存货分类8级ID-关联查询
        /// 分类树深度，8级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        public long? GoodsClass_TreeDeep8ID { get; set; }

        /// <summary>
        /// 存货分类1级名称-关联查询
        /// 分类树深度，1级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("存货分类")]
        public string GoodsClass_TreeDeep1Name { get; set; }
        /// <summary>
        /// 存货分类2级名称-关联查询
        /// 分类树深度，2级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("存货分类")]
        public string GoodsClass_TreeDeep2Name { get; set; }
        /// <summary>
        /// 存货分类3级名称-关联查询
        /// 分类树深度，3级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("存货分类")]
        public string GoodsClass_TreeDeep3Name { get; set; }
        /// <summary>
        /// 存货分类4级名称-关联查询
        /// 分类树深度，4级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("存货分类")]
        public string GoodsClass_TreeDeep4Name { get; set; }
        /// <summary>
        /// 存货分类5级名称-关联查询
        /// 分类树深度，5级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("存货分类")]
        public string GoodsClass_TreeDeep5Name { get; set; }
        /// <summary>
        /// 存货分类6级名称-关联查询
        /// 分类树深度，6级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("存货分类")]
        public string GoodsClass_TreeDeep6Name { get; set; }
        /// <summary>
        /// 存货分类7级名称-关联查询
        /// 分类树深度，7级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("存货分类")]
        public string GoodsClass_TreeDeep7Name { get; set; }
        /// <summary>
        /// 存货分类8级名称-关联查询
        /// 分类树深度，8级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("存货分类")]
        public string GoodsClass_TreeDeep8Name { get; set; }

        /// <summary>
        /// 存货品牌1级ID-关联查询
        /// 分类树深度，1级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        public long? Catalog33_TreeDeep1ID { get; set; }
        /// <summary>
        /// 存货品牌2级ID-关联查询
        /// 分类树深度，2级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        public long? Catalog33_TreeDeep2ID { get; set; }
        /// <summary>
        /// 存货品牌3级ID-关联查询
        /// 分类树深度，3级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        public long? Catalog33_TreeDeep3ID { get; set; }
        /// <summary>
        /// 存货品牌4级ID-关联查询
        /// 分类树深度，4级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        public long? Catalog33_TreeDeep4ID { get; set; }
        /// <summary>
        /// 存货品牌5级ID-关联查询
        /// 分类树深度，5级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        public long? Catalog33_TreeDeep5ID { get; set; }
        /// <summary>
        /// 存货品牌6级ID-关联查询
        /// 分类树深度，6级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        public long? Catalog33_TreeDeep6ID { get; set; }
        /// <summary>
        /// 存货品牌7级ID-关联查询
        /// 分类树深度，7级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        public long? Catalog33_TreeDeep7ID { get; set; }
        /// <summary>
        /// 存货品牌8级ID-关联查询
        /// 分类树深度，8级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        public long? Catalog33_TreeDeep8ID { get; set; }
        /// <summary>
        /// 存货品牌1级名称-关联查询
        /// 分类树深度，1级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep1Name { get; set; }
        /// <summary>
        /// 存货品牌2级名称-关联查询
        /// 分类树深度，2级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep2Name { get; set; }
        /// <summary>
        /// 存货品牌3级名称-关联查询
        /// 分类树深度，3级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep3Name { get; set; }
        /// <summary>
        /// 存货品牌4级名称-关联查询
        /// 分类树深度，4级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep4Name { get; set; }
        /// <summary>
        /// 存货品牌5级名称-关联查询
        /// 分类树深度，5级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep5Name { get; set; }
        /// <summary>
        /// 存货品牌6级名称-关联查询
        /// 分类树深度，6级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep6Name { get; set; }
        /// <summary>
        /// 存货品牌7级名称-关联查询
        /// 分类树深度，7级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep7Name { get; set; }
        /// <summary>
        /// 存货品牌8级名称-关联查询
        /// 分类树深度，8级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("存货品牌")]
        public string Catalog33_TreeDeep8Name { get; set; }

        /// <summary>
        /// 产品线1级ID-关联查询
        /// 分类树深度，1级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        public long? Catalog34_TreeDeep1ID { get; set; }
        /// <summary>
        /// 产品线2级ID-关联查询
        /// 分类树深度，2级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        public long? Catalog34_TreeDeep2ID { get; set; }
        /// <summary>
        /// 产品线3级ID-关联查询
        /// 分类树深度，3级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        public long? Catalog34_TreeDeep3ID { get; set; }
        /// <summary>
        /// 产品线4级ID-关联查询
        /// 分类树深度，4级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        public long? Catalog34_TreeDeep4ID { get; set; }
        /// <summary>
        /// 产品线5级ID-关联查询
        /// 分类树深度，5级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        public long? Catalog34_TreeDeep5ID { get; set; }
        /// <summary>
        /// 产品线6级ID-关联查询
        /// 分类树深度，6级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        public long? Catalog34_TreeDeep6ID { get; set; }
        /// <summary>
        /// 产品线7级ID-关联查询
        /// 分类树深度，7级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        public long? Catalog34_TreeDeep7ID { get; set; }
        /// <summary>
        /// 产品线8级ID-关联查询
        /// 分类树深度，8级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        public long? Catalog34_TreeDeep8ID { get; set; }
        /// <summary>
        /// 产品线1级名称-关联查询
        /// 分类树深度，1级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("产品线")]
        public string Catalog34_TreeDeep1Name { get; set; }
        /// <summary>
        /// 产品线2级名称-关联查询
        /// 分类树深度，2级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("产品线")]
        public string Catalog34_TreeDeep2Name { get; set; }
        /// <summary>
        /// 产品线3级名称-关联查询
        /// 分类树深度，3级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("产品线")]
        public string Catalog34_TreeDeep3Name { get; set; }
        /// <summary>
        /// 产品线4级名称-关联查询
        /// 分类树深度，4级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("产品线")]
        public string Catalog34_TreeDeep4Name { get; set; }
        /// <summary>
        /// 产品线5级名称-关联查询
        /// 分类树深度，5级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("产品线")]
        public string Catalog34_TreeDeep5Name { get; set; }
        /// <summary>
        /// 产品线6级名称-关联查询
        /// 分类树深度，6级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("产品线")]
        public string Catalog34_TreeDeep6Name { get; set; }
        /// <summary>
        /// 产品线7级名称-关联查询
        /// 分类树深度，7级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("产品线")]
        public string Catalog34_TreeDeep7Name { get; set; }
        /// <summary>
        /// 产品线8级名称-关联查询
        /// 分类树深度，8级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("产品线")]
        public string Catalog34_TreeDeep8Name { get; set; }

        /// <summary>
        /// 销售部门1级ID-关联查询
        /// 分类树深度，1级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        public long? Dept_TreeDeep1ID { get; set; }
        /// <summary>
        /// 销售部门2级ID-关联查询
        /// 分类树深度，2级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        public long? Dept_TreeDeep2ID { get; set; }
        /// <summary>
        /// 销售部门3级ID-关联查询
        /// 分类树深度，3级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        public long? Dept_TreeDeep3ID { get; set; }
        /// <summary>
        /// 销售部门4级ID-关联查询
        /// 分类树深度，4级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        public long? Dept_TreeDeep4ID { get; set; }
        /// <summary>
        /// 销售部门5级ID-关联查询
        /// 分类树深度，5级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        public long? Dept_TreeDeep5ID { get; set; }
        /// <summary>
        /// 销售部门6级ID-关联查询
        /// 分类树深度，6级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        public long? Dept_TreeDeep6ID { get; set; }
        /// <summary>
        /// 销售部门7级ID-关联查询
        /// 分类树深度，7级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        public long? Dept_TreeDeep7ID { get; set; }
        /// <summary>
        /// 销售部门8级ID-关联查询
        /// 分类树深度，8级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        public long? Dept_TreeDeep8ID { get; set; }
        /// <summary>
        /// 销售部门1级名称-关联查询
        /// 分类树深度，1级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        [Forks.EnterpriseServices.LogicName("销售部门")]
        public string Dept_TreeDeep1Name { get; set; }
        /// <summary>
        /// 销售部门2级名称-关联查询
        /// 分类树深度，2级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        [Forks.EnterpriseServices.LogicName("销售部门")]
        public string Dept_TreeDeep2Name { get; set; }
        /// <summary>
        /// 销售部门3级名称-关联查询
        /// 分类树深度，3级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        [Forks.EnterpriseServices.LogicName("销售部门")]
        public string Dept_TreeDeep3Name { get; set; }
        /// <summary>
        /// 销售部门4级名称-关联查询
        /// 分类树深度，4级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        [Forks.EnterpriseServices.LogicName("销售部门")]
        public string Dept_TreeDeep4Name { get; set; }
        /// <summary>
        /// 销售部门5级名称-关联查询
        /// 分类树深度，5级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        [Forks.EnterpriseServices.LogicName("销售部门")]
        public string Dept_TreeDeep5Name { get; set; }
        /// <summary>
        /// 销售部门6级名称-关联查询
        /// 分类树深度，6级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        [Forks.EnterpriseServices.LogicName("销售部门")]
        public string Dept_TreeDeep6Name { get; set; }
        /// <summary>
        /// 销售部门7级名称-关联查询
        /// 分类树深度，7级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        [Forks.EnterpriseServices.LogicName("销售部门")]
        public string Dept_TreeDeep7Name { get; set; }
        /// <summary>
        /// 销售部门8级名称-关联查询
        /// 分类树深度，8级链接关系，用于按存货分类树深度进行汇总查询分组字段的链接关系
        /// </summary>
        [Forks.EnterpriseServices.LogicName("销售部门")]
        public string Dept_TreeDeep8Name { get; set; }
    }    
}
