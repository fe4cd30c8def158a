#!/usr/bin/env bash
# A PDF printer stands in for a printer (cups, printer-driver-cups-pdf): print preview, the documentation
# export and opening a project read its paper sizes. Starts cupsd and makes "PDF" the default printer.
set -euo pipefail
pgrep -x cupsd >/dev/null || cupsd
for i in $(seq 1 20); do lpstat -r >/dev/null 2>&1 && break; sleep 0.5; done
lpstat -p PDF >/dev/null 2>&1 || lpadmin -p PDF -v cups-pdf:/ -E -m lsb/usr/cups-pdf/CUPS-PDF_opt.ppd
lpadmin -d PDF
