#!/usr/bin/env bash
# Builds, starts the game server stand-in, then the host on this terminal; stops the server when the host ends.
set -e
cd "$(dirname "$0")"
dotnet build Game.sln -v q -nologo
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll & server=$!
trap 'kill $server' EXIT
port=$(grep -o ':[0-9][0-9]*' src/Resources/Settings.json | tr -d :)
for i in $(seq 100); do (echo > /dev/tcp/127.0.0.1/$port) 2>/dev/null && break; sleep 0.1; done
dotnet host/bin/Debug/net10.0/Host.dll
