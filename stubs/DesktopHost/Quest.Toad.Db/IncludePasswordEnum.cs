// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Db
{
    /// <summary>Whether a connection string handed out includes the password.</summary>
    public enum IncludePasswordEnum
    {
        None, Encrypted, Plain, IncludePassword, IncludePasswordFormatted, IncludePasswordMask,
        // Teradata part:
        Password, WithPassword, WithPasswordMask,
        MaskPassword,
        // Oracle part (052):
        No, QuestCodeReplacement, Yes,
        // SAP ASE/SA part (010):
        Exclude, Include, PasswordPlaceholder,
        // names the DB2 plug-in uses
        YesDecrypted,
        YesEncrypted,
    }
}
