/*
 * Database-initialisation attribute for this unit whose Init override does nothing with the
 * context.
 */
using Forks.EnterpriseServices.BusinessInterfaces;
using FendaVan.WebPluginFramework;

namespace QUASALIA.UseCar
{
    sealed class UnitDbInitAttribute:WpfUnitDbInitAttribute
    {
        public override void Init( TransactionContext sessionContext ) {
        }
    }
}
