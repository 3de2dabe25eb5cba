#!/bin/bash
# Starts the game: the statistics server stand-in on 127.0.0.1, then the host with the settings pointing at it.
set -euo pipefail
cd "$(dirname "$0")/../.."
PORT=${ACTIVITY_SERVER_PORT:-18090}
dotnet build Game.sln -v q -nologo >/dev/null
mono stubs/ActivityServer/bin/Debug/net48/ActivityServer.exe "$PORT" "${ACTIVITY_SERVER_LOG:-activity-server.log}" &
SERVER=$!
trap 'kill $SERVER' EXIT
sleep 1
export ACTIVITY_SERVICE_URL="http://127.0.0.1:$PORT/ActivityWebService.asmx" CONNECTIVITY_PROBE_URL="http://127.0.0.1:$PORT/"
mono examples/Host/bin/Debug/net48/Host.exe "$@"
