#!/usr/bin/env bash
# Creates the hub database: starts a MariaDB server for it on 127.0.0.1 (unless one answers on
# the port already), loads hub_information_schema/ in the order the hub guardian applies it,
# makes a hub user, and points the app server's datahub.cnf and hubproxy/config.ini at it.
#
#   create-hub-db.sh [APP_ROOT]
#     APP_ROOT       folder that holds the app server's folder (default: the build output's parent,
#                    025_ToadBI/bin/Debug); the database files go to APP_ROOT/hubdata/data
#   environment:
#     HUB_DB_PORT    port of the hub database (default 3316)
#     HUB_USER       hub user to create, as administrator (default hubadmin)
#     HUB_PASSWORD   its password (default hubadmin)
set -euo pipefail

here="$(cd "$(dirname "$0")" && pwd)"
root="$(mkdir -p "${1:-$here/../bin/Debug}" && cd "${1:-$here/../bin/Debug}" && pwd)"
port="${HUB_DB_PORT:-3316}"
user="${HUB_USER:-hubadmin}"
password="${HUB_PASSWORD:-hubadmin}"
data="$root/hubdata/data"
sock="$root/hubdata/mysqld.sock"
schema="$here/hub_information_schema"

mkdir -p "$root/hubdata/appserver" "$root/hubdata/logs" "$root/hubproxy"

sql() { mysql --protocol=socket --socket="$sock" -uroot "$@"; }

if ! mysqladmin --protocol=socket --socket="$sock" -uroot ping >/dev/null 2>&1; then
  if [ ! -d "$data/mysql" ]; then
    mysql_install_db --user="$(id -un)" --datadir="$data" --auth-root-authentication-method=socket >/dev/null
  fi
  # the hub engine's stand-in plug-in (HUB), which the desktop hub client looks for; the hub runs without it
  plugin=()
  if bash "$here/../../stubs/HubMySqlBin/build-hub-engine.sh" "$root/hubdata/plugin" >"$root/hubdata/logs/hub-engine-build.log" 2>&1; then
    plugin=(--plugin-dir="$root/hubdata/plugin" --plugin-load-add=ha_hub.so)
  else
    echo "hub engine plug-in not built (see $root/hubdata/logs/hub-engine-build.log): the server runs without HUB; the desktop hub client will refuse it"
  fi
  mysqld --user="$(id -un)" --datadir="$data" --socket="$sock" --port="$port" --bind-address=127.0.0.1 "${plugin[@]}" \
    --skip-name-resolve --pid-file="$root/hubdata/mysqld.pid" --log-error="$root/hubdata/logs/mysqld.err" >/dev/null 2>&1 &
  for _ in $(seq 1 60); do
    mysqladmin --protocol=socket --socket="$sock" -uroot ping >/dev/null 2>&1 && break
    sleep 1
  done
fi

# The order of the hub guardian: schema, character set, procedures, update, views.
sql < "$schema/createHubSchema.sql"
sql hub_information_schema < "$schema/set_character_set.sql"
for f in "$schema"/sp_*.sql; do sql hub_information_schema < "$f"; done
[ -f "$schema/updateHubSchema.sql" ] && sql hub_information_schema < "$schema/updateHubSchema.sql"
sql hub_information_schema < "$schema/createHubViews.sql"

# No anonymous accounts: they would take the hub users' logins from this machine.
sql -e "DELETE FROM mysql.global_priv WHERE User = ''; FLUSH PRIVILEGES;"

# The hub user, an administrator of the hub (root is one already).
sql hub_information_schema -e "
  SET @u = '$user', @p = '$password';
  SELECT COUNT(*) INTO @exists FROM hub_users WHERE username = @u;
  CALL hub_exec(IF(@exists = 0, CONCAT('CREATE USER ', QUOTE(@u), '@''%'' IDENTIFIED BY ', QUOTE(@p)), CONCAT('ALTER USER ', QUOTE(@u), '@''%'' IDENTIFIED BY ', QUOTE(@p))));
  CALL hub_grant_user(@u);
  INSERT INTO hub_users (username, fullname, email, enabled, role) VALUES (@u, 'Hub administrator', '', 1, 'ADMIN')
    ON DUPLICATE KEY UPDATE role = 'ADMIN', enabled = 1;"

printf '[mysqld]\nport=%s\ndatadir=%s\n' "$port" "$root/hubdata/data" > "$root/datahub.cnf"
printf '[proxy]\nport=%s\n' "$port" > "$root/hubproxy/config.ini"
echo "hub database on 127.0.0.1:$port (socket $sock); hub user '$user'"
