/*
 * Describes the row of a sales summary that is built as a union view rather than from a query of
 * its own. GetChildViewType names the three child views whose rows are combined. The properties
 * describe the combined row: zone, customer class, staff, department and customer references with
 * their names, bill date forms, bill type and amount, plus eight tree-level IDs each for
 * department, customer class and zone.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using Forks.EnterpriseServices.DataForm;
using Forks.Utils.Data;
using FendaVan.WebPluginFramework;
using FendaVan.WPFFrameworks;
using Forks.Utils;
using FendaVan.Sale.NamedValueTemplate;

namespace FendaVan.Sale.BO.Views
{
    /// <summary>
    /// 销售综合汇总表 联合视图
    /// </summary>
    [LogicName("销售综合汇总表_视图")]
    [MapToView()]
    [DFClass]
    public class Collect_All_View : ICreateUnionView
    {

        [LogicName("销售地区ID")]
        [DFPrompt("销售地区")]
        public long? Zone_ID
        {
            get;
            set;
        }

        [LogicName("销售地区")]
        public string Zone_Name
        {
            get;
            set;
        }



        [DFPrompt("客户分类")]
        [LogicName("客户分类ID")]
        public long? BuyerClass_ID
        {
            get;
            set;
        }
        [LogicName("客户分类")]
        public string BuyerClass_Name
        {
            get;
            set;
        }

        [DFPrompt("销售人员")]
        [LogicName("销售人员ID")]
        public long? Staff_ID
        {
            get;
            set;
        }

        [LogicName("销售人员")]
        public string Staff_Name
        {
            get;
            set;
        }
        /// <summary>
        /// Staff_Organization_ID is not a plain column. Its attributes tie it to Staff's
        /// Organization_ID, matching Staff_ID against Staff's ID. Dept_Organization_ID below is
        /// declared the same way through Dept_ID.
        /// </summary>
        [Join("Staff_ID", "ID")]
        [ReferenceTo(typeof(Staff), "Organization_ID")]
        public long? Staff_Organization_ID
        {
            get;
            set;
        }

        [LogicName("销售部门ID")]
        [DFPrompt("销售部门")]
        public long? Dept_ID
        {
            get;
            set;
        }
        [LogicName("销售部门")]
        public string Dept_Name
        {
            get;
            set;
        }
        [Join("Dept_ID", "ID")]
        [ReferenceTo(typeof(Dept), "Organization_ID")]
        public long? Dept_Organization_ID 
        {
            get;
            set;
        }


        [DFPrompt("往来客户")]
        [LogicName("往来客户ID")]
        public long? HeadOffice_ID
        {
            get;
            set;
        }

        [LogicName("往来客户编号")]
        public string HeadOffice_Code
        {
            get;
            set;
        }

        [LogicName("往来客户名称")]
        public string HeadOffice_Name
        {
            get;
            set;
        }

        [LogicName("往来客户组织")]
        public long? HeadOffice_Organization_ID
        {
            get;
            set;
        }

        [LogicName("日期")]
        public DateTime? BillDate
        {
            get;
            set;
        }

        /// <summary>
        /// DayOfBillDate and MonthOfBillDate are strings, so anything grouped or sorted by them
        /// works on text rather than on date values.
        /// </summary>
        [LogicName("每日")]
        public string DayOfBillDate
        {
            get;
            set;
        }

        [LogicName("每月")]
        public string MonthOfBillDate { get; set; }

        [DFPrompt("单据类型")]
        [LogicName("单据类型")]
        public long BillType
        {
            get;
            set;
        }

        [LogicName("金额")]
        [DFPrompt("金额")]
        public Money<金额>? Money
        {
            get;
            set;
        }

        /// <summary>
        /// Ancestor IDs at levels 1 to 8 for the department; the BuyerClass_ and Zone_ groups that
        /// follow give the same eight levels for the customer class and the zone.
        /// </summary>
        public long? Dept_TreeDeep1ID { get; set; }

        public long? Dept_TreeDeep2ID { get; set; }

        public long? Dept_TreeDeep3ID { get; set; }

        public long? Dept_TreeDeep4ID { get; set; }

        public long? Dept_TreeDeep5ID { get; set; }

        public long? Dept_TreeDeep6ID { get; set; }

        public long? Dept_TreeDeep7ID { get; set; }

        public long? Dept_TreeDeep8ID { get; set; }
        public long? BuyerClass_TreeDeep1ID { get; set; }

        public long? BuyerClass_TreeDeep2ID { get; set; }

        public long? BuyerClass_TreeDeep3ID { get; set; }

        public long? BuyerClass_TreeDeep4ID { get; set; }

        public long? BuyerClass_TreeDeep5ID { get; set; }

        public long? BuyerClass_TreeDeep6ID { get; set; }

        public long? BuyerClass_TreeDeep7ID { get; set; }

        public long? BuyerClass_TreeDeep8ID { get; set; }

        public long? Zone_TreeDeep1ID { get; set; }

        public long? Zone_TreeDeep2ID { get; set; }

        public long? Zone_TreeDeep3ID { get; set; }

        public long? Zone_TreeDeep4ID { get; set; }

        public long? Zone_TreeDeep5ID { get; set; }

        public long? Zone_TreeDeep6ID { get; set; }

        public long? Zone_TreeDeep7ID { get; set; }

        public long? Zone_TreeDeep8ID { get; set; }


        #region ICreateUnionView 成员

        /// <summary>
        /// A fresh array of three view types is returned on every call. The types listed here, and
        /// their order, decide which child views make up this union.
        /// </summary>
        public Type[] GetChildViewType()
        {
            return new Type[] { typeof(Collect_AccountBill_View), typeof(Collect_Gathering_View), typeof(Collect_ExpenseAccount_View) };
        }

        #endregion
    }
}
