/*
 * Generates DB2 for z/OS scripts for a compared trusted context: an ALTER from the
 * source-to-target differences and a CREATE from the target, with the direction on the script
 * builder choosing which side is which. The ALTER appends its header after a checkpoint, then the
 * changed single options, attribute additions and removals, and ADD, REPLACE and DROP USE FOR
 * lists; if the header is still the last entry at the end, it is rolled back. Users are matched on
 * a key of authorization ID and profile flag, while PUBLIC access is tracked apart from the user
 * list through the AllowPublic and WithAuthentication flags.
 */
namespace DorleRia.Schema.DB2.DBModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using DorleRia.Schema.Common;
    using DorleRia.Schema.Common.PlInterfaces;
    using DorleRia.Schema.Common.Pl;

    /// <summary>
    /// Trusted Context for Z/OS servers.
    /// </summary>
    public class CNS2PairTrustedContext_ZOS : CNS2PairTrustedContext
    {
        #region Scripting
        public override string ScriptAlter(IScriptBuilder iSB)
        {
            // When the base decides the change needs recreation, that path produces the whole
            // script and nothing below runs.
            if (RecreateNeedToAlter(iSB.Direction))
                return ScriptAlterThroughRecreation(iSB);

            iSB.InitBuilder();

            // Both sides must exist to compare; otherwise an empty string follows the reset of the
            // builder.
            if (NodeFirst == null || NodeSecond == null) return string.Empty;

            CNS2TrustedContext_ZOS tcSource = (CNS2TrustedContext_ZOS)GetSource(iSB.Direction);
            CNS2TrustedContext_ZOS tcTarget = (CNS2TrustedContext_ZOS)GetTarget(iSB.Direction);

            if (tcSource.Phantom || tcTarget.Phantom) return string.Empty;

            int iPos = iSB.Checkpoint();
            // The header text is kept in a variable so that the end of the method can tell whether
            // anything was appended after it.
            string sAlter = $"ALTER TRUSTED CONTEXT {tcSource.NameQuoted}";
            iSB.Append("ALTER HEADER", sAlter);

            string sFirstClause = "";

            if (tcSource.AuthorizationName != tcTarget.AuthorizationName)
                sFirstClause += string.Format(Environment.NewLine + "  SYSTEM AUTHID {0}", tcTarget.AuthorizationName);

            // A change in either the default role or the object-owner option rescripts the whole
            // role clause, because the owner option is written after DEFAULT ROLE; with no default
            // role only NO DEFAULT ROLE is written and the extra format argument is unused.
            if (tcSource.DefaultRole != tcTarget.DefaultRole || tcSource.WithRoleAsObjectOwner != tcTarget.WithRoleAsObjectOwner)
            {
                sFirstClause += string.IsNullOrEmpty(tcTarget.DefaultRole)
                    ? string.Format($"{Environment.NewLine}  NO DEFAULT ROLE", tcTarget.AuthorizationName)
                    : $"{Environment.NewLine}  DEFAULT ROLE {tcTarget.DefaultRole}{Environment.NewLine}  {(tcTarget.WithRoleAsObjectOwner ? "WITH ROLE AS OBJECT OWNER AND QUALIFIER" : "WITHOUT ROLE AS OBJECT OWNER")}";
            }

            if (tcSource.Enable != tcTarget.Enable)
                sFirstClause += $"{Environment.NewLine}  {(tcTarget.Enable ? "ENABLE" : "DISABLE")}";

            if (tcSource.DefaultSecurityLabel != tcTarget.DefaultSecurityLabel)
                sFirstClause += Environment.NewLine + $"  " + (string.IsNullOrEmpty(tcTarget.DefaultSecurityLabel) ? "NO DEFAULT SECURITY LABEL" : $"DEFAULT SECURITY LABEL {Quote(tcTarget.DefaultSecurityLabel)}");

            if (tcSource.AttributesEncription != tcTarget.AttributesEncription)
                sFirstClause += $"{Environment.NewLine}  ATTRIBUTES (ENCRYPTION '{tcTarget.AttributesEncription}')";

            // The first option needs no leading newline and indent, so Substring(4) removes those
            // four characters (with a \r\n newline) and the options follow ALTER on its line.
            if (!string.IsNullOrEmpty(sFirstClause))
            {
                iSB.Append($"{Environment.NewLine}ALTER ");
                iSB.Append(sFirstClause.Substring(4));
            }

            string sDropThenAddClause = "";

            // Add Attributes
            foreach (CNS2TrustedContext_ZOS.CNS2TrustedContextAttribute attr in tcTarget.Attributes)
            {
                if (attr.Name == "ENCRYPTION" || tcSource.Attributes.Contains(attr))
                    continue;
                // Each entry gets a leading newline and indent and a trailing comma; for example
                // "\r\n  A 'x',\r\n  B 'y'," becomes "A 'x',\r\n  B 'y'" after Substring(4, Length
                // - 5).
                sDropThenAddClause += $"{Environment.NewLine}  {attr.Name} '{attr.Value}',";
            }

            if (!string.IsNullOrEmpty(sDropThenAddClause))
            {
                // Attribute entries are comma separated; the first newline and indent and the
                // trailing comma are removed.
                sDropThenAddClause = $"{Environment.NewLine}ADD ATTRIBUTES ({sDropThenAddClause.Substring(4, sDropThenAddClause.Length - 5)})";
                iSB.Append(sDropThenAddClause);
            }

            // Drop Attributes
            sDropThenAddClause = "";
            foreach (CNS2TrustedContext_ZOS.CNS2TrustedContextAttribute attr in tcSource.Attributes)
            {
                // Source attributes missing from the target, compared with the attribute's
                // equality, are dropped; a changed value therefore shows up both as an add and as
                // a drop.
                if (attr.Name == "ENCRYPTION" || tcTarget.Attributes.Contains(attr))
                    continue;
                sDropThenAddClause += $"{Environment.NewLine}  {attr.Name} '{attr.Value}',";
            }

            if (!string.IsNullOrEmpty(sDropThenAddClause))
            {
                sDropThenAddClause = $"{Environment.NewLine}DROP ATTRIBUTES ({sDropThenAddClause.Substring(4, sDropThenAddClause.Length - 5)})";
                iSB.Append(sDropThenAddClause);
            }

            // USE uses filtered by PairCollector
            var userPairs = PairCollector.CollectPairs(tcSource.Users, tcTarget.Users, o => o.AuthId + o.UseProfile, (o1, o2) => new { Left = o1, Right = o2 });

            // Drop 
            IEnumerable<string> dropUseFor = userPairs.Where(o => o.Right == null).Select(o => o.Left.GetName(Quote));
            // PUBLIC is dropped only when the source allowed it and the target no longer does.
            if (tcSource.AllowPublic && !tcTarget.AllowPublic)
                dropUseFor = dropUseFor.Concat(new string[] { "PUBLIC" });

            // Add 
            IEnumerable<string> addUseFor = userPairs.Where(o => o.Left == null).Select(o => o.Right.ScriptCreate(Quote));
            if (!tcSource.AllowPublic && tcTarget.AllowPublic)
            {
                var add = $"PUBLIC WITH{(tcTarget.WithAuthentication ? "" : "OUT")} AUTHENTICATION";
                addUseFor = addUseFor.Concat(new string[] { add });
            }

            // Replace 
            IEnumerable<string> replaceUseFor = userPairs.Where(o => o.Left != null && o.Right != null && !o.Left.Equals(o.Right)).Select(o => o.Right.ScriptCreate(Quote));
            // When both sides allow PUBLIC, only a change of the authentication setting needs a
            // REPLACE entry.
            if (tcSource.AllowPublic && tcTarget.AllowPublic)
            {
                if (tcSource.WithAuthentication != tcTarget.WithAuthentication)
                {
                    var replace = $"PUBLIC WITH{(tcTarget.WithAuthentication ? "" : "OUT")} AUTHENTICATION";
                    replaceUseFor = replaceUseFor.Concat(new string[] { replace });
                }
            }

            // The lists are scripted in the order ADD, REPLACE, DROP, with entries joined by a
            // comma and a newline with deeper indent.
            if (addUseFor.Any())
                iSB.Append("\r\n  ADD USE FOR " + string.Join(",\r\n    ", addUseFor.ToArray()));

            if (replaceUseFor.Any())
                iSB.Append("\r\n  REPLACE USE FOR " + string.Join(",\r\n    ", replaceUseFor.ToArray()));

            if (dropUseFor.Any())
                iSB.Append("\r\n  DROP USE FOR " + string.Join(",\r\n    ", dropUseFor.ToArray()));

            // If the header is still the last entry, no clause was appended, so rolling back to
            // the checkpoint removes it; otherwise the delimiter ends the statement.
            if (iSB.BuiltScriptList[iSB.BuiltScriptList.Count - 1] == sAlter)
                iSB.Rollback(iPos);
            else
                iSB.Append(StatementDelimiter);

            // Comment output is separate from the ALTER, so a change to the remarks alone still
            // yields a script.
            if (NonEqualRemarks())
                iSB.Append(PrintComment(iSB));

            return iSB.BuiltScript;
        }

        protected override string ScriptCreate_ZOS(IScriptBuilder iSB)
        {
            iSB.InitBuilder();
            CNS2TrustedContext_ZOS tcTarget = (CNS2TrustedContext_ZOS)GetTarget(iSB.Direction);
            if (tcTarget == null) return string.Empty;

            iSB.Append($"CREATE TRUSTED CONTEXT {tcTarget.NameQuoted}\r\nBASED UPON CONNECTION USING SYSTEM AUTHID {Quote(tcTarget.AuthorizationName)}");

            // With a default role, the object-owner option follows it; without one, only NO
            // DEFAULT ROLE is written.
            if (string.IsNullOrEmpty(tcTarget.DefaultRole))
                iSB.Append($"{Environment.NewLine}NO DEFAULT ROLE");
            else
            {
                iSB.Append($"{Environment.NewLine}DEFAULT ROLE {Quote(tcTarget.DefaultRole)}");
                iSB.Append($"{Environment.NewLine}{(tcTarget.WithRoleAsObjectOwner ? "WITH ROLE AS OBJECT OWNER AND QUALIFIER" : "WITHOUT ROLE AS OBJECT OWNER")}");
            }

            iSB.Append(Environment.NewLine + (tcTarget.Enable ? "ENABLE" : "DISABLE"));
            // The security label clause is always present, either naming the quoted label or as NO
            // DEFAULT SECURITY LABEL.
            iSB.Append($"{Environment.NewLine}{(!string.IsNullOrEmpty(tcTarget.DefaultSecurityLabel) ? $"DEFAULT SECURITY LABEL {Quote(tcTarget.DefaultSecurityLabel)}" : "NO DEFAULT SECURITY LABEL")}");

            string sAttrs = "";
            foreach (CNS2TrustedContext_ZOS.CNS2TrustedContextAttribute attr in tcTarget.Attributes)
            {
                // Names and values are upper-cased; each entry has a leading newline and indent
                // and a trailing comma, which are trimmed below when any entry exists.
                sAttrs += $"{Environment.NewLine}  {attr.Name.ToUpper()} '{attr.Value.ToUpper()}',";
            }
            if (sAttrs.Length > 0)
                sAttrs = sAttrs.Substring(4, sAttrs.Length - 5);
            // The ATTRIBUTES clause is written even with no attributes, then with empty
            // parentheses.
            iSB.Append($"{Environment.NewLine}ATTRIBUTES ({sAttrs})");

            // WITH USE FOR is written only when PUBLIC is allowed or at least one user exists, so
            // the trim below always has an entry to work on.
            if (tcTarget.AllowPublic || tcTarget.Users.Count > 0)
            {
                iSB.Append($"{Environment.NewLine}WITH USE FOR ");
                string sUses = "";
                if (tcTarget.AllowPublic)
                {
                    sUses += $"{Environment.NewLine}  PUBLIC WITH{(tcTarget.WithAuthentication ? "" : "OUT")} AUTHENTICATION,";
                }
                foreach (CNS2TrustedContext_ZOS.CNS2TrustedContectUser user in tcTarget.Users)
                {
                    // A user flagged UseProfile is named through EXTERNAL SECURITY PROFILE, and
                    // the user's options string follows the name.
                    sUses += $"{Environment.NewLine}  {(user.UseProfile ? "EXTERNAL SECURITY PROFILE " + Quote(user.AuthId) : Quote(user.AuthId))} {user.GetUseOptionsString(Quote)},";
                }
                iSB.Append(sUses.Substring(4, sUses.Length - 5));
            }

            iSB.Append(StatementDelimiter);
            // Permissions follow the object except in partial generation mode.
            if (iSB.GenerationMode != ScriptGenerationMode.Partial)
                ScriptPermissions(iSB, true, false);
            return iSB.BuiltScript;
        }
        #endregion
    }
}
