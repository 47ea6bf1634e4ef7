// Stand-in for the vendor's web plug-in framework: plug-in contracts, the plug-in list, the
// signed-in user and the organisations it is authorised for, per-user profiles and the BL base
// they rest on, exported BL methods.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.BusinessInterfaces;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using FendaVan.WebPluginFramework.Plugins;
using FendaVan.WebPluginFramework.Profiles;

namespace FendaVan.WebPluginFramework
{
    /// <summary>A plug-in's start-up class; OnInit runs once when the application starts.</summary>
    public interface IPluginClass
    {
        void OnInit();
    }

    /// <summary>A view class whose SELECT the platform creates in the database.</summary>
    public interface ICreateView
    {
        ISqlDom CreateView();
    }

    /// <summary>A union view: the view classes whose rows it unites.</summary>
    public interface ICreateUnionView
    {
        Type[] GetChildViewType();
    }

    /// <summary>A plug-in's database initialisation, run once when the plug-in is first installed.</summary>
    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class)]
    public abstract class WpfUnitDbInitAttribute : Attribute
    {
        public abstract void Init(TransactionContext sessionContext);
    }

    /// <summary>A user of the application.</summary>
    [Serializable, DFClass, LogicName("用户")]
    public class WpfUser : FendaVan.WPFFrameworks.Base
    {
        [LogicName("用户名")] public string Name { get; set; }
        [LogicName("助记码")] public string Spell { get; set; }
        [LogicName("停用")] public bool Stopped { get; set; }
    }

    /// <summary>The signed-in user (set by the host's sign-in stand-in, or by a test) and the current time.</summary>
    public static class BLContext
    {
        private static WpfUser user;
        public static WpfUser User
        {
            get { if (user == null) throw new InvalidOperationException("No user is signed in."); return user; }
            set { user = value; }
        }
        public static ISet<string> Roles = new HashSet<string>();

        public static DateTime Now { get { return DateTime.Now; } }
        public static DateTime Today { get { return DateTime.Today; } }
    }

    /// <summary>Marks a class as a business object of a plug-in.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BOClassAttribute : Attribute { }

    /// <summary>An organisation a user is authorised for (one row per user and organisation).</summary>
    [Serializable, DFClass, LogicName("组织授权")]
    public class OrganizationAuthorized : FendaVan.WPFFrameworks.Base
    {
        [LogicName("用户")] public long User_ID { get; set; }
        [LogicName("组织")] public long Organization_ID { get; set; }
    }

    /// <summary>The organisations one user is authorised for.</summary>
    public class OrganizationAuthorizedList
    {
        public OrganizationAuthorizedList(IEnumerable<long> organizationIDs) { Organization_IDs = organizationIDs.ToList(); }
        public IList<long> Organization_IDs { get; private set; }

        /// <summary>Whether the user is authorised for the organisation (never for none).</summary>
        public bool OrganizationIsInRole(long? organizationID)
        {
            return organizationID != null && Organization_IDs.Contains(organizationID.Value);
        }
    }

    [BusinessInterface(typeof(OrganizationAuthorizedBL))]
    public interface IOrganizationAuthorizedBL
    {
        OrganizationAuthorizedList LoadByUserID(long userID);
    }

    /// <summary>Reads users' organisation authorisations (table WebPluginFramework_OrganizationAuthorized).</summary>
    public class OrganizationAuthorizedBL : BLBase, IOrganizationAuthorizedBL
    {
        public OrganizationAuthorizedList LoadByUserID(long userID)
        {
            return Run(() =>
            {
                var dom = new DQueryDom(new JoinAlias(typeof(OrganizationAuthorized)));
                dom.Columns.Add(DQSelectColumn.Field("Organization_ID"));
                dom.Where.Conditions.Add(DQCondition.EQ("User_ID", userID));
                var ids = new List<long>();
                using (var r = Session.ExecuteReader(dom))
                    while (r.Read()) ids.Add((long)r[0]);
                return new OrganizationAuthorizedList(ids);
            });
        }
    }

    /// <summary>The loaded plug-in assemblies.</summary>
    public class PluginManager
    {
        private static readonly PluginManager current = new PluginManager();
        private readonly List<Assembly> assemblies = new List<Assembly>();
        public static PluginManager Current { get { return current; } }

        public void Add(Assembly assembly) { if (!assemblies.Contains(assembly)) assemblies.Add(assembly); }
        public Assembly[] Assemblies { get { return assemblies.ToArray(); } }
        public Assembly[] GetAssembliesByType(AssemblyFileTypes types) { return assemblies.ToArray(); }

        /// <summary>Loadable types of every plug-in assembly.</summary>
        public IEnumerable<Type> Types
        {
            get
            {
                foreach (var a in assemblies)
                {
                    Type[] ts;
                    try { ts = a.GetTypes(); } catch (ReflectionTypeLoadException e) { ts = e.Types.Where(t => t != null).ToArray(); }
                    foreach (var t in ts) yield return t;
                }
            }
        }
    }

    /// <summary>Base of the platform's BLs: works in the caller's context, or in its own transaction.</summary>
    public abstract class BLBase : IDmoContext, IContextBound
    {
        private TransactionContext own;
        public IDmoContext Context { get; set; }

        public IDmoSession Session
        {
            get { return Context != null ? Context.Session : (own ?? (own = new TransactionContext())).Session; }
        }

        /// <summary>Runs work in the caller's context, or in a transaction of its own committed at the end.</summary>
        protected TResult Run<TResult>(Func<TResult> work)
        {
            if (Context != null || own != null) return work();
            own = new TransactionContext();
            try { var r = work(); own.Commit(); return r; }
            finally { own.Dispose(); own = null; }
        }

        protected void Run(Action work) { Run(() => { work(); return 0; }); }
    }

    public interface IUserProfileBaseBL<T> where T : UserProfileBase
    {
        T Load();
        void Save(T profile);
    }

}

namespace FendaVan.WebPluginFramework.Plugins
{
    [Flags]
    public enum AssemblyFileTypes { Plugin = 1, LogicAssembly = 2, LogicDLL = 4 }
}

namespace FendaVan.WebPluginFramework.Profiles
{
    /// <summary>Base of each plug-in's UserProfile: the user it belongs to.</summary>
    [Serializable]
    public abstract class UserProfileBase : FendaVan.WPFFrameworks.Base
    {
        [LogicName("用户")]
        public long User_ID { get; set; }
    }
}

namespace FendaVan.WebPluginFramework.Install
{
    /// <summary>A one-time change to the data, run by the installer.</summary>
    public interface IDataPatch
    {
        void Execute(TransactionContext context);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class DataPatchAttribute : Attribute { }
}

namespace FendaVan.WebPluginFramework.BL
{
    /// <summary>Marks an IBLMethod class that clients may call by name (BLMethods.Execute).</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BLExportAttribute : Attribute { }

    /// <summary>Named inputs and outputs of a BL method call; a missing name reads as null.</summary>
    [Serializable]
    public class DomainSpace
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public object this[string name]
        {
            get { object v; return values.TryGetValue(name, out v) ? v : null; }
            set { values[name] = value; }
        }

        public bool Defined(string name) { return values.ContainsKey(name); }
    }

    /// <summary>The context a BL method runs in: the caller's session.</summary>
    public interface IBMContext : IDmoContext
    {
    }

    /// <summary>Checks the inputs before a BL method runs; throws to refuse the call.</summary>
    public interface IBLValidator
    {
        void Validate(IBMContext context, DomainSpace space);
    }

    /// <summary>A BL method: reads its inputs from the space and writes its results into it.</summary>
    public interface IBLMethod
    {
        void Execute(IBMContext context, DomainSpace space);
        IEnumerable<IBLValidator> Validators { get; }
    }

    /// <summary>Calls exported BL methods by class name, each in a transaction of its own.</summary>
    public static class BLMethods
    {
        private class Context : IBMContext
        {
            private readonly IDmoContext inner;
            public Context(IDmoContext inner) { this.inner = inner; }
            public IDmoSession Session { get { return inner.Session; } }
        }

        /// <summary>Runs the [BLExport] class named (simple or full name) on the space and returns the space.</summary>
        public static DomainSpace Execute(string name, DomainSpace space)
        {
            var type = typeof(BLMethods).Assembly.GetTypes().Concat(PluginManager.Current.Types)
                .FirstOrDefault(t => typeof(IBLMethod).IsAssignableFrom(t) && t.IsDefined(typeof(BLExportAttribute), false)
                    && (t.Name == name || t.FullName == name));
            if (type == null) throw new ArgumentException("No exported BL method " + name);
            var method = (IBLMethod)Activator.CreateInstance(type, true);
            using (var tc = new TransactionContext())
            {
                var context = new Context(tc);
                if (method.Validators != null)
                    foreach (var v in method.Validators) v.Validate(context, space);
                method.Execute(context, space);
                tc.Commit();
            }
            return space;
        }
    }
}
