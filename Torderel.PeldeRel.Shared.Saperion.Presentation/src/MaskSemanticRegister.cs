/*
 * Keeps a mask's Register.Id and Register.Description fields consistent with the stored register
 * records, as the field semantic registered under Register_MaskSemantic. ExecuteSemanticForMask
 * reads the id from the mask and looks the register up through a lazily created data-model access.
 * It then writes the register's name into the description, also overwrites Folder.Id with the
 * register's folder, or clears both register fields. HasCorrectArea chooses between the first two
 * by comparing Folder.Id on the mask with the register's folder.
 */
using System;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.PeldeRel.Shared.Saperion.Presentation.GlobalConstants;

namespace Torderel.PeldeRel.Shared.Saperion.Presentation
{
    [DmsServiceAttribute(typeof(IMaskSemanticBase), Argument = "Register_MaskSemantic")]
    public class MaskSemanticRegister : MaskBaseService, IMaskSemanticBase
    {
        #region class fields
        private IDmsDataModelAccess<IRegister> _registerDataModelAccess;
        private IDmsDataModelAccessService _dataModelAccessService;
        #endregion class fields
        #region properties
        public IDmsDataModelAccess<IRegister> RegisterDataAccess
        {
            get
            {
                // Created on first use from the data-model access service and reused afterwards; a
                // null result is not kept, so it is requested again on the next access.
                return _registerDataModelAccess ?? (_registerDataModelAccess = DataModelAccessService.AsDataModelAccess<IRegister>());
            }
        }
        private IDmsDataModelAccessService DataModelAccessService
        {
            get
            {
                return _dataModelAccessService ?? (_dataModelAccessService = DmsServiceProvider.GetService<IDmsDataModelAccessService>());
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
        private bool ExecuteSemanticForMask(string sourceField, IMask nativeMask)
        {
            // The existence check runs only for a named source field; with a null or empty
            // sourceField neither branch below sets idString, so both register fields end up
            // cleared.
            if (!String.IsNullOrEmpty(sourceField))
            {
                if (!FieldExists(nativeMask, MaskConstants.FieldNames.FilingSystem.Register.Id) || !FieldExists(nativeMask, MaskConstants.FieldNames.FilingSystem.Register.Description))
                {
                    return false;
                }
            }
            bool resultBool;
            string idString = String.Empty;
            string description = GetSafeFieldValue(MaskConstants.FieldNames.FilingSystem.Register.Description, nativeMask);
            // Any sourceField other than Register.Id or Register.Description also leaves idString
            // empty and ends in clearing both fields.
            if (sourceField == MaskConstants.FieldNames.FilingSystem.Register.Id)
            {
                idString = GetSafeFieldValue(MaskConstants.FieldNames.FilingSystem.Register.Id, nativeMask);
            }
            // A description change counts only while the description is non-empty; an emptied
            // description leaves idString empty, so the id is cleared as well.
            if (sourceField == MaskConstants.FieldNames.FilingSystem.Register.Description && !String.IsNullOrEmpty(description))
            {
                idString = GetSafeFieldValue(MaskConstants.FieldNames.FilingSystem.Register.Id, nativeMask);
            }
            if (!String.IsNullOrEmpty(idString))
            {
                int id;
                // A non-numeric id such as "4x" fails TryParse and clears both register fields.
                bool isInteger = int.TryParse(idString, out id);
                if (isInteger)
                {
                    // Only a record with this identifier and a SysIndexState below 65000 is
                    // accepted; otherwise register is null and the fields are cleared.
                    var register 
                        = RegisterDataAccess.ReadSingle(r => r.Identifier == id && r.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst);

                    // Example: Register.Id holds "42" and register 42 belongs to folder 7. With
                    // Folder.Id "7" only the description is set to the register's name. With
                    // Folder.Id "3" or empty, the next branch also writes "7" into Folder.Id.
                    if (register != null && HasCorrectArea(nativeMask, register.Folder.Identifier))
                    {
                        resultBool = SetFieldByName(MaskConstants.FieldNames.FilingSystem.Register.Description, nativeMask, register.Name);
                    }
                    else
                    {
                        if (register != null && !HasCorrectArea(nativeMask, register.Folder.Identifier))
                        {
                            resultBool = SetFieldByName(MaskConstants.FieldNames.FilingSystem.Register.Description, nativeMask, register.Name);
                            resultBool &= SetFieldByName(MaskConstants.FieldNames.FilingSystem.Folder.Id, nativeMask, Convert.ToString(register.Folder.Identifier));
                        }
                        else
                        {
                            resultBool = SetFieldByName(MaskConstants.FieldNames.FilingSystem.Register.Id, nativeMask, string.Empty);
                            resultBool &= SetFieldByName(MaskConstants.FieldNames.FilingSystem.Register.Description, nativeMask, string.Empty);
                        }
                    }
                }
                else
                {
                    resultBool = SetFieldByName(MaskConstants.FieldNames.FilingSystem.Register.Id, nativeMask, string.Empty);
                    resultBool &= SetFieldByName(MaskConstants.FieldNames.FilingSystem.Register.Description, nativeMask, string.Empty);
                }
            }
            else
            {
                resultBool = SetFieldByName(MaskConstants.FieldNames.FilingSystem.Register.Id, nativeMask, string.Empty);
                resultBool &= SetFieldByName(MaskConstants.FieldNames.FilingSystem.Register.Description, nativeMask, string.Empty);
            }
            return resultBool;
        }

        /// <summary>
        /// Returns true only when Folder.Id on the mask parses as an integer equal to the given
        /// identifier; an empty or non-numeric field gives false.
        /// </summary>
        private bool HasCorrectArea(IMask nativeMask, int registerId)
        {
            bool hasCorrectArea = false;
            string areaId = GetSafeFieldValue(MaskConstants.FieldNames.FilingSystem.Folder.Id, nativeMask);
            int areaIdInt;
            bool isNumeric = int.TryParse(areaId, out areaIdInt);
            if (isNumeric)
            {
                hasCorrectArea = areaIdInt == registerId;
            }
            return hasCorrectArea;
        }
    }
}
