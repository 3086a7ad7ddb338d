/*
 * Turns text into a sort key: a parsable integer keeps its value, while null, empty or non-numeric
 * text maps to int.MaxValue and so sorts after numbered items.
 */
using System;

using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart.FieldHandlers
{
  /// <summary>
  /// Class to sort a list of values to a specified order.
  /// </summary>
  internal static class SortOrder
  {
    internal static int OrderByNumbering(string textToNumber)
    {
      int sortOrderId;
      try
      {
        if (!string.IsNullOrEmpty(textToNumber))
        {
          if (!int.TryParse(textToNumber, out sortOrderId))
          {
            sortOrderId = int.MaxValue;
          }
        }
        else
        {
          sortOrderId = int.MaxValue;
        }
      }
      catch (Exception ex)
      {
        // System exceptions are rethrown; any other failure also yields int.MaxValue.
        if (DmsExceptionHelper.IsSystemException(ex))
        {
          throw;
        }

        sortOrderId = int.MaxValue;
      }
      return sortOrderId;
    }
  }
}
