#!/usr/bin/env bash
# Starts the app here: the server stand-in on 127.0.0.1, then the phone stand-in with http_proxy pointing at it
# (the app's fixed URLs reach the server that way). The phone reads commands from standard input; the server
# stops when the phone quits. Usage: stubs/start.sh [--data FILE] [--app-version TEXT] [--round N]
set -euo pipefail
cd "$(dirname "$0")/.."
port="${PORT:-5080}"
dotnet build stubs/Server/Server.csproj -v q -nologo >&2
dotnet build stubs/PhoneHost/PhoneHost.csproj -v q -nologo >&2
dotnet stubs/Server/bin/Debug/net10.0/Server.dll --urls "http://127.0.0.1:$port" "$@" >&2 &
server=$!
trap 'kill $server 2>/dev/null' EXIT
for _ in $(seq 50); do (echo > "/dev/tcp/127.0.0.1/$port") 2>/dev/null && break; sleep 0.2; done
http_proxy="http://127.0.0.1:$port" dotnet stubs/PhoneHost/bin/Debug/net10.0/PhoneHost.dll
