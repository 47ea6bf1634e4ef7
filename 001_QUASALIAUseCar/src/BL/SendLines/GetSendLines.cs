/*
 * An exported business method that writes every available delivery line into space["result"] as
 * [ID text, name] pairs, giving callers a simple list of choices.
 */
using System.Collections.Generic;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.BusinessInterfaces;
using Forks.EnterpriseServices.DomainObjects2;
using FendaVan.WebPluginFramework;
using FendaVan.WebPluginFramework.BL;
using Forks.EnterpriseServices.DomainObjects2.DQuery;
using QUASALIA.UseCar.BO;


namespace QUASALIA.UseCar.BL.SendLines
{
    [BLExport]
    public class GetSendLines : IBLMethod
    {
        private readonly IEnumerable<IBLValidator> mValidators;

        public void Execute(IBMContext context, DomainSpace space)
        {
            space["result"] = Get(context);
        }

        public IEnumerable<IBLValidator> Validators
        {
            get
            {
                return mValidators;
            }
        }

        private static string[][] Get(IDmoContext context)
        {
            var query = new DQueryDom(new JoinAlias(typeof(SendLine)));
            query.Columns.Add(DQSelectColumn.Field("ID"));
            query.Columns.Add(DQSelectColumn.Field("Name"));
            // Lines with Available set to false are left out, so retired lines do not appear in
            // the list.
            query.Where.Conditions.Add(DQCondition.EQ("Available", true));
            List<string[]> list = new List<string[]>();
            using (IDQDataReader reader = context.Session.ExecuteReader(query))
            {
                while (reader.Read())
                {
                    // IDs are converted to text so that every pair is a string array. A null Name
                    // becomes a null element.
                    list.Add(new string[] { ((long)reader[0]).ToString(), (string)reader[1] });
                }
            }
            return list.ToArray();
        }
    }
}
