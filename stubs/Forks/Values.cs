// Stand-in for the Forks framework's value types (Forks.Utils): Money<T> and NamedValue<T>.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace Forks.Utils
{
    /// <summary>A decimal amount tagged with a unit type; stored as a numeric column.</summary>
    [Serializable]
    public struct Money<T> : IComparable, IFormattable, IConvertible
    {
        private readonly decimal v;
        public Money(decimal d) { v = d; }
        public decimal Value { get { return v; } }
        public static implicit operator decimal(Money<T> m) { return m.v; }
        public static implicit operator Money<T>(decimal d) { return new Money<T>(d); }
        public int CompareTo(object obj) { return obj is Money<T> m ? v.CompareTo(m.v) : v.CompareTo(Convert.ToDecimal(obj)); }
        public string ToString(string format, IFormatProvider provider) { return v.ToString(format, provider); }
        /// <summary>Amounts (Money&lt;金额&gt;) and quantities (Money&lt;decimal&gt;) read as the server's money columns give them: at least two decimals.</summary>
        public override string ToString() { return v.ToString(typeof(T).Name == "金额" || typeof(T) == typeof(decimal) ? "0.00##" : null, CultureInfo.InvariantCulture); }

        // Convert.ToDecimal(cell) and the like take an amount as its decimal (project code sums grid cells so).
        TypeCode IConvertible.GetTypeCode() { return TypeCode.Decimal; }
        bool IConvertible.ToBoolean(IFormatProvider p) { return ((IConvertible)v).ToBoolean(p); }
        byte IConvertible.ToByte(IFormatProvider p) { return ((IConvertible)v).ToByte(p); }
        char IConvertible.ToChar(IFormatProvider p) { return ((IConvertible)v).ToChar(p); }
        DateTime IConvertible.ToDateTime(IFormatProvider p) { return ((IConvertible)v).ToDateTime(p); }
        decimal IConvertible.ToDecimal(IFormatProvider p) { return v; }
        double IConvertible.ToDouble(IFormatProvider p) { return ((IConvertible)v).ToDouble(p); }
        short IConvertible.ToInt16(IFormatProvider p) { return ((IConvertible)v).ToInt16(p); }
        int IConvertible.ToInt32(IFormatProvider p) { return ((IConvertible)v).ToInt32(p); }
        long IConvertible.ToInt64(IFormatProvider p) { return ((IConvertible)v).ToInt64(p); }
        sbyte IConvertible.ToSByte(IFormatProvider p) { return ((IConvertible)v).ToSByte(p); }
        float IConvertible.ToSingle(IFormatProvider p) { return ((IConvertible)v).ToSingle(p); }
        string IConvertible.ToString(IFormatProvider p) { return ToString(); }
        object IConvertible.ToType(Type t, IFormatProvider p) { return t == GetType() ? this : ((IConvertible)v).ToType(t, p); }
        ushort IConvertible.ToUInt16(IFormatProvider p) { return ((IConvertible)v).ToUInt16(p); }
        uint IConvertible.ToUInt32(IFormatProvider p) { return ((IConvertible)v).ToUInt32(p); }
        ulong IConvertible.ToUInt64(IFormatProvider p) { return ((IConvertible)v).ToUInt64(p); }
    }

    /// <summary>Untyped access to a NamedValue, for the data layer.</summary>
    public interface INamedValue
    {
        int Value { get; }
        string Name { get; }
    }

    /// <summary>An enum-like value of a template class T whose static fields hold the members.</summary>
    [Serializable]
    public struct NamedValue<T> : INamedValue
    {
        private readonly int value;
        private readonly string name;

        public NamedValue(int value, string name) { this.value = value; this.name = name; }
        public NamedValue(int value) : this(value, null) { }

        public int Value { get { return value; } }
        public string Name { get { return name ?? NameOf(value); } }

        public static bool operator ==(NamedValue<T> a, NamedValue<T> b) { return a.value == b.value; }
        public static bool operator !=(NamedValue<T> a, NamedValue<T> b) { return a.value != b.value; }
        public override bool Equals(object obj) { return obj is INamedValue n && n.Value == value; }
        public override int GetHashCode() { return value; }
        public override string ToString() { return Name ?? value.ToString(CultureInfo.InvariantCulture); }

        /// <summary>Every member declared on T (and its bases), in declaration order.</summary>
        public static IList<NamedValue<T>> Members
        {
            get
            {
                var list = new List<NamedValue<T>>();
                for (var t = typeof(T); t != null && t != typeof(object); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly))
                        if (f.GetValue(null) is INamedValue n) list.Add(new NamedValue<T>(n.Value, n.Name ?? f.Name));
                foreach (var p in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Static))
                    if (p.GetIndexParameters().Length == 0 && p.GetValue(null) is INamedValue n && !list.Exists(x => x.Value == n.Value))
                        list.Add(new NamedValue<T>(n.Value, n.Name ?? p.Name));
                return list;
            }
        }

        private static string NameOf(int value)
        {
            for (var t = typeof(T); t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly))
                {
                    if (f.FieldType != typeof(NamedValue<T>) && !typeof(INamedValue).IsAssignableFrom(f.FieldType)) continue;
                    var n = f.GetValue(null) as INamedValue;
                    if (n != null && n.Value == value) return f.Name;
                }
            return null;
        }
    }
}
