/*
 * Declares an empty internal class whose constructor does nothing.
 */
using System.Data.Common;
using System.Transactions;

namespace Solrerex.CAR.QUAVABEX
{
    class AutoUpdateDatabase
    {
        public AutoUpdateDatabase()
        {
        }
    }
    
}
