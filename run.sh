#!/usr/bin/env bash
# Installs what it needs, builds TestView and starts it under Mono with the stand-ins of stubs/:
# the serial pair (COM1/COM2 and /dev/ttyS90, /dev/ttyS91) and the browser. It uses the display
# it finds, and Xvfb where there is none.
set -e
top=$(cd "$(dirname "$0")" && pwd)
need=""
for p in mono-devel xvfb xauth socat; do dpkg -s $p >/dev/null 2>&1 || need="$need $p"; done
if [ -n "$need" ]; then
    apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $need >/dev/null
fi
dotnet build -nologo -v q -clp:ErrorsOnly "$top/src/TestView.csproj" >/dev/null
out=$top/src/bin/Debug/net48
"$top/stubs/serial-pair.sh" "$out" >/dev/null
mkdir -p "$out/https:" && cp "$top/stubs/browser" "$out/https:/www.vendor.example"
cd "$out"
export MONO_IOMAP=all LD_PRELOAD=$top/stubs/ptyserial.so
if [ -n "$DISPLAY" ]; then exec mono TestView.exe; else exec xvfb-run -a -s "-screen 0 1400x900x24" mono TestView.exe; fi
