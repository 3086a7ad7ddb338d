/*
 * Creates a new empty, modifiable DMS document for a DDC name. It requests a document DTO from the
 * service provider with those two context values and, when one is returned, lets the native
 * document composer create its native document.
 */
using System;
using System.Collections.Generic;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services;

namespace Torderel.PeldeRel.OI.UseCases.Business.Services
{
    [DmsService(typeof(IOiDocumentServicesProvider))]
    public sealed class OiDocumentServicesProvider : IOiDocumentServicesProvider
    {
        public IDmsDocument CreateNewEmptyDmsDocument(string ddcName)
        {
            if (string.IsNullOrEmpty(ddcName))
            {
                throw new ArgumentNullException(nameof(ddcName), "NO DDC-name given!");
            }

            var result = DmsServiceProvider.GetDto<IDmsDocument>(new Dictionary<string, string>
            {
                {"CtxtDocument", ddcName},
                {"CtxtDocumentModifiable", "true"}
            });

            // A null DTO is returned as is, without composing, so callers must handle null.
            if (result != null)
            {
                DmsServiceProvider.GetService<IDmsNativeDocumentComposer>().CreateNewNativeDocument(result);
            }

            return result;
        }
    }
}
