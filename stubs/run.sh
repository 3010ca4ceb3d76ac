#!/usr/bin/env bash
# Runs a command with the stand-ins in place: the Access stand-in (stubs/access) and the printer
# stand-in (stubs/printer). Usage: stubs/run.sh COMMAND [ARGS...]
stubs=$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)
source "$stubs/access/start.sh" || exit 1
source "$stubs/printer/start.sh" || exit 1
export MONO_IOMAP=all
exec "$@"
