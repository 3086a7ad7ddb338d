#!/bin/sh
# Runs export-custom.csx with Mono's csharp on the assemblies of bin/ (after the build) in a session
# folder (EXPORT_HOME, else /tmp/export-custom) that is made on the first run: a copy of the example
# store (examples/DMSStore) whose ddma.ini names a SAPERION system, and the archive client
# stand-in's settings with its documents and INI files. The export goes into its folder "out".
root="$(cd "$(dirname "$0")/../.." && pwd)"
home="${EXPORT_HOME:-/tmp/export-custom}"
if [ ! -d "$home/store" ]; then
  mkdir -p "$home/out"
  cp -r "$root/examples/DMSStore" "$home/store"
  echo Type=DMS_TYPE_SAPERION > "$home/store/ddma.ini"
  sed -e "s|<Folders .*/>|<Folders Masks=\"$root/bin/Saperion/Masks\" SysFileCache=\"$home/archive/SysFileCache\" Documents=\"$home/archive/Documents\" Ini=\"$home/archive/Ini\" />|" \
      "$root/bin/Saperion.settings.xml" > "$home/Saperion.settings.xml"
fi
cd "$root/bin" && DDMA_STORE="$home/store" SAPERION_SETTINGS="$home/Saperion.settings.xml" EXPORT_TARGET="$home/out" MONO_IOMAP=all \
  exec csharp -r:Saperion.dll -r:ExportClient.exe ../examples/ExportCustom/export-custom.csx
