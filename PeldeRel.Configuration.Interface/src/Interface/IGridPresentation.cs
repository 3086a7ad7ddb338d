/*
 * Declares how grids and combo boxes are formatted from their data model: FormatGrid or
 * FormatGridCombo first, then DisableColumns, plus ResetLocalization. Grid arguments are typed
 * object, so this contract needs no grid-library reference, and implementations must cast them.
 */
namespace PeldeRel.Configuration.Interface
{
    public interface IGridPresentation
    {
        /// <summary>
        /// FormatGrid of EgGrid for your usage.
        /// </summary>
        /// <param name="extendedGrid">EgGrid containing the data model.</param>
        void FormatGrid(object extendedGrid);
        /// <summary>
        /// The overloads narrow the work to one band by index, to a given data source type, or to
        /// both.
        /// </summary>
        void FormatGrid(object extendedGrid, int bandIndex);
        void FormatGrid(object extendedGrid, System.Type dataSourceType);
        void FormatGrid(object extendedGrid, System.Type dataSourceType, int bandIndex);

        /// <summary>
        /// FormatGridCombo of EgCombo for your usage.
        /// </summary>
        /// <param name="extendedGridCombo">EgCombo containing the data model.</param>
        void FormatGridCombo(object extendedGridCombo);

        /// <summary>
        /// Disable columns after FormatGrid, useful for changing
        /// Layout behavior of various Columns.
        /// </summary>
        /// <param name="extendedGrid">EgGrid containing the data model.</param>
        void DisableColumns(object extendedGrid);
        /// <summary>
        /// DisableColumns takes the same four argument shapes as FormatGrid, so each call can
        /// target the same band or type that was formatted.
        /// </summary>
        void DisableColumns(object extendedGrid, int bandIndex);
        void DisableColumns(object extendedGrid, System.Type dataSourceType);
        void DisableColumns(object extendedGrid, System.Type dataSourceType, int bandIndex);

        /// <summary>
        /// ResetLocalization also comes in those four shapes.
        /// </summary>
        void ResetLocalization(object extendedGrid);
        void ResetLocalization(object extendedGrid, int bandIndex);
        void ResetLocalization(object extendedGrid, System.Type dataSourceType);
        void ResetLocalization(object extendedGrid, System.Type dataSourceType, int bandIndex);
    }
}
