// Stand-in for the platform's BL bases of entities: load/insert/update/delete with overridable steps
// (BaseBL), the bill workflow 审核/撤销/作废 (BillBL), master data (BaseInfoBL), per-user profiles
// (UserProfileBaseBL).
using System;
using System.Linq;
using System.Reflection;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.Utils;
using FendaVan.WebPluginFramework;
using FendaVan.WebPluginFramework.Profiles;
using 单据状态 = FendaVan.WPFFrameworks.NameValueTemplate.单据状态;

namespace FendaVan.WPFFrameworks
{
    /// <summary>Operations on the objects of one class.</summary>
    public interface IBaseBL<T> where T : Base
    {
        /// <summary>The object with its looked-up fields and details; null when there is none with that ID.</summary>
        T Load(long id);
        void Insert(T dmo);
        void Update(T dmo);
        void Delete(T dmo);
        void Print(T dmo);
    }

    public interface IBaseInfoBL<T> : IBaseBL<T> where T : BaseInfo
    {
    }

    /// <summary>Bill operations: besides saving, 审核 (Check), 撤销审核 (UnCheck) and 作废 (Nullify).</summary>
    public interface IBillBL<T> : IBaseBL<T> where T : Bill
    {
        void Check(T dmo);
        void UnCheck(T dmo);
        void Nullify(T dmo);
    }

    /// <summary>
    /// Saving runs BeforeSave (required fields are checked there), then doInsert / doUpdate; Delete runs
    /// doDelete. Subclasses override the steps and call the base step to keep its work. Every
    /// operation runs in the caller's context, or in a transaction of its own.
    /// </summary>
    public abstract class BaseBL<T> : BLBase, IBaseBL<T> where T : Base
    {
        public virtual T Load(long id)
        {
            return Run(() =>
            {
                var q = new DmoQuery(typeof(T));
                q.Where.Conditions.Add(DQCondition.EQ("ID", id));
                return (T)Session.ExecuteScalar(q);
            });
        }

        public virtual void Insert(T dmo) { Run(() => { BeforeSave(dmo); doInsert(dmo); }); }

        public virtual void Update(T dmo) { Run(() => { BeforeSave(dmo); doUpdate(dmo); }); }

        public virtual void Delete(T dmo) { Run(() => doDelete(dmo)); }

        /// <summary>Called when the object is printed; nothing is recorded by default.</summary>
        public virtual void Print(T dmo) { }

        /// <summary>A data-form query run in this BL's session (IDFDataTableEditor): the rows in the query's range.</summary>
        public PagedDFDataTable Load(LoadArguments args)
        {
            return Run(() => new DFDataAdapter(args, Session).PagedFill());
        }

        /// <summary>Checks the [DFNotEmpty] fields: a null value or an empty string fails the save.</summary>
        protected virtual void BeforeSave(T dmo)
        {
            var info = DFInfo.Get(dmo.GetType());
            foreach (var p in dmo.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!p.IsDefined(typeof(DFNotEmptyAttribute), true) || p.GetIndexParameters().Length > 0) continue;
                var v = p.GetValue(dmo);
                if (v == null || (v is string s && s.Length == 0))
                    throw new ApplicationException(info.Fields[p.Name].Prompt + "不能为空");
            }
        }

        protected virtual void doInsert(T dmo) { Session.Insert(dmo); }

        protected virtual void doUpdate(T dmo) { Session.Update(dmo); }

        protected virtual void doDelete(T dmo) { Session.Delete(dmo); }
    }

    public abstract class BaseInfoBL<T> : BaseBL<T>, IBaseInfoBL<T> where T : BaseInfo
    {
    }

    /// <summary>
    /// Bills move 未审核 → 已审核 (Check) → 未审核 (UnCheck), or 未审核 → 已作废 (Nullify). Only an
    /// 未审核 bill can be changed or deleted. doCheck / doUnCheck / doNullify store the new state.
    /// </summary>
    public abstract class BillBL<T> : BaseBL<T>, IBillBL<T> where T : Bill
    {
        public override void Update(T dmo) { Run(() => { Require(dmo, 单据状态.未审核, "修改"); BeforeSave(dmo); doUpdate(dmo); }); }

        public override void Delete(T dmo) { Run(() => { Require(dmo, 单据状态.未审核, "删除"); doDelete(dmo); }); }

        public virtual void Check(T dmo) { Run(() => { Require(dmo, 单据状态.未审核, "审核"); doCheck(dmo); }); }

        public virtual void UnCheck(T dmo) { Run(() => { Require(dmo, 单据状态.已审核, "撤销审核"); doUnCheck(dmo); }); }

        public virtual void Nullify(T dmo) { Run(() => { Require(dmo, 单据状态.未审核, "作废"); doNullify(dmo); }); }

        protected virtual void doCheck(T dmo) { SetState(dmo, 单据状态.已审核); }

        protected virtual void doUnCheck(T dmo) { SetState(dmo, 单据状态.未审核); }

        protected virtual void doNullify(T dmo) { SetState(dmo, 单据状态.已作废); }

        private static void Require(T dmo, NamedValue<单据状态> state, string action)
        {
            if (dmo.BillState != state)
                throw new ApplicationException("单据" + dmo.ID + "的状态是" + dmo.BillState.Name + "，不能" + action);
        }

        /// <summary>Sets the state on the object and stores it (the state column only).</summary>
        private void SetState(T dmo, NamedValue<单据状态> state)
        {
            dmo.BillState = state;
            var update = new DQUpdateDom(dmo.GetType());
            update.Where.Conditions.Add(DQCondition.EQ("ID", dmo.ID));
            update.Columns.Add(new DQUpdateColumn("BillState", state));
            Session.ExecuteNonQuery(update);
        }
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
