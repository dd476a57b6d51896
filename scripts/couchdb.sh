#!/usr/bin/env bash
# Starts pouchdb-server (CouchDB's HTTP API) on 127.0.0.1:5984 and waits until it answers.
# Usage: couchdb.sh <data folder> | couchdb.sh --in-memory. Prints the server's PID.
# It refuses to start when something else holds the port.
set -euo pipefail
cd "$(dirname "$0")/.."

if (echo > /dev/tcp/127.0.0.1/5984) 2>/dev/null; then
    echo "Port 5984 is already in use; stop what holds it first." >&2
    exit 1
fi
if [ "${1:-}" = "--in-memory" ]; then
    store="--in-memory"
    work=$(mktemp -d)
else
    work="${1:?data folder}"
    mkdir -p "$work"
    store="--dir $work"
fi
echo "{}" > "$work/config.json"
(cd "$work" && exec node "$OLDPWD/node_modules/pouchdb-server/bin/pouchdb-server" --host 127.0.0.1 --port 5984 $store --config "$work/config.json" --no-color >"$work/server.out" 2>&1) &
pid=$!
for _ in $(seq 1 100); do
    if curl -s -o /dev/null http://127.0.0.1:5984/; then
        echo "$pid"
        exit 0
    fi
    kill -0 "$pid" 2>/dev/null || break
    sleep 0.2
done
echo "pouchdb-server did not answer on 127.0.0.1:5984" >&2
cat "$work/server.out" >&2 || true
exit 1
