/*
 * Declares an empty class that has a constructor doing nothing and holds no state.
 */
namespace Solrerex.Data.QUAVABEX.MainMES
{
    public class Error
    {
        public Error()
        {
          
        }

    }
}
