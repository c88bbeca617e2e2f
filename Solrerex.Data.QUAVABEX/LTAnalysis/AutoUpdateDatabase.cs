/*
 * Declares an internal class with no members, fields or behaviour.
 */
namespace Solrerex.Data.QUAVABEX.LTAnalysis
{
    class AutoUpdateDatabase
    {
    }
}
