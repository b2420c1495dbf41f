#!/usr/bin/env bash
# Builds, starts the game server stand-in, then the host on this terminal; stops the server when the host ends.
set -e
cd "$(dirname "$0")"
dotnet build Game.sln -v q -nologo
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll & server=$!
trap 'kill $server' EXIT
dotnet host/bin/Debug/net10.0/Host.dll
