/*
 * Defines the row shape of an account bill detail view, and one source that fills it from
 * sale-out-store bills. The base class holds the shared columns. Through GetChildViewType it finds
 * every subclass of itself in the plugin assemblies. Each such subclass supplies its own SQL
 * through ICreateView. The sale-out-store subclass queries SaleOutStore, keeps only bills whose
 * BillState is 已审核, and selects columns named after the base class properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Forks.EnterpriseServices;
using Forks.EnterpriseServices.SqlDoms;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.Utils;
using Forks.Utils.Data;

using FendaVan.WPFFrameworks;

using FendaVan.WebPluginFramework;
using FendaVan.WebPluginFramework.BL;
using FendaVan.WebPluginFramework.Plugins;

using FendaVan.Sale;
using FendaVan.Sale.BO;
using FendaVan.Sale.BL;
using FendaVan.Sale.BO.Views;
using NameValueTemplate = FendaVan.WPFFrameworks.NameValueTemplate;

namespace FendaVan.Sale.BO.Views
{
    [MapToViewAttribute]
    [LogicName("帐单(销售分析)_销售出库单_视图")]
    [Forks.EnterpriseServices.DataForm.DFClass]
    public class AccountBill_Detail_Union_View : ICreateUnionView
    {
        #region ICreateUnionViw 成员
        /// <summary>
        /// The match is on this.GetType(), so on a subclass instance it returns only that
        /// subclass's descendants. IsSubclassOf leaves out the type itself, and the array is empty
        /// when no plugin defines one.
        /// </summary>
        public Type[] GetChildViewType()
        {
            List<Type> list = new List<Type>();
            foreach (Assembly assembly in PluginManager.Current.GetAssembliesByType(AssemblyFileTypes.Plugin))
            {
                foreach (Type type in assembly.GetTypes())
                {
                    if (type.IsSubclassOf(this.GetType()))
                        list.Add(type);
                }
            }
            return list.ToArray();
        }
        #endregion

        public long? Store_ID { get; set; }

        public DateTime? LoadTime { get; set; }

        public long? ID { get; set; }

        public NamedValue<NamedValueTemplate.出库单类型>? SaleOutStoreType { get; set; }

        public long? Car_ID { get; set; }

        public long? Staff_ID2 { get; set; }

        public long? Staff_ID3 { get; set; }

        [LogicName("车辆电话")]
        public string DriverTel { get; set; }
    }

    [LogicName("帐单(销售分析)_销售出库单_视图")]
    [MapToViewAttribute]
    [Forks.EnterpriseServices.DataForm.DFClass]
    public class AccountBill_Detail_SaleOutStore_View : AccountBill_Detail_Union_View, ICreateView
    {
        #region ICreateView Members

        ISqlDom ICreateView.CreateView()
        {
            JoinAlias join = new JoinAlias(typeof(SaleOutStore));
            DQueryDom query = new DQueryDom(join);
            ((DQGroupCondition)query.Where).Conditions.Add(DQCondition.EQ("BillState", NameValueTemplate.单据状态.已审核));

            // Building the DQuery for SQL Server 2005 gives a SelectDom, and the projected columns
            // are then added to it by hand.
            var select = (SelectDom)query.Build(DbProviderType.Default, DbmsType.SQLServer2005);
            // Each alias repeats a property name of AccountBill_Detail_Union_View, so the result
            // columns carry the same names as the shared view fields.
            select.Columns.AddExpression("ID", "ID");
            select.Columns.AddExpression("SaleOutStoreType", "SaleOutStoreType");
            select.Columns.AddExpression("LoadTime", "LoadTime");
            select.Columns.AddExpression("Store_ID", "Store_ID");
            select.Columns.AddExpression("Car_ID", "Car_ID");
            select.Columns.AddExpression("Staff_ID2", "Staff_ID2");
            select.Columns.AddExpression("Staff_ID3", "Staff_ID3");
            select.Columns.AddExpression("DriverTel", "DriverTel");
            return select;
        }

        #endregion
    }
}
