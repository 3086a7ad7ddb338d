/*
 * Stand-in for what the host grid does when its data source changes
 * (Torderel.Framework.Windows.Controls.DataSourceChangedOptions).
 */
namespace Torderel.Framework.Windows.Controls
{
    public enum DataSourceChangedOptions
    {
        Refresh,
        RefreshAndFormat
    }
}
