// Stand-in for the Forks business-interface layer: transactions and the BL service locator.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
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

    /// <summary>
    /// Creates the implementation of a business interface. Given the caller's context, the BL works in
    /// it. Without one, the BL is wrapped so that each call through the interface runs in a transaction
    /// of its own, committed when the call returns and rolled back when it throws.
    /// </summary>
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
            if (bound == null) return (T)bl;
            if (context != null) { bound.Context = context; return (T)bl; }
            return (T)new TransactionProxy(typeof(T), bound).GetTransparentProxy();
        }

        /// <summary>Runs each interface call of a context-less BL in a new transaction.</summary>
        private class TransactionProxy : RealProxy
        {
            private readonly IContextBound target;
            public TransactionProxy(Type type, IContextBound target) : base(type) { this.target = target; }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var args = call.Args;
                try
                {
                    object result;
                    if (target.Context != null) result = call.MethodBase.Invoke(target, args);
                    else
                        using (var tc = new TransactionContext())
                        {
                            target.Context = tc;
                            try
                            {
                                result = call.MethodBase.Invoke(target, args);
                                tc.Commit();
                            }
                            finally { target.Context = null; }
                        }
                    return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
                }
                catch (TargetInvocationException e) { return new ReturnMessage(e.InnerException, call); }
                catch (Exception e) { return new ReturnMessage(e, call); }
            }
        }
    }
}
