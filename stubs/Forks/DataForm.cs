// Stand-in for the Forks data-form metadata: captions of a class's fields from its attributes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Forks.EnterpriseServices.DomainObjects2;

namespace Forks.EnterpriseServices.DataForm
{
    /// <summary>Name and caption of a field.</summary>
    public interface IDFFieldCore
    {
        string Name { get; }
        string Prompt { get; }
    }

    public interface IDFField : IDFFieldCore
    {
        Type Type { get; }
        DFInfo DFInfo { get; }
    }

    /// <summary>A field of a data form.</summary>
    public class DFField : IDFField
    {
        public string Name { get; internal set; }
        public string Prompt { get; internal set; }
        public Type Type { get; internal set; }
        public DFInfo DFInfo { get; internal set; }
        public PropertyInfo Property { get; internal set; }
    }

    /// <summary>The data form of a class: its fields by name, with captions from [DFPrompt]/[LogicName].</summary>
    public class DFInfo
    {
        private static readonly Dictionary<Type, DFInfo> cache = new Dictionary<Type, DFInfo>();

        public Type Type { get; private set; }
        public string LogicName { get; private set; }
        public DFFieldCollection Fields { get; private set; }

        public static DFInfo Get(Type type)
        {
            lock (cache)
            {
                DFInfo info;
                if (!cache.TryGetValue(type, out info)) cache[type] = info = new DFInfo(type);
                return info;
            }
        }

        private DFInfo(Type type)
        {
            Type = type;
            LogicName = NameOf(type) ?? type.Name;
            Fields = new DFFieldCollection();
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (var p in t.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                    if (!Fields.Contains(p.Name) && p.GetIndexParameters().Length == 0)
                    {
                        var prompt = (DFPromptAttribute)p.GetCustomAttributes(typeof(DFPromptAttribute), true).FirstOrDefault();
                        Fields.Add(new DFField { Name = p.Name, Prompt = Terms(prompt != null ? prompt.Prompt : NameOf(p) ?? p.Name), Type = p.PropertyType, DFInfo = this, Property = p });
                    }
        }

        /// <summary>Captions name the platform's configurable terms as "${购货客户}"; the stand-in shows the term itself.</summary>
        private static string Terms(string caption) { return System.Text.RegularExpressions.Regex.Replace(caption, @"\$\{([^}]*)\}", "$1"); }

        private static string NameOf(MemberInfo m)
        {
            var ln = (LogicNameAttribute)m.GetCustomAttributes(typeof(LogicNameAttribute), true).FirstOrDefault();
            return ln == null ? null : ln.Name;
        }
    }

    public class DFFieldCollection : System.Collections.ObjectModel.KeyedCollection<string, IDFField>
    {
        public DFFieldCollection() : base(StringComparer.OrdinalIgnoreCase) { }
        protected override string GetKeyForItem(IDFField item) { return item.Name; }
    }
}
