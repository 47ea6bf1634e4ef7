using System;
using System.Linq;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.WebPluginFramework;

namespace FendaVan.Sale.BL
{
    /// <summary>Helpers of the sales module: loaded modules and query building.</summary>
    public static partial class Util
    {
        /// <summary>Whether the module is loaded: a plug-in assembly whose last name part is the module ("UseCar" ⇐ QUASALIA.UseCar).</summary>
        public static bool HasModule(string module)
        {
            return PluginManager.Current.Assemblies.Any(a =>
                string.Equals(a.GetName().Name.Split('.').Last(), module, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Selects alias.F as F for each field.</summary>
        public static void AddSelectColumns(DQueryDom dom, JoinAlias alias, string[] fields)
        {
            foreach (var f in fields) dom.Columns.Add(DQSelectColumn.Field(f, alias));
        }

        /// <summary>Selects alias.F as F for each field and groups by it.</summary>
        public static void AddSelectColumnsWithGroupBy(DQueryDom dom, JoinAlias alias, params string[] fields)
        {
            foreach (var f in fields)
            {
                dom.Columns.Add(DQSelectColumn.Field(f, alias));
                dom.GroupBy.Expressions.Add(DQExpression.Field(alias, f));
            }
        }

        /// <summary>Selects SUM(alias.F) as F for each field.</summary>
        public static void AddSumColumns(DQueryDom dom, JoinAlias alias, params string[] fields)
        {
            foreach (var f in fields) dom.Columns.Add(DQSelectColumn.Sum(alias, f));
        }
    }
}
