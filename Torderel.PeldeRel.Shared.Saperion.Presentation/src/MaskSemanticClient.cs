/*
 * Keeps a mask's client fields (name, number, id, group, temporary client id and responsibility)
 * in step with the client record stored for the id. ExecuteSemanticForMask first mirrors the id
 * between Client.Id and the temporary ClientId, depending on which field changed. It then reads
 * the client through the persistence service and either fills responsibility, name, number and
 * group, or clears the other client fields when the edited name or number does not match the
 * record. When no order is selected, it also sets company, branch and subject group from the
 * client. DeleteClientInfo is the shared reset for empty input.
 */
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Saperion.Presentation.GlobalConstants;
using System;

namespace Torderel.PeldeRel.Shared.Saperion.Presentation
{
    [DmsServiceAttribute(typeof(IMaskSemanticBase), Argument = "Client_MaskSemantic")]
    public class MaskSemanticClient : MaskBaseService, IMaskSemanticBase
    {
        #region class fields
        private IClientPersistenceService _clientPersistenceService;
        #endregion class fields
        #region properties
        private IClientPersistenceService ClientPersistenceService
        {
            get
            {
                // The persistence service is fetched on first use and kept for later calls.
                return _clientPersistenceService ?? (_clientPersistenceService = DmsServiceProvider.GetService<IClientPersistenceService>(ref _clientPersistenceService));
            }
        }
        #endregion properties
        public void Execute(string sourceField, IMask nativeMask)
        {
            bool blnResult = false;

            if (nativeMask != null)
            {
                blnResult = ExecuteSemanticForMask(sourceField, nativeMask);
            }
        }
        /// <summary>
        /// Returns true when sourceField is empty, or when the client was found and every write
        /// succeeded. A source field not handled below returns false and changes nothing. An id
        /// with no stored client also returns false, with only the id mirroring done.
        /// </summary>
        private bool ExecuteSemanticForMask(string sourceField, IMask nativeMask)
        {
            bool blnResult = false;
            string idString = String.Empty;

            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Debugging, OpCodes.MaskSemanticsModule.ExecuteSemanticForMaskByClient, "{0} | {1}",
                                                                                 "Entering Execution of Masksemantic for Client - control: ", String.IsNullOrEmpty(sourceField) ? "<null or empty>" : sourceField))
            {
                // An empty source field is treated as a reset: all client fields are cleared and
                // the call counts as successful.
                if (String.IsNullOrEmpty(sourceField))
                {
                    DeleteClientInfo(nativeMask);
                    return true;
                }

                string NameAsString;

                if (sourceField == MaskConstants.FieldNames.Client.Name)
                {
                    NameAsString = GetSafeFieldValue(MaskConstants.FieldNames.Client.Name, nativeMask);
                    scope.RecordInformation("sourceField {0} | has value {1}", sourceField, NameAsString);

                    if (String.IsNullOrEmpty(NameAsString))
                    {
                        DeleteClientInfo(nativeMask);
                        return false;
                    }

                    // just make sure the Ids are correct
                    idString = GetSafeFieldValue(MaskConstants.TemporaryFieldNames.ClientId, nativeMask);
                    // On a name change the temporary ClientId is the source, and its value
                    // overwrites Client.Id, so the lookup below uses that id.
                    SetFieldByName(MaskConstants.FieldNames.Client.Id, nativeMask, idString);
                }

                string NumberAsString;

                if (sourceField == MaskConstants.FieldNames.Client.Number)
                {
                    NumberAsString = GetSafeFieldValue(MaskConstants.FieldNames.Client.Number, nativeMask);
                    scope.RecordInformation("sourceField {0} | has value {1}", sourceField, NumberAsString);

                    if (String.IsNullOrEmpty(NumberAsString))
                    {
                        DeleteClientInfo(nativeMask);
                        return false;
                    }

                    // just make sure the Ids are correct
                    idString = GetSafeFieldValue(MaskConstants.FieldNames.Client.Id, nativeMask);
                    // On a number change the direction is reversed: Client.Id is the source and
                    // the temporary ClientId is overwritten.
                    SetFieldByName(MaskConstants.TemporaryFieldNames.ClientId, nativeMask, idString);
                }

                // Editing either id field copies its value into the other, so both hold the same
                // id before the lookup.
                if (sourceField == MaskConstants.FieldNames.Client.Id)
                {
                    idString = GetSafeFieldValue(MaskConstants.FieldNames.Client.Id, nativeMask);
                    scope.RecordInformation("sourceField {0} | has value {1}", sourceField, idString);

                    if (String.IsNullOrEmpty(idString))
                    {
                        DeleteClientInfo(nativeMask);
                        return false;
                    }

                    SetFieldByName(MaskConstants.TemporaryFieldNames.ClientId, nativeMask, idString);
                }

                if (sourceField == MaskConstants.TemporaryFieldNames.ClientId)
                {
                    idString = GetSafeFieldValue(MaskConstants.TemporaryFieldNames.ClientId, nativeMask);
                    scope.RecordInformation("sourceField {0} | has value {1}", sourceField, idString);

                    if (String.IsNullOrEmpty(idString))
                    {
                        DeleteClientInfo(nativeMask);
                        return false;
                    }

                    SetFieldByName(MaskConstants.FieldNames.Client.Id, nativeMask, idString);
                }

                IClient Client;

                // Without an id, or when the service returns no client, nothing further is written
                // and false is returned.
                if (!String.IsNullOrEmpty(idString))
                {
                    Client = GetClientById(idString);

                    if (Client != null)
                    {
                        scope.RecordInformation("Client found, executing semantic");

                        // check if name really corresponds to client id from the field. Otherwise delete client and return
                        if (sourceField == MaskConstants.FieldNames.Client.Name && !String.Equals(Client.Name, GetSafeFieldValue(MaskConstants.FieldNames.Client.Name, nativeMask)))
                        {
                            // The edited Name field keeps the typed text while the other client
                            // fields are emptied; ClientResponsibility is not cleared on this
                            // path.
                            scope.RecordInformation("Data from Database (Clientname) does not correspond to maskinformation - clearing client");

                            // delete client
                            SetFieldByName(MaskConstants.FieldNames.Client.Number, nativeMask, String.Empty);
                            SetFieldByName(MaskConstants.FieldNames.Client.Id, nativeMask, String.Empty);
                            SetFieldByName(MaskConstants.TemporaryFieldNames.ClientId, nativeMask, String.Empty);
                            SetFieldByName(MaskConstants.FieldNames.Client.Group, nativeMask, String.Empty);

                            return false;
                        }

                        // check if number really corresponds to client id from the field. Otherwise delete client and return
                        if (sourceField == MaskConstants.FieldNames.Client.Number && !String.Equals(Client.Number, GetSafeFieldValue(MaskConstants.FieldNames.Client.Number, nativeMask)))
                        {
                            // Example: Client.Id holds "17", client 17 has number "1001", and the
                            // user types "1002". The comparison fails, so Name, Id, temporary
                            // ClientId and Group are cleared, the typed number stays,
                            // ClientResponsibility is untouched and false is returned.
                            scope.RecordInformation("Data from Database (Clientnumber) does not correspond to maskinformation - clearing client");

                            // delete client
                            SetFieldByName(MaskConstants.FieldNames.Client.Name, nativeMask, String.Empty);
                            SetFieldByName(MaskConstants.FieldNames.Client.Id, nativeMask, String.Empty);
                            SetFieldByName(MaskConstants.TemporaryFieldNames.ClientId, nativeMask, String.Empty);
                            SetFieldByName(MaskConstants.FieldNames.Client.Group, nativeMask, String.Empty);

                            return false;
                        }

                        scope.RecordInformation("Setting various client information");

                        // Each SetFieldByName result is combined with &=, so one failed write
                        // makes the call return false even though the remaining fields are still
                        // written.
                        blnResult = SetFieldByName(MaskConstants.TemporaryFieldNames.ClientResponsibility, nativeMask, Client.CompetenceMandateResponsibility);
                        blnResult &= SetFieldByName(MaskConstants.FieldNames.Client.Name, nativeMask, Client.Name);
                        blnResult &= SetFieldByName(MaskConstants.FieldNames.Client.Number, nativeMask, Client.Number);
                        blnResult &= SetFieldByName(MaskConstants.FieldNames.Client.Group, nativeMask, Client.Group);

                        // Company, branch and subject group follow the client only while Order.Id
                        // is empty; with a preselected order these fields are left as they are.
                        if (String.IsNullOrEmpty(GetSafeFieldValue(MaskConstants.FieldNames.Order.Id, nativeMask)))
                        {
                            scope.RecordInformation("No Order preselected - Setting various companystructure information by client context");

                            // A company identifier of 0 or less is not written, whereas branch and
                            // subject group are written whenever their objects exist.
                            if (Client.Company != null && Client.Company.Identifier > 0)
                            {
                                blnResult &= SetFieldByName(MaskConstants.FieldNames.Company.Id, nativeMask, Convert.ToString(Client.Company.Identifier));
                            }

                            if (Client.Branch != null)
                            {
                                blnResult &= SetFieldByName(MaskConstants.FieldNames.Branch.Id, nativeMask, Convert.ToString(Client.Branch.Identifier));
                            }

                            if (Client.SubjectGroup != null)
                            {
                                blnResult &= SetFieldByName(MaskConstants.FieldNames.SubjectGroup.Id, nativeMask, Convert.ToString(Client.SubjectGroup.Identifier));
                            }
                        }
                    }
                }
            }

            return blnResult;
        }
        /// <summary>
        /// Clears all six client fields, including the temporary id and the responsibility, without
        /// checking the result of any write.
        /// </summary>
        private void DeleteClientInfo(IMask nativeMask)
        {
            DmsRecorder.Record(Reasons.Debugging, OpCodes.MaskSemanticsModule.DeleteClientInfo, "Deleting Client Information");

            SetFieldByName(MaskConstants.TemporaryFieldNames.ClientResponsibility, nativeMask, String.Empty);
            SetFieldByName(MaskConstants.FieldNames.Client.Number, nativeMask, String.Empty);
            SetFieldByName(MaskConstants.FieldNames.Client.Name, nativeMask, String.Empty);
            SetFieldByName(MaskConstants.FieldNames.Client.Id, nativeMask, String.Empty);
            SetFieldByName(MaskConstants.TemporaryFieldNames.ClientId, nativeMask, String.Empty);
            SetFieldByName(MaskConstants.FieldNames.Client.Group, nativeMask, String.Empty);
        }
        private IClient GetClientById(string clientId)
        {
            DmsRecorder.Record(Reasons.Debugging, OpCodes.MaskSemanticsModule.GetClientById, "Reading client for clientId {0}", Convert.ToString(clientId));

            // The id is passed on as the string read from the mask, without being parsed.
            return ClientPersistenceService.GetClientById(clientId);
        }
    }
}
