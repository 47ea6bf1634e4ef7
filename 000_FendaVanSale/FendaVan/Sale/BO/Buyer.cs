/*
 * Buyer master record that stores its own foreign keys and declares projections of related rows
 * for display and filtering. The projections cover the class name and eight class tree levels, the
 * settlement manner name, the sales department name, the head office balance, the salesperson
 * name, and the zone name with eight zone tree levels. Each projection pairs a ReferenceTo target
 * column with a Join from a local id to the target's ID.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.Utils;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO
{
    /// <summary>购货客户</summary>
    [Serializable, DFClass, LogicName("购货客户"), DmoTypeID(1536, 1)]
    public class Buyer : BaseInfo
    {
        [LogicName("送货地址")] public string Address { get; set; }
        /// <summary>
        /// Key for the 客户分类 projections below; the joins on BuyerClass_ID read BuyerClass's Name
        /// and TreeDeep1ID through TreeDeep8ID.
        /// </summary>
        [LogicName("客户分类ID")] public long? BuyerClass_ID { get; set; }
        [LogicName("客户分类"), ReferenceTo(typeof(BuyerClass), "Name"), Join("BuyerClass_ID", "ID")]
        public string BuyerClass_Name { get; set; }
        /// <summary>
        /// Each TreeDeepN property reads the class row's TreeDeepN column, one property per depth
        /// from 1 to 8.
        /// </summary>
        [LogicName("客户分类第1级"), ReferenceTo(typeof(BuyerClass), "TreeDeep1ID"), Join("BuyerClass_ID", "ID")]
        public long? BuyerClass_TreeDeep1ID { get; set; }
        [LogicName("客户分类第2级"), ReferenceTo(typeof(BuyerClass), "TreeDeep2ID"), Join("BuyerClass_ID", "ID")]
        public long? BuyerClass_TreeDeep2ID { get; set; }
        [LogicName("客户分类第3级"), ReferenceTo(typeof(BuyerClass), "TreeDeep3ID"), Join("BuyerClass_ID", "ID")]
        public long? BuyerClass_TreeDeep3ID { get; set; }
        [LogicName("客户分类第4级"), ReferenceTo(typeof(BuyerClass), "TreeDeep4ID"), Join("BuyerClass_ID", "ID")]
        public long? BuyerClass_TreeDeep4ID { get; set; }
        [LogicName("客户分类第5级"), ReferenceTo(typeof(BuyerClass), "TreeDeep5ID"), Join("BuyerClass_ID", "ID")]
        public long? BuyerClass_TreeDeep5ID { get; set; }
        [LogicName("客户分类第6级"), ReferenceTo(typeof(BuyerClass), "TreeDeep6ID"), Join("BuyerClass_ID", "ID")]
        public long? BuyerClass_TreeDeep6ID { get; set; }
        [LogicName("客户分类第7级"), ReferenceTo(typeof(BuyerClass), "TreeDeep7ID"), Join("BuyerClass_ID", "ID")]
        public long? BuyerClass_TreeDeep7ID { get; set; }
        [LogicName("客户分类第8级"), ReferenceTo(typeof(BuyerClass), "TreeDeep8ID"), Join("BuyerClass_ID", "ID")]
        public long? BuyerClass_TreeDeep8ID { get; set; }
        /// <summary>
        /// Joined on CheckOutManner_ID, which is declared at the end of the class.
        /// </summary>
        [LogicName("约定结算方式"), ReferenceTo(typeof(CheckOutManner), "Name"), Join("CheckOutManner_ID", "ID")]
        public string CheckOutManner_Name { get; set; }
        [LogicName("价格分类ID")] public long? ClassPrice_ID { get; set; }
        [LogicName("购货客户手工创建时间")] public DateTime? CreateTime { get; set; }
        [LogicName("销售部门ID")] public long? Dept_ID { get; set; }
        [LogicName("销售部门"), ReferenceTo(typeof(Dept), "Name"), Join("Dept_ID", "ID")]
        public string Dept_Name { get; set; }
        /// <summary>
        /// Balance of the linked head office, typed as 金额 money and joined through HeadOffice_ID.
        /// </summary>
        [LogicName("往来客户往来余额"), ReferenceTo(typeof(HeadOffice), "Balance"), Join("HeadOffice_ID", "ID")]
        public Money<金额>? HeadOffice_Balance { get; set; }
        [LogicName("往来客户ID")] public long? HeadOffice_ID { get; set; }
        [LogicName("标签")] public string Labels { get; set; }
        [LogicName("联系人")] public string LinkManName { get; set; }
        /// <summary>
        /// Organization_ID (权限树ID) places the buyer in the permission tree.
        /// </summary>
        [LogicName("权限树ID")] public long? Organization_ID { get; set; }
        [LogicName("门店编号")] public string ShopNumber { get; set; }
        /// <summary>
        /// Staff_ID is the salesperson and Staff_ID2 the delivery person; only Staff_ID feeds the
        /// Staff_Name projection.
        /// </summary>
        [LogicName("销售人员ID")] public long? Staff_ID { get; set; }
        [LogicName("送货人员")] public long? Staff_ID2 { get; set; }
        [LogicName("销售人员"), ReferenceTo(typeof(Staff), "Name"), Join("Staff_ID", "ID")]
        public string Staff_Name { get; set; }
        [LogicName("电话")] public string Tel { get; set; }
        /// <summary>
        /// Key for the 销售地区 projections: Zone's Name and its TreeDeep1ID through TreeDeep8ID are
        /// joined on Zone_ID.
        /// </summary>
        [LogicName("销售地区ID")] public long? Zone_ID { get; set; }
        [LogicName("销售地区"), ReferenceTo(typeof(Zone), "Name"), Join("Zone_ID", "ID")]
        public string Zone_Name { get; set; }
        /// <summary>
        /// Zone levels follow the same pattern as the class levels above, one property per depth
        /// from 1 to 8.
        /// </summary>
        [LogicName("地区第1级"), ReferenceTo(typeof(Zone), "TreeDeep1ID"), Join("Zone_ID", "ID")]
        public long? Zone_TreeDeep1ID { get; set; }
        [LogicName("地区第2级"), ReferenceTo(typeof(Zone), "TreeDeep2ID"), Join("Zone_ID", "ID")]
        public long? Zone_TreeDeep2ID { get; set; }
        [LogicName("地区第3级"), ReferenceTo(typeof(Zone), "TreeDeep3ID"), Join("Zone_ID", "ID")]
        public long? Zone_TreeDeep3ID { get; set; }
        [LogicName("地区第4级"), ReferenceTo(typeof(Zone), "TreeDeep4ID"), Join("Zone_ID", "ID")]
        public long? Zone_TreeDeep4ID { get; set; }
        [LogicName("地区第5级"), ReferenceTo(typeof(Zone), "TreeDeep5ID"), Join("Zone_ID", "ID")]
        public long? Zone_TreeDeep5ID { get; set; }
        [LogicName("地区第6级"), ReferenceTo(typeof(Zone), "TreeDeep6ID"), Join("Zone_ID", "ID")]
        public long? Zone_TreeDeep6ID { get; set; }
        [LogicName("地区第7级"), ReferenceTo(typeof(Zone), "TreeDeep7ID"), Join("Zone_ID", "ID")]
        public long? Zone_TreeDeep7ID { get; set; }
        [LogicName("地区第8级"), ReferenceTo(typeof(Zone), "TreeDeep8ID"), Join("Zone_ID", "ID")]
        public long? Zone_TreeDeep8ID { get; set; }
        [LogicName("约定结算方式ID")] public long? CheckOutManner_ID { get; set; }
    }
}
