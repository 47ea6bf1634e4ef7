/*
 * Computes aggregates over a car-loading bill's detail rows. Each property re-enumerates the
 * collection on every read, with nothing cached, to count distinct buyers, join distinct store IDs
 * or names, total transit bases and test bill states. IsExist looks for a row with the same
 * outbound bill and bill type.
 */
using System;
using System.Linq;
using FendaVan.WPFFrameworks;
using Forks.EnterpriseServices.DomainObjects2;
using Forks.Utils;
using FendaVan.WPFFrameworks.NameValueTemplate;

namespace QUASALIA.UseCar.BO
{
    /// <summary>
    /// 装车单单据明细
    /// </summary>
    [Serializable]
    public class CarLoading_BillDetailCollection : DmoCollection<CarLoading_BillDetail>
    {  
        /// <summary>
        /// 购货客户数
        /// </summary>
        public int BuyerCount
        {
            get
            {
                // Grouping by Buyer_ID and taking the keys gives the distinct buyers and skips
                // rows without one. For example, buyers 5, 5, 7 and null count as 2.
                var buyers = this.Where(d => d.Buyer_ID.HasValue).GroupBy(d => d.Buyer_ID.Value).Select(g => g.Key);
                return buyers.Count();
            }
        } 

        /// <summary>
        /// 仓库IDs
        /// </summary>
        public string Store_IDs
        {
            get
            {
                var Store_IDs = this.Where(d => d.Store_ID.HasValue).GroupBy(d => d.Store_ID.Value).Select(g => g.Key);
                // Distinct IDs are joined in first-seen order, so 3, 3, 9 gives "3,9". No store
                // IDs gives an empty string.
                return string.Join(",", Store_IDs);
            }
        } 

        /// <summary>
        /// 仓库名
        /// </summary>
        public string Store_Names
        {
            get
            {
                // Null or empty names are skipped, and duplicates are matched by exact,
                // case-sensitive string equality.
                var Store_IDs = this.Where(d =>!string.IsNullOrEmpty(d.Store_Name)).GroupBy(d => d.Store_Name).Select(g => g.Key);
                return string.Join(",", Store_IDs);
            }
        }

        /// <summary>
        /// 运输基数
        /// </summary>
        public Money<decimal> TransitBases
        {
            get
            {
                // The total starts at zero and treats each missing TransitBase as zero, so it
                // stays non-null and Value below succeeds. An empty collection returns 0, and 1.5,
                // null and 2 sum to 3.5.
                Money<decimal>? transitBases = (Money<decimal>)0;
                foreach (CarLoading_BillDetail detail in this)
                {
                    transitBases 
                        = (Money<decimal>?)(transitBases + (detail.TransitBase ?? (Money<decimal>)0));
                }
                return transitBases.Value;
            }
        }

        /// <summary>
        /// 明细中是否已经存在相同的出库单ID和单据类型的单据明细项？
        /// </summary>
        /// 如存在，则为true，否则为false
        /// <remarks>
        /// 明细中已经存在，是指：
        /// 装车单至少已经保存过一次，且从保存之后至今还没有重算过单据明细；
        /// 这样装车单单据明细的SaleOutStore_ID和BillType如果与传入的某个出库单单据明细的ID和单据类型相同，则即为已经存在。
        /// </remarks>
        public bool IsExist(CarLoading_BillDetail dmo)
        {
            foreach (var d in this)
            {
                // Both SaleOutStore_ID and BillType must match. The comparisons are nullable, so a
                // null ID matches another null ID.
                if ((dmo.SaleOutStore_ID == d.SaleOutStore_ID)
                    && (dmo.BillType == d.BillType))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        ///是否已经配送
        /// </summary>
        public bool Delivered
        {
            get
            {
                foreach(CarLoading_BillDetail detail in this)
                {
                    // The first row found reviewed or finished makes the whole collection count as
                    // delivered. An empty collection returns false.
                    if (detail.BillState == 单据状态.已审核 || detail.BillState == 单据状态.已完毕)
                        return true;
                }
                return false ;
            }
        }
    }
}
