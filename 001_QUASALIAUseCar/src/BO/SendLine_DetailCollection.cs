/*
 * Holds a route's customer rows, with a duplicate-buyer check and a comma-joined list of buyer
 * names.
 */
using System;
using System.Text;

using Forks.EnterpriseServices.DomainObjects2;

namespace QUASALIA.UseCar.BO
{
    /// <summary>
    /// 送货线路
    /// </summary>
    [Serializable]
    public class SendLine_DetailCollection : DmoCollection<SendLine_Detail>
    {
        /// <summary>
        /// 是否已经存在购货商
        /// </summary>
        /// <param name="Dmo"></param>
        /// <returns></returns>
        public  bool IsExist(SendLine_Detail Dmo)
        {
            foreach (var  t in this)
            {
                // Matches on Buyer_ID alone, so two rows with null Buyer_ID count as the same
                // buyer.
                if (Dmo.Buyer_ID==t.Buyer_ID)
                    return true;
            }
            return false;
        }
        public string Buyer_Names
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                foreach (SendLine_Detail t in this)
                {
                    // Each name gets a leading comma that is removed below. Names A and B build
                    // ",A,B" and return "A,B", and a null name leaves an empty slot.
                    sb.Append(',');
                    sb.Append(t.Buyer_Name);
                }
                var s=sb.ToString();
                // Guards the empty collection, which returns an empty string.
                if (s.Length > 0)
                {
                    s = s.Substring(1);
                }
                return s;
            }

        }
    }
}
