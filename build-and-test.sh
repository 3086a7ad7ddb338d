#!/bin/bash
# Builds the whole solution into bin/, starts PostgreSQL and the SQL Server replacement (the DMS
# database) unless they run already, and runs every test assembly (bin/*.Tests.dll) with the xunit
# console runner under Mono and Xvfb, one runner per assembly, as Mono 6.8 crashes when one runner
# loads a second test assembly into its own application domain. Exits non-zero when the build, the
# start or a test fails.
set -e
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build PeldeRel.slnx -nologo -v q -clp:ErrorsOnly
stubs/Torderel.SqlServerReplacement/start.sh
status=0
for tests in bin/*.Tests.dll; do
  xvfb-run -a mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe" "$tests" -noshadow || status=1
done
exit $status
