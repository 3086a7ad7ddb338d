/*
 * Stand-in for the host framework's smart part manager (Torderel.Framework.PresentationModel
 * .SmartParts.ISmartPartManager): it creates the view registered under a key as a smart part of a
 * work item, and removes it again.
 */
using Torderel.Framework.WorkItemModel;

namespace Torderel.Framework.PresentationModel.SmartParts
{
    public interface ISmartPartManager
    {
        /// <param name="id">The id of the view in the work item's SmartParts; a new one when null.</param>
        ISmartPart AddNewSmartPart(string id, string smartPartKey, WorkItem owner);

        void RemoveSmartPart(ISmartPart smartPart, WorkItem owner);
    }
}
