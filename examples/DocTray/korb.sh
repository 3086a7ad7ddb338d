#!/bin/sh
# Runs the document tray stand-in (PeldeRel.Dokumentekorb.Host) with the tray plug-in's index mask
# in the shell, in a session folder (DOCTRAY_HOME, else /tmp/doctray-example) that is made on the
# first run: the home folder (user and enterprise settings), a copy of the tray's documents
# (examples/DocTray/Korb) and the archive client stand-in's settings, documents and INI files with
# the machine's user as archive user. DOCTRAY_EDITION chooses the mask and its installed
# environment: Kammern (default: the chambers and associations), Unternehmen (the companies, with
# the booking assistant installed and the host's invoice filing location, the area, folder and
# register 30 of Database/DocTrayCompanySampleData.sql) or Kanzlei (the tax offices, with the
# comfort assignments of EO Comfort).
# Arguments: State values of the tray, e.g.
#   korb.sh Ablegen=Beitragsbescheid.pdf Feld.SelectedClientNumber=20001 Feld.Topic=Beitragsbescheid
root="$(cd "$(dirname "$0")/../.." && pwd)"
home="${DOCTRAY_HOME:-/tmp/doctray-example}"
if [ ! -f "$home/Saperion.settings.xml" ]; then
  mkdir -p "$home/archive" "$home/Korb"
  cp -r "$root/examples/DocTray/Korb/." "$home/Korb/"
  sed -e "s|<Folders .*/>|<Folders Masks=\"$root/bin/Saperion/Masks\" SysFileCache=\"$home/archive/SysFileCache\" Documents=\"$home/archive/Documents\" Ini=\"$home/archive/Ini\" />|" \
      -e "s|<Users>|<Users>\n    <User Name=\"$(id -un)\" Fullname=\"Kim Korb\" ID=\"98\" Groups=\"ARCHIV\" />|" \
      "$root/bin/Saperion.settings.xml" > "$home/Saperion.settings.xml"
fi
case "${DOCTRAY_EDITION:-Kammern}" in
  Unternehmen) mask=CompanyMaskProvider; flag=IsCompanyBusiness; components='[Buchungsassistent]'
    tokens='Dms.Company.InvoiceArea=30\nDms.Company.InvoiceFolder=30\nDms.Company.InvoiceRegister=30' ;;
  Kanzlei) mask=IndexMaskProvider; flag='IsTaxConsultingBusiness=true\nIsEOComfort' ;;
  *) mask=AssociationMaskProvider; flag=IsKammernUndVerbaende ;;
esac
printf 'MasterActiveDMS=DMSPro\n%b=true\n' "$flag" > "$home/InstalledEnvironment.ini"
printf '%s\n' "$components" > "$home/InstalledComponents.ini"
printf '%b\n' "$tokens" > "$home/Tokens.ini"
cd "$root" && HOME="$home" SAPERION_SETTINGS="$home/Saperion.settings.xml" TORDEREL_INSTALLED_ENVIRONMENT="$home/InstalledEnvironment.ini" \
  TORDEREL_INSTALLED_COMPONENTS="$home/InstalledComponents.ini" TORDEREL_TOKENS="$home/Tokens.ini" \
  MONO_IOMAP=all exec mono bin/Torderel.Arbeitsplatz.Shell.exe PeldeRel.Dokumentekorb.Host Ordner="$home/Korb" \
  Maske="Torderel.PeldeRel.DocTrayPlugIn.Workflow.$mask" "$@"
