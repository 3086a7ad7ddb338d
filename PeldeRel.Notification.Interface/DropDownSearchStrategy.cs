/*
 * How a drop-down column matches typed text; None marks a column that has no search.
 */
namespace PeldeRel.Notification.Interface
{
    public enum DropDownSearchStrategy
    {
        None,
        StartsWith,
        Contains,
        ContainsAlphanumeric,
        Identical
    }
}
