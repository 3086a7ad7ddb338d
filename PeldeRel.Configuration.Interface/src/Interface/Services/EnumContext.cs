/*
 * The values are distinct bits (1, 2, 4) beside None = 0, so they combine with OR; for example, 1
 * | 4 gives 5.
 */
namespace PeldeRel.Configuration.Interface.Services
{
  public enum EnumContext
  {
    None = 0,
    KanzleiUmgebung = 1,
    MittelstandsUmgebung = 2,
    ComfortUmgebung = 4
  }
}
