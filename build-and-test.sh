#!/usr/bin/env bash
# Builds the root solution, then runs every test project in it: net48 tests under Mono with the
# xunit console runner, net10 tests with `dotnet test`. Ends with one "N passed, N failed" line.
set -uo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all temp="${TMPDIR:-/tmp}"
dotnet build All.sln -nologo -v q -clp:ErrorsOnly || exit 1
# The Text/CSV provider's ODBC driver (a stand-in over the SQLite ODBC driver), registered with unixODBC.
bash stubs/TextOdbcDriver/build-text-driver.sh "$temp/toad-textodbc" || exit 1
# The desktop ODBC/PostgreSQL/MariaDB tests use local servers and an X display; start them unless given.
if [ -z "${TOAD_PG_DSN:-}" ]; then
  svc=$(mktemp -d /tmp/toad-odbc.XXXXXX); chmod 755 "$svc"
  sh tests/Quest.Toad.Odbc.Tests/services.sh "$svc" > "$svc/services.log" 2>&1 || { cat "$svc/services.log"; exit 1; }
  export ODBCINI=$svc/odbc.ini TOAD_PG_DSN=pgtest TOAD_PG_USER=toad TOAD_PG_PASSWORD=toad \
         TOAD_MARIA_DSN=mariatest TOAD_MARIA_USER=toad TOAD_MARIA_PASSWORD=toad
  trap 'su postgres -s /bin/sh -c "/usr/lib/postgresql/15/bin/pg_ctl -D $svc/pg/data stop -m fast" >/dev/null 2>&1; kill $(cat $svc/my/pid) ${xvfb:-} 2>/dev/null' EXIT
fi
if [ -z "${DISPLAY:-}" ]; then
  # -noreset: a client connecting just as the last one leaves would otherwise find the server resetting
  Xvfb :$((100 + $$ % 400)) -nolisten tcp -noreset >/dev/null 2>&1 & xvfb=$!
  export DISPLAY=:$((100 + $$ % 400))
  for _ in $(seq 1 20); do [ -S "/tmp/.X11-unix/X${DISPLAY#:}" ] && break; sleep 0.5; done
fi
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net462/xunit.console.exe)
passed=0; failed=0; broken=0
for proj in $(dotnet sln All.sln list | grep -E '^tests[/\\]' | tr '\\' '/'); do
  dir=$(dirname "$proj"); name=$(basename "$proj" .csproj)
  if grep -q '<TargetFramework>net48<' "$proj"; then
    # (the output goes through a file: a program a test started and left running can't hold it open)
    run() { f="$PWD/$dir/test.out"; (cd "$dir/bin/Debug/net48" && timeout -k 30 600 mono "$runner" "$name.dll" -noshadow -parallel none > "$f" 2>&1); rc=$?; out=$(cat "$f"); rm -f "$f"; }
    run
    # Mono 6.8 at times aborts ("Native Crash Reporting") or hangs while unloading the test domain when WCF's
    # net.pipe listener thread is still there: such a run is made once more. A run that ignores the TERM at its
    # limit (a crash report in progress) is killed 30 s later, and `timeout` then ends with 137 instead of 124.
    if [ $rc -eq 124 ] || [ $rc -eq 137 ] || echo "$out" | grep -q 'Native Crash Reporting'; then run; fi
    echo "$out"
    line=$(echo "$out" | grep -oE 'Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+, Skipped: [0-9]+' | tail -1)
    total=$(echo "$line" | sed -E 's/Total: ([0-9]+).*/\1/'); err=$(echo "$line" | sed -E 's/.*Errors: ([0-9]+).*/\1/')
    fail=$(echo "$line" | sed -E 's/.*Failed: ([0-9]+).*/\1/'); skip=$(echo "$line" | sed -E 's/.*Skipped: ([0-9]+)/\1/')
    [ -n "$line" ] || { total=0; err=1; fail=0; skip=0; }
    passed=$((passed + total - fail - skip)); failed=$((failed + fail + err))
  else
    out=$(dotnet test "$proj" --no-build -nologo 2>&1); rc=$?
    echo "$out"
    line=$(echo "$out" | grep -oE 'Failed: +[0-9]+, Passed: +[0-9]+' | tail -1)
    [ -n "$line" ] || { broken=1; line="Failed: 1, Passed: 0"; }
    fail=$(echo "$line" | sed -E 's/Failed: +([0-9]+).*/\1/'); pass=$(echo "$line" | sed -E 's/.*Passed: +([0-9]+)/\1/')
    passed=$((passed + pass)); failed=$((failed + fail))
  fi
  [ $rc -eq 0 ] || broken=1
done
echo "$passed passed, $failed failed"
[ $failed -eq 0 ] && [ $broken -eq 0 ]
