#!/bin/sh
# Runs the workplace with its entry plug-in (011) in the shell, in a session folder (DAP_HOME, else
# /tmp/dap-example) that is made on the first run: the archive client stand-in's settings with the
# machine's user as archive user, and its documents, copied from examples/Arbeitsplatz/Archive
# (three documents in I_ARCHIV, two receipts in I_BELEG), of which the user holds the contract
# (DOKU_NR 1002) checked out. The arguments are the commands (execute keys) the workplace runs,
# e.g.
#   dap.sh 'Torderel.PeldeRel.PlugIn.Arbeitsplatz.SmartPartKey.QuickInfoø10001øDokumente'
root="$(cd "$(dirname "$0")/../.." && pwd)"
home="${DAP_HOME:-/tmp/dap-example}"
if [ ! -f "$home/Saperion.settings.xml" ]; then
  mkdir -p "$home/archive/Documents" "$home/archive/Ini"
  cp -r "$root/examples/Arbeitsplatz/Archive/"* "$home/archive/Documents/"
  printf %s "$(id -un)" > "$home/archive/Documents/I_ARCHIV/A1000000000000000000000000000002.lock"
  sed -e "s|<Folders .*/>|<Folders Masks=\"$root/bin/Saperion/Masks\" SysFileCache=\"$home/archive/SysFileCache\" Documents=\"$home/archive/Documents\" Ini=\"$home/archive/Ini\" />|" \
      -e "s|<Users>|<Users>\n    <User Name=\"$(id -un)\" Fullname=\"Paula Platz\" ID=\"98\" Groups=\"ARCHIV\" />|" \
      "$root/bin/Saperion.settings.xml" > "$home/Saperion.settings.xml"
fi
cd "$root" && HOME="$home" SAPERION_SETTINGS="$home/Saperion.settings.xml" MONO_IOMAP=all \
  exec mono bin/Torderel.Arbeitsplatz.Shell.exe IUIWorkItemEntryPoint "$@"
