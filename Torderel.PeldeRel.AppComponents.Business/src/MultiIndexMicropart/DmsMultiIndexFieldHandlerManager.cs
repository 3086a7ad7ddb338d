/*
 * Resolves one field handler per field, keyed by physical name, and passes the multi-index
 * dialog's requests on to it: initial editing data, the field's value group, hierarchical data
 * items, and value checks. A handler is taken from a private cache or, on a miss, created through
 * the type catalog, added to WorkItem.Items and cached. Each request method checks the field,
 * opens a trace scope, gets the handler and calls it, handing it the shared ValueFieldDictionary
 * of the state handler where needed. Errors follow one rule: system exceptions pass through
 * untouched, and any other exception is recorded, then either rethrown or wrapped in a
 * DmsAppComponentsBusinessException. Reset removes every cached handler from WorkItem.Items and
 * empties the cache, so the next request builds fresh handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

using Torderel.Framework.PlugInModel;

using Torderel.PeldeRel.AppComponents.Business.Microparts;
using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.MultiIndexDialog;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart {

    /// <summary>
    /// Manager for multi-index field handlers.
    /// </summary>
    /// <seealso cref="Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts.IDmsMultiIndexFieldHandlerManager" />
    [Service(typeof(IDmsMultiIndexFieldHandlerManager))]
    public sealed class DmsMultiIndexFieldHandlerManager : DmsBaseMicropartService, IDmsMultiIndexFieldHandlerManager {

        /// <summary>
        /// Cache holding the field-handlers.
        /// </summary>
        private IDictionary<string, IMultiIndexFieldHandler> _fieldHandlersCache;

        /// <summary>
        /// Handler for multi-index states.
        /// </summary>
        private IDmsMultiIndexStateHandler _stateHandler;

        /// <summary>
        /// Requests the initial editing data (<see cref="MultiIndexFieldInitialEditingInfo"/>) for the given <paramref name="field"/>.
        /// </summary>
        /// <param name="field">The actual field.</param>
        public MultiIndexFieldEditingInfo RequestInitialEditingData(MultiIndexField field) {
            // The using block disposes the scope on both return and throw, so every exit path
            // closes the trace entry.
            using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Trace, MultiIndexDialogModule.RequestInitialEditingData, categoryName: TraceCategory.Microparts, sender: this)) {
                MultiIndexFieldInitialEditingInfo initialEditingInfo = null;
                try {
                    // The guard runs inside the try here, so a missing field or physical name goes
                    // through the catch below. In the other request methods the guard runs before
                    // the scope opens and its ArgumentNullException escapes unrecorded.
                    GuardMultiIndexField(field);

                    // The info object is built from the field first and then filled in place by
                    // the handler; this same instance is returned at the end.
                    initialEditingInfo = MultiIndexFieldInitialEditingInfo.FromField(field);

                    // A null handler occurs only when the type catalog creates an object that does
                    // not implement IMultiIndexFieldHandler. An empty type key or an unregistered
                    // type throws inside the lookup instead.
                    var fieldHandler = GetFieldHandlerFromField(field);
                    recorderScope.RecordInformation((fieldHandler != null) ? fieldHandler.GetType().Name : "<null>");

                    if (fieldHandler != null) {
                        // The first access to StateHandler resolves the service from
                        // WorkItem.Services. Its value-field dictionary lets the handler see the
                        // other fields' values.
                        fieldHandler.GetInitialEditingInfo(initialEditingInfo, StateHandler.ValueFieldDictionary);
                    } else {
                        string errorMessage = string.Format(CultureInfo.CurrentCulture, "could not get field-handler for {0}!", field.PhysicalName);
                        // This exception is caught by the catch just below, recorded, and rethrown
                        // unchanged because it already has the business type.
                        throw new DmsAppComponentsBusinessException(errorMessage);
                    }
                } catch (Exception ex) {
                    //note: System-Exceptions need to be passed on (probably handled by GlobalExceptionHandler)
                    if (DmsExceptionHelper.IsSystemException(ex)) {
                        throw;
                    }

                    // Only non-system exceptions get here. Recording happens once at this point,
                    // before the rethrow or wrap decision.
                    DmsRecorder.RecordError(Reasons.Error, MultiIndexDialogModule.RequestInitialEditingData, categoryName: TraceCategory.Microparts, ex: ex);

                    // A business exception is rethrown with its original stack. Anything else is
                    // wrapped, with the caught exception kept as the inner exception.
                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsBusinessException>(ex)) {
                        throw;  //note: no new-exception if it is the correct type (probably better readable in DmsRecorder)
                    } else {
                        throw new DmsAppComponentsBusinessException("ERROR in RequestInitialEditingData", ex);
                    }
                }

                return initialEditingInfo;
            }
        }

        /// <summary>
        /// Requests the field-group (<see cref="MultiIndexValueFieldGroup"/>) the given <paramref name="field"/> belongs to.
        /// </summary>
        /// <param name="field">The actual field.</param>
        public MultiIndexValueFieldGroup RequestFieldGroupForField(MultiIndexValueField field) {
            // The guard is outside the scope because the scope reads field.PhysicalName as its
            // argument; a null field would fail there first.
            GuardMultiIndexField(field);

            using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Trace, MultiIndexDialogModule.BusinessRequestFieldGroupForField, arg1: field.PhysicalName, categoryName: TraceCategory.Microparts, sender: this)) {
                MultiIndexValueFieldGroup fieldGroup = null;

                try {
                    var fieldHandler = GetFieldHandlerFromField(field);
                    recorderScope.RecordInformation((fieldHandler != null) ? fieldHandler.GetType().Name : "<null>");

                    if (fieldHandler != null) {
                        fieldGroup = fieldHandler.GetValueFieldGroup(field, StateHandler.ValueFieldDictionary);
                    } else {
                        string errorMessage = string.Format(CultureInfo.CurrentCulture, "could not get field-handler for {0}!", field.PhysicalName);
                        throw new DmsAppComponentsBusinessException(errorMessage);
                    }
                } catch (Exception ex) {
                    //note: System-Exceptions need to be passed on (probably handled by GlobalExceptionHandler)
                    if (DmsExceptionHelper.IsSystemException(ex)) {
                        throw;
                    }

                    DmsRecorder.RecordError(Reasons.Error, MultiIndexDialogModule.BusinessRequestFieldGroupForField, categoryName: TraceCategory.Microparts, ex: ex);

                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsBusinessException>(ex)) {
                        throw;  //note: no new-exception if it is the correct type (probably better readable in DmsRecorder)
                    } else {
                        throw new DmsAppComponentsBusinessException("ERROR in RequestFieldGroupForField", ex);
                    }
                }

                // Only "OK" or "<null>" is traced, not the group itself.
                recorderScope.SetScopeReturnValue((fieldGroup != null) ? "OK" : "<null>");
                return fieldGroup;
            }
        }

        /// <summary>
        /// Requests the hierarchical data-item (<see cref="MultiIndexHierarchicalDataItem"/>) for the given <paramref name="currentField"/>.
        /// </summary>
        /// <param name="currentField">The current field.</param>
        /// <param name="hierarchicalData">The hierarchical data so far.</param>
        public MultiIndexHierarchicalDataItem RequestHierarchicalDataItemForField(MultiIndexField currentField, IBindingList hierarchicalData) {
            // Stays null when the handler offers no hierarchy view; that case is traced but is not
            // an error.
            MultiIndexHierarchicalDataItem dataItem = null;

            GuardMultiIndexField(currentField);

            using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Trace, MultiIndexDialogModule.BusinessRequestHierarchicalDataItemForField, arg1: currentField.PhysicalName, categoryName: TraceCategory.Microparts, sender: this)) {
                try {
                    var fieldHandler = GetFieldHandlerFromField(currentField);
                    recorderScope.RecordInformation((fieldHandler != null) ? fieldHandler.GetType().Name : "<null>");

                    if (fieldHandler != null) {
                        // Hierarchy support is an optional capability of a handler, detected by
                        // the cast. Plain handlers simply yield null.
                        var hierarchicalViewProvider = fieldHandler as IMultiIndexHierarchicalDataViewProvider;
                        if (hierarchicalViewProvider != null) {
                            // No third argument is supplied, so null is passed for it.
                            dataItem = hierarchicalViewProvider.RequestHierarchicalDataView(currentField, hierarchicalData, null);
                        } else {
                            recorderScope.RecordInformation("NO hierarchy-provider");
                        }
                    } else {
                        string errorMessage = string.Format(CultureInfo.CurrentCulture, "could not get field-handler for {0}!", currentField.PhysicalName);
                        throw new DmsAppComponentsBusinessException(errorMessage);
                    }
                } catch (Exception ex) {
                    //note: System-Exceptions need to be passed on (probably handled by GlobalExceptionHandler)
                    if (DmsExceptionHelper.IsSystemException(ex)) {
                        throw;
                    }

                    DmsRecorder.RecordError(Reasons.Error, MultiIndexDialogModule.BusinessRequestHierarchicalDataItemForField, categoryName: TraceCategory.Microparts, ex: ex);

                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsBusinessException>(ex)) {
                        throw;  //note: no new-exception if it is the correct type (probably better readable in DmsRecorder)
                    } else {
                        throw new DmsAppComponentsBusinessException("ERROR in RequestHierarchicalDataItemForField", ex);
                    }
                }

                recorderScope.SetScopeReturnValue((dataItem != null) ? "OK" : "<null>");
                return dataItem;
            }
        }

        /// <summary>
        /// Requests the field (<see cref="MultiIndexField"/>) matching the given hierarchical <paramref name="dataItem"/> (<see cref="MultiIndexHierarchicalDataItem"/>).
        /// </summary>
        /// <param name="currentField">The current field.</param>
        /// <param name="dataItem">The hierarchical data-item.</param>
        /// <exception cref="ArgumentNullException">dataItem;NO data-item given!</exception>
        public MultiIndexField RequestFieldForHierarchicalDataItem(MultiIndexField currentField, MultiIndexHierarchicalDataItem dataItem) {
            MultiIndexField field = null;

            GuardMultiIndexField(currentField);

            // This check must come before the scope opens, because the scope reads dataItem.Name.
            if (dataItem == null) {
                throw new ArgumentNullException("dataItem", "NO data-item given!");
            }

            using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Trace, MultiIndexDialogModule.BusinessRequestFieldForHierarchicalDataItem, arg1: dataItem.Name, categoryName: TraceCategory.Microparts, sender: this)) {
                try {
                    var fieldHandler = GetFieldHandlerFromField(currentField);
                    recorderScope.RecordInformation((fieldHandler != null) ? fieldHandler.GetType().Name : "<null>");

                    if (fieldHandler != null) {
                        // The same optional-capability test as for data items. Without the
                        // provider, the method returns a null field.
                        var hierarchicalViewProvider = fieldHandler as IMultiIndexHierarchicalDataViewProvider;
                        if (hierarchicalViewProvider != null) {
                            field = hierarchicalViewProvider.RequestFieldForHierarchicalDataItem(currentField, dataItem);
                        } else {
                            recorderScope.RecordInformation("NO hierarchy-provider");
                        }
                    } else {
                        string errorMessage = string.Format(CultureInfo.CurrentCulture, "could not get field-handler for {0}!", currentField.PhysicalName);
                        throw new DmsAppComponentsBusinessException(errorMessage);
                    }
                } catch (Exception ex) {
                    //note: System-Exceptions need to be passed on (probably handled by GlobalExceptionHandler)
                    if (DmsExceptionHelper.IsSystemException(ex)) {
                        throw;
                    }

                    DmsRecorder.RecordError(Reasons.Error, MultiIndexDialogModule.BusinessRequestFieldForHierarchicalDataItem, categoryName: TraceCategory.Microparts, ex: ex);

                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsBusinessException>(ex)) {
                        throw;  //note: no new-exception if it is the correct type (probably better readable in DmsRecorder)
                    } else {
                        throw new DmsAppComponentsBusinessException("ERROR in RequestFieldForHierarchicalDataItem", ex);
                    }
                }

                recorderScope.SetScopeReturnValue((field != null) ? "OK" : "<null>");
                return field;
            }
        }

        /// <summary>
        /// Is the given value <paramref name="fieldValue"/> valid for the given <paramref name="field"/>?
        /// </summary>
        /// <param name="field">The actual field.</param>
        /// <param name="fieldValue">The field value to validate.</param>
        public bool ValidateFieldValueForField(MultiIndexField field, string fieldValue) {
            // When the handler has no validator, every value is accepted for that field.
            bool isValueValid = false;

            GuardMultiIndexField(field);

            using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Trace, MultiIndexDialogModule.BusinessValidateFieldValueForField, arg1: field.PhysicalName, categoryName: TraceCategory.Microparts, sender: this)) {
                try {
                    var fieldHandler = GetFieldHandlerFromField(field);
                    recorderScope.RecordInformation((fieldHandler != null) ? fieldHandler.GetType().Name : "<null>");

                    if (fieldHandler != null) {
                        var fieldValueValidator = fieldHandler as IMultiIndexFieldValueValidator;
                        if (fieldValueValidator != null) {
                            // The value is passed to the validator unchanged; null or empty
                            // strings are left for the validator to judge.
                            isValueValid = fieldValueValidator.ValidateValueForField(field, fieldValue);
                        } else {
                            recorderScope.RecordInformation("NO validator for {0}", field.PhysicalName);
                            isValueValid = true;
                        }
                    } else {
                        string errorMessage = string.Format(CultureInfo.CurrentCulture, "could not get field-handler for {0}!", field.PhysicalName);
                        throw new DmsAppComponentsBusinessException(errorMessage);
                    }
                } catch (Exception ex) {
                    //note: System-Exceptions need to be passed on (probably handled by GlobalExceptionHandler)
                    if (DmsExceptionHelper.IsSystemException(ex)) {
                        throw;
                    }

                    DmsRecorder.RecordError(Reasons.Error, MultiIndexDialogModule.BusinessValidateFieldValueForField, categoryName: TraceCategory.Microparts, ex: ex);

                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsBusinessException>(ex)) {
                        throw;  //note: no new-exception if it is the correct type (probably better readable in DmsRecorder)
                    } else {
                        throw new DmsAppComponentsBusinessException("ERROR in ValidateFieldValueForField", ex);
                    }
                }

                // The boolean is traced as the scope's return value.
                recorderScope.SetScopeReturnValue(isValueValid);
                return isValueValid;
            }
        }

        /// <summary>
        /// Resets this micropart to its initial state.
        /// </summary>
        public void Reset() {
            using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Trace, MultiIndexDialogModule.BusinessFieldHandlerManagerReset, categoryName: TraceCategory.Microparts, sender: this)) {
                try {
                    if (FieldHandlersCache != null) {
                        if (FieldHandlersCache.Count > 0) {
                            // Each handler is removed from WorkItem.Items, undoing the AddNew in
                            // GetFieldHandlerViaTypeCatalog.
                            foreach (var keyValuePair in FieldHandlersCache) {
                                // A failed removal of one handler is swallowed without recording,
                                // unless it is a system exception. This lets the rest be removed
                                // and the cache still be cleared.
                                try {
                                    if (keyValuePair.Value != null) {
                                        WorkItem.Items.Remove(keyValuePair.Value);
                                    }
                                } catch (Exception ex) {
                                    //note: System-Exceptions need to be passed on (probably handled by GlobalExceptionHandler)
                                    if (DmsExceptionHelper.IsSystemException(ex)) {
                                        throw;
                                    }
                                }
                            }                            
                        }

                        // The cache is cleared after the loop, not inside it, because changing a
                        // Dictionary while enumerating it throws.
                        FieldHandlersCache.Clear();
                    }
                } catch (Exception ex) {
                    //note: System-Exceptions need to be passed on (probably handled by GlobalExceptionHandler)
                    if (DmsExceptionHelper.IsSystemException(ex)) {
                        throw;
                    }

                    DmsRecorder.RecordError(Reasons.Error, MultiIndexDialogModule.BusinessFieldHandlerManagerReset, categoryName: TraceCategory.Microparts, ex: ex);

                    if (DmsExceptionHelper.IsOfType<DmsAppComponentsBusinessException>(ex)) {
                        throw;  //note: no new-exception if it is the correct type (probably better readable in DmsRecorder)
                    } else {
                        throw new DmsAppComponentsBusinessException("ERROR in Reset", ex);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the field-handlers dictionary.
        /// </summary>
        private IDictionary<string, IMultiIndexFieldHandler> FieldHandlersCache {
            // Created on first use, so the getter never returns null.
            get {
                if (_fieldHandlersCache == null) {
                    _fieldHandlersCache = new Dictionary<string, IMultiIndexFieldHandler>();
                }
                return _fieldHandlersCache;
            }
        }

        /// <summary>
        /// Gets the state handler.
        /// </summary>
        private IDmsMultiIndexStateHandler StateHandler {
            // The service is looked up on first use and then kept. If the lookup yields null, it
            // is repeated on the next access.
            get {
                if (_stateHandler == null) {
                    _stateHandler = WorkItem.Services.Get<IDmsMultiIndexStateHandler>();
                }
                return _stateHandler;
            }
        }

        /// <summary>
        /// Guards the multi-index field.
        /// </summary>
        /// <param name="field">The field.</param>
        /// <exception cref="ArgumentNullException">
        /// field;NO field given!
        /// or
        /// field;NO physical-name given!
        /// </exception>
        private void GuardMultiIndexField(MultiIndexField field) {
            if (field == null) {
                throw new ArgumentNullException("field", "NO field given!");
            }

            // An empty physical name is rejected just like a null one, since the name is the cache
            // key and the WorkItem item id.
            if (string.IsNullOrEmpty(field.PhysicalName)) {
                throw new ArgumentNullException("field", "NO physical-name given!");
            }
        }

        /// <summary>
        /// Gets the field-handler instance for given <paramref name="field"/>.
        /// </summary>
        /// <param name="field">The field.</param>
        private IMultiIndexFieldHandler GetFieldHandlerFromField(MultiIndexField field) {
            GuardMultiIndexField(field);

            // The cache key is only the physical name. For example, if a field "Invoice" with type
            // key A creates handler A, a later field "Invoice" with type key B still gets handler
            // A.
            IMultiIndexFieldHandler fieldHandler = GetFieldHandlerFromCache(field.PhysicalName);
            if (fieldHandler == null) {
                // Reached only on a cache miss, which is what keeps the Add into the cache from
                // meeting an existing key.
                fieldHandler = GetFieldHandlerViaTypeCatalog(field.PhysicalName, field.FieldHandler);
            }

            return fieldHandler;
        }

        /// <summary>
        /// Gets the field-handler instance from dedicated cache for the field with the given <paramref name="physicalName"/>.
        /// </summary>
        /// <exception cref="ArgumentNullException">physicalName;NO physical-name given!</exception>
        private IMultiIndexFieldHandler GetFieldHandlerFromCache(string physicalName) {
            IMultiIndexFieldHandler fieldHandler = null;

            if (string.IsNullOrEmpty(physicalName)) {
                throw new ArgumentNullException("physicalName", "NO physical-name given!");
            }

            // Returns the stored value, which may itself be null; a missing key also gives null.
            if (FieldHandlersCache.ContainsKey(physicalName)) {
                fieldHandler = FieldHandlersCache[physicalName];
            }

            return fieldHandler;
        }

        /// <summary>
        /// Gets the field-handler via type-catalog.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// physicalName;NO physical-name given!
        /// or
        /// fieldHandlerInfo;NO field-handler-info given!
        /// </exception>
        /// <exception cref="DmsAppComponentsBusinessException">NO entry (type-info) in type-catalog for '{fieldHandlerInfo.TypeKeyRef}'!
        /// or
        /// NO type-catalog-key-reference for '{physicalName}'!</exception>
        private IMultiIndexFieldHandler GetFieldHandlerViaTypeCatalog(string physicalName, MultiIndexFieldHandler fieldHandlerInfo) {
            if (string.IsNullOrEmpty(physicalName)) {
                throw new ArgumentNullException("physicalName", "NO physical-name given!");
            }

            if (fieldHandlerInfo == null) {
                throw new ArgumentNullException("fieldHandlerInfo", "NO field-handler-info given!");
            }

            IMultiIndexFieldHandler fieldHandler;

            // There are two distinct failures. An empty TypeKeyRef is reported with the physical
            // name, and an unregistered key is reported with the key itself.
            if (!string.IsNullOrEmpty(fieldHandlerInfo.TypeKeyRef)) {
                Type fieldHandlerType = TypeCatalog.GetRegisteredType(fieldHandlerInfo.TypeKeyRef);
                if (fieldHandlerType != null) {
                    // The instance is created inside WorkItem.Items under the physical name as its
                    // id. The as cast gives null if the type does not implement
                    // IMultiIndexFieldHandler.
                    fieldHandler = WorkItem.Items.AddNew(fieldHandlerType, physicalName) as IMultiIndexFieldHandler;
                } else {
                    string errorMessage = string.Format(CultureInfo.CurrentCulture, "NO entry (type-info) in type-catalog for '{0}'!", fieldHandlerInfo.TypeKeyRef);
                    throw new DmsAppComponentsBusinessException(errorMessage);
                }
            } else {
                string errorMessage = string.Format(CultureInfo.CurrentCulture, "NO type-catalog-key-reference for '{0}'!", physicalName);
                throw new DmsAppComponentsBusinessException(errorMessage);
            }

            // A null result is not cached, so the caller reports "could not get field-handler".
            if (fieldHandler != null) {
                // Dictionary.Add throws on a duplicate key. The caller's earlier cache miss for
                // this name is what avoids that.
                FieldHandlersCache.Add(physicalName, fieldHandler);
            }

            return fieldHandler;
        }
    }
}
