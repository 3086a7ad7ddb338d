using Torderel.Framework.PresentationModel;

namespace PeldeRel.Configuration.Interface.Waiting {
    public interface IWaitingManager {
        IWaitingProgress AddNewWaitingProgress(UIWorkItem workItem);

        IWaiting AddNewWaiting(UIWorkItem workItem);
    }
}
