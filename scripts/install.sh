#!/usr/bin/env bash
# Installs what the service needs and the machine lacks (Debian): Mono, its FastCGI host, nginx, PostgreSQL.
set -euo pipefail
need=()
command -v mono >/dev/null && [ -f /usr/lib/mono/4.5/System.ServiceModel.dll ] || need+=(mono-complete)
command -v fastcgi-mono-server4 >/dev/null || need+=(mono-fastcgi-server4)
command -v nginx >/dev/null || need+=(nginx)
[ -x /usr/lib/postgresql/15/bin/postgres ] || need+=(postgresql)
if [ ${#need[@]} -gt 0 ]; then
  apt-get update -q
  DEBIAN_FRONTEND=noninteractive apt-get install -y -q "${need[@]}"
fi
command -v dotnet >/dev/null || { echo "install: the .NET SDK (dotnet) is missing" >&2; exit 1; }
