/*
 * Scripts DB2 distinct types for a compared pair of nodes. It has separate CREATE builders for UDB
 * and z/OS servers, a DROP that handles types inside a module, and an ALTER limited to comments
 * and permissions. GetCompareStatusForRecreate detects structural differences: it returns
 * Different for unequal base types, or on z/OS for an unequal subtype or encoding.
 * RecreateNeedToAlter turns any status other than Identical into true. AddSyncMessages reports a
 * schema name that is too long for older UDB servers, and warns when changing the base type of a
 * referenced UDB type may cause casting errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DorleRia.Schema.Common;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    public class CNS2PairDistinctType : CNS2TopPair<CNS2DistinctType, CNSPair>
    {
        #region Script generation
        /// <summary>
        /// The Type and Comment names label the blocks appended by the two CREATE builders.
        /// </summary>
        private enum BlockInd : int
        {
            SetSQLID,
            SetSchema,
            Type,
            Comment,
            ResetSQLID,
            ResetSchema,
        }

        /// <summary>
        /// The target is cast to CNS2DistinctType_UDB, so this builder expects a UDB node; a null
        /// target gives an empty string. The statement is built in this order: header, base type, a
        /// version-dependent comparison or type-rules clause, delimiter, comments, and (outside
        /// AlterCreate mode) permissions.
        /// </summary>
        protected override string ScriptCreate_UDB(IScriptBuilder iSB)
        {
            iSB.InitBuilder();
            CNS2DistinctType_UDB tObj = (CNS2DistinctType_UDB)GetTarget(iSB.Direction);
            if (tObj == null)
            {
                return String.Empty;
            }
            string tSchem = tObj.FullID.SchemaName;
            bool addComparisons = true;
            // Large object and long base types get no WITH COMPARISONS clause on servers older
            // than 10.5. Every other base type keeps it.
            switch (tObj.BaseType.TypeInd)
            {
                case DataTypeInd.BLOB:
                case DataTypeInd.CLOB:
                case DataTypeInd.DATALINK:
                case DataTypeInd.DBCLOB:
                case DataTypeInd.LONGVARGRAPHIC:
                case DataTypeInd.LONG_VARCHAR:
                    addComparisons = false;
                    break;
            }

            string typeCreateStmt;
            // A type owned by a module is added through ALTER MODULE, using PUBLISH when the type
            // is published and ADD otherwise. The module name is qualified with the type's schema
            // name.
            if(Parent.ItemType == SQLObject.Modules)
            {
                typeCreateStmt = String.Format("ALTER MODULE {0}\r\n  {1} DISTINCT TYPE {2} AS",
                            tObj.Parent.ScriptFullName(tSchem), tObj.Published ? "PUBLISH" : "ADD", tObj.NameQuoted);
            }
            else
            {
                typeCreateStmt = String.Format("CREATE DISTINCT TYPE {0}\r\n  AS",
                            tObj.ScriptFullName(tSchem));
            }

            // The two placeholders receive the base type definition and an optional explicit
            // length.
            typeCreateStmt += " {0}{1}";
            // The length is added only for CHARACTER with a positive precision other than 254. For
            // example, precision 10 appends " (10) ", while 254 or 0 appends nothing.
            iSB.AppendFormat(BlockInd.Type.ToString(), typeCreateStmt, tObj.BaseType.Definition(tSchem, GetQuotingType()),
                  tObj.BaseType.TypeInd == DataTypeInd.CHARACTER && tObj.BaseType.Precision != 254 && tObj.BaseType.Precision > 0 ? " (" + tObj.BaseType.Precision.ToString() + ") " : string.Empty);
            // The version checked is that of the server the script will run on, not that of either
            // compared side.
            if (RootManager.ServerForExecute.Connection.ServerVersion.CompareTo("10.5") < 0)
            {
                if (addComparisons)
                {
                    iSB.Append(" WITH COMPARISONS");
                }
            }
            else
            {
                // Only strong and weak typing produce a clause. NOT NULL and the CHECK constraint
                // are written only for weak typing, each on its own line.
                switch (tObj.TypeRules)
                {
                    case CNS2DistinctType_UDB.TypeRulesInd.StrongTyping:
                        iSB.Append(" WITH STRONG TYPE RULES");
                        break;
                    case CNS2DistinctType_UDB.TypeRulesInd.WeakTyping:
                        iSB.Append(" WITH WEAK TYPE RULES");
                        if (!tObj.Nulls)
                            iSB.Append("\r\n  NOT NULL");
                        if(!String.IsNullOrEmpty(tObj.ConstrainText))
                            iSB.Append("\r\n  CHECK(" + tObj.ConstrainText + ")");
                        break;
                }
            }
            iSB.Append(StatementDelimiter);
            iSB.Append(BlockInd.Comment.ToString(), PrintComment(iSB));
            if (iSB.GenerationMode != ScriptGenerationMode.AlterCreate)
                ScriptPermissions(iSB, true, false);
            return iSB.BuiltScript;
        }

        /// <summary>
        /// Writes the whole z/OS CREATE statement in one AppendFormat call, delimiter included.
        /// Subtype and encoding are rendered from their enum names with every underscore turned
        /// into a space, so a member named A_B appears as "A B". NONE omits the part, and the CCSID
        /// part is also omitted while AlterAnywayIfWontSuccess is on.
        /// </summary>
        protected override string ScriptCreate_ZOS(IScriptBuilder iSB)
        {
            iSB.InitBuilder();
            CNS2DistinctType_ZOS tObj = (CNS2DistinctType_ZOS)GetTarget(iSB.Direction);
            if (tObj == null)
            {
                return String.Empty;
            }
            string tSchem = tObj.FullID.SchemaName;
            iSB.AppendFormat(BlockInd.Type.ToString(), "CREATE DISTINCT TYPE {0}\r\n  AS {1}{2}{3}{4}",
                  tObj.ScriptFullName(tSchem), tObj.BaseType.ShortDefinition(tSchem, GetQuotingType()),
                  tObj.Subtype == CNS2DistinctType_ZOS.SubtypeInd.NONE ? string.Empty : " " + tObj.Subtype.ToString().Replace('_', ' '),
                  tObj.Encoding == DB2EncodingInd.NONE || RootManager.PLSettings.GetBoolean(PlOptionIdx.AlterAnywayIfWontSuccess) ? string.Empty : " CCSID " + tObj.Encoding.ToString().Replace('_', ' '),
                  StatementDelimiter);
            iSB.Append(BlockInd.Comment.ToString(), PrintComment(iSB));
            if (iSB.GenerationMode != ScriptGenerationMode.AlterCreate)
                ScriptPermissions(iSB, true, false);
            return iSB.BuiltScript;
        }

        /// <summary>
        /// The result does not depend on bDirection. Any status other than Identical, including
        /// Different set by this class for base type, subtype or encoding, requests a recreate.
        /// </summary>
        public override bool RecreateNeedToAlter(bool bDirection)
        {
            if (GetCompareStatusForRecreate() == CompareStatus.Identical)
            {
                // Update comment
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only remarks and permissions are scripted, each only when it differs between the nodes.
        /// Any other difference already makes RecreateNeedToAlter true.
        /// </summary>
        public override string ScriptAlter(IScriptBuilder iSB)
        {
            iSB.InitBuilder();
            if (NodeFirst == null || NodeSecond == null)
            {
                return String.Empty;
            }
            if (this.NonEqualRemarks())
            {
                iSB.Append(PrintComment(iSB));
            }
            if (this.NonEqualPermissions())
            {
                ScriptPermissions(iSB, true, true);
            }
            return iSB.BuiltScript;
        }

        /// <summary>
        /// A type inside a module is dropped with ALTER MODULE ... DROP DISTINCT TYPE against its
        /// parent, and a missing source or one without a parent schema yields an empty string. All
        /// other types use the base DROP.
        /// </summary>
        public override string ScriptDrop(IScriptBuilder iSB)
        {
            if(Parent.ItemType == SQLObject.Modules)
            {
                CNS2Node tN = GetSource(iSB.Direction);
                if (tN == null || tN.ParentSchema == null)
                {
                    return string.Empty;
                }
                iSB.AppendFormat(null, "ALTER MODULE {0}\r\n  DROP DISTINCT TYPE {1}{2}", tN.Parent.ScriptFullName(), tN.NameQuoted, StatementDelimiter);
                return iSB.BuiltScript;
            }
            else return base.ScriptDrop(iSB);
        }
        #endregion

        #region Metadata support
        public override SQLObject ItemType
        {
            get { return SQLObject.Type; }
        }

        /// <summary>
        /// overrides somearizes the status of this pair for recreate scripts
        /// </summary>
        public override CompareStatus GetCompareStatusForRecreate()
        {
            // The base result is stored in CompareStatus and refined only when it is Identical.
            // Pairs where both sides are UDB get no check beyond the base type.
            CompareStatus = base.GetCompareStatusForRecreate();
            if (CompareStatus == CompareStatus.Identical)
            {
                CNS2DistinctType nFirst = NodeFirst;
                CNS2DistinctType nSecond = NodeSecond;
                // first check is the same as in alter if datatypes are different then notone crease is needed
                if (!AreDatatypesEqual(nFirst.BaseType, nSecond.BaseType))
                {
                    // Base types that AreDatatypesEqual reports as unequal force Different for
                    // every server combination.
                    return CompareStatus.Different;
                }
                switch (PairServType)
                {
                    case PairServerTypeInd.BothUDB:
                        // Both are UDB
                        // Nothing here to compare
                        break;
                    case PairServerTypeInd.BothZOS:
                    {
                        // Both are ZOS
                        CNS2DistinctType_ZOS t1stDistincType = (CNS2DistinctType_ZOS) nFirst;
                        CNS2DistinctType_ZOS t2ndDistincType = (CNS2DistinctType_ZOS) nSecond;
                        // An encoding difference counts only while AlterAnywayIfWontSuccess is
                        // off, whereas a subtype difference always counts.
                        if ((t1stDistincType.Encoding != t2ndDistincType.Encoding 
                            && !RootManager.PLSettings.GetBoolean(PlOptionIdx.AlterAnywayIfWontSuccess))
                            || t1stDistincType.Subtype != t2ndDistincType.Subtype)
                        {
                            return CompareStatus.Different;
                        }
                    }
                        break;
                }
            }
            return CompareStatus;
        }

        /// <summary>
        /// ReferencedBy is appended after the base items.
        /// </summary>
        public override ICNSItemsList GetItems()
        {
            ICNSItemsList ils = base.GetItems();
            ils.Add(ReferencedBy);
            return ils;
        }

        /// <summary>
        /// Adds messages after those of the base class, in two independent checks: schema name
        /// length, then casting between base types.
        /// </summary>
        protected override void AddSyncMessages(bool bDirection, List<ICNSSyncMessage> lMessages)
        {
            base.AddSyncMessages(bDirection, lMessages);

            CNS2DistinctType tSecond = GetTarget(bDirection);
            if (tSecond != null && tSecond.DBType == DBInd.UDB)
            {
                // On a UDB target whose server version compares below 9.2, a schema name longer
                // than 8 characters is reported with the target's type name, name and owner.
                if (tSecond.Connection.ServerVersion.CompareTo("9.2") < 0)
                {
                    if (tSecond.FullID.GetParent(SQLObject.Schema).Name.Length > 8)
                    {
                        lMessages.Add(new CNS2SyncMessage(DB2SyncMsgId.Type_CanNotCreate_SchemaNameTooLong,
                            PLHelper.Switcher.GetTypeName(tSecond.ItemType), tSecond.Name,
                            tSecond.FullID.Owner));
                    }
                }
            }
            switch (PairServType)
            {
                case PairServerTypeInd.BothUDB:
                    {
                        CNS2DistinctType t1stDistType = GetSource(bDirection);
                        CNS2DistinctType t2ndDistType = GetTarget(bDirection);
                        try
                        {
                            if (t1stDistType != null && t2ndDistType != null)
                            {
                                // The casting check runs only when both nodes exist and the source
                                // type is referenced by other objects.
                                if (t1stDistType.ReferencedBy.Any())
                                {
                                    StringBuilder sRefs = new StringBuilder();
                                    int cnt = 0;
                                    foreach (ICNSNode refe in t1stDistType.ReferencedBy)
                                    {
                                        sRefs.Append(refe.FullID.ToString());
                                        sRefs.Append(", ");
                                        // cnt is tested before it is incremented, so the twelfth
                                        // reference triggers the break. The list therefore holds
                                        // at most 12 names followed by "..", while a shorter list,
                                        // such as one with 3 names, simply ends with "." after
                                        // TrimEndCommas.
                                        if (cnt++ > 10)
                                        {
                                            sRefs.TrimEndCommas();
                                            sRefs.Append("..");
                                            break;
                                        }
                                    }
                                    sRefs.TrimEndCommas();
                                    sRefs.Append(".");
                                    DB2TypeCastingInd isSupported = CNS2Datatype.CastingSupport(t1stDistType.BaseType,
                                        t2ndDistType.BaseType, DBInd.UDB, GetSourceServerVersion(bDirection),
                                        NodeSecond.ParentDatabase.Mapper, true);
                                    // CastingSupport compares the source base type with the target
                                    // base type for UDB at the source server version. A result of
                                    // NO yields a warning listing the references,
                                    // ExplicitlyForUnicodeDBs yields a non-Unicode warning without
                                    // them, and any other result adds nothing.
                                    if (isSupported == DB2TypeCastingInd.NO)
                                    {
                                        lMessages.Add(new CNS2SyncMessage(DB2SyncMsgId.UDT_CastingCanCauseErrors,
                                            t1stDistType.ParentSchema.Name.TrimEnd(), t1stDistType.Name,
                                            t1stDistType.BaseType.GetFriendlyName().ToUpperInvariant(),
                                            t2ndDistType.BaseType.GetFriendlyName().ToUpperInvariant(),
                                            sRefs.ToString()));
                                    }
                                    else if (isSupported == DB2TypeCastingInd.ExplicitlyForUnicodeDBs)
                                    {
                                        lMessages.Add(new CNS2SyncMessage(
                                            DB2SyncMsgId.UDT_CastingCanCauseErrorsForNonunicodeDBs,
                                            t1stDistType.ParentSchema.Name.TrimEnd(), t1stDistType.Name,
                                            t1stDistType.BaseType.GetFriendlyName().ToUpperInvariant(),
                                            t2ndDistType.BaseType.GetFriendlyName().ToUpperInvariant()));
                                    }
                                }
                            }
                        }
                        catch (Exception)
                        {
                            // some kind of error with casting sypport, skip checking silently
                        }
                    }
                    break;
            }
        }

        #endregion metadata support
    }

}
