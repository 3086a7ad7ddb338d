/*
 * Stand-in for the host grid's set-up of the filter operators a column offers
 * (Torderel.Framework.Windows.Controls.FilterOperatorHelper), which parts reach by reflection. The
 * stand-in grid has no filter row, so a column gets none.
 */
using System;

namespace Torderel.Framework.Windows.Controls
{
    internal static class FilterOperatorHelper
    {
        private static void SetSupportedFilterOperators(object column, Type dataType)
        {
        }
    }
}
