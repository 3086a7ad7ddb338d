/*
 * Stand-in for the workplace host's entry of a plug-in's user interface (Torderel.Arbeitsplatz.Core
 * .Interface.PlugIns.IUIWorkItemEntryPoint): the work item the host starts for a plug-in. The host
 * hands it the checked prerequisites (Init) and then the commands (execute keys) the user chooses;
 * it asks for the navigation panel of a key and passes requests on.
 */
using System.Collections.Generic;
using Torderel.Arbeitsplatz.Core.PlugIns;
using Torderel.Framework.PresentationModel.SmartParts;

namespace Torderel.Arbeitsplatz.Core.Interface.PlugIns
{
    public interface IUIWorkItemEntryPoint
    {
        void Init(IList<Prerequisite> prerequisites);

        void Execute(string command, object[] parameters);

        ISmartPart GetNaviSmartPart(string key);

        bool IsNaviAvailable(string key);

        object Request(string requestKey, string objectKey, object[] customParameters);
    }
}
