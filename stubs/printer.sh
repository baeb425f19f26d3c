#!/bin/sh
# Stand-in for the client's printer: starts CUPS and makes a cups-pdf queue (Debian's cups and
# printer-driver-cups-pdf) the default printer, so that a direct print lands as a PDF in ~/PDF.
set -e
pgrep -x cupsd >/dev/null || cupsd
until lpstat -r 2>/dev/null | grep -q "is running"; do sleep 0.2; done
lpadmin -p PDF -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd -E
lpadmin -d PDF
