// Stand-in for the platform's installer: sets the database up for the loaded plug-ins (tables,
// views and union views in dependency order, data patches and unit initialisers once), then starts the plug-ins.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Forks.EnterpriseServices.BusinessInterfaces;
using Forks.EnterpriseServices.DomainObjects2;

namespace FendaVan.WebPluginFramework.Install
{
    public class SetupResult
    {
        public int Tables, Views, Patches, UnitInits, Plugins;
        public List<string> Errors = new List<string>();
    }

    public static class Installer
    {
        private const string Log = "WebPluginFramework_InstallLog";

        /// <summary>Every class of the platform and the loaded plug-ins.</summary>
        private static IEnumerable<Type> AllTypes()
        {
            return typeof(Installer).Assembly.GetTypes().Concat(PluginManager.Current.Types).Distinct();
        }

        public static SetupResult Setup(TextWriter log)
        {
            var result = new SetupResult();
            var types = AllTypes().ToList();
            using (var tc = new TransactionContext())
            {
                var entities = types.Where(DmoInfo.IsEntity).ToList();
                SqlCompat.Install(tc.Session);
                DmoSchema.CreateTables(tc.Session, entities);
                tc.Session.ExecuteSqlNonQuery("CREATE TABLE IF NOT EXISTS " + Log + " (Name varchar PRIMARY KEY, Done timestamp)");
                tc.Commit();
                result.Tables = entities.Count;
            }
            result.Views = CreateViews(types.Where(t => DmoInfo.IsView_(t) && (typeof(ICreateView).IsAssignableFrom(t) || typeof(ICreateUnionView).IsAssignableFrom(t))).ToList(), result.Errors);
            foreach (var t in types.Where(t => typeof(IDataPatch).IsAssignableFrom(t) && t.IsDefined(typeof(DataPatchAttribute), false) && !t.IsAbstract))
                if (Once("DataPatch:" + t.FullName, tc => ((IDataPatch)Activator.CreateInstance(t, true)).Execute(tc), result.Errors)) result.Patches++;
            foreach (var t in types.Where(t => typeof(WpfUnitDbInitAttribute).IsAssignableFrom(t) && !t.IsAbstract))
                if (Once("UnitDbInit:" + t.FullName, tc => ((WpfUnitDbInitAttribute)Activator.CreateInstance(t, true)).Init(tc), result.Errors)) result.UnitInits++;
            foreach (var t in types.Where(t => typeof(IPluginClass).IsAssignableFrom(t) && !t.IsAbstract && t.IsClass))
            {
                ((IPluginClass)Activator.CreateInstance(t, true)).OnInit();
                result.Plugins++;
            }
            if (log != null)
            {
                log.WriteLine("Database set up: {0} tables, {1} views, {2} data patches, {3} unit initialisers run; {4} plug-ins started.",
                    result.Tables, result.Views, result.Patches, result.UnitInits, result.Plugins);
                foreach (var e in result.Errors) log.WriteLine("  error: " + e);
            }
            return result;
        }

        /// <summary>Runs a step once per database, recording it in the install log.</summary>
        private static bool Once(string name, Action<TransactionContext> step, List<string> errors)
        {
            using (var tc = new TransactionContext())
            {
                if (tc.Session.ExecuteSqlScalar("SELECT 1 FROM " + Log + " WHERE Name = @p0", name) != null) return false;
                try
                {
                    step(tc);
                    tc.Session.ExecuteSqlNonQuery("INSERT INTO " + Log + " (Name, Done) VALUES (@p0, now())", name);
                    tc.Commit();
                    return true;
                }
                catch (Exception e) { errors.Add(name + ": " + e.GetBaseException().Message); return false; }
            }
        }

        /// <summary>
        /// The SELECT of a view: its CreateView(), or for a union view the UNION ALL of its child views,
        /// each giving the union view's columns; a child column of another type is cast to the
        /// property's type (PostgreSQL casts, so no SQL Server length applies).
        /// </summary>
        private static string ViewSql(IDmoSession session, Type view)
        {
            var o = Activator.CreateInstance(view, true);
            var single = o as ICreateView;
            if (single != null) return single.CreateView().ToSql();
            var cols = DmoInfo.Get(view).Columns;
            return string.Join(" UNION ALL ", ((ICreateUnionView)o).GetChildViewType().Select(child =>
            {
                var types = ColumnTypes(session, DmoInfo.TableNameOf(child)).ToDictionary(c => c.Key, c => c.Value);
                return "SELECT " + string.Join(", ", cols.Select(c =>
                {
                    string type, name = SqlTypes.Name(c.Name);
                    return types.TryGetValue(c.Name.ToLowerInvariant(), out type) && !Fits(type, c.Type) ? Typed(name, c.Type) + " AS " + name : name;
                })) + " FROM " + DmoInfo.TableNameOf(child);
            }));
        }

        /// <summary>
        /// SQL Server gives a bare NULL column of a view the type of what it meets (or int); PostgreSQL
        /// makes it text, which SUM, comparisons with numbers and unions then refuse. Such text columns
        /// are typed from the view's property: the view is made again over its own SELECT with them cast.
        /// </summary>
        private static void TypeTextColumns(IDmoSession session, Type view, string sql)
        {
            var props = new Dictionary<string, Type>();
            foreach (var c in DmoInfo.Get(view).Columns) props[c.Name.ToLowerInvariant()] = c.Type;
            var cols = ColumnTypes(session, DmoInfo.TableNameOf(view));
            Type t;
            if (!cols.Any(c => c.Value == "text" && props.TryGetValue(c.Key, out t) && !Fits("text", t))) return;
            var list = cols.Select(c =>
            {
                var q = "q.\"" + c.Key.Replace("\"", "\"\"") + "\"";
                return c.Value == "text" && props.TryGetValue(c.Key, out t) && !Fits("text", t) ? Typed(q, t) + " AS \"" + c.Key.Replace("\"", "\"\"") + "\"" : q;
            });
            session.ExecuteSqlNonQuery("DROP VIEW " + DmoInfo.TableNameOf(view));
            DmoSchema.CreateView(session, view, "SELECT " + string.Join(", ", list) + " FROM (" + sql + ") q");
        }

        /// <summary>Name and data type of each column of a table or view, in order.</summary>
        private static List<KeyValuePair<string, string>> ColumnTypes(IDmoSession session, string table)
        {
            var s = session.ExecuteSqlScalar("SELECT string_agg(column_name || chr(2) || data_type, chr(1) ORDER BY ordinal_position) FROM information_schema.columns"
                + " WHERE table_schema = current_schema() AND table_name = lower(@p0)", table) as string;
            return (s ?? "").Split(new[] { '\u0001' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(x => x.Split('\u0002')).Select(x => new KeyValuePair<string, string>(x[0], x[1])).ToList();
        }

        /// <summary>Whether a column of that PostgreSQL data type already holds values of the property's type.</summary>
        private static bool Fits(string dataType, Type property)
        {
            var type = SqlTypes.SqlType(property);
            if (type == "varchar") return dataType == "character varying" || dataType == "text" || dataType == "character";
            if (type.StartsWith("numeric")) return dataType == "numeric";
            if (type == "timestamp") return dataType == "timestamp without time zone";
            return dataType == type;
        }

        /// <summary>x cast to the column type of a property; integers as SQL Server converts them ('' → 0).</summary>
        private static string Typed(string x, Type property)
        {
            var type = SqlTypes.SqlType(property);
            if (type == "bigint") return "tsql_to_bigint(" + x + ")";
            if (type == "integer") return "tsql_to_int(" + x + ")";
            return "(" + x + ")::" + (type.StartsWith("numeric") ? "numeric" : type);
        }

        /// <summary>Creates each view once the views it reads exist: rounds until no view is left or none succeeds.</summary>
        private static int CreateViews(List<Type> views, List<string> errors)
        {
            var done = 0;
            var pending = views;
            using (var tc = new TransactionContext())
            {
                foreach (var v in views) tc.Session.ExecuteSqlNonQuery("DROP VIEW IF EXISTS " + DmoInfo.TableNameOf(v) + " CASCADE");
                tc.Commit();
            }
            var last = new Dictionary<Type, string>();
            while (pending.Count > 0)
            {
                var failed = new List<Type>();
                foreach (var v in pending)
                {
                    using (var tc = new TransactionContext())
                    {
                        try
                        {
                            var sql = ViewSql(tc.Session, v);
                            DmoSchema.CreateView(tc.Session, v, sql);
                            TypeTextColumns(tc.Session, v, sql);
                            tc.Commit();
                            done++;
                        }
                        catch (Exception e) { failed.Add(v); last[v] = e.GetBaseException().Message; }
                    }
                }
                if (failed.Count == pending.Count) break;
                pending = failed;
            }
            foreach (var v in pending) errors.Add("view " + v.FullName + ": " + last[v]);
            return done;
        }
    }
}
