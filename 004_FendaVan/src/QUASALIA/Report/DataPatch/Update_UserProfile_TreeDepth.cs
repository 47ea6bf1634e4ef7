/*
 * Copies report user-profile settings from seven old *_TreeDepth columns into matching *TreeDepths
 * columns of Report_UserProfile. All seven updates use the session of the supplied
 * TransactionContext. Rows where the old column is null are left untouched, so any value already
 * in the new column stays.
 */
using FendaVan.WebPluginFramework.Install;
using System.Data.Common;
using Microsoft.Win32;
using Forks.Utils.Data;
using Forks.EnterpriseServices;
using Forks.Utils;
using Forks.EnterpriseServices.BusinessInterfaces;
using System.Transactions;
using QUASALIA.Report;
using Forks.EnterpriseServices.DomainObjects2;
using FendaVan.WPFFrameworks;

namespace QUASALIA.Report.DataPatch
{
    [DataPatch]
    public class Update_UserProfile_TreeDepth : IDataPatch
    {
        #region IDataPatch 成员

        public void Execute(TransactionContext context)
        {
            douUpdate(context, "Dept_TreeDepth", "DeptTreeDepths");
            douUpdate(context, "BuyerClass_TreeDepth", "BuyerClassTreeDepths");
            douUpdate(context, "Zone_TreeDepth", "ZoneTreeDepths");
            douUpdate(context, "GoodsClass_TreeDepth", "GoodsClassTreeDepths");
            douUpdate(context, "Catalog33_TreeDepth", "Catalog33TreeDepths");
            douUpdate(context, "Catalog34_TreeDepth", "Catalog34TreeDepths");
            douUpdate(context, "Subject_TreeDepth", "SubjectTreeDepths");
        }

        /// <summary>
        /// The column names are concatenated into the SQL text as given. Each pair must therefore
        /// name existing Report_UserProfile columns whose types allow the assignment, or the
        /// statement fails.
        /// </summary>
        private static void douUpdate(TransactionContext context, string oldfield, string newfield)
        {
            context.Session.ExecuteSqlNonQuery(
                "update Report_UserProfile set " + newfield + " = " + oldfield
                + " where " + oldfield + " is not null");
        }

        #endregion


    }
}
