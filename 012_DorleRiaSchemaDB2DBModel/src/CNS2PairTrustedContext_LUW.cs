/*
 * Generates DB2 LUW scripts for a trusted context compared across two sides: an ALTER built from
 * the differences between the source and target definitions, and a full CREATE built from the
 * target alone. The script builder passed in carries the direction, which decides which side is
 * source and which is target, and it collects the statement pieces; both methods return its
 * accumulated text. The ALTER path sets a checkpoint before its header and rolls back to it when
 * no clause follows, so an unchanged context yields no statement, only a comment when remarks
 * differ.
 */
namespace DorleRia.Schema.DB2.DBModel
{
    using System;
    using DorleRia.Schema.Common.PlInterfaces;

    /// <summary>
    /// Trusted Context for LUW servers.
    /// </summary>
    public class CNS2PairTrustedContext_LUW : CNS2PairTrustedContext
    {
        #region Scripting
        public override string ScriptAlter(IScriptBuilder iSB)
        {
            // When the base decides the change cannot be expressed as an ALTER, the whole script
            // comes from the recreation path and nothing below runs.
            if (RecreateNeedToAlter(iSB.Direction))
                return ScriptAlterThroughRecreation(iSB);

            iSB.InitBuilder();

            // Both sides must be present to compare; otherwise the builder has just been reset and
            // an empty string is returned.
            if (NodeFirst == null || NodeSecond == null) return string.Empty;

            CNS2TrustedContext_LUW tcSource = (CNS2TrustedContext_LUW)GetSource(iSB.Direction);
            CNS2TrustedContext_LUW tcTarget = (CNS2TrustedContext_LUW)GetTarget(iSB.Direction);

            if (tcSource.Phantom || tcTarget.Phantom) return string.Empty;

            int iPos = iSB.Checkpoint();
            iSB.Append("ALTER HEADER", string.Format("ALTER TRUSTED CONTEXT {0}", tcSource.NameQuoted));
            // The count of script entries after the header is the baseline; if it has not grown by
            // the end, no clause was added.
            int iListLen = iSB.BuiltScriptList.Count;

            string sAlter = "";
            // Each clause starts with a newline and a two-space indent; the first clause loses
            // that prefix below so that it follows ALTER directly.
            if (tcSource.AuthorizationName != tcTarget.AuthorizationName)
                sAlter += string.Format("{0}  SYSTEM AUTHID {1}", Environment.NewLine, Quote(tcTarget.AuthorizationName));
            // ENCRYPTION is compared here as its own ALTER clause, which is why the add and drop
            // loops skip it.
            string encrSource = tcSource.Attributes.Find(a => a.Name == "ENCRYPTION").Value;
            string encrTarget = tcTarget.Attributes.Find(a => a.Name == "ENCRYPTION").Value;
            if (encrSource != encrTarget)
                sAlter += string.Format("{0}  ATTRIBUTES (ENCRYPTION '{1}')", Environment.NewLine, encrTarget);
            if (tcSource.DefaultRole != tcTarget.DefaultRole)
                sAlter += Environment.NewLine + (string.IsNullOrEmpty(tcTarget.DefaultRole) ? "  NO DEFAULT ROLE" : string.Format("  DEFAULT ROLE {0}", tcTarget.DefaultRole));
            if (tcSource.Enable != tcTarget.Enable)
                sAlter += Environment.NewLine + (tcTarget.Enable ? "  ENABLE" : "  DISABLE");

            if (sAlter.Length > 0)
            {
                // Substring(4) strips the first newline and indent (four characters with a \r\n
                // newline); for example, a change to enabled only gives "\r\n  ENABLE", scripted
                // as "ALTER ENABLE".
                iSB.AppendFormat("ALTER", Environment.NewLine + "  ALTER {0}",
                    sAlter.Substring(4));
            }

            string sAdd = "";
            foreach (CNS2TrustedContext_LUW.CNS2TrustedContextAttribute attr in tcTarget.Attributes)
            {
                if (attr.Name == "ENCRYPTION") continue;
                // Contains compares whole attributes with the attribute type's equality, so an
                // attribute whose value changed is listed here from the target and again in the
                // drop list from the source.
                if (!tcSource.Attributes.Contains(attr))
                    sAdd += string.Format(",{0}  {1} '{2}'{3}", Environment.NewLine,
                        attr.Name, attr.Value, string.IsNullOrEmpty(attr.Authenticate) ?
                        "" : string.Format(" WITH ENCRYPTION '{0}'", attr.Authenticate));
            }
            if (!string.IsNullOrEmpty(sAdd))
            {
                // Every entry starts with a comma, a newline and two spaces, five characters with
                // a \r\n newline; Substring(5) removes that prefix from the first entry only.
                iSB.AppendFormat("ADD ATTRIBUTE", Environment.NewLine + "ADD ATTRIBUTES ({0})",
                    sAdd.Substring(5));
            }
            string sDrop = "";
            foreach (CNS2TrustedContext_LUW.CNS2TrustedContextAttribute attr in tcSource.Attributes)
            {
                if (attr.Name == "ENCRYPTION") continue;
                if (!tcTarget.Attributes.Contains(attr))
                    sDrop += string.Format(",{0}  {1} '{2}'", Environment.NewLine,
                        attr.Name, attr.Value);
            }
            if (!string.IsNullOrEmpty(sDrop))
            {
                iSB.AppendFormat("  DROP ATTRIBUTE", Environment.NewLine + "DROP ATTRIBUTES ({0})",
                    sDrop.Substring(5));
            }

            string sUserAdds = "", sUserReplaces = "", sUserDrops = "";
            foreach (CNS2TrustedContext_LUW.CNS2TrustedContectUser user in tcTarget.Users)
            {
                CNS2TrustedContext_LUW.CNS2TrustedContectUser found;
                // When no source user has this AuthID, Find yields the default value, whose null
                // AuthID later routes the user to the ADD list; a found user that compares equal
                // needs no change.
                found = tcSource.Users.Find(u => u.AuthID == user.AuthID);
                if (found.Equals(user))
                    continue;
                // PUBLIC is written bare while other authorization IDs are quoted; Authenticate
                // picks WITH or WITHOUT AUTHENTICATION.
                string sUserScript = "," + Environment.NewLine + string.Format("  {0}{1}{2}",
                    user.AuthID == "PUBLIC" ? "PUBLIC" : Quote(user.AuthID),
                    string.IsNullOrEmpty(user.Role) ? "" : string.Format(" ROLE {0}", user.Role),
                    string.Format(" WITH{0} AUTHENTICATION",user.Authenticate? "":"OUT"));
                if (found.AuthID == null) sUserAdds += sUserScript; else sUserReplaces += sUserScript;
            }
            // Source users with no target user of the same AuthID are dropped; drop entries carry
            // only the name, prefixed by ", ".
            foreach (CNS2TrustedContext_LUW.CNS2TrustedContectUser user in tcSource.Users)
            {
                if (tcTarget.Users.Exists(u => u.AuthID == user.AuthID))
                    continue;
                sUserDrops += string.Format(", {0}",
                    user.AuthID == "PUBLIC" ? "PUBLIC" : Quote(user.AuthID));
            }
            // The length thresholds match the five-character and two-character entry prefixes, so
            // a list is scripted only when it has at least one entry.
            if (sUserAdds.Length > 5) iSB.AppendFormat("USER ADD", Environment.NewLine + "ADD USE FOR {0}", sUserAdds.Substring(5));
            if (sUserReplaces.Length > 5) iSB.AppendFormat("USER REPLACE", Environment.NewLine + "REPLACE USE FOR {0}", sUserReplaces.Substring(5));
            if (sUserDrops.Length > 2) iSB.AppendFormat("USER DROP", Environment.NewLine + "DROP USE FOR {0}", sUserDrops.Substring(2));

            // Rolling back to the checkpoint removes the bare ALTER header when nothing followed
            // it; otherwise the delimiter closes the statement.
            if (iSB.BuiltScriptList.Count == iListLen)
                iSB.Rollback(iPos);
            else
                iSB.Append(StatementDelimiter);

            // Comment output is added apart from the ALTER, so a change to the remarks alone still
            // produces a script.
            if (NonEqualRemarks())
                iSB.Append(PrintComment(iSB));

            return iSB.BuiltScript;
        }

        protected override string ScriptCreate_UDB(IScriptBuilder iSB)
        {
            CNS2TrustedContext_LUW tcTarget = (CNS2TrustedContext_LUW)GetTarget(iSB.Direction);
            // The create path uses only the target; if it is absent nothing is scripted.
            if (tcTarget == null) return string.Empty;
            iSB.AppendFormat("HEADER", "CREATE TRUSTED CONTEXT {0}\r\nBASED UPON CONNECTION USING SYSTEM AUTHID {1}",
                tcTarget.NameQuoted, Quote(tcTarget.AuthorizationName));

            string sAttrs = "";
            foreach (CNS2TrustedContext_LUW.CNS2TrustedContextAttribute attr in tcTarget.Attributes)
            {
                // Unlike the ALTER path, names and values are upper-cased here, and an
                // Authenticate value adds WITH ENCRYPTION.
                sAttrs += string.Format(",{0}  {1} '{2}'{3}", Environment.NewLine,
                    attr.Name.ToUpper(), attr.Value.ToUpper(), string.IsNullOrEmpty(attr.Authenticate) ?
                    "" : string.Format(" WITH ENCRYPTION '{0}'", attr.Authenticate));
            }
            if (sAttrs.Length >= 5)
                iSB.Append(string.Format("{0}ATTRIBUTES ({1})", Environment.NewLine,sAttrs.Substring(5)));

            // With no default role the format string has no placeholder, so the quoted role
            // argument is ignored.
            iSB.AppendFormat(Environment.NewLine + "DEFAULT ROLE", Environment.NewLine +
                (string.IsNullOrEmpty(tcTarget.DefaultRole) ? "NO DEFAULT ROLE" : "DEFAULT ROLE {0}"), Quote(tcTarget.DefaultRole));
            iSB.Append(Environment.NewLine + (tcTarget.Enable ? "ENABLE" : "DISABLE"));

            string sUses = "";
            foreach (CNS2TrustedContext_LUW.CNS2TrustedContectUser user in tcTarget.Users)
            {
                sUses += "," + Environment.NewLine + "  " + (user.AuthID == "PUBLIC" ? "PUBLIC" : Quote(user.AuthID));
                if (!string.IsNullOrEmpty(user.Role)) sUses += string.Format(" ROLE {0}", user.Role);
                sUses += string.Format(" WITH{0} AUTHENTICATION", user.Authenticate ? "" : "OUT");
            }
            // Substring(5) drops the comma, newline and indent in front of the first user.
            if(sUses.Length>4) iSB.AppendFormat("USERS", "{0}WITH USE FOR {1}",Environment.NewLine, sUses.Substring(5));

            iSB.Append(StatementDelimiter);
            // When the target has comments, a COMMIT is scripted between the CREATE statement and
            // the comment output.
            if (!String.IsNullOrEmpty(tcTarget.Comments)) iSB.Append("COMMIT" + StatementDelimiter);
            iSB.Append(PrintComment(iSB));
            // Permissions are scripted after the object except in partial generation mode.
            if (iSB.GenerationMode != ScriptGenerationMode.Partial)
                ScriptPermissions(iSB, true, false);
            return iSB.BuiltScript;
        }
        #endregion
    }
}
