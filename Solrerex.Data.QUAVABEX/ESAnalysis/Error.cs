/*
 * Declares an empty public Error class that holds no state.
 */
namespace Solrerex.Data.QUAVABEX.ESAnalysis
{
    public class Error
    {
        public Error()
        {
        }
    }
}
