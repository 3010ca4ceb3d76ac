#!/usr/bin/env bash
# Stand-in for the Access engine: a local PostgreSQL cluster on a Unix socket, reached through
# psqlODBC registered under the Access driver's name, so that Payroll/Datasource.cs connects with
# its connection string as it is. Source this file: it starts the cluster (once), creates the
# database (payroll, or PAYROLL_DATABASE) with the program's schema, and exports ODBCSYSINI,
# PGHOST, PGDATABASE and PGUSER. Safe to run twice. The cluster's data, socket and logs live in
# /var/tmp/payroll-access-HASH, HASH taken from this folder's path, so that the postgres user
# reaches them wherever the checkout lies, and each checkout has a cluster of its own.
here=$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)
run="/var/tmp/payroll-access-$(printf %s "$here" | md5sum | cut -c1-8)"
mkdir -p "$run"
export PGDATA="${PAYROLL_PGDATA:-$run/data}" PGHOST="$run" PGDATABASE="${PAYROLL_DATABASE:-payroll}" PGUSER=postgres
export ODBCSYSINI="$run"

driver=$(ls /usr/lib/*/odbc/psqlodbcw.so 2>/dev/null | head -n 1)
printf '[Microsoft Access Driver (*.mdb)]\nDescription=PostgreSQL standing in for Access\nDriver=%s\n' "$driver" > "$run/odbcinst.ini"
: > "$run/odbc.ini"

pgbin=$(ls -d /usr/lib/postgresql/*/bin | sort -V | tail -n 1)
as_pg() { if [ "$(id -u)" = 0 ]; then runuser -u postgres -- env PGHOST="$PGHOST" "$@"; else "$@"; fi; }
[ "$(id -u)" = 0 ] && chown postgres "$run" && chmod 755 "$run"
if [ ! -s "$PGDATA/PG_VERSION" ]; then
	mkdir -p "$PGDATA"; [ "$(id -u)" = 0 ] && chown postgres "$PGDATA"
	as_pg "$pgbin/initdb" -D "$PGDATA" -U postgres --auth=trust >"$run/initdb.log" || return 1 2>/dev/null || exit 1
fi
if ! as_pg "$pgbin/pg_ctl" -D "$PGDATA" status >/dev/null 2>&1; then
	as_pg "$pgbin/pg_ctl" -D "$PGDATA" -w -l "$run/postgres.log" \
		-o "-c listen_addresses='' -k $run -c DateStyle='ISO, MDY'" start >/dev/null || return 1 2>/dev/null || exit 1
fi
if ! psql -d postgres -tAc "SELECT 1 FROM pg_database WHERE datname='$PGDATABASE'" | grep -q 1; then
	psql -q -d postgres -c "CREATE DATABASE \"$PGDATABASE\"" &&
	psql -q -v ON_ERROR_STOP=1 -f "$here/../../Database/Payroll.sql" &&
	psql -q -v ON_ERROR_STOP=1 -f "$here/datevalue.sql"
fi
