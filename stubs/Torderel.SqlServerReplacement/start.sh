#!/bin/bash
# Starts the SQL Server replacement for a run on this machine: starts Debian's PostgreSQL cluster
# (creating it when there is none), creates the role and the empty database named in
# replacement.settings.json when they are missing, builds the replacement if it is not built, and
# starts it in the background unless its port already answers. The replacement creates the DMS
# database's schema at its first start. Its output goes to bin/SqlServerReplacement/replacement.log.
set -e
here="$(cd "$(dirname "$0")" && pwd)"
root="$(cd "$here/../.." && pwd)"
out="$root/bin/SqlServerReplacement"
settings="$here/replacement.settings.json"
port=$(grep -oE '"Port": *[0-9]+' "$settings" | grep -oE '[0-9]+$')
pg=$(grep -oE '"PostgreSql": *"[^"]*"' "$settings")
pg_value() { echo "$pg" | grep -oE "$1=[^;\"]*" | cut -d= -f2; }
pg_user=$(pg_value Username); pg_password=$(pg_value Password); pg_db=$(pg_value Database); pg_port=$(pg_value Port)

as_postgres() { if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else sudo -u postgres "$@"; fi; }

if ! pg_isready -q -h 127.0.0.1 -p "$pg_port"; then
    read -r version cluster _ < <(pg_lsclusters -h | head -1) || true
    if [ -z "$version" ]; then
        version=$(ls /usr/lib/postgresql | sort -n | tail -1); cluster=main
        pg_createcluster -p "$pg_port" "$version" "$cluster" >/dev/null
    fi
    pg_ctlcluster "$version" "$cluster" start
    for _ in $(seq 30); do pg_isready -q -h 127.0.0.1 -p "$pg_port" && break; sleep 1; done
fi
if [ "$(as_postgres psql -p "$pg_port" -tAc "SELECT 1 FROM pg_roles WHERE rolname = '$pg_user'")" != 1 ]; then
    as_postgres psql -p "$pg_port" -qc "CREATE ROLE $pg_user LOGIN PASSWORD '$pg_password'"
fi
if [ "$(as_postgres psql -p "$pg_port" -tAc "SELECT 1 FROM pg_database WHERE datname = '$pg_db'")" != 1 ]; then
    as_postgres createdb -p "$pg_port" -O "$pg_user" "$pg_db"
fi

if (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; then
    exit 0
fi
[ -f "$out/Torderel.SqlServerReplacement.dll" ] || dotnet build "$here/Torderel.SqlServerReplacement.csproj" -nologo -v q -clp:ErrorsOnly
nohup dotnet "$out/Torderel.SqlServerReplacement.dll" >"$out/replacement.log" 2>&1 &
for _ in $(seq 60); do
    if (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; then
        echo "SQL Server replacement listening on 127.0.0.1:$port"
        exit 0
    fi
    sleep 1
done
echo "SQL Server replacement did not start; see $out/replacement.log" >&2
exit 1
