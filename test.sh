#!/usr/bin/env bash
# Builds, starts the site on a fresh data folder, runs the tests in tests/ against it, and stops
# what it started; fails when a build or a test fails.
set -euo pipefail
cd "$(dirname "$0")"
export RUN_DIR=$PWD/.run/test WEB_PORT=${WEB_PORT:-8080}
rm -rf "$RUN_DIR/data"
mkdir -p "$RUN_DIR"
./start.sh >"$RUN_DIR/start.log" 2>&1 &
pid=$!
trap 'kill $pid 2>/dev/null; wait $pid 2>/dev/null || true' EXIT
until curl -sf -o /dev/null "http://127.0.0.1:$WEB_PORT/Default.aspx"; do
    kill -0 $pid 2>/dev/null || { cat "$RUN_DIR/start.log"; exit 1; }
    sleep 1
done
VALID49_URL=http://127.0.0.1:$WEB_PORT/ VALID49_DATA=$RUN_DIR/data dotnet test tests -nologo | tee "$RUN_DIR/test.log"
sed -n 's/.*Failed: *\([0-9]*\), Passed: *\([0-9]*\),.*/\2 passed, \1 failed/p' "$RUN_DIR/test.log"
