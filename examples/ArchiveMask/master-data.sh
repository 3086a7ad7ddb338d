#!/bin/sh
# Runs master-data.csx as multi-index.sh runs its script, on the assemblies of bin/ against the
# archive client stand-in, the master-data system's stand-in and the DMS database of the SQL Server
# replacement with Database/SampleData.sql loaded; the installed master-data system is EO comfort
# (component K0005000) with the company structures and the law firms' data, as SYS_TORDEREL names it.
cd "$(dirname "$0")/../../bin" || exit 1
tmp="${TMPDIR:-/tmp}"
printf '[K0005000]\n' > "$tmp/master-data.components.ini"
printf 'MasterActiveDMS=DMSPro\nIsCompanyStructures=true\nIsEOComfort=true\nIsPhantasyPro=true\n' > "$tmp/master-data.environment.ini"
export TORDEREL_INSTALLED_COMPONENTS="$tmp/master-data.components.ini" TORDEREL_INSTALLED_ENVIRONMENT="$tmp/master-data.environment.ini"
exec ../examples/MultiIndex/multi-index.sh "$PWD/../examples/ArchiveMask/master-data.csx"
