/*
 * Declares an empty public SQLStatement class that holds no state.
 */
namespace Solrerex.Data.QUAVABEX.ESAnalysis
{
    public class SQLStatement
    {
        public SQLStatement() 
        {
        }
    }
}
