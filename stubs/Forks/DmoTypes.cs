// Stand-in for the Forks ORM's DMO helpers: numeric type ids, detail collections, field names from lambdas.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Forks.EnterpriseServices.DomainObjects2
{
    /// <summary>
    /// Gives a DMO class its numeric type id (stored in bill-type columns such as SaleFlow.BillType).
    /// [DmoTypeID(baseID, offset)]: the id is baseID + offset, e.g. [DmoTypeID(1024, 25)] → 1049,
    /// [DmoTypeID(0xDC0, 0x04)] → 3524, [DmoTypeID(0, 196)] → 196. The sum must fit in a short.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class DmoTypeIDAttribute : Attribute
    {
        private static Dictionary<short, Type> byID;

        public DmoTypeIDAttribute(int baseID, int offset)
        {
            BaseID = baseID;
            Offset = offset;
        }

        public int BaseID { get; private set; }
        public int Offset { get; private set; }
        public short ID { get { return checked((short)(BaseID + Offset)); } }

        /// <summary>The type id of a class; throws when the class has no [DmoTypeID].</summary>
        public static short GetID(Type type)
        {
            var a = (DmoTypeIDAttribute)type.GetCustomAttributes(typeof(DmoTypeIDAttribute), false).FirstOrDefault();
            if (a == null) throw new InvalidOperationException("No [DmoTypeID] on " + type.FullName);
            return a.ID;
        }

        /// <summary>The class with that type id among the loaded assemblies; null when none has it.</summary>
        public static Type ResolveID(short id)
        {
            lock (typeof(DmoTypeIDAttribute))
            {
                if (byID == null || !byID.ContainsKey(id))
                {
                    byID = new Dictionary<short, Type>();
                    foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
                    {
                        if (asm.IsDynamic) continue;
                        Type[] types;
                        try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                        catch (Exception) { continue; }
                        foreach (var t in types)
                        {
                            var a = (DmoTypeIDAttribute)t.GetCustomAttributes(typeof(DmoTypeIDAttribute), false).FirstOrDefault();
                            if (a != null) byID[a.ID] = t;
                        }
                    }
                }
                Type found;
                return byID.TryGetValue(id, out found) ? found : null;
            }
        }
    }

    /// <summary>Base of detail collections ([OneToMany] properties): a list of detail objects.</summary>
    [Serializable]
    public class DmoCollection<T> : Collection<T>
    {
    }

    /// <summary>Field names written as lambdas: GetFieldName&lt;Dept&gt;(x => x.Organization_ID) → "Organization_ID".</summary>
    public static class DmoFieldExpression
    {
        public static string GetFieldName<T>(Expression<Func<T, object>> field)
        {
            Expression e = field.Body;
            while (e is UnaryExpression u) e = u.Operand;
            var m = e as MemberExpression;
            if (m == null) throw new ArgumentException("Not a field access: " + field);
            return m.Member.Name;
        }
    }
}
