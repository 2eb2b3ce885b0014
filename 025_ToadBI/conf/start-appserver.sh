#!/usr/bin/env bash
# Starts the app server (ToadBIAppServer.exe) as a service under mono-service, in its own folder,
# with a virtual X display for its hidden window when none is set.
#
#   start-appserver.sh [APP_DIR]     APP_DIR: the server's folder (default: the build output)
#   stop:  kill "$(cat APP_DIR/../hubdata/appserver.lock)"
set -euo pipefail

here="$(cd "$(dirname "$0")" && pwd)"
app="$(cd "${1:-$here/../bin/Debug/net48}" && pwd)"
lock="$app/../hubdata/appserver.lock"
mkdir -p "$app/../hubdata/logs"

if [ -z "${DISPLAY:-}" ]; then
  # a display left by an earlier start of this server goes first
  [ -f "$app/../hubdata/xvfb.pid" ] && kill "$(cat "$app/../hubdata/xvfb.pid")" 2>/dev/null || true
  display=":$(( 90 + RANDOM % 400 ))"
  Xvfb "$display" -nolisten tcp -noreset >/dev/null 2>&1 &
  echo $! > "$app/../hubdata/xvfb.pid"
  export DISPLAY="$display"
  for _ in $(seq 1 20); do [ -S "/tmp/.X11-unix/X${display#:}" ] && break; sleep 0.5; done
fi

port="$(grep -o 'baseAddress="http://127.0.0.1:[0-9]*' "$app/ToadBIAppServer.exe.config" | head -1 | sed 's/.*://')"

# the scheduler plug-in runs due scripts with the desktop program: DesktopStart's Toad.exe, when it is built and
# InitService.xml names no other (<TDP path="..."/>); no installation is registered here
toad="$here/../../DesktopStart/bin/Debug/net48/Toad.exe"
if [ -f "$toad" ] && ! grep -q '<TDP ' "$app/InitService.xml"; then
  toad="$(cd "$(dirname "$toad")" && pwd)/Toad.exe"
  sed -i "s|</ServerInfo>|  <TDP path=\"$toad\" />\n</ServerInfo>|" "$app/InitService.xml"
fi

cd "$app"
rm -f "$lock"
# the scheduler's runs of the desktop program write their log to "<data dir>\Automation", as on Windows
export MONO_IOMAP="${MONO_IOMAP:-all}"
mono-service -l:"$lock" -d:"$app" ToadBIAppServer.exe
for _ in $(seq 1 30); do
  curl -s -o /dev/null "http://127.0.0.1:$port/rallerex/v1/version" && break
  sleep 1
done
echo "app server started (pid $(cat "$lock")); log: $app/../hubdata/logs/ToadBIAppServer.log"
