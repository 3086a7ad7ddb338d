/*
 * Reads and removes the application context stored as the DvApplicationContext property on the
 * document behind a DMS mask. The public methods accept an untyped mask, convert it to IMask
 * through the base class ToNative helper, and pass it to private workers. Those workers open the
 * mask's document, act on the property and dispose the document. Reading deserializes the stored
 * string with the IContextContainerSerializer from the service provider and reports failures as
 * exceptions, while deletion only records its failures.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Torderel.PeldeRel.Shared.Interfaces;

using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

using Torderel.PeldeRel.Shared.Saperion.LowLevel.Api;

namespace Torderel.PeldeRel.Shared.Saperion.Presentation
{
    /// <summary>
    /// This service provides methods to work with the context container
    /// It serializes/deserializes the context information for later use
    /// </summary>
    [DmsService(typeof(IDmsContextContainerService))]
    public sealed class DmsContextContainerService : MaskBaseService, IDmsContextContainerService
    {
        /// <summary>
        /// Returns null when the document carries no stored context, so callers must handle a null
        /// result. A mask that cannot be converted to IMask raises DmsPresentationException.
        /// </summary>
        public IContextContainer GetContextContainerBasedOnMask(object saperionMask)
        {
            if (saperionMask == null)
            {
                throw new ArgumentNullException("saperionMask", @"NO mask given!");
            }

            IContextContainer contextContainer;

            // The scope traces the whole call. Its return value is set to "<null>" or "OK" only on
            // success, because any exception leaves the block before that line.
            using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Trace, OpCodes.ContextContainerServiceModule.GetContextContainerBasedOnMask, null))
            {
                var nativeMask = base.ToNative<IMask>(typeof(Mask), saperionMask);

                if (nativeMask != null)
                {
                    contextContainer = this.GetContextContainer(nativeMask);
                }
                else
                {
                    DmsRecorder.RecordError(OpCodes.ContextContainerServiceModule.GetContextContainerBasedOnMask, "NOT an IMask");
                    throw new DmsPresentationException("NOT an IMask");
                }

                recorderScope.SetScopeReturnValue(null == contextContainer ? "<null>" : "OK");
            }

            return contextContainer;
        }

        /// <summary>
        /// Unlike the read path, a mask that cannot be converted is only recorded, not thrown, and
        /// no trace scope wraps the call.
        /// </summary>
        public void DeleteContextContainerBasedOnMask(object saperionMask)
        {
            if (saperionMask == null)
            {
                throw new ArgumentNullException("saperionMask", @"NO mask given!");
            }

            IMask nativeMask = base.ToNative<IMask>(typeof(Mask), saperionMask);

            if (nativeMask != null)
            {
                this.DeleteContextContainer(nativeMask);
            }
            else
            {
                DmsRecorder.RecordError(OpCodes.ContextContainerServiceModule.DeleteContextContainerBasedOnMask, "NOT an IMask");
            }
        }

        private IContextContainer GetContextContainer(IMask nativeMask)
        {
            IContextContainer contextContainer = null;

            // 0020973: Falscher Parameterübergabe wird nicht gemeldet -> Codereview

            if (nativeMask == null)
            {
                throw new ArgumentNullException("nativeMask", @"NO native-mask given");
            }

            using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Trace, OpCodes.ContextContainerServiceModule.GetContextContainer, null))
            {
                // The document taken from the mask is disposed when this block ends, after the
                // property has been read and deserialized.
                using (IDocument maskDocument = nativeMask.Document)
                {
                    if (maskDocument != null)
                    {
                        try
                        {
                            string serializedContextContainer = maskDocument.GetProperty("DvApplicationContext");

                            // Null and empty strings both mean that no context was stored;
                            // contextContainer then stays null and is returned that way.
                            if (!string.IsNullOrEmpty(serializedContextContainer))
                            {
                                recorderScope.RecordInformation(serializedContextContainer);
                                var serializer = DmsServiceProvider.GetService<IContextContainerSerializer>();
                                if (null != serializer)
                                {
                                    contextContainer = serializer.Deserialize<IContextContainer>(serializedContextContainer);
                                }
                                else
                                {
                                    DmsRecorder.RecordError(OpCodes.ContextContainerServiceModule.GetContextContainer, "context-container-serializer-service is <null>");
                                    throw new DmsPresentationException("context-container-serializer-service is <null>");
                                }
                            }
                            else
                            {
                                recorderScope.RecordInformation("NO context-container set!");
                            }
                        }
                        catch (Exception e)
                        {
                            // Every failure in the try block is recorded here, including the
                            // missing-serializer DmsPresentationException thrown above. Exceptions
                            // that DmsExceptionHelper classes as system exceptions are rethrown
                            // unchanged; all others are wrapped, with the original as the inner
                            // exception.
                            DmsRecorder.RecordError(OpCodes.ContextContainerServiceModule.GetContextContainer, e);
                            if (DmsExceptionHelper.IsSystemException(e))
                            {
                                throw;
                            }

                            throw new DmsPresentationException("Error getting context-container", e);
                        }
                    }
                    else
                    {
                        // On the read path, a mask without a document is a hard error rather than
                        // an empty result.
                        DmsRecorder.RecordError(OpCodes.ContextContainerServiceModule.GetContextContainer, "NO mask-document!");
                        throw new DmsPresentationException("NO mask-document!");
                    }
                }

                recorderScope.SetScopeReturnValue(null == contextContainer ? "<null>" : "OK");
            }

            return contextContainer;
        }

        private void DeleteContextContainer(IMask nativeMask)
        {
            if (nativeMask == null)
            {
                throw new ArgumentNullException("nativeMask", @"NO native-mask given");
            }
            // The document is disposed after the removal attempt, whether or not the removal
            // succeeded.
            using (IDocument maskDocument = nativeMask.Document)
            {
                if (maskDocument != null)
                {
                    try
                    {
                        maskDocument.RemoveProperty("DvApplicationContext");
                    }
                    catch (Exception e)
                    {
                        // Removal failures are recorded and then swallowed, so callers get no
                        // signal that the property is still present.
                        DmsRecorder.RecordError(OpCodes.ContextContainerServiceModule.DeleteContextContainer, e);
                    }
                }
                else
                {
                    DmsRecorder.RecordError(OpCodes.ContextContainerServiceModule.DeleteContextContainer, "NO mask-document!");
                }
            }
        }
    }
}
