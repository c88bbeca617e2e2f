/*
 * Declares an internal class that has no fields, methods or behaviour of its own.
 */
namespace Solrerex.Data.QUAVABEX.TelsaTec
{
    internal class AutoUpdateDatabase
    {
    }
}
