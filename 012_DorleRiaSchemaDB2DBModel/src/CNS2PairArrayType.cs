/*
 * Scripts DB2 array types, handled as a kind of distinct type pair. Create builds a type
 * definition from the base element type, an optional character precision, and an ARRAY[...] clause
 * holding either a maximum length or an index type. z/OS associative arrays can also carry CCSID
 * clauses. Types owned by a module are added, published or dropped through ALTER MODULE rather
 * than CREATE TYPE and DROP TYPE. Recreation is needed when the base check says so, or when the
 * nodes' definitions differ.
 */
using System;
using System.Linq;
using System.Text;

using DorleRia.Schema.Common.PlInterfaces;

using IBM.Data.DB2;

namespace DorleRia.Schema.DB2.DBModel
{
    public class CNS2PairArrayType : CNS2PairDistinctType
    {
        /// <summary>
        /// Block names passed to the script builder. The create methods here use Type and Comment.
        /// </summary>
        private enum BlockInd
        {
            SetSQLID = 0,
            SetSchema,
            Type,
            Comment,
            ResetSQLID,
            ResetSchema
        }

        protected override string ScriptCreate_UDB(IScriptBuilder iSB)
        {
            iSB.InitBuilder();

            CNS2ArrayType_UDB nsArrayType = (CNS2ArrayType_UDB)GetTarget(iSB.Direction);
            if (null == nsArrayType)
            {
                return string.Empty;
            }
            string sSchemaName = nsArrayType.FullID.SchemaName;


            string formatStr;
            // A module parent gives ALTER MODULE ... PUBLISH TYPE or ADD TYPE, chosen by
            // Published. Otherwise CREATE OR REPLACE TYPE is used when the builder allows it, and
            // CREATE TYPE when it does not.
            if (Parent.ItemType == SQLObject.Module)
            { 
                formatStr = string.Format("ALTER MODULE {0}\r\n  {1} TYPE {2} AS", 
                                          ((CNS2Node)nsArrayType.Parent).ScriptFullName(sSchemaName),
                                          nsArrayType.Published ? "PUBLISH" : "ADD", 
                                          nsArrayType.NameQuoted);
            }
            else if (MeetsRequirementsForUsingCreateOrReplace(iSB))
            {
                formatStr = string.Format("CREATE OR REPLACE TYPE {0}\r\n  AS", nsArrayType.ScriptFullName(sSchemaName));
            }
            else
            {
                formatStr = string.Format("CREATE TYPE {0}\r\n  AS", nsArrayType.ScriptFullName(sSchemaName));
            }
 
            // The four placeholders appended after AS are the base type definition, the precision,
            // the ARRAY clause and the statement delimiter.
            formatStr = formatStr + " {0}{1}{2}{3}";
            // Plain arrays put a length in the brackets, left empty when it equals the default.
            // Other subtypes put the index type there. Example: a character base with precision 10
            // adds (10), and precision 254 or 0 adds nothing.
            if (nsArrayType.ArraySubType == ArraySubTypeInd.Array)
            {
                iSB.AppendFormat(BlockInd.Type.ToString(),
                                 formatStr,
                                 nsArrayType.BaseType.Definition(sSchemaName, GetQuotingType())/*Use BaseType. DON'T USE Type!!!*/,
                                 nsArrayType.BaseType.TypeInd == DataTypeInd.Character &&
                                 nsArrayType.BaseType.Precision != 254 &&
                                 nsArrayType.BaseType.Precision > 0
                                     ? " (" + nsArrayType.BaseType.Precision + ") "
                                     : string.Empty, //In other cases length is not specified. Not LENGTH it is PRECISION.
                                 string.Format(" ARRAY[{0}]",
                                               nsArrayType.ARRAY_LENGTH == CNS2ArrayType_UDB.DefaultARRAYLENGTH
                                                   ? string.Empty
                                                   : nsArrayType.ARRAY_LENGTH.ToString()),
                                 StatementDelimiter);
            }
            else
            {
                iSB.AppendFormat(BlockInd.Type.ToString(),
                                 formatStr,
                                 nsArrayType.BaseType.Definition(sSchemaName, GetQuotingType())/*Use BaseType. DON'T USE Type!!!*/,
                                 nsArrayType.BaseType.TypeInd == DataTypeInd.Character &&
                                 nsArrayType.BaseType.Precision != 254 &&
                                 nsArrayType.BaseType.Precision > 0
                                     ? " (" + nsArrayType.BaseType.Precision + ") "
                                     : string.Empty, //In other cases length is not specified. Not LENGTH it is PRECISION.
                                 string.Format(" ARRAY[{0}]", nsArrayType.ArrayIndexType),
                                 StatementDelimiter);
            }

            iSB.Append(BlockInd.Comment.ToString(), PrintComment(iSB));

            // Permissions are added here only outside Alter mode.
            if (iSB.GenerationMode != ScriptGenerationMode.Alter)
            {
                ScriptPermissions(iSB, true, false);
            }
            return iSB.BuiltScript;
        }

        protected override string ScriptCreate_ZOS(IScriptBuilder iSB)
        {
            iSB.InitBuilder();

            CNS2ArrayType_ZOS nsArrayType = (CNS2ArrayType_ZOS)GetTarget(iSB.Direction);
            if (null == nsArrayType)
            {
                return string.Empty;
            }
            string sSchemaName = nsArrayType.FullID.SchemaName;

            // z/OS has no module branch and no CREATE OR REPLACE form. Only the Array and
            // AssociativeArray subtypes write a type statement; any other subtype leaves just the
            // comment and permissions.
            string strFormat = string.Format("CREATE TYPE {0}\r\n  AS", nsArrayType.ScriptFullName(sSchemaName));
            if (nsArrayType.ArraySubType == ArraySubTypeInd.Array)
            {
                strFormat = strFormat + " {0}{1}{2}{3}";

                iSB.AppendFormat(BlockInd.Type.ToString(),
                                 strFormat,
                                 nsArrayType.BaseType.Definition(sSchemaName, GetQuotingType())/*Use BaseType. DON'T USE Type!!!*/,
                                 nsArrayType.BaseType.TypeInd == DataTypeInd.Character &&
                                 nsArrayType.BaseType.Precision != 254 &&
                                 nsArrayType.BaseType.Precision > 0
                                     ? " (" + nsArrayType.BaseType.Precision + ") "
                                     : string.Empty, //In other cases length is not specified. Not LENGTH it is PRECISION.
                                 string.Format(" ARRAY[{0}]",
                                               nsArrayType.ARRAY_LENGTH == CNS2ArrayType_ZOS.DefaultARRAYLENGTH
                                                   ? string.Empty
                                                   : nsArrayType.ARRAY_LENGTH.ToString()),
                                 StatementDelimiter);
            }
            else if (nsArrayType.ArraySubType == ArraySubTypeInd.AssociativeArray)
            {
                strFormat = strFormat + " {0}{1}{2}{3}{4}";

                // The CCSID clause is built from the encoding name with underscores turned into
                // spaces, so an encoding named A_B gives CCSID A B. It stays empty when the
                // encoding is Unknown or parser errors are set to be ignored. It is added after
                // the base type and after the index type only when each of them is VARCHAR.
                string encoding = nsArrayType.Encoding != DB2EncodingInd.Unknown &&
                                  !RootManager.PLSettings.GetBoolean(PlOptionIdx.RO_IgnoreDd2ParserErrors)
                                      ? " CCSID " + nsArrayType.Encoding.ToString().Replace('_', ' ')
                                      : string.Empty;

                iSB.AppendFormat(BlockInd.Type.ToString(),
                                 strFormat,
                                 nsArrayType.BaseType.Definition(sSchemaName, GetQuotingType())/*Use BaseType. DON'T USE Type!!!*/,
                                 nsArrayType.BaseType.TypeInd == DataTypeInd.Character &&
                                 nsArrayType.BaseType.Precision != 254 &&
                                 nsArrayType.BaseType.Precision > 0
                                     ? " (" + nsArrayType.BaseType.Precision + ") "
                                     : string.Empty, //In other cases length is not specified. Not LENGTH it is PRECISION.
                                 nsArrayType.BaseType.TypeInd != DataTypeInd.VarChar ? string.Empty : encoding,
                                 string.Format(" ARRAY[{0}{1}]",
                                               nsArrayType.ArrayIndexType,
                                               nsArrayType.ArrayIndexType.TypeInd != DataTypeInd.VarChar
                                                   ? string.Empty
                                                   : encoding), StatementDelimiter);
            }

            // The comment block follows the type statement, and permissions follow only outside
            // Alter mode.
            iSB.Append(BlockInd.Comment.ToString(), PrintComment(iSB));
            if (iSB.GenerationMode != ScriptGenerationMode.Alter)
            {
                ScriptPermissions(iSB, true, false);
            }
            return iSB.BuiltScript;
        }

        public override string ScriptDrop(IScriptBuilder iSB)
        {
            // A type inside a module is dropped through ALTER MODULE; the type name is written
            // quoted, as in the create script.
            if (Parent.ItemType == SQLObject.Module)
            {
                CNS2Node nsType = GetSource(iSB.Direction);
                // Nothing is dropped when the source node or its schema is missing.
                if (null == nsType || null == nsType.ParentSchema)
                {
                    return string.Empty;
                }

                iSB.AppendFormat(null,
                                 "ALTER MODULE {0}\r\n  DROP TYPE {1}{2}", ((CNS2Node)nsType.Parent).ScriptFullName(), nsType.NameQuoted, StatementDelimiter);
                return iSB.BuiltScript;
            }
            // Types outside a module use the distinct type drop.
            return base.ScriptDrop(iSB);
        }

        public override SQLObject ItemType
        {
            get { return SQLObject.ArrayType; }
        }

        public override bool RecreateNeedToAlter(bool bDirection)
        {
            // Any reason for recreation found by the base check takes precedence.
            if (base.RecreateNeedToAlter(bDirection))
            {
                return true;
            }
            switch (PairServType)
            {
                case PairServerTypeInd.BothZOS:
                    {
                        CNS2ArrayType_ZOS firstType = (CNS2ArrayType_ZOS)NodeFirst;
                        CNS2ArrayType_ZOS secondType = (CNS2ArrayType_ZOS)NodeSecond;

                        // For two z/OS nodes, the decision is delegated entirely to
                        // NeedRecreateTo.
                        return firstType.NeedRecreateTo(secondType);//All definintion-related properties are checked in that method
                    }
                case PairServerTypeInd.BothUDB:
                    {
                        CNS2ArrayType_UDB firstType = (CNS2ArrayType_UDB)NodeFirst;
                        CNS2ArrayType_UDB secondType = (CNS2ArrayType_UDB)NodeSecond;
                        
                        //Can't use IDataType.IsEquals(IDataType) because "distinct types ", "alias" and "typed tables" are not supported 
                        //for UDB arrays.

                        if (firstType.ArraySubType != secondType.ArraySubType)
                        {
                            // For two UDB nodes, a difference in subtype, index type or array
                            // length each needs recreation.
                            return true;
                        }
                      
                        if (firstType.ArrayIndexType != secondType.ArrayIndexType)
                        {
                            return true;
                        }

                        if (firstType.ARRAY_LENGTH != secondType.ARRAY_LENGTH)
                        {
                            return true;
                        }

                        return false;
                    }
                default:
                    // Pairs mixing UDB and z/OS never need recreation from this check beyond the
                    // base result.
                    return false;
            }
        }
    }
}
