/*
 * Reads and writes office add-in profiles for each office application. Each profile kind has a
 * getter filtered by OiApplication and a writer that takes the full list of that kind and returns
 * a success flag. ValidateProfiles returns a string-keyed dictionary of profiles. The Outlook send
 * mode is read and written as a string, and ResetSettings reports success as a bool.
 */
using System.Collections.Generic;

namespace PeldeRel.Configuration.Interface.Services
{
  using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
  using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes;

  public interface IOfficeIntegrationService
  {
    IList<OiProfileArchive> GetOiProfilesArchive(OiApplication oiApplication);

    IList<OiProfileArchiveMail> GetOiProfilesArchiveMail(OiApplication oiApplication);

    IList<OiProfileAdd> GetOiProfilesAdd(OiApplication oiApplication);

    IList<OiProfileQuery> GetOiProfilesQuery(OiApplication oiApplication);

    IList<OiProfileInsert> GetOiProfilesInsert(OiApplication oiApplication);

    /// <summary>
    /// Generic over the profile type, so a name is checked within one kind of profile; TProfile
    /// must derive from OiProfileBase.
    /// </summary>
    bool ExistProfileName<TProfile>(OiApplication application, string profileName) where TProfile : OiProfileBase;

    OfficeComponent GetSettingsOfComponent(OiApplication application);

    bool WriteOiArchiveProfiles(List<OiProfileArchive> profileList);

    bool WriteOiArchiveMailProfiles(List<OiProfileArchiveMail> profileList);

    bool WriteOiAddProfiles(List<OiProfileAdd> profileList);

    bool WriteOiInsertProfiles(List<OiProfileInsert> profileList);

    bool WriteOiQueryProfiles(List<OiProfileQuery> profileList);

    string ReadOutlookSendMode();

    bool WriteOutlookSendMode(string sendMode);

    Dictionary<string, OiProfileBase> ValidateProfiles(List<OiProfileBase> profileList);

    bool ResetSettings();
  }
}
