#!/usr/bin/env bash
# Starts the server stand-in and the game; the game reads typed lines (see README).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build player/Player.csproj -v q -nologo >&2
dotnet build stubs/GameServer/GameServer.csproj -v q -nologo >&2
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll --sfs-port 9933 --http-port 8080 >&2 &
server=$!
trap 'kill $server 2>/dev/null' EXIT
sleep 1
http_proxy=http://127.0.0.1:8080 dotnet player/bin/Debug/net10.0/Player.dll --sfs-port 9933 --log player.log "$@"
