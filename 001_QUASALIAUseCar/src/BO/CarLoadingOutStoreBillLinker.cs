/*
 * A serializable link record that pairs a car-loading bill with one out-store bill. It stores the
 * loading ID in ID and the out-store ID in UniqueID.
 */
using System;
using Forks.EnterpriseServices;
using Forks.EnterpriseServices.DataForm;
using Forks.EnterpriseServices.DomainObjects2;
using FendaVan.WPFFrameworks;

namespace QUASALIA.UseCar.BO
{
    [DFClass]
    [Serializable]
    public class CarLoadingOutStoreBillLinker : One2ManyLinker
    {
        /// <summary>
        /// The parameterless constructor leaves both IDs unset.
        /// </summary>
        public CarLoadingOutStoreBillLinker()
        { }

        public CarLoadingOutStoreBillLinker(long carLoadingID, long OutStore_ID)
        {
            // The bill is stored as ID and the out-store bill as UniqueID. Swapping the arguments
            // would link the records the wrong way round.
            this.ID = carLoadingID;
            this.UniqueID = OutStore_ID;
        }
    }
}
