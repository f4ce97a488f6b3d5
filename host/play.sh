#!/usr/bin/env bash
# Starts the game server stand-in, then the host with http_proxy pointing the game at it.
# Lines on standard input go to the host (click NAME / wait SECONDS); the argument is the seconds to run.
cd "$(dirname "$0")/.."
port=18080
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll http://127.0.0.1:$port &
server=$!
trap 'kill $server' EXIT
for i in $(seq 50); do (echo > /dev/tcp/127.0.0.1/$port) 2>/dev/null && break; sleep 0.2; done
http_proxy=http://127.0.0.1:$port no_proxy= dotnet host/bin/Debug/net10.0/Host.dll "$@"
