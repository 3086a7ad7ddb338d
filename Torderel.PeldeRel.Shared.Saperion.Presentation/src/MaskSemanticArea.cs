/*
 * Keeps the area Id and area description fields of an index mask consistent. When either field
 * triggers the semantic, the Id is parsed and the matching area's description is written back; an
 * empty or non-numeric Id clears both fields. Areas are read through a data-model access object
 * that is built lazily from IDmsDataModelAccessService and cached per instance.
 */
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.PeldeRel.Shared.Saperion.Presentation.GlobalConstants;

namespace Torderel.PeldeRel.Shared.Saperion.Presentation
{
  /// <summary>
  /// If the selected area Id or Value (both of them together) changes the 
  /// related fields will be populated.
  /// </summary>
  [DmsService(typeof(IMaskSemanticBase), Argument = "Area_MaskSemantic")]
  public class MaskSemanticArea : MaskBaseService, IMaskSemanticBase
  {
    private IDmsDataModelAccess<IArea> _areaDataModelAccess;

    /// <summary>
    /// Designed to read areas from datasource in live or audit mode
    /// </summary>
    public IDmsDataModelAccess<IArea> AreaDataAccess
    {
      // Created on first access from DataModelAccessService, which is itself fetched from
      // DmsServiceProvider only at that point.
      get
      {
        return _areaDataModelAccess ?? (_areaDataModelAccess = DataModelAccessService.AsDataModelAccess<IArea>());
      }
    }

    private IDmsDataModelAccessService _dataModelAccessService;

    private IDmsDataModelAccessService DataModelAccessService
    {
      get
      {
        return _dataModelAccessService ?? (_dataModelAccessService = DmsServiceProvider.GetService<IDmsDataModelAccessService>());
      }
    }

    /// <summary>
    /// Executes the semantic for the given mask.
    /// </summary>
    /// <param name="sourceField">The source field.</param>
    /// <param name="nativeMask">The native mask.</param>
    public void Execute(string sourceField, Torderel.PeldeRel.Shared.Saperion.IMask nativeMask)
    {
      bool result = false;

      if (nativeMask != null)
      {
        result = ExecuteSemanticForMask(sourceField, nativeMask);
      }
    }

    /// <summary>
    /// Executes the semantic functionality for given mask object.
    /// </summary>
    /// <param name="sourceField">The source field.</param>
    /// <param name="nativeMask">The native mask.</param>
    /// <returns>Status of semantic execution.</returns>
    private bool ExecuteSemanticForMask(string sourceField, Torderel.PeldeRel.Shared.Saperion.IMask nativeMask)
    {
      if (!string.IsNullOrEmpty(sourceField))
      {
        // When a source field is named, both area fields must be on the mask. Otherwise the method
        // returns false and writes nothing.
        if (!FieldExists(nativeMask, MaskConstants.FieldNames.FilingSystem.Area.Id) || !FieldExists(nativeMask, MaskConstants.FieldNames.FilingSystem.Area.Description))
        {
          // if one field does not exist => no cross check logic can be performed
          return false;
        }
      }

      bool result = false;
      string areaId = string.Empty;
      string areaValue = GetSafeFieldValue(MaskConstants.FieldNames.FilingSystem.Area.Description, nativeMask);

      if (sourceField == MaskConstants.FieldNames.FilingSystem.Area.Id)
      {
        areaId = GetSafeFieldValue(MaskConstants.FieldNames.FilingSystem.Area.Id, nativeMask);
      }

      // When the description triggered the semantic, the Id is only read if the description is
      // non-empty. For example, clearing the description leaves areaId empty, so the Id is cleared
      // too. A non-empty description is then overwritten with the stored one for the entered Id.
      if (sourceField == MaskConstants.FieldNames.FilingSystem.Area.Description && !string.IsNullOrEmpty(areaValue))
      {
        areaId = GetSafeFieldValue(MaskConstants.FieldNames.FilingSystem.Area.Id, nativeMask);
      }

      // A source field other than the two area fields also leaves areaId empty, so both fields are
      // cleared.
      if (!string.IsNullOrEmpty(areaId))
      {
        int id;
        bool parseSuccessful = int.TryParse(areaId, out id);

        if (parseSuccessful)
        {

          // Rows with a SysIndexState of 65000 or more are not matched. When no area is found,
          // nothing is written and false is returned, so a typed description stays.
          var area = AreaDataAccess.ReadSingle(a => a.Identifier == id && a.SysIndexState < (int)DmsSysIndexState.DmsSysIndexStateJobFirst);

          if (area != null)
          {
            result = SetFieldByName(MaskConstants.FieldNames.FilingSystem.Area.Description, nativeMask, area.Description);
          }
        }
        else
        {
          // A non-numeric Id such as "A7" is discarded together with the description.
          result = SetFieldByName(MaskConstants.FieldNames.FilingSystem.Area.Id, nativeMask, string.Empty);
          result &= SetFieldByName(MaskConstants.FieldNames.FilingSystem.Area.Description, nativeMask, string.Empty);
        }
      }
      else
      {
        result = SetFieldByName(MaskConstants.FieldNames.FilingSystem.Area.Id, nativeMask, string.Empty);
        result &= SetFieldByName(MaskConstants.FieldNames.FilingSystem.Area.Description, nativeMask, string.Empty);
      }
      return result;
    }



  }
}
