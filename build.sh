#!/usr/bin/env bash
# ./build.sh        builds the solution
# ./build.sh test   builds it and runs every test project under mono
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build EvsaLix.slnx -nologo -v:q
[ "${1:-}" = test ] || exit 0

runner="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
# Mono's SerialPort sets modem lines that a pseudo-terminal refuses: the Mivelin stand-in's
# libptymodem.so answers those calls for the test processes (see stubs/Mivelin).
ptymodem="$PWD/tests/M2.Drivers.Tests/bin/Debug/libptymodem.so"
[ -f "$ptymodem" ] && export LD_PRELOAD="$ptymodem"
passed=0; failed=0; status=0
for dll in tests/*/bin/Debug/*.Tests.dll; do
  out="$(mktemp)"
  mono "$runner" "$dll" -noshadow -noappdomain 2>&1 | tee "$out" || status=1
  read -r t f s < <(sed -nE 's/.*Total: ([0-9]+), Errors: [0-9]+, Failed: ([0-9]+), Skipped: ([0-9]+).*/\1 \2 \3/p' "$out" | tail -1)
  passed=$((passed + ${t:-0} - ${f:-0} - ${s:-0})); failed=$((failed + ${f:-0}))
  rm -f "$out"
done
echo "${passed} passed, ${failed} failed"
[ "$failed" -eq 0 ] && exit $status || exit 1
