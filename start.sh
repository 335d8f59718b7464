#!/usr/bin/env bash
# Builds the panel, sets up the database with the sign-in stand-in's demo session, and serves
# web/ through mono-fastcgi-server4 (127.0.0.1:9000) behind nginx (127.0.0.1:8080).
set -e
cd "$(dirname "$0")"
dotnet build src -v q -nologo
bash db/setup.sh
PID=/tmp/ixlelin-fastcgi.pid
if [ -f $PID ]; then kill "$(cat $PID)" 2>/dev/null && while kill -0 "$(cat $PID)" 2>/dev/null; do sleep 0.2; done; fi
nginx -p "$PWD" -c "$PWD/web/nginx.conf" -s stop 2>/dev/null || true
setsid fastcgi-mono-server4 /applications=/:"$PWD/web" /socket=tcp:127.0.0.1:9000 >/tmp/ixlelin-fastcgi.log 2>&1 &
echo $! >$PID
nginx -p "$PWD" -c "$PWD/web/nginx.conf"
echo "Open http://127.0.0.1:8080/UID02205B.aspx?ZZLiveBlock=DEMO&UID02205A.XAR_NO=AR0001"
