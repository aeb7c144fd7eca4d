#!/usr/bin/env bash
# Builds the solution and runs the tests under Mono; the last line is "N passed, N failed".
set -euo pipefail
cd "$(dirname "$0")"
dotnet build QUAVORIX.sln -nologo -v q -clp:ErrorsOnly
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
runner="$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
mkdir -p tests/results
rm -rf tests/QUAVORIX.Tests/bin/Debug/Cache  # the Admin's cached table structures (its version never changes)
set +e
rm -f tests/results/results.xml
# MONO_NO_UNLOAD: the test domain is not unloaded after the run. Its unload finalizes every font the
# Admin's forms left in it, and in one CI run libgdiplus aborted in GdipDeleteFont there (a corrupt heap),
# before the results were written, and Mono's crash reporter hung till CI's timeout.
MONO_NO_UNLOAD=1 MONO_IOMAP=all xvfb-run -a -s "-screen 0 1400x1000x24" mono "$runner" tests/QUAVORIX.Tests/bin/Debug/QUAVORIX.Tests.dll \
    -noshadow -parallel none -xml tests/results/results.xml > >(tee tests/results/run.log) 2>&1 &
runner_pid=$!
# The runner writes its results as its last act; a process still there two minutes later was kept
# alive by a thread a test left running: it is a failure, named here, not a wait for CI's timeout.
while kill -0 $runner_pid 2>/dev/null; do
    if [ -f tests/results/results.xml ] && [ -n "$(find tests/results/results.xml -mmin +2)" ]; then
        echo "the test process did not end after its tests: killed"
        pkill -KILL -f "^mono $runner" || true
        wait $runner_pid; code=1; break
    fi
    # After a native crash Mono's crash reporter can hang (it did in CI, till CI's timeout): the crash is
    # the failure, so the process is given a minute to print its report and then killed.
    if grep -q "Native Crash Reporting" tests/results/run.log && sleep 60 && kill -0 $runner_pid 2>/dev/null; then
        echo "the test process crashed in Mono and did not end: killed"
        pkill -KILL -f "^mono $runner" || true
        wait $runner_pid; code=1; break
    fi
    sleep 5
done
[ -n "${code:-}" ] || { wait $runner_pid; ended=$?; }
set -e
python3 - <<'PY'
import xml.etree.ElementTree as ET
a = ET.parse("tests/results/results.xml").getroot().find("assembly")
total, failed = int(a.get("total")), int(a.get("failed")) + int(a.get("errors", 0))
print(f"{total - failed - int(a.get('skipped'))} passed, {failed} failed, {a.get('skipped')} skipped")
exit(1 if failed else 0)
PY
# With every test passed, a code from the process's end alone is Mono's: at exit it aborts its timer thread,
# and twice that thread was in a sort, which turned the abort into an unhandled exception (code 1).
[ "${ended:-0}" -eq 0 ] || echo "the test process ended with code $ended after its results were written"
exit ${code:-0}
