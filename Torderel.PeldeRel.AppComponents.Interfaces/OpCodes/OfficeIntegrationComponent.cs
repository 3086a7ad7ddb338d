/*
 * The base of the op-code modules of the office integration (add-in, adapters, use cases): the
 * domain, service, application and version numbers their codes are built from, and the numbers
 * of their modules.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.AppComponents.Interfaces.OpCodes
{
    public abstract class OfficeIntegrationComponent
    {
        /// <summary>
        /// DOMAIN and DomainIntegration hold the same value, so derived modules get the same code
        /// whichever name they use.
        /// </summary>
        protected const OPDomain DOMAIN = OPDomain.OfficeIntegration;

        protected const OPDomain DomainIntegration = OPDomain.OfficeIntegration;

        /// <summary>
        /// 9 is also the value of Component.OfficeIntegration, OpPerspective.OfficeIntegration and
        /// Service.OfficeIntegration, and 23 is also the value of VersionMajor.Version23 and
        /// Application.MicrosoftOfficeIntegration.
        /// </summary>
        protected const int ComponentIntegration3 = 9;

        protected const int ComponentIntegration4 = 23;

        /// <summary>
        /// Every member has an explicit number, so reordering or adding members leaves existing
        /// codes unchanged. The numbers 8 and 9 are not assigned here.
        /// </summary>
        public enum Module
        {
            OfflineOffice = 1,
            ExceptionHandling = 2,
            Adapters = 3,
            BaseAdapters = 4,
            DocumentAdapters = 5,
            OUTLOOK_ADAPTERS = 6,
            AdapterInfrastructure = 7,
            UseCases_Workflows = 10,
            UseCases_WorkflowsBaseClasses = 11,
            UseCaseBusinessWorkflows = 12,
            UseCaseBusinessWorkflows2 = 13,
            UseCaseDocumentWorkflows = 14,
            UseCaseOutlookWorkflows = 15,
            UseCaseBusiness = 16,
            UseCaseBusiness2 = 17,
            UseCaseBusiness3 = 18,
            UseCases_Presentation = 19
        }

        public enum Component
        {
            OfficeIntegration = 9,
            AdapterFoundation = 10
        }

        public enum VersionMajor
        {
            Version23 = 23
        }

        public enum AppClass
        {
            AnyXWithDmsBusiness = 9
        }

        public enum Application
        {
            MicrosoftOfficeIntegration = 23
        }

        /// <summary>
        /// ServiceComponent and OpPerspective are based on byte, so their values must stay within 0
        /// to 255, unlike the int-based enums above.
        /// </summary>
        public enum ServiceComponent : byte
        {
            UseCases = 1
        }

        public enum OpPerspective : byte
        {
            OfficeIntegration = 9
        }

        /// <summary>
        /// Service is a static class of int constants rather than an enum, so its value can be used
        /// as an int in constant expressions without a cast.
        /// </summary>
        public static class Service
        {
            public const int OfficeIntegration = 9;
        }
    }
}
