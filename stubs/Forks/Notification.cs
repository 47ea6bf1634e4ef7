// Stand-in for the Forks change notifications: watchers of a DMO class's changes and of named re-syncs.
using System;
using System.Collections.Generic;
using Forks.EnterpriseServices.DomainObjects2.Notification;

namespace Forks.EnterpriseServices.DomainObjects2.Notification
{
    /// <summary>Kinds of change a watcher can ask for.</summary>
    [Flags]
    public enum OpTypes { Insert = 1, Update = 2, Delete = 4, ReCalc = 8, ReSync = 16 }

    /// <summary>One change: its kind, the class it concerns (for row changes) and the re-sync name.</summary>
    public class NotificationRec
    {
        public OpTypes OpType { get; set; }
        public Type DmoType { get; set; }
        public object Dmo { get; set; }
        public string Name { get; set; }
    }

    /// <summary>Receives the changes it registered for.</summary>
    public interface IWatch
    {
        void OnChange(NotificationRec notify);
    }

    /// <summary>Delivers changes to the registered watchers, synchronously on the caller's thread.</summary>
    public static class DmoNotification
    {
        private static readonly List<Tuple<Type, OpTypes, IWatch>> typeWatches = new List<Tuple<Type, OpTypes, IWatch>>();
        private static readonly List<Tuple<string, IWatch>> syncWatches = new List<Tuple<string, IWatch>>();

        internal static void Watch(Type type, OpTypes ops, IWatch watch) { lock (typeWatches) typeWatches.Add(Tuple.Create(type, ops, watch)); }
        internal static void WatchReSync(string name, IWatch watch) { lock (syncWatches) syncWatches.Add(Tuple.Create(name, watch)); }

        /// <summary>Asks every watcher registered under the name to re-synchronise.</summary>
        public static void ReSync(string name)
        {
            List<Tuple<string, IWatch>> list;
            lock (syncWatches) list = syncWatches.FindAll(w => w.Item1 == name);
            foreach (var w in list) w.Item2.OnChange(new NotificationRec { OpType = OpTypes.ReSync, Name = name });
        }

        /// <summary>Tells the watchers of the object's class (or a base class) that it was inserted, updated, deleted or re-calculated.</summary>
        public static void Notify(OpTypes op, Type type, object dmo)
        {
            List<Tuple<Type, OpTypes, IWatch>> list;
            lock (typeWatches) list = typeWatches.FindAll(w => (w.Item2 & op) != 0 && w.Item1.IsAssignableFrom(type));
            foreach (var w in list) w.Item3.OnChange(new NotificationRec { OpType = op, DmoType = type, Dmo = dmo });
        }
    }
}

namespace Forks.EnterpriseServices.DomainObjects2
{
    public partial class DmoInfo
    {
        /// <summary>Registers a watcher for changes of this class's rows.</summary>
        public void WatchChanges(OpTypes ops, IWatch watch) { DmoNotification.Watch(Type, ops, watch); }

        /// <summary>Registers a watcher for DmoNotification.ReSync(name).</summary>
        public static void WatchReSync(string name, IWatch watch) { DmoNotification.WatchReSync(name, watch); }
    }
}
