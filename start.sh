#!/usr/bin/env bash
# Starts the app: the LMS server stand-in on 127.0.0.1, then the app on the phone stand-in's text
# screen (commands from standard input). The server stops when the app does.
set -euo pipefail
cd "$(dirname "$0")"
port=${SMARTLMS_SERVER_PORT:-5080}
device=${SMARTLMS_DEVICE_DIR:-$HOME/.smartlms-device}
mkdir -p "$device"
dotnet build SmartLMS.sln -nologo -v q -clp:ErrorsOnly >&2
SMARTLMS_SERVER_PORT=$port dotnet stubs/LmsServer/bin/Debug/net10.0/LmsServer.dll >&2 &
server=$!
trap 'kill $server 2>/dev/null' EXIT
until (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; do sleep 0.2; done
export SMARTLMS_API_ADDRESS=${SMARTLMS_API_ADDRESS:-http://127.0.0.1:$port/} SMARTLMS_DEVICE_DIR=$device
export SMARTMIS_PROVIDER=${SMARTMIS_PROVIDER:-"MisDatabase.MisProviderFactory, MisDatabase"}
export SMARTMIS_CONNECTION=${SMARTMIS_CONNECTION:-"Data Source=$device/mis.db"}
dotnet stubs/Phone/bin/Debug/net10.0/Phone.dll
