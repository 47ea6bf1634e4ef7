/*
 * Describes the combined guarantee-money ledger view. Its properties are the columns of that view,
 * and GetChildViewType names the two child views whose selects supply the rows.
 * GetGuaranteeMoney_View, which derives from this class, selects a column aliased to every
 * property except Staff_Organization_ID and Dept_Organization_ID. Those two properties instead
 * carry Join and ReferenceTo attributes that read Organization_ID through Staff_ID or Dept_ID.
 * Field repeats the property names as string constants.
 */
using System;
using FendaVan.Sale.BO;
using FendaVan.WebPluginFramework;
using FendaVan.WPFFrameworks;
using FendaVan.WPFFrameworks.NameValueTemplate;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices;
using Forks.Utils;

namespace FendaVan.Sale.BO.Views
{
    [LogicName("保证金明细帐合并_视图")]
    [MapToView]
    [DFClass]
    public class GuaranteeMoney_Union_View : ICreateUnionView
    {
        /// <summary>
        /// Names of this view's fields, as the report pages pass them to queries and data forms.
        /// </summary>
        public static class Field
        {
            public const string Date = "Date";
            /// <summary>
            /// MinDate and MaxDate do not match any property of this class; every other constant
            /// equals the name of one of its properties.
            /// </summary>
            public const string MinDate = "MinDate";
            public const string MaxDate = "MaxDate";
            public const string AccountingUnit_ID = "AccountingUnit_ID";
            public const string Dept_ID = "Dept_ID";
            public const string Staff_ID = "Staff_ID";
            public const string Buyer_ID = "Buyer_ID";
            public const string HeadOffice_ID = "HeadOffice_ID";
            public const string BillID = "BillID";
            public const string BillType = "BillType";
            public const string AccountingUnit_Name = "AccountingUnit_Name";
            public const string Buyer_Name = "Buyer_Name";
            public const string HeadOffice_Name = "HeadOffice_Name";
            public const string Dept_Name = "Dept_Name";
            public const string Staff_Name = "Staff_Name";
            public const string AccountingUnit_Organization_ID = "AccountingUnit_Organization_ID";
            public const string Buyer_Organization_ID = "Buyer_Organization_ID";
            public const string Dept_Organization_ID = "Dept_Organization_ID";
            public const string Staff_Organization_ID = "Staff_Organization_ID";
            public const string Debit = "Debit";
            public const string Credit = "Credit";
            public const string Balance = "Balance";
        }

        /// <summary>
        /// Builds a new array on each call, naming the receipt view first and the return view
        /// second.
        /// </summary>
        public Type[] GetChildViewType()
        {
            return new Type[] { typeof(GetGuaranteeMoney_View), typeof(ReturnGuaranteeMoney_View) };
        }

        //往来客户ID
        [LogicName("往来客户ID")]
        [DFPrompt("往来客户")]
        public Nullable<long> HeadOffice_ID { get; set; }

        //往来客户名称
        [LogicName("往来客户名称")]
        [DFPrompt("往来客户")]
        public string HeadOffice_Name { get; set; }

        //购买客户
        [DFPrompt("购货客户")]
        [LogicName("购货客户ID")]
        public Nullable<long> Buyer_ID { get; set; }

        //购货客户Name
        [LogicName("购货客户")]
        public string Buyer_Name { get; set; }

        /// <summary>
        /// In the receipt branch this holds buyer.Organization_ID.
        /// </summary>
        public Nullable<long> Buyer_Organization_ID { get; set; }

        [LogicName("会计单位所属机构")]
        public Nullable<long> AccountingUnit_Organization_ID { get; set; }


        /// <summary>
        /// The receipt branch leaves Debit null and puts the bill's money into Credit.
        /// </summary>
        [LogicName("借方金额")]
        public Money<金额>? Debit { get; set; }

        [LogicName("贷方金额")]
        public Money<金额>? Credit { get; set; }

        /// <summary>
        /// In the receipt branch this is minus the money, or 0 when the money is null.
        /// </summary>
        [LogicName("余额")]
        public Money<金额>? Balance { get; set; }

        [LogicName("单号")]
        public long BillID { get; set; }

        /// <summary>
        /// The receipt branch only produces rows in the 已审核 state, because of its Where filter.
        /// </summary>
        [LogicName("单据状态")]
        public NamedValue<单据状态> BillState { get; set; }

        [DFPrompt("经办人")]
        [LogicName("经办人ID")]
        public Nullable<long> Staff_ID { get; set; }

        //经办人Name
        [LogicName("经办人")]
        public string Staff_Name { get; set; }

        /// <summary>
        /// No child column is selected for this property; the Join attribute pairs Staff_ID with
        /// Staff.ID, and ReferenceTo reads that row's Organization_ID.
        /// </summary>
        [Join("Staff_ID", "ID")]
        [ReferenceTo(typeof(FendaVan.WPFFrameworks.Staff), "Organization_ID")]
        public Nullable<long> Staff_Organization_ID { get; set; }

        //备注
        [LogicName("备注")]
        public string Remark { get; set; }

        /// <summary>
        /// Int16 matches the smallint cast that the receipt branch applies to its DmoTypeID.
        /// </summary>
        [LogicName("单据类型")]
        [DmoTypeIDFormat]
        public Int16 BillType { get; set; }

        [LogicName("会计单位ID")]
        [DFPrompt("会计单位")]
        public Nullable<long> AccountingUnit_ID { get; set; }

        [LogicName("会计单位")]
        public string AccountingUnit_Name { get; set; }

        /// <summary>
        /// This comes from the approver join and CreateUser_ID from a separate creator join, both
        /// made on WpfUser.
        /// </summary>
        [LogicName("审核人")]
        public Nullable<long> CheckUser_ID { get; set; }

        [LogicName("审核人")]
        public string CheckUser_Name { get; set; }

        public Nullable<long> CreateUser_ID { get; set; }

        [LogicName("创建人")]
        public string CreateUser_Name { get; set; }

        /// <summary>
        /// The receipt branch fills Date from the bill's EntryTime.
        /// </summary>
        [LogicName("日期")]
        public DateTime? Date { get; set; }

        [LogicName("部门ID")]
        [DFPrompt("部门")]
	    public long? Dept_ID { get; set; }

        /// <summary>
        /// Like Staff_Organization_ID, this value is read through Dept_ID from the Dept row's
        /// Organization_ID rather than selected.
        /// </summary>
        [Join("Dept_ID", "ID")]
        [ReferenceTo(typeof(Dept),"Organization_ID")]
	    public long? Dept_Organization_ID { get; set; }

        [LogicName("部门")]
	    public string Dept_Name { get; set; }

        /// <summary>
        /// The eight level IDs are copied from the bill's own department row.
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
        /// All eight level names share the LogicName 销售部门, and each one is null when its level join
        /// matched no Dept row.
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
    }
}
