/*
 * Which INI file of the archive client a setting is written to: the user's own or the program's
 * (the machine's).
 */
namespace Torderel.PeldeRel.Data.Saperion
{
    public enum SaperionWriteStringTarget
    {
        USER_INI,
        PROGRAM_INI
    }
}
