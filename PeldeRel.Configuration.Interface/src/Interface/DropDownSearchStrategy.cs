/*
 * Sets how a drop-down column matches typed text; None marks a column that has no search.
 */
namespace PeldeRel.Configuration.Interface
{
    public enum DropDownSearchStrategy
    {
        None,               // No Search-Property on this Column
        StartsWith,         // "test*"
        Contains,           // "*test*"
        ContainsAlphanumeric,   // "test123"
        Identical
    }
}
