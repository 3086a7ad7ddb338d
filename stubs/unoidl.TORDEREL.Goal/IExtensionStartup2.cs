/*
 * Stand-in for the second startup extension of the maker's other Office add-in
 * (unoidl.TORDEREL.Goal.IExtensionStartup2): runs a numbered request with its arguments and answers
 * with a text.
 */
namespace unoidl.TORDEREL.Goal
{
    public interface IExtensionStartup2
    {
        string Execute2(int requestId, string[] arguments);
    }
}
