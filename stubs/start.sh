#!/usr/bin/env bash
# Starts the program from its output folder beside the stand-ins of stubs/: the web server on
# 127.0.0.1, reached through http_proxy, and the browser, registered in Mono's registry.
set -e
root=$(cd "$(dirname "$0")/.." && pwd)
port=${PORT:-8765}
dotnet build "$root/Suisei.slnx" -v q -nologo
export MONO_IOMAP=all MONO_REGISTRY_PATH=${MONO_REGISTRY_PATH:-$root/stubs/bin/registry}
mono "$root/stubs/browser/bin/Debug/net48/browser.exe" --register
mono "$root/stubs/server/bin/Debug/net48/server.exe" "$port" &
trap 'kill $!' EXIT
cd "$root/src/bin/Debug/net48"
http_proxy=http://127.0.0.1:$port mono suisei.exe
