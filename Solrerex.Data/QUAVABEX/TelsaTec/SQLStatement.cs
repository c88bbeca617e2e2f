namespace Solrerex.Data.QUAVABEX.TelsaTec
{
    /// <summary>
    /// Declares no members, so an instance carries no state or behaviour.
    /// </summary>
    public class SQLStatement
    {
    }
}
