/*
 * Base class for OI use-case services that gives derived services a shared UI message service. The
 * service is resolved from DmsServiceProvider on first access and then reused.
 */
using System.Threading;

using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Presentation;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.OI.UseCases.Business.Services
{
    /// <summary>
    /// The base service for all OI use-case services. Provides support for required
    /// functionalities shared by all OI use-cases.
    /// </summary>
    public abstract class OiUseCaseBaseService
    {
        #region service-properties

        /// <summary>
        /// Filled on first access; under a race the factory may run more than once, but
        /// LazyInitializer stores only one instance.
        /// </summary>
        private IOiUiMessageService _messageService;

        /// <summary>
        /// Gets the message-service instance; created on first access, if necessary.
        /// </summary>
        protected IOiUiMessageService MessageService
            => _messageService ?? LazyInitializer.EnsureInitialized(
                ref _messageService, () => DmsServiceProvider.GetService<IOiUiMessageService>());

        #endregion service-properties
    }
}
