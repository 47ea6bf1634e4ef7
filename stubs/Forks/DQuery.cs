// Stand-in for the Forks query object model (DQuery): a SELECT over DMO classes, rendered to
// PostgreSQL text with SQL Server's meaning. Values become parameters, or literals inside views.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Forks.EnterpriseServices.SqlDoms;
using Forks.Utils.Data;

namespace Forks.EnterpriseServices.DomainObjects2
{
    /// <summary>A named table alias of a DMO class; the name is used verbatim as the SQL alias.</summary>
    [Serializable]
    public class JoinAlias
    {
        public JoinAlias(string name, Type type) { Name = name; Type = type; }
        public JoinAlias(Type type) : this(type.Name, type) { }
        public string Name { get; private set; }
        public string Alias { get { return Name; } }
        public Type Type { get; private set; }
        public static JoinAlias Empty { get { return null; } }
        public override string ToString() { return Name; }
    }
}

namespace Forks.EnterpriseServices.DomainObjects2.DQuery
{
    using Forks.EnterpriseServices.DomainObjects2;

    /// <summary>State of one rendering: aliases in scope, parameters, joins added for looked-up fields.</summary>
    public class SqlContext
    {
        public SqlContext(bool inline) { Inline = inline; }
        public bool Inline { get; private set; }
        public List<object> Parameters = new List<object>();
        public JoinAlias Root;
        internal Dictionary<string, JoinAlias> Aliases = new Dictionary<string, JoinAlias>(StringComparer.OrdinalIgnoreCase);
        internal List<string> PendingJoins = new List<string>();
        internal HashSet<string> RefAliases = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        internal int SubCount;

        public string Param(object value)
        {
            if (value == null || value is DBNull) return "NULL";
            var v = SqlTypes.ToDb(value);
            if (Inline) return Literal(v);
            Parameters.Add(v);
            var cast = v is string ? "::varchar" : v is DateTime ? "::timestamp" : v is decimal ? "::numeric" : v is long ? "::bigint" : v is int ? "::integer" : "";
            return "@p" + (Parameters.Count - 1) + cast;
        }

        public static string Literal(object v)
        {
            if (v == null || v is DBNull) return "NULL";
            if (v is string s) return "'" + s.Replace("'", "''") + "'";
            if (v is DateTime d) return "TIMESTAMP '" + d.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) + "'";
            if (v is IFormattable f) return f.ToString(null, CultureInfo.InvariantCulture);
            return "'" + v.ToString().Replace("'", "''") + "'";
        }

        /// <summary>"alias.field"; a [ReferenceTo] field adds a left join to the class it is looked up in.</summary>
        public string Field(JoinAlias alias, string field)
        {
            if (alias == null) alias = Root;
            var name = alias.Name;
            if (alias.Type == null) return SqlTypes.Name(name) + "." + SqlTypes.Name(field);
            var info = DmoInfo.Get(alias.Type);
            DmoReference r;
            if (info.Column(field) == null && info.References.TryGetValue(field, out r))
            {
                var refAlias = new JoinAlias(("r_" + name + "_" + string.Join("_", r.Joins.Select(j => j.LocalField))).ToLowerInvariant(), r.RefType);
                if (!RefAliases.Contains(refAlias.Name))
                {
                    var on = string.Join(" AND ", r.Joins.Select(j => refAlias.Name + "." + SqlTypes.Name(j.ForeignField) + " = " + Field(alias, j.LocalField)));
                    if (RefAliases.Add(refAlias.Name))
                        PendingJoins.Add("LEFT JOIN " + DmoInfo.TableNameOf(r.RefType) + " " + refAlias.Name + " ON " + on);
                }
                return Field(refAlias, r.RefField);
            }
            return SqlTypes.Name(name) + "." + SqlTypes.Name(field);
        }

        public Type FieldType(JoinAlias alias, string field)
        {
            if (alias == null) alias = Root;
            return alias == null || alias.Type == null ? null : DmoInfo.Get(alias.Type).FieldType(field);
        }

        public string Render(IDQExpression e) { return ((DQExpression)e).Sql(this); }
    }

    /// <summary>Any expression or condition.</summary>
    public interface IDQExpression { }

    /// <summary>A scalar expression; the static members build them.</summary>
    [Serializable]
    public abstract class DQExpression : IDQExpression
    {
        public abstract string Sql(SqlContext c);
        public virtual Type ResultType(SqlContext c) { return null; }

        private class Raw : DQExpression
        {
            private readonly Func<SqlContext, string> sql; private readonly Func<SqlContext, Type> type;
            public Raw(Func<SqlContext, string> sql, Func<SqlContext, Type> type) { this.sql = sql; this.type = type; }
            public override string Sql(SqlContext c) { return sql(c); }
            public override Type ResultType(SqlContext c) { return type == null ? null : type(c); }
        }

        internal static DQExpression Make(Func<SqlContext, string> sql, Func<SqlContext, Type> type = null) { return new Raw(sql, type); }
        internal static DQExpression E(IDQExpression e) { return (DQExpression)e; }

        public static DQExpression Field(string field) { return Make(c => c.Field(null, field), c => c.FieldType(null, field)); }
        public static DQExpression Field(JoinAlias alias, string field) { return Make(c => c.Field(alias, field), c => c.FieldType(alias, field)); }
        public static DQExpression Value(object value) { return Make(c => c.Param(value), c => value == null ? null : value.GetType()); }
        public static DQExpression NULL { get { return Make(c => "NULL"); } }
        public static DQExpression Snippet<T>(string sql) { return Make(c => "(" + sql + ")", c => typeof(T)); }
        public static DQExpression Snippet(string sql) { return Make(c => "(" + sql + ")"); }
        public static DQExpression SubQuery(DQueryDom dom) { return Make(c => "(" + dom.BuildIn(c).ToSql() + ")"); }

        private static DQExpression Agg(string fn, IDQExpression e, bool keepType = true)
        { return Make(c => fn + "(" + c.Render(e) + ")", c => keepType ? E(e).ResultType(c) : null); }
        public static DQExpression Sum(IDQExpression e) { return Agg("SUM", e); }
        public static DQExpression Avg(IDQExpression e) { return Make(c => "AVG(" + c.Render(e) + ")", c => SqlTypes.IsMoney(E(e).ResultType(c) ?? typeof(object)) ? E(e).ResultType(c) : typeof(decimal)); }
        public static DQExpression Max(IDQExpression e) { return Agg("MAX", e); }
        public static DQExpression Min(IDQExpression e) { return Agg("MIN", e); }
        public static DQExpression Count() { return Make(c => "COUNT(*)::integer", c => typeof(int)); }
        public static DQExpression Count(IDQExpression e) { return Make(c => "COUNT(" + c.Render(e) + ")::integer", c => typeof(int)); }

        private static DQExpression Bin(IDQExpression a, string op, IDQExpression b)
        { return Make(c => "(" + c.Render(a) + " " + op + " " + c.Render(b) + ")", c => E(a).ResultType(c) ?? E(b).ResultType(c)); }
        public static DQExpression Add(IDQExpression a, IDQExpression b) { return Bin(a, "+", b); }
        public static DQExpression Subtract(IDQExpression a, IDQExpression b) { return Bin(a, "-", b); }
        public static DQExpression Multiply(IDQExpression a, IDQExpression b) { return Bin(a, "*", b); }
        /// <summary>Decimal division, as SQL Server divides money and decimal columns.</summary>
        public static DQExpression Divide(IDQExpression a, IDQExpression b)
        { return Make(c => "((" + c.Render(a) + ")::numeric / " + c.Render(b) + ")", c => Decimal(E(a).ResultType(c))); }
        private static Type Decimal(Type t) { return t != null && (SqlTypes.IsMoney(t) || SqlTypes.Underlying(t) == typeof(decimal)) ? t : typeof(decimal); }
        public static DQExpression operator +(DQExpression a, DQExpression b) { return Add(a, b); }
        public static DQExpression operator -(DQExpression a, DQExpression b) { return Subtract(a, b); }
        public static DQExpression operator *(DQExpression a, DQExpression b) { return Multiply(a, b); }
        public static DQExpression operator /(DQExpression a, DQExpression b) { return Divide(a, b); }

        public static DQExpression IfNull(IDQExpression e, IDQExpression otherwise)
        { return Make(c => "COALESCE(" + c.Render(e) + ", " + c.Render(otherwise) + ")", c => E(e).ResultType(c) ?? E(otherwise).ResultType(c)); }
        public static DQExpression NullIfZero(IDQExpression e) { return Make(c => "NULLIF(" + c.Render(e) + ", 0)", c => E(e).ResultType(c)); }
        public static DQExpression NullIfZero(int value) { return NullIfZero(Value(value)); }

        /// <summary>CASE WHEN cond THEN value [WHEN cond THEN value …] [ELSE value] END.</summary>
        public static DQExpression LogicCase(params IDQExpression[] parts)
        {
            return Make(c =>
            {
                var sb = new StringBuilder("CASE");
                int i = 0;
                for (; i + 1 < parts.Length; i += 2) sb.Append(" WHEN ").Append(c.Render(parts[i])).Append(" THEN ").Append(c.Render(parts[i + 1]));
                if (i < parts.Length) sb.Append(" ELSE ").Append(c.Render(parts[i]));
                return sb.Append(" END").ToString();
            }, c =>
            {
                for (int i = 1; i < parts.Length; i += 2) { var t = E(parts[i]).ResultType(c); if (t != null) return t; }
                return parts.Length % 2 == 1 ? E(parts[parts.Length - 1]).ResultType(c) : null;
            });
        }

        public static DQCondition EQ(IDQExpression a, IDQExpression b) { return DQCondition.Compare(a, "=", b); }
        public static DQCondition InEQ(IDQExpression a, IDQExpression b) { return DQCondition.Compare(a, "<>", b); }
        public static DQCondition LessThan(IDQExpression a, IDQExpression b) { return DQCondition.Compare(a, "<", b); }
        public static DQCondition LessThanOrEqual(IDQExpression a, IDQExpression b) { return DQCondition.Compare(a, "<=", b); }
        public static DQCondition GreaterThan(IDQExpression a, IDQExpression b) { return DQCondition.Compare(a, ">", b); }
        public static DQCondition GreaterThanOrEqual(IDQExpression a, IDQExpression b) { return DQCondition.Compare(a, ">=", b); }

        /// <summary>Days from a to b, counted in calendar days as SQL Server's DATEDIFF(day, a, b).</summary>
        public static DQExpression DateDiff(IDQExpression a, IDQExpression b)
        { return Make(c => "((" + c.Render(b) + ")::date - (" + c.Render(a) + ")::date)", c => typeof(int)); }
        /// <summary>Day of week 1 (Sunday) … 7 (Saturday), as SQL Server's DATEPART(weekday) with its default first day.</summary>
        public static DQExpression Weekday(IDQExpression e) { return Make(c => "(EXTRACT(DOW FROM " + c.Render(e) + ")::integer + 1)", c => typeof(int)); }
        /// <summary>The date of a field as text in the given format (CN_YYYYMM: 2024年03月).</summary>
        public static DQExpression DateToChar(DateFormat format, string field)
        {
            string pattern;
            switch (format)
            {
                case DateFormat.CN_YYYYMM: pattern = "YYYY\"年\"MM\"月\""; break;
                default: throw new ArgumentOutOfRangeException("format");
            }
            return Make(c => "to_char(" + c.Field(null, field) + ", '" + pattern + "')", c => typeof(string));
        }
    }

    /// <summary>A boolean expression; the static members build them.</summary>
    [Serializable]
    public class DQCondition : DQExpression
    {
        private readonly Func<SqlContext, string> sql;
        internal DQCondition(Func<SqlContext, string> sql) { this.sql = sql; }
        public override string Sql(SqlContext c) { return sql(c); }
        public override Type ResultType(SqlContext c) { return typeof(bool); }

        internal static DQCondition Compare(IDQExpression a, string op, IDQExpression b)
        {
            return new DQCondition(c =>
            {
                var l = c.Render(a); var r = c.Render(b);
                if (r == "NULL") return l + (op == "=" ? " IS NULL" : " IS NOT NULL");
                // SQL Server converts a string compared with an integer to the integer type.
                Type ta = E(a).ResultType(c), tb = E(b).ResultType(c);
                if (ta == typeof(string) && IsInteger(tb)) l = "tsql_to_bigint((" + l + ")::text)";
                if (tb == typeof(string) && IsInteger(ta)) r = "tsql_to_bigint((" + r + ")::text)";
                return l + " " + op + " " + r;
            });
        }
        private static IDQExpression V(object value) { return value as IDQExpression ?? Value(value); }
        private static bool IsInteger(Type t)
        {
            t = t == null ? null : SqlTypes.Underlying(t);
            return t == typeof(long) || t == typeof(int) || t == typeof(short);
        }

        public static DQCondition EQ(JoinAlias a, string fa, JoinAlias b, string fb) { return Compare(Field(a, fa), "=", Field(b, fb)); }
        public static DQCondition EQ(JoinAlias a, string field, object value) { return Compare(Field(a, field), "=", V(value)); }
        public static DQCondition EQ(string field, object value) { return Compare(Field(field), "=", V(value)); }
        public new static DQCondition EQ(IDQExpression a, IDQExpression b) { return Compare(a, "=", b); }

        /// <summary>Not equal to the value, or, given several values, in none of them.</summary>
        public static DQCondition InEQ(JoinAlias a, string field, params object[] values) { return NotIn(Field(a, field), values); }
        public static DQCondition InEQ(string field, params object[] values) { return NotIn(Field(field), values); }
        public new static DQCondition InEQ(IDQExpression a, IDQExpression b) { return Compare(a, "<>", b); }
        private static DQCondition NotIn(DQExpression e, object[] values)
        {
            if (values == null) values = new object[] { null };
            if (values.Length == 1) return Compare(e, "<>", V(values[0]));
            return And(values.Select(v => (IDQExpression)Compare(e, "<>", V(v))).ToArray());
        }

        public static DQCondition LessThan(string field, object value) { return Compare(Field(field), "<", V(value)); }
        public static DQCondition LessThan(JoinAlias a, string field, object value) { return Compare(Field(a, field), "<", V(value)); }
        public static DQCondition LessThan(JoinAlias a, string fa, JoinAlias b, string fb) { return Compare(Field(a, fa), "<", Field(b, fb)); }
        public new static DQCondition LessThan(IDQExpression a, IDQExpression b) { return Compare(a, "<", b); }
        public static DQCondition LessThanOrEqual(string field, object value) { return Compare(Field(field), "<=", V(value)); }
        public static DQCondition LessThanOrEqual(JoinAlias a, string field, object value) { return Compare(Field(a, field), "<=", V(value)); }
        public new static DQCondition LessThanOrEqual(IDQExpression a, IDQExpression b) { return Compare(a, "<=", b); }
        public static DQCondition GreaterThan(string field, object value) { return Compare(Field(field), ">", V(value)); }
        public static DQCondition GreaterThan(JoinAlias a, string field, object value) { return Compare(Field(a, field), ">", V(value)); }
        public new static DQCondition GreaterThan(IDQExpression a, IDQExpression b) { return Compare(a, ">", b); }
        public static DQCondition GreaterThanOrEqual(string field, object value) { return Compare(Field(field), ">=", V(value)); }
        public static DQCondition GreaterThanOrEqual(JoinAlias a, string field, object value) { return Compare(Field(a, field), ">=", V(value)); }
        public new static DQCondition GreaterThanOrEqual(IDQExpression a, IDQExpression b) { return Compare(a, ">=", b); }

        /// <summary>Contains the value (wrapped in % unless it has its own wildcards); case-insensitive, as under
        /// SQL Server's default collation.</summary>
        public static DQCondition Like(string field, object value) { return Like(Field(field), value, true); }
        public static DQCondition Like(JoinAlias a, string field, object value) { return Like(Field(a, field), value, true); }
        public static DQCondition Like(IDQExpression e, object value, bool contains)
        {
            var s = Convert.ToString(value, CultureInfo.InvariantCulture) ?? "";
            if (contains && !s.Contains("%")) s = "%" + s + "%";
            return new DQCondition(c => "(" + c.Render(e) + ")::varchar ILIKE " + c.Param(s));
        }

        public static DQCondition InList(IDQExpression e, params IDQExpression[] values)
        {
            if (values == null || values.Length == 0) return new DQCondition(c => "1 = 0");
            // As in Compare: SQL Server converts strings in the list of an integer field to the integer type.
            return new DQCondition(c => c.Render(e) + " IN (" + string.Join(", ", values.Select(v =>
                IsInteger(E(e).ResultType(c)) && E(v).ResultType(c) == typeof(string) ? "tsql_to_bigint((" + c.Render(v) + ")::text)" : c.Render(v))) + ")");
        }
        public static DQCondition InList(IDQExpression e, IEnumerable values)
        {
            return InList(e, values.Cast<object>().Select(v => (IDQExpression)V(v)).ToArray());
        }

        public static DQCondition IsNull(IDQExpression e) { return new DQCondition(c => c.Render(e) + " IS NULL"); }
        public static DQCondition IsNotNull(IDQExpression e) { return new DQCondition(c => c.Render(e) + " IS NOT NULL"); }
        public static DQCondition Not(IDQExpression e) { return new DQCondition(c => "NOT (" + c.Render(e) + ")"); }

        public static DQCondition And(params IDQExpression[] parts) { return Group("AND", parts); }
        public static DQCondition And(IEnumerable<IDQExpression> parts) { return Group("AND", parts.ToArray()); }
        public static DQCondition Or(params IDQExpression[] parts) { return Group("OR", parts); }
        public static DQCondition Or(IEnumerable<IDQExpression> parts) { return Group("OR", parts.ToArray()); }
        private static DQCondition Group(string op, IDQExpression[] parts)
        {
            var list = parts.Where(p => p != null).ToArray();
            // An empty group restricts nothing, AND or OR alike (运费统计表 adds the OR of the chosen labels even when none is chosen).
            if (list.Length == 0) return new DQCondition(c => "1 = 1");
            return new DQCondition(c => "(" + string.Join(" " + op + " ", list.Select(c.Render)) + ")");
        }
    }

    /// <summary>An AND-group of conditions (WHERE / HAVING).</summary>
    [Serializable]
    public class DQGroupCondition : DQCondition
    {
        public DQGroupCondition() : base(null) { Conditions = new ConditionList(); }
        public ConditionList Conditions { get; private set; }
        public void AddCondition(IDQExpression e) { Conditions.Add(e); }
        public override string Sql(SqlContext c)
        {
            var list = Conditions.Where(x => x != null).ToList();
            return list.Count == 0 ? "" : string.Join(" AND ", list.Select(x => "(" + c.Render(x) + ")"));
        }
    }

    [Serializable]
    public class ConditionList : List<IDQExpression>
    {
        public void Add(params IDQExpression[] conditions) { AddRange(conditions); }

        /// <summary>Adds "field IN (values)" (no row matches an empty list).</summary>
        public void EFieldInList(IDQExpression field, IEnumerable<long> values)
        {
            Add(DQCondition.InList(field, values.Select(v => (IDQExpression)DQExpression.Value(v)).ToArray()));
        }
    }

    /// <summary>A FROM/JOIN item.</summary>
    [Serializable]
    public class DQDmoSource
    {
        public DQDmoSource(JoinAlias alias) { Alias = alias; }
        public JoinAlias Alias { get; private set; }
    }

    [Serializable]
    public class DQFromClause
    {
        internal readonly List<Tuple<JoinType, DQDmoSource, IDQExpression>> Joins = new List<Tuple<JoinType, DQDmoSource, IDQExpression>>();
        public DQDmoSource RootSource { get; protected set; }
        public DQFromDom AddJoin(JoinType type, DQDmoSource source, IDQExpression condition)
        {
            Joins.Add(Tuple.Create(type, source, condition));
            return (DQFromDom)this;
        }
        public DQFromDom AddJoin(JoinType type, JoinAlias alias, IDQExpression condition) { return AddJoin(type, new DQDmoSource(alias), condition); }
    }

    /// <summary>The FROM clause: the root class and its joins.</summary>
    [Serializable]
    public class DQFromDom : DQFromClause
    {
        public DQFromDom(JoinAlias root) { RootSource = new DQDmoSource(root); }
    }

    public interface IDQSelectColumn
    {
        string Name { get; }
        IDQExpression Expression { get; }
    }

    /// <summary>A named select-list item.</summary>
    [Serializable]
    public class DQSelectColumn : IDQSelectColumn
    {
        public DQSelectColumn(IDQExpression expression, string name) { Expression = expression; Name = name; }
        public string Name { get; private set; }
        public IDQExpression Expression { get; private set; }
        /// <summary>The field a column named otherwise shows (Field("OrderTime", "上次订货日期")); rows still answer to the field's name.</summary>
        public string SourceField { get; private set; }
        /// <summary>
        /// The header of an aggregate of a field given with a caption: Sum("Money", "销售金额") is the column
        /// "SUM(Money)" shown (and named in SQL) as 销售金额.
        /// </summary>
        public string Caption { get; private set; }

        private static DQSelectColumn Aggregate(string fn, IDQExpression e, string field, string caption)
        {
            return caption == null ? new DQSelectColumn(e, field) : new DQSelectColumn(e, fn + "(" + field + ")") { Caption = caption };
        }

        public static DQSelectColumn Create(IDQExpression e, string name) { return new DQSelectColumn(e, name); }
        public static DQSelectColumn Field(string field) { return new DQSelectColumn(DQExpression.Field(field), field); }
        public static DQSelectColumn Field(string field, JoinAlias alias) { return new DQSelectColumn(DQExpression.Field(alias, field), field); }
        public static DQSelectColumn Field(string field, JoinAlias alias, string name) { return new DQSelectColumn(DQExpression.Field(alias, field), name ?? field); }
        public static DQSelectColumn Field(string field, string name) { return new DQSelectColumn(DQExpression.Field(field), name ?? field) { SourceField = field }; }
        public static DQSelectColumn Sum(string field) { return Sum(field, null); }
        public static DQSelectColumn Sum(string field, string caption) { return Aggregate("SUM", DQExpression.Sum(DQExpression.Field(field)), field, caption); }
        public static DQSelectColumn Sum(JoinAlias alias, string field) { return Sum(alias, field, null); }
        public static DQSelectColumn Sum(JoinAlias alias, string field, string name) { return new DQSelectColumn(DQExpression.Sum(DQExpression.Field(alias, field)), name ?? field); }
        public static DQSelectColumn Sum(DQSelectColumn column) { return new DQSelectColumn(DQExpression.Sum(column.Expression), column.Name); }
        public static DQSelectColumn Sum(IDQExpression e, string name) { return new DQSelectColumn(DQExpression.Sum(e), name); }
        /// <summary>A running total: the sum of e over the rows up to this one, in the query's order.</summary>
        public static DQSelectColumn SumUp(IDQExpression e, string name) { return new DQSelectColumn(e, name) { RunningTotal = true }; }
        public static DQSelectColumn SumUp(string field, string name) { return SumUp(DQExpression.Field(field), name); }
        public bool RunningTotal { get; private set; }
        public static DQSelectColumn Avg(string field) { return Avg(field, null); }
        public static DQSelectColumn Avg(string field, string caption) { return Aggregate("AVG", DQExpression.Avg(DQExpression.Field(field)), field, caption); }
        public static DQSelectColumn Avg(JoinAlias alias, string field, string name) { return new DQSelectColumn(DQExpression.Avg(DQExpression.Field(alias, field)), name ?? field); }
        public static DQSelectColumn Max(string field) { return Max(field, null); }
        public static DQSelectColumn Max(string field, string caption) { return Aggregate("MAX", DQExpression.Max(DQExpression.Field(field)), field, caption); }
        public static DQSelectColumn Max(JoinAlias alias, string field, string name) { return new DQSelectColumn(DQExpression.Max(DQExpression.Field(alias, field)), name ?? field); }
        public static DQSelectColumn Count(string name) { return new DQSelectColumn(DQExpression.Count(), name ?? "Count"); }
        public static DQSelectColumn SubQuery(DQueryDom dom, string name) { return new DQSelectColumn(DQExpression.SubQuery(dom), name); }
    }

    [Serializable]
    public class DQSelectColumnCollection : List<IDQSelectColumn>
    {
        public DQSelectColumnCollection AddField(string field) { Add(DQSelectColumn.Field(field)); return this; }
        public DQSelectColumnCollection AddField(string field, JoinAlias alias) { Add(DQSelectColumn.Field(field, alias)); return this; }
    }

    [Serializable]
    public class DQOrderByExpression
    {
        public DQOrderByExpression(IDQExpression e, bool desc) { Expression = e; Desc = desc; }
        public IDQExpression Expression { get; private set; }
        public bool Desc { get; private set; }
        public static DQOrderByExpression Create(string field) { return new DQOrderByExpression(DQExpression.Field(field), false); }
        public static DQOrderByExpression Create(string field, bool desc) { return new DQOrderByExpression(DQExpression.Field(field), desc); }
        public static DQOrderByExpression Create(JoinAlias alias, string field) { return new DQOrderByExpression(DQExpression.Field(alias, field), false); }
        public static DQOrderByExpression Create(JoinAlias alias, string field, bool desc) { return new DQOrderByExpression(DQExpression.Field(alias, field), desc); }
        public static DQOrderByExpression Create(IDQExpression e, bool desc) { return new DQOrderByExpression(e, desc); }
        public static DQOrderByExpression Create(IDQExpression e) { return new DQOrderByExpression(e, false); }
    }

    [Serializable]
    public class DQOrderBy
    {
        public DQOrderBy() { Expressions = new List<DQOrderByExpression>(); }
        public List<DQOrderByExpression> Expressions { get; private set; }
        public DQOrderBy AddField(string field) { Expressions.Add(DQOrderByExpression.Create(field)); return this; }
    }

    [Serializable]
    public class DQGroupBy
    {
        public DQGroupBy() { Expressions = new List<IDQExpression>(); }
        public List<IDQExpression> Expressions { get; private set; }
    }

    [Serializable]
    public class DQUnion
    {
        public DQueryDom Select { get; set; }
        public UnionType Type { get; set; }
    }

    /// <summary>A SELECT over DMO classes.</summary>
    [Serializable]
    public class DQueryDom : ICloneable
    {
        public DQueryDom(JoinAlias root) : this(new DQFromDom(root)) { }
        public DQueryDom(DQFromDom from) : this(from, null) { }
        public DQueryDom(DQFromDom from, object unused)
        {
            From = from;
            Columns = new DQSelectColumnCollection();
            Where = new DQGroupCondition();
            Having = new DQGroupCondition();
            GroupBy = new DQGroupBy();
            OrderBy = new DQOrderBy();
            UnionNext = new DQUnion();
        }

        public DQFromDom From { get; private set; }
        public DQSelectColumnCollection Columns { get; set; }
        public DQGroupCondition Where { get; private set; }
        public DQGroupCondition Having { get; private set; }
        public DQGroupBy GroupBy { get; private set; }
        public DQOrderBy OrderBy { get; private set; }
        public SelectRange Range { get; set; }
        public bool Distinct { get; set; }
        public DQUnion UnionNext { get; private set; }

        public SelectDom Build() { return BuildIn(new SqlContext(true)); }
        public SelectDom Build(DbProviderType provider) { return Build(); }
        public SelectDom Build(DbProviderType provider, DbmsType dbms) { return Build(); }

        /// <summary>A copy with its own columns, joins, conditions, grouping and order (changing the copy leaves this query as it is).</summary>
        public object Clone()
        {
            var copy = (DQueryDom)MemberwiseClone();
            copy.From = new DQFromDom(From.RootSource.Alias);
            copy.From.Joins.AddRange(From.Joins);
            copy.Columns = new DQSelectColumnCollection();
            copy.Columns.AddRange(Columns);
            copy.Where = new DQGroupCondition();
            copy.Where.Conditions.AddRange(Where.Conditions);
            copy.Having = new DQGroupCondition();
            copy.Having.Conditions.AddRange(Having.Conditions);
            copy.GroupBy = new DQGroupBy();
            copy.GroupBy.Expressions.AddRange(GroupBy.Expressions);
            copy.OrderBy = new DQOrderBy();
            copy.OrderBy.Expressions.AddRange(OrderBy.Expressions);
            return copy;
        }

        private Dictionary<Type, KeyValuePair<IList<string>, DQueryDom>> queryTables;

        /// <summary>Lets the class stand for a query in this query's FROM clause: its columns are the query's, named as listed.</summary>
        public void RegisterQueryTable(Type type, IList<string> columns, DQueryDom query)
        {
            if (queryTables == null) queryTables = new Dictionary<Type, KeyValuePair<IList<string>, DQueryDom>>();
            queryTables[type] = new KeyValuePair<IList<string>, DQueryDom>(columns, query);
        }

        /// <summary>
        /// A query from "select a.F1, a.F2 from [Full.Class.Name] as a": the class is looked up among the
        /// loaded assemblies, the listed fields become columns.
        /// </summary>
        public static DQueryDom Parse(string text)
        {
            var m = System.Text.RegularExpressions.Regex.Match(text,
                @"^\s*select\s+(?<cols>.+?)\s+from\s+\[?(?<type>[\w\.]+)\]?(\s+as)?\s+(?<alias>\w+)\s*$",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline);
            if (!m.Success) throw new FormatException("Cannot parse query: " + text);
            var typeName = m.Groups["type"].Value;
            var type = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
                .Select(a => a.GetType(typeName, false)).FirstOrDefault(t => t != null);
            var alias = new JoinAlias(m.Groups["alias"].Value, type);
            var dom = new DQueryDom(alias);
            foreach (var col in m.Groups["cols"].Value.Split(','))
            {
                var f = col.Trim();
                var dot = f.IndexOf('.');
                dom.Columns.Add(DQSelectColumn.Field(dot < 0 ? f : f.Substring(dot + 1), alias));
            }
            return dom;
        }

        /// <summary>The result type of each select column (for reading values back as the code expects them).</summary>
        public IList<Type> ColumnTypes(SqlContext c)
        {
            return Columns.Select(col => ((DQExpression)col.Expression).ResultType(c)).ToList();
        }

        /// <summary>Renders into a context that may be shared with an outer query (parameters, sub-query aliases).</summary>
        public SelectDom BuildIn(SqlContext outer)
        {
            var c = new SqlContext(outer.Inline) { Parameters = outer.Parameters, SubCount = outer.SubCount };
            foreach (var a in outer.Aliases) c.Aliases[a.Key] = a.Value;
            var root = From.RootSource.Alias;
            c.Root = root;
            c.Aliases[root.Name] = root;
            foreach (var j in From.Joins) c.Aliases[j.Item2.Alias.Name] = j.Item2.Alias;

            var dom = new SelectDom { Distinct = Distinct, Range = Range };
            var from = new StringBuilder(Source(root, c));
            foreach (var j in From.Joins)
            {
                var on = j.Item3 == null ? null : c.Render(j.Item3);
                foreach (var p in c.PendingJoins) from.Append(' ').Append(p);
                c.PendingJoins.Clear();
                from.Append(' ').Append(JoinWord(j.Item1)).Append(' ').Append(Source(j.Item2.Alias, c));
                if (j.Item1 != JoinType.CrossJoin) from.Append(" ON ").Append(on ?? "1 = 1");
            }
            foreach (var col in Columns)
            {
                var sql = c.Render(col.Expression);
                if ((col as DQSelectColumn)?.RunningTotal == true)
                {
                    var order = string.Join(", ", OrderBy.Expressions.Select(o => c.Render(o.Expression) + (o.Desc ? " DESC NULLS LAST" : " NULLS FIRST")));
                    // A running total starts at 0: rows without a value add nothing, and it is never NULL (the pages unbox it).
                    sql = "COALESCE(SUM(" + sql + ") OVER (" + (order.Length > 0 ? "ORDER BY " + order + " " : "") + "ROWS UNBOUNDED PRECEDING), 0)";
                }
                dom.Columns.Add(new SelectColumn { Sql = sql, Alias = (col as DQSelectColumn)?.Caption ?? col.Name, Type = ((DQExpression)col.Expression).ResultType(c) });
            }
            dom.Where = Where.Sql(c);
            dom.GroupBy = string.Join(", ", GroupBy.Expressions.Select(c.Render));
            dom.Having = Having.Sql(c);
            // SQL Server sorts NULL as the lowest value.
            dom.OrderBy = string.Join(", ", OrderBy.Expressions.Select(o => c.Render(o.Expression) + (o.Desc ? " DESC NULLS LAST" : " NULLS FIRST")));
            foreach (var p in c.PendingJoins) from.Append(' ').Append(p);
            dom.From = from.ToString();
            if (UnionNext.Select != null)
            {
                var next = UnionNext.Select.BuildIn(c);
                dom.Unions.Add(new KeyValuePair<SelectDom, bool>(next, UnionNext.Type == UnionType.All));
                dom.Unions.AddRange(next.Unions);
                next.Unions.Clear();
            }
            outer.SubCount = c.SubCount;
            return dom;
        }

        private string Source(JoinAlias a, SqlContext c)
        {
            KeyValuePair<IList<string>, DQueryDom> q;
            if (queryTables != null && a.Type != null && queryTables.TryGetValue(a.Type, out q))
                return "(" + q.Value.BuildIn(c).ToSql() + ") " + SqlTypes.Name(a.Name) + " (" + string.Join(", ", q.Key.Select(SqlTypes.Name)) + ")";
            return DmoInfo.TableNameOf(a.Type) + " " + SqlTypes.Name(a.Name);
        }

        private static string JoinWord(JoinType t)
        {
            switch (t)
            {
                case JoinType.Left: case JoinType.LeftJoin: case JoinType.LEFT_JOIN: case JoinType.LEFT_OUTER_JOIN: case JoinType.LeftOuterJoin: return "LEFT JOIN";
                case JoinType.Right: case JoinType.RightJoin: return "RIGHT JOIN";
                case JoinType.Full: case JoinType.FullJoin: return "FULL JOIN";
                case JoinType.CrossJoin: return "CROSS JOIN";
                default: return "INNER JOIN";
            }
        }
    }
}
