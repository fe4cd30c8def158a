#!/usr/bin/env bash
# Starts the program as an installed copy runs: the installer's files (the new-device templates and the
# bus-monitor watch sets) in its COMMONDATAFOLDER, the data server stand-in (serve.sh) on 127.0.0.1:8765,
# the PDF printer, then RenveLix.exe under Mono. Usage: start.sh [BIN]  (without BIN, src/ is built into src/bin/)
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
bin=${1:-$here/../../src/bin/Debug/net48}
[ -n "${1:-}" ] || dotnet build "$here/../../src/RenveLix.csproj" -nologo -v q
common=/usr/share/RALROVO/RenveLix   # <CommonApplicationData>/RALROVO/<ProductName> under Mono
mkdir -p "$common"
cp "$bin"/Data/settings*.c3dna "$bin"/Data/watchset*.c3dnw "$common/"
"$here/serve.sh" "$bin" 8765 &
server=$!
trap 'kill $server' EXIT
until (exec 3<>/dev/tcp/127.0.0.1/8765) 2>/dev/null; do kill -0 $server; sleep 0.5; done
if command -v cupsd >/dev/null; then "$here/../pdf-printer.sh"; fi
cd "$bin"
MONO_IOMAP=all mono RenveLix.exe
