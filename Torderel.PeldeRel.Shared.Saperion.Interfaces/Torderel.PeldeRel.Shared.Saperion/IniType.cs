/*
 * Which INI file of the archive client a setting is written to: the user's own (the default, 0) or the local machine's.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    public enum IniType
    {
        USER = 0,
        Local = 1
    }
}
