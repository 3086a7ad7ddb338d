#!/bin/sh
# Runs word-archive.csx with Mono's csharp on the assemblies of bin/ (after the build), against the
# DMS database of the SQL Server replacement (started by stubs/Torderel.SqlServerReplacement/start.sh)
# and the archive client stand-in in a session folder (WORD_HOME, else /tmp/word-archive): its
# settings, made on the first run, and its documents and INI files, made anew on each run, so that
# the query finds the document this run archived.
root="$(cd "$(dirname "$0")/../.." && pwd)"
home="${WORD_HOME:-/tmp/word-archive}"
rm -rf "$home/archive"
if [ ! -f "$home/Saperion.settings.xml" ]; then
  mkdir -p "$home"
  sed -e "s|<Folders .*/>|<Folders Masks=\"$root/bin/Saperion/Masks\" SysFileCache=\"$home/archive/SysFileCache\" Documents=\"$home/archive/Documents\" Ini=\"$home/archive/Ini\" />|" \
      "$root/bin/Saperion.settings.xml" > "$home/Saperion.settings.xml"
fi
cd "$root/bin" || exit 1
export MONO_IOMAP=all PELDEREL_CONFIGDB="$PWD/DmsConfigDb.xml" PELDEREL_DMS_INI="$PWD/dms.ini" SAPERION_SETTINGS="$home/Saperion.settings.xml"
exec csharp $(for a in Torderel.Framework Torderel.PeldeRel.Shared.Interfaces Torderel.PeldeRel.Shared.Saperion.Interfaces \
    Torderel.PeldeRel.Shared.Saperion.Data Torderel.PeldeRel.Shared.Saperion.LowLevel.Api Torderel.PeldeRel.Shared.Base.PrivateInterfaces \
    Torderel.PeldeRel.Shared.Base.Data.Dto.Tables Torderel.PeldeRel.Shared.Base.Data.PlugIn Torderel.PeldeRel.Shared.Base.Business.PlugIn \
    Torderel.PeldeRel.AppComponents.Interfaces Torderel.PeldeRel.OI.UseCases.PrivateInterfaces Torderel.PeldeRel.OI.UseCases.Business \
    Torderel.PeldeRel.OI.UseCases.Presentation Torderel.PeldeRel.OI.UseCases.Workflows Torderel.PeldeRel.OI.AddIn.OfficeAdapters \
    Torderel.PeldeRel.OI.AddIn office Microsoft.Office.Interop.Word Microsoft.VisualStudio.Interop stdole; do printf -- '-r:%s.dll ' $a; done) \
    ../examples/OfficeAddIn/word-archive.csx
