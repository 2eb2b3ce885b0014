// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using Quest.Toad.Db;

namespace Quest.Toad.Trl
{
    /// <summary>How a database type's browser is laid out and how its names are quoted.</summary>
    public partial interface ITrlScheme
    {
        ITrl ImplementTrl(string trl, IConnection conn);
        string Quote(IConnection conn, string name, bool objectName);
        string Unquote(IConnection conn, string name, bool objectName);
        bool NeedsQuoteInSql(IConnection conn, string name);
        string GetObjectName(ITrl trl, ITrlScheme quotingSchema);
        string GetSqlName(IConnection conn, string name);
    }
}
