/*
 * Stand-in for the options of the host's item selector micropart (Torderel.Framework.MicroParts
 * .ItemSelector.ItemSelectorOptions); the stand-in's selector offers its buttons and moves items
 * whatever is asked, the options are kept.
 */
using System;

namespace Torderel.Framework.MicroParts.ItemSelector
{
    [Flags]
    public enum ItemSelectorOptions : long
    {
        None = 0,
        AllowDragAndDrop = 1L << 0,
        AutoWidthColumns = 1L << 1,
        AllowItemCountDisplay = 1L << 2,
        CanSelectMultipleSourceItems = 1L << 3,
        FilterSearchSourceIfHasFocus = 1L << 4,
        MoveItemsWithShortcuts = 1L << 5,
        NoSearchFields = 1L << 6,
        NoSortButton = 1L << 7,
        ReplaceHistoryWhenMoving = 1L << 8,
        SortHighestRankComesFirst = 1L << 9,
        SearchFilterContainsStringConvertToString = 1L << 10,
        SearchReplaceSourceConvertContentToString = 1L << 11,
        SearchReplaceTargetConvertContentToString = 1L << 12,
        SearchReplaceTargetIfHasFocus = 1L << 13,
        AutoDrag = 1L << 14,
        AutoExpand = 1L << 15,
        ButtonAdd = 1L << 16,
        ButtonRemove = 1L << 17,
        SearchFunction = 1L << 18,
        SearchPlaceHolderHeader = 1L << 19,
        SearchPlaceHolderStatus = 1L << 20
    }
}
