/*
 * An internal class with no members, so it holds no state or behavior.
 */
using System.Data.Common;
using System.Data.SQLite;
using System.Security;

namespace Solrerex.Data.QUAVABEX.MainMES
{
    internal class AutoUpdateDatabase
    {
    }
}
