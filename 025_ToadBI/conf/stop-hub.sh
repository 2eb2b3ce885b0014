#!/usr/bin/env bash
# Stops what start-appserver.sh and create-hub-db.sh started for APP_ROOT (default: the build
# output's parent): the app server, its virtual display and the hub's MariaDB server.
here="$(cd "$(dirname "$0")" && pwd)"
data="${1:-$here/../bin/Debug}/hubdata"
for f in appserver.lock xvfb.pid mysqld.pid; do
  [ -f "$data/$f" ] && kill "$(cat "$data/$f")" 2>/dev/null
  rm -f "$data/$f"
done
true
