#!/bin/bash
# Builds the stand-in for the hub engine plug-in (hub_engine_plugin.c) into DIR/ha_hub.so with gcc against the
# MariaDB server plug-in headers (Debian package libmariadbd-dev), unless it is there already and newer, and links
# the server's own plug-ins into DIR, so that they still load with --plugin-dir=DIR.
#   build-hub-engine.sh DIR     exit status 0 when DIR/ha_hub.so is ready to load
here="$(cd "$(dirname "$0")" && pwd)"
dir="$1"
mkdir -p "$dir" || exit 1
own="$(/usr/sbin/mysqld --no-defaults --verbose --help 2>/dev/null | sed -n 's/^plugin-dir  *//p')"
[ -d "$own" ] && for f in "$own"/*; do [ -e "$dir/$(basename "$f")" ] || ln -s "$f" "$dir/"; done
[ "$dir/ha_hub.so" -nt "$here/hub_engine_plugin.c" ] && exit 0
gcc -shared -fPIC -O2 -DMYSQL_DYNAMIC_PLUGIN -I/usr/include/mariadb/server -o "$dir/ha_hub.so" "$here/hub_engine_plugin.c"
