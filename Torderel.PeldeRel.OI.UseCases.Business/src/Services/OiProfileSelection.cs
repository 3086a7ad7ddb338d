/*
 * Picks one document profile of a requested type for an office application and the current user.
 * Both public methods fetch every matching profile from the profile service. SelectProfile returns
 * the only match, asks the user through a selection dialog when there are several, and records an
 * error and shows a warning when there are none. SelectProfileByName instead returns the first
 * case-insensitive name match, without any dialog or warning. The profile, message and Saperion
 * services are resolved from DmsServiceProvider on first use and cached in fields. The user name
 * passed to the profile service comes from the Saperion application's current user.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;

using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileServices;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.Extensions;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Presentation;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Saperion;

using Messages = Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Presentation.OiUiGlobals.Messages;
using Opcodes = Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.OpCodes.UseCaseBusinessModule;


namespace Torderel.PeldeRel.OI.UseCases.Business.Services
{
    /// <summary>
    /// OI profile selection service implementation
    /// </summary>
    [DmsService(typeof(IOiProfileSelection))]
    public sealed class OiProfileSelection : IOiProfileSelection
    {
        #region Fields

        /// <summary>
        /// Cached profile service, filled by the ProfileService property on first access;
        /// LazyInitializer keeps one stored instance even if two threads race on the first call.
        /// </summary>
        private IOiProfileService _oiProfileService;
        /// <summary>
        /// Cached message service and Saperion application, both filled on first access by a plain
        /// null-coalescing assignment in their properties.
        /// </summary>
        private IOiUiMessageService _oiMessageService;
        private ISaperionApplication _saperionApplication;

        #endregion Fields

        public TProfile SelectProfile<TProfile>(OiApplication application)
            where TProfile : OiProfileBase
        {
            return (TProfile)SelectProfile(application, typeof(TProfile));
        }

        /// <summary>
        /// Selects a profile of requested type and application; if there are
        /// multiple profiles available, the user is asked to chose one. If no
        /// profile could be determined, NULL is returned (and an error may be
        /// displayed to the user).
        /// </summary>
        /// <param name="application">The OI application</param>
        /// <param name="oiProfileType">The requested OI profile type</param>
        /// <returns>The OI profile, if successful; <c>NULL</c> otherwise</returns>
        public OiProfileBase SelectProfile(OiApplication application, Type oiProfileType)
        {
            // Stays null unless a profile is found or chosen; callers take null as the signal to
            // stop the current action.
            OiProfileBase result = null;

            // Arguments are checked before the recorder scope opens, so invalid calls throw
            // without leaving a scope entry.
            if (application == OiApplication.None)
            {
                throw new ArgumentException("NO application specified!", nameof(application));
            }

            if (oiProfileType == null)
            {
                throw new ArgumentNullException(nameof(oiProfileType), "NO OI-profile-type given");
            }

            // The scope records the opcode with "application | type name" as detail; the using
            // block closes it on every exit path, exceptions included.
            using (var opcrs = DmsRecorder.RecordScope(
                Reasons.Processing, Opcodes.SelectProfile,
                $"{application} | {oiProfileType.Name}"))
            {
                // ToArray takes one snapshot, so Length and indexing don't enumerate the service
                // result again; the null-conditional makes a null result from the service count as
                // "no profiles".
                var profiles = ProfileService.GetApplicationProfiles(
                    application, oiProfileType, this.UserName)?.ToArray();
                if ((profiles != null)
                    && (profiles.Length > 0))
                {
                    // Example: one profile is returned directly with no UI; three profiles open
                    // the selection dialog, and whatever it returns, null included, becomes the
                    // result.
                    result = (profiles.Length > 1)
                        ? SelectOiProfileFromSelectionDialog(profiles)
                        : profiles[0];

                    // The scope return value is set only in the found branch; the empty branch
                    // records an error entry instead.
                    opcrs.SetScopeReturnValue((result != null) ? "OK" : "<null>");
                }
                else
                {
                    // bad luck: NO profile found!
                    DmsRecorder.RecordError(
                        Reasons.Action, Opcodes.SelectProfile, null,
                        $"Zur Anwendung '{application.GetApplicationName()}' konnte " +
                        $"kein Profil des Typs '{oiProfileType.Name}' ermittelt werden!");

                    // may notify the user
                    MessageService.ShowWarningMessage(
                        $"{Messages.MakeMessageNumber(Messages.ErrorNoApplicationProfiles)}\n\n" +
                        $"Für die Anwendung '{application.GetApplicationName()}' konnte kein gültiges " +
                        $"Profil (vom Typ '{oiProfileType.Name}') ermittelt werden." + "\n\n" +
                        $"Bitte stellen Sie in der DMS Konfiguration sicher, dass für die Anwendung '{application.GetApplicationName()}' " +
                        "mindestens ein gültiges Profil für die aktuelle Aktion existiert." + "\n\n" +
                        "Die aktuelle Aktion wird nachfolgend abgebrochen.");
                }
            }

            // Null here means either that no profile exists, which shows the warning, or that the
            // dialog returned null, which shows nothing.
            return result;
        }

        /// <summary>
        /// Tries to retrieve a named profile; additional parameters specify the profile type
        /// and application the profile should be for.
        /// </summary>
        /// <param name="profileName">The name of the profile</param>
        /// <param name="application">The OI application</param>
        /// <param name="oiProfileType">The type of the desired profile</param>
        /// <returns>The pfrofile, if found; <c>NULL</c> otherwise</returns>
        public OiProfileBase SelectProfileByName(string profileName,
                                                 OiApplication application, Type oiProfileType)
        {
            // Null unless a profile with the given name is found.
            OiProfileBase result = null;

            // IsNullOrEmpty rejects "" as well as null, and both are reported as
            // ArgumentNullException.
            if (string.IsNullOrEmpty(profileName))
            {
                throw new ArgumentNullException(nameof(profileName), "NO profile-name given!");
            }

            if (application == OiApplication.None)
            {
                throw new ArgumentException("NO application specified!", nameof(application));
            }

            if (oiProfileType == null)
            {
                throw new ArgumentNullException(nameof(oiProfileType), "NO OI-profile-type given");
            }

            using (var opcrs = DmsRecorder.RecordScope(
                Reasons.Processing, Opcodes.SelectProfileByName,
                $"name = {profileName} | {application} | {oiProfileType.Name}"))
            {
                // will get ALL available profiles for the desired type
                var profiles = ProfileService.GetApplicationProfiles(
                    application, oiProfileType, this.UserName)?.ToArray();
                // Logs how many candidates exist before filtering by name, or "<null>" when the
                // service returned nothing.
                opcrs.RecordInformation($"ALL profiles = {profiles?.Length.ToString(CultureInfo.CurrentCulture) ?? "<null>"}");

                // assume NO such profile
                if ((profiles != null)
                    && (profiles.Length > 0))
                {
                    // search by name (case-insensitive match)
                    result = profiles.Where(
                        profile => ((profile != null) && string.Equals(profile.Name, profileName, StringComparison.OrdinalIgnoreCase))).FirstOrDefault();
                }

                // Records the concrete runtime type of the match, which can be a subclass of the
                // requested profile type.
                opcrs.SetScopeReturnValue((result != null) ? $"OK ({result.GetType().Name})" : "<null>");
            }

            // Unlike SelectProfile, a miss shows no warning. If several profiles share the name,
            // the first one in the service's order wins, and null entries are skipped.
            return result;
        }

        #region private methods

        /// <summary>
        /// The service is resolved on first access through LazyInitializer; the null-coalescing
        /// check only saves that call once the field is set.
        /// </summary>
        private IOiProfileService ProfileService
            => _oiProfileService ?? LazyInitializer.EnsureInitialized(ref _oiProfileService, () => DmsServiceProvider.GetService<IOiProfileService>());

        private IOiUiMessageService MessageService
            => _oiMessageService ?? (_oiMessageService = DmsServiceProvider.GetService<IOiUiMessageService>());

        private ISaperionApplication SaperionApplication
            => _saperionApplication ?? (_saperionApplication = DmsServiceProvider.GetService<ISaperionApplication>());

        /// <summary>
        /// Gets the name of the current user (executing app instance).
        /// </summary>
        private string UserName => this.SaperionApplication.CurrentUser.Fullname;

        /// <summary>
        /// Let's the user select one from multiple profiles given.
        /// </summary>
        /// <param name="oiProfiles">The given OI profiles</param>
        /// <returns>The selected OI profile</returns>
        private OiProfileBase SelectOiProfileFromSelectionDialog(OiProfileBase[] oiProfiles)
        {
            // Always assigned inside the scope, so it can't be read before it is set.
            OiProfileBase result;

            if (oiProfiles == null)
            {
                throw new ArgumentNullException(nameof(oiProfiles), "NO OI-profiles given!");
            }

            // The scope records how many profiles were offered to the user.
            using (var opcrs = DmsRecorder.RecordScope(
                Reasons.Action, Opcodes.SelectOiProfileFromSelectionDialog,
                $"count: {oiProfiles.Length}"))
            {
                // The dialog component is resolved fresh on each call, and its answer, null
                // included, is passed back unchanged.
                result = DmsServiceProvider.GetServiceComponent<IOiProfileSelectionDialog>().SelectOiProfile(oiProfiles);

                // Records the chosen profile's text form, or "<null>" when the dialog gave
                // nothing.
                opcrs.SetScopeReturnValue(result?.ToString() ?? "<null>");
            }

            return result;
        }

        #endregion private methods
    }
}
