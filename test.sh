#!/bin/bash
# Builds src/, stubs/ and tests/, then runs the xunit tests under Mono in a virtual X display.
# Last line: "N passed, N failed".
set -o pipefail
cd "$(dirname "$0")"
dotnet build tests/Tests.csproj -c Release -nologo -v q || exit 1
OUTFILE=$(mktemp)
RUNNER=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe)
timeout 1800 xvfb-run -a -s "-screen 0 640x480x24" mono "$RUNNER" tests/bin/Release/net48/Tests.dll -parallel none -noappdomain "$@" | tee "$OUTFILE"
status=$?
awk '/Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+, Skipped: [0-9]+/ {
  gsub(",", ""); for (i = 1; i <= NF; i++) { if ($i == "Total:") t = $(i+1); if ($i == "Errors:") e = $(i+1); if ($i == "Failed:") f = $(i+1); if ($i == "Skipped:") s = $(i+1) }
  found = 1 } END { if (!found) { print "0 passed, 1 failed"; exit 1 } printf "%d passed, %d failed%s\n", t - f - s, f + e, (s ? ", " s " skipped" : "") }' "$OUTFILE" || exit 1
exit $status
