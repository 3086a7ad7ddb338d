/*
 * Stand-in for the startup extension of the maker's other Office add-in
 * (unoidl.TORDEREL.Goal.IExtensionStartup): runs a numbered request with its arguments and answers
 * with a number.
 */
namespace unoidl.TORDEREL.Goal
{
    public interface IExtensionStartup
    {
        int Execute(int requestId, string[] arguments);
    }
}
