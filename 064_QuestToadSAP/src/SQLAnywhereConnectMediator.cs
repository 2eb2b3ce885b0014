/*
 * Supplies connection defaults and a licence check for SQL Anywhere connections. A new instance
 * starts with port 2638 and no broadcast.
 */
using Quest.Toad.Db;
using Quest.Toad.Util;
using System.Security;

namespace Quest.Toad.SAP
{
    public sealed class SQLAnywhereConnectMediator : SybaseConnectMediator
    {

        public override string ProviderType => "SQLAnywhere";

        public SQLAnywhereConnectMediator() : base()
        {
            Port = 2638;
            BroadcastOption = BroadcastOptions.None;
        }

        public override bool IsLicensed
        {
            get
            {
                    // Either check passing grants the licence; only otherwise does the SQL
                    // Anywhere licence check decide.
                    if (Map.MapValidation.IsAnalystsApp() || Global.IsBeta)
                    {
                        return true;
                    }
                    return Map.MapValidation.SAPAnywhereLicensed();
            }
        }
    }
}
