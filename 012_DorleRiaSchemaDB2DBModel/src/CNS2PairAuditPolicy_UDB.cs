/*
 * Scripts DB2 UDB audit policies. Create writes the full CATEGORIES and ERROR TYPE clauses of the
 * target policy. Alter either falls back to recreation, or writes an ALTER AUDIT POLICY with only
 * the categories and error type that differ. Both methods build the category list as
 * comma-prefixed lines and strip the first prefix before upper-casing.
 */
using System;
using System.Collections.Generic;

using DorleRia.Schema.Common.PlInterfaces;

using IBM.Data.DB2;


namespace DorleRia.Schema.DB2.DBModel
{
    public class CNS2PairAuditPolicy_UDB : CNS2TopPair<CNS2AuditPolicy_UDB, CNS2PairDatabase>
    {
        public override SQLObject ItemType
        {
            get { return SQLObject.AuditPolicy; }
        }

        protected override string ScriptCreate_UDB(IScriptBuilder iSB)
        {
            CNS2AuditPolicy_UDB authorization = GetTarget(iSB.Direction);
            if (null == authorization)
            {
                return string.Empty;
            }

            iSB.AppendFormat("HEADER", "CREATE AUDIT POLICY {0}", authorization.NameQuoted);
            
            string categoriesClause = "";
            // ALL gives one ALL STATUS clause. Otherwise each category is listed, skipping status
            // None unless the category is Execute with data enabled. Example: Execute with status
            // None and ExecuteWithData true gives EXECUTE WITH DATA STATUS NONE after
            // upper-casing.
            if (authorization.All)
            {
                categoriesClause += string.Format("," + Environment.NewLine + "  ALL STATUS {0}", authorization.StatusAudit);
            }
            else
            {
                foreach (KeyValuePair<CNS2AuditPolicy_UDB.Categories, CNS2AuditPolicy_UDB.Statuses> kvp in authorization.CategoriesDictionary)
                {
                    if ((kvp.Value == CNS2AuditPolicy_UDB.Statuses.None) &&
                        (kvp.Key != CNS2AuditPolicy_UDB.Categories.Execute || authorization.ExecuteWithData == false))
                    {
                        continue;
                    }

                    categoriesClause += string.Format("," + Environment.NewLine + "  {0}{2} STATUS {1}",
                        kvp.Key, kvp.Value,
                        kvp.Key == CNS2AuditPolicy_UDB.Categories.Execute
                            ? string.Format(" WITH{0} DATA", authorization.ExecuteWithData ? "" : "OUT")
                            : "");
                }
            }
            // With no category written, every category has status None, so ALL STATUS NONE is used.
            if (categoriesClause.Length == 0)
            {
                categoriesClause = string.Format("," + Environment.NewLine + "  ALL STATUS {0}", CNS2AuditPolicy_UDB.Statuses.None);
            }
            // Substring(5) removes the leading comma, the newline and two spaces, assuming NewLine
            // is two characters.
            iSB.AppendFormat("CATEGORIES", Environment.NewLine + "CATEGORIES {0}", categoriesClause.Substring(5).ToUpper());

            // The error type is always written, as AUDIT or NORMAL.
            iSB.AppendFormat("ERROR TYPE", Environment.NewLine + "ERROR TYPE {0}", authorization.ErrorTypeIsAudit ? "AUDIT" : "NORMAL");
            
            iSB.Append(StatementDelimiter);

            iSB.Append(PrintComment(iSB));
            if (iSB.GenerationMode != ScriptGenerationMode.Alter)
            {
                ScriptPermissions(iSB, true, false);
            }
            return iSB.BuiltScript;
        }

        public override string ScriptAlter(IScriptBuilder iSB)
        {
            if (RecreateNeedToAlter(iSB.Direction))
            {
                // A change that needs recreation is scripted through ScriptAlterThroughRecreation
                // instead of ALTER.
                return ScriptAlterThroughRecreation(iSB);
            }

            iSB.InitBuilder();

            if (NodeFirst == null || NodeSecond == null)
            {
                return string.Empty;
            }

            CNS2AuditPolicy_UDB source = GetSource(iSB.Direction);
            CNS2AuditPolicy_UDB target = GetTarget(iSB.Direction);

            // No alter is written when either policy is a phantom.
            if (source.Phantom || target.Phantom)
            {
                return string.Empty;
            }

            // The checkpoint and the entry count taken after the header let the header be removed
            // again if no clause follows it.
            int checkpoint = iSB.Checkpoint();

            iSB.Append("ALTER HEADER", string.Format("ALTER AUDIT POLICY {0}", source.NameQuoted));
            int headersCount = iSB.BuiltScriptList.Count;

            string categoriesClause = "";
            if (target.All)
            {
                categoriesClause += string.Format("," + Environment.NewLine + "  ALL STATUS {0}", target.StatusAudit);
            }
            else
            {
                // Categories are walked by the source's keys and looked up in the target, so both
                // dictionaries need the same keys. A category is written with the target status
                // when its status differs, or for Execute when the data option differs.
                foreach (CNS2AuditPolicy_UDB.Categories category in source.CategoriesDictionary.Keys)
                {
                    if (source.CategoriesDictionary[category] == target.CategoriesDictionary[category] &&
                        (category != CNS2AuditPolicy_UDB.Categories.Execute || source.ExecuteWithData == target.ExecuteWithData))
                    {
                        continue;
                    }

                    categoriesClause += string.Format("," + Environment.NewLine + "  {0}{2} STATUS {1}",
                        category, target.CategoriesDictionary[category],
                        category == CNS2AuditPolicy_UDB.Categories.Execute
                            ? string.Format(" WITH{0} DATA", target.ExecuteWithData ? "" : "OUT")
                            : "");
                }
            }
            // A length above 5 means at least one clause remains once the prefix is removed.
            if (categoriesClause.Length > 5)
            {
                iSB.AppendFormat("CATEGORIES", Environment.NewLine + "CATEGORIES {0}", categoriesClause.Substring(5).ToUpper());
            }

            if (source.ErrorTypeIsAudit != target.ErrorTypeIsAudit)
            {
                iSB.AppendFormat("ERREOR TYPE", Environment.NewLine + "ERROR TYPE {0}",
                                  target.ErrorTypeIsAudit ? "AUDIT" : "NORMAL");
            }

            // With no entry added after the header, the rollback removes the ALTER header;
            // otherwise the statement is closed with the delimiter.
            if (iSB.BuiltScriptList.Count == headersCount)
            {
                iSB.Rollback(checkpoint);
            }
            else
            {
                iSB.Append(StatementDelimiter);
            }

            // A comment change is scripted even when nothing else in the policy changed.
            if (NonEqualRemarks())
            {
                iSB.Append(PrintComment(iSB));
            }

            return iSB.BuiltScript;
        }
    }
}
