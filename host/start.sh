#!/usr/bin/env bash
# Starts the stand-in game server (server list on 127.0.0.1:18080, game protocol on a free port)
# and the game's host together; both stop when this script's standard input closes.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build host/Host.csproj -nologo -v q >/dev/null
dotnet build stubs/GameServer/GameServer.csproj -nologo -v q >/dev/null
exec 3<&0
(cat <&3 | mono stubs/GameServer/bin/Debug/net48/GameServer.exe stubs/GameServer/replies.json stubs/GameServer/serverlist.json 0 18080) &
sleep 1
mono host/bin/Debug/net48/Host.exe data <&3
kill %1 2>/dev/null || true
