#!/bin/sh
# Runs word-archive.csx with Mono's csharp on the assemblies of bin/ (after the build), against the
# archive client stand-in and the DMS database of the SQL Server replacement (started by
# stubs/Torderel.SqlServerReplacement/start.sh).
cd "$(dirname "$0")/../../bin" || exit 1
export MONO_IOMAP=all PELDEREL_CONFIGDB="$PWD/DmsConfigDb.xml" PELDEREL_DMS_INI="$PWD/dms.ini"
exec csharp $(for a in Torderel.Framework Torderel.PeldeRel.Shared.Interfaces Torderel.PeldeRel.Shared.Saperion.Interfaces \
    Torderel.PeldeRel.Shared.Saperion.Data Torderel.PeldeRel.Shared.Saperion.LowLevel.Api Torderel.PeldeRel.Shared.Base.PrivateInterfaces \
    Torderel.PeldeRel.Shared.Base.Data.Dto.Tables Torderel.PeldeRel.Shared.Base.Data.PlugIn Torderel.PeldeRel.Shared.Base.Business.PlugIn \
    Torderel.PeldeRel.AppComponents.Interfaces Torderel.PeldeRel.OI.UseCases.PrivateInterfaces Torderel.PeldeRel.OI.UseCases.Business \
    Torderel.PeldeRel.OI.UseCases.Presentation Torderel.PeldeRel.OI.UseCases.Workflows Torderel.PeldeRel.OI.AddIn.OfficeAdapters \
    Torderel.PeldeRel.OI.AddIn office Microsoft.Office.Interop.Word Microsoft.VisualStudio.Interop stdole; do printf -- '-r:%s.dll ' $a; done) \
    ../examples/OfficeAddIn/word-archive.csx
