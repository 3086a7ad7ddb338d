/*
 * The document-management client a command line asks for (the switch dms or dokorg), or none.
 */
namespace ExportClient
{
    public enum ClientType
    {
        Undefined,
        Dms,
        Dokorg
    }
}
