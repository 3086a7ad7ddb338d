/*
 * Stand-in for a page of the host framework's settings dialog (Torderel.Framework.MicroParts
 * .IPropertyPageBase): the dialog has the page read its settings when it shows it, and check and
 * save them when it is confirmed.
 */
namespace Torderel.Framework.MicroParts
{
    public interface IPropertyPageBase
    {
        void ReadData();

        bool ValidateData();

        bool Persist();
    }
}
