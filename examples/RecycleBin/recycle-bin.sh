#!/bin/sh
# Runs recycle-bin.csx with Mono's csharp as multi-index.sh runs its script, on the assemblies of
# bin/ against the archive client stand-in and the DMS database of the SQL Server replacement.
exec "$(dirname "$0")/../MultiIndex/multi-index.sh" "$(cd "$(dirname "$0")" && pwd)/recycle-bin.csx"
