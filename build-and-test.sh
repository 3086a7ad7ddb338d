#!/bin/bash
# Builds the whole solution into bin/, starts PostgreSQL and the SQL Server replacement (the DMS
# database) unless they run already, and runs every test assembly (bin/*.Tests.dll) with the xunit
# console runner under Mono and Xvfb, all in one application domain (Mono aborts when a second
# domain starts after one that used SqlClient). Exits non-zero when the build, the start or a test
# fails.
set -e
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build PeldeRel.slnx -nologo -v q -clp:ErrorsOnly
stubs/Torderel.SqlServerReplacement/start.sh
xvfb-run -a mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe" bin/*.Tests.dll -noshadow -noappdomain
