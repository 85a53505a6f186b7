#!/usr/bin/env bash
# Starts the server stand-in with example/start.script (or $START_SCRIPT; and a job's script, if given) and the client;
# the client's player then reads commands from standard input (see README).
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build example/Example.csproj -o .build/example -v q -nologo >/dev/null || dotnet build example/Example.csproj -o .build/example -v q -nologo >&2
dotnet build stubs/GameServer/GameServer.csproj -o .build/server -v q -nologo >/dev/null || dotnet build stubs/GameServer/GameServer.csproj -o .build/server -v q -nologo >&2
mono .build/server/GameServer.exe ${START_SCRIPT:-example/start.script} "$@" &
server=$!
trap 'kill $server 2>/dev/null' EXIT
sleep 1
LOGIN_SERVER_IP=${LOGIN_SERVER_IP:-127.0.0.1} MONO_IOMAP=all mono .build/example/Example.exe
