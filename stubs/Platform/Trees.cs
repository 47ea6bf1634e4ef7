// Stand-in for the vendor platform's tree-class query helpers (TreeBaseInfo.GetQueryField, DeptBill), the entity
// property reader BLUtil and the percent unit marker.
using System;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.Utils;

namespace FendaVan.WPFFrameworks
{
    public abstract partial class TreeBaseInfo
    {
        /// <summary>
        /// The field of a tree class that a choice of classes (the choice box's display value) filters on, to be put
        /// after the class prefix ("GoodsClass_" + …). The stand-in's query inputs filter on the chosen classes
        /// themselves, so this is their own ID field.
        /// </summary>
        public static string GetQueryField(string displayValue)
        {
            return "ID";
        }
    }

    public static class TreeBaseInfoExtensions
    {
        /// <summary>TreeBaseInfo.GetQueryField written on the display value.</summary>
        public static string GetQueryField(this string displayValue)
        {
            return TreeBaseInfo.GetQueryField(displayValue);
        }
    }

    /// <summary>Helpers of bills that belong to a department.</summary>
    public static class DeptBill
    {
        /// <summary>The department field a choice of departments filters on ("Dept_" + TreeBaseInfo.GetQueryField).</summary>
        public static string GetDeptQueryField(string displayValue)
        {
            return "Dept_" + TreeBaseInfo.GetQueryField(displayValue);
        }
    }

    /// <summary>Unit marker for percentages (Money&lt;百分数&gt;).</summary>
    public sealed class 百分数 { }
}

namespace FendaVan.WPFFrameworks.Utils
{
    /// <summary>Reads single properties of stored objects.</summary>
    public static class BLUtil
    {
        /// <summary>The property of the object of class T with that ID, read in the session; default(TValue) when there is none.</summary>
        public static TValue GetEntityProperty<T, TValue>(this long id, string property, IDmoSession session)
        {
            var dom = new DQueryDom(new JoinAlias(typeof(T)));
            dom.Columns.Add(DQSelectColumn.Field(property));
            dom.Where.Conditions.Add(DQCondition.EQ("ID", id));
            var v = session.ExecuteScalar(dom);
            if (v == null || v is DBNull) return default(TValue);
            if (v is TValue) return (TValue)v;
            var target = Nullable.GetUnderlyingType(typeof(TValue)) ?? typeof(TValue);
            return (TValue)Convert.ChangeType(v, target, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
