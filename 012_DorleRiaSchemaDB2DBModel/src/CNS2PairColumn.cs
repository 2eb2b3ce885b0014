/*
 * Compares a pair of DB2 columns, either of which may be absent, and produces DDL and data-copy
 * fragments for them. Create scripting branches on whether the target is a UDB or z/OS column. It
 * can flatten a structured type by building a temporary structured-type pair and recursing into
 * its attribute columns under a composite name. When DoNotScriptIdent is set, identity and
 * generated-column clauses are moved wholly or partly into m_AlterIdent, which callers read
 * through AlterIdentityScript after ScriptCreate has run. GetFieldsAndValues builds matching
 * target-column and source-expression lists for copying data, using CastMode to decide on casts.
 * GetCompareStatusForRecreate, RecreateNeedToAlter and AddSyncMessages judge whether the pair
 * differs, which differences make RecreateNeedToAlter return true, and which warnings to raise.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.Pl.DBModel;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel.Properties;

namespace DorleRia.Schema.DB2.DBModel
{
    /// <summary>
    /// DB2 column objects comparison
    /// </summary>
    public class CNS2PairColumn : CNS2Pair<CNS2Column, ICNS2PairWithColumns>
    {
        #region Constants
        //'_' is not good as separator because this symbol can be included in column names
        private const string s_sCompositeNameDelimiter = "__";
        #endregion

        #region ICNS2PairEditable-Related variables
        /// <summary>
        /// When true, the create scripts keep all or part of the identity and generated-column
        /// clauses out of the column definition and write them into m_AlterIdent instead; it is
        /// exposed as DoNotScriptIdent.
        /// </summary>
        private bool m_bDoNotScriptIdentity;  // deny scripting identity in alter
        /// <summary>
        /// Value used by the z/OS create path to script RESTART WITH. It is set directly or built
        /// up by SetRestartIdentity, which keeps the furthest start value across calls.
        /// </summary>
        private long? m_StartIdentity;  // modify 
        /// <summary>
        /// Holds the deferred ALTER fragment produced while scripting a create. The UDB path
        /// replaces it for each identity or generated column, while the z/OS path creates it once
        /// and appends to it.
        /// </summary>
        private IScriptBuilder m_AlterIdent;
        #endregion

        /// <summary>
        /// Types treated as exact character types. When both the source and target types are in
        /// this list and the source precision is larger, GetFieldsAndValues wraps the value in
        /// SUBSTR to the target precision.
        /// </summary>
        private static readonly IList<DataTypeInd> m_SUBSTRTypes;

        #region ModifyIdentity func

        /// <summary>
        /// Return script to modify identity (if target column is Identity)
        /// </summary>
        public string AlterIdentityScript
        {
            // Creates an empty builder on the first read, so the property returns that builder's
            // script rather than reading a null field when no deferred ALTER was produced.
            get
            {
                if (m_AlterIdent == null)
                    m_AlterIdent = new ScriptBuilder();

                return m_AlterIdent.BuiltScript;
            }
        }

        /// <summary>
        /// Read while the create script is being built, so it has to be set before ScriptCreate for
        /// the diversion into m_AlterIdent to apply.
        /// </summary>
        public bool DoNotScriptIdent
        {
            get { return m_bDoNotScriptIdentity; }
            set { m_bDoNotScriptIdentity = value; }
        }

        public long? StartIdentity
        {
            get { return m_StartIdentity; }
            set { m_StartIdentity = value; }
        }
        #endregion

        #region Helper functions
        /// <summary>
        /// Set restart identity to equal
        /// </summary>
        public void SetRestartIdentity(bool forMigrate)
        {
            // Picks the identity column whose start value is used: NodeFirst when migrating,
            // otherwise NodeSecond. It falls back to the other node when the preferred one is
            // absent or is not an identity column.
            var oSourceCol = forMigrate ? NodeFirst : NodeSecond;
            if (oSourceCol == null || !oSourceCol.Identity)
            {
                oSourceCol = forMigrate ? NodeSecond : NodeFirst;
            }

            if (oSourceCol == null || !oSourceCol.Identity)
            {
                // Neither side is an identity column, so StartIdentity is left as it was.
                return;
            }

            // The first call copies the chosen start value. Later calls keep the furthest value in
            // the direction the sequence moves, read from the sign of NodeFirst's increment.
            // Example: StartIdentity 10 and a chosen start of 20 keep 20 with increment "5" (Max),
            // but keep 10 with increment "-1" (Min).
            if (!StartIdentity.HasValue)
            {
                StartIdentity = oSourceCol.StartIdentity;
            }
            else
            {
                StartIdentity = NodeFirst.IdSequence.Increment[0] == '-'
                    ? Math.Min(StartIdentity.Value, oSourceCol.StartIdentity)
                    : Math.Max(StartIdentity.Value, oSourceCol.StartIdentity);
            }
        }

        /// <summary>
        /// Return identity increment value.
        /// Note, only one increment value for UDB/z per one pair of columns.
        /// </summary>
        public int GetIdentityInc(IScriptBuilder iSB)
        {
            // Checks in a fixed order: the target UDB column, then the source UDB column, then the
            // target z/OS column. The first match's increment text is parsed as an int, so a
            // non-numeric increment throws FormatException. A z/OS column on the source side alone
            // is never consulted.
            if (GetTarget(iSB.Direction) is CNS2Column_UDB)
            {
                CNS2Column_UDB col = GetTarget(iSB.Direction) as CNS2Column_UDB;
                if (col == null) return 0;
                return Int32.Parse(col.IdSequence.Increment);
            }
            if (GetSource(iSB.Direction) is CNS2Column_UDB)
            {
                CNS2Column_UDB col = GetSource(iSB.Direction) as CNS2Column_UDB;
                if (col == null) return 0;
                return Int32.Parse(col.IdSequence.Increment);
            }

            if (GetTarget(iSB.Direction) is CNS2Column_ZOS)
            {
                CNS2Column_ZOS col = GetTarget(iSB.Direction) as CNS2Column_ZOS;
                if (col == null) return 0;
                return Int32.Parse(col.IdSequence.Increment);
            }
            
            // No UDB column and no target z/OS column was found, for example when both sides are
            // absent, so zero is returned.
            return 0;
        }
        #endregion

        #region CNS2PairComparable functions
        /// <summary>
        /// <seealso cref="CNS2Table.ScriptDDLSynch"/>
        /// </summary>
        public override void ScriptDDLSynch(IScriptBuilder iSB)
        {
            // Column DDL is synchronised as part of its table, so the call goes to the parent with
            // the same builder.
            Parent.ScriptDDLSynch(iSB);
        }
        #endregion

        #region CNS2PairScriptable functions
        /// <summary>
        /// Return string with Create script for current element
        /// </summary>
        public override string ScriptCreate(IScriptBuilder iSB)
        {
            // A top-level column has no enclosing structured-type name, so null is passed and the
            // column name gets no composite prefix.
            return ScriptCreateColumn(iSB, null);
        }

        /// <param name="sUpperName">Name of the upper-level node for compound nodes</param>
        private string ScriptCreateColumn(IScriptBuilder iSB, string sUpperName)
        {
            // Resets the builder before anything is appended; the dialect-specific methods reset
            // it again themselves.
            iSB.InitBuilder();

            // An absent target column yields an empty script. UDB columns take the UDB path, and
            // every other target is handled as a z/OS column.
            if (GetTarget(iSB.Direction) == null) return string.Empty;

            if (GetTarget(iSB.Direction) is CNS2Column_UDB)
            {
                return ScriptCreateColumn_UDB(iSB, sUpperName);
            }
			return ScriptCreateColumn_ZOS(iSB, sUpperName);

        }

        /// <summary>
        /// Build add column script for UDB column
        /// </summary>
        private string ScriptCreateColumn_UDB(IScriptBuilder iSB, string sUpperName)
        {
            iSB.InitBuilder();

            // The cast throws if the target is not a UDB column; the null check covers only an
            // absent target.
            var oColTarget = (CNS2Column_UDB)GetTarget(iSB.Direction);
            if (oColTarget == null) return string.Empty;

            string sTableSchemaName = oColTarget.FullID.SchemaName;

            // Server version used for the SECURED WITH check. It is taken from the source side
            // when that exists, otherwise from the opposite direction.
            ICNSVersion iServVer;
            if (GetSource(iSB.SchemaDirection) != null)
                iServVer = GetSourceServerVersion(iSB.SchemaDirection);
            else
                iServVer = GetSourceServerVersion(!iSB.SchemaDirection);

            string sDatatype;

            // For attributes of a flattened structured type, the name is the parent column name,
            // the double-underscore delimiter and the attribute name, for example ADDR__STREET.
            // Top-level columns keep their own name. Names of user-defined targets are not quoted.
            string sColumnName = sUpperName == null ? string.Empty : sUpperName + s_sCompositeNameDelimiter;
            string sColumnNameWithQuotesIfNeeded = IsTargetUserDefined(iSB.Direction)
                ? sColumnName + oColTarget.Name
                : Quote(sColumnName + oColTarget.Name);
            // if compound then compoundName__colName else colName

            #region DataType/Col/RowExpression
            bool bOnlyStructured = iSB.IsModifierPresent(ScriptModifier.CompHandling_ScriptStructuredCompExOnly);
            // ListOfDistinctTypeIds lists the user-defined types to be replaced by their base type
            // or attribute columns. A missing modifier is treated as an empty list, so nothing is
            // replaced.
            var lModifierList = (IList<NodeId>)iSB.GetModifier(ScriptModifier.ListOfDistinctTypeIds);
            if (lModifierList == null)
            {
                lModifierList = new List<NodeId>();
            }

            // Version of NodeSecond when Direction is true, NodeFirst otherwise. It is used only
            // for the INLINE LENGTH check, and differs from iServVer, which follows the source
            // side.
            ICNSVersion iSrvrVer = (iSB.Direction ? NodeSecond : NodeFirst).Connection.ServerVersion;

            // In structured-expansion mode, listed distinct types are scripted as their base type
            // and listed structured types are flattened into one column per attribute. Types not
            // in the list keep their own definition.
            if (bOnlyStructured)
            {  // display structured type header only

                switch (oColTarget.Datatype.TypeInd)
                {
                    case DataTypeInd.DistinctTypeUDB:
                        if (lModifierList.Contains(oColTarget.GetUDTId()))
                        {
                            var oTypeTar = (CNS2DistinctType_UDB)oColTarget.GetUDT();

                            sDatatype = oTypeTar.BaseType.Definition(sTableSchemaName, GetQuotingType());
                            iSB.Append(sColumnNameWithQuotesIfNeeded + "	" + sDatatype);
                            break;
                        }
                        sDatatype = oColTarget.Datatype.Definition(sTableSchemaName, GetQuotingType());
                        iSB.Append(sColumnNameWithQuotesIfNeeded + "	" + sDatatype);
                        break;


                    case DataTypeInd.StructuredTypeUDB:
                        if (lModifierList.Contains(oColTarget.GetUDTId()))
                        {
                            // Builds a temporary pair of the structured types that both sides
                            // reference, under the table's parent, so that each attribute can be
                            // scripted as a column pair. FillAttrs has to run before Columns is
                            // read.
                            var oStrTypeSrc = NodeFirst == null ? null : (CNS2StructuredType_UDB)NodeFirst.ParentDatabase.FindNode(NodeFirst.Datatype.Custom);
                            var oStrTypeTar = NodeSecond == null ? null : (CNS2StructuredType_UDB)NodeSecond.ParentDatabase.FindNode(NodeSecond.Datatype.Custom);
                            var oPairStrType = (CNS2PairStructuredType)NodeActivator.CreatePair(
                                typeof(CNS2PairStructuredType),
                                oStrTypeSrc, oStrTypeTar,
                                Parent.Parent);
                            oPairStrType.FillAttrs();
                            var listModif = iSB.CopyProperties();
                            var sb1 = new StringBuilder();
                            // Each attribute is scripted with a copy of the builder's properties
                            // and this column's name as prefix, and trailing commas are trimmed.
                            // The attributes are joined by ",\r\n  ", and the last separator is
                            // removed before the text is appended.
                            foreach (CNS2PairColumn oColPair in oPairStrType.Columns)
                            {
                                sb1.Append(CNSTextHelper.TrimEndCommas(oColPair.ScriptCreateColumn(listModif, sColumnName + oColTarget.Name)));
                                sb1.Append(",\r\n  ");
                            }
                            sb1.Remove(sb1.Length - ",\r\n  ".Length, ",\r\n  ".Length);
                            iSB.Append(sb1.ToString());
                            break;
                        }
                        sDatatype = oColTarget.Datatype.Definition(sTableSchemaName, GetQuotingType());
                        iSB.Append(sColumnNameWithQuotesIfNeeded + "	" + sDatatype);
                        break;

                    case DataTypeInd.ReferenceUDB:
                        // A reference column is declared by its target source type rather than by
                        // the reference type itself.
                        sDatatype = oColTarget.TargetSourceType.Definition(sTableSchemaName, GetQuotingType());
                        iSB.Append(sColumnNameWithQuotesIfNeeded + "	" + sDatatype);
                        break;

                    default:
                        sDatatype = oColTarget.Datatype.Definition(sTableSchemaName, GetQuotingType());
                        iSB.Append(sColumnNameWithQuotesIfNeeded + "	" + sDatatype);
                        break;
                }
            }
            else
            {
                // Outside structured expansion the full definition is used; columns of external
                // tables ask for the short datatype specification.
                bool shortDatatypeSpecification = oColTarget.Parent is CNS2Table_UDB && ((CNS2Table_UDB)oColTarget.Parent).Type == CNS2Table.TypeInd.External;
                
                sDatatype = oColTarget.Datatype.Definition(sTableSchemaName, false, GetQuotingType(), shortDatatypeSpecification);
                iSB.Append(sColumnNameWithQuotesIfNeeded + "	" + sDatatype);

            }

            //support for InlineLength
            if (oColTarget.CanColumnContainInlineLength() && oColTarget.InlineLength > 0 &&
                iSrvrVer.CompareTo(CNSVersion.V9_7) >= 0)
                iSB.Append(String.Format("\t INLINE LENGTH {0}", oColTarget.InlineLength));

            // XML columns get neither NOT NULL nor a default clause.
            if (oColTarget.Datatype.TypeInd != DataTypeInd.XMLUDB)
            {
                if (oColTarget.NotNullable)
                    iSB.Append("\tNOT NULL");

                ScriptDataDefault_UDB(iSB, oColTarget);


            }

            if (oColTarget.Compressed)
                iSB.Append("\tCOMPRESS SYSTEM DEFAULT");

            if (oColTarget.Hidden)
                iSB.Append("\tIMPLICITLY HIDDEN");

            // DatalinkFeatures is read one character per position: [0] link type, [1] link
            // control, and, when [1] is 'F', [2] integrity, [3] read permission, [4] write
            // permission, [5] recovery and [6] unlink action. Traced example: "UFANFYN" gives
            // LINKTYPE URL, FILE LINK CONTROL, INTEGRITY ALL, no read clause, WRITE PERMISSION FS,
            // RECOVERY YES and no unlink clause. Any unexpected character throws
            // ApplicationException.
            if (oColTarget.Datatype.TypeInd == DataTypeInd.DataLinkUDB && oColTarget.DatalinkFeatures != null && oColTarget.DatalinkFeatures.Length > 5)
            {
                switch (oColTarget.DatalinkFeatures[0])
                {
                    case 'U':
                        iSB.Append("  LINKTYPE URL");
                        break;

                    default:
                        throw new ApplicationException("Unknown datalink parameters.");
                }

                switch (oColTarget.DatalinkFeatures[1])
                {
                    case 'F':
                        iSB.Append("\r\n    FILE LINK CONTROL");
                        break;
                    case 'N':
                        iSB.Append("\r\n    NO LINK CONTROL");
                        break;
                    default:
                        throw new ApplicationException("Unknown datalink parameters.");
                }

                if (oColTarget.DatalinkFeatures[1] == 'F')
                {
                    switch (oColTarget.DatalinkFeatures[2])
                    {
                        case 'A':
                            iSB.Append("\r\n    INTEGRITY ALL");
                            // After INTEGRITY ALL, control jumps into the 'N' case, so the
                            // permission, recovery and unlink characters are handled the same way
                            // for both integrity settings.
                            goto case 'N';      //prevent warning in visual studio!

                        case 'N':
                            switch (oColTarget.DatalinkFeatures[3])
                            {
                                case 'F':
                                    iSB.Append("\r\n    READ PERMISSION FS");
                                    break;
                                case 'D':
                                    iSB.Append("\r\n    READ PERMISSION DB");
                                    break;
                                case 'N':
                                    break;
                                default:
                                    throw new ApplicationException("Unknown datalink parameters.");
                            }

                            switch (oColTarget.DatalinkFeatures[4])
                            {
                                case 'F':
                                    iSB.Append("\r\n    WRITE PERMISSION FS");
                                    break;
                                case 'B':
                                    iSB.Append("\r\n    WRITE PERMISSION BLOCKED");
                                    break;
                                case 'N':
                                    iSB.Append("\r\n    WRITE PERMISSION ADMIN NOT REQUIRING TOKEN FOR UPDATE");
                                    break;
                                case 'A':
                                    iSB.Append("\r\n    WRITE PERMISSION ADMIN REQUIRING TOKEN FOR UPDATE");
                                    break;
                                default:
                                    throw new ApplicationException("Unknown datalink parameters.");
                            }

                            switch (oColTarget.DatalinkFeatures[5])
                            {
                                case 'N':
                                    iSB.Append("\r\n    RECOVERY NO");
                                    break;
                                case 'Y':
                                    iSB.Append("\r\n    RECOVERY YES");
                                    break;
                                default:
                                    throw new ApplicationException("Unknown datalink parameters.");
                            }

                            switch (oColTarget.DatalinkFeatures[6])
                            {
                                case 'N':
                                    break;
                                case 'D':
                                    iSB.Append("\r\n\tON UNLINK DELETE");
                                    break;
                                case 'R':
                                    iSB.Append("\r\n\tON UNLINK RESTORE");
                                    break;
                                default:
                                    throw new ApplicationException("Unknown datalink parameters.");
                            }
                            break;
                        default:
                            throw new ApplicationException("Unknown datalink parameters.");
                    }
                }
            }
            #endregion

            #region Logging / Compact
            // Switches on the base type, so distinct types over BLOB, CLOB or DBCLOB are included.
            // Such columns get an explicit LOGGED/NOT LOGGED and COMPACT/NOT COMPACT pair, except
            // in external tables, which get neither.
            switch (oColTarget.Datatype.BaseTypeInd)
            {
                case DataTypeInd.BLOBUDB:
                case DataTypeInd.CLOBUDB:
                case DataTypeInd.DBCLOBUDB:
                    if (oColTarget.Parent is CNS2Table_UDB &&
                        ((CNS2Table_UDB)oColTarget.Parent).Type == CNS2Table.TypeInd.External)
                        break;

                    if (oColTarget.Logged)
                        iSB.Append("\tLOGGED");
                    else
                        iSB.Append("\tNOT LOGGED");

                    if (oColTarget.Compact)
                        iSB.Append("\tCOMPACT");
                    else
                        iSB.Append("\tNOT COMPACT");
                    break;
            }

            #endregion


            #region Generated Column / Identity sequence
            // Without DoNotScriptIdent, the identity clause follows GENERATED inline. With it, a
            // fresh m_AlterIdent receives ALTER name SET GENERATED ... AS IDENTITY(...), and the
            // column definition is left without the identity clause.
            if (oColTarget.Identity && !DoNotScriptIdent)
            {
                if (oColTarget.GeneratedAlways)
                    iSB.Append("\tGENERATED ALWAYS");
                else
                    iSB.Append("\tGENERATED BY DEFAULT");
                ScriptColumnIdentity(iSB, oColTarget.IdSequence);
            }
            else if (oColTarget.Identity && DoNotScriptIdent)
            {
                //test case 110109. Identity column will be created without user start value. But we must script additional script to modify this value
                m_AlterIdent = new ScriptBuilder();
                // Identity definition (collumns definition and ALTER COLUMN)
                m_AlterIdent.Append("\r\n\tALTER " + oColTarget.NameQuoted + " SET ");
                if (oColTarget.GeneratedAlways)
                    m_AlterIdent.Append(" GENERATED ALWAYS");
                else
                    m_AlterIdent.Append(" GENERATED BY DEFAULT");
                ScriptColumnIdentity(m_AlterIdent, oColTarget.IdSequence);
            }
            else if (!string.IsNullOrEmpty(oColTarget.GenerationExpression))
            {
                // A generation expression is scripted inline, or deferred into a new m_AlterIdent
                // that replaces any earlier deferred text.
                if (DoNotScriptIdent)
                {
                    m_AlterIdent = new ScriptBuilder();
                    m_AlterIdent.Append("\r\n\tALTER " + oColTarget.NameQuoted + " SET " + "GENERATED ALWAYS " + oColTarget.GenerationExpression);
                }
                else
                {
                    iSB.AppendFormat(null, "\tGENERATED ALWAYS {0}", oColTarget.GenerationExpression);
                }
            }
            else if (oColTarget.GenerateType != CNS2Column.GenerateTypeInd.Undefined)
            {
                if (DoNotScriptIdent)
                {
                    m_AlterIdent = new ScriptBuilder();
                    m_AlterIdent.Append("\r\n\tALTER " + oColTarget.NameQuoted + " SET");
                }
                // it points at whichever builder receives the generated-column clause, so one
                // switch serves both the inline and the deferred form. For example, a RowBegin
                // column with GeneratedAlways yields GENERATED ALWAYS AS ROW BEGIN.
                var it = DoNotScriptIdent ? m_AlterIdent : iSB;

                it.Append("\tGENERATED " + (oColTarget.GeneratedAlways ? "ALWAYS" : "BY DEFAULT") + " ");
                switch (oColTarget.GenerateType)
                {
                    case CNS2Column.GenerateTypeInd.RowBegin:
                        it.Append("AS ROW BEGIN");
                        break;
                    case CNS2Column.GenerateTypeInd.RowEnd:
                        it.Append("AS ROW END");
                        break;
                    case CNS2Column.GenerateTypeInd.TransactionStartId:
                        it.Append("AS TRANSACTION START ID");
                        break;
                    case CNS2Column.GenerateTypeInd.RowChangeTimestamp:
                        it.Append("FOR EACH ROW ON UPDATE AS ROW CHANGE TIMESTAMP");
                        break;
                    default:
                        break;
                }
            }


            #endregion

            // SECURED WITH is written only for a non-null security label when the source-side
            // server major version is 9 or later.
            if (oColTarget.SecLabel != null && iServVer.Major >= 9)
                iSB.AppendFormat(null, "\tSECURED WITH {0}", Quote(oColTarget.SecLabel));

            #region result
            return iSB.BuiltScript;
            #endregion
        }


        /// <summary>
        /// Build default data script for column
        /// </summary>
        /// <remarks>
        /// Used in CNS2PairTable_UDB as well
        /// </remarks>
        internal static void ScriptDataDefault_UDB(IScriptBuilder iSB, CNS2Column_UDB oColTarget)
        {
            // Nothing is appended when the column has no default. When the default matches the
            // pattern built for distinct-type columns, or is "SYSIBM"."BLOB"(''), WITH DEFAULT is
            // written. Otherwise the default text is copied after DEFAULT. For other types the
            // pattern stays null, so the text is always copied.
            if (oColTarget.DataDefault != null)
            {
                string sEmptyDefault = null;
                ScriptDataDefaultValue_UDB(iSB, oColTarget, ref sEmptyDefault);
                if (sEmptyDefault != null && Regex.IsMatch(oColTarget.DataDefault, sEmptyDefault + "|" + "\"SYSIBM\".\"BLOB\"\\(''\\)", RegexOptions.Compiled))   //catch sendef.* & sysibm.blob('') data
                    iSB.Append("\t" + "WITH DEFAULT");
                else
                    iSB.Append("\t" + "DEFAULT " + oColTarget.DataDefault);
            }
        }

        internal static void ScriptDataDefaultValue_UDB(IScriptBuilder iSB, CNS2Column_UDB oColTarget, ref string sEmptyDefault)
        {
            // Sets the pattern only for distinct-type columns; for other types sEmptyDefault keeps
            // the value passed in. With a Custom type, the pattern is the quoted owner and quoted
            // name followed by any parenthesised arguments, which matches a default such as
            // "S"."MONEY"(0). Without a Custom type, the pattern is the quoted schema name alone.
            if (oColTarget.Datatype.TypeInd == DataTypeInd.DistinctTypeUDB)
            {
                if (oColTarget.Datatype.Custom == null)
                {
                    sEmptyDefault = "\"" + oColTarget.ParentSchema.Name + "\"";
                }
                else
                {
                    sEmptyDefault = "\"" + oColTarget.Datatype.Custom.Owner + "\"";
                    sEmptyDefault += ".\"" + oColTarget.Datatype.Custom.Name + "\"\\(.*\\)";
                }
            }
        }

        /// <summary>
        /// Build add column script for z/OS column
        /// </summary>
        private string ScriptCreateColumn_ZOS(IScriptBuilder iSB, string sUpperName)
        {
            iSB.InitBuilder();

            // Cast to a z/OS column; ScriptCreateColumn sends here only targets that are not UDB
            // columns.
            var oColTarget = (CNS2Column_ZOS)GetTarget(iSB.Direction);
            if (oColTarget == null) return string.Empty;

            string sTableSchemaName = oColTarget.FullID.SchemaName;

            string sDatatype;

            string sColumnName = sUpperName == null ? string.Empty : sUpperName + s_sCompositeNameDelimiter;
            string sColumnNameWithQuotesIfNeeded = IsTargetUserDefined(iSB.Direction)
                ? sColumnName + oColTarget.Name
                : Quote(sColumnName + oColTarget.Name);
                // if compound then compoundName__colName else colName

            #region DataType/Col/RowExpression
            bool bOnlyStructured = iSB.IsModifierPresent(ScriptModifier.CompHandling_ScriptStructuredCompExOnly);
            var lModifierList = (IList<NodeId>)iSB.GetModifier(ScriptModifier.ListOfDistinctTypeIds);
            if (lModifierList == null)
            {
                lModifierList = new List<NodeId>();
            }

            // In structured-expansion mode a listed distinct type is replaced by its base type.
            // This path has no structured-type flattening, so every other type keeps its own
            // definition.
            if (bOnlyStructured)
            {
                switch (oColTarget.Datatype.TypeInd)
                {
                    case DataTypeInd.DistinctTypeZOS:
                        var oType = (CNS2DistinctType) (oColTarget.GetUDT());
                        if (lModifierList.Contains(oColTarget.GetUDTId()))
                        {
                            sDatatype = oType.BaseType.Definition(sTableSchemaName, GetQuotingType());
                        }
                        else
                        {
                            sDatatype = oColTarget.Datatype.Definition(sTableSchemaName, GetQuotingType());
                        }
                        iSB.Append(sColumnNameWithQuotesIfNeeded + "	" + sDatatype);
                        break;

                    default:
                        sDatatype = oColTarget.Datatype.Definition(sTableSchemaName, GetQuotingType());
                        iSB.Append(sColumnNameWithQuotesIfNeeded + "	" + sDatatype);
                        break;
                }
            }
            else
            {
                sDatatype = oColTarget.Datatype.Definition(sTableSchemaName, GetQuotingType());
                iSB.Append(sColumnNameWithQuotesIfNeeded + "	" + sDatatype);   
            }
            // Target-side server version, used for the SESSION_USER fallback and the IMPLICITLY
            // HIDDEN check.
            var iServerVersion = ActualTargetServerVersion(iSB);

            if (oColTarget.NotNullable)
                iSB.Append("\tNOT NULL");

            #region DEFAULT
            // A security-label column gets WITH DEFAULT AS SECURITY LABEL. Otherwise, for non-XML
            // base types, the Default kind chooses the clause.
            if (oColTarget.AsSecurityLabel)
            {
                iSB.Append("\tWITH DEFAULT\tAS SECURITY LABEL");
            }
            else if (DataTypeInd.XMLZOS != oColTarget.Datatype.BaseTypeInd)
            {
                switch (oColTarget.Default)
                {
                    case CNS2Column_ZOS.DefaultInd.None: // Default scripted for local temp tables (for UDB too)
                        break;
                    case CNS2Column_ZOS.DefaultInd.NULL:
                        // WITH DEFAULT NULL is written only for nullable columns outside global
                        // temporary tables; the cast expects the parent to be a z/OS table.
                        if (oColTarget.NotNullable ||
                            ((CNS2Table_ZOS)oColTarget.Parent).Type == CNS2Table.TypeInd.GlobalTemporary)
                        {
                            // Default NULL generation not allowed in these cases.
                            break;
                        }
                        else
                        {
                            iSB.Append("\tWITH DEFAULT NULL");
                        }
                        break;
                    case CNS2Column_ZOS.DefaultInd.Undefined:
                        if (oColTarget.GenerateType == CNS2Column.GenerateTypeInd.TransactionStartId)
                        {
                            //WITH DEFAULT cannot be specified with ZOS Column Generation == CNS2Column.GenerateTypeInd.TransactionStartId
                            break;
                        }

                        iSB.Append("\tWITH DEFAULT");
                        break;
                    case CNS2Column_ZOS.DefaultInd.CURRENT_SQLID:
                        iSB.Append("\tDEFAULT CURRENT SQLID");
                        break;
                    case CNS2Column_ZOS.DefaultInd.USER:
                        iSB.Append("\tDEFAULT USER");
                        break;
                    case CNS2Column_ZOS.DefaultInd.SESSION_USER:
                        // Below major version 9, SESSION_USER is written as USER.
                        iSB.Append(iServerVersion.Major >= 9 ? "\tDEFAULT SESSION_USER" : "\tDEFAULT USER");
                        break;
                    case CNS2Column_ZOS.DefaultInd.DataDefaultValue:
                        {
                            if (oColTarget.DataDefault != null)
                            {
                                // Numeric base types take the default text as it is. All others
                                // are quoted with embedded quotes doubled, so it's becomes
                                // 'it''s'. A null DataDefault writes no clause.
                                switch (oColTarget.Datatype.BaseTypeInd)
                                {
                                    case DataTypeInd.BigIntZOS:
                                    case DataTypeInd.IntegerZOS:
                                    case DataTypeInd.SmallIntZOS:
                                    case DataTypeInd.RealZOS:
                                    case DataTypeInd.DoubleZOS:
                                    case DataTypeInd.DecimalZOS:
                                    case DataTypeInd.DecFloatZOS:
                                        iSB.Append("\tDEFAULT " + oColTarget.DataDefault);
                                        break;
                                    default:
                                        iSB.Append("\tDEFAULT '" + oColTarget.DataDefault.Replace(@"'", @"''") + "'");
                                        break;
                                }
                            }
                            break;
                        }
                }
            }
            #endregion DEFAULT

            if (oColTarget.FieldProc != null)
                iSB.Append("\tFIELDPROC " + oColTarget.FieldProc);

            // IMPLICITLY HIDDEN is scripted only for target major version 9 or later and for
            // non-XML columns.
            if (iServerVersion.Major >= 9 && DataTypeInd.XMLZOS != oColTarget.Datatype.TypeInd)
            {
                if (oColTarget.Hidden)
                    iSB.Append("\tIMPLICITLY HIDDEN");
            }


            #endregion

            #region Generated Column / Identity sequence / XML System-Period / XML BINARY Format
            // Identity columns and XML columns share this GENERATED handling. When identities are
            // not deferred, an XML column without identity gets only the GENERATED keyword,
            // because the identity clause further down needs Identity.
            if ((oColTarget.Identity || oColTarget.Datatype.TypeInd == DataTypeInd.XMLZOS) && !DoNotScriptIdent)
            {
                if (oColTarget.GeneratedAlways)
                    iSB.Append("\tGENERATED ALWAYS");
                else
                    iSB.Append("\tGENERATED BY DEFAULT");
            }
            else if ((oColTarget.Identity || oColTarget.Datatype.TypeInd == DataTypeInd.XMLZOS) && DoNotScriptIdent)
            {
                //test case 110109. Identity column will be created without user start value. But we must script additional script to modify this value
                if (m_AlterIdent == null)
                {
                    m_AlterIdent = new ScriptBuilder();
                }
                
                // When deferred, the column is created GENERATED BY DEFAULT with the identity
                // clause appended. GENERATED ALWAYS and the restart go into m_AlterIdent as ALTER
                // COLUMN statements; the builder is created once and appended to.
                iSB.Append("\tGENERATED BY DEFAULT");
                if (oColTarget.GeneratedAlways) 
                    m_AlterIdent.Append("\tALTER COLUMN "+ oColTarget.NameQuoted + " SET GENERATED ALWAYS");
                
                // A restart is scripted when StartIdentity differs from zero. If m_AlterIdent
                // already holds text, the statement delimiter and a new ALTER TABLE header for the
                // parent table come first. Example: StartIdentity 100 with increment "5" gives
                // RESTART WITH 105.
                if (StartIdentity != default(long))
                {
                    if (!String.IsNullOrEmpty(m_AlterIdent.BuiltScript))
                        m_AlterIdent.Append(RootManager.PLSettings.GetOption(PlOptionIdx.StatementDelimiter) +
                                            "\r\nALTER TABLE " + oColTarget.Parent.ParentSchema.NameQuoted + "." +
                                            oColTarget.Parent.NameQuoted + "\r\n");
                    
                    m_AlterIdent.Append("\tALTER COLUMN " + oColTarget.NameQuoted + " RESTART WITH " +
                                        (StartIdentity + Int32.Parse(oColTarget.IdSequence.Increment)));
                }

                ScriptColumnIdentity(iSB, oColTarget.IdSequence);
                
            }
            else if (oColTarget.GenerateType != CNS2Column.GenerateTypeInd.Undefined)
            {
                //push it out now
                if (oColTarget.GenerateType == CNS2Column.GenerateTypeInd.RowChangeTimestamp || !this.DoNotScriptIdent || oColTarget.Connection.ServerVersion.Major < 10)
                {
                    // The clause goes inline for row-change timestamps, when identities are not
                    // deferred, or when the column's server major version is below 10. Otherwise
                    // it is deferred as ALTER COLUMN ... SET GENERATED. "BY DEFAULT " is dropped
                    // for nondeterministic expressions, so only ALWAYS or nothing precedes the
                    // expression.
                    var sGenByDefault = "BY DEFAULT ";
                    if (oColTarget.GenerateType == CNS2Column.GenerateTypeInd.NonDeterministicExpression)
                    {
                        sGenByDefault = string.Empty;
                    }
                    iSB.Append("\tGENERATED " + (oColTarget.GeneratedAlways ? "ALWAYS" : sGenByDefault) + " ");
                    switch (oColTarget.GenerateType)
                    {
                        case CNS2Column.GenerateTypeInd.RowBegin:
                            iSB.Append("AS ROW BEGIN");
                            break;
                        case CNS2Column.GenerateTypeInd.RowEnd:
                            iSB.Append("AS ROW END");
                            break;
                        case CNS2Column.GenerateTypeInd.TransactionStartId:
                            iSB.Append("AS TRANSACTION START ID");
                            break;
                        case CNS2Column.GenerateTypeInd.RowChangeTimestamp:
                            iSB.Append("FOR EACH ROW ON UPDATE AS ROW CHANGE TIMESTAMP");
                            break;
                        case CNS2Column.GenerateTypeInd.NonDeterministicExpression:
                            iSB.Append(oColTarget.ScriptGeneratedExpression());
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    if (m_AlterIdent == null)
                    {
                        m_AlterIdent = new ScriptBuilder();
                    }

                    var sGenByDefault = "BY DEFAULT ";
                    if (oColTarget.GenerateType == CNS2Column.GenerateTypeInd.NonDeterministicExpression)
                    {
                        sGenByDefault = string.Empty;
                    }

                    m_AlterIdent.Append("\tALTER COLUMN " + oColTarget.NameQuoted + " SET GENERATED " + (oColTarget.GeneratedAlways ? "ALWAYS " : sGenByDefault));
                    switch (oColTarget.GenerateType)
                    {
                        case CNS2Column.GenerateTypeInd.RowBegin:
                            m_AlterIdent.Append("AS ROW BEGIN");
                            break;
                        case CNS2Column.GenerateTypeInd.RowEnd:
                            m_AlterIdent.Append("AS ROW END");
                            break;
                        case CNS2Column.GenerateTypeInd.TransactionStartId:
                            m_AlterIdent.Append("AS TRANSACTION START ID");
                            break;
                        case CNS2Column.GenerateTypeInd.RowChangeTimestamp:
                            m_AlterIdent.Append("FOR EACH ROW ON UPDATE AS ROW CHANGE TIMESTAMP");
                            break;
                        case CNS2Column.GenerateTypeInd.NonDeterministicExpression:
                            m_AlterIdent.Append(oColTarget.ScriptGeneratedExpression());
                            break;
                        default:
                            break;
                    }
                }
            }

            // In the non-deferred case the identity clause is appended after the generated-column
            // branch, so it follows GENERATED ALWAYS or BY DEFAULT.
            if (oColTarget.Identity && !DoNotScriptIdent)
                ScriptColumnIdentity(iSB, oColTarget.IdSequence);
            #endregion

            #region result
            return iSB.BuiltScript;
            #endregion
        }

        
        internal static void ScriptColumnIdentity(IScriptBuilder iSB, CNS2Sequence oSeqId)
        {
            // Writes a complete AS IDENTITY clause. An empty Start becomes 0 and an empty
            // Increment becomes 1, and cache is written only when above 1, otherwise NO CACHE.
            // Example: Start "10", Increment "", Cache 20, no min or max, not cycled and ordered
            // give START WITH 10, INCREMENT BY 1, CACHE 20, NO MINVALUE, NO MAXVALUE, NO CYCLE,
            // ORDER.
            iSB.AppendFormat(null, "\r\n    AS IDENTITY (START WITH {0}, INCREMENT BY {1}, {2}CACHE{3},\r\n       {4}, {5}, {6}CYCLE, {7}ORDER)",
                                           string.IsNullOrEmpty(oSeqId.Start) ? "0" : oSeqId.Start,
                                           string.IsNullOrEmpty(oSeqId.Increment) ? "1" : oSeqId.Increment,
                                           oSeqId.Cache > 1 ? string.Empty : "NO ", oSeqId.Cache > 1 ? " " + oSeqId.Cache.ToString() : string.Empty,
                                           oSeqId.IsNoMinValue() ? "NO MINVALUE" : "MINVALUE " + oSeqId.MinValue,
                                           oSeqId.IsNoMaxValue() ? "NO MAXVALUE" : "MAXVALUE " + oSeqId.MaxValue,
                                           oSeqId.Cycled ? string.Empty : "NO ", oSeqId.Ordered ? string.Empty : "NO "
                                           );
        }

    
        /// <summary>
        /// Generate target and source fields and values
        /// </summary>
        /// <param name="iSB">Script builder with direction and modifiers</param>
        /// <param name="sField">Returns target column names</param>
        /// <param name="sValue">Returns source values</param>
        /// <param name="sUpperName">Name of upper level structured type</param>
        /// <param name="sFieldPrefix">prefix to add to field</param>
        /// <param name="sValuePrefix">prefix to add to value</param>
        /// <param name="bValueStructured">True if prefix added for structured type</param>
        public void GetFieldsAndValues(IScriptBuilder iSB,
            out string sField, out string sValue, string sUpperName,
            string sFieldPrefix, string sValuePrefix, bool bValueStructured)
        {
            CNS2Column oColumnSource = GetSource(iSB.Direction);
            CNS2Column oColumnTarget = GetTarget(iSB.Direction);
            var oColSrc = oColumnSource as CNS2Column_UDB;
            var oColTar = oColumnTarget as CNS2Column_UDB;

            // Both outputs start empty. The returns before the try block leave them empty: a
            // missing side, a structured type on only one side, or a forbidden cast while
            // incompatible types may be compared. The caller then gets no entry for this column.
            sField = string.Empty;
            sValue = string.Empty;

            if (oColumnSource == null || oColumnTarget == null) return;

            ////We process only structured node end here: (note XML UDB cannot be member of structured type)
            if ((oColumnSource.Datatype.TypeInd == DataTypeInd.StructuredTypeUDB) ^
                (oColumnTarget.Datatype.TypeInd == DataTypeInd.StructuredTypeUDB)) return;

            // An undefined type on either side throws before the try block, so this method does
            // not log it.
            if (oColumnSource.Datatype.TypeInd == DataTypeInd.Undefined ||
                oColumnTarget.Datatype.TypeInd == DataTypeInd.Undefined)
                throw new ApplicationException(Properties.Resources.Exc_UnknownColumnsType);

            // With AllowCompareIncompatibleDataTypes on, a pair whose cast is forbidden is skipped
            // instead of being copied.
            if (CastMode(iSB.Direction) == DB2TypeCastingInd.Forbidden
                && RootManager.PLSettings.GetBoolean(PlOptionIdx.AllowCompareIncompatibleDataTypes))
            {
                return;
            }

            bool bOnlyStructured = iSB.IsModifierPresent(ScriptModifier.CompHandling_ScriptStructuredCompExOnly);
            bool bOnlyUnstructured = iSB.IsModifierPresent(ScriptModifier.CompHandling_ScriptNotStructuredComp);

            // Example with empty incoming prefixes and sUpperName ADDR. Structured mode gives
            // field prefix ADDR__ and value prefix ADDR... Unstructured mode gives an empty field
            // prefix and value prefix ADDR__. The default mode gives no field prefix and value
            // prefix ADDR... Without sUpperName both prefixes become empty, and the incoming ones
            // are dropped.
            if (bOnlyStructured)
            {
                sFieldPrefix = sUpperName == null ? string.Empty : sFieldPrefix + sUpperName + s_sCompositeNameDelimiter;
                sValuePrefix = sUpperName == null ? string.Empty : sValuePrefix + sUpperName + "..";
            }
            else if (bOnlyUnstructured)
            {
                sFieldPrefix = string.Empty;
                sValuePrefix = sUpperName == null ? string.Empty : sValuePrefix + sUpperName + s_sCompositeNameDelimiter;
            }
            else
            {
                sFieldPrefix = string.Empty; //we print this value in the code below
                sValuePrefix = sUpperName == null ? string.Empty : sValuePrefix + sUpperName + "..";
            }

            string sFullName = sValuePrefix + oColumnSource.Name;
            //If we are in sturctured type data row doesn't have a form "structType(a,b,c)".
            //Row values is a series of F(columnName) where F is cast and/or xmlss:F(columnName) and only top level in brackets
            //-- so "a,b,c" should be escaped.
            if (string.IsNullOrEmpty(sValuePrefix)) //only for cast in 9.5 if compound parent in target DB
            {
                // The source name is quoted only at top level; once a value prefix exists, the
                // composite name is used unquoted.
                sFullName = Quote(sFullName);
            }

            // An exception inside the try block is logged with the table and column names and then
            // swallowed. The finally block fills whichever output is still empty, so columns that
            // reach this point still produce a field and a value.
            try
            {
            string sSchemaName = oColumnSource.ParentSchema.Name.TrimEnd();

            var oSourceDt = oColumnSource.GetUDT() as CNS2DistinctType;
            var oTargetDt = oColumnTarget.GetUDT() as CNS2DistinctType;

            // Distinct types are compared by their base type, so a distinct type over INTEGER and
            // a plain INTEGER count as the same type and get no cast.
            DataTypeInd curSourceType = oColumnSource.Datatype.TypeInd == DataTypeInd.DistinctTypeUDB
                                            && oSourceDt != null
                                            ? oSourceDt.BaseType.TypeInd
                                            : oColumnSource.Datatype.TypeInd;

            DataTypeInd curTargetType = oColumnTarget.Datatype.TypeInd == DataTypeInd.DistinctTypeUDB
                                            && oTargetDt != null
                                            ? oTargetDt.BaseType.TypeInd
                                            : oColumnTarget.Datatype.TypeInd;

            var lModifierList = (IList<NodeId>)iSB.GetModifier(ScriptModifier.ListOfDistinctTypeIds);
            if (lModifierList == null)
            {
                // A missing type list becomes NullList, so the Contains checks below find nothing.
                lModifierList = NullList<NodeId>.Instance;
            }
            
            #region Structured 
            // Branches in order: a listed distinct target in structured mode is cast to its base
            // type; then the OID column copied into a typed table; then a structured target type;
            // then differing base types; then reference types. A branch that leaves sValue empty
            // falls to the default in the finally block.
            if (oColumnTarget.Datatype.TypeInd == DataTypeInd.DistinctTypeUDB &&
                bOnlyStructured)
            {
                //i.e., Include Structured Type CAST only
                if (lModifierList.Contains(oColumnTarget.GetUDTId()) && oTargetDt != null)
                {
                    sValue = string.Format("CAST({0} AS {1}), ", Quote(sValuePrefix + oColumnSource.Name), oTargetDt.BaseType.ShortDefinition(sSchemaName, GetQuotingType()));
                }
            }
            else if (oColumnTarget.Parent is CNS2Table_UDB && ((CNS2Table_UDB) oColumnTarget.Parent).Type == CNS2Table.TypeInd.Typed

                &&
                oColumnSource.Equals(((CNS2Table_UDB) oColumnSource.Parent).OidColumn))
            {
                // The source table's OID column feeding a typed table is cast to the reference's
                // target source type in structured mode. In unstructured mode it is wrapped in the
                // target table's row-type constructor as "ROWTYPE"(value), .
                if (oColSrc == null) return;

                if (bOnlyStructured)
                {
                    sValue = string.Format("CAST({0} AS {1}), ", sFullName, oColSrc.TargetSourceType.ShortDefinition(sSchemaName, GetQuotingType()));
                }
                else if (bOnlyUnstructured)
                {
                    sValue = string.Format("{0}({1}), ", ((CNS2Table_UDB)(oColumnTarget.Parent)).RowType.ScriptFullName(sSchemaName, GetQuotingType()), sFullName);
                }
            }
            else if (oColumnTarget.Datatype.TypeInd == DataTypeInd.StructuredTypeUDB)
            {
                // Only listed structured types are expanded, and both types have to be found, else
                // ApplicationException. Attribute pairs present on both sides recurse with
                // NodeFirst's name as the upper name. Structured mode joins the children's fields
                // and values. Unstructured mode writes TYPE() followed by ..ATTR(value) for each
                // attribute and leaves sField for the finally block.
                if (lModifierList.Contains(oColumnTarget.GetUDTId()))
                //i.e. CAST and CONSTRUCTOR: CAST oSource as CAST(oSource.Attr1 as stDT1), ... CAST(oSource.bigint as bigint))I
                {
                    CNS2StructuredType_UDB oStrTypeSrc = NodeFirst == null ? null : (CNS2StructuredType_UDB)NodeFirst.ParentDatabase.FindNode(NodeFirst.Datatype.Custom);
                    CNS2StructuredType_UDB oStrTypeTar = NodeSecond == null ? null : (CNS2StructuredType_UDB)NodeSecond.ParentDatabase.FindNode(NodeSecond.Datatype.Custom);

                    if (oStrTypeSrc == null)
                    {
                        throw new ApplicationException(string.Format("Can not find structured type {0}.", oColumnSource.Datatype.Custom.QuoteDouble()));
                    }

                    if (oStrTypeTar == null)
                    {
                        throw new ApplicationException(string.Format("Can not find structured type {0}.", oColumnTarget.Datatype.Custom.QuoteDouble()));
                    }
                    
                    var oPairStrType = (CNS2PairStructuredType)NodeActivator.CreatePair(
                        typeof(CNS2PairStructuredType), oStrTypeSrc, oStrTypeTar, Parent.Parent);

                    oPairStrType.FillAttrs();

                    if (bOnlyStructured)
                    {
                        foreach (CNS2PairColumn oColPair in oPairStrType.Columns)
                        {
                            if (oColPair.NodeFirst == null || oColPair.NodeSecond == null) continue;
                            string sColField, sColValue;
                            oColPair.GetFieldsAndValues(iSB, out sColField, out sColValue, NodeFirst.Name, sFieldPrefix, sValuePrefix, false);
                            sField += sColField;
                            sValue += sColValue;
                        }
                        return;
                    }
                    if (bOnlyUnstructured)
                    {
                        sValue += oColumnTarget.Datatype.Custom.QuoteDouble() + "()";
                        foreach (CNS2PairColumn oColPair in oPairStrType.Columns)
                        {
                            if (oColPair.NodeFirst == null || oColPair.NodeSecond == null) continue;
                            string sColField;
                            string sColValue;

                            oColPair.GetFieldsAndValues(iSB, out sColField, out sColValue, NodeFirst.Name, sFieldPrefix, sValuePrefix, true);
                            sValue += sColValue;
                        }
                        return;
                    }
                }
            }
            else if (curTargetType != curSourceType && curTargetType != DataTypeInd.StructuredTypeUDB && curSourceType != DataTypeInd.StructuredTypeUDB)
            {
                string sTargetDefinition;
                if (oColumnTarget.Datatype.TypeInd == DataTypeInd.DistinctTypeUDB && oTargetDt != null)
                {
                    sTargetDefinition = oTargetDt.BaseType.ShortDefinition(sSchemaName, GetQuotingType());
                }
                else
                {
                    sTargetDefinition = oColumnTarget.Datatype.ShortDefinition(sSchemaName, GetQuotingType());
                }

                // XML on either side uses XMLCAST with no trailing comma. Targets below 9.7 that
                // receive CLOB or LONG VARCHAR into DBCLOB cast through CHAR of the target
                // precision first. Every other mismatch becomes CAST(value AS type) followed by a
                // comma and a space.
                if (curSourceType == DataTypeInd.XMLUDB || curTargetType == DataTypeInd.XMLUDB) //also XMLZOS CAST XMLUDB
                {
                    sValue = string.Format("XMLCAST({0} AS {1})", sFullName, sTargetDefinition);
                }
                else if (oColumnTarget.Connection.ServerVersion.CompareTo(CNSVersion.V9_7) < 0)
                //for DB2 <= 9.1 only. "Fixes" strings trimming after casting
                {
                    if ((curSourceType == DataTypeInd.CLOBUDB || curSourceType == DataTypeInd.LONGVARCHARUDB)
                        &&
                        curTargetType == DataTypeInd.DBCLOBUDB)
                    {
                        sValue = string.Format("CAST(CAST({0} AS CHAR({1})) AS {2})", sFullName, oColumnTarget.Datatype.Precision, sTargetDefinition);
                    }
                    else
                    {
                        sValue = string.Format("CAST({0} AS {1}), ", sFullName, sTargetDefinition);    //semicolon is not removed in CNSCmpLogHandler.NextObjectLink
                    }
                }
                else
                {
                    sValue = string.Format("CAST({0} AS {1}), ", sFullName, sTargetDefinition);    //semicolon is not removed in CNSCmpLogHandler.NextObjectLink
                }
            }
            else if (bOnlyStructured && curSourceType == DataTypeInd.ReferenceUDB)
            {
                // Reference columns in structured mode are cast to the source's target source
                // type; in unstructured mode they are cast to the target column's own type.
                if (oColSrc == null) return;
                #region Manage
                if (oColSrc.Datatype.TypeInd == DataTypeInd.ReferenceUDB && oColSrc.TargetSourceType != null)
                {
                    string sTargetDefinition = oColSrc.TargetSourceType.ShortDefinition(sSchemaName, GetQuotingType());
                    
                        sValue = string.Format("CAST({0} AS {1}), ", sFullName, sTargetDefinition);
                }
                #endregion
            }
            else if (bOnlyUnstructured && curTargetType == DataTypeInd.ReferenceUDB)
            {
                if (oColTar == null) return;
                #region Manage
                if (oColTar.Datatype.TypeInd == DataTypeInd.ReferenceUDB && oColTar.TargetSourceType != null)
                {
                    string sTargetDefinition = oColumnTarget.Datatype.ShortDefinition(sSchemaName, GetQuotingType());
                   
                        sValue = string.Format("CAST({0} AS {1}), ", sFullName, sTargetDefinition);
                }
                #endregion
            }


            #endregion
            return;
            }
            catch (Exception e)
            {
                RootManager.PLLogger.LogErrorRes(String.Format(Resources.Exc_UnableToAssembleFieldsValues,
                    Parent.GetFriendlyName(), GetFriendlyName()));
                RootManager.PLLogger.LogException(e);
            }
            finally
            {   
                // An empty value becomes ..NAME(value) inside a structured constructor. Otherwise
                // it is the source name, wrapped as COALESCE ("QTY", 0) when a nullable source
                // feeds a NOT NULL target whose default is 0. For character types in m_SUBSTRTypes
                // with source precision 100 and target 20, it becomes SUBSTR(value,1,20), .
                if (sValue == string.Empty)
                {
                    //Struct//XML/Default SRC//Default Tar/ => value
                    if (bValueStructured)
                    {
                        sValue = ".." + oColumnTarget.NameQuoted + "(" + CNSTextHelper.TrimEndCommas(sFullName) + ")";
                    }
                    else
                    {
                        sValue = oColumnTarget.DataDefault != null && oColumnTarget.NotNullable && !oColumnSource.NotNullable
                                     ? string.Format("COALESCE ({0}, {1})", sFullName, oColumnTarget.DataDefault)
                                     : sFullName;

                        //Get substr only for exact character types. N/A for structured types
                        if (m_SUBSTRTypes.Contains(oColumnTarget.Datatype.TypeInd) && m_SUBSTRTypes.Contains(oColumnSource.Datatype.TypeInd) && oColumnSource.Datatype.Precision > oColumnTarget.Datatype.Precision)
                            sValue = string.Format("SUBSTR({0},1,{1}), ", sValue, oColumnTarget.Datatype.Precision);
                    }

                }

                // An empty field becomes the field prefix plus the target name and ", "; the name
                // is left unquoted for user-defined targets.
                if (sField == string.Empty)
                {
                    if (IsTargetUserDefined(oColumnSource, oColumnTarget))
                    {
                        sField = sFieldPrefix + oColumnTarget.Name + ", ";        //fields have not significant trailing spaces
                    }
                    else
                    {
                        sField = sFieldPrefix + oColumnTarget.NameQuoted + ", ";        
                    }
                }
            }
        }
        #endregion

        #region CNS2PairWithChildren

        public override ICNSItemsList GetItems()
        {
            // Permissions are added as an extra child unless the NoPermissions option is set; the
            // cast expects the base list to implement IList.
            var lItems = base.GetItems();
            if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.NoPermissions))
                ((IList)lItems).Add(Permissions);

            return lItems;
        }

        #endregion

        #region ICNSNode

        /// <summary>
        /// <seealso cref="ICNSNode.ItemType"/>
        /// </summary>
        public override SQLObject ItemType
        {
            get { return SQLObject.Column; }
        }
        #endregion

        #region ICNSPair

        /// <summary>
        /// Strategies of filling columns. Distinguishes direct and optional collections.
        /// </summary>
        public override void Fill()
        {
            // Base filling runs first so that the pair's nodes are in place before permissions are
            // filled.
            base.Fill();

            FillPermissions();
        }

        public override string GetFriendlyName(bool bNoExtensions)
        {
            var bufFriendlyName = new StringBuilder();
            // Starts from NodeFirst's name, or NodeSecond's when the first side is absent; with
            // bNoExtensions only the name is returned.
            bufFriendlyName.Append(NodeFirst != null ? NodeFirst.Name : NodeSecond.Name);
            if (bNoExtensions) return bufFriendlyName.ToString();

            string sDatatype = null;
            string sDatatype1 = null;
            bool bInherited = false;
            bool bInherited1 = false;

            if (NodeFirst != null)
            {
                sDatatype = NodeFirst.Datatype.GetFriendlyName();
                bInherited = NodeFirst is CNS2Column_UDB && ((CNS2Column_UDB)NodeFirst).Inherited;
            }
            if (NodeSecond != null)
            {
                sDatatype1 = NodeSecond.Datatype.GetFriendlyName();
                bInherited1 = NodeSecond is CNS2Column_UDB && ((CNS2Column_UDB)NodeSecond).Inherited;
            }
            // With one side present its type is shown, as ID ( INTEGER ). With both present, ID (
            // INTEGER <> BIGINT ) is shown when the friendly type names differ, otherwise a single
            // type.
            if ((sDatatype == null) != (sDatatype1 == null))
            {
                bufFriendlyName.AppendFormat(" ( {0} )", (object)(sDatatype ?? sDatatype1));
            }
            else if (sDatatype != null)
            {
                if (sDatatype != sDatatype1)
                {
                    bufFriendlyName.AppendFormat(" ( {0} <> {1} )", sDatatype, sDatatype1);
                }
                else
                {
                    bufFriendlyName.AppendFormat(" ( {0} )", sDatatype);
                }
            }
            // Inherited is shown when a one-sided column is inherited or when both sides are. When
            // both exist and only one is inherited, both labels are shown side by side.
            if ((NodeFirst != null) != (NodeSecond != null) && (bInherited || bInherited1) || (NodeFirst != null) && (NodeSecond != null) && bInherited && bInherited1)
            {
                bufFriendlyName.AppendFormat(" ( {0} )", Resources.Column_FriendlyName_Inherited);
            }
            else if (NodeFirst != null && NodeSecond != null && bInherited != bInherited1)
            {
                bufFriendlyName.AppendFormat(" ( {0} <> {1} )", bInherited ? Resources.Column_FriendlyName_Inherited : Resources.Column_FriendlyName_NotInherited, bInherited1 ? Resources.Column_FriendlyName_Inherited : Resources.Column_FriendlyName_NotInherited);
            }
            return bufFriendlyName.ToString();
        }

        #endregion

        #region CNSPair

        /// <summary>
        /// <seealso cref="CNSPair.AddSyncMessages"/>
        /// </summary>
        protected override void AddSyncMessages(bool bDirection, List<ICNSSyncMessage> lMessages)
        {
            base.AddSyncMessages(bDirection, lMessages);

            //test case 120843
            if (PairServType == PairServerTypeInd.BothUDB)
            {
                // For UDB pairs migrated in SourceIntoTarget or SourceOverTarget mode whose parent
                // is selected as modified, a message is added when the cast is forbidden or
                // allowed only for Unicode databases. It carries the schema, table, column and
                // both type names: the quoted type for UDT columns, the upper-case friendly name
                // otherwise.
                var oSource = GetSource(bDirection) as CNS2Column_UDB;
                var oTarget = GetTarget(bDirection) as CNS2Column_UDB;
                // Exceptions from the casts and lookups inside are swallowed, so a failure only
                // drops these cast messages.
                try //catch for type casting
                {
                    if (oSource != null && oTarget != null 
                        && (RootManager.ManageMode == ManageModeInd.SourceIntoTarget 
                            || RootManager.ManageMode == ManageModeInd.SourceOverTarget)
                        && RootManager.IsItemSelectedForMigration(oSource.Parent, StateOfObjects.Modified))
                    {
                        var castMode = CastMode(bDirection);
                        if (castMode == DB2TypeCastingInd.Forbidden
                            || castMode == DB2TypeCastingInd.ExplicitlyForUnicodeDBs)
                        {
                            string sFirstType = oSource.HasUDT
                                                    ? oSource.Datatype.Custom.QuoteDouble()
                                                    : oSource.Datatype.GetFriendlyName().ToUpperInvariant();
                            string sTargetType = oTarget.HasUDT
                                                    ? oTarget.Datatype.Custom.QuoteDouble()
                                                    : oTarget.Datatype.GetFriendlyName().ToUpperInvariant();

                            if (castMode == DB2TypeCastingInd.Forbidden)
                            {
                                lMessages.Add(new CNS2SyncMessage(DB2SyncMsgId.Column_CanNotCastDatatype,
                                                      new[]
                                                          {
                                                              oSource.ParentSchema.Name.TrimEnd(), oSource.Parent.Name,
                                                              oSource.Name, sFirstType, sTargetType
                                                          }));
                            }
                            else if (castMode == DB2TypeCastingInd.ExplicitlyForUnicodeDBs)
                            {
                                lMessages.Add(new CNS2SyncMessage(DB2SyncMsgId.Column_CastOnlyForUnicodeDatabases,
                                                      new[]
                                                          {
                                                              oSource.ParentSchema.Name.TrimEnd(), oSource.Parent.Name,
                                                              oSource.Name, sFirstType, sTargetType
                                                          }));
                            }
                        }
                    }
                }
                catch (Exception) { }
            }


            //test case 124615
            var oSourceCol = GetSource(bDirection);
            var oTargetCol = GetTarget(bDirection);

            // The message is raised when a nullable column goes to a NOT NULL target that has no
            // default.
            if (oSourceCol != null && oTargetCol != null)
                if (oSourceCol.NotNullable == false && oTargetCol.NotNullable && oTargetCol.DataDefault == null)
                {
                    // The message carries the current manage mode name as its only argument.
                    lMessages.Add(
                        new CNS2SyncMessage(
                            DB2SyncMsgId.NonNullColumnWithoutDefault,
                            new[] { RootManager.ManageMode.ToString() }));
                }
        }
        #endregion

        #region ICNS2PairSyncronizable functions

        /// <summary>
        /// if datatypes are equal
        /// </summary>        
        public bool AreDatatypesEqual()
        {
            // Compares NodeFirst and NodeSecond directly, so both sides have to exist.
            return AreDatatypesEqual(NodeFirst.Datatype, NodeSecond.Datatype);
        }


        /// <summary>
        /// <seealso cref="CNS2Column.GetCompareStatus"/>
        /// </summary>
        public override CompareStatus GetCompareStatusForRecreate()
        {
            // Refines the base status only when it is Current; any other status is stored and
            // returned as it is. Each later check that finds a difference returns Modified.
            CompareStatus = base.GetCompareStatusForRecreate();

            if (CompareStatus == DorleRia.Schema.Common.PlInterfaces.CompareStatus.Current)
            {
                if (PairServType == PairServerTypeInd.BothUDB)
                {
                    // In UDB pairs, a column inherited on only one side counts as Modified, and
                    // one inherited on both sides is Current with no further checks.
                    if (((CNS2Column_UDB)NodeFirst).Inherited)
                    {
                        if (((CNS2Column_UDB)NodeSecond).Inherited)
                        {
                            return CompareStatus = DorleRia.Schema.Common.PlInterfaces.CompareStatus.Current;
                        }
                        return CompareStatus = DorleRia.Schema.Common.PlInterfaces.CompareStatus.Modified;
                    }
                    if (((CNS2Column_UDB)NodeSecond).Inherited)
                    {
                        return CompareStatus = DorleRia.Schema.Common.PlInterfaces.CompareStatus.Modified;
                    }

                }
                else
                {
                    // For non-UDB pairs, columns whose parents on both sides are auxiliary views
                    // keep the current status.
                    if (NodeFirst.Parent.ItemType == SQLObject.View && NodeSecond.Parent.ItemType == SQLObject.View &&
                        ((CNS2Table)NodeFirst.Parent).Type == CNS2Table.TypeInd.Auxilary &&
                        ((CNS2Table)NodeSecond.Parent).Type == CNS2Table.TypeInd.Auxilary)
                        return CompareStatus;
                }

                // The flag stays true, which turns on the detailed checks below, unless both
                // parents are query or staging tables, or the first parent is absent or a view.
                bool bSkipStatusForViewCols = true;
                var oTableFirst = NodeFirst.Parent as CNS2Table;
                if (oTableFirst != null && (oTableFirst.Type == CNS2Table.TypeInd.Query || oTableFirst.Type == CNS2Table.TypeInd.Staging))
                {
                    var oTableSecond = NodeSecond.Parent as CNS2Table;
                    if (oTableSecond != null && (oTableSecond.Type == CNS2Table.TypeInd.Query || oTableSecond.Type == CNS2Table.TypeInd.Staging))
                    {
                        bSkipStatusForViewCols = false;
                    }
                }
                else if (NodeFirst.Parent == null || NodeFirst.Parent is CNS2View)
                {
                    bSkipStatusForViewCols = false;
                }

                CNS2Column oSourceCol = NodeFirst;
                CNS2Column oTargetCol = NodeSecond;

                if (bSkipStatusForViewCols)
                {
                    // A BIGINT pair across the 9.7 boundary is reported Current when the source is
                    // 9.7 or later and the target older, or the reverse in Analytical mode.
                    // Columns that can carry an inline length get the same exemption.
                    if (oSourceCol.Datatype.BaseTypeInd == oTargetCol.Datatype.BaseTypeInd &&
                        oSourceCol.Datatype.BaseTypeInd == DataTypeInd.BigIntZOS)
                    {
                        if (
                            (oSourceCol.Connection.ServerVersion.CompareTo(CNSVersion.V9_7) >= 0 &&
                             oTargetCol.Connection.ServerVersion.CompareTo(CNSVersion.V9_7) < 0)
                            ||
                            (oSourceCol.Connection.ServerVersion.CompareTo(CNSVersion.V9_7) < 0 &&
                             oTargetCol.Connection.ServerVersion.CompareTo(CNSVersion.V9_7) >= 0 &&
                             RootManager.ManageMode == ManageModeInd.Analytical)
                            ) //don't highlight BIGINT in this case when just compare columns
                            return CompareStatus = DorleRia.Schema.Common.PlInterfaces.CompareStatus.Current;
                    }
                    if (oSourceCol.Datatype.BaseTypeInd == oTargetCol.Datatype.BaseTypeInd
                        && oSourceCol.CanColumnContainInlineLength())
                    {
                        if (
                            (oSourceCol.Connection.ServerVersion.CompareTo(CNSVersion.V9_7) >= 0 &&
                             oTargetCol.Connection.ServerVersion.CompareTo(CNSVersion.V9_7) < 0)
                            ||
                            (oSourceCol.Connection.ServerVersion.CompareTo(CNSVersion.V9_7) < 0 &&
                             oTargetCol.Connection.ServerVersion.CompareTo(CNSVersion.V9_7) >= 0 &&
                             RootManager.ManageMode == ManageModeInd.Analytical)
                            )
                            return CompareStatus = DorleRia.Schema.Common.PlInterfaces.CompareStatus.Current;
                    }

                    // Checks run in order: the datatype; then nullability, identity and
                    // generated-always, except for view nicknames; then the identity sequence
                    // settings. An identity source whose sequence is missing on either side
                    // throws.
                    if (!AreDatatypesEqual(oSourceCol.Datatype, oTargetCol.Datatype))
                    {
                        return CompareStatus = DorleRia.Schema.Common.PlInterfaces.CompareStatus.Modified;
                    }

                    if (Parent.ItemType != SQLObject.ViewNickName)
                    {
                        if (oSourceCol.NotNullable != oTargetCol.NotNullable || oSourceCol.Identity != oTargetCol.Identity
                            ||
                            oSourceCol.GeneratedAlways != oTargetCol.GeneratedAlways)
                        {
                            return CompareStatus = DorleRia.Schema.Common.PlInterfaces.CompareStatus.Modified;
                        }

                    }

                    if (oSourceCol.Identity)
                    {
                        if (oSourceCol.IdSequence == null || oTargetCol.IdSequence == null)
                        {
                            throw new ApplicationException("Identity sequence cannot be null when column is identity. Column name: " + this.GetFriendlyName());
                        }
                        if (!oSourceCol.IdSequence.IsEquals(oTargetCol.IdSequence, NodeSecond.ParentDatabase.Mapper, true, false))
                        {
                            return CompareStatus = DorleRia.Schema.Common.PlInterfaces.CompareStatus.Modified;
                        }
                    }


                }

                // Column position counts as a difference unless DoNotScriptColumnsOrder is set or
                // the parent is a view nickname.
                if (RootManager != null && !RootManager.PLSettings.GetBoolean(PlOptionIdx.DoNotScriptColumnsOrder) && Parent.ItemType != SQLObject.ViewNickName && oSourceCol.SeqNo != oTargetCol.SeqNo)
                {
                    return CompareStatus = DorleRia.Schema.Common.PlInterfaces.CompareStatus.Modified;
                }

                //z/OS & DB2 version 9/10
                if (oSourceCol.Hidden != oTargetCol.Hidden || oSourceCol.GenerateType != oTargetCol.GenerateType)
                {
                    // Hidden and generate-type differences count for UDB pairs, and for z/OS pairs
                    // only when both servers are 9.0 or later.
                    if (PairServType == PairServerTypeInd.BothUDB || (PairServType == PairServerTypeInd.BothZOS &&
                        oSourceCol.Connection.ServerVersion.CompareTo(CNSVersion.V9_0) >= 0 &&
                         oTargetCol.Connection.ServerVersion.CompareTo(CNSVersion.V9_0) >= 0)
                         )
                    {
                        return CompareStatus = DorleRia.Schema.Common.PlInterfaces.CompareStatus.Modified;
                    }
                }

                if (bSkipStatusForViewCols)
                {
                    // When the target server is UDB 9.7+ or z/OS 9.0+ and the target parent has
                    // renamed columns, every column checked here is reported Modified.
                    if (PairServType == PairServerTypeInd.BothUDB &&
                        NodeSecond.Connection.ServerVersion.CompareTo(CNSVersion.V9_7) >= 0 ||
                        PairServType == PairServerTypeInd.BothZOS &&
                        NodeSecond.Connection.ServerVersion.CompareTo(CNSVersion.V9_0) >= 0)
                    {
                        if (((CNS2NodeWithColumns)NodeSecond.Parent).RenamedColumns != null &&
                            ((CNS2NodeWithColumns)NodeSecond.Parent).RenamedColumns.Count > 0)
                        {
                            return DorleRia.Schema.Common.PlInterfaces.CompareStatus.Modified;
                        }
                    }
                    // UDB pairs then compare defaults (see CheckDataDefaultNonEqual_UDB), compact,
                    // compress and logging flags, generation expression, security label, inline
                    // length, datalink features, and reference target type and scope. z/OS pairs
                    // compare default kind and value, field procedure and the security-label flag.
                    switch (PairServType)
                    {
                        case PairServerTypeInd.BothUDB:
                            {
                                CNS2Column_UDB oSrc = (CNS2Column_UDB)NodeFirst;
                                CNS2Column_UDB oTgt = (CNS2Column_UDB)NodeSecond;

                                if (CheckDataDefaultNonEqual_UDB(oSrc, oTgt))
                                    return CompareStatus = DorleRia.Schema.Common.PlInterfaces.CompareStatus.Modified;

                                if (oSrc.Compact != oTgt.Compact || oSrc.Compressed != oTgt.Compressed ||
                                    oSrc.Logged != oTgt.Logged || oSrc.GenerationExpression != oTgt.GenerationExpression ||
                                    oSrc.SecLabel != oTgt.SecLabel || oSrc.InlineLength != oTgt.InlineLength
                                    )
                                    return CompareStatus = DorleRia.Schema.Common.PlInterfaces.CompareStatus.Modified;
                                if (oSrc.Datatype.TypeInd == DataTypeInd.DataLinkUDB &&
                                    oSrc.DatalinkFeatures != oTgt.DatalinkFeatures)
                                    return CompareStatus = DorleRia.Schema.Common.PlInterfaces.CompareStatus.Modified;
                                if (oSrc.Datatype.TypeInd == DataTypeInd.ReferenceUDB &&
                                    (!AreDatatypesEqual(oSrc.TargetSourceType, oTgt.TargetSourceType)
                                    || !Equals(oSrc.ScopeTable, oTgt.ScopeTable)))
                                    return DorleRia.Schema.Common.PlInterfaces.CompareStatus.Modified;

                                break;
                            }

                        case PairServerTypeInd.BothZOS:
                            {
                                CNS2Column_ZOS oSrc = (CNS2Column_ZOS)NodeFirst;
                                CNS2Column_ZOS oTgt = (CNS2Column_ZOS)NodeSecond;

                                if (oSrc.Default != oTgt.Default || oSrc.DataDefault != oTgt.DataDefault
                                    || oSrc.FieldProc != oTgt.FieldProc || oSrc.AsSecurityLabel != oTgt.AsSecurityLabel
                                    )
                                    return CompareStatus = DorleRia.Schema.Common.PlInterfaces.CompareStatus.Modified;

                                break;
                            }
                    }
                }
            }

            return CompareStatus;
        }




        /// <summary>
        /// Additional recreate comparison for columns
        /// <seealso cref="CNS2Column.CheckIfColsWillBeRecreated"/>
        /// </summary>
        public virtual bool RecreateBasedOnDependenciesNeedToAlter(bool bDirection)
        {
            // Returns true for a newly added source column, or for a modified one whose
            // nullability, Datatype or precision differs; all other states return false.
            if ((GetCompareStatusCurrentOnly() == DorleRia.Schema.Common.PlInterfaces.CompareStatus.Modified))
            {
                var oColSrc = GetSource(bDirection);
                var oColTar = GetTarget(bDirection);

                if (oColSrc.NotNullable != oColTar.NotNullable || oColSrc.Datatype != oColTar.Datatype
                    || oColSrc.Datatype.Precision != oColTar.Datatype.Precision)
                    return true;
            }
            else if (GetCompareStatusCurrentOnly() == DorleRia.Schema.Common.PlInterfaces.CompareStatus.AddSource)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// <seealso cref="ICNSPair.RecreateNeedToAlter"/>
        /// </summary>
        public override bool RecreateNeedToAlter(bool bDirection)
        {
            // Only modified pairs are examined, and any cast mode other than Implicitly returns
            // true at once. Each server family then returns true at the first listed difference;
            // mixed pairs fall through to false.
            if (GetCompareStatusCurrentOnly() == DorleRia.Schema.Common.PlInterfaces.CompareStatus.Modified)
            {
                ICNSVersion iServVerTar = GetSourceServerVersion(bDirection);

                if (CastMode(bDirection) != DB2TypeCastingInd.Implicitly)
                    return true;

                switch (PairServType)
                {
                    case PairServerTypeInd.BothUDB:
                        {
                            CNS2Column_UDB oColSrc = (CNS2Column_UDB)GetSource(bDirection);
                            CNS2Column_UDB oColTar = (CNS2Column_UDB)GetTarget(bDirection);

                            // A nullability change returns true below major version 9. From
                            // version 9 on it returns true only when the source table has a key
                            // sequence organization.
                            if (oColSrc.NotNullable != oColTar.NotNullable)
                            {
                                if (iServVerTar.Major >= 9)
                                {
                                    var oTable = oColSrc.Parent as CNS2Table_UDB;
                                    if (oTable != null && oTable.KeySequenceOrganization.IsExists)
                                        return true;
                                }
                                else
                                {
                                    return true;
                                }
                            }

                            // InlineLength counts only when the source value is larger, for
                            // example 200 against the target's 100. Hidden counts only below major
                            // version 10.
                            if (oColSrc.Compact != oColTar.Compact || oColSrc.Logged != oColTar.Logged ||
                                (oColSrc.Hidden != oColTar.Hidden && iServVerTar.Major < 10) ||  //guard for implicitly hidden and timestamps in z/OS 9
                                oColSrc.GenerateType != oColTar.GenerateType ||
                                oColSrc.InlineLength > oColTar.InlineLength)
                                return true;

                            if (oColTar.GenerateType == CNS2Column.GenerateTypeInd.RowChangeTimestamp && 
                                oColSrc.GeneratedAlways != oColTar.GeneratedAlways)
                                return true;

                            if (oColSrc.Datatype.TypeInd == DataTypeInd.DataLinkUDB && oColSrc.DatalinkFeatures != oColTar.DatalinkFeatures)
                                return true;

                            if (oColSrc.Datatype.TypeInd == DataTypeInd.ReferenceUDB)
                            {
                                if (!AreDatatypesEqual(oColSrc.TargetSourceType, oColTar.TargetSourceType, bDirection))
                                    return true;
                                if (!Equals(oColSrc.ScopeTable, oColTar.ScopeTable))
                                    //upd. case 125410 but if target ScopeTable==null & source!=null UDB should compare is it valid.
                                {
                                    // A differing scope returns true unless the target has a scope
                                    // table and the source has none.
                                    if (oColTar.ScopeTable == null || oColSrc.ScopeTable != null)
                                        return true;
                                }
                            }

                            // A type difference alone returns true when the target type is
                            // distinct or structured. For other targets it counts only in tables
                            // with a key sequence organization, along with identity, sequence,
                            // generated-always and default differences. Other UDB tables compare
                            // only identity start values.
                            if (!AreDatatypesEqual(oColSrc.Datatype, oColTar.Datatype, bDirection) &&
                                (oColTar.Datatype.TypeInd == DataTypeInd.DistinctTypeUDB || 
                                  oColTar.Datatype.TypeInd == DataTypeInd.StructuredTypeUDB))
                            {
                                return true;
                            }

                            var oCTargetTable = oColSrc.Parent as CNS2Table_UDB;
                            if (oCTargetTable != null && oCTargetTable.KeySequenceOrganization.IsExists)
                            {
                                if (!AreDatatypesEqual(oColSrc.Datatype, oColTar.Datatype, bDirection))
                                   return true;
                                
                                if (oColSrc.Identity != oColTar.Identity)
                                    return true;

                                if (oColSrc.Identity && oColTar.Identity && !oColSrc.IdSequence.IsEquals(oColTar.IdSequence, NodeSecond.ParentDatabase.Mapper, bDirection, false))
                                    return true;

                                if (oColSrc.GeneratedAlways != oColTar.GeneratedAlways)
                                    return true;
                                if (CheckDataDefaultNonEqual_UDB(oColSrc, oColTar))
                                {
                                    return true;
                                }
                            }
                            else if (oCTargetTable != null)
                            {
                                //test case 79602
                                if (oColSrc.Identity && oColTar.Identity && oColSrc.IdSequence.Start != oColTar.IdSequence.Start)
                                    return true;
                            }
                            break;
                        }
                    case PairServerTypeInd.BothZOS:
                        {
                            CNS2Column_ZOS oColSrc = (CNS2Column_ZOS)GetSource(bDirection);
                            CNS2Column_ZOS oColTar = (CNS2Column_ZOS)GetTarget(bDirection);

                            if (oColSrc.NotNullable != oColTar.NotNullable || oColSrc.Identity != oColTar.Identity ||
                                oColSrc.Hidden != oColTar.Hidden || oColSrc.GenerateType != oColTar.GenerateType
                                || oColSrc.FieldProc != oColTar.FieldProc || oColSrc.AsSecurityLabel != oColTar.AsSecurityLabel
                                )
                            {
                                return true;
                            }
                            // Below major version 9, changes to the z/OS default kind or value
                            // also return true; identity start values are compared on every
                            // version.
                            if (iServVerTar.Major < 9)
                            {
                                if (oColSrc.Default != oColTar.Default || oColSrc.DataDefault != oColTar.DataDefault)
                                    return true;
                            }

                            if (oColSrc.Identity && oColTar.Identity && oColSrc.IdSequence.Start != oColTar.IdSequence.Start)
                                return true;

                            break;
                        }
                }
            }

            return false;
        }
        #endregion

        #region Internal helper functions
        /// <summary>
        /// Check data default for nonequal
        /// </summary>
        internal static bool CheckDataDefaultNonEqual_UDB(CNS2Column_UDB oSource, CNS2Column_UDB oTarget)
        {
            //skip 'schemaname.typename(parameters)' because DB2 can use different path-schema search order when
            //creating DB object - 'schemaname' may vary
            if (oSource.DataDefault != oTarget.DataDefault)
            {
                // Defaults that differ as text count as equal when the column is a distinct type
                // and both match their type's constructor pattern or "SYSIBM"."BLOB"(''). For
                // example, "S1"."MONEY"(0) against "S2"."MONEY"(0) is not reported. For other
                // types any text difference, including a null on one side, returns true.
                if (oSource.Datatype.TypeInd == DataTypeInd.DistinctTypeUDB &&
                    oSource.DataDefault != null && oTarget.DataDefault != null)
                {
                    string sEmptyDefaultSrc = "\"" + oSource.Datatype.Custom.Owner + "\"";
                    sEmptyDefaultSrc += ".\"" + oSource.Datatype.Custom.Name + "\"\\(.*\\)";
                    sEmptyDefaultSrc += "|" + "\"SYSIBM\".\"BLOB\"\\(''\\)";

                    if (Regex.IsMatch(oSource.DataDefault, sEmptyDefaultSrc, RegexOptions.Compiled))
                    {
                        string sEmptyDefaultTarg = "\"" + oTarget.Datatype.Custom.Owner + "\"";
                        sEmptyDefaultTarg += ".\"" + oTarget.Datatype.Custom.Name + "\"\\(.*\\)";
                        sEmptyDefaultTarg += "|" + "\"SYSIBM\".\"BLOB\"\\(''\\)";

                        if (!Regex.IsMatch(oTarget.DataDefault, sEmptyDefaultTarg, RegexOptions.Compiled))
                            return true;
                    }
                }
                else
                    return true;
            }

            return false;
        }

        public DB2TypeCastingInd CastMode(bool bDirection)
        {
            bool bNeedReorg;
            // Overload that discards the reorganization hint.
            return CastMode(bDirection, out bNeedReorg);
        }
        /// <summary>
        /// Type casting mode performed by CNS2Datatype.CastingSupport()
        /// </summary>
        /// <param name="bDirection">Synchronisation direction</param>
        /// <param name="bReorgRecommended">Returns true if reorganization is recommended</param>
        public DB2TypeCastingInd CastMode(bool bDirection, out bool bReorgRecommended)
        {
            CNS2Column curSource = GetSource(bDirection);
            CNS2Column oColTarget = GetTarget(bDirection);

            //prepare additional data and wrap call to static function
            bool bPartOfKey = false;
            bool bPartOfIndex = false;
            bool bPartOfPartKey = false;

            // Membership flags are gathered only when the source server major version is 9 or
            // later and the source parent is a UDB table. The partitioning key, partition columns
            // and dimensions are searched by the source column name; otherwise all three flags
            // stay false.
            if (GetSourceServerVersion(bDirection).Major >= 9)
            {
                var oTable = curSource.Parent as CNS2Table_UDB;
                if (oTable != null)
                {
                    bPartOfKey = oTable.Partitioning.IsExists &&
                                 oTable.Partitioning.ContainsColumn(curSource.Name);
                    bPartOfPartKey = oTable.PartitionColumns != null &&
                                     oTable.PartitionColumns.Values.Contains(curSource.Name);
                    bPartOfIndex = oTable.DimensionsContainsColumn(curSource.Name);
                }
            }

            // CastingSupport decides from both datatypes, the source DB type and version, the
            // target database mapper and the membership flags, and also reports whether a
            // reorganization is recommended.
            return CNS2Datatype.CastingSupport(curSource.Datatype, oColTarget.Datatype, curSource.DBType,
                                                            curSource.Connection.ServerVersion,
                                                            NodeSecond.ParentDatabase.Mapper, bDirection,
                                                            bPartOfKey, bPartOfIndex, bPartOfPartKey, out bReorgRecommended);
        }
        #endregion

    }
}
