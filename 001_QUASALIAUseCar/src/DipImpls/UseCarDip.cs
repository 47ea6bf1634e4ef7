/*
 * Lets other units check or change car loading bills through IUseCarDip. SetDeliveredState passes
 * straight through to ICarLoadingBL. CheckCarLoading and JudgeCanDelByCarLoading both ask
 * SelectCarLoading for a loading bill that lists the given bill, and throw an ApplicationException
 * naming that loading bill's ID when one is found.
 */
using QUASALIA.UseCar.BL;
using QUASALIA.UseCar.BO;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.BusinessInterfaces;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using Forks.Utils;
using FendaVan.Sale.BL;
using FendaVan.Sale.BO;
using FendaVan.WPFFrameworks;
using FendaVan.WPFFrameworks.NameValueTemplate;

namespace QUASALIA.UseCar.DipImpls
{
	public class UseCarDip : IUseCarDip
	{
		public void SetDeliveredState(long id,bool delivered,IDmoContext context)
		{
			var bl = BIFactory.Create<ICarLoadingBL>(context);
			bl.SetDeliveredState(id, delivered);
		}

		//删除出库单 检查对应的装车单时候已经审核
		public void CheckCarLoading(NamedValue<单据类型> billType, long billID, IDmoContext context)
		{
			// Only loading bills still in 未审核 state count here, so a checked loading bill lets the
			// call return.
			object obj = SelectCarLoading(billType, billID, true,context);
			if (obj == null) return;

			throw new System.ApplicationException("请先审核对应的装车单No." + obj +"");
		}

        public void JudgeCanDelByCarLoading(NamedValue<单据类型> billType, long billID, IDmoContext context)
        {
            // Passing false drops the state filter, so any loading bill that lists the bill blocks
            // it.
            object obj = SelectCarLoading(billType, billID, false, context);
            if (obj == null) return;

            throw new System.ApplicationException("请先删除对应的装车单No." + obj + "");
        }

		/// <summary>
		/// Matches billID against SaleOutStore_ID together with BillType and returns a
		/// CarLoading_ID; callers treat null as no match, and with several matches only one ID
		/// reaches the message.
		/// </summary>
		static object SelectCarLoading(NamedValue<单据类型> billType, long billID, bool isUnCheck, IDmoContext context)
		{
			JoinAlias carLoadingAlias = new JoinAlias(typeof(CarLoading));
			JoinAlias billDetailAlias = new JoinAlias(typeof(CarLoading_BillDetail));

			DQueryDom dqd = new DQueryDom(billDetailAlias);

			dqd.From.AddJoin(JoinType.INNERJOIN, new DQDmoSource(carLoadingAlias),
				DQCondition.EQ(carLoadingAlias, "ID", billDetailAlias, "CarLoading_ID"));

			dqd.Columns.Add(DQSelectColumn.Field("CarLoading_ID", billDetailAlias));
			dqd.Where.Conditions.Add(DQCondition.EQ(billDetailAlias, "BillType", billType));
			dqd.Where.Conditions.Add(DQCondition.EQ(billDetailAlias,"SaleOutStore_ID",billID));

			if (isUnCheck)
			{
				dqd.Where.Conditions.Add(DQCondition.EQ(carLoadingAlias, "BillState", 单据状态.未审核));
			}
			dqd.Distinct = true;
			return context.Session.ExecuteScalar(dqd);
            
		}
	}
}
