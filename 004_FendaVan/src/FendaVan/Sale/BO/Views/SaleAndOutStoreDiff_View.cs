/*
 * Narrows the comparison inherited from SaleAndOutStoreDiff_All_View to rows where the out-store
 * figures and the other side disagree. GetDQueryDom takes the base query and appends one OR
 * condition that AddWhereExps builds from four field pairs, each compared through GetWhereExp.
 */
using System.Collections.Generic;
using System.Linq;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using Forks.EnterpriseServices.SqlDoms;
using Forks.Utils.Data;
using FendaVan.WPFFrameworks;

namespace FendaVan.Sale.BO.Views
{
    [LogicName("销售与出库差异_视图")]
    [MapToView]
    [DFClass]
    public class SaleAndOutStoreDiff_View : SaleAndOutStoreDiff_All_View
    {
        protected override DQueryDom GetDQueryDom()
        {
            DQueryDom dom = base.GetDQueryDom();
            AddWhereExps(dom);
            return dom;
        }

        /// <summary>
        /// Nulls on either side count as 0 before subtracting, so OutMoney 100 against a null Money
        /// gives 100 and the pair differs, while null against null gives 0 and does not.
        /// </summary>
        private IDQExpression GetWhereExp(string minuend, string subtrahend)
        {
            return DQCondition.InEQ(DQExpression.Subtract(DQExpression.IfNull(DQExpression.Field(Minuend, minuend), DQExpression.Value(0)), DQExpression.IfNull(DQExpression.Field(Subtrahend, subtrahend), DQExpression.Value(0))), DQExpression.Value(0));
        }

        private void AddWhereExps(DQueryDom dom)
        {
            List<IDQExpression> exps = new List<IDQExpression>();
            exps.Add(GetWhereExp("OutSecondaryUnit1Num", "SecondaryUnit1Num"));
            exps.Add(GetWhereExp("OutUnitNum", "UnitNum"));
            exps.Add(GetWhereExp("OutPrice", "Price"));
            exps.Add(GetWhereExp("OutMoney", "Money"));
            // A row is kept when any single pair differs; OutMainUnitNum and OutRebatedMoney are
            // not compared.
            dom.Where.Conditions.Add(DQCondition.Or(exps.ToArray()));
        }
    }
}
