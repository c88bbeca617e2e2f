/*
 * Declares a public class with no fields and a constructor that does nothing.
 */
namespace Solrerex.TDMS.QUAVABEX
{
	public class Error
	{
		public Error()
		{
		}
	}
}
