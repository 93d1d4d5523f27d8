#!/usr/bin/env bash
# Builds the library, the engine stand-in, the tests and the example, then runs every test
# under mono, one at a time (under xvfb-run when there is no display).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build PDFCreator.slnx -nologo -v q
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
run=(mono "$runner" tests/bin/Debug/net48/Cyritra.PDFCreator.Tests.dll -parallel none)
[ -n "${DISPLAY:-}" ] || run=(xvfb-run -a "${run[@]}")
out=$(mktemp)
status=0
"${run[@]}" | tee "$out" || status=$?
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/echo "$((\1-\2-\3-\4)) passed, $((\2+\3)) failed, \4 skipped"/p' "$out" | sh
exit $status
