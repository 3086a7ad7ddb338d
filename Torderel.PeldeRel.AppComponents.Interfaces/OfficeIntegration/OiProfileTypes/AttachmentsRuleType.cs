/*
 * Which attachments of a mail an archive-mail profile archives: all, only those whose extension is
 * in its list, or all but those (Exlude is the configuration's spelling).
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes
{
    public enum AttachmentsRuleType
    {
        All = 0,
        Include = 1,
        Exclude = 2,
        Exlude = Exclude
    }
}
