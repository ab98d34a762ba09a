#!/usr/bin/env bash
# Installs what is missing, builds, starts every piece on fresh databases, runs the tests, stops what it started.
set -uo pipefail
cd "$(dirname "$0")/.."
bash scripts/install.sh || exit 1
pg_was_up=0; pg_lsclusters -h 2>/dev/null | grep -q online && pg_was_up=1
bash scripts/stop.sh
if bash scripts/start.sh --fresh; then
  dotnet test tests/Tests.csproj -nologo
  rc=$?
else
  rc=1
fi
bash scripts/stop.sh
[ $pg_was_up = 1 ] || pg_ctlcluster 15 main stop
exit $rc
