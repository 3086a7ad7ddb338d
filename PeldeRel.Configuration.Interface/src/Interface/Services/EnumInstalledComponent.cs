/*
 * Names installable components. No explicit values are set, so members number from 0 in
 * declaration order, from Sdd = 0 to ServiceContact = 14, and reordering the members changes their
 * numbers.
 */
namespace PeldeRel.Configuration.Interface.Services
{
  public enum EnumInstalledComponent
  {
    Sdd,
    Unternehmensstrukturen,
    Artikelstammdaten,
    Phantasy,
    Institutionen,
    Mitarbeiter,
    IndividuelleTabellen,
    Mittelstand,
    MittelstandCompact,
    RechnungswesenEinzelplatz,
    AusgebenService,
    AusgebenServiceZielEMail,
    Pfb,
    Tasks,
    ServiceContact
  }
}
