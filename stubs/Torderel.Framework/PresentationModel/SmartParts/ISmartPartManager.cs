/*
 * Stand-in for the host framework's smart part manager (Torderel.Framework.PresentationModel
 * .SmartParts.ISmartPartManager): it creates the view registered under a type key as a smart part
 * of a work item, under an id (or a new one), and removes it again.
 */
using Torderel.Framework.WorkItemModel;

namespace Torderel.Framework.PresentationModel.SmartParts
{
    public interface ISmartPartManager
    {
        ISmartPart AddNewSmartPart(string id, string typeKey, WorkItem workItem);

        /// <summary>Creates the view registered under the type key and gives it as T (the view, or its handle).</summary>
        T AddNewSmartPart<T>(string typeKey, WorkItem workItem);

        void RemoveSmartPart(ISmartPart smartPart, WorkItem workItem);

        /// <summary>Removes the smart part of the work item with the id.</summary>
        void RemoveSmartPart(string id, WorkItem workItem);
    }
}
