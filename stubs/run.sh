#!/usr/bin/env bash
# Runs a command with the stand-ins in place: the Access stand-in (stubs/access) and, where it
# is there, the printer stand-in (stubs/printer). Usage: stubs/run.sh COMMAND [ARGS...]
here=$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)
source "$here/access/start.sh" || exit 1
if [ -f "$here/printer/start.sh" ]; then source "$here/printer/start.sh" || exit 1; fi
export MONO_IOMAP=all
exec "$@"
