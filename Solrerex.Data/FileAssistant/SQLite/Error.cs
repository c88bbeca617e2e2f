/*
 * Declares a public class with no members or state.
 */
using Solrerex.Data.FileAssistant;
using System.Data.SQLite;

namespace Solrerex.Data.FileAssistant.SQLite
{
    public class Error
    {
    }
}
