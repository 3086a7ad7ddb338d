#!/bin/sh
# Runs a function of the accounting host stand-in (Torderel.Irw.Host) with the receipt-booking
# plug-in in the shell, in a session folder (DIBU_HOME, else /tmp/dibu-example) that is made on
# the first run: the home folder (user settings, configuration folder K0005161 with the plug-in's
# default settings) and the archive client stand-in's settings, documents and INI files, with the
# machine's user as archive user and "zu buchen" as the status of fetched receipts (the download
# settings, which the plug-in asks for before its first import). Arguments: the function and its
# values, e.g.
#   dibu.sh Import Mandant=10001 Index=examples/Dibu/DMSImport.xml
root="$(cd "$(dirname "$0")/../.." && pwd)"
home="${DIBU_HOME:-/tmp/dibu-example}"
if [ ! -f "$home/Saperion.settings.xml" ]; then
  mkdir -p "$home/TORDEREL/KONFIG/K0005161" "$home/archive"
  cp -r "$root/bin/K0005161/Settings" "$home/TORDEREL/KONFIG/K0005161/"
  sed -e "s|<Folders .*/>|<Folders Masks=\"$root/bin/Saperion/Masks\" SysFileCache=\"$home/archive/SysFileCache\" Documents=\"$home/archive/Documents\" Ini=\"$home/archive/Ini\" />|" \
      -e "s|<Users>|<Users>\n    <User Name=\"$(id -un)\" Fullname=\"Bea Buchhalter\" ID=\"99\" Groups=\"ARCHIV\" />|" \
      "$root/bin/Saperion.settings.xml" > "$home/Saperion.settings.xml"
  mkdir -p "$home/archive/Ini" && printf '[TORDEREL DiBu]\nImportStatus=zu buchen\n' > "$home/archive/Ini/local.ini"
fi
function="$1"; shift
cd "$root" && HOME="$home" SAPERION_SETTINGS="$home/Saperion.settings.xml" MONO_IOMAP=all \
  exec mono bin/Torderel.Arbeitsplatz.Shell.exe Torderel.Irw.Host Funktion="$function" "$@"
