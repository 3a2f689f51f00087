#!/usr/bin/env bash
# Builds the program, the stand-ins and the tests, then runs the tests on Mono under Xvfb.
# Its last line reads "N passed, N failed".
set -uo pipefail
cd "$(dirname "$0")/.."
dotnet build tests/Tests.csproj -v q -nologo || exit 1
dotnet build stubs/ActivationServer/ActivationServer.csproj -v q -nologo || exit 1
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: *//')
log=$(mktemp)
# -noreset: the server does not reset when a program run of a test ends, so the next connection is not refused.
xvfb-run -a -s "-screen 0 1280x1024x24 -noreset" mono "${packages%/}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
    tests/bin/Debug/net48/Tests.dll -noshadow 2>&1 | tee "$log"
rc=${PIPESTATUS[0]}
summary=$(grep -E "Total: [0-9]+" "$log" | tail -1)
total=$(sed -E 's/.*Total: ([0-9]+).*/\1/' <<<"$summary")
failed=$(sed -E 's/.*Failed: ([0-9]+).*/\1/' <<<"$summary")
errors=$(sed -E 's/.*Errors: ([0-9]+).*/\1/' <<<"$summary")
skipped=$(sed -E 's/.*Skipped: ([0-9]+).*/\1/' <<<"$summary")
echo "$(( ${total:-0} - ${failed:-0} - ${errors:-0} - ${skipped:-0} )) passed, $(( ${failed:-0} + ${errors:-0} )) failed"
[ -n "$summary" ] && exit "$rc" || exit 1
