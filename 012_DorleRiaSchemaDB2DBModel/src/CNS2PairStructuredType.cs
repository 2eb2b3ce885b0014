/*
 * Generates DB2 DDL for a compared pair of structured user-defined types, a source node and a
 * target node, and decides whether a difference can be scripted as ALTER TYPE or needs the type
 * rebuilt. OnCreated creates the method pair collection; Fill and FillAttrs then build the method
 * and attribute sub-pairs that the scripting methods read through Methods and Columns.
 * ScriptCreate emits CREATE TYPE with attributes, options and method specifications. Outside
 * sync-only generation it then emits full routine creation and permissions. ScriptAlter hands off
 * to the base class whenever RecreateNeedToAlter reports a change that ALTER TYPE cannot express.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;



namespace DorleRia.Schema.DB2.DBModel
{
    public class CNS2PairStructuredType : CNS2PairWithColumns<CNS2StructuredType_UDB, CNS2PairSchema>
    {
        /// <summary>
        /// Names of the script blocks passed to the builder's Append. The declaration order matters
        /// because IsTypeOptionIgnored tests a range of ordinals from Comments to AttrRemarks.
        /// </summary>
        private enum BlockInd
        {
            SetSQLID,  // 0
            SetSchema,  // 1
            Header,
            Under,
            As,
            _afterColumnsDefinition,
            Instantiable,
            InlineLength,
            Final,
            ModeDB2SQL,
            WithFunctionAccess,
            RefUsing,
            _beforeMethodsSpecificationsDefinition,
            _afterMethodsSpecificationsDefinition,
            End,
            Comments,
            AttrRemarks,
            ResetSQLID,
            ResetSchema
        }


        #region Collections of sub-pairs

        /// <summary>
        /// Shared empty collection used by FillAttrs in place of a missing side, so its loops run
        /// zero times instead of needing null checks.
        /// </summary>
        static readonly NodeCollection m_inodescollectionStub = new NodeCollection();

        /// <summary>
        /// Created in OnCreated, so it stays null until that runs.
        /// </summary>
        private PairCollection m_icnsopaircolMethods;
        public PairCollection Methods
        {
            get
            {
                return m_icnsopaircolMethods;
            }
        }

        #endregion

        /// <summary>
        /// True only for the Comments and AttrRemarks blocks, and only when the setting to create
        /// only stored procedures and UDFs is on. The range test depends on those two members being
        /// adjacent in BlockInd.
        /// </summary>
        private bool IsTypeOptionIgnored(BlockInd typeOption)
        {
            return typeOption >= BlockInd.Comments && typeOption <= BlockInd.AttrRemarks && RootManager.PLSettings.GetBoolean(PlOptionIdx.CNT2_CreateStoProcsUdfsOnly);
        }

        public override string ScriptCreate(IScriptBuilder iSB)
        {
            iSB.InitBuilder();

            // No target in this direction means there is nothing to create.
            CNS2StructuredType_UDB onodeTarget = GetTarget(iSB.Direction);
            if (onodeTarget == null)
            {
                return string.Empty;
            }

            // The target's own schema is passed as the default schema to ScriptFullName and to the
            // REF USING type definition.
            string szDefaultSchema = onodeTarget.FullID.SchemaName;

            // Start creation DDL
            iSB.Append(BlockInd.Header.ToString(), string.Format("CREATE TYPE {0}", onodeTarget.ScriptFullName(szDefaultSchema)));

            // Append under-type
            if (onodeTarget.Super != null)
            {
                // The supertype name is double-quoted as a single identifier.
                iSB.AppendFormat(BlockInd.Under.ToString(), "\r\n  UNDER {0} ", CNSTextHelper.QuoteDouble(onodeTarget.Super));
            }

            // Subpairs construction
            IScriptBuilder columnSB = iSB.CopyProperties();
            // Only create script
            columnSB.BuildMode = ScriptBuildMode.NoCheckpoints;

            // Numbers the per-attribute blocks c0, c1 and so on, one per non-inherited column.
            int i = 0;
            // Set true once the "AS (" block has been opened by the first non-inherited column. If
            // there is no such column, neither the opening nor the closing parenthesis is written.
            bool bIsFirst = false;
            // Create columns

            foreach (CNS2Column_UDB oNode in onodeTarget.Columns)
            {
                //don't create inherited columns
                if (oNode.Inherited)
                    continue;

                if (!bIsFirst)
                {
                    bIsFirst = true;
                    iSB.Append(BlockInd.As.ToString(), "\r\nAS (\r\n");
                }

                // The column's own pair scripts the attribute. A comma follows unless the column's
                // SeqNo equals Count - 1. For three columns with SeqNo 0, 1 and 2, commas follow 0
                // and 1 and a bare newline follows 2.
                string scriptDefinitionLine = string.Format("  {0}{1}", Columns[oNode.RealFullID.Name].ScriptCreate(columnSB),
                        oNode.SeqNo < onodeTarget.Columns.Count - 1 ? ",\r\n" : "\r\n");

                // Schema names inside the attribute text are remapped only when a mapper exists on
                // the first node's database.
                if (NodeFirst != null && NodeFirst.ParentDatabase != null && NodeFirst.ParentDatabase.Mapper != null)
                {
                    scriptDefinitionLine = NodeFirst.ParentDatabase.Mapper.MapSchemasInText(scriptDefinitionLine);
                }

                iSB.Append("c" + i++, scriptDefinitionLine);
            }
            // Closes the attribute list only if it was opened.
            if (bIsFirst)
            {
                iSB.Append(BlockInd._afterColumnsDefinition.ToString(), ")\r\n");
            }

            // Not Instantiable
            if (!onodeTarget.Instantiable)
            {
                iSB.Append(BlockInd.Instantiable.ToString(), "  NOT INSTANTIABLE\r\n");
            }

            // Inline Length
            if (onodeTarget.InlineLength > 0)
            {
                iSB.Append(BlockInd.InlineLength.ToString(), "  INLINE LENGTH " + onodeTarget.InlineLength + "\r\n");
            }

            // FINAL
            if (onodeTarget.Final)
            {
                iSB.Append(BlockInd.Final.ToString(), "  FINAL\r\n");
            }

            // Mode DB2SQL - required for ALL types

            iSB.Append(BlockInd.ModeDB2SQL.ToString(), "  MODE DB2SQL");

            // Function Access
            if (onodeTarget.HasFunctionAccess)
            {
                iSB.Append(BlockInd.WithFunctionAccess.ToString(), "\r\n  WITH FUNCTION ACCESS");
            }

            // Distinct Definitions
            if (onodeTarget.SourceType.TypeInd != DataTypeInd.Unknown &&
                    (onodeTarget.SourceType.TypeInd != DataTypeInd.CHAR || onodeTarget.SourceType.Precision != 16 ||
                     onodeTarget.SourceType.Subtype != CNS2Datatype.SubtypeInd.BIT))
            {
                // Skipped when the source type is Unknown, or when it is exactly CHAR with
                // precision 16 and the BIT subtype; any other source type is written as REF USING.
                iSB.Append(BlockInd.RefUsing.ToString(), "\r\n  REF USING " + onodeTarget.SourceType.Definition(szDefaultSchema, GetQuotingType()));
            }


            // A separating line break is written only when method pairs exist.
            if (Methods.Count > 0)
            {
                iSB.Append(BlockInd._beforeMethodsSpecificationsDefinition.ToString(), "\r\n");
            }

            IScriptBuilder routineSB = iSB.CopyProperties();
            // Only create script
            routineSB.BuildMode = ScriptBuildMode.NoCheckpoints;
            int iSubpr = 0;
            // Only methods that exist on the target side are specified. iSubpr counts the
            // specifications written so far.
            foreach (CNS2PairRoutine oPair in Methods)
            {
                if (oPair.GetTarget(iSB.Direction) != null)
                {
                    // LiteDecor is set for every specification except the last, judged against the
                    // target's method count. With three target methods, the first two get
                    // LiteDecor and it is cleared for the third.
                    if (iSubpr < onodeTarget.Methods.Count - 1)
                    {
                        routineSB.SetModifier(ScriptModifier.LiteDecor);
                    }
                    else
                    {
                        routineSB.ClearModifier(ScriptModifier.LiteDecor);
                    }
                    // Each specification gets its own block, named "m" plus the pair's DDL block
                    // name.
                    iSB.Append("m" + GetDdlBlockName(oPair), "    " + oPair.ScriptCreateSpecification(routineSB));
                    iSubpr++;
                }
            }

            // Terminates the CREATE TYPE statement before any routines are scripted.
            iSB.Append(BlockInd.End.ToString(), StatementDelimiter);
            
            // Routines which accept or return the user-defined type
            // need to be created again. Routine creation-only
            if (iSB.GenerationMode != ScriptGenerationMode.SyncScriptOnly)
            {
                // Checkpoint separates the type DDL from the routine statements that follow. Full
                // build mode is used for the routines and is restored in the finally block even if
                // one of them throws.
                iSB.Checkpoint();

                iSB.SetNewBuildMode(ScriptBuildMode.Full);
                try
                {
                    foreach (ICNSPair oPair in Methods)
                    {
                        if (oPair.GetTarget(iSB.Direction) != null)
                        {
                            // Full CREATE is emitted only for methods that have a Body or Text,
                            // with a checkpoint after each.
                            if (((CNS2Routine_UDB)oPair.GetTarget(iSB.Direction)).Body != null ||
                                ((CNS2Routine_UDB)oPair.GetTarget(iSB.Direction)).Text != null)
                            {
                                oPair.ScriptCreate(iSB);
                                iSB.Checkpoint();
                            }
                        }
                    }
                }
                finally
                {
                    iSB.RestoreOldBuildMode();
                }

            }

            // Permissions are left out of sync-only generation, like the routine re-creation
            // above.
            if (iSB.GenerationMode != ScriptGenerationMode.SyncScriptOnly)
            {
                //-- Permissions:
                ScriptPermissions(iSB, true /*script creation*/, false/*no script clear*/);
            }

            // The accumulated script is returned.
            return iSB.BuiltScript;
        }

        /// <summary>
        /// Drops by the source node's schema and name. Returns empty when there is no source or it
        /// has no parent schema.
        /// </summary>
        public override string ScriptDrop(IScriptBuilder iSB)
        {
            iSB.InitBuilder();

            ICNSNode onodeSource = GetSource(iSB.Direction);
            if (onodeSource == null || onodeSource.ParentSchema == null)
            {
                return string.Empty;
            }
            iSB.Append(string.Format("DROP TYPE {0}.{1}", onodeSource.ParentSchema.NameQuoted, onodeSource.NameQuoted));
            iSB.Append(StatementDelimiter);

            return iSB.BuiltScript;
        }

        /// <summary>
        /// Delegates to the base ALTER, which handles recreation, when RecreateNeedToAlter asks for
        /// it. Otherwise it builds ALTER TYPE statements for attribute and method changes.
        /// </summary>
        public override string ScriptAlter(IScriptBuilder iSB)
        {
            if (RecreateNeedToAlter(iSB.Direction))
                return base.ScriptAlter(iSB);

            iSB.InitBuilder();

            // Returns empty only when both sides are missing.
            if (NodeFirst == null && NodeSecond == null)
            {
                return string.Empty;
            }

            CNS2StructuredType_UDB onodeSource = GetSource(iSB.Direction);
            CNS2StructuredType_UDB onodeTarget = GetTarget(iSB.Direction);

            string szDefaultSchema = onodeTarget.FullID.SchemaName;
            bool bIsAltered = false;

            // This checkpoint lets the Rollback below remove the ALTER TYPE header when no
            // attribute or method change was appended.
            iSB.Checkpoint();

            iSB.Append(BlockInd.Header.ToString(), string.Format("ALTER TYPE {0}", onodeTarget.ScriptFullName(szDefaultSchema)));

            IScriptBuilder columnSB = iSB.CopyProperties();
            // Only create script
            columnSB.BuildMode = ScriptBuildMode.NoCheckpoints;


            // Column comparisons
            foreach (CNS2Column_UDB oTargetNode in onodeTarget.Columns)
            {
                // A target column whose pair differs is re-added. If the source also has it, it is
                // first dropped, and that statement is closed and a new ALTER TYPE header started,
                // so the drop and the add run as separate statements.
                if (Columns[oTargetNode.RealFullID.Name].GetCompareStatusCurrentOnly() != CompareStatus.Identical)
                {
                    if (onodeSource.Columns.ContainsKey(oTargetNode.FullID))
                    {
                        iSB.Append("\r\n  DROP ATTRIBUTE " + oTargetNode.NameQuoted);

                        iSB.Append(StatementDelimiter);
                        iSB.Append(BlockInd.Header.ToString(), string.Format("ALTER TYPE {0}", onodeTarget.ScriptFullName(szDefaultSchema)));


                    }
                    iSB.Append(string.Format("\r\n  ADD ATTRIBUTE {0}", Columns[oTargetNode.RealFullID.Name].ScriptCreate(columnSB)));
                    bIsAltered = true;
                }
            }
            // Columns that exist only in the source are dropped.
            foreach (CNS2Column_UDB oSourceNode in onodeSource.Columns)
            {
                if (!onodeTarget.Columns.ContainsKey(oSourceNode.FullID))
                {
                    iSB.Append("\r\n  DROP ATTRIBUTE " + oSourceNode.NameQuoted);
                    bIsAltered = true;
                }
            }

            // Collects complete method statements, which are written after the ALTER TYPE
            // statement and survive its rollback.
            StringBuilder sbMethods = new StringBuilder();
            IScriptBuilder routineSB = iSB.CopyProperties();
            // Only create script
            routineSB.BuildMode = ScriptBuildMode.NoCheckpoints;

            foreach (CNS2PairRoutine oPair in Methods)
            {
                // The method is identical at its own level but differs below it, so its pair's
                // Script output is collected.
                if (oPair.GetCompareStatusCurrentOnly() == CompareStatus.Identical)
                {
                    if (oPair.GetCompareStatus() != CompareStatus.Identical)
                        sbMethods.Append(oPair.Script(routineSB));
                }
                else
                {
                    // A method that can be altered in place gets its own ALTER statement,
                    // terminated here.
                    if (!oPair.RecreateNeedToAlter(iSB.Direction))
                    {
                        sbMethods.Append(oPair.ScriptAlter(iSB.CopyProperties()));
                        sbMethods.Append(StatementDelimiter);
                    }
                    else
                    {
                        // Otherwise the old specification is dropped when it differs or has no
                        // target. A new specification is added when a target exists. The full
                        // routine is collected when the target has Text.
                        if (oPair.GetCompareStatusCurrentOnly() == CompareStatus.Different || oPair.GetTarget(iSB.Direction) == null)
                        {
                            iSB.Append("\r\n  DROP SPECIFIC METHOD " + oPair.GetSource(iSB.Direction).NameQuoted);
                            bIsAltered = true;
                        }
                        if (oPair.GetCompareStatusCurrentOnly() != CompareStatus.Identical && oPair.GetTarget(iSB.Direction) != null)
                        {
                            iSB.Append("\r\n  ADD " + oPair.ScriptCreateSpecification(routineSB));

                            bIsAltered = true;
                        }
                        if (oPair.GetTarget(iSB.Direction) != null && oPair.GetTarget(iSB.Direction).Text != null)
                        {
                            sbMethods.Append(oPair.ScriptCreate(routineSB));
                        }
                    }
                }
            }

            // Closes the last ALTER TYPE statement.
            iSB.Append(StatementDelimiter);

            // Rolls back to the checkpoint, discarding the header and the delimiter, when nothing
            // was altered.
            if (!bIsAltered)
            {
                iSB.Rollback();
            }

            // Appended after any rollback so that method statements are kept even when no ALTER
            // TYPE is needed.
            if (sbMethods.Length > 0)
            {
                iSB.Append(sbMethods.ToString());
            }

            // Remarks
            if (NonEqualRemarks())
            {
                iSB.Append(PrintComment(iSB));
            }

            // Perm's
            ScriptPermissions(iSB, true/*script creation*/, true/*script clear*/);

            return iSB.BuiltScript;
        }

        /// <summary>
        /// Any current-level difference means objects that reference this type must be recreated.
        /// </summary>
        public override bool RecreateReferencesNeedToAlter(bool bDirection)
        {
            return !(GetCompareStatusCurrentOnly() == CompareStatus.Identical);
        }

        /// <summary>
        /// Identical returns false. Different goes on to the detailed checks. Every other status,
        /// such as an object present on one side only, returns true.
        /// </summary>
        public override bool RecreateNeedToAlter(bool bDirection)
        {
            switch (GetCompareStatusCurrentOnly())
            {
                case CompareStatus.Identical:
                    return false;

                case CompareStatus.Different:
                    break;

                default:
                    return true;
            }

            CNS2StructuredType_UDB onodeSource = GetSource(bDirection);
            CNS2StructuredType_UDB onodeTarget = GetTarget(bDirection);

            // Any mismatch in type options, in whether a supertype exists, or in the supertype
            // name forces recreation.
            if (
                onodeSource.InlineLength != onodeTarget.InlineLength ||
                onodeSource.HasFunctionAccess != onodeTarget.HasFunctionAccess ||
                onodeSource.Instantiable != onodeTarget.Instantiable ||
                onodeSource.Final != onodeTarget.Final ||
                onodeSource.WithoutComparisions != onodeTarget.WithoutComparisions ||
                (onodeSource.Super == null) != (onodeTarget.Super == null) ||
                (onodeSource.Super != null && !onodeSource.Super.Equals(onodeTarget.Super))
               )
            {
                return true; // attr mismath
            }

            // A different REF USING source type also forces recreation.
            if (!AreDatatypesEqual(onodeSource.SourceType, onodeTarget.SourceType, bDirection))
            {
                return true;
            }

            // if both UDTs have only one column with same SeqNo, but different names
            if (onodeSource.Columns.Count == 1 &&
                    onodeTarget.Columns[NodeId.Create(onodeSource.RealFullID, onodeSource.Columns.First().Name,
                                                      SQLObject.Column)] != null &&
                    ((CNS2Column)onodeTarget.Columns[NodeId.Create(onodeSource.RealFullID, onodeSource.Columns.First().Name,
                                                                   SQLObject.Column)]).SeqNo ==
                    ((CNS2Column)onodeSource.Columns[0]).SeqNo &&
                    Columns[onodeSource.Columns[0].RealFullID.Name].GetCompareStatusCurrentOnly() != CompareStatus.Identical)
            {
                // Reached when the source has exactly one column, the target has a column of the
                // same name at the same SeqNo, and that column pair differs. Dropping and
                // re-adding it would leave the type with no attributes in between, so the type is
                // recreated instead.
                return true;
            }

            // With the ordinal-position setting off, the SeqNo sequences of both sides are
            // compared in collection order. Source 0,1,2 against target 0,1 is unequal, so the
            // result is true. With the setting on, the method reaches false.
            if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.CNT2_OrdinalpPositionRedefinesTable))
            {
                return !onodeSource.Columns.Cast<CNS2Column>().Select(c => c.SeqNo).SequenceEqual(onodeTarget.Columns.Cast<CNS2Column>().Select(c => c.SeqNo));
            }
            return false;
        }

        public override SQLObject ItemType
        {
            get
            {
                return SQLObject.Type;
            }
        }

        /// <summary>
        /// Pairs source and target methods into Methods, passing null for a missing side.
        /// </summary>
        public override void Fill()
        {
            base.Fill();

            CNS2StructuredType_UDB onodeSource = NodeFirst;
            CNS2StructuredType_UDB onodeTarget = NodeSecond;

            FillPairColl(typeof(CNS2PairRoutine), Methods, onodeSource == null ? null : onodeSource.Methods,
                                                        onodeTarget == null ? null : onodeTarget.Methods, null);
        }

        /// <summary>
        /// Adds methods and both reference lists to the base item list.
        /// </summary>
        public override ICNSItemsList GetItems()
        {
            ICNSItemsList isublistResult = base.GetItems();
            isublistResult.Add(Methods);
            isublistResult.Add(ReferencesTo);
            isublistResult.Add(ReferencedBy);

            return isublistResult;
        }

        /// <summary>
        /// Adds a message when the target will be created in a schema whose name is longer than 8
        /// characters. Any exception raised while checking is caught and ignored, so the base
        /// messages are kept.
        /// </summary>
        protected override void AddSyncMessages(bool bDirection, List<ICNSSyncMessage> lMessages)
        {
            base.AddSyncMessages(bDirection, lMessages);

            // Check the schema name is not longer than 8 characters.
            CNS2StructuredType_UDB onodeTarget = GetTarget(bDirection);
            try
            {
                if (onodeTarget != null)
                {
                    ICNSNode onodeSchema = GetSourceSchema(bDirection);
                    if (onodeSchema != null && onodeSchema.Name.Length > 8)
                    {
                        // TrimEnd with an empty array trims trailing white space from the schema
                        // name.
                        lMessages.Add(new CNS2SyncMessage(DB2SyncMsgId.Type_CanNotCreate_SchemaNameTooLong,
                            PLHelper.Switcher.GetTypeName(onodeTarget.ItemType), onodeTarget.Name,
                            GetSourceSchema(bDirection).Name.TrimEnd(new char[]{})));
                    }
                }
            }
            catch (Exception)
            {
            }
        }


        #region Initialization

        /// <summary>
        /// Must run before Fill or ScriptCreate, because they use the Methods collection it
        /// creates.
        /// </summary>
        public override void OnCreated()
        {
            base.OnCreated();

            m_icnsopaircolMethods = new PairCollection(SQLObject.Method);
        }


        #endregion

        #region Fill with pairs

        /// <summary>
        /// Fills Columns in two passes. Each source column is paired with the target column that
        /// has the same RealFullID, or with null. Then target-only columns are paired with a null
        /// source.
        /// </summary>
        public void FillAttrs()
        {
            CNS2StructuredType_UDB onodeSource = NodeFirst;
            CNS2StructuredType_UDB onodeTarget = NodeSecond;

            KeyedCollectionAdv<string, ICNSPair> icnsopaircolParent = Columns;
            NodeCollection isublistSon1 = (onodeSource == null ? m_inodescollectionStub : onodeSource.Columns);
            NodeCollection isublistSon2 = (onodeTarget == null ? m_inodescollectionStub : onodeTarget.Columns);

            foreach (ICNSNode onode in isublistSon1)
            {
                NodeId idKey = onode.RealFullID;
                ICNSNode onodeSon2Item = isublistSon2[idKey];

                ICNSPair oPair = NewPairAttr(idKey.Name, onode, onodeSon2Item);
                icnsopaircolParent.Add(oPair);
            }


            foreach (ICNSNode onode in isublistSon2)
            {
                NodeId idKey = onode.RealFullID;
                ICNSNode onodeSon1Item = isublistSon1[idKey];
                // Target columns already paired in the first pass are skipped, so each id is added
                // once.
                if (onodeSon1Item == null)
                {

                    ICNSPair oPair = NewPairAttr(idKey.Name, onodeSon1Item, onode);
                    icnsopaircolParent.Add(oPair);
                }
            }

        }

        /// <summary>
        /// Creates a column pair from the two nodes through NewPairNode with CNS2PairColumn.
        /// </summary>
        public ICNSPair NewPairAttr(string sName, ICNSNode onodeSource, ICNSNode onodeTarget)
        {
            return NewPairNode(typeof(CNS2PairColumn), onodeSource, onodeTarget);
        }


        #endregion


    }
}
