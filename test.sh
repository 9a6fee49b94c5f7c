#!/usr/bin/env bash
# Builds everything (the serial-lines preload library, the solution) and runs every test under Mono
# and Xvfb. Prints the totals as one line "N passed, N failed, N skipped"; exits non-zero when a
# test fails.
set -euo pipefail
cd "$(dirname "$0")"
# One build and test run at a time on this machine, since they share bin/ and obj/.
exec 9>/tmp/gaslab-test.lock
flock 9
gcc -shared -fPIC -o stubs/serial-lines/libserial-lines.so stubs/serial-lines/serial-lines.c -ldl
dotnet build GasLab.slnx -nologo -v quiet
packages="${NUGET_PACKAGES:-$HOME/.nuget/packages}"
runner="$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
results="$(mktemp -d)/results.xml"
status=0
xvfb-run -a -s "-screen 0 1280x1024x24" env LD_PRELOAD="$PWD/stubs/serial-lines/libserial-lines.so" MONO_IOMAP=all \
    timeout 3000 mono "$runner" tests/bin/Debug/net48/tests.dll -noshadow -parallel none -xml "$results" "$@" || status=$?
python3 - "$results" <<'PY'
import sys, xml.etree.ElementTree as ET
try:
    a = ET.parse(sys.argv[1]).getroot().find("assembly")
except (OSError, ET.ParseError):
    sys.exit(print("0 passed, 1 failed (the test run did not finish)"))
print(f"{a.get('passed')} passed, {a.get('failed')} failed, {a.get('skipped')} skipped")
PY
exit $status
