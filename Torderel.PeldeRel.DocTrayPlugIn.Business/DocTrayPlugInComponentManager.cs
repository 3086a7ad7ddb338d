/*
 * The components installed beside the document tray plug-in (see IDocTrayPlugInComponentManager),
 * as the host's environment manager lists them: the booking assistant is installed when its
 * component (id Buchungsassistent; the program's files name no other id for it) is installed
 * successfully.
 */
using Torderel.Framework.Environment;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    [Service(typeof(IDocTrayPlugInComponentManager))]
    public sealed class DocTrayPlugInComponentManager : IDocTrayPlugInComponentManager
    {
        private const string BuchungsassistentComponentId = "Buchungsassistent";

        private readonly IEnvironmentManager environmentManager;

        [InjectionConstructor]
        public DocTrayPlugInComponentManager([ServiceDependency] IEnvironmentManager environmentManager)
        {
            this.environmentManager = environmentManager;
        }

        public bool IsBuchungsassistentInstalled
        {
            get
            {
                IComponent component = environmentManager.GetComponent(BuchungsassistentComponentId);
                return component != null && component.IsSuccessfullyInstalled();
            }
        }
    }
}
