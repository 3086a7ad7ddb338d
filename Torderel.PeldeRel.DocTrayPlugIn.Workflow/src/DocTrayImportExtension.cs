/*
 * Supplies the document tray with two import folders, reading each one's directory, move or copy
 * behaviour, file masks and optional backup path from named sections of the archive configuration.
 * GetPlugInImportFolders runs GetImportFolderDefinition once per section, document import first
 * and image import second, and the access controller is fetched lazily from the injected work
 * item's services and cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PeldeRel.Dokumentekorb.Public;
using Torderel.PeldeRel.Data.Saperion;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.ResourceDataModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.Diagnostics;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow
{
  public class DocTrayImportExtension : IDocTrayImportExtension
  {
    private const string DocTraySectionName = "TORDEREL Dokumentenkorb";
    private const string DocImportSectionName = "TORDEREL A_DocuImport";
    private const string ImageImportSectionName = "TORDEREL A_ImageImport";

    private ISaperionAccessController saperionAccessController;
    private IResourceDataManager resourceDataManager;
    private readonly WorkItem workItem;

    [InjectionConstructor]
    public DocTrayImportExtension(
      [ServiceDependency] WorkItem workItem)
    {
      this.workItem = workItem;
    }

    internal ISaperionAccessController SaperionAccessController
    {
      get
      {
        using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
        {
          var result = saperionAccessController ?? (saperionAccessController = workItem.Services.Get<ISaperionAccessController>());
          Tracer.SetMethodReturnValue(result);
          return result;
        }
      }
    }

    private IResourceDataManager ResourceDataManager
    {
      get
      {
        using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
        {
          var result = resourceDataManager ?? (resourceDataManager = workItem.Services.Get<IResourceDataManager>());
          Tracer.SetMethodReturnValue(result);
          return result;
        }
      }
    }

    public IList<ImportFolderDefinition> GetPlugInImportFolders()
    {
      using (Tracer.TraceMethod(Level.Verbose, "Torderel.PeldeRel.DocTrayPlugIn.Workflow.DocTrayImportExtension.GetDmsImportFolders", this))
      {
        var importFolders = new[] { DocImportSectionName, ImageImportSectionName }.Select(GetImportFolderDefinition).ToList();
        Tracer.SetMethodReturnValue(importFolders);
        return importFolders;
      }
    }

    private ImportFolderDefinition GetImportFolderDefinition(string folderSectionName)
    {
      using (Tracer.TraceMethod(Level.Verbose, "Torderel.PeldeRel.DocTrayPlugIn.Workflow.DocTrayImportExtension.GetImportFolderDefinition", this, folderSectionName))
      {
        // Loeschen is compared to "true" ignoring case, so "TRUE" gives Move and a missing key,
        // which defaults to "false", gives Copy; a missing Dir leaves Path empty.
        var folderDefinition = new ImportFolderDefinition
          {
            Path = SaperionAccessController.ReadCachedString(folderSectionName, "Dir", string.Empty),
            ImportBehavior =
              string.Compare(SaperionAccessController.ReadCachedString(folderSectionName, "Loeschen", "false"), "true", true) == 0
                ? ImportBehavior.Move
                : ImportBehavior.Copy
          };

        var fileMasksString = SaperionAccessController.ReadCachedString(folderSectionName, "FileMaskImage", string.Empty);
        // Masks are lowercased and split on semicolons, so "*.PDF;*.Tif" becomes "*.pdf" and
        // "*.tif"; an empty setting yields an array holding one empty entry.
        folderDefinition.FileMasks = fileMasksString.ToLower().Split(new [] {';'}); // Caché-Server-Objects benötigen zur korrekten Suche lowercase
        // BackupPath is read only when Backup equals "true" in any letter case; otherwise it keeps
        // the object's default value.
        var backup = string.Compare(SaperionAccessController.ReadCachedString(folderSectionName, "Backup", "false"), "true", true) == 0;
        if (backup)
        {
          folderDefinition.BackupPath = SaperionAccessController.ReadCachedString(folderSectionName, "BackupPath", string.Empty);
        }

        // Both user-specific settings are switched off for every folder built here.
        folderDefinition.SetPropertiesToUserSpecificImportFolder = false;
        folderDefinition.SetUserSpecificImportFolder = false;
        // The hint text is taken from the final ImportBehavior, so it always matches the Loeschen
        // setting read above.
        var importBehaviorText = folderDefinition.ImportBehavior == ImportBehavior.Copy ? 
          "Dateien nicht löschen" : 
          "Dateien löschen";

        folderDefinition.UserHintImportFolder = folderDefinition.Path;
        folderDefinition.UserHintImportBehavior = importBehaviorText;

        Tracer.SetMethodReturnValue(folderDefinition);
        return folderDefinition;
      }
    }
  }
}
