/*
 * Declares an empty sealed class 单据状态_UseCar with only a parameterless constructor.
 */
namespace FendaVan.UseCar.NamedValueTemplate
{
	public sealed class 单据状态_UseCar
	{
		public 单据状态_UseCar()
		{
		}
	}
}
