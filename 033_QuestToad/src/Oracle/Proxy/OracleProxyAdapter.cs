/*
 * Serializable proxy adapter whose command builder is the Oracle-specific
 * OracleProxyCommandBuilder, bound to this adapter.
 */
using System;
using Quest.Toad.Db.ConnectionProxy;

namespace Quest.Toad.Oracle.Proxy
{
    [Serializable]
    public class OracleProxyAdapter : ProxyConnectionAdapter
    {
        public override ProxyConnectionCommandBuilder CreateCommandBuilder()
        {
            return new OracleProxyCommandBuilder(this);
        }
    }
}
