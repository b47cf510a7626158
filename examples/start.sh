#!/bin/bash
# Builds the client, starts the activity server stand-in on 127.0.0.1:15345 (the client's settings
# ServerHostname and ServerPort) and then the client with an .aml file (default: meeting.aml here),
# which logs on and resumes that activity. Both write their logs to the terminal.
set -eu
root="$(cd "$(dirname "$0")/.." && pwd)"
aml="$(realpath "${1:-$root/examples/meeting.aml}")"
dotnet build "$root/SOLMEREN.sln" -nologo -v q >/dev/null
mono "$root/stubs/ActivityServer/bin/Debug/net48/ActivityServer.exe" 15345 &
server=$!
trap 'kill $server 2>/dev/null' EXIT
sleep 1
cd "$root/Core/Start/bin/Debug/net48"
mono SOLMEREN.exe "$aml"
