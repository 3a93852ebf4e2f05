#!/usr/bin/env bash
# Builds and runs every test on this machine: installs the Debian packages they need, brings up
# the serial pair of stubs/, and runs xunit under Mono and Xvfb in a network namespace that has
# loopback alone.
set -euo pipefail
top=$(cd "$(dirname "$0")/.." && pwd)
need=""
for p in mono-devel xvfb xauth socat lrzsz iproute2; do dpkg -s $p >/dev/null 2>&1 || need="$need $p"; done
if [ -n "$need" ]; then
    apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $need >/dev/null
fi
dotnet build -nologo -v q -clp:ErrorsOnly "$top/tests/TestView.Tests.csproj"
out=$top/tests/bin/Debug/net48
"$top/stubs/serial-pair.sh" "$out" >/dev/null
trap 'kill "$(cat "$out/serial-pair.pid")" 2>/dev/null || true' EXIT
cd "$out"
export MONO_IOMAP=all LD_PRELOAD=$top/stubs/ptyserial.so
unshare -n sh -c 'ip link set lo up && xvfb-run -a -s "-screen 0 1400x900x24" dotnet test --no-build -nologo "$0" "$@"' \
    "$top/tests/TestView.Tests.csproj" "$@"
