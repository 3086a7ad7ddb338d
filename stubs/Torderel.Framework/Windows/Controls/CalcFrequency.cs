/*
 * Stand-in for when the host grid calculates its summaries
 * (Torderel.Framework.Windows.Controls.CalcFrequency); the stand-in grid has none.
 */
namespace Torderel.Framework.Windows.Controls
{
    public enum CalcFrequency
    {
        OnStart,
        Synchronous,
        OnEveryInput,
        Asynchronous,
        Never,
        Immediate,
        Explicit,
        ColumnChange,
        Auto
    }
}
