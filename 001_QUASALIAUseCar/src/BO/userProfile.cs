using System;

using Forks.EnterpriseServices.DomainObjects2;
using FendaVan.WPFFrameworks;
using FendaVan.WebPluginFramework.Profiles;
using Forks.EnterpriseServices.DataForm;


namespace QUASALIA.UseCar.BO
{
    /// <summary>
    /// 个性设置
    /// </summary>
    [Serializable]
    [DFClass]
    [Forks.EnterpriseServices.LogicName("个性设置")]
    public  class UserProfile :UserProfileBase 
    {
        /// <summary>
        /// 装车单会计单位
        /// </summary>
        [Forks.EnterpriseServices.DataForm.DFPrompt("装车单会计单位")]
        [Forks.EnterpriseServices.LogicName("装车单会计单位ID")]
        public long? AccountingUnit_ID { get; set; }

        /// <summary>
        /// 装车单会计单位
        /// </summary>
        [Forks.EnterpriseServices.DomainObjects2.ReferenceTo(typeof(AccountingUnit), "Name")]
        [Forks.EnterpriseServices.DomainObjects2.Join("AccountingUnit_ID", "ID")]
        [Forks.EnterpriseServices.LogicName("装车单会计单位")]
        public string AccountingUnit_Name { get; set; }

        /// <summary>
        /// 会计单位的Organization_ID
        /// </summary>
        [Forks.EnterpriseServices.DomainObjects2.ReferenceTo(typeof(AccountingUnit), "Organization_ID")]
        [Forks.EnterpriseServices.DomainObjects2.Join("AccountingUnit_ID", "ID")]
        public  long? AccountingUnit_Organization_ID { get; set; }
    }
}
