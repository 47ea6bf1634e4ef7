// Stand-in for the Forks data-form condition objects (DataForm.Expressions) and their XAML text (DFXaml2), with
// small helpers the report pages call on types and dictionaries.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Forks.EnterpriseServices.DomainObjects2.DQuery;

namespace Forks.EnterpriseServices.DataForm.Expressions
{
    /// <summary>A stored condition that makes a query condition.</summary>
    public interface ICondition
    {
        IDQExpression Create();
    }

    /// <summary>Field Operator Value: = &lt;&gt; &lt; &lt;= &gt; &gt;= like (contains) in (values separated by ",").</summary>
    public class FieldCondition : ICondition
    {
        public string Field { get; set; }
        public string Operator { get; set; }
        /// <summary>The value as text; Type names how it is read (String, Int64, Int32, Decimal, DateTime, Boolean).</summary>
        public string Value { get; set; }
        public string Type { get; set; }

        public IDQExpression Create()
        {
            var field = DQExpression.Field(Field);
            var op = (Operator ?? "=").Trim().ToLowerInvariant();
            if (op == "in") return DQCondition.InList(field, (Value ?? "").Split(',').Select(v => (IDQExpression)DQExpression.Value(Read(v.Trim()))).ToArray());
            if (op == "like") return DQCondition.Like(field, Value ?? "", true);
            var value = DQExpression.Value(Read(Value));
            switch (op)
            {
                case "=": return DQCondition.EQ(field, value);
                case "<>": return DQCondition.InEQ(field, value);
                case "<": return DQCondition.LessThan(field, value);
                case "<=": return DQCondition.LessThanOrEqual(field, value);
                case ">": return DQCondition.GreaterThan(field, value);
                case ">=": return DQCondition.GreaterThanOrEqual(field, value);
                default: throw new FormatException("Unknown operator " + Operator);
            }
        }

        private object Read(string text)
        {
            if (text == null) return null;
            var c = CultureInfo.InvariantCulture;
            switch (Type ?? "String")
            {
                case "Int64": return long.Parse(text, c);
                case "Int32": return int.Parse(text, c);
                case "Decimal": return decimal.Parse(text, c);
                case "DateTime": return DateTime.Parse(text, c);
                case "Boolean": return text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase);
                default: return text;
            }
        }
    }

    /// <summary>All (And) or any (Or) of the conditions; none is always true.</summary>
    public class GroupCondition : ICondition
    {
        public GroupCondition() { Conditions = new List<ICondition>(); }
        public bool Or { get; set; }
        public List<ICondition> Conditions { get; private set; }

        public IDQExpression Create()
        {
            var parts = Conditions.Select(x => x.Create()).ToArray();
            if (parts.Length == 0) return DQCondition.EQ(DQExpression.Value(1), DQExpression.Value(1));
            return Or ? DQCondition.Or(parts) : DQCondition.And(parts);
        }
    }
}

namespace Forks.EnterpriseServices.DFXaml2
{
    using Forks.EnterpriseServices.DataForm.Expressions;

    /// <summary>
    /// Reads stored condition text:
    /// &lt;And&gt;&lt;Condition Field="Store_ID" Operator="=" Value="3" Type="Int64" /&gt;&lt;Or&gt;…&lt;/Or&gt;&lt;/And&gt;.
    /// </summary>
    public static class DFXamlUtil
    {
        public static object Load(string xaml)
        {
            if (string.IsNullOrWhiteSpace(xaml)) return new GroupCondition();
            return Read(XElement.Parse(xaml));
        }

        private static ICondition Read(XElement e)
        {
            switch (e.Name.LocalName)
            {
                case "And":
                case "Or":
                    var g = new GroupCondition { Or = e.Name.LocalName == "Or" };
                    foreach (var child in e.Elements()) g.Conditions.Add(Read(child));
                    return g;
                case "Condition":
                    return new FieldCondition
                    {
                        Field = (string)e.Attribute("Field"),
                        Operator = (string)e.Attribute("Operator"),
                        Value = (string)e.Attribute("Value"),
                        Type = (string)e.Attribute("Type"),
                    };
                default: throw new FormatException("Unknown condition element " + e.Name.LocalName);
            }
        }
    }
}

namespace Forks.EnterpriseServices.DomainObjects2
{
    public static class DmoTypeIDExtensions
    {
        /// <summary>DmoTypeIDAttribute.GetID written on the type.</summary>
        public static short GetID(this Type type) { return DmoTypeIDAttribute.GetID(type); }
    }
}

namespace Forks.Utils
{
    public static class DictionaryExtensions
    {
        /// <summary>Sets the entry of the key, adding it when missing.</summary>
        public static void SafeAdd<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue value)
        {
            dictionary[key] = value;
        }
    }
}
