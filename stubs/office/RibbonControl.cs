/*
 * Stand-in for the ribbon control Office hands to an add-in's callbacks: a control with the id of
 * the ribbon XML's button the user clicked.
 */
namespace Microsoft.Office.Core
{
    public sealed class RibbonControl : IRibbonControl
    {
        public RibbonControl(string id)
        {
            Id = id;
        }

        public string Id { get; }
    }
}
