// Stand-in for the Forks configuration store: [ConfigurationEnabled] classes whose *ConfigRef
// properties are filled from settings stored in the database (table Forks_Configuration).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Forks.EnterpriseServices.DomainObjects2;

namespace Forks.Utils.Configuration
{
    /// <summary>Marks a class whose *ConfigRef properties are stored settings.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ConfigurationEnabledAttribute : Attribute { }

    /// <summary>A stored setting: its value, the given default until a stored value is filled in.</summary>
    [Serializable]
    public abstract class ConfigRef
    {
        internal abstract string Text { get; set; }
    }

    [Serializable]
    public class IntConfigRef : ConfigRef
    {
        public IntConfigRef(int value) { Value = value; }
        public int Value { get; set; }
        internal override string Text
        {
            get { return Value.ToString(CultureInfo.InvariantCulture); }
            set { Value = int.Parse(value, CultureInfo.InvariantCulture); }
        }
        public static implicit operator int(IntConfigRef r) { return r.Value; }
        public override string ToString() { return Text; }
    }

    [Serializable]
    public class BoolConfigRef : ConfigRef
    {
        public BoolConfigRef(bool value) { Value = value; }
        public bool Value { get; set; }
        internal override string Text
        {
            get { return Value ? "true" : "false"; }
            set { Value = value == "1" || value.Equals("true", StringComparison.OrdinalIgnoreCase); }
        }
        public static implicit operator bool(BoolConfigRef r) { return r.Value; }
        public override string ToString() { return Text; }
    }

    [Serializable]
    public class DecimalConfigRef : ConfigRef
    {
        public DecimalConfigRef(decimal value) { Value = value; }
        public decimal Value { get; set; }
        internal override string Text
        {
            get { return Value.ToString(CultureInfo.InvariantCulture); }
            set { Value = decimal.Parse(value, CultureInfo.InvariantCulture); }
        }
        public static implicit operator decimal(DecimalConfigRef r) { return r.Value; }
        public override string ToString() { return Text; }
    }

    /// <summary>
    /// Reads and writes the settings of a [ConfigurationEnabled] object. Each *ConfigRef property is one
    /// row of Forks_Configuration, named "&lt;class full name&gt;.&lt;property&gt;".
    /// </summary>
    public static class ConfigurationUtil
    {
        private const string Table = "Forks_Configuration";

        /// <summary>Overwrites each setting that has a stored value; the others keep their defaults.</summary>
        public static void Fill(object config)
        {
            using (var session = Dmo.NewSession())
            {
                if (!DmoSchema.Exists(session, Table)) return;
                foreach (var p in Settings(config))
                {
                    var stored = session.ExecuteSqlScalar("SELECT Value FROM " + Table + " WHERE Name = @p0", NameOf(config, p));
                    var r = (ConfigRef)p.GetValue(config);
                    if (stored != null && r != null) r.Text = stored.ToString();
                }
            }
        }

        /// <summary>Stores every setting of the object.</summary>
        public static void Save(object config)
        {
            using (var session = Dmo.NewSession())
            {
                session.ExecuteSqlNonQuery("CREATE TABLE IF NOT EXISTS " + Table + " (Name varchar PRIMARY KEY, Value varchar)");
                foreach (var p in Settings(config))
                {
                    var r = (ConfigRef)p.GetValue(config);
                    if (r == null) continue;
                    session.ExecuteSqlNonQuery("INSERT INTO " + Table + " (Name, Value) VALUES (@p0, @p1) ON CONFLICT (Name) DO UPDATE SET Value = EXCLUDED.Value",
                        NameOf(config, p), r.Text);
                }
                session.Commit();
            }
        }

        private static PropertyInfo[] Settings(object config)
        {
            return config.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => typeof(ConfigRef).IsAssignableFrom(p.PropertyType) && p.GetIndexParameters().Length == 0).ToArray();
        }

        private static string NameOf(object config, PropertyInfo p) { return config.GetType().FullName + "." + p.Name; }
    }
}
