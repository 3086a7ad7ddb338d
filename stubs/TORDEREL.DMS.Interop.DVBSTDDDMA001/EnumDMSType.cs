/*
 * Stand-in: the document systems the DDMA interface serves. The interop's two spellings name the
 * same systems: DMS_TYPE_DMS is the DMS for desktop, DMS_TYPE_DOKORG the document organisation.
 */
namespace TORDEREL.DMS.Interop.DVBSTDDDMA001
{
    public enum EnumDMSType
    {
        dmsTypeDMSForDesktop = 1,
        dmsTypeDokorg = 2,
        DMS_TYPE_SAPERION = 3,
        DMS_TYPE_DMS = dmsTypeDMSForDesktop,
        DMS_TYPE_DOKORG = dmsTypeDokorg
    }
}
