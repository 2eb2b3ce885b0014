/*
 * Builds DB2 scripts for an alias pair. These are create statements for UDB and z/OS targets, a
 * drop statement, a COMMENT ON statement for UDB aliases, and an alter that only rewrites
 * comments, labels and permissions. Every script method takes the direction from the
 * IScriptBuilder and resets the builder first. Each returns the built text, or an empty string
 * when the node it needs is missing. Any change to this pair alone is treated as needing
 * recreation. Sync messages add a check on the target's references after the base messages.
 */
using System;
using System.Collections.Generic;

using DorleRia.Schema.Common.PlInterfaces;

using IBM.Data.DB2;

namespace DorleRia.Schema.DB2.DBModel
{
    public class CNS2PairAlias : CNS2TopPair<CNS2Alias, CNS2PairSchema>
    {
        /// <summary>
        /// Block names passed to the script builder. The create methods here use Alias, Comment and
        /// Label.
        /// </summary>
        private enum BlockInd
        {
            SetSQLID = 0,
            SetSchema,
            Alias,
            Comment,
            Label,
            ResetSQLID,
            ResetSchema
        }

        protected override string ScriptCreate_UDB(IScriptBuilder iSB)
        {
            iSB.InitBuilder();
           
            // The target node is the one being created for the builder's direction. The cast
            // assumes it is a UDB alias.
            CNS2Alias_UDB nsAliasUDB = (CNS2Alias_UDB)GetTarget(iSB.Direction);
            if (null == nsAliasUDB)
            {
                return string.Empty;
            }
            string sSchemaName = nsAliasUDB.FullID.SchemaName;

            // Placeholders are {0} the PUBLIC prefix, {1} the schema, {2} the alias name, {3} the
            // MODULE or SEQUENCE keyword, {4} the target owner, {5} the target name and {6} the
            // statement delimiter.
            string strFormat = "CREATE {0}ALIAS {1}.{2}\r\n  FOR {3}{4}.{5}{6}";
            if (MeetsRequirementsForUsingCreateOrReplace(iSB))
            {
                strFormat = "CREATE OR REPLACE {0}ALIAS {1}.{2}\r\n  FOR {3}{4}.{5}{6}";
            }
            string sOwner = string.Empty;

            // With no target object, both owner and target name become empty strings, and these
            // are still passed through Quote.
            sOwner = nsAliasUDB.Target == null ? string.Empty : nsAliasUDB.Target.Owner;
            
            string sPublicPrefix = string.Empty;
            // An alias in schema SYSPUBLIC is written as CREATE PUBLIC ALIAS.
            if (sSchemaName == "SYSPUBLIC")
            {
                sPublicPrefix = "PUBLIC ";
            }

            string sObjTypePrefix = string.Empty;
            // AliasType M and S choose the module and sequence forms; any other value gives a
            // plain alias. Example: alias S1 in SYSPUBLIC of type S targeting OWN.SEQ gives CREATE
            // PUBLIC ALIAS with the quoted SYSPUBLIC.S1, then FOR SEQUENCE with the quoted
            // OWN.SEQ, then the delimiter.
            if (nsAliasUDB.AliasType == "M")
            {
                sObjTypePrefix = "MODULE ";
            }
            else if (nsAliasUDB.AliasType == "S")
            {
                sObjTypePrefix = "SEQUENCE ";
            }

            //Sequences and modules are designated to be mapped between UDB and ZOS aliases. All other aliases are not. 
            //Can be ZOS to no mapping.
            //So if target alias is ZOS, it points to database modules and sequences. These primitive mappings exists, 
            //as well as systems ones, but unsupported at the moment by DB2 TP (for example, XDMS tables).
            
            //Having no such primitive mappings it might be necessary to distinguish sequences and modules in ZOS aliases.

            //Also, optionally fully qualified name may be used (it is what specified by the user in source alias statement)
            //instead of three parts one.


            string sTargetTableName = nsAliasUDB.Target == null ? string.Empty : nsAliasUDB.Target.Name;
            
            
            iSB.AppendFormat(BlockInd.Alias.ToString(),
                             strFormat,
                             sPublicPrefix,
                             Quote(sSchemaName),
                             Quote(nsAliasUDB.Name),
                             sObjTypePrefix,
                             Quote(sOwner),
                             Quote(sTargetTableName),
                             StatementDelimiter);

            iSB.Append(BlockInd.Comment.ToString(), PrintUDBComment(iSB));

            return iSB.BuiltScript;
        }

        protected override string ScriptCreate_ZOS(IScriptBuilder iSB)
        {
            iSB.InitBuilder();

            CNS2Alias_ZOS nsAliasZOS = (CNS2Alias_ZOS)GetTarget(iSB.Direction);
            if (null == nsAliasZOS)
            {
                return string.Empty;
            }
            string sSchemaName = nsAliasZOS.FullID.SchemaName;
            // The alias name comes already quoted from the node, while schema, owner and target
            // name go through Quote. A non-empty location is written before the owner, followed by
            // a dot.
            string sQuotedAliasName = nsAliasZOS.NameQuoted;

            iSB.AppendFormat(BlockInd.Alias.ToString(),
                             "CREATE ALIAS {0}.{1}\r\n  FOR {2}{3}.{4}{5}",
                             Quote(sSchemaName),
                             sQuotedAliasName,
                             string.IsNullOrEmpty(nsAliasZOS.Location) ? string.Empty : nsAliasZOS.Location + ".",
                             Quote(nsAliasZOS.Target.Owner),
                             Quote(nsAliasZOS.Target.Name),
                             StatementDelimiter);

            iSB.Append(BlockInd.Comment.ToString(), PrintComment(iSB));
            // z/OS creates also emit a label block after the comment block.
            iSB.Append(BlockInd.Label.ToString(), PrintLabel(iSB));

            return iSB.BuiltScript;
        }

        public override string ScriptAlter(IScriptBuilder iSB)
        {
            iSB.InitBuilder();

            if (GetTarget(iSB.Direction) == null)
            {
                return string.Empty;
            }

            // Alter writes nothing unless both sides exist.
            if (NodeFirst == null || NodeSecond == null)
            {
                return string.Empty;
            }

            // Comments are compared only when the ignore-comments setting is off. The UDB COMMENT
            // ON form is used only when both servers are UDB.
            if (false == RootManager.PLSettings.GetBoolean(PlOptionIdx.RO_IgnoreComments))
            {
                if (NodeFirst.Comments != NodeSecond.Comments)
                {
                    if (PairServType == PairServerTypeInd.BothUDB)
                    {
                        iSB.Append(PrintUDBComment(iSB));
                    }
                    else
                    {
                        iSB.Append(PrintComment(iSB));
                    }
                }
            }

            // Labels are scripted only between two z/OS nodes, and only while labels are not
            // ignored.
            if ((PairServType == PairServerTypeInd.BothZOS) &&
                (false == RootManager.PLSettings.GetBoolean(PlOptionIdx.RO_IgnoreiSeriesLabels)) &&
                (((ILabeled)NodeFirst).Label != ((ILabeled)NodeSecond).Label) )
            {
                iSB.Append(PrintLabel(iSB));
            }
            ScriptPermissions(iSB, true, true);

            return iSB.BuiltScript;
        }
        
        /// <summary>
        /// Returns null, so nothing is appended, when there is no target. It also returns null when
        /// the target comment is empty and either the mode is Alter or the source has no comment.
        /// Outside Alter, an empty target comment with a non-empty source comment still produces
        /// COMMENT ... IS ''.
        /// </summary>
        private string PrintUDBComment(IScriptBuilder iSB)
        {
            CNS2Alias_UDB nsAliasUDB_Source = (CNS2Alias_UDB)GetSource(iSB.Direction);
            CNS2Alias_UDB nsAliasUDB_Target = (CNS2Alias_UDB)GetTarget(iSB.Direction);

            if (nsAliasUDB_Target == null)
            {
                return null;
            }

            if (string.IsNullOrEmpty(nsAliasUDB_Target.Comments))
            {
                //Don't script empty comments
                if ((iSB.GenerationMode == ScriptGenerationMode.Alter) ||
                    ((iSB.GenerationMode != ScriptGenerationMode.Alter) &&
                     ((nsAliasUDB_Source == null) || string.IsNullOrEmpty(nsAliasUDB_Source.Comments))))
                {
                    return null;
                }
            }

            string sSchemaName = nsAliasUDB_Target.FullID.SchemaName;

            // A RenameNodeTo modifier replaces the alias name in the statement.
            string newName = (string)iSB.GetModifier(ScriptModifier.RenameNodeTo) ?? nsAliasUDB_Target.Name;

            string strPublic = string.Empty;
            if (sSchemaName == "SYSPUBLIC")
            {
                strPublic = "PUBLIC ";
            }

            string strObjectType = string.Empty;
            if (nsAliasUDB_Target.AliasType == "M")
            {
                strObjectType = "FOR MODULE ";
            }
            else if (nsAliasUDB_Target.AliasType == "S")
            {
                strObjectType = "FOR SEQUENCE ";
            }


            // Single quotes in the comment text are doubled for the SQL literal, so it's becomes
            // it''s.
            string[] commentParams = {
                                         strPublic,
                                         sSchemaName != null ? Quote(sSchemaName) + "." : string.Empty,
                                         Quote(newName),
                                         strObjectType,
                                         nsAliasUDB_Target.Comments != null ? nsAliasUDB_Target.Comments.Replace("'", "''") : string.Empty
                                     };

            // When comments are ignored and the mode is not Alter, the source comment replaces the
            // target's only if the source has one and the pair needs recreation. Otherwise no
            // comment statement is written.
            if (RootManager.PLSettings.GetBoolean(PlOptionIdx.RO_IgnoreComments) &&
                (iSB.GenerationMode != ScriptGenerationMode.Alter))
            {
                if ((nsAliasUDB_Source != null) && (nsAliasUDB_Source.Comments != null) && RecreateNeedToAlter(iSB.Direction))
                {
                    commentParams[4] = nsAliasUDB_Source.Comments.Replace("'", "''");
                }
                else
                {
                    //Don't script comments when COMPARE_IGNORE_COMMENTS is specified.
                    return null;
                }
            }

            // Example: a public module alias M1 with comment a gives COMMENT ON PUBLIC ALIAS, the
            // quoted SYSPUBLIC.M1, FOR MODULE IS 'a', then the delimiter.
            string retVal = string.Format("COMMENT ON {0}ALIAS {1}{2} {3}IS '{4}'", commentParams);
            return retVal + StatementDelimiter;
        }

        public override string ScriptDrop(IScriptBuilder iSB)
        {
            iSB.InitBuilder();

            // Drop works on the source node. The schema comes from its parent schema, and the
            // schema prefix is left out when there is no parent schema.
            CNS2Alias nsAlias = GetSource(iSB.Direction);
            if (null == nsAlias)
            {
                return string.Empty;
            }
            string sSchemaName = nsAlias.ParentSchema != null ? nsAlias.ParentSchema.Name : null;

            string DropName;
            if (iSB.IsModifierPresent(ScriptModifier.RenameNodeTo))
            {
                // A RenameNodeTo modifier, when present, gives the name to drop instead of the
                // node's own name.
                DropName = iSB.GetModifier(ScriptModifier.RenameNodeTo).ToString();
            }
            else
            {
                DropName = nsAlias.Name;
            }
            
            string strPublic = string.Empty;
            if (sSchemaName == "SYSPUBLIC")
            {
                strPublic = "PUBLIC ";
            }
        
            string strObjectType = string.Empty;
            // In DROP the object keyword follows the name, for example DROP ALIAS with the quoted
            // schema and name, then FOR SEQUENCE.
            if (nsAlias.AliasType == "M")
            {
                strObjectType = " FOR MODULE";
            }
            else if (nsAlias.AliasType == "S")
            {
                strObjectType = " FOR SEQUENCE";
            }

            iSB.Append(string.Format("DROP {0}ALIAS {1}{2}{3}{4}",
                                     strPublic,
                                     sSchemaName != null ? Quote(sSchemaName) + "." : string.Empty,
                                     Quote(DropName),
                                     strObjectType,
                                     StatementDelimiter));
            return iSB.BuiltScript;
        }

        public override ICNSItemsList GetItems()
        {
            // The item list adds the alias's outgoing and incoming references to the base items.
            ICNSItemsList retVal = base.GetItems();

            retVal.Add(ReferencesTo);
            retVal.Add(ReferencedBy);

            return retVal;
        }        

        public override SQLObject ItemType
        {
            get { return SQLObject.Alias; }
        }
        public override bool RecreateNeedToAlter(bool bDirection)
        {
            // Only this pair's own status counts, not its children's. Any change at all means
            // recreation.
            if (GetCompareStatusCurrentOnly() == CompareStatus.NotChanged)
            {
                return false;
            }

            return true;
        }

        protected override void AddSyncMessages(bool bDirection, List<ICNSSyncMessage> lMessages)
        {
            base.AddSyncMessages(bDirection, lMessages);
            // After the base messages, the target's references are checked under the
            // RefToOtherSchema id.
            AddSyncMsg(bDirection, DB2SyncMsgId.RefToOtherSchema, ref lMessages);
        }
    }
}
