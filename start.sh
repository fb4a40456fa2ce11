#!/usr/bin/env bash
# Starts LorlaLix: builds if needed, starts the DSB backend replacement (stubs/DSBServer) on a free local port,
# then the app's example (the host's part), which reads typed commands from stdin. Stops the server at exit.
#   PORT           the server's port (default 0: a free one)
#   LORLALIX_DATA  the app's data folder (default ./.lorlalix-data; HOME for the app, as Mono's SpecialFolder.Personal)
set -euo pipefail
cd "$(dirname "$0")"
DATA=${LORLALIX_DATA:-$PWD/.lorlalix-data}
APP=LorlaLix/Example/bin/Debug/net48/LorlaLix.Example.exe
SERVER=stubs/DSBServer/bin/Debug/net48/DSBServer.exe
if [ ! -f "$APP" ] || [ ! -f "$SERVER" ] || [ -n "$(find CommonTool FileSystem LorlaLix ReadYQRCode stubs \( -name bin -o -name obj \) -prune -o \( -name '*.cs' -o -name '*.json' -o -name '*.xml' \) -newer "$APP" -print -quit)" ]; then
    dotnet build LorlaLix.sln -v q -nologo >&2
fi
LOG=$(mktemp)
mono "$SERVER" "${PORT:-0}" > "$LOG" 2>&1 &
SERVER_PID=$!
trap 'kill $SERVER_PID 2>/dev/null; rm -f "$LOG"' EXIT
URL=
for _ in $(seq 100); do
    URL=$(sed -n 's/.*listening on \(http[^ ]*\).*/\1/p' "$LOG")
    [ -n "$URL" ] && break
    sleep 0.1
done
[ -n "$URL" ] || { cat "$LOG" >&2; exit 1; }
echo "DSB backend replacement at $URL" >&2
mkdir -p "$DATA"
DSB_SERVER_URL="$URL" HOME="$DATA" mono "$APP"
