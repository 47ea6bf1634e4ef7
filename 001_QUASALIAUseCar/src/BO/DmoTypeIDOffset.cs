/*
 * Holds a byte constant offset for SendLine domain object types.
 */
namespace QUASALIA.UseCar.BO
{
    public static class DmoTypeIDOffset
    {
	    public const byte SendLine = 1;
    }
}
