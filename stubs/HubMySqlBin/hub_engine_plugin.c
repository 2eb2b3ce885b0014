/* Stand-in for the hub engine, the storage-engine plug-in named HUB that the hub's own MySQL server loads (not in
   the code base): a MariaDB daemon plug-in of that name, so the server lists HUB as ACTIVE in
   information_schema.plugins, as the hub client checks before it connects, with the engine's trace level
   (the global variable hub_debug_trace, 0 = off) that the client reads after connecting. It adds no engine: the
   hub's tables stay in the server's own engines. Built by create-hub-db.sh against the server plug-in headers (libmariadbd-dev). */
#include <mysql/plugin.h>

static struct st_mysql_daemon hub_engine_descriptor = { MYSQL_DAEMON_INTERFACE_VERSION };

static unsigned int debug_trace;
static MYSQL_SYSVAR_UINT(debug_trace, debug_trace, PLUGIN_VAR_RQCMDARG, "Trace level of the hub engine (0 = off)",
                         NULL, NULL, 0, 0, 10, 0);
static struct st_mysql_sys_var *hub_engine_variables[] = { MYSQL_SYSVAR(debug_trace), NULL };

maria_declare_plugin(hub)
{
  MYSQL_DAEMON_PLUGIN,
  &hub_engine_descriptor,
  "HUB",
  "hub",
  "Stand-in for the hub engine: lists HUB as an active plug-in",
  PLUGIN_LICENSE_GPL,
  NULL,
  NULL,
  0x0100,
  NULL,
  hub_engine_variables,
  "1.0",
  MariaDB_PLUGIN_MATURITY_STABLE
}
maria_declare_plugin_end;
