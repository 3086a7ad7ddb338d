/*
 * Fills the current archive mask with the key of a client, order or case file, then hands the mask
 * and a table of mask semantics for that context to the mask control, which runs the dependent
 * field logic. SetCurrentMask must run first: it converts the supplied object to the native mask
 * and stores it, and every later get or set call checks that stored mask before touching fields.
 * Each public setter writes one key field and then runs its context table. GetClientData reads the
 * client id field back and looks the client up. Services and context tables are fetched on first
 * use and then kept for the life of the instance. All public calls share one error policy: system
 * exceptions pass through untouched, others are recorded, and any that is not already a
 * DmsPresentationException is wrapped in one.
 */
using System;
using System.Collections.Generic;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DiagnosticData;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Presentation;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Saperion.Interfaces;
using Torderel.PeldeRel.Shared.Saperion.Interfaces.Presentation;
using Torderel.PeldeRel.Shared.Saperion.LowLevel.Api;
using Torderel.PeldeRel.Shared.Saperion.Presentation.GlobalConstants;

namespace Torderel.PeldeRel.Shared.Saperion.Presentation
{
    /// <summary>
    /// Datenpresetservice für Saperion Akten/Mandanten/Aufträge Masken
    /// </summary>
    [DmsServiceAttribute(typeof(IMaskDataPresetService))]
    public sealed class MaskDataPresetService : MaskBaseService, IMaskDataPresetService
    {

        #region private fields

        /// <summary>
        /// holds the instance of the <see cref="IClientPersistenceService"/>.
        /// </summary>
        private IClientPersistenceService _clientPersistenceService;

        /// <summary>
        /// holds the instance of the <see cref="IMaskControl"/>.
        /// </summary>
        private IMaskControl _maskControl;

        /// <summary>
        /// holds the instance of the <see cref="IMaskSemanticBase"/> whose service supports mandant-strategy.
        /// </summary>
        private IMaskSemanticBase _maskSemanticClient;

        /// <summary>
        /// Filled on first access by MaskSemanticLawfile and used as a key in all three context
        /// tables.
        /// </summary>
        private IMaskSemanticBase _maskSemanticLawfile;
        
        /// <summary>
        /// Filled on first access by MaskSemanticOrder and used as a key in all three context
        /// tables.
        /// </summary>
        private IMaskSemanticBase _maskSemanticOrder;

        /// <summary>
        /// Filled on first access by MaskSemanticCompanyStructure and used as a key in all three
        /// context tables.
        /// </summary>
        private IMaskSemanticBase _maskSemanticCompanyStructure;

        /// <summary>
        /// holds the strategies for client-context.
        /// </summary>
        private IDictionary<IMaskSemanticBase, string> _clientContextStrategies;

        /// <summary>
        /// holds the strategies for order-context.
        /// </summary>
        private IDictionary<IMaskSemanticBase, string> _orderContextStrategies;

        /// <summary>
        /// holds the strategies for caseFile-context.
        /// </summary>
        private IDictionary<IMaskSemanticBase, string> _caseFileContextStrategies;

        #endregion private fields

        #region properties

        /// <summary>
        /// Gets the <see cref="IClientPersistenceService"/>-service.
        /// </summary>
        /// <value>The client persistence service.</value>
        private IClientPersistenceService ClientPersistenceService
        {
            // The ?? test runs on every access, so a null lookup result is not kept and the next
            // access asks the provider again.
            get { return _clientPersistenceService ??
                    (_clientPersistenceService = DmsServiceProvider.GetService<IClientPersistenceService>()); }
        }

        #endregion properties

        /// <summary>
        /// Sets the current saperion mask.
        /// </summary>
        /// <value>The native saperion mask (<see cref="IMask"/>).</value>
        /// <exception cref="ArgumentNullException">if <paramref name="saperionMask"/> is <null>.</exception>
        /// <exception cref="DmsPresentationException">if there cannot be made a saperion low-level cast from the supplied type.</exception>
        public void SetCurrentMask(object saperionMask)
        {
            // Checked before conversion, so a null argument always gives ArgumentNullException and
            // leaves the stored mask unchanged.
            if (saperionMask == null)
            {
                throw new ArgumentNullException("saperionMask", "NO saperion-mask given!");
            }

            // The result is stored before it is checked, so a failed conversion also replaces any
            // earlier mask with null. Later calls then fail in GuardCurrentMask until a valid mask
            // is set.
            CurrentMask = ToNative<IMask>(typeof(Mask), saperionMask);

            if (CurrentMask == null)
            {
                throw new DmsPresentationException("NO valid saperion-mask (IMask)!");
            }
        }

        /// <summary>
        /// Gets the client data.
        /// </summary>
        /// <returns>client-data</returns>
        /// <exception cref="DmsPresentationException">if an error occured while getting mandant-data.</exception>
        public IClient GetClientData()
        {
            try
            {
                // Throws DmsPresentationException when no mask is stored; that exception is
                // recorded and then rethrown without wrapping by the catch below.
                GuardCurrentMask();
                // Returns null when the client id field is empty, so callers must expect a null
                // client without any error.
                return GetRelevantClientData();
            }
            catch (Exception ex)
            {
                // Exceptions that DmsExceptionHelper classes as system exceptions are rethrown
                // before recording, so they are neither logged nor wrapped here.
                if (DmsExceptionHelper.IsSystemException(ex))
                {
                    throw;
                }

                DmsRecorder.RecordError(OpCodes.MasksModule.GetClientData, ex);

                // Presentation exceptions, such as the one from GuardCurrentMask, keep their own
                // type and message after being recorded. Every other exception is wrapped, with
                // the original as the inner exception.
                if (DmsExceptionHelper.IsOfType<DmsPresentationException>(ex))
                {
                    throw;
                }

                throw new DmsPresentationException("Error in GetClientData -> see inner-exception", ex);
            }
        }

        /// <summary>
        /// Sets the client data.
        /// </summary>
        /// <param name="client">The mandant-data (<see cref="IClient"/>).</param>
        /// <exception cref="ArgumentNullException">if <paramref name="client"/> was null.</exception>
        /// <exception cref="DmsPresentationException">if an error occured while getting mandant-data.</exception>
        public void SetClientData(IClient client)
        {
            // This check sits outside the try block, so a null client surfaces as a plain
            // ArgumentNullException and is not recorded.
            if (client == null)
            {
                throw new ArgumentNullException("client", "client-data is <null>!");
            }

            try
            {
                GuardCurrentMask();
                // The key field is written first, and the context table runs only if that write
                // did not throw; a failed write therefore skips all dependent field logic.
                SetRelevantClientData(client);
                RunMaskStrategiesForContext(ClientContextStrategies);
            }
            catch (Exception ex)
            {
                if (DmsExceptionHelper.IsSystemException(ex))
                {
                    throw;
                }

                DmsRecorder.RecordError(OpCodes.MasksModule.SetClientData, ex);

                if (DmsExceptionHelper.IsOfType<DmsPresentationException>(ex))
                {
                    throw;
                }

                throw new DmsPresentationException("Error in SetClientData -> see inner-exception", ex);
            }
        }

        /// <summary>
        /// Sets the order data.
        /// </summary>
        /// <param name="order">The order-data (<see cref="IOrder"/>).</param>
        /// <exception cref="ArgumentNullException">if <paramref name="order"/> was null.</exception>
        /// <exception cref="DmsPresentationException">if an error occured while getting order-data.</exception>
        public void SetOrderData(IOrder order)
        {
            if (order == null)
            {
                throw new ArgumentNullException("order", "order-data is <null>!");
            }

            try
            {
                GuardCurrentMask();
                SetRelevantOrderData(order);
                // Uses the order table, in which every semantic is paired with a field name. In
                // the client table, lawfile and order are paired with an empty string instead.
                RunMaskStrategiesForContext(OrderContextStrategies);
            }
            catch (Exception ex)
            {
                if (DmsExceptionHelper.IsSystemException(ex))
                {
                    throw;
                }

                DmsRecorder.RecordError(OpCodes.MasksModule.SetOrderData, ex);

                if (DmsExceptionHelper.IsOfType<DmsPresentationException>(ex))
                {
                    throw;
                }

                throw new DmsPresentationException("Error in SetOrderData -> see inner-exception", ex);
            }
        }

        /// <summary>
        /// Sets the case-file data.
        /// </summary>
        /// <param name="caseFile">The case-file (<see cref="ICaseFile"/>).</param>
        /// <exception cref="ArgumentNullException">if <paramref name="caseFile"/> was null.</exception>
        /// <exception cref="DmsPresentationException">if an error occured while getting caseFile-data.</exception>
        public void SetCaseFileData(ICaseFile caseFile)
        {
            if (caseFile == null)
            {
                throw new ArgumentNullException("caseFile", "caseFile-data is <null>!");
            }

            try
            {
                GuardCurrentMask();
                SetRelevantCaseFileData(caseFile);
                // Runs the case-file table, which pairs the same four semantics with the same
                // field names as the order table, only inserted in a different order.
                RunMaskStrategiesForContext(CaseFileContextStrategies);
            }
            catch (Exception ex)
            {
                if (DmsExceptionHelper.IsSystemException(ex))
                {
                    throw;
                }

                DmsRecorder.RecordError(OpCodes.MasksModule.SetCaseFileData, ex);

                if (DmsExceptionHelper.IsOfType<DmsPresentationException>(ex))
                {
                    throw;
                }

                throw new DmsPresentationException("Error in SetCaseFileData -> see inner-exception", ex);
            }
        }

    #region private properties

        /// <summary>
        /// Gets or sets the current mask.
        /// </summary>
        /// <value>The current mask.</value>
        private IMask CurrentMask { get; set; }

        /// <summary>
        /// Gets the <see cref="IMaskControl"/>-service.
        /// </summary>
        /// <value>The mask control.</value>
        private IMaskControl MaskControl
        {
            get
            {
                return _maskControl ??
                    (_maskControl = DmsServiceProvider.GetService<IMaskControl>());
            }
        }

        /// <summary>
        /// Gets the <see cref="IMaskSemanticBase"/>-service, which supports lawfile.
        /// </summary>
        /// <value>The mask semantic.</value>
        private IMaskSemanticBase MaskSemanticLawfile
        {
            get
            {
                return _maskSemanticLawfile ??
                    (_maskSemanticLawfile = DmsServiceProvider.GetService<IMaskSemanticBase>("Lawfile_MaskSemantic"));
            }
        }

        /// <summary>
        /// Gets the <see cref="IMaskSemanticBase"/>-service, which supports order.
        /// </summary>
        /// <value>The mask semantic.</value>
        private IMaskSemanticBase MaskSemanticOrder
        {
            get
            {
                return _maskSemanticOrder ??
                    (_maskSemanticOrder = DmsServiceProvider.GetService<IMaskSemanticBase>("Order_MaskSemantic"));
            }
        }

        /// <summary>
        /// Gets the <see cref="IMaskSemanticBase"/>-service, which supports mandant.
        /// </summary>
        /// <value>The mask semantic.</value>
        private IMaskSemanticBase MaskSemanticClient
        {
            get
            {
                return _maskSemanticClient ??
                    (_maskSemanticClient = DmsServiceProvider.GetService<IMaskSemanticBase>("Client_MaskSemantic"));
            }
        }

        /// <summary>
        /// Gets the <see cref="IMaskSemanticBase"/>-service, which supports unternehmensstruktur.
        /// </summary>
        /// <value>The mask semantic.</value>
        private IMaskSemanticBase MaskSemanticCompanyStructure
        {
            get
            {
                return _maskSemanticCompanyStructure ??
                    (_maskSemanticCompanyStructure = DmsServiceProvider.GetService<IMaskSemanticBase>
                        ("CompanyStructure_MaskSemantic"));
            }
        }

        /// <summary>
        /// Built once on first access from the four semantic services. The semantic instances are
        /// the dictionary keys, so each lookup must return a distinct, non-null instance or the
        /// collection initializer throws. In that case the field stays null and the next access
        /// tries again.
        /// </summary>
        private IDictionary<IMaskSemanticBase, string> ClientContextStrategies
        {
            get
            {
                if (_clientContextStrategies == null)
                {
                    _clientContextStrategies = new Dictionary<IMaskSemanticBase, string>
                    {
                        {MaskSemanticLawfile, string.Empty}, //Aktenreservierung via Mandantendatenpreset mit Leere löschen
                        {MaskSemanticOrder, string.Empty}, //Dokumentdatum über Mandantenpreset setzen, deshalb auch hier löschen
                        {MaskSemanticClient, MaskConstants.FieldNames.Client.Id},
                        {MaskSemanticCompanyStructure, MaskConstants.FieldNames.Company.Id}
                    };
                }

                return _clientContextStrategies;
            }
        }

        /// <summary>
        /// Order context: all four semantics are paired with a field-name constant, with the order
        /// id first, which SetRelevantOrderData fills.
        /// </summary>
        private IDictionary<IMaskSemanticBase, string> OrderContextStrategies
        {
            get
            {
                if (_orderContextStrategies == null)
                {
                    _orderContextStrategies = new Dictionary<IMaskSemanticBase, string>
                    {
                        {MaskSemanticOrder, MaskConstants.FieldNames.Order.Id},
                        {MaskSemanticCompanyStructure, MaskConstants.FieldNames.Company.Id},
                        {MaskSemanticLawfile, MaskConstants.FieldNames.LawFile.Number},
                        {MaskSemanticClient, MaskConstants.FieldNames.Client.Id}
                    };
                }

                return _orderContextStrategies;
            }
        }

        /// <summary>
        /// Case-file context: built and cached the same way as the order table, with the lawfile
        /// number that SetRelevantCaseFileData fills listed first.
        /// </summary>
        private IDictionary<IMaskSemanticBase, string> CaseFileContextStrategies
        {
            get
            {
                if (_caseFileContextStrategies == null)
                {
                    _caseFileContextStrategies = new Dictionary<IMaskSemanticBase, string>
                    {
                        {MaskSemanticLawfile, MaskConstants.FieldNames.LawFile.Number},
                        {MaskSemanticClient, MaskConstants.FieldNames.Client.Id},
                        {MaskSemanticOrder, MaskConstants.FieldNames.Order.Id},
                        {MaskSemanticCompanyStructure, MaskConstants.FieldNames.Company.Id}
                    };
                }

                return _caseFileContextStrategies;
            }
        }

        #endregion private properties

        #region private functions

        /// <summary>
        /// Guards the current mask.
        /// </summary>
        /// <exception cref="DmsPresentationException">if the current-mask is <null>.</exception>
        private void GuardCurrentMask()
        {
            // Called at the start of every public get and set, so field access never runs against
            // a mask that was never set or whose conversion failed.
            if (CurrentMask == null)
            {
                throw new DmsPresentationException("current-mask is <null>!");
            }
        }

        /// <summary>
        /// Gets the current client-data only.
        /// </summary>
        /// <returns>client-data as <see cref="IClient"/></returns>
        private IClient GetRelevantClientData()
        {
            IClient client = null;
            string clientId;

            // Reads the client id field of the stored mask through the base-service helper.
            clientId = GetSafeFieldValue(MaskConstants.FieldNames.Client.Id, CurrentMask);

            // Null and empty ids both skip the persistence lookup, and the method then returns
            // null.
            if (!string.IsNullOrEmpty(clientId))
            {
                // Suche über entsprechende Service
                client = ClientPersistenceService.GetClientById(clientId);
            }

            return client;
        }

        /// <summary>
        /// Sets the client data but ONLY relevant data.
        /// </summary>
        /// <param name="client">The client-data (<see cref="IClient"/>).</param>
        /// <exception cref="ArgumentNullException">if <paramref name="client"/> is <null>.</exception>
        private void SetRelevantClientData(IClient client)
        {
            if (client == null)
            {
                throw new ArgumentNullException("client", "client-data is <null>!");
            }

            // Only the client identifier is written to the mask; no other client property is
            // transferred.
            SetFieldByName(MaskConstants.FieldNames.Client.Id, CurrentMask, client.Identifier);
        }

        /// <summary>
        /// Sets the order data but ONLY relevant data.
        /// </summary>
        /// <param name="order">The order-data (<see cref="IOrder"/>).</param>
        /// <exception cref="ArgumentNullException">if <paramref name="order"/> is <null>.</exception>
        private void SetRelevantOrderData(IOrder order)
        {
            if (order == null)
            {
                throw new ArgumentNullException("order", "order-data is <null>!");
            }

            // The order's YearNumber is the value written into the order id field.
            SetFieldByName(MaskConstants.FieldNames.Order.Id, CurrentMask, order.YearNumber);
        }

        /// <summary>
        /// Sets the caseFile data but ONLY relevant data.
        /// </summary>
        /// <param name="caseFile">The caseFile-data (<see cref="ICaseFile"/>).</param>
        /// <exception cref="ArgumentNullException">if <paramref name="caseFile"/> is <null>.</exception>
        private void SetRelevantCaseFileData(ICaseFile caseFile)
        {
            if (caseFile == null)
            {
                throw new ArgumentNullException("caseFile", "caseFile-data is <null>!");
            }

            // The number is read through CaseFileReference. A case file with a null reference
            // fails here with a NullReferenceException, which the public caller wraps in a
            // DmsPresentationException.
            SetFieldByName(MaskConstants.FieldNames.LawFile.Number, CurrentMask, caseFile.CaseFileReference.Number);
        }

        private void RunMaskStrategiesForContext(IDictionary<IMaskSemanticBase, string> maskStrategies)
        {
            if (maskStrategies == null)
            {
                throw new ArgumentNullException("maskStrategies", "NO mask-strategies!");
            }

            // The whole table and the stored mask go to the mask control in one call, which then
            // decides how each semantic and its field name are applied.
            MaskControl.ExecuteServicesByContext(maskStrategies, CurrentMask);
        }

        #endregion private functions
    }
}
