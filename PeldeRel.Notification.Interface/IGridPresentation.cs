/*
 * Formats grids and grid combo boxes from the attributes of their row type: FormatGrid or
 * FormatGridCombo first, then DisableColumns, and ResetLocalization for the captions. The grids
 * are passed as object, so callers need no grid library.
 */
using System;

namespace PeldeRel.Notification.Interface
{
    public interface IGridPresentation
    {
        void FormatGrid(object extendedGrid);

        void FormatGrid(object extendedGrid, int bandIndex);

        void FormatGrid(object extendedGrid, Type dataSourceType);

        void FormatGrid(object extendedGrid, Type dataSourceType, int bandIndex);

        void FormatGridCombo(object extendedGridCombo);

        void DisableColumns(object extendedGrid);

        void DisableColumns(object extendedGrid, int bandIndex);

        void DisableColumns(object extendedGrid, Type dataSourceType);

        void DisableColumns(object extendedGrid, Type dataSourceType, int bandIndex);

        void ResetLocalization(object extendedGrid);

        void ResetLocalization(object extendedGrid, int bandIndex);

        void ResetLocalization(object extendedGrid, Type dataSourceType);

        void ResetLocalization(object extendedGrid, Type dataSourceType, int bandIndex);
    }
}
