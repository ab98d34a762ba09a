#!/usr/bin/env bash
# Stops what scripts/start.sh started: nginx, fastcgi-mono-server4 and the SQL Server stand-in.
cd "$(dirname "$0")/.."
[ -f run/nginx.pid ] && nginx -p "$PWD/" -c conf/nginx.conf -s stop 2>/dev/null
for p in fastcgi sqlserver; do
  [ -f run/$p.pid ] && kill "$(cat run/$p.pid)" 2>/dev/null
  rm -f run/$p.pid
done
pkill -f 'fastcgi-mono-server4.exe /applications=/:'"$PWD/src" 2>/dev/null
exit 0
