#!/bin/bash
# Builds the whole solution into bin/ and runs every test assembly (bin/*.Tests.dll) with the
# xunit console runner under Mono and Xvfb, all in one application domain (Mono 6.8 aborts when the
# runner gives each test assembly its own). Exits non-zero when the build or a test fails.
set -e
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build PeldeRel.slnx -nologo -v q -clp:ErrorsOnly
xvfb-run -a mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe" bin/*.Tests.dll -noshadow -appdomains denied
