/*
 * Reacts to a change of one case-file field on the capture form by finding the case file and
 * filling the fields that depend on it. Execute hands the name of the triggering field to
 * ExecuteSemanticForMask. That method takes the case number from the Number field (normalized,
 * then mirrored into a temporary field), from the temporary field itself, or, when Rumbrum
 * changed, from the temporary field copied back into Number. With a number in hand,
 * GetLawfileByNumber reads the case file and GetUserByClerkNumber resolves clerk and partner.
 * Their long names are written back along with Rumbrum, client and order. Empty input on any path
 * runs DeleteLawfileInfo, which blanks every case-file field.
 */
namespace Torderel.PeldeRel.Shared.Saperion.Presentation
{
  using Torderel.PeldeRel.Shared.Interfaces;
  using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
  using Torderel.PeldeRel.Shared.Interfaces.Recorder;
  using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
  using Torderel.PeldeRel.Shared.Interfaces.Services;
  using Torderel.PeldeRel.Shared.Saperion;
  using Torderel.PeldeRel.Shared.Saperion.Presentation.GlobalConstants;
  using System;
  using System.Linq;
  using System.Windows.Forms;

  /// <summary>
  /// Provides methods to process field semantics for the DMS Law File Mask (specifc for a saperion based venture).
  /// </summary>
  [DmsService(typeof(IMaskSemanticBase), Argument = "Lawfile_MaskSemantic")]
  public class MaskSemanticLawFile : MaskBaseService, IMaskSemanticBase
  {
    /// <summary>
    /// Backing field for the case-file service; it stays null until the property below is first
    /// read.
    /// </summary>
    private ICaseFilePersistenceService _caseFilePersistenceService;

    private ICaseFilePersistenceService CaseFilePersistenceService
    {
      get
      {
        // The service is resolved from the provider on first read and cached, so later reads reuse
        // that instance.
        return _caseFilePersistenceService ?? (_caseFilePersistenceService =
          DmsServiceProvider.GetService<ICaseFilePersistenceService>());
      }
    }
    /// <summary>
    /// Backing field for the user service, filled on first use in the same way as the case-file
    /// service.
    /// </summary>
    private IUserSchemaPersistenceService _userSchemaPersistenceService;

    private IUserSchemaPersistenceService UserSchemaPersistenceService
    {
      get
      {
        return _userSchemaPersistenceService ?? (_userSchemaPersistenceService =
          DmsServiceProvider.GetService<IUserSchemaPersistenceService>());
      }
    }



    /// <summary>
    /// Executes the defined field semantic.
    /// </summary>
    /// <param name="sourceField">The sourceField defines the trigger of the semantic.</param>
    /// <param name="nativeMask">The saperion Mask.</param>
    public void Execute( string sourceField, IMask nativeMask )
    {
      var processed = false;
      // A null mask is ignored and no field changes; the result of the semantic is not passed on
      // to the caller.
      if (nativeMask != null)
      {
        processed = this.ExecuteSemanticForMask( sourceField, nativeMask );
      }
    }


    /// <summary>
    /// Returns true only when a case file was found and every field assignment at the end reported
    /// success. Empty values end the run early with false, except an empty source field, which
    /// returns true after clearing.
    /// </summary>
    private Boolean ExecuteSemanticForMask( string sourceField, IMask nativeMask)
    {
      bool processed = false;
      string lawfileNumber = string.Empty;

      // The scope logs the start of the run with the triggering field name, or a placeholder when
      // the name is null or empty, and groups all further records of this run.
      using (var recorderScope = DmsRecorder.RecordScope(
          Reasons.MaskSemantic, OpCodes.MaskSemanticsModule.ExecuteSemanticForMaskByLawfile, "{0} | {1}","Entering Execution of Masksemantic for Lawfile - control: ", string.IsNullOrEmpty( sourceField ) ? "<null or empty>" : sourceField))
      {
        // Reset Functions to default values if Masksemantic is triggered with an empty source Field
        if (string.IsNullOrEmpty( sourceField ) )
        {
          DeleteLawfileInfo( nativeMask );
          return true;
        }

        // In case of lawfileNumber is manual input, convert the format to the right one
        if ( sourceField == MaskConstants.FieldNames.LawFile.Number )
        {
          lawfileNumber = this.GetSafeFieldValue( MaskConstants.FieldNames.LawFile.Number, nativeMask );
          recorderScope.RecordInformation( "sourceField {0} | has value {1}", sourceField, lawfileNumber );
          if ( string.IsNullOrEmpty( lawfileNumber ) )
          {
            DeleteLawfileInfo( nativeMask );
            return false;
          }

          // The custom formatter interprets the LawFileNumber format specifier. The mask is
          // written to only when formatting changed the value, so an already normalized number
          // causes no extra write.
          string formattedLawfileNumber = string.Format(new UtilityHelper.InputFormatter(), "{0:LawFileNumber}", lawfileNumber );
          if ( !string.Equals( lawfileNumber, formattedLawfileNumber ))
          {
            lawfileNumber = formattedLawfileNumber;
            this.SetFieldByName( MaskConstants.FieldNames.LawFile.Number, nativeMask, lawfileNumber );
            recorderScope.RecordInformation( "OrderId formatted | has value {0}", lawfileNumber );
          }
          // The normalized number is kept in the temporary field so that a later change of Rumbrum
          // can restore the Number field from it.
          this.SetFieldByName(MaskConstants.TemporaryFieldNames.LawfileNumber, nativeMask, lawfileNumber);
        }

        // In case Lawfile Rubrum has changed, set the Lawfile Number to be empty so the Server Semantic can take over
        // to search a lawfile and set all the appropriate values
        if ( sourceField == MaskConstants.FieldNames.LawFile.Rumbrum )
        {
          var cfRumbrum = this.GetSafeFieldValue( MaskConstants.FieldNames.LawFile.Rumbrum, nativeMask );
          recorderScope.RecordInformation( "sourceField {0} | has value {1}", sourceField, cfRumbrum );
          if ( string.IsNullOrEmpty( cfRumbrum) )
          {
            DeleteLawfileInfo( nativeMask );
            return false;
          }

          // The number is taken from the temporary field rather than from the Number field and
          // copied into Number. If the temporary field is empty, lawfileNumber stays empty and the
          // check below returns false without a lookup.
          lawfileNumber = this.GetSafeFieldValue(MaskConstants.TemporaryFieldNames.LawfileNumber, nativeMask);
          this.SetFieldByName(MaskConstants.FieldNames.LawFile.Number, nativeMask, lawfileNumber);

        }

        // MasksemanticLawFile is triggered by TemporaryFieldNames.LawfileNumber to have a work around for the
        // server synchronisation issue we currently have with the neighbour controls
        // we are having issue that when the Lawfile is empty, it gets the value of the next control, when we do input twice
        if (sourceField == MaskConstants.TemporaryFieldNames.LawfileNumber)
        {
          lawfileNumber = this.GetSafeFieldValue(MaskConstants.TemporaryFieldNames.LawfileNumber, nativeMask);

          recorderScope.RecordInformation("sourceField {0} | has value {1}", sourceField, lawfileNumber);
          if (string.IsNullOrEmpty(lawfileNumber))
          {
            DeleteLawfileInfo(nativeMask);
            return false;
          }

          // Mirrors the temporary value into the visible Number field before the lookup, so both
          // hold the same number.
          this.SetFieldByName(MaskConstants.FieldNames.LawFile.Number, nativeMask, lawfileNumber);
        }
        // An empty number reaches this point when the source field matched none of the three
        // branches or the Rumbrum branch found no stored number; the mask is then left untouched.
        if ( string.IsNullOrEmpty( lawfileNumber ) )
          return processed;

        // Null means no case file has exactly this number; processed stays false and no field is
        // changed.
        var lawFile = this.GetLawfileByNumber( lawfileNumber );
        if ( lawFile != null )
        {
          recorderScope.RecordInformation("Lawfile found, executing semantic");

          // Compares the stored number with the current mask value. On a mismatch the dependent
          // fields are cleared first, and the assignments below still refill clerk, partner,
          // Rumbrum, client and order.
          if (sourceField == MaskConstants.FieldNames.LawFile.Number && !string.Equals(lawFile.CaseFileReference.Number, this.GetSafeFieldValue(MaskConstants.FieldNames.LawFile.Number, nativeMask)))
          {
            recorderScope.RecordInformation("Data from Database (Lawfile Number) does not correspond to maskinformation - clearing lawfile");
            this.SetFieldByName(MaskConstants.FieldNames.LawFile.SbName, nativeMask, string.Empty);
            this.SetFieldByName(MaskConstants.FieldNames.LawFile.Rumbrum, nativeMask, string.Empty);
            this.SetFieldByName(MaskConstants.TemporaryFieldNames.LawfileNumber, nativeMask, string.Empty);
            this.SetFieldByName(MaskConstants.FieldNames.LawFile.Partner, nativeMask, string.Empty);
          }

          // On a Rumbrum mismatch, Number, SbName, the temporary field and Partner are cleared.
          // The run then ends, so the typed Rumbrum is kept and Number and the temporary
          // field stay empty.
          if (sourceField == MaskConstants.FieldNames.LawFile.Rumbrum && !string.Equals(lawFile.CaseFileReference.Rubrum, this.GetSafeFieldValue(MaskConstants.FieldNames.LawFile.Rumbrum, nativeMask)))
          {
            recorderScope.RecordInformation("Data from Database (Rubrum) does not correspond to maskinformation - clearing lawfile");
            this.SetFieldByName(MaskConstants.FieldNames.LawFile.Number, nativeMask, string.Empty);
            this.SetFieldByName(MaskConstants.FieldNames.LawFile.SbName, nativeMask, string.Empty);
            this.SetFieldByName(MaskConstants.TemporaryFieldNames.LawfileNumber, nativeMask, string.Empty);
            this.SetFieldByName(MaskConstants.FieldNames.LawFile.Partner, nativeMask, string.Empty);
            return processed;
          }

          recorderScope.RecordInformation("Setting various lawfile information");


          //Set LawFileAttributes
          var clerk = this.GetUserByClerkNumber( lawFile.AccountingClerkNumber );
          var partner = this.GetUserByClerkNumber( lawFile.PartnerNumber );

          // processed starts true and is combined with each assignment result, so one failed
          // assignment makes the whole result false. A missing clerk or partner skips its field
          // without affecting the result; for example, clerk found, partner null and all four
          // assignments successful gives true.
          processed = true;
          if ( clerk != null )
            { processed &= this.SetFieldByName(MaskConstants.FieldNames.LawFile.SbName, nativeMask, clerk.LongName ); }
          if ( partner != null)
            { processed &= this.SetFieldByName(MaskConstants.FieldNames.LawFile.Partner, nativeMask, partner.LongName ); }
          processed &= this.SetFieldByName(MaskConstants.FieldNames.LawFile.Rumbrum, nativeMask, lawFile.CaseFileReference.Rubrum );          
          processed &= this.SetFieldByName(MaskConstants.FieldNames.Client.Id, nativeMask, lawFile.Client.Identifier );
          processed &= this.SetFieldByName(MaskConstants.FieldNames.Order.Id, nativeMask, lawFile.Order.YearNumber );
        }
      }

      return processed;
    }

    /// <summary>
    /// Delete the lawfile information.
    /// </summary>
    /// <param name="nativeMask">The native mask.</param>
    private void DeleteLawfileInfo( IMask nativeMask )
    {
      // Also clears the temporary number field, so no old number can be restored from it later.
      // Client and order fields are not touched.
      DmsRecorder.Record(Reasons.MaskSemantic, OpCodes.MaskSemanticsModule.DeleteLawfileInfo, "Deleting Lawfile Information" );
      this.SetFieldByName( MaskConstants.FieldNames.LawFile.Number, nativeMask, string.Empty );
      this.SetFieldByName( MaskConstants.FieldNames.LawFile.SbName, nativeMask, string.Empty );
      this.SetFieldByName( MaskConstants.FieldNames.LawFile.Rumbrum, nativeMask, string.Empty );
      this.SetFieldByName(MaskConstants.TemporaryFieldNames.LawfileNumber, nativeMask, string.Empty);
      this.SetFieldByName( MaskConstants.FieldNames.LawFile.Partner, nativeMask, string.Empty );
      this.SetFieldByName( MaskConstants.FieldNames.LawFile.RegisterNumber, nativeMask, string.Empty );
      this.SetFieldByName( MaskConstants.FieldNames.LawFile.Guid, nativeMask, string.Empty );
    }



    /// <summary>
    /// Gets the lawfile by number.
    /// </summary>
    /// <param name="lawfileNumber">The lawfile number.</param>
    /// <returns></returns>
    private ICaseFile GetLawfileByNumber( string lawfileNumber )
    {
      DmsRecorder.Record(Reasons.MaskSemantic, OpCodes.MaskSemanticsModule.GetLawfileById, "Reading lawfile for lawfile number {0}", Convert.ToString(lawfileNumber) );      

      // Matches on exact string equality of the case-file number, so a lookup from the Number
      // field uses the formatted form. The service's result is returned as is, null included.
      return this.CaseFilePersistenceService.GetCaseFile( cf => cf.CaseFileReference.Number == lawfileNumber );
    }

    /// <summary>
    /// Gets the user by clerk number.
    /// </summary>
    /// <param name="clerkNumber">The clerk number.</param>
    /// <returns></returns>
    private IUserSchema GetUserByClerkNumber( int? clerkNumber )
    {
      // A null clerk number boxes to null, and Convert.ToString turns that into an empty string,
      // so the lookup below is skipped and null is returned. For example, 42 becomes "42" and is
      // compared with EmployeeNumber.
      var number = Convert.ToString( clerkNumber );
      DmsRecorder.Record(Reasons.MaskSemantic, OpCodes.MaskSemanticsModule.GetUserByClerkNumber, "Reading clerk for lawfile with number {0}", Convert.ToString( clerkNumber ));
        
        if ( !string.IsNullOrEmpty( number ) )
        {
          return this.UserSchemaPersistenceService.GetUser( u => u.EmployeeNumber == number );
        }

        return null;
    }
  }
}
