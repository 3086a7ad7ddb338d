/*
 * Fills in the client identifier of a LawyerDocument parsed from XML. It looks up the client whose
 * Number equals the document's ClientNumber through the data-model access service.
 * UpdateLawyerDocument runs the lookup and then copies the found client's Identifier into
 * ClientId. A missing number, a missing service or an unknown client leaves ClientId unchanged
 * instead of failing. Non-system exceptions are recorded and swallowed, so the caller carries on
 * with the document as it is; system exceptions are rethrown.
 */
using System;

using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using static Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation.DmsRecorder;

namespace Torderel.PeldeRel.OI.UseCases.Business.Services
{
  /// <summary>
  /// data-access on lawyer-document for create-doc-processing
  /// </summary>
  internal static class LawyerDocumentDataAccess
  {
    #region Methods

    /// <summary>
    /// update lawyer document with additional business-data (i.e. client-identifier)
    /// </summary>
    /// <param name="lawyerDocument">lawyer-document to be updated</param>
    internal static void UpdateLawyerDocument(LawyerDocument lawyerDocument)
    {
      // The check runs before the trace scope because the scope's argument already reads
      // ClientNumber.
      if(lawyerDocument == null)
      {
        throw new ArgumentNullException(nameof(lawyerDocument), "NO lawyer-document given!");
      }

      using (var traceScope = RecordScope(Reasons.Request, OpCodes.UseCaseBusiness3Module.UpdateLawyerDocument,
        "client-no = " + lawyerDocument.ClientNumber))
      {
        try
        {
          // get lawyer-client according to client-number
          var lawyerClient = RetrieveLawyerClient(lawyerDocument.ClientNumber);

          traceScope.RecordInformation("client RETRIEVED = " + (lawyerClient != null ? "Ok" : "<null>"));

          // update lawyer-client-identifier in lawyer-document
          UpdateClientInLawyerDocument(lawyerClient, lawyerDocument);

          traceScope.RecordInformation("client-data UPDATED!");
        }
        catch(Exception ex)
        {
          // begin part of exception-guard-pattern
          //  --- * --- * ---
          // general protection-aspect-rule !!!
          if(ex.IsSystemException())
          {
            // Only system exceptions leave this method; everything else ends at the RecordError
            // call below, and the method then returns normally.
            throw; // return always call-stack directly to guarding methods
          }
          RecordError(Reasons.Request, OpCodes.UseCaseBusiness3Module.UpdateLawyerDocument, null, ex);
          //  --- * --- * ---
        }
      }
    }   // end method

    #endregion

    #region Support methods

    /// <summary>
    /// retrieves lawyer-client according to given client-number
    /// </summary>
    /// <param name="clientNumber">client-number to be used for search</param>
    /// <returns>
    /// found lawyer-client or NULL if not
    /// </returns>
    private static IClient RetrieveLawyerClient(string clientNumber)
    {
      IClient lawyerClient = null;

      using (var traceScope = RecordScope(Reasons.Request, OpCodes.UseCaseBusiness3Module.RetrieveLawyerClient,
        "client-number = " + (clientNumber ?? "<null>")))
      {
        // A null or empty client number skips the query entirely, and the method returns null.
        if(string.IsNullOrEmpty(clientNumber) == false)
        {
          // A missing service, or a missing client accessor, makes the ?. chain below yield null
          // instead of throwing.
          var dataService = DmsServiceProvider.GetService<IDmsDataModelAccessService>();

          traceScope.RecordInformation("dataAccess = " + (dataService != null ? "Ok" : "<null>"));

          var clientAccess = dataService?.AsDataModelAccess<IClient>();

          traceScope.RecordInformation("client-access = " + (clientAccess != null ? "Ok" : "<null>"));

          // The result is only tested for null afterwards; how ReadSingle behaves with several
          // matching clients is up to the data-access service.
          lawyerClient = clientAccess?.ReadSingle(client => client.Number == clientNumber);
        }
        else
        {
          traceScope.RecordInformation("WARNING: NO client-number given!");
        }

        traceScope.SetScopeReturnValue("lawyer-client = " + (lawyerClient != null ? "Ok" : "<null>"));
      }

      return lawyerClient;
    }   // end support method

    /// <summary>
    /// update client/mandant-identifier in lawyer-document properties
    /// </summary>
    /// <param name="lawyerDocument">parsed lawyer-document where lawyer-client-number is extracted</param>
    /// <param name="lawyerClient">lawyer-client corresponding to client-number in lawyer-document</param>
    private static void UpdateClientInLawyerDocument(
      IClient lawyerClient,
      LawyerDocument lawyerDocument)
    {
      // The document is checked again because this method receives it as its own argument.
      if (lawyerDocument == null)
        throw new ArgumentNullException(nameof(lawyerDocument), "NO lawyer-document given!");

      using (var traceScope = RecordScope(Reasons.Request, OpCodes.UseCaseBusiness3Module.UpdateClientInLawyerDocument,
        "lawyerClient = " + (lawyerClient != null ? "Ok" : "<null>")))
      {
        // Only a found client overwrites ClientId. Otherwise the previous value stays, which right
        // after deserialization is null because ClientId is marked XmlIgnore.
        if (lawyerClient != null)
        {
          // client/mandant-identifier is missing in XML, so we assign it for later creation
          lawyerDocument.ClientId = lawyerClient.Identifier;

          traceScope.RecordInformation("identifier " + lawyerDocument.ClientId + " SET!");
        }
        else
        {
          traceScope.RecordInformation("WARNING: NO lawyerClient given!!");
        }
      }
    }   // end support method

    #endregion
    
  }   // end class LawyerDocumentDataAccess

}   // end namespace
