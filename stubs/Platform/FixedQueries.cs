// Stand-in for the vendor platform's saved query sets (FixedQueriesSet), stored words (Words), framework settings and
// the named parameters a query container hands to its query definition.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.BusinessInterfaces;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.WebPluginFramework;

namespace FendaVan.WPFFrameworks
{
    /// <summary>
    /// A saved query set of a class (DmoTypeID): its name and its condition (Set, the text DFXamlUtil.Load reads).
    /// Sets form a tree: a set with a ParentID is a line of the set above it.
    /// </summary>
    [Serializable, DFClass, LogicName("预设查询条件")]
    public class FixedQueriesSet : Base
    {
        [LogicName("类型")] public int DmoTypeID { get; set; }
        [LogicName("上级")] public long? ParentID { get; set; }
        [LogicName("名称")] public string Name { get; set; }
        [LogicName("条件")] public string Set { get; set; }
    }

    [Serializable]
    public class FixedQueriesSetCollection : Collection<FixedQueriesSet>
    {
    }

    [BusinessInterface(typeof(FixedQueriesSetBL))]
    public interface IFixedQueriesSetBL
    {
        /// <summary>The sets of a class below a parent set (the top-level sets when parentID is null), in ID order.</summary>
        FixedQueriesSetCollection Load(int dmoTypeID, long? parentID);
        /// <summary>The set with that ID; null when there is none.</summary>
        FixedQueriesSet Load(long id);
    }

    public class FixedQueriesSetBL : BLBase, IFixedQueriesSetBL
    {
        public FixedQueriesSetCollection Load(int dmoTypeID, long? parentID)
        {
            return Run(() =>
            {
                var q = new DmoQuery(typeof(FixedQueriesSet));
                q.Where.Conditions.Add(DQCondition.EQ("DmoTypeID", dmoTypeID));
                q.Where.Conditions.Add(parentID == null ? DQCondition.IsNull(DQExpression.Field("ParentID")) : DQCondition.EQ("ParentID", parentID.Value));
                var result = new FixedQueriesSetCollection();
                foreach (FixedQueriesSet s in Session.ExecuteList(q)) result.Add(s);
                return result;
            });
        }

        public FixedQueriesSet Load(long id)
        {
            return Run(() =>
            {
                var q = new DmoQuery(typeof(FixedQueriesSet));
                q.Where.Conditions.Add(DQCondition.EQ("ID", id));
                return (FixedQueriesSet)Session.ExecuteScalar(q);
            });
        }
    }

    /// <summary>A stored text by name (e.g. when a cache task last ran, by the task's type name).</summary>
    [Serializable, DFClass, LogicName("词条")]
    public class Words : Base
    {
        [LogicName("名称")] public string Name { get; set; }
        [LogicName("内容")] public string Value { get; set; }
    }

    [BusinessInterface(typeof(WordsBL))]
    public interface IWordsBL
    {
        /// <summary>The words of that name; null when none is stored.</summary>
        Words Load(string name);
        /// <summary>Stores the value under the name (replacing the old one).</summary>
        void Save(string name, string value);
    }

    public class WordsBL : BLBase, IWordsBL
    {
        public Words Load(string name)
        {
            return Run(() =>
            {
                var q = new DmoQuery(typeof(Words));
                q.Where.Conditions.Add(DQCondition.EQ("Name", name));
                return (Words)Session.ExecuteScalar(q);
            });
        }

        public void Save(string name, string value)
        {
            Run(() =>
            {
                var words = Load(name) ?? new Words { Name = name };
                words.Value = value;
                Session.AddUpdate(words);
            });
        }
    }

    /// <summary>A query container's named parameters (values handed to its query definition).</summary>
    public interface IQueryParameterContainer
    {
        IDictionary<string, object> Parameters { get; }
    }

    /// <summary>Settings of the framework.</summary>
    public class FrameworksConfig
    {
        /// <summary>Whether report pages offer the saved input states (predefined queries) of the user; the stand-in keeps none.</summary>
        public bool EnableSavedInputStateQuery { get { return false; } }
    }
}
