/*
 * Declares an internal class with no members, reachable only within its assembly.
 */
using System.Data.SQLite;
using Solrerex.Data.Entity.FileAssistant;

namespace Solrerex.Data.FileAssistant.SQLite
{
    class AutoUpdateDatabase
    {
    }
}
