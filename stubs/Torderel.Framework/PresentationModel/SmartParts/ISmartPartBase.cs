/*
 * Stand-in for the host framework's basic view of a smart part (Torderel.Framework
 * .PresentationModel.SmartParts.ISmartPartBase): the host reads a property of the shown control by
 * name, for example to build the key under which the view is restored.
 */
namespace Torderel.Framework.PresentationModel.SmartParts
{
    public interface ISmartPartBase
    {
        /// <summary>The value of the named public property of the control, or null.</summary>
        object PropertyRead(string propertyName);
    }
}
