/*
 * The direction of a mailed document: none, inbound or outbound.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public enum MailType
    {
        None,
        Inbound,
        Outbound
    }
}
