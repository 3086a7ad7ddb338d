/*
 * Keeps a mask's Folder.Id and Folder.Description fields consistent with stored folder records, as
 * the semantic registered under Folder_MaskSemantic. ExecuteSemanticForMask reads the folder id
 * from the mask and looks the folder up through a lazily created data-model access. It then writes
 * the folder's name into the description, also overwrites Area.Id with the folder's area, or
 * clears both folder fields. HasCorrectArea chooses between the first two by comparing Area.Id on
 * the mask with the folder's area.
 */
using System;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.PeldeRel.Shared.Saperion.Presentation.GlobalConstants;

namespace Torderel.PeldeRel.Shared.Saperion.Presentation
{
    [DmsServiceAttribute(typeof(IMaskSemanticBase), Argument = "Folder_MaskSemantic")]
    public class MaskSemanticFolder : MaskBaseService, IMaskSemanticBase
    {
        #region class fields
        private IDmsDataModelAccess<IFolder> _folderDataModelAccess;
        private IDmsDataModelAccessService _dataModelAccessService;
        #endregion class fields
        #region properties
        public IDmsDataModelAccess<IFolder> FolderDataAccess
        {
            get
            {
                // Created on first use from the data-model access service and reused afterwards; a
                // null result is not kept, so it is requested again on the next access.
                return _folderDataModelAccess ?? (_folderDataModelAccess = DataModelAccessService.AsDataModelAccess<IFolder>());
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
            // The field check runs only when a source field is named. A null or empty sourceField,
            // like any name other than Folder.Id or Folder.Description, leaves idString empty, so
            // both folder fields are cleared.
            if (!String.IsNullOrEmpty(sourceField))
            {
                if (!FieldExists(nativeMask, MaskConstants.FieldNames.FilingSystem.Folder.Id) || !FieldExists(nativeMask, MaskConstants.FieldNames.FilingSystem.Folder.Description))
                {
                    return false;
                }
            }
            bool resultBool;
            string idString = String.Empty;
            string description = GetSafeFieldValue(MaskConstants.FieldNames.FilingSystem.Folder.Description, nativeMask);
            if (sourceField == MaskConstants.FieldNames.FilingSystem.Folder.Id)
            {
                idString = GetSafeFieldValue(MaskConstants.FieldNames.FilingSystem.Folder.Id, nativeMask);
            }
            // A description change triggers the lookup only while the description is non-empty; an
            // emptied description clears the folder id too.
            if (sourceField == MaskConstants.FieldNames.FilingSystem.Folder.Description && !String.IsNullOrEmpty(description))
            {
                idString = GetSafeFieldValue(MaskConstants.FieldNames.FilingSystem.Folder.Id, nativeMask);
            }
            if (!String.IsNullOrEmpty(idString))
            {
                int id;
                // A non-numeric id such as "12a" fails TryParse and clears both folder fields.
                bool isInteger = int.TryParse(idString, out id);
                if (isInteger)
                {
                    var folder 
                        = FolderDataAccess.ReadSingle(f => f.Identifier == id && f.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst);

                    // Example: Folder.Id "5" names folder 5 in area 2. With Area.Id "2" only
                    // Folder.Description becomes the folder name. With Area.Id "9" the else branch
                    // also sets Area.Id to "2", so the area follows the chosen folder.
                    if (folder != null && HasCorrectArea(nativeMask, folder.Area.Identifier))
                    {
                        resultBool = SetFieldByName(MaskConstants.FieldNames.FilingSystem.Folder.Description, nativeMask, folder.Name);
                    }
                    else
                    {
                        if (folder != null && !HasCorrectArea(nativeMask, folder.Area.Identifier))
                        {
                            resultBool = SetFieldByName(MaskConstants.FieldNames.FilingSystem.Folder.Description, nativeMask, folder.Name);
                            resultBool &= SetFieldByName(MaskConstants.FieldNames.FilingSystem.Area.Id, nativeMask, Convert.ToString(folder.Area.Identifier));
                        }
                        else
                        {
                            resultBool = SetFieldByName(MaskConstants.FieldNames.FilingSystem.Folder.Id, nativeMask, string.Empty);
                            resultBool &= SetFieldByName(MaskConstants.FieldNames.FilingSystem.Folder.Description, nativeMask, string.Empty);
                        }
                    }
                }
                else
                {
                    resultBool = SetFieldByName(MaskConstants.FieldNames.FilingSystem.Folder.Id, nativeMask, string.Empty);
                    resultBool &= SetFieldByName(MaskConstants.FieldNames.FilingSystem.Folder.Description, nativeMask, string.Empty);
                }
            }
            else
            {
                resultBool = SetFieldByName(MaskConstants.FieldNames.FilingSystem.Folder.Id, nativeMask, string.Empty);
                resultBool &= SetFieldByName(MaskConstants.FieldNames.FilingSystem.Folder.Description, nativeMask, string.Empty);
            }
            return resultBool;
        }
        /// <summary>
        /// True only when Area.Id on the mask parses as an integer equal to the given identifier;
        /// an empty or non-numeric Area.Id gives false.
        /// </summary>
        private bool HasCorrectArea(IMask nativeMask, int folderId)
        {
            bool hasCorrectArea = false;
            string areaId = GetSafeFieldValue(MaskConstants.FieldNames.FilingSystem.Area.Id, nativeMask);
            int areaIdInt;
            bool isNumeric = int.TryParse(areaId, out areaIdInt);
            if (isNumeric)
            {
                hasCorrectArea = areaIdInt == folderId;
            }
            return hasCorrectArea;
        }
    }
}
