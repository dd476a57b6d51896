#!/usr/bin/env bash
# Installs what the build, the tests and the program need on a fresh Debian machine:
# Debian's Mono, Xvfb and Ghostscript, pouchdb-server from npm, the NuGet packages; then sets
# the program's INI file to this machine's loopback address (LocalIP).
set -euo pipefail
cd "$(dirname "$0")/.."

packages="curl mono-devel libmono-system-windows-forms4.0-cil xvfb xauth ghostscript fontconfig fonts-dejavu-core"
missing=""
for p in $packages; do
    dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"
done
if [ -n "$missing" ]; then
    sudo=""
    [ "$(id -u)" -eq 0 ] || sudo="sudo"
    $sudo apt-get update -qq
    DEBIAN_FRONTEND=noninteractive $sudo apt-get install -y -qq --no-install-recommends $missing
fi

[ -d node_modules/pouchdb-server ] || npm ci --no-audit --no-fund --ignore-scripts
dotnet restore tests/DraviTix.Tests/DraviTix.Tests.csproj

# LocalIP keeps client discovery on this machine; clear it (LocalIP=) to use the network.
ini_dir="$HOME/DI/DraviTix"
ini="$ini_dir/DraviTix.ini"
mkdir -p "$ini_dir"
if [ ! -f "$ini" ]; then
    printf '[GENERAL]\nLocalIP=127.0.0.1\n' > "$ini"
elif ! grep -qi '^LocalIP=' "$ini"; then
    printf 'LocalIP=127.0.0.1\n' >> "$ini"
fi
