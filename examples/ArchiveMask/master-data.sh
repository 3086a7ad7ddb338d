#!/bin/sh
# Runs master-data.csx with Mono's csharp on the assemblies of bin/ (after the build), against the
# archive client stand-in, the master-data system's stand-in and the DMS database of the SQL Server
# replacement with Database/SampleData.sql loaded; the installed master-data system is EO comfort
# (component K0005000) with the company structures and the law firms' data, as SYS_TORDEREL names it.
cd "$(dirname "$0")/../../bin" || exit 1
tmp="${TMPDIR:-/tmp}"
printf '[K0005000]\n' > "$tmp/master-data.components.ini"
printf 'MasterActiveDMS=DMSPro\nIsCompanyStructures=true\nIsEOComfort=true\nIsPhantasyPro=true\n' > "$tmp/master-data.environment.ini"
export TORDEREL_INSTALLED_COMPONENTS="$tmp/master-data.components.ini" TORDEREL_INSTALLED_ENVIRONMENT="$tmp/master-data.environment.ini"
export PELDEREL_DMS_INI="$PWD/dms.ini" PELDEREL_CONFIGDB="$PWD/DmsConfigDb.xml" MONO_IOMAP=all
exec csharp $(for a in Torderel.Framework Torderel.PeldeRel.Shared.Interfaces Torderel.PeldeRel.Shared.Saperion.Interfaces \
    Torderel.PeldeRel.Shared.Saperion.Data Torderel.PeldeRel.Shared.Saperion.LowLevel.Api Torderel.PeldeRel.Shared.Saperion.Presentation \
    Torderel.PeldeRel.Shared.Base.PrivateInterfaces Torderel.PeldeRel.Shared.Base.Data.Dto.Tables Torderel.PeldeRel.Shared.Base.Data.PlugIn \
    Torderel.PeldeRel.Shared.Base.Business.PlugIn Torderel.PeldeRel.AppComponents.PrivateInterface Torderel.PeldeRel.AppComponents.Business \
    Torderel.PeldeRel.AppComponents.Workflow Torderel.PeldeRel.AppComponents.Presentation Torderel.Sdd.DataProvider; do printf -- '-r:%s.dll ' $a; done) \
    ../examples/ArchiveMask/master-data.csx
