#!/usr/bin/env bash
# Builds and starts the program with its pouchdb-server (data in ~/DI/DraviTix/couchdb),
# under xvfb-run when there is no display. The server stops when the program ends.
set -euo pipefail
cd "$(dirname "$0")/.."
bash scripts/setup.sh

dotnet build src/DraviTix.csproj -c Release --nologo -v q
pid=$(bash scripts/couchdb.sh "$HOME/DI/DraviTix/couchdb")
trap 'kill $pid 2>/dev/null || true' EXIT

export FONTCONFIG_PATH=/etc/fonts
if [ -n "${DISPLAY:-}" ]; then
    mono src/bin/Release/net48/DraviTix.exe
else
    xvfb-run -a -s "-screen 0 1600x1000x24" mono src/bin/Release/net48/DraviTix.exe
fi
