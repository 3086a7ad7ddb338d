/*
 * One column of a saved grid layout (see GridSettings): key, width, visibility and position.
 */
namespace Torderel.Framework.Windows.Controls
{
    public class GridColumnSettings
    {
        public string Key { get; set; }

        public int Width { get; set; }

        public bool Visible { get; set; }

        public int Position { get; set; }
    }
}
