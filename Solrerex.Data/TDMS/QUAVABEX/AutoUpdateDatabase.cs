/*
 * Declares an internal class holding no state, with only an empty constructor.
 */
namespace Solrerex.TDMS.QUAVABEX
{
	internal class AutoUpdateDatabase
	{
		public AutoUpdateDatabase()
		{
		}
	}
}
