/*
 * Stand-in for the standard images of the host's link labels (Torderel.Framework.Windows.Controls.DefaultImageType); the stand-in shows no image.
 */
namespace Torderel.Framework.Windows.Controls
{
    public enum DefaultImageType
    {
        None,
        Add,
        New,
        Delete,
        Cancel,
        CrossOver,
        LeftArrowLink
    }
}
