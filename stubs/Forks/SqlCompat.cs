// Stand-in for SQL Server: installs the PostgreSQL functions, operator and view (Compat.sql) that
// serve the T-SQL built-ins the project calls by name, such as isnull, getdate, day and datediff.
using System.IO;
using System.Linq;

namespace Forks.EnterpriseServices.DomainObjects2
{
    public static class SqlCompat
    {
        /// <summary>Runs the compat script on the session's database; it may run again (it replaces what it made).</summary>
        public static void Install(IDmoSession session)
        {
            var asm = typeof(SqlCompat).Assembly;
            var name = asm.GetManifestResourceNames().First(n => n.EndsWith("Compat.sql"));
            using (var reader = new StreamReader(asm.GetManifestResourceStream(name)))
                session.ExecuteSqlNonQuery(reader.ReadToEnd());
        }
    }
}
