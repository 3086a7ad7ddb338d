#!/bin/sh
# Runs multi-index.csx (or the script that its argument names) with Mono's csharp on the assemblies
# of bin/ (after the build), against the archive client stand-in and the DMS database of the SQL
# Server replacement.
cd "$(dirname "$0")/../../bin" || exit 1
export PELDEREL_DMS_INI="$PWD/dms.ini" PELDEREL_CONFIGDB="$PWD/DmsConfigDb.xml" MONO_IOMAP=all
exec csharp $(for a in Torderel.Framework Torderel.PeldeRel.Shared.Interfaces Torderel.PeldeRel.Shared.Saperion.Interfaces \
    Torderel.PeldeRel.Shared.Saperion.Data Torderel.PeldeRel.Shared.Saperion.LowLevel.Api Torderel.PeldeRel.Shared.Saperion.Presentation Torderel.PeldeRel.Shared.Base.PrivateInterfaces \
    Torderel.PeldeRel.Shared.Base.Data.Dto.Tables Torderel.PeldeRel.Shared.Base.Data.PlugIn Torderel.PeldeRel.Shared.Base.Business.PlugIn \
    Torderel.PeldeRel.AppComponents.Interfaces Torderel.PeldeRel.AppComponents.PrivateInterface Torderel.PeldeRel.AppComponents.Business \
    Torderel.PeldeRel.AppComponents.Workflow Torderel.PeldeRel.AppComponents.Presentation Torderel.Sdd.DataProvider; do printf -- '-r:%s.dll ' $a; done) "${1:-../examples/MultiIndex/multi-index.csx}"
