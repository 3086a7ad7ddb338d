/*
 * Extends IDibuBuchen with events for moving to the previous and next page, methods that raise the
 * add-on's UI events, and calls that show the list in a given workspace or open the settings
 * dialog.
 */
using System;

using Torderel.Irw.BusinessComponents.Common.External.Buchen.Interface;
using Torderel.Framework.PresentationModel.Workspaces;

namespace PeldeRel.PlugIn.Dibu
{
  // Interface für DV-DMS-eigene Ereignisse
  public interface IDibuBuchenDms : IDibuBuchen
  {
    event EventHandler PreviousPageRequested;
    event EventHandler NextPageRequested;

    void RaiseDocumentDoubleClicked();
    void RaiseBelegstapelBuchenChanged();
    void RaiseMitBuchungVerbindenClicked();
    void RaiseAlsGebuchtMarkierenClicked();
    /// <summary>
    /// Takes the newly selected document as IDocumentData, the same type IDibuIndexDataConverter
    /// produces.
    /// </summary>
    void RaiseSelectedDocumentChanged(IDocumentData data);
    void ShowList(IWorkspace workspace);
    void ShowSettingsDialog();
  }
}
