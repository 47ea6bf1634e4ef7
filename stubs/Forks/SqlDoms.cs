// Stand-in for the Forks SQL object model (Forks.EnterpriseServices.SqlDoms, Forks.Utils.Data):
// the SELECT text that DQueryDom.Build() produces and views complete with raw column expressions.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Forks.EnterpriseServices.SqlDoms
{
    /// <summary>A SQL statement object.</summary>
    public interface ISqlDom
    {
        string ToSql();
    }

    /// <summary>Join kinds; the project spells each kind several ways.</summary>
    public enum JoinType
    {
        Inner, InnerJoin, Join, INNEREQUIJOIN, JoinInner, INNERJOIN, INNER,
        Left, LeftJoin, LEFT_JOIN, LEFT_OUTER_JOIN, LeftOuterJoin,
        Right, RightJoin, Full, FullJoin, CrossJoin
    }

    public enum UnionType { AutoEleminateDistinct, All }

    /// <summary>Formats of DQExpression.DateToChar.</summary>
    public enum DateFormat
    {
        /// <summary>Year and month in Chinese: 2024年03月.</summary>
        CN_YYYYMM
    }

    /// <summary>Rows to skip and take (TOP / paging).</summary>
    public class SelectRange
    {
        public SelectRange(long offset, long length) { Offset = offset; Length = length; }
        public long Offset { get; private set; }
        public long Length { get; private set; }
        public static SelectRange All { get { return new SelectRange(0, -1); } }
        public static SelectRange Top(long n) { return new SelectRange(0, n); }
        public static SelectRange Create(long offset, long length) { return new SelectRange(offset, length); }
        public bool IsAll { get { return Offset <= 0 && Length < 0; } }
        public override bool Equals(object obj) { var r = obj as SelectRange; return r != null && r.Offset == Offset && r.Length == Length; }
        public override int GetHashCode() { return (int)(Offset * 31 + Length); }
        public static bool operator ==(SelectRange a, SelectRange b) { return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b); }
        public static bool operator !=(SelectRange a, SelectRange b) { return !(a == b); }
    }

    /// <summary>A SELECT statement as text pieces; Columns.AddExpression appends raw column expressions.</summary>
    public class SelectDom : ISqlDom
    {
        public SelectDom() { Columns = new SelectColumnList(); }

        public SelectColumnList Columns { get; private set; }
        public bool Distinct { get; set; }
        public string From { get; set; }
        public string Where { get; set; }
        public string GroupBy { get; set; }
        public string Having { get; set; }
        public string OrderBy { get; set; }
        public SelectRange Range { get; set; }
        /// <summary>Statements joined to this one by UNION (true = UNION ALL).</summary>
        public List<KeyValuePair<SelectDom, bool>> Unions = new List<KeyValuePair<SelectDom, bool>>();

        public string ToSql()
        {
            var sb = new StringBuilder("SELECT ");
            if (Distinct) sb.Append("DISTINCT ");
            sb.Append(Columns.Count == 0 ? "NULL AS dummy" : string.Join(", ", Columns.Select(c => c.Sql + (string.IsNullOrEmpty(c.Alias) ? "" : " AS " + Label(c.Alias)))));
            if (!string.IsNullOrEmpty(From)) sb.Append(" FROM ").Append(From);
            if (!string.IsNullOrEmpty(Where)) sb.Append(" WHERE ").Append(Where);
            if (!string.IsNullOrEmpty(GroupBy)) sb.Append(" GROUP BY ").Append(GroupBy);
            if (!string.IsNullOrEmpty(Having)) sb.Append(" HAVING ").Append(Having);
            var hasUnion = Unions.Count > 0;
            if (hasUnion)
            {
                foreach (var u in Unions) sb.Append(u.Value ? " UNION ALL " : " UNION ").Append(u.Key.ToSql());
                if (!string.IsNullOrEmpty(OrderBy) || (Range != null && !Range.IsAll))
                    sb.Insert(0, "SELECT * FROM (").Append(") u");
            }
            if (!string.IsNullOrEmpty(OrderBy)) sb.Append(" ORDER BY ").Append(OrderBy);
            if (Range != null && !Range.IsAll)
            {
                if (Range.Length >= 0) sb.Append(" LIMIT ").Append(Range.Length);
                if (Range.Offset > 0) sb.Append(" OFFSET ").Append(Range.Offset);
            }
            return sb.ToString();
        }

        public override string ToString() { return ToSql(); }

        /// <summary>A column alias: a plain name stays unquoted (case-folded); others ("金额|合计", "退货率/数量") are
        /// quoted, as SQL Server's [..] keeps them.</summary>
        /// <summary>A column alias as SQL: as it is when plain, else quoted.</summary>
        public static string Label(string alias)
        {
            bool plain = char.IsLetter(alias[0]) || alias[0] == '_';
            foreach (var ch in alias) plain &= char.IsLetterOrDigit(ch) || ch == '_';
            return plain ? alias : "\"" + alias.Replace("\"", "\"\"") + "\"";
        }
    }

    public class SelectColumn
    {
        public string Sql;
        public string Alias;
        public Type Type;
    }

    public class SelectColumnList : List<SelectColumn>
    {
        /// <summary>Appends a raw SQL column expression under an alias (T-SQL is rewritten on its way to the server).</summary>
        public SelectColumnList AddExpression(string sql, string alias)
        {
            Add(new SelectColumn { Sql = sql, Alias = alias });
            return this;
        }

        /// <summary>Appends a number (such as a DMO type id) as a constant column.</summary>
        public SelectColumnList AddExpression(short value, string alias)
        {
            return AddExpression(value.ToString(System.Globalization.CultureInfo.InvariantCulture), alias);
        }
    }

    /// <summary>The current provider and dialect.</summary>
    public static class Decide
    {
        public static Forks.Utils.Data.DbProviderType DbType { get { return Forks.Utils.Data.DbProviderType.Default; } }
        public static Forks.Utils.Data.DbmsType DbmsType { get { return Forks.Utils.Data.DbmsType.SqlServer; } }
    }
}

namespace Forks.Utils.Data
{
    /// <summary>Provider named when building SQL; the stand-in always produces SQL for its one server.</summary>
    public enum DbProviderType
    {
        Default, SqlClient, OleDb, SqlServer, MsSql, SqlServer2000Provider, SqlCe, ADONET, Sql, SqlServer2000Client20,
        OLEDB, AseManaged520, DataAccess, NetDataProvider, Irony, Sql2005, SqlClient2000, PrepareParameter, Sql2000,
        DbProviderFactories, Dmo, DbProvider, Net, SQLClient, ieDbProvider, RelationDBProvider, RD, SQLServer, Adonet,
        SqlServer2005, Sql2005Provider, DBProviderNormal, Access2000, SqlClientProvider, ADODotNet, SQLSERVER,
        W2K5Sqlizer, DbHelper, SqlProvider, Oledb, MsSqlDataProvider
    }

    /// <summary>Dialect named when building SQL; the stand-in always produces SQL for its one server.</summary>
    [Flags]
    public enum DbmsType
    {
        SqlServer = 0, MsSql = 0, SQLServer = 0, SqlServer2005 = 0, SQLServer2005 = 0, SqlServer2000 = 0,
        SqlServerCustom = 0, MSSQLSERVER = 0, MsSql2000 = 0, MsSql2005 = 0, PostgreSql = 0, MSSQL = 0, SQLSERVER = 0,
        SqlServer2008 = 0, MSSqlServer = 0, MsSqlServer = 0, MSSQLServer2000 = 0, SQL2005 = 0, MsAccess = 0,
        MSSql2005 = 0, Oracle = 0, mssql = 0, SqlMerge = 0, MsSqlClient2005 = 0, MSSql2000 = 0, MSSqlServer2000 = 0,
        MSSQL2005 = 0, MsSQL = 0, SQLSERVER2000 = 0, MSSqlServer9 = 0, Sql200012000 = 0
    }
}
