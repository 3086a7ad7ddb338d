/*
 * Decides whether a mail item counts as archived by looking up a named user property and testing
 * that its value is non-null, and logs each check through a recorder scope. IsDmsOutlookItem
 * passes a fixed property name to IsUserPropertyPresent and turns recoverable failures into a
 * false result. IsUserPropertyPresent releases the COM objects it obtains. Items arrive as object
 * and are used through dynamic, so any item type with a UserProperties member is accepted.
 */
using System;
using System.Runtime.InteropServices;

using Office = Microsoft.Office.Interop.Outlook;

using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.OI.AddIn.OfficeAdapters.OpCodes;


namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters
{
    /// <summary>
    /// Contains operations that facilitate interaction with Outlook
    /// </summary>
    internal static class OutlookHelper
    {
        /// <summary>
        /// Name of the user property whose non-null value marks an item as archived.
        /// </summary>
        private const string PropertySaperionOiIsArchived = "SaperionOiIsArchived";
        
        /// <summary>
        ///  Checks for the presence of "SaperionOiIsArchived" property and that the property has some value
        /// </summary>
        /// <param name="item">Outlook mail item to check upon</param>
        /// <returns>"true" if "SaperionOiIsArchived" property is present and has some value</returns>
        internal static bool IsDmsOutlookItem(object item)
        {
            bool toReturn = false;

            if (item is null)
            {
                throw new ArgumentNullException("item", "NO Outlook-item given!");
            }

            // The scope stays open until the result text is set, so the logged value matches the
            // value returned.
            using (var scope = DmsRecorder.RecordScope(Reasons.OutlookAdapter, OutlookAdaptersModule.IsDmsOutlookItem))
            {
                dynamic olItem = item;
                try
                {
                    // Check for SaperionOiIsArchived property presence and that it has some value
                    if (IsUserPropertyPresent(olItem, PropertySaperionOiIsArchived))
                    {
                        toReturn = true;
                    }
                }
                catch(Exception e)
                {
                    // Exceptions classed as system exceptions propagate. Any other failure, such
                    // as a run-time binding error on an item without UserProperties, is recorded
                    // and leaves the result false.
                    if (DmsExceptionHelper.IsSystemException(e))
                    {
                        throw;
                    }
                    DmsRecorder.RecordError(Reasons.OutlookAdapter, OutlookAdaptersModule.IsDmsOutlookItem, null, e);
                }
                    scope.SetScopeReturnValue($"is DMS-item = {toReturn}");
            }
            return toReturn;
        }

        internal static bool IsUserPropertyPresent(object outlookItem, string property)
        {
            bool toReturn = false;
            
            if (outlookItem is null)
            {
                throw new ArgumentNullException("outlookItem", "NO Outlook-item given!");
            }
            else if (String.IsNullOrEmpty(property))
            {
                throw new ArgumentNullException("property", "NO property-name given!");
            }
            using (var scope = DmsRecorder.RecordScope(Reasons.OutlookAdapter, OutlookAdaptersModule.IsUserPropertyPresent, property))
            {
                dynamic olItem = outlookItem;
                Office.UserProperties olProps = null;
                Office.UserProperty prop = null;
                try
                {
                    olProps = olItem.UserProperties;
                    // Find with true searches custom fields and returns null when the property is
                    // absent, so an absent property and a property with a null value both give
                    // false.
                    prop  = olProps?.Find(property, true);
                    if (prop != null && prop?.Value != null)
                    {
                        toReturn = true;
                    }
                }
                finally
                {
                    // Both wrappers are released in finally even when Find or Value throws, the
                    // property before its collection. The item itself belongs to the caller and is
                    // not released here.
                    if (prop != null)
                    {
                        Marshal.ReleaseComObject(prop);
                    }
                    if (olProps != null)
                    {
                        Marshal.ReleaseComObject(olProps);
                    }
                }
                scope.SetScopeReturnValue($"property '{property}' is present = {toReturn}");
                return toReturn;
            }
        }
    }
}
