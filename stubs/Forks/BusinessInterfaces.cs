// Stand-in for the Forks business-interface layer: transactions and the BL service locator.
using System;
using System.Linq;
using Forks.EnterpriseServices.DomainObjects2;

namespace Forks.EnterpriseServices.BusinessInterfaces
{
    /// <summary>Gives access to the session a piece of business logic works in.</summary>
    public interface IDmoContext
    {
        IDmoSession Session { get; }
    }

    /// <summary>A business object that can be handed the context it runs in.</summary>
    public interface IContextBound
    {
        IDmoContext Context { get; set; }
    }

    /// <summary>A session with a transaction; disposing it without Commit() rolls back.</summary>
    public class TransactionContext : IDmoContext, IDisposable
    {
        private IDmoSession session;
        public IDmoSession Session { get { return session ?? (session = Dmo.NewSession()); } }
        public void Commit() { if (session != null) session.Commit(); }
        public void Dispose() { if (session != null) session.Dispose(); session = null; }
    }

    public enum BCWrapClassType { Normal, SCRIPT }

    /// <summary>Names the class that implements a business interface.</summary>
    [AttributeUsage(AttributeTargets.Interface)]
    public class BusinessInterfaceAttribute : Attribute
    {
        public BusinessInterfaceAttribute(Type implementation) { Implementation = implementation; }
        public Type Implementation { get; private set; }
    }

    /// <summary>Creates the implementation of a business interface, in the caller's context when given.</summary>
    public static class BIFactory
    {
        public static T Create<T>() { return Create<T>(BCWrapClassType.Normal, null); }
        public static T Create<T>(IDmoContext context) { return Create<T>(BCWrapClassType.Normal, context); }
        public static T Create<T>(BCWrapClassType wrap, IDmoContext context)
        {
            var attr = (BusinessInterfaceAttribute)typeof(T).GetCustomAttributes(typeof(BusinessInterfaceAttribute), false).FirstOrDefault();
            if (attr == null) throw new InvalidOperationException("No [BusinessInterface] on " + typeof(T).FullName);
            var bl = Activator.CreateInstance(attr.Implementation, true);
            var bound = bl as IContextBound;
            if (bound != null && context != null) bound.Context = context;
            return (T)bl;
        }
    }
}
