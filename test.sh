#!/usr/bin/env bash
# Builds every project, then runs the xunit tests under Mono inside a virtual X display and
# closes with the line "N passed, N failed".
set -uo pipefail
cd "$(dirname "$0")"
dotnet build Quest.Schema.Common.UI.slnx -nologo -v q || exit 1
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
log=$(mktemp)
runner="$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
MONO_IOMAP=all xvfb-run -a mono "$runner" tests/bin/Debug/net48/Quest.Schema.Common.UI.Tests.dll -noappdomain -parallel none | tee "$log"
status=${PIPESTATUS[0]}
summary=$(grep -o 'Total: [0-9]*, Errors: [0-9]*, Failed: [0-9]*, Skipped: [0-9]*' "$log" | tail -n 1)
[ -n "$summary" ] || { echo "0 passed, 1 failed"; exit 1; }
read -r total errors failed skipped <<< "$(echo "$summary" | tr -dc '0-9 ' | tr -s ' ')"
echo "$((total - failed - skipped)) passed, $((failed + errors)) failed, ${skipped:-0} skipped"
# The summary decides: Mono's WinForms may crash in a control's finalizer at shutdown, after the summary
# (XplatUIX11.DestroyOffscreenDrawable), which makes the runner's exit status non-zero with every test passed.
[ "$status" -eq 0 ] || echo "runner exit status $status after the summary"
[ "$((failed + errors))" -eq 0 ]
