#!/usr/bin/env bash
# Builds and starts every piece: PostgreSQL with the schema of db/, the SQL Server stand-in on 127.0.0.1:1433,
# fastcgi-mono-server4 on 127.0.0.1:9000 and nginx on 127.0.0.1:8080. Running it twice does no harm.
# With --fresh the databases are dropped and made anew first.
set -euo pipefail
cd "$(dirname "$0")/.."
top=$PWD
mkdir -p run
dotnet build src/FenviTo.csproj -c Release -nologo -v q
dotnet build stubs/SqlServer/SqlServer.csproj -c Release -nologo -v q -o run/sqlserver

pg_ctlcluster 15 main start 2>/dev/null || true
su postgres -c "psql -tAc \"select 1 from pg_roles where rolname='root'\"" | grep -q 1 || su postgres -c "createuser -s root"
grep -q "db.example" /etc/hosts || echo "127.0.0.1 db.example" >> /etc/hosts

pidof_run() { [ -f "run/$1.pid" ] && kill -0 "$(cat "run/$1.pid")" 2>/dev/null; }
if [ "${1:-}" = "--fresh" ] && pidof_run sqlserver; then kill "$(cat run/sqlserver.pid)"; sleep 1; fi

for db in $(grep -o 'Initial Catalog=[A-Za-z0-9_]*' src/Database/Database.cs | cut -d= -f2 | tr 'A-Z' 'a-z' | sort -u); do
  [ "${1:-}" = "--fresh" ] && dropdb --if-exists --force "$db" 2>/dev/null
  psql -d postgres -tAc "select 1 from pg_database where datname='$db'" | grep -q 1 || createdb "$db"
  case $db in torrarel_questions|ds_on_schooldefault) f=db/$db.sql ;; *) f=db/school.sql ;; esac
  psql -q -X -v ON_ERROR_STOP=1 -d "$db" -f "$f" >/dev/null
done

if ! pidof_run sqlserver; then
  nohup dotnet run/sqlserver/SqlServer.dll > run/sqlserver.log 2>&1 &
  echo $! > run/sqlserver.pid
fi
if ! pidof_run fastcgi; then
  MONO_IOMAP=all nohup fastcgi-mono-server4 /applications=/:"$top/src" /socket=tcp:127.0.0.1:9000 > run/fastcgi.log 2>&1 &
  echo $! > run/fastcgi.pid
fi
pidof_run nginx || nginx -p "$top/" -c conf/nginx.conf

for i in $(seq 1 120); do
  code=$(curl -s -o /dev/null -w '%{http_code}' http://127.0.0.1:8080/TorrarelService.svc || true)
  [ "$code" = "200" ] && break
  sleep 1
done
[ "$code" = "200" ] || { echo "start: the service did not answer (see run/*.log)" >&2; exit 1; }
echo "The service answers at http://127.0.0.1:8080/TorrarelService.svc"
