/*
 * Stand-in: the DMS object of the DDMA interface (see DvDMSClass).
 */
namespace TORDEREL.DMS.Interop.DVBSTDDDMA001
{
    public interface DvDMS
    {
        EnumDMSType GetTypeEnum();

        object GetDokument(object searchDokument, object bereich, object ordner, object register, object fach, int flags);

        object UpdateDokument(DvDMSDokument dokument, object bereich, object ordner, object register, object fach);
    }
}
