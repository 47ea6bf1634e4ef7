// Stand-in for the vendor's web plug-in framework: plug-in contracts, the plug-in list, the
// signed-in user, per-user profiles and the BL base they rest on.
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
        [LogicName("停用")] public bool Stopped { get; set; }
    }

    /// <summary>The signed-in user (set by the host's sign-in stand-in, or by a test).</summary>
    public static class BLContext
    {
        private static WpfUser user;
        public static WpfUser User
        {
            get { if (user == null) throw new InvalidOperationException("No user is signed in."); return user; }
            set { user = value; }
        }
        public static ISet<string> Roles = new HashSet<string>();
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

    /// <summary>A plug-in's per-user settings: one row per user in the plug-in's UserProfile table.</summary>
    public abstract class UserProfileBaseBL<T> : BLBase, IUserProfileBaseBL<T> where T : UserProfileBase, new()
    {
        public abstract string PluginName { get; }

        /// <summary>The signed-in user's profile; a new one (not yet saved) when there is none.</summary>
        public T Load()
        {
            return Run(() =>
            {
                var q = new DmoQuery(typeof(T));
                q.Where.Conditions.Add(DQCondition.EQ("User_ID", BLContext.User.ID));
                return (T)Session.ExecuteScalar(q) ?? new T { User_ID = BLContext.User.ID };
            });
        }

        /// <summary>Stores the profile as the signed-in user's.</summary>
        public void Save(T profile)
        {
            Run(() =>
            {
                profile.User_ID = BLContext.User.ID;
                if (profile.ID == 0)
                {
                    var q = new DmoQuery(typeof(T));
                    q.Where.Conditions.Add(DQCondition.EQ("User_ID", profile.User_ID));
                    var old = (T)Session.ExecuteScalar(q);
                    if (old != null) profile.ID = old.ID;
                }
                Session.AddUpdate(profile);
            });
        }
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
