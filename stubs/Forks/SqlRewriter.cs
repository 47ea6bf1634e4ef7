// Stand-in for SQL Server: rewrites the T-SQL the project writes by hand into PostgreSQL on its
// way to the server. The project's SQL text itself is never edited.
using System.Text;

namespace Forks.EnterpriseServices.DomainObjects2
{
    public static class SqlRewriter
    {
        public static string Rewrite(string sql)
        {
            var sb = new StringBuilder(sql.Length);
            for (int i = 0; i < sql.Length; i++)
            {
                char ch = sql[i];
                if (ch == '\'')
                {
                    int j = i + 1;
                    while (j < sql.Length && !(sql[j] == '\'' && (j + 1 >= sql.Length || sql[j + 1] != '\''))) j += sql[j] == '\'' ? 2 : 1;
                    sb.Append(sql, i, System.Math.Min(j + 1, sql.Length) - i);
                    i = j;
                }
                else if (ch == '[')
                {
                    int j = sql.IndexOf(']', i);
                    if (j < 0) { sb.Append(ch); continue; }
                    sb.Append(sql, i + 1, j - i - 1);
                    i = j;
                }
                else sb.Append(ch);
            }
            return sb.ToString().Replace("dbo.", "");
        }
    }
}
