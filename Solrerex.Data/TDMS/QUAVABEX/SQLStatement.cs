/*
 * Defines a public class whose only member is an empty parameterless constructor.
 */
namespace Solrerex.TDMS.QUAVABEX
{
	public class SQLStatement
	{
		public SQLStatement()
		{
		}
	}
}
