#!/usr/bin/env bash
# Builds everything, the serial-line preload and the network namespaces the device jobs need, then
# runs the tests under Xvfb inside the program's namespace (run as root).
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build TordeTix.slnx
gcc -shared -fPIC -o stubs/ptyline/libptyline.so stubs/ptyline/ptyline.c -ldl
bash tests/netns.sh
export TZ=Europe/Berlin LD_PRELOAD="$PWD/stubs/ptyline/libptyline.so" MONO_IOMAP=all
ip netns exec tordetix-prog xvfb-run -a dotnet test TordeTix.slnx --no-build "$@"
