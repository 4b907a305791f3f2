#!/usr/bin/env bash
# Builds the whole solution, then runs every test under Mono (inside Xvfb for the WinForms parts)
# and closes with the line "N passed, N failed".
set -u
cd "$(dirname "$0")/.."
dotnet build Solution.slnx -v q -nologo || exit 1
runner=$(ls -d "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
export MONO_IOMAP=all
out=$(mktemp)
xvfb-run -a -s "-screen 0 1280x1024x24" mono "$runner" tests/bin/Debug/net48/Tests.dll -noshadow -parallel none \
  | tee "$out"
status=${PIPESTATUS[0]}
total=$(grep -Eo 'Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+, Skipped: [0-9]+' "$out" | tail -n 1)
[ -n "$total" ] || { echo "0 passed, 1 failed"; exit 1; }
set -- $(echo "$total" | grep -Eo '[0-9]+')
echo "$(($1 - $2 - $3 - $4)) passed, $(($2 + $3)) failed"
exit "$status"
