/*
 * Declares the column set shared by the transfer fee union branches. At runtime it lists those
 * branches as every subclass found in the plugin's logic assemblies. Branch views, such as the
 * sales outbound one, derive from this class and select these same columns.
 */
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using FendaVan.WPFFrameworks;
using Forks.Utils;
using System.Reflection;
using FendaVan.WebPluginFramework.Plugins;
using System.Collections.Generic;
using System;
using FendaVan.WebPluginFramework;

namespace FendaVan.Sale.BO.Views
{
    /// <summary>
    /// 运费结算表_数量_视图
    /// </summary>
    [MapToView]
    [DFClass]
    [LogicName("运费结算表_数量_视图")]
    public class TransferFeeCheck_Union_View : ICreateUnionView
    {
        #region 属性
        /// <summary>
        /// 结算单
        /// </summary>
        public long? TransferFeeCheckOut_ID { get; set; }
        public Money<decimal>? MainUnitNum { get; set; }
        /// <summary>
        /// 单据日期(发货日期)
        /// </summary>
        public DateTime LoadTime { get; set; }
        /// <summary>
        /// 购货客户
        /// </summary>
        public string Buyer_Name { get; set; }
        /// <summary>
        /// 结算金额
        /// </summary>
        public Money<金额>? TransferFeeMoney { get; set; }
        public Money<decimal>? UnitNum { get; set; }
        #endregion
        /// <summary>
        /// 获得联合基类的所有视图类型
        /// </summary>
        /// <returns></returns>
        public Type[] GetChildViewType()
        {
            List<Type> typeList = new List<Type>();
            // Scans every logic assembly on each call; nothing is cached.
            foreach (Assembly assembly in PluginManager.Current.GetAssembliesByType(AssemblyFileTypes.LogicAssembly))
            {
                foreach (Type type in assembly.GetTypes())
                {
                    // IsSubclassOf excludes this type itself but matches indirect subclasses.
                    // Because the check uses GetType(), a subclass instance lists only the types
                    // that derive from that subclass.
                    if (type.IsSubclassOf(this.GetType()))
                    {
                        typeList.Add(type);
                    }
                }
            }
            // Returns an empty array when no subclass is found.
            return typeList.ToArray();
        }
    }
}
