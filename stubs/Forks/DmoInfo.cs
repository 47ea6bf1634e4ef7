// Stand-in for the Forks ORM's metadata: which table a class maps to, its columns, looked-up
// references and detail collections, and how values travel between CLR and PostgreSQL.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Forks.EnterpriseServices.DataForm;
using Forks.Utils;

namespace Forks.EnterpriseServices.DomainObjects2
{
    /// <summary>A stored property of a DMO class.</summary>
    public class DmoColumn
    {
        public PropertyInfo Property;
        public string Name { get { return Property.Name; } }
        public Type Type { get { return Property.PropertyType; } }
    }

    /// <summary>A [ReferenceTo] property: the value of RefField in RefType, joined on LocalField = ForeignField
    /// (and on each further [Join] pair when the property has several).</summary>
    public class DmoReference
    {
        public PropertyInfo Property;
        public Type RefType;
        public string RefField;
        public string LocalField;
        public string ForeignField;
        public IList<JoinAttribute> Joins;
    }

    /// <summary>A [OneToMany] detail collection.</summary>
    public class DmoDetail
    {
        public PropertyInfo Property;
        public Type DetailType;
        public string OrderField;
        public string LocalField;
        public string ForeignField;
    }

    public partial class DmoInfo
    {
        private static readonly Dictionary<Type, DmoInfo> cache = new Dictionary<Type, DmoInfo>();

        public Type Type { get; private set; }
        public string TableName { get; private set; }
        public bool IsView { get; private set; }
        public IList<DmoColumn> Columns { get; private set; }
        public IDictionary<string, DmoReference> References { get; private set; }
        public IList<DmoDetail> Details { get; private set; }

        public static DmoInfo Get(Type type)
        {
            lock (cache)
            {
                DmoInfo info;
                if (!cache.TryGetValue(type, out info)) cache[type] = info = new DmoInfo(type);
                return info;
            }
        }

        private DmoInfo(Type type)
        {
            Type = type;
            IsView = type.IsDefined(typeof(MapToViewAttribute), false);
            TableName = TableNameOf(type);
            Columns = new List<DmoColumn>();
            References = new Dictionary<string, DmoReference>(StringComparer.OrdinalIgnoreCase);
            Details = new List<DmoDetail>();
            var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var p in AllProperties(type))
            {
                if (!seen.Add(p.Name) || p.GetIndexParameters().Length > 0) continue;
                if (p.IsDefined(typeof(NonDmoPropertyAttribute), true)) continue;
                var joins = p.GetCustomAttributes(typeof(JoinAttribute), true).Cast<JoinAttribute>().ToList();
                var join = joins.FirstOrDefault();
                var rt = (ReferenceToAttribute)p.GetCustomAttributes(typeof(ReferenceToAttribute), true).FirstOrDefault();
                var otm = (OneToManyAttribute)p.GetCustomAttributes(typeof(OneToManyAttribute), true).FirstOrDefault();
                if (otm != null)
                    Details.Add(new DmoDetail { Property = p, DetailType = otm.DetailType, OrderField = otm.OrderField, LocalField = join != null ? join.LocalField : "ID", ForeignField = join != null ? join.ForeignField : type.Name + "_ID" });
                else if (rt != null && join != null)
                    References[p.Name] = new DmoReference { Property = p, RefType = rt.Type, RefField = rt.Field, LocalField = join.LocalField, ForeignField = join.ForeignField, Joins = joins };
                else if (p.CanRead && p.CanWrite && SqlTypes.IsScalar(p.PropertyType))
                    Columns.Add(new DmoColumn { Property = p });
            }
        }

        /// <summary>Properties of the class and its bases, most derived first.</summary>
        private static IEnumerable<PropertyInfo> AllProperties(Type type)
        {
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (var p in t.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                    yield return p;
        }

        public DmoColumn Column(string name)
        {
            return Columns.FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The CLR type of a field, stored or looked up; null when the class has no such field.</summary>
        public Type FieldType(string name)
        {
            var c = Column(name);
            if (c != null) return c.Type;
            DmoReference r;
            return References.TryGetValue(name, out r) ? r.Property.PropertyType : null;
        }

        /// <summary>Table name: [MapToTable], else the unit (second namespace segment) and the class name.</summary>
        public static string TableNameOf(Type type)
        {
            var map = (MapToTableAttribute)type.GetCustomAttributes(typeof(MapToTableAttribute), false).FirstOrDefault();
            if (map != null) return map.TableName;
            var parts = (type.Namespace ?? "").Split('.');
            return (parts.Length > 1 ? parts[1] : parts[0]) + "_" + type.Name;
        }

        /// <summary>A class that gets a table: [DFClass], concrete, not a view, with an ID or a [DmoTypeID].</summary>
        public static bool IsEntity(Type type)
        {
            return type.IsClass && !type.IsAbstract && !type.IsGenericTypeDefinition
                && type.IsDefined(typeof(DFClassAttribute), false) && !type.IsDefined(typeof(MapToViewAttribute), false)
                && (type.GetProperty("ID") != null || type.IsDefined(typeof(DmoTypeIDAttribute), false));
        }

        /// <summary>A linker class (stored ID and UniqueID): several rows share an ID, the pair is the key.</summary>
        public bool IsLinker { get { return Column("ID") != null && Column("UniqueID") != null; } }

        public static bool IsView_(Type type)
        {
            return type.IsClass && !type.IsAbstract && type.IsDefined(typeof(MapToViewAttribute), false);
        }
    }

    /// <summary>CLR ↔ PostgreSQL types and values.</summary>
    public static class SqlTypes
    {
        private static readonly HashSet<string> reserved = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "all", "analyse", "analyze", "and", "any", "array", "as", "asc", "asymmetric", "authorization", "binary", "both",
            "case", "cast", "check", "collate", "collation", "column", "concurrently", "constraint", "create", "cross",
            "current_catalog", "current_date", "current_role", "current_schema", "current_time", "current_timestamp",
            "current_user", "default", "deferrable", "desc", "distinct", "do", "else", "end", "except", "false", "fetch",
            "for", "foreign", "freeze", "from", "full", "grant", "group", "having", "ilike", "in", "initially", "inner",
            "intersect", "into", "is", "isnull", "join", "lateral", "leading", "left", "like", "limit", "localtime",
            "localtimestamp", "natural", "not", "notnull", "null", "offset", "on", "only", "or", "order", "outer",
            "overlaps", "placing", "primary", "references", "returning", "right", "select", "session_user", "similar",
            "some", "symmetric", "table", "tablesample", "then", "to", "trailing", "true", "union", "unique", "user",
            "using", "variadic", "verbose", "when", "where", "window", "with"
        };

        /// <summary>
        /// An identifier as written in SQL: unquoted (PostgreSQL folds it to lower case, as SQL Server
        /// ignores case), or quoted in lower case when it is a reserved word such as Order or User.
        /// </summary>
        public static string Name(string identifier)
        {
            return reserved.Contains(identifier) ? "\"" + identifier.ToLowerInvariant() + "\"" : identifier;
        }

        public static Type Underlying(Type t) { return Nullable.GetUnderlyingType(t) ?? t; }

        public static bool IsMoney(Type t) { t = Underlying(t); return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Money<>); }
        public static bool IsNamedValue(Type t) { t = Underlying(t); return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(NamedValue<>); }

        public static bool IsScalar(Type t)
        {
            t = Underlying(t);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime)
                || t == typeof(Guid) || t == typeof(byte[]) || IsMoney(t) || IsNamedValue(t);
        }

        public static string SqlType(Type t)
        {
            t = Underlying(t);
            if (t == typeof(long) || t == typeof(ulong)) return "bigint";
            if (t == typeof(int) || t == typeof(short) || t == typeof(byte) || t == typeof(sbyte) || t == typeof(ushort)
                || t == typeof(uint) || t == typeof(bool) || t.IsEnum || IsNamedValue(t)) return "integer";
            if (t == typeof(decimal) || IsMoney(t)) return "numeric(28,8)";
            if (t == typeof(double)) return "double precision";
            if (t == typeof(float)) return "real";
            if (t == typeof(DateTime)) return "timestamp";
            if (t == typeof(Guid)) return "uuid";
            if (t == typeof(byte[])) return "bytea";
            return "varchar";
        }

        /// <summary>A CLR value as the server stores it (NamedValue, bool and enums as integers, Money as numeric).</summary>
        public static object ToDb(object value)
        {
            if (value == null) return DBNull.Value;
            if (value is INamedValue n) return n.Value;
            if (value is bool b) return b ? 1 : 0;
            if (value is Enum) return Convert.ToInt32(value);
            var t = value.GetType();
            if (IsMoney(t)) return (decimal)t.GetProperty("Value").GetValue(value);
            if (value is uint || value is ushort || value is byte || value is sbyte) return Convert.ToInt32(value);
            if (value is ulong) return Convert.ToInt64(value);
            return value;
        }

        /// <summary>A value read from the server, converted to the CLR type (null for DBNull).</summary>
        public static object FromDb(object value, Type target)
        {
            if (value == null || value is DBNull) return null;
            if (target == null || target == typeof(object)) return value;
            var t = Underlying(target);
            if (t.IsInstanceOfType(value)) return value;
            if (IsMoney(t)) return Activator.CreateInstance(t, Convert.ToDecimal(value));
            if (IsNamedValue(t)) return Activator.CreateInstance(t, Convert.ToInt32(value));
            if (t == typeof(bool)) return value is string s ? (s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase)) : Convert.ToInt64(value) != 0;
            if (t.IsEnum) return Enum.ToObject(t, Convert.ToInt64(value));
            if (t == typeof(string)) return Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
            if (t == typeof(Guid)) return value is Guid ? value : new Guid(value.ToString());
            if (value is IConvertible) return Convert.ChangeType(value, t, System.Globalization.CultureInfo.InvariantCulture);
            return value;
        }
    }
}
