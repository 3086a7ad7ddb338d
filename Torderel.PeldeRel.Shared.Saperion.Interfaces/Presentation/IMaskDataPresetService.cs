/*
 * Presets the current archive mask with a client, an order or a case file of the master data and
 * runs the mask semantics that fill the fields depending on it; reads the client the mask holds.
 */
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Saperion.Interfaces.Presentation
{
    public interface IMaskDataPresetService
    {
        void SetCurrentMask(object saperionMask);

        IClient GetClientData();

        void SetClientData(IClient client);

        void SetOrderData(IOrder order);

        void SetCaseFileData(ICaseFile caseFile);
    }
}
