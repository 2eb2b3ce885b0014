/*
 * Scripts a compared DB2 view pair. Create writes the view in named builder blocks: the stored
 * full text when present, otherwise a CREATE (OR REPLACE) VIEW built from typed-view clauses,
 * column list, body, check option and row movement, followed by scope statements, comments and
 * permissions. When ChangeBody is set, it rewrites the last script of the finished list. Alter
 * handles only comment, column comment and permission changes. Fill works out whether the two
 * bodies match and sorts the column options of both nodes in place, so ScriptCreate writes them in
 * that sorted order.
 */
using System;
using System.Collections;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.General.SysInterfaces;
using System.Diagnostics.CodeAnalysis;
using DorleRia.Schema.Common.Pl;
using System.Collections.Generic;
using System.Linq;


namespace DorleRia.Schema.DB2.DBModel
{
    [Serializable]
    public class CNS2PairView : CNS2PairWithColumns<CNS2View, CNS2PairSchema>
    {
        /// <summary>
        /// Names for the sections the builder holds; ScriptCreate tags each appended piece with one
        /// of these names as a string.
        /// </summary>
        private enum BlockInd
        {
            SetSQLID,
            SetSchema,
            SetPath,
            Header,
            RowType,
            OidCol_Super,
            ColOptionsBegin,
            ColOptions,
            ColOptionsEnd,
            ColumnsList,
            As,
            Body,
            CheckOption,
            RowMovement,
            End,
            Scope,
            Comment,
            ColumnsComment,
            ResetSQLID,
            ResetSchema
        }

        #region Properties
        /// <summary>
        /// Set by Fill from TextsCompare on the two bodies, and false when either node is missing.
        /// </summary>
        bool m_bBodiesEqual;
        #endregion
        #region ISyncScriptable Members

        /// <summary>
        /// Optional converter that ScriptCreate applies only to the last entry of the builder's
        /// script list.
        /// </summary>
        public override Converter<string, string> ChangeBody
        {
            get;
            set;
        }
        public override string ScriptCreate(IScriptBuilder iSB)
        {
            iSB.InitBuilder();
            var varT = GetTarget(iSB.Direction);
            if (varT == null)
                return String.Empty;
            var view_T = varT as CNS2View_UDB;
            var schemaT = varT.FullID.SchemaName;
            // When the pair is both created and dropped, a warning line comes before the
            // statement.
            if (WillCreated && WillDropped)
            {
                iSB.AppendLine("-- Warning: View create script may contain dropped or renamed columns and may require user modification");
            }
            // In SyncView mode, the register settings and SET PATH from the view's qualifier and
            // function path are written first.
            if (iSB.GenerationMode == ScriptGenerationMode.SyncView)
            {
                ScriptRegisters(iSB, varT.Qualifier);
                ScriptSETPATH(iSB, varT.FuncPath);
            }

            // With neither Body nor Text there is no view statement and no delimiter, but scope,
            // comments and permissions still follow.
            if (varT.Body != null || varT.Text != null)
            {
                // Stored text wins: the whole definition is reused after trimming and name
                // conversion, and every clause below is skipped.
                if (varT.Text != null)
                {
                    iSB.Append(BlockInd.Header.ToString(), ConvertNamesInText(CNSTextHelper.TrimBlanks(varT.Text), iSB.Direction));
                }
                else if (varT.Body != null)
                {
                    string createStatement = "CREATE VIEW";
                    if (MeetsRequirementsForUsingCreateOrReplace(iSB))
                    {
                        createStatement = "CREATE OR REPLACE VIEW";
                    }
                    iSB.AppendFormat(BlockInd.Header.ToString(), createStatement + " {0}.{1}", Quote(schemaT), varT.NameQuoted);

                    // Typed view: OF row type MODE DB2SQL, then either the root form with REF IS
                    // or the subview form with UNDER.
                    if (view_T != null && view_T.Type == CNS2View_UDB.TypeInd.Typed &&
                        view_T.RowType.Name != null) //TYPED VIEW
                    {
                        iSB.AppendFormat(BlockInd.RowType.ToString(), " OF {0}\r\n  MODE DB2SQL ",
                            view_T.RowType.ScriptFullName(schemaT, GetQuotingType()));

                        // Options are joined with a comma, line break and indent, so two options A
                        // and B give "A,\r\n    B".
                        string colsOpt = string.Empty;
                        if (view_T.ColumnOptions != null && view_T.ColumnOptions.Count > 0)
                        {
                            for (int i = 0; i < view_T.ColumnOptions.Count; i++)
                            {
                                if (i > 0)
                                    colsOpt += ",\r\n    ";
                                colsOpt += view_T.ColumnOptions[i].ScriptOptions(schemaT, GetQuotingType());
                            }
                        }
                        // For a root typed view, the REF IS clause is written only when the OID
                        // column exists and is not inherited, and column options are written only
                        // inside that clause's parentheses.
                        if (String.IsNullOrEmpty(view_T.Super.Name))
                        {
                            if (view_T.OidColumn != null && !view_T.OidColumn.Inherited)
                            {
                                iSB.AppendFormat(BlockInd.OidCol_Super.ToString()
                                    , "( REF IS {0} USER GENERATED{1}"
                                    , view_T.OidColumn.NameQuoted
                                    , view_T.OidUnchecked ? " UNCHECKED" : string.Empty
                                    );
                                if (!string.IsNullOrEmpty(colsOpt))
                                {
                                    iSB.Append(BlockInd.ColOptionsBegin.ToString(), ",\r\n");
                                    iSB.AppendFormat(BlockInd.ColOptions.ToString(), "{0}{1}", "    ", colsOpt);
                                }
                                iSB.Append(BlockInd.ColOptionsEnd.ToString()," )");
                            }
                        }
                        else
                        {
                            // Subview: UNDER the super view with INHERIT SELECT PRIVILEGES, and
                            // the column options follow in their own parentheses.
                            iSB.AppendFormat(BlockInd.OidCol_Super.ToString()
                                , "UNDER {0} INHERIT SELECT PRIVILEGES"
                                , view_T.Super.ScriptFullName(schemaT, GetQuotingType())
                                );
                            if (!string.IsNullOrEmpty(colsOpt))
                            {
                                iSB.Append(BlockInd.ColOptionsBegin.ToString(), " (\r\n");
                                iSB.AppendFormat(BlockInd.ColOptions.ToString(), "{0}{1}", "    ", colsOpt);
                                // The closing parenthesis is written only with column options, so
                                // the ColOptionsEnd and ColOptionsBegin blocks fit together.
                                iSB.Append(BlockInd.ColOptionsEnd.ToString()," )");
                            }
                        }
                    }
                    else
                    if (varT.ColumnsSpecifiedExplisitly && varT.Columns.Count > 0) // expicit list OF COLOMNS
                    {
                        iSB.AppendFormat(BlockInd.ColumnsList.ToString(), "\r\n{0}", PrintColumNamesList(iSB));
                    }

                    iSB.Append(BlockInd.As.ToString(), "\r\nAS\r\n");
                    
                    // SyncView writes the body unchanged; the other modes trim it and convert
                    // names for the direction.
                    if (iSB.GenerationMode == ScriptGenerationMode.SyncView)
                    {
                        iSB.Append(BlockInd.Body.ToString(), varT.Body);
                    }
                    else
                    {
                        iSB.Append(BlockInd.Body.ToString(), 
                            ConvertNamesInText(CNSTextHelper.TrimBlanks(varT.Body), iSB.Direction));
                    }
                    
                    if (varT.CheckOption != CNS2View.CheckOptionInd.NONE)
                    {
                        iSB.AppendFormat(BlockInd.CheckOption.ToString(), "\r\nWITH {0} CHECK OPTION", varT.CheckOption);
                    }

                    // A non-null view_T means a UDB view: it gets WITH ROW MOVEMENT or WITH NO ROW
                    // MOVEMENT unless AvoidWithRowMovement is set.
                    if (view_T != null && (!RootManager.PLSettings.GetBoolean(PlOptionIdx.AvoidWithRowMovement)))
                    {
                        iSB.AppendFormat(BlockInd.RowMovement.ToString(), "\r\nWITH {0}ROW MOVEMENT", view_T.RowMovement ? string.Empty : @"NO ");
                    }
                }
                iSB.Append(BlockInd.End.ToString(), StatementDelimiter);
            }
            // Each column option of a typed view that has a scope table becomes an ALTER COLUMN
            // ... ADD SCOPE clause, and all of them are joined into one ALTER VIEW statement
            // quoted by the QuotingForScript setting.
            if (view_T != null && view_T.Type == CNS2View_UDB.TypeInd.Typed && view_T.ColumnOptions != null)
            {
                var quote = (QuotingTypeInd)RootManager.PLSettings.GetOption(PlOptionIdx.QuotingForScript);
                string[] scopes = view_T.ColumnOptions
                    .Where(o => !string.IsNullOrEmpty(o.ScopeTable.Name))
                    .Select(o => "\r\n  ALTER COLUMN " + Quote(o.ColName) + " ADD SCOPE " + o.ScopeTable.ScriptFullName(quote))
                    .ToArray();
                if (scopes.Any())
                {
                    iSB.Append(BlockInd.Scope.ToString(), "ALTER VIEW " + Quote(view_T.FullID) + string.Concat(scopes) + StatementDelimiter);
                }
            }

            iSB.Append(BlockInd.Comment.ToString(), PrintComment(iSB));
            iSB.Append(BlockInd.ColumnsComment.ToString(), PrintColumnsComments(iSB));


            if (iSB.GenerationMode != ScriptGenerationMode.SyncView)
                ScriptPermissions(iSB, true, false);
            // The builder's script list is copied, its last entry is replaced by the converter's
            // output, and the builder is reset and refilled with a Checkpoint after each entry so
            // the entries stay separate. With three entries, only the third passes through
            // ChangeBody.
            if (ChangeBody != null)
            {
                var arscr = new string[iSB.BuiltScriptList.Count];
                var i = 0;
                foreach (var s in iSB.BuiltScriptList)
                {
                    arscr[i] = s;
                    i++;
                }
                i = i - 1;
                arscr[i] = ChangeBody(arscr[i]);
                iSB.InitBuilder();
                foreach (var s in arscr)
                {
                    iSB.Append(s);
                    iSB.Checkpoint();
                }
            }
            return iSB.BuiltScript;
        }

        public override string ScriptAlter(IScriptBuilder iSB)
        {
            iSB.InitBuilder();
            var varT = GetTarget(iSB.Direction);
            if (varT == null)
                return String.Empty;

            // Alter needs the view on both sides; comments are scripted only when the two comment
            // strings differ.
            if (NodeFirst == null || NodeSecond == null)
                return string.Empty;

            if (NodeFirst.Comments != NodeSecond.Comments)
                iSB.Append(PrintComment(iSB));

            var strColsComments = PrintAlterColumnsComments(iSB);
            // Column comments are appended only when some differ.
            if (strColsComments != string.Empty)
                iSB.Append(strColsComments);

            ScriptPermissions(iSB, true, true);
            return iSB.BuiltScript;
        }
        #endregion
        #region ICNSPair Members
        public override ICNSItemsList GetItems()
        {
            ICNSItemsList lst = base.GetItems();

            // Permissions are listed only when RetainComparedAuth is off; both reference lists are
            // always added.
            if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.RetainComparedAuth))
                ((IList)lst).Add(Permissions);

            ((IList)lst).Add(ReferencesTo);//physical reference
            ((IList)lst).Add(ReferencedBy);//logical reference
            return lst;
        }

        public override SQLObject ItemType
        {
            get
            {
                return SQLObject.VIEW;
            }

        }
        #endregion
        #region ICNSPair Members (Hierarchy)
        public override void Fill()
        {
            base.Fill();

            CNS2View viewF = NodeFirst;
            CNS2View viewS = NodeSecond;

            string bodyF = null;
            string bodyS = null;

            if (viewF != null)
                bodyF = viewF.Body;
            if (viewS != null)
                bodyS = viewS.Body;

            // The bodies are compared only when the view exists on both sides.
            if (viewF != null && viewS != null)
            {
                if (bodyF == null || bodyS == null)
                    m_bBodiesEqual = false;
                m_bBodiesEqual = TextsCompare(bodyF, bodyS);
            }
            else
                m_bBodiesEqual = false;

            // Sorting changes ColumnOptions on the nodes themselves, and ScriptCreate and the
            // scope statements then use that order.
            var vf = NodeFirst as CNS2View_UDB;
            var vs = NodeSecond as CNS2View_UDB;

            if (vf != null && vf.ColumnOptions != null)
            {
                vf.ColumnOptions.Sort();
            }
            if (vs != null && vs.ColumnOptions != null)
            {
                vs.ColumnOptions.Sort();
            }
        }
        #endregion ICNSPair Members
        protected override void AddSyncMessages(bool bDirection, List<ICNSSyncMessage> lMessages)
        {
            base.AddSyncMessages(bDirection, lMessages);
            // Adds the reference-to-other-schema and invalid-object messages on top of the base
            // messages.
            AddSyncMsg(bDirection, DB2SyncMsgId.RefToOtherSchema, ref lMessages);
            AddSyncMsg(bDirection, DB2SyncMsgId.Object_Invalid, ref lMessages);
        }
    }
}
