/*
 * Gives derived mask services shared ways to reach fields on a native mask. Controls are found by
 * id or by name, and field values are read and written only after an entry-type control with that
 * name is confirmed. All entry fields can be copied into a change-tracked state object, which is
 * itself found from a child control handle through the mask handler and mask-state handler
 * services, with every failed step recorded. Raw controller objects are wrapped into native API
 * types by reflection through ToNative, which GetControlFromId uses for each control it returns.
 */
using System;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Presentation;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Saperion.LowLevel.Api;

namespace Torderel.PeldeRel.Shared.Saperion.Presentation
{
    /// <summary>
    /// Basic class for dms mask wrapper aspect
    /// </summary>
    public abstract class MaskBaseService
    {
        /// <summary>
        /// Subtracted from incoming control ids before they index the mask's control collection;
        /// see GetControlFromId.
        /// </summary>
        private const int MaskControlOffset = 8192;

        /// <summary>
        /// Generic opertion to ease gettig an native (low level public apis proxy instance) from internal runtime instances
        /// </summary>
        /// <remarks>
        /// Underlaying instance needs activator constructor implementation as currently all c-tor parameters are positition dependet
        /// </remarks>
        /// <typeparam name="TNativeType">Native type implementation from "Saperion.LowLevel.Api" assembly</typeparam>
        /// <param name="wrapperType">Proxy/native API-Wrapper type to create</param>
        /// <param name="instance">Saperion controller provided object for wrapping into native instance wrapper</param>
        /// <returns>Natively wrapped specified saperion controller provided object in the given wrapper type as response</returns>
        protected TNativeType ToNative<TNativeType>(Type wrapperType, object instance) where TNativeType : class
        {
            // Both arguments are checked before reflection runs, so a null surfaces as an
            // ArgumentNullException naming the argument instead of a failure inside Activator.
            if (wrapperType == null)
            {
                throw new ArgumentNullException("wrapperType", "type-info of wrapper not given!");
            }

            if (instance == null)
            {
                throw new ArgumentNullException("instance", "instance to wrap NOT given!");
            }            

            // Activator calls the wrapper constructor that accepts the instance, so wrapperType
            // needs such a public constructor or Activator throws. The as cast gives null, not an
            // exception, when the created object does not implement TNativeType.
            return Activator.CreateInstance(wrapperType, instance) as TNativeType;
        }

        /// <summary>
        /// Get control from mask via given id
        /// </summary>
        /// <param name="nativeMask">Saperionproxy mask</param>
        /// <param name="currentControlId">ID</param>
        /// <returns>Control from mask</returns>
        protected IControl GetControlFromId(IMask nativeMask, int currentControlId)
        {
            IControl control = null;
            if (nativeMask != null)
            {
                // The id is shifted by MaskControlOffset before lookup, so an id of 8195 reads
                // Item(3). A null mask or a null item yields null.
                var ctrl = nativeMask.Controls.Item(currentControlId - MaskControlOffset);
                if (ctrl != null)
                {
                    // The raw item is wrapped in the Control type so callers get an IControl over
                    // the native API.
                    control = ToNative<IControl>(typeof(Control), ctrl);
                }
            }

            return control;
        }

        /// <summary>
        /// Find control in mask via given name
        /// </summary>
        /// <param name="nativeMask">Saperionproxy mask</param>
        /// <param name="controlName">Name</param>
        /// <returns>Control from mask</returns>
        protected IControl FindControlByName(IMask nativeMask, string controlName)
        {
            IControl foundControl = null;
            if (nativeMask != null && !string.IsNullOrEmpty(controlName))
            {
                ISaperionCollection controls = nativeMask.Controls;
                // This is a linear scan that stops at the first match. Only entry-type controls
                // count, and the name comparison is ordinal and case-sensitive, so a control of
                // another type with the same name is never returned.
                foreach (IControl control in controls)
                {
                    var isControlMatch = control.Type == ControlFieldTypes.ControlfieldEntry && control.Name == controlName;
                    if (isControlMatch)
                    {
                        foundControl = control;
                        break;
                    }
                }
            }
            
            return foundControl;
        }

        /// <summary>
        /// Check if control have data or is empty
        /// </summary>
        /// <param name="nativeMask">Saperionproxy mask</param>
        /// <param name="fieldName">Field Name</param>
        /// <returns>false or true</returns>
        protected bool FieldExists(IMask nativeMask, string fieldName)
        {
            // True only when an entry-type control with that exact name exists. The field's
            // content is not looked at, so an empty field still counts.
            return FindControlByName(nativeMask, fieldName) != null;
        }

        /// <summary>
        /// Set Control field to value via name
        /// </summary>
        /// <param name="fieldName">Field Name</param>
        /// <param name="nativeMask">Saperionproxy mask</param>
        /// <param name="valueToSet">Value</param>
        /// <returns>false or true</returns>
        protected bool SetFieldByName(string fieldName, IMask nativeMask, string valueToSet)
        {
            bool retVal = false;
            if (nativeMask != null && !string.IsNullOrEmpty(fieldName))
            {
                IControl foundControl = FindControlByName(nativeMask, fieldName);
                if (foundControl != null)
                {
                    // The write is skipped when the current value already equals the new one under
                    // ordinal comparison, so values that differ only in case are still written.
                    if (!string.Equals(nativeMask.Field(fieldName), valueToSet, StringComparison.Ordinal))
                    {
                        nativeMask.SetField(fieldName, valueToSet);
                    }

                    // True means the field exists, not that a write happened. False comes from a
                    // null mask, an empty name or no matching entry control.
                    retVal = true;
                }
            }

            return retVal;
        }
    
        /// <summary>
        /// Set Controlfieldvalue via name
        /// </summary>
        /// <param name="fieldName">Field Name</param>
        /// <param name="nativeMask">Saperionproxy mask</param>
        /// <returns>Wert vom Feld oder string Empty</returns>
        protected string GetSafeFieldValue(string fieldName, IMask nativeMask)
        {
            string retVal = string.Empty;
            if (nativeMask != null && !string.IsNullOrEmpty(fieldName))
            {
                IControl foundControl = FindControlByName(nativeMask, fieldName);
                if (foundControl != null)
                {
                    // This is reached only after the entry control is found, so a missing field
                    // gives string.Empty without the mask being asked for an unknown name.
                    retVal = nativeMask.Field(fieldName);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Synchronizes change tracked <see cref="IDmsMaskStateObject"/> with its native reference
        /// </summary>
        /// <param name="maskState">State object</param>
        /// <param name="nativeSaperionMask">Mask to sync state from</param>
        protected void SynchronizeMaskWithState(IDmsMaskStateObject maskState, IMask nativeSaperionMask)
        {
            if (maskState == null)
            {
                throw new ArgumentNullException("maskState", "maskState is <null>!");
            }

            if (nativeSaperionMask == null)
            {
                throw new ArgumentNullException("nativeSaperionMask", "nativeSaperionMask is <null>");
            }

            var controlEnumerator = nativeSaperionMask.Controls;
            // Every entry-type control's current value is stored under its control name,
            // overwriting any earlier state for that key. Other control types are left out, and if
            // two entries share a name the later one wins.
            foreach (IControl control in controlEnumerator)
            {
                if (control.Type == ControlFieldTypes.ControlfieldEntry)
                {
                    var fieldName = control.Name;
                    maskState[fieldName] = nativeSaperionMask.Field(fieldName);
                }
            }
        }

        /// <summary>
        /// Gets the statem object via control pointer
        /// </summary>
        /// <param name="controlHandle">Control HWND</param>
        /// <returns>State object or <see langword="null"/></returns>
        protected IDmsMaskStateObject GetStateObjectViaControl(int controlHandle)
        {
            IDmsMaskStateObject maskState = null;
            // Each lookup depends on the one before: the mask handler maps the child control to
            // its top-level window handle, and only that handle is passed to the state handler.
            var maskHandler = DmsServiceProvider.GetService<IDmsMaskHandler>();
            if (maskHandler != null)
            {
                var hwnd = maskHandler.GetViaChildControl(controlHandle);
                if (hwnd != IntPtr.Zero)
                {
                    var maskStateHandler = DmsServiceProvider.GetService<IDmsMaskStateHandler>();
                    if (maskStateHandler != null)
                    {
                        maskState = maskStateHandler.GetMaskState(hwnd);

                        // Success is recorded even when the state handler finds no state, logging
                        // <null> so that case can be told apart from the error paths below.
                        DmsRecorder.Record(Reasons.ApiCall, OpCodes.MasksModule.GetStateObjectViaControl, maskState != null ? maskState.ToString() : "<null>");
                    }
                    else
                    {
                        DmsRecorder.RecordError(OpCodes.MasksModule.GetStateObjectViaControl, "mask-state-handler is <null>!");
                    }
                }
                else
                {
                    // Every failed step records its own error and leaves maskState null, so
                    // callers must handle a null return.
                    DmsRecorder.RecordError(OpCodes.MasksModule.GetStateObjectViaControl, "top-level-window-HWND is <null>!");
                }
            }
            else
            {
                DmsRecorder.RecordError(OpCodes.MasksModule.GetStateObjectViaControl, "mask-handler is <null>!");
            }

            return maskState;
        }

        /// <summary>
        /// Provides current context container object via mask
        /// </summary>
        /// <param name="saperionMask">Saperion/DMS-mask object</param>
        /// <returns>Context container</returns>
        protected IContextContainer GetContextContainer(object saperionMask)
        {
            // The mask is passed through as an object, and the context container service decides
            // which container belongs to it.
            var dmsContextContainerService = DmsServiceProvider.GetService<IDmsContextContainerService>();
            return dmsContextContainerService.GetContextContainerBasedOnMask(saperionMask);
        }

        /// <summary>
        /// Get the top control ID (=HWND minus window offset) of a topmost control (=total parent in win32-api 'principl')
        /// </summary>
        /// <param name="nativeMask">Mask for search</param>
        /// <param name="hwnd">Handle for control to search for id</param>
        /// <returns></returns>
        protected int GetControlIdByWindowHandleChildControl(IMask nativeMask, int hwnd)
        {
            int result = 0;

            if (nativeMask != null)
            {
                ISaperionCollection controls = nativeMask.Controls;
                // The loop does not break, so when several controls share the same handle, the
                // last one's IdNr is returned. No match or a null mask returns 0.
                foreach (IControl control in controls)
                {
                    if (control != null && control.HWnd == hwnd)
                    {
                        result = control.IdNr;
                    }
                }
            }

            return result;

        }
    }
}
