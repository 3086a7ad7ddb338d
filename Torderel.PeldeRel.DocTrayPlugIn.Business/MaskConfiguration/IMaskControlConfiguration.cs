/*
 * The configuration of one control (panel) of a mask: its caption (Name), the control it is about
 * and the control that holds it, whether it is shown and must be filled, whether its value is
 * carried over to the next document (Sticky), and its place.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public interface IMaskControlConfiguration
    {
        string Name { get; }

        string AssociatedControl { get; }

        string Parent { get; }

        bool Mandatory { get; set; }

        bool Visible { get; set; }

        bool Sticky { get; set; }

        int Position { get; set; }
    }
}
