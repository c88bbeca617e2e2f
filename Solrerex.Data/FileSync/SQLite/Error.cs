/*
 * Declares a public class whose only member is an empty parameterless constructor.
 */
using System.Data.SQLite;
using System.Data.Common;
using System.Data.SqlTypes;
namespace Solrerex.Data.FileSync.SQLite
{
	public class Error
	{
		public Error()
		{
		}
	}
}
