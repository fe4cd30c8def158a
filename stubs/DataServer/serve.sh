#!/usr/bin/env bash
# Stand-in for the data server (Utilities.RemoteDataServer; the DataServer setting in App.config
# points the program here): lays out the files the program downloads, then serves them over HTTP on
# 127.0.0.1 with Python's http.server. update.xml names the current version and lists no MAC entry.
# Usage: serve.sh BIN [PORT] [ROOT]  (BIN: the build output holding RenveLix.exe and Data/)
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
bin=$(cd "$1" && pwd)
port=${2:-8765}
root=${3:-${TMPDIR:-/tmp}/renvelix-dataserver}
version=$(sed -n 's:.*<Version>\(.*\)</Version>.*:\1:p' "$here/../../src/RenveLix.csproj")

rm -rf "$root"
mkdir -p "$root/firmware" "$root/designs/public" "$root/designs/prerelease"
cp -p "$bin/Data/hcdefs.c3dna" "$here/help.html" "$here/release_notes.html" "$root/"
cat > "$root/update.xml" <<XML
<?xml version="1.0" encoding="utf-8"?>
<update>
  <filename>RenveLix.v$version.exe</filename>
  <firmware>
    <file>pursuit-app.c3dnb</file>
  </firmware>
</update>
XML
# A firmware image: one part, zero data ending in the 64-byte HCDKEY descriptor (HID 0x310, version 1.2,
# type 3 = application) on a 512-byte block, followed by the CRC-32 (polynomial 0x04C11DB7, MSB first)
# the upload window checks.
python3 - "$root/firmware/pursuit-app.c3dnb" <<'PY'
import struct, sys
d = bytes(448) + b'HCDKEY::' + b'pursuit-app'.ljust(24, b'\0') + struct.pack('<IIHHHH', 0x310, 64, 0x0102, 1, 0, 3) + bytes(16)
a = 0xFFFFFFFF
for x in d:
    a ^= x << 24
    for _ in range(8):
        a = ((a << 1) ^ 0x04C11DB7 if a & 0x80000000 else a << 1) & 0xFFFFFFFF
open(sys.argv[1], 'wb').write(d + struct.pack('<I', a ^ 0xFFFFFFFF))
PY

# The design library: projects from the new-device templates, indexed by the program's own indexer.
cp "$bin/Data/settingsv2pursuit.c3dna" "$root/designs/public/Patrol-1200.c3dna"
cp "$bin/Data/settingsv2vantage.c3dna" "$root/designs/public/Highway-1220.c3dna"
cp "$bin/Data/settingsv2s21.c3dna" "$root/designs/prerelease/Compact-1190.c3dna"
cp "$here/bom.csv" "$root/designs/"
tool=$(mktemp -d)
mcs -nologo -out:"$tool/IndexDesigns.exe" -r:"$bin/RenveLix.exe" -r:"$bin/Telerik.dll" -r:System.Windows.Forms "$here/IndexDesigns.cs"
x=(); [ -n "${DISPLAY:-}" ] || x=(xvfb-run -a)
"${x[@]}" env MONO_PATH="$bin" MONO_IOMAP=all timeout 120 mono "$tool/IndexDesigns.exe" "$root/designs"
rm -rf "$tool" "$root/designs/bom.csv"
cp -r "$root/designs" "$root/designs-eu"

cd "$root"
exec python3 -m http.server "$port" --bind 127.0.0.1
