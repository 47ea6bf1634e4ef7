/*
 * Sets up the business-logic classes for cars, buyers and three kinds of outgoing bill on their
 * base classes, and makes the three bill classes call the plug-in hooks that DipCenter.Get finds.
 * Loading a sales out-store, transfer-out or other out-store asks each ITransferDip to fill its
 * transport fields, and saving a sales out-store tied to a 装车单 copies car data onto it. Check,
 * uncheck, nullify and delete go to each IUseCarDip. The check hooks run before the base step, so
 * a hook that throws stops that step. When no plug-in implements a hook, these steps do nothing
 * extra.
 */
using System.Linq;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.BusinessInterfaces;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using FendaVan.WebPluginFramework;
using FendaVan.WPFFrameworks;
using FendaVan.Sale.BO;
using FendaVan.Sale.NamedValueTemplate;

namespace FendaVan.Sale.BL
{
    /// <summary>车辆</summary>
    [LogicName("车辆"), BusinessInterface(typeof(CarBL))]
    public interface ICarBL : IBaseInfoBL<Car>
    {
    }

    public class CarBL : BaseInfoBL<Car>, ICarBL
    {
    }

    /// <summary>购货客户</summary>
    [LogicName("购货客户"), BusinessInterface(typeof(BuyerBL))]
    public interface IBuyerBL : IBaseInfoBL<Buyer>
    {
    }

    public class BuyerBL : BaseInfoBL<Buyer>, IBuyerBL
    {
    }

    /// <summary>销售出库单</summary>
    [LogicName("销售出库单"), BusinessInterface(typeof(SaleOutStoreBL))]
    public interface ISaleOutStoreBL : IBillBL<SaleOutStore>
    {
    }

    /// <summary>
    /// Sales out-stores. The car-loading hooks (IUseCarDip, ITransferDip) of the loaded plug-ins are
    /// told when an out-store is loaded, saved, approved, revoked, nullified or deleted.
    /// </summary>
    public class SaleOutStoreBL : BillBL<SaleOutStore>, ISaleOutStoreBL
    {
        /// <summary>The out-store with the transport data of the bill that ships it.</summary>
        public override SaleOutStore Load(long id)
        {
            return Run(() =>
            {
                var dmo = base.Load(id);
                // DipCenter.Get builds fresh hook instances on each call. A null result from
                // base.Load skips the hooks, so a missing ID returns null unchanged.
                if (dmo != null) foreach (var dip in DipCenter.Get<ITransferDip>()) dip.UpdateTransferInfo(dmo, this);
                return dmo;
            });
        }

        protected override void BeforeSave(SaleOutStore dmo)
        {
            base.BeforeSave(dmo);
            // Both conditions must hold. A TransferBillID with another bill kind, or the kind with
            // no ID, leaves the car fields as they are.
            if (dmo.TransferBillID != null && dmo.TransferBillType == 单据类型_Sale.装车单)
                foreach (var dip in DipCenter.Get<ITransferDip>()) dip.UpdateCarInfo(dmo, this);
        }

        protected override void doCheck(SaleOutStore dmo)
        {
            base.doCheck(dmo);
            // Runs after base.doCheck, so the loading bills are marked delivered only when the
            // base step returns without throwing.
            foreach (var dip in DipCenter.Get<IUseCarDip>()) dip.SetDeliveredState(dmo.ID, true, this);
        }

        protected override void doUnCheck(SaleOutStore dmo)
        {
            base.doUnCheck(dmo);
            foreach (var dip in DipCenter.Get<IUseCarDip>()) dip.SetDeliveredState(dmo.ID, false, this);
        }

        protected override void doNullify(SaleOutStore dmo)
        {
            // Runs before base.doNullify, so a hook that throws leaves the out-store un-nullified.
            foreach (var dip in DipCenter.Get<IUseCarDip>()) dip.CheckCarLoading(单据类型_Sale.销售出库单, dmo.ID, this);
            base.doNullify(dmo);
        }

        protected override void doDelete(SaleOutStore dmo)
        {
            // Same order as doNullify: the loading-bill check runs first, and the 销售出库单 kind
            // passed with the ID identifies the bill to the hook.
            foreach (var dip in DipCenter.Get<IUseCarDip>()) dip.JudgeCanDelByCarLoading(单据类型_Sale.销售出库单, dmo.ID, this);
            base.doDelete(dmo);
        }

        /// <summary>
        /// Limits a query rooted at SaleOutStore to the out-stores whose warehouse belongs to an
        /// organisation the signed-in user is authorised for.
        /// </summary>
        public static DQueryDom AddAuthorizing(DQueryDom query)
        {
            // Reads the organisation IDs authorised for BLContext.User. The condition below
            // matches the root alias's Store_Organization_ID against each of them.
            var orgIDs = BIFactory.Create<IOrganizationAuthorizedBL>().LoadByUserID(BLContext.User.ID).Organization_IDs;
            query.Where.Conditions.Add(DQCondition.InList(
                DQExpression.Field(query.From.RootSource.Alias, "Store_Organization_ID"),
                orgIDs.Select(id => (IDQExpression)DQExpression.Value(id)).ToArray()));
            // The same DQueryDom is changed in place and returned, so callers can chain the call
            // or ignore the result.
            return query;
        }
    }

    /// <summary>调出单</summary>
    [LogicName("调出单"), BusinessInterface(typeof(TransferOutBL))]
    public interface ITransferOutBL : IBillBL<TransferOut>
    {
    }

    public class TransferOutBL : BillBL<TransferOut>, ITransferOutBL
    {
        public override TransferOut Load(long id)
        {
            return Run(() =>
            {
                var dmo = base.Load(id);
                if (dmo != null) foreach (var dip in DipCenter.Get<ITransferDip>()) dip.UpdateTransferInfo(dmo, this);
                return dmo;
            });
        }

        protected override void doDelete(TransferOut dmo)
        {
            // Only Load and doDelete reach the hooks for transfer-outs; check and nullify keep the
            // base behaviour.
            foreach (var dip in DipCenter.Get<IUseCarDip>()) dip.JudgeCanDelByCarLoading(单据类型_Sale.调出单, dmo.ID, this);
            base.doDelete(dmo);
        }
    }

    /// <summary>其他出库单</summary>
    [LogicName("其他出库单"), BusinessInterface(typeof(OtherOutStoreBL))]
    public interface IOtherOutStoreBL : IBillBL<OtherOutStore>
    {
    }

    public class OtherOutStoreBL : BillBL<OtherOutStore>, IOtherOutStoreBL
    {
        public override OtherOutStore Load(long id)
        {
            return Run(() =>
            {
                var dmo = base.Load(id);
                if (dmo != null) foreach (var dip in DipCenter.Get<ITransferDip>()) dip.UpdateTransferInfo(dmo, this);
                return dmo;
            });
        }

        protected override void doDelete(OtherOutStore dmo)
        {
            // Passes 其他出库单 so the hook looks for loading bills that hold this other out-store.
            foreach (var dip in DipCenter.Get<IUseCarDip>()) dip.JudgeCanDelByCarLoading(单据类型_Sale.其他出库单, dmo.ID, this);
            base.doDelete(dmo);
        }
    }
}
