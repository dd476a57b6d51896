#!/usr/bin/env bash
# Builds the program and its tests and runs the tests under Xvfb against an in-memory
# pouchdb-server on 127.0.0.1:5984. Exits non-zero when a test fails.
set -euo pipefail
cd "$(dirname "$0")/.."
bash scripts/setup.sh

dotnet build tests/DraviTix.Tests/DraviTix.Tests.csproj -c Release --nologo -v q
pid=$(bash scripts/couchdb.sh --in-memory)
trap 'kill $pid 2>/dev/null || true' EXIT

packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
cd tests/DraviTix.Tests/bin/Release/net48
FONTCONFIG_PATH=/etc/fonts xvfb-run -a mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" DraviTix.Tests.dll -noshadow
