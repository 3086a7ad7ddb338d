/*
 * Stand-in for the arguments of the workplace host's topic
 * topic://Torderel.Arbeitsplatz/Presentation/RequestServiceKontaktInfos (Torderel.Arbeitsplatz.Core
 * .Presentation.RequestMdiViewServiceKontaktInfos): for the view InstanceObject, a plug-in fills
 * in the domain and product its support contact belongs to.
 */
using System;

namespace Torderel.Arbeitsplatz.Core.Presentation
{
    public class RequestMdiViewServiceKontaktInfos : EventArgs
    {
        public RequestMdiViewServiceKontaktInfos(object instanceObject)
        {
            InstanceObject = instanceObject;
        }

        public object InstanceObject { get; }

        public string DomainKey { get; set; }

        public string DomainVersion { get; set; }

        public string ProductName { get; set; }

        public string ProductVersion { get; set; }
    }
}
