/*
 * Declares an empty class that has a do-nothing constructor and no members.
 */
namespace Solrerex.Data.QUAVABEX.MainMES
{
    public class SQLStatement
    {
        public SQLStatement()
        {
          
        }

    }
}
