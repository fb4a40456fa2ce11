#!/usr/bin/env bash
# Starts LorlaLix: builds if needed, starts the DSB backend replacement (stubs/DSBServer) on a local port,
# then the app's example (the host's part), which reads typed commands from stdin. Stops the server at exit.
#   PORT           the server's port (default 8080)
#   LORLALIX_DATA  the app's data folder (default ./.lorlalix-data; HOME for the app, as Mono's SpecialFolder.Personal)
set -euo pipefail
cd "$(dirname "$0")"
PORT=${PORT:-8080}
DATA=${LORLALIX_DATA:-$PWD/.lorlalix-data}
APP=003_LorlaLix/Example/bin/Debug/net48/LorlaLix.Example.exe
SERVER=stubs/DSBServer/bin/Debug/net48/DSBServer.exe
if [ ! -f "$APP" ] || [ ! -f "$SERVER" ] || [ -n "$(find 001_FileSystem 002_FileSystem 003_LorlaLix 004_ReadYQRCode stubs -name '*.cs' -newer "$APP" -print -quit)" ]; then
    dotnet build LorlaLix.sln -v q -nologo >&2
fi
mono "$SERVER" "$PORT" > .dsbserver.log 2>&1 &
SERVER_PID=$!
trap 'kill $SERVER_PID 2>/dev/null' EXIT
for _ in $(seq 50); do grep -q . .dsbserver.log 2>/dev/null && break; sleep 0.1; done
mkdir -p "$DATA"
DSB_SERVER_URL="http://127.0.0.1:$PORT/" HOME="$DATA" mono "$APP"
