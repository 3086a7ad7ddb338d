#!/bin/sh
# Runs preset-mask.csx with Mono's csharp on the assemblies of bin/ (after the build), against the
# DMS database of the SQL Server replacement with Database/SampleData.sql loaded.
cd "$(dirname "$0")/../../bin" || exit 1
export PELDEREL_DMS_INI="$PWD/dms.ini" MONO_IOMAP=all
exec csharp $(for a in Torderel.Framework Torderel.PeldeRel.Shared.Interfaces Torderel.PeldeRel.Shared.Saperion.Interfaces \
    Torderel.PeldeRel.Shared.Saperion.Data Torderel.PeldeRel.Shared.Saperion.LowLevel.Api Torderel.PeldeRel.Shared.Saperion.Presentation \
    Torderel.PeldeRel.Shared.Base.PrivateInterfaces Torderel.PeldeRel.Shared.Base.Data.Dto.Tables Torderel.PeldeRel.Shared.Base.Data.PlugIn \
    Torderel.PeldeRel.Shared.Base.Business.PlugIn; do printf -- '-r:%s.dll ' $a; done) ../examples/ArchiveMask/preset-mask.csx
