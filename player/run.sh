#!/usr/bin/env bash
# The one start command: builds the player and the replacement server, starts the server on a free
# loopback port, points the app at it (UNITY_HTTP_BASE) and runs the player with this terminal's input;
# the server is stopped when the player ends. Usage: bash player/run.sh
set -euo pipefail
root="$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)"

# Quiet: the build output is shown only when a build fails.
build() {
	local output
	output="$(dotnet build "$1" -v q -nologo 2>&1)" || { echo "$output" >&2; exit 1; }
}
build "$root/player/Player.csproj"
build "$root/stubs/server/Server.csproj"

port="$(python3 -c 'import socket; s = socket.socket(); s.bind(("127.0.0.1", 0)); print(s.getsockname()[1])')"
log="$(mktemp)"
mono "$root/stubs/server/bin/Debug/net48/Server.exe" "$port" > "$log" 2>&1 &
server=$!
trap 'kill "$server" 2>/dev/null || true; rm -f "$log"' EXIT
trap 'exit 130' INT TERM
until grep -q "SERVER READY $port" "$log"; do
	kill -0 "$server" 2>/dev/null || { echo "the server did not start" >&2; exit 1; }
	sleep 0.1
done

export UNITY_HTTP_BASE="http://127.0.0.1:$port"
status=0
mono "$root/player/bin/Debug/net48/Player.exe" || status=$?
exit "$status"
