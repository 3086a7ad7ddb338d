#!/bin/bash
# Builds the whole solution into bin/, starts PostgreSQL and the SQL Server replacement (the DMS
# database) unless they run already, and runs every test assembly (bin/*.Tests.dll) with the xunit
# console runner under Mono on one Xvfb display (the script runs itself under xvfb-run when no display
# is set), each in a process of its own (Mono's runtime fails when one
# runner process runs the tests of a second assembly) and with HOME (user settings, Mono's
# registry) in a new temporary folder; a runner that hangs (a test stuck at a message box) is ended
# after 20 minutes. Exits non-zero when the build, the start or a test fails.
set -e
cd "$(dirname "$0")"
[ -n "$DISPLAY" ] || exec xvfb-run -a "$0" "$@"
export MONO_IOMAP=all
dotnet build PeldeRel.slnx -nologo -v q -clp:ErrorsOnly
stubs/Torderel.SqlServerReplacement/start.sh
status=0
for tests in bin/*.Tests.dll; do
  HOME="$(mktemp -d)" timeout 1200 mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe" "$tests" -noshadow || status=1
done
exit $status
