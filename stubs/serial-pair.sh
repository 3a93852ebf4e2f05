#!/usr/bin/env bash
# serial-pair.sh DIR - stands in for two serial ports joined by a null-modem cable.
# socat links two pseudo-terminals as /dev/ttyS90 and /dev/ttyS91 (bytes written to one
# are read on the other); DIR/COM1 and DIR/COM2 point at them, since Mono opens "COM1"
# relative to the working folder. Run Mono with LD_PRELOAD=<this dir>/ptyserial.so so
# SerialPort can set/read the modem lines on a pty. socat's pid goes to DIR/serial-pair.pid
# (stop: kill "$(cat DIR/serial-pair.pid)"). Re-running while the pair is up reuses it.
set -euo pipefail
[ $# -eq 1 ] || { echo "usage: $0 DIR" >&2; exit 2; }
here=$(cd "$(dirname "$0")" && pwd)
dir=$1; mkdir -p "$dir"; dir=$(cd "$dir" && pwd)
A=/dev/ttyS90 B=/dev/ttyS91 pidf=$dir/serial-pair.pid

if [ ! -e "$here/ptyserial.so" ] || [ "$here/ptyserial.c" -nt "$here/ptyserial.so" ]; then
    gcc -shared -fPIC -O2 -o "$here/ptyserial.so" "$here/ptyserial.c" -ldl
fi

pid=$(cat "$pidf" 2>/dev/null || true)
if [ -n "$pid" ] && [ "$(cat /proc/"$pid"/comm 2>/dev/null)" = socat ] && [ -e $A ] && [ -e $B ]; then
    :   # pair already up: reuse it
else
    [ -n "$pid" ] && [ "$(cat /proc/"$pid"/comm 2>/dev/null)" = socat ] && kill "$pid" && sleep 0.2
    for l in $A $B; do [ -L $l ] && rm -f $l; done   # stale links from a dead socat
    setsid socat pty,raw,echo=0,link=$A pty,raw,echo=0,link=$B \
        </dev/null >"$dir/serial-pair.log" 2>&1 &
    pid=$!; echo "$pid" >"$pidf"
    for _ in $(seq 50); do [ -e $A ] && [ -e $B ] && break; sleep 0.1; done
    [ -e $A ] && [ -e $B ] || { echo "socat failed, see $dir/serial-pair.log" >&2; exit 1; }
fi
ln -sfn $A "$dir/COM1"; ln -sfn $B "$dir/COM2"
echo "$pid"
