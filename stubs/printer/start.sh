#!/usr/bin/env bash
# Stand-in for the printer: a CUPS scheduler of its own on a Unix socket, with a cups-pdf queue
# (Debian's printer-driver-cups-pdf) as its default printer, so that what the program prints
# lands as a PDF in PAYROLL_PDF_DIR. Source this file: it starts cupsd (once),
# adds the queue and exports CUPS_SERVER and PAYROLL_PDF_DIR. Run as root (cups-pdf needs it).
# Safe to run twice. Its spool, settings, logs and PDFs live in /var/tmp/payroll-printer-HASH,
# HASH taken from this folder's path, so that CUPS's filters, which run as the lp user, reach them
# wherever the checkout lies.
here=$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)
hash=$(printf %s "$here" | md5sum | cut -c1-8)
run="/var/tmp/payroll-printer-$hash"
export CUPS_SERVER="$run/cups.sock" PAYROLL_PDF_DIR="$run/pdf"
mkdir -p "$run/etc/ppd" "$run/spool/tmp" "$run/cache" "$run/state" "$run/log" "$PAYROLL_PDF_DIR"
chmod o+x "$run"

cat > "$run/etc/cups-files.conf" <<CONF
ServerRoot $run/etc
RequestRoot $run/spool
TempDir $run/spool/tmp
CacheDir $run/cache
StateDir $run/state
AccessLog $run/log/access_log
ErrorLog $run/log/error_log
PageLog $run/log/page_log
SystemGroup root
CONF
cat > "$run/etc/cupsd.conf" <<CONF
Listen $CUPS_SERVER
Browsing No
WebInterface No
<Location />
  Order allow,deny
  Allow all
</Location>
<Policy default>
  <Limit All>
    Order deny,allow
  </Limit>
</Policy>
CONF

# cups-pdf reads /etc/cups/cups-pdf-NAME.conf for a queue whose device is cups-pdf:/NAME; NAME
# carries a hash of this folder, so each checkout has its own output folder.
name="payroll-$hash"
printf 'Out %s\nAnonDirName %s\n' "$PAYROLL_PDF_DIR" "$PAYROLL_PDF_DIR" > "/etc/cups/cups-pdf-$name.conf"

if [ "$(lpstat -r 2>/dev/null)" != "scheduler is running" ]; then
	cupsd -c "$run/etc/cupsd.conf" -s "$run/etc/cups-files.conf" || return 1 2>/dev/null || exit 1
	for i in $(seq 50); do [ "$(lpstat -r 2>/dev/null)" = "scheduler is running" ] && break; sleep 0.1; done
fi
lpadmin -p PayrollPDF -E -v "cups-pdf:/$name" -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd 2>/dev/null &&
	lpadmin -d PayrollPDF || return 1 2>/dev/null || exit 1
