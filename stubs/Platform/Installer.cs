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
        /// each giving the union view's columns cast to their types.
        /// </summary>
        private static string ViewSql(Type view)
        {
            var o = Activator.CreateInstance(view, true);
            var single = o as ICreateView;
            if (single != null) return single.CreateView().ToSql();
            var cols = DmoInfo.Get(view).Columns;
            return string.Join(" UNION ALL ", ((ICreateUnionView)o).GetChildViewType().Select(child =>
                "SELECT " + string.Join(", ", cols.Select(c => "CAST(" + SqlTypes.Name(c.Name) + " AS " + SqlTypes.SqlType(c.Type) + ") AS " + SqlTypes.Name(c.Name)))
                + " FROM " + DmoInfo.TableNameOf(child)));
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
                            var sql = ViewSql(v);
                            DmoSchema.CreateView(tc.Session, v, sql);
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
