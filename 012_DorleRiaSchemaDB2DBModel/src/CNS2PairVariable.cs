/*
 * Scripts a compared DB2 global variable pair for LUW (UDB) and z/OS targets. Alter drops and
 * creates the variable again when its data type or default differs, and otherwise writes only the
 * comment and permission changes. Create builds the statement in named builder blocks taken from
 * BlockInd, with a module member scripted as ALTER MODULE ADD or PUBLISH VARIABLE. Drop of a
 * module member writes ALTER MODULE DROP VARIABLE and leaves every other case to the base class.
 */
using System;
using System.Collections.Generic;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;
using DorleRia.General.SysInterfaces;
using System.Diagnostics.CodeAnalysis;

namespace DorleRia.Schema.DB2.DBModel
{
    [Serializable]
    public class CNS2PairVariable : CNS2TopPair<CNS2Variable, CNSPair>
    {
        #region Fields
        /// <summary>
        /// Names for the builder blocks; the create methods here write the HEADER, Type, DEFAULT,
        /// End and Comment blocks.
        /// </summary>
        private enum BlockInd
        {
            SetSQLID,
            SetSchema,
            HEADER,
            DEFAULT,
            Type,
            End,
            Comment,
            ResetSQLID,
            ResetSchema
        }
        #endregion
        #region Properties

        /// <summary>
        /// Some of parameters changed and user should check correctness
        /// </summary>
        public bool ShowParametersChangeWarning
        {
            get;
            set;
        }
        #endregion
        #region ISyncScriptable Members
        public override string ScriptAlter(IScriptBuilder iSB)
        {
            // When recreation is required, it replaces all of the logic below.
            if (RecreateNeedToAlter(iSB.Direction))
                return ScriptAlterThroughRecreation(iSB);

            var varS = GetSource(iSB.Direction);
            if (varS == null)
                return String.Empty;

            var varT = GetTarget(iSB.Direction);

            // Both sides must exist; if either is missing, nothing is scripted.
            if(varT == null)
            {
                return String.Empty;
            }

            // Types are compared through RootManager.Mapper for the current direction, while
            // defaults are compared as plain strings, so any textual difference in the default
            // also forces a drop and create. The create variant is then chosen by the target's
            // DBType.
            if (!varT.SourceDataType.IsEquals(varS.SourceDataType, RootManager.Mapper, iSB.Direction) ||
                varT.Default != varS.Default)
            {
                ScriptDrop(iSB);
                if (varT.DBType == DBInd.UDB)
                {
                    ScriptCreate_UDB(iSB);
                }
                else
                {
                    ScriptCreate_ZOS(iSB);
                }
                return iSB.BuiltScript;
            }

            // With type and default unchanged, only the comment and permission statements are
            // written.
            iSB.Append(PrintComment(iSB));
            ScriptPermissions(iSB, true, true);
            return iSB.BuiltScript;
        }

        protected override string ScriptCreate_UDB(IScriptBuilder iSB)
        {
            var varT = GetTarget(iSB.Direction) as CNS2Variable_LUW;
            if (varT == null)
                return string.Empty;

            // An invalid variable is not scripted: Rollback discards the builder's pending text
            // and only an SQL comment line naming the variable is written.
            if (varT.Invalid)
            {
                iSB.Rollback();
                iSB.AppendFormat(BlockInd.HEADER.ToString(), "--Variable {0} is invalid and cannot be scripted.\r\n\r\n", varT.ScriptFullName());
                return iSB.BuiltScript;
            }

            if (ShowParametersChangeWarning)
                iSB.AppendLine("-- WARNING: Following create script may require further user modification.");
            string schemaT = varT.FullID.SchemaName;
            string typeAsStr;
            // The test uses this pair's FullID parent, while the ALTER MODULE text names the
            // target variable's parent.
            if(FullID.Parent.Type == SQLObject.MODULE)
            {
                iSB.AppendFormat(BlockInd.HEADER.ToString(), "ALTER MODULE {0}\r\n  {1} VARIABLE {2}", varT.Parent.ScriptFullName(schemaT), varT.Published ? "PUBLISH" : "ADD", varT.NameQuoted);
            }
            else
            {
                string createStatement = "CREATE VARIABLE {0}";
                if (MeetsRequirementsForUsingCreateOrReplace(iSB))
                {
                    createStatement = "CREATE OR REPLACE VARIABLE {0}";
                }
                iSB.AppendFormat(BlockInd.HEADER.ToString(), createStatement, varT.ScriptFullName(schemaT));
            }

            typeAsStr = varT.SourceDataType.Definition(schemaT, GetQuotingType());
            // REF types are written as REF (type). For SYSNAME types, a positive precision other
            // than 254 is appended in parentheses: precision 128 gives " (128) ", while 254 or 0
            // adds nothing.
            if (varT.SourceDataType.BaseTypeInd == DataTypeInd.REF)
                iSB.AppendFormat(BlockInd.Type.ToString(), " REF ({0})", typeAsStr);
            else
                iSB.AppendFormat(BlockInd.Type.ToString()
                    , " {0} {1}"
                    , typeAsStr
                    , varT.SourceDataType.TypeInd == DataTypeInd.SYSNAME &&
                     varT.SourceDataType.Precision != 254 &&
                     varT.SourceDataType.Precision > 0
                        ? " (" + varT.SourceDataType.Precision + ") "
                        : string.Empty);
            // On LUW the default is wrapped in parentheses, so a default of 5 gives "(5)". A
            // constant with no default gets CONSTANT NULL, while a plain variable with no default
            // gets no DEFAULT clause.
            string defaultValue = varT.Default == null ? "NULL" : "(" + varT.Default + ")";
            if (varT.IsConstant)
                iSB.AppendFormat(BlockInd.DEFAULT.ToString(), Environment.NewLine + @"CONSTANT {0}", defaultValue);
            else
            if (varT.Default != null)
                iSB.AppendFormat(BlockInd.DEFAULT.ToString(), Environment.NewLine + @"DEFAULT {0}", defaultValue);

            iSB.Append(BlockInd.End.ToString(), StatementDelimiter);

            iSB.Append(BlockInd.Comment.ToString(), PrintComment(iSB));

            // In SyncView mode, permissions are left out of the create script.
            if (iSB.GenerationMode != ScriptGenerationMode.SyncView)
                ScriptPermissions(iSB, true, false);
            return iSB.BuiltScript;
        }

        /// <summary>
        /// The z/OS form has no module branch, no CREATE OR REPLACE, no REF or CONSTANT handling,
        /// and writes the default without parentheses.
        /// </summary>
        protected override string ScriptCreate_ZOS(IScriptBuilder iSB)
        {
            var varT = GetTarget(iSB.Direction) as CNS2Variable_ZOS;
            if (varT == null)
                return string.Empty;
            if (varT.Invalid)
            {
                iSB.Rollback();
                iSB.AppendFormat(BlockInd.HEADER.ToString(), "--Variable {0} is invalid and cannot be scripted.\r\n\r\n", varT.ScriptFullName());
                return iSB.BuiltScript;
            }
            string schemaT = varT.FullID.SchemaName;

            string createStatement = "CREATE VARIABLE {0}";
            iSB.AppendFormat(BlockInd.HEADER.ToString(), createStatement, varT.ScriptFullName(schemaT));

            string type = varT.SourceDataType.Definition(schemaT, GetQuotingType());

            iSB.AppendFormat(BlockInd.Type.ToString()
                , " {0} {1}"
                , type
                , varT.SourceDataType.TypeInd == DataTypeInd.SYSNAME &&
                 varT.SourceDataType.Precision != 254 &&
                 varT.SourceDataType.Precision > 0
                    ? " (" + varT.SourceDataType.Precision + ") "
                    : string.Empty);
            string defaultValue = varT.Default == null ? "NULL" : varT.Default;
            // The default text is written as it is: a default of 5 gives DEFAULT 5.
            if (varT.Default != null)
                iSB.AppendFormat(BlockInd.DEFAULT.ToString(), Environment.NewLine + @"DEFAULT {0}", defaultValue);
            iSB.Append(BlockInd.End.ToString(), StatementDelimiter);
            iSB.Append(BlockInd.Comment.ToString(), PrintComment(iSB));
            if (iSB.GenerationMode != ScriptGenerationMode.SyncView)
                ScriptPermissions(iSB, true, false);
            return iSB.BuiltScript;
        }

        public override string ScriptDrop(IScriptBuilder iSB)
        {
            // Decided by the parent pair's ItemType. The source must exist and have a parent
            // schema, and the statement delimiter is part of the format string.
            if(Parent.ItemType == SQLObject.MODULE)
            {
                var varS = GetSource(iSB.Direction);
                if (varS == null || varS.ParentSchema == null)
                    return String.Empty;
                iSB.AppendFormat(null, "ALTER MODULE {0}\r\n  DROP VARIABLE {1}{2}", Quote(varS.FullID.Parent), Quote(varS.Name), StatementDelimiter);
                return iSB.BuiltScript;
            }
            return base.ScriptDrop(iSB);
        }
        #endregion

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
