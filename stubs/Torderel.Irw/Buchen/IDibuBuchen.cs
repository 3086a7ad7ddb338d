/*
 * Stand-in for the accounting host's booking contract of a receipt plug-in (Torderel.Irw
 * .BusinessComponents.Common.External.Buchen.Interface.IDibuBuchen), served by the work item
 * registered under "<namespace>.Buchen.<link short name>": the receipt list and detail views, the
 * selected receipt's booking data, navigation and the marking of booked receipts.
 */
using System;
using System.Collections.ObjectModel;
using Torderel.Framework.PresentationModel.SmartParts;

namespace Torderel.Irw.BusinessComponents.Common.External.Buchen.Interface
{
    public interface IDibuBuchen
    {
        event EventHandler DocumentDoubleClicked;

        event EventHandler<DtausUebernehmenEventArgs> DtausUebernehmen;

        event EventHandler AlsGebuchtMarkierenClicked;

        event EventHandler MitBuchungVerbindenClicked;

        event EventHandler<SelectedDocumentChangedEventArgs> SelectedDocumentChanged;

        event EventHandler BelegstapelBuchenChanged;

        StapelData StapelData { get; set; }

        ContextData ContextData { get; set; }

        bool BelegstapelBuchen { get; set; }

        ISmartPart BelegUebersicht { get; }

        ISmartPart BelegDetail { get; }

        void SetGebuchtKennzeichen(ReadOnlyCollection<BelegDatePair> belegDatePair);

        void Navigate(NavigationType navType);
    }
}
