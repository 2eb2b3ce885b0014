/*
 * Helpers that turn DB2 catalog rows into model nodes for the loader. Reference rows go through
 * GetRefNodeId, which uses SwitchType to map a one-character type code to an SQLObject kind and
 * builds a NodeId path, and ExtractReference then adds the resulting constraint pair to the
 * database's ReferenceGraph. Grantee names become grant holder nodes that are looked up in the
 * database and created only when missing. UDB datatype rows are filled through FillDatatype_UDB
 * and FillSysType_UDB using the static s_dictTypesUDB lookup, z/OS storage attributes are copied
 * into DB2ZOSPhysAttrs, and table and view bodies are parsed through TextsParser. Failures are
 * logged through RootManager.PLLogger, and most of them also increase the instance error counter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel.Base.Loader.Loaders;

namespace DorleRia.Schema.DB2.DBModel
{
    public sealed partial class CNS2Loader : CNSLoader
    {
        /// <summary>
        /// Unboxes the value, so it must be a boxed Int16. Only the value 1 gives true, and every
        /// other value gives false.
        /// </summary>
        private static bool Int16ToBool(object oVal)
        {
            return (Int16)oVal == 1;
        }
        private void ExtractReference(IDataRecord row, CNS2Database oDbParent)
        {
            // Example message: "Refs." = <Constraint DB2ADMIN.SQL190504155912300 DB2ADMIN.STAFF:SQL190504155912160>
            // The reference is represented as a pair of source and target constraints. This constraint pair is stored as ReferenceGraph edges.
            // Example message edges: DB2ADMIN.STAFF:SQL190504155912160 and DB2ADMIN.SQL190504155912300

            NodeId oSourceConstraint = GetRefNodeId(row, true, oDbParent.DBType);
            // The B-prefixed columns give the source constraint and the D-prefixed columns give
            // the target, because GetRefNodeId is called with bB set to true and then false.
            NodeId oTargetConstraint = GetRefNodeId(row, false, oDbParent.DBType);

            object oMUTUAL;
            // MUTUAL is optional. A missing column or any value other than 1 leaves bMUTUAL false.
            bool bMUTUAL = row.TryGetValue("MUTUAL", out oMUTUAL) && Convert.ToInt32(oMUTUAL) == 1;

            // The edge is always added with the target first. A mutual row also adds the reverse
            // edge, so two edges link the same constraints.
            oDbParent.ReferenceGraph.AddReference(oTargetConstraint, oSourceConstraint);
            if (bMUTUAL)
                oDbParent.ReferenceGraph.AddReference(oSourceConstraint, oTargetConstraint);
        }

        public static void ExtractReference(CNS2Database oDbParent, NodeId oIdFrom, NodeId oIdTo)
        {
            CNS2Reference oReferenceTo, oReferenceFrom;
            ExtractReference(oDbParent, oIdFrom, oIdTo, out oReferenceTo, out oReferenceFrom);
        }

        public static void ExtractReference(CNS2Database oDbParent, NodeId oIdFrom, NodeId oIdTo, out CNS2Reference oReferenceTo, out CNS2Reference oReferenceFrom)
        {
            oReferenceTo = null;
            oReferenceFrom = null;
        }

        /// <summary>
        /// Builds the NodeId of one side of a reference row: bB true reads the B-prefixed columns
        /// (BTYPE, BSCHEMA, BNAME, BVER), and false reads the D-prefixed ones. A parent prefix is
        /// chosen from the object type, then the name (and a version or alias kind where needed) is
        /// appended. Any failure is rethrown with the full row dumped into the message.
        /// </summary>
        private static NodeId GetRefNodeId(IDataRecord row, bool bB, DBInd indDb)
        {
            try
            {
                // Only the first character of the type column is used. An empty string throws here
                // and ends up in the catch block below.
                SQLObject oType = SwitchType(((string)row[bB ? "BTYPE" : "DTYPE"])[0], indDb);

                NodeId oTableId;

                string sSchemaName = (row[bB ? "BSCHEMA" : "DSCHEMA"] as string).TrimEndDB2Name();
                // A schema of "-" on the B side is replaced with the D-side schema, so the source
                // object is placed under the same schema as the dependent one.
                if (bB && sSchemaName == "-")
                    sSchemaName = (row["DSCHEMA"] as string).TrimEndDB2Name();

                if (null != sSchemaName)
                {
                    // Role, Event and Trans rows keep a null prefix, and so do Package rows on a
                    // server that is neither UDB nor DB2ZOS, so the returned id has no schema
                    // parent.
                    oTableId = null;
                    switch (oType)
                    {
                        case SQLObject.Role:
                        case SQLObject.Event:
                        case SQLObject.Trans:
                            break;
                        case SQLObject.Package:
                            if (indDb == DBInd.UDB)
                                oTableId = NodeId.Create(sSchemaName, SQLObject.Schema);
                            else if (indDb == DBInd.DB2ZOS)
                                oTableId = NodeId.Create(sSchemaName, SQLObject.Collection);
                            break;
                        case SQLObject.Tablespace:
                            _ = AssertConfig.SwitchOn;
                            // On this path a tablespace is placed under a node of kind Database
                            // named from the schema column, not under a Schema node.
                            oTableId = NodeId.Create(sSchemaName, SQLObject.Database);
                            break;
                        case SQLObject.DaSubscrUnit:
                        case SQLObject.DaMemberTable:
                        case SQLObject.DaSubscrMemberUnit:
                        case SQLObject.DaSubscrMember:
                            oTableId = NodeId.Create(sSchemaName, SQLObject.Schema);
                            // Subscription-member kinds take their second path level from the
                            // version column, which is read here as a table name.
                            oTableId += NodeId.Create(((string)row[bB ? "BVER" : "DVER"]).TrimEndDB2Name(), SQLObject.Table);
                            break;
                        case SQLObject.EventMon:
                        case SQLObject.Procedure:
                        case SQLObject.Function:
                        case SQLObject.Datatype:
                        case SQLObject.Condition:
                        case SQLObject.StatStrm:
                        case SQLObject.EventLStrm:
                            if (indDb != DBInd.DB2ZOS)
                            {
                                oTableId = NodeId.Create(sSchemaName, SQLObject.Schema);
                                // Outside z/OS a non-null version column adds a Module level. For
                                // example, schema S with version M and name F gives the path
                                // Schema S, then Module M, then Function F.
                                if (row.TryGetValue(bB ? "BVER" : "DVER", out string value) && value != null)
                                    oTableId += NodeId.Create(value.TrimEndDB2Name(), SQLObject.Module);
                            }
                            else
                                oTableId = NodeId.Create(sSchemaName, SQLObject.Schema);
                            break;
                        case SQLObject.DaSubscription:
                            oTableId = NodeId.Create(sSchemaName, SQLObject.Schema);
                            oTableId += NodeId.Create(((string)row[bB ? "BNAME" : "DNAME"]).TrimEndDB2Name(), SQLObject.Table);
                            break;
                        case SQLObject.SecLabel:
                            oTableId = NodeId.Create(sSchemaName, SQLObject.SecPolicy);
                            break;
                        default:
                            oTableId = NodeId.Create(sSchemaName, SQLObject.Schema);
                            break;
                    }
                }
                else
                    oTableId = null;

                // Packages carry their version inside the leaf NodeId, so two versions of one
                // package give distinct ids.
                if (oType == SQLObject.Package)
                {
                    var packageVersion = row[bB ? "BVER" : "DVER"] as string;
                    return oTableId + NodeId.Create(((string)row[bB ? "BNAME" : "DNAME"]).TrimEndDB2Name(), oType, packageVersion);
                }
                else if (indDb == DBInd.DB2ZOS && (oType == SQLObject.Function || oType == SQLObject.Procedure))
                {
                    string sVersion;
                    row.TryGetValue(bB ? "BVER" : "DVER", out sVersion);
                    // An empty version is treated like a missing one, so both cases produce the
                    // same id.
                    if (sVersion == "")
                        sVersion = null;
                    return oTableId + NodeId.Create(((string)row[bB ? "BNAME" : "DNAME"]).TrimEndDB2Name(), oType, sVersion);
                }

                else if (oType == SQLObject.Alias)
                {
                    var name = ((string)row[bB ? "BNAME" : "DNAME"]).TrimEndDB2Name();
                    var aliasType = string.Empty;
                    // SwitchType maps only 'A', 'q' and 'u' to Alias, so one of these three
                    // branches always sets aliasType. For example, a 'u' type gives the alias kind
                    // "M".
                    var row0 = ((string)row[bB ? "BTYPE" : "DTYPE"])[0];
                    if (row0 == 'A')
                        aliasType = "T";
                    else if (row0 == 'u')
                        aliasType = "M";
                    else if (row0 == 'q')
                        aliasType = "S";
                    return oTableId + NodeId.Create(name, oType, aliasType);
                }
                else
                {
                    string sName = ((string)row[bB ? "BNAME" : "DNAME"]).TrimEndDB2Name();
                    // Combines the prefix built above (possibly null) with a plain name-and-type
                    // leaf.
                    return NodeId.Create(oTableId, NodeId.Create(sName, oType));
                }
            }
            catch (Exception ex)
            {
                var msg = ex.Message;
                msg += "\r\n bB = " + bB.ToString();
                msg += "\r\n indDB = " + indDb.ToString();
                // Appends every column of the row as "name = value", writing DBNull for null
                // columns. The original exception is kept as the inner exception.
                msg += "\r\n  " + string.Join("\r\n  ", Enumerable.Range(0, row.FieldCount).Select(n => row.GetName(n) + " = " + (row[n] == DBNull.Value ? "DBNull" : row[n].ToString())).ToArray());
                throw new Exception(msg, ex);
            }
        }

        /// <summary>
        /// Looks up the grantee by a one-level NodeId and creates the node only when it is absent,
        /// so repeated grants to one grantee share a single holder. Root as the type is rejected.
        /// The cast at the end throws if an existing node with this id is not a CNS2GrantHolder.
        /// </summary>
        public static CNS2GrantHolder GetOrCreatePermission(CNS2Database oDb, string sGrantee, SQLObject sGranteeType)
        {
            if (sGranteeType == SQLObject.Root)
                throw new InvalidEnumArgumentException("Grantee type isn't selected.");

            NodeId id = NodeId.Create(sGrantee, sGranteeType); // A permission must always have this uniqueness-level. The ChildOwner must never be set for GRANTs
            ICNSNode oNode = oDb.FindNode(id);

            if (oNode == null)
            {
                oNode = oDb.CreateNode(id);
                // A newly created holder is marked Phantom unless the VirtualGrants option is on.
                // A holder that already exists keeps its Phantom flag.
                oNode.Phantom = !oDb.RootManager.PLSettings.GetBoolean(PlOptionIdx.VirtualGrants);
                oDb.Add(oNode);
            }
            return (CNS2GrantHolder)oNode;
        }

        /// <summary>
        /// Maps the first character of a catalog grantee-type code to an SQLObject kind: G gives
        /// Group; L or R gives Role; a space, S or U gives User. A null grantee or an unknown code
        /// leaves Root, which makes the overload above throw. The code must not be empty when the
        /// grantee is non-null, because index 0 is read.
        /// </summary>
        internal static CNS2GrantHolder GetOrCreatePermission(CNS2Database oDb, string sGrantee, string sGranteeType = "U")
        {
            var t = SQLObject.Root;
            if (sGrantee != null)
                switch (sGranteeType[0])
                {
                    case 'G':
                        t = SQLObject.Group; break;
                    case 'L':
                    case 'R':
                        t = SQLObject.Role; break;
                    case ' ':
                    case 'S':
                    case 'U':
                        t = SQLObject.User; break;
                    default:
                        break;
                }
            return GetOrCreatePermission(oDb, sGrantee, t);
        }

        internal static String SeqDecStr(object oDecStrVal)
        {
            // Trims with the class's right and left trim arrays. When trimming removes every
            // character, "0" is returned instead of an empty string.
            string sres = (( string)oDecStrVal).TrimEnd(_arRTrimSeqDec).TrimStart(_arLTrimSeqDec);
            if (sres == string.Empty)
                return "0";
            return sres;
        }

        /// <summary>
        /// System types are filled only from the type id, length, scale and code page. User types
        /// set TypeInd from the first METATYPE character, and Custom is then pointed at the type's
        /// own NodeId.
        /// </summary>
        internal static void FillDatatype_UDB(CNS2Datatype oDt, IDataRecord row, CNS2Node schema)
        {
            if (Convert.ToInt32(row["TYPEISSYSTEM"]) == 1)
            {
                FillSysType_UDB(oDt, row["TYPEID"], row["LENGTH"], row["SCALE"], row["CODEPAGE"]);
            }
            else
            {
                char chMetaType = ((string)row["METATYPE"])[0];
                if (chMetaType == 'R')
                    oDt.TypeInd = DataTypeInd.Structured;
                else
                {
                    // The SYSPROC.DB2SECURITYLABEL type returns early, before SOURCETYPEID is
                    // read, so it never gets a base type or a Custom id.
                    if ((string) row["TYPENAME"] == "DB2SECURITYLABEL" && (string) row["TYPESCHEMA"] == "SYSPROC")
                    {
                        oDt.TypeInd = DataTypeInd.SecLabel;
                        return;
                    }
                    int typeIndVal = Convert.ToInt32(NotDBNull(row["SOURCETYPEID"]));

                    switch (chMetaType)
                    {
                        case 'A':
                            {
                                oDt.TypeInd = DataTypeInd.Array;
                                // Source type ids missing from s_dictTypesUDB fall back to
                                // UnknownType instead of throwing.
                                oDt.BaseTypeInd = s_dictTypesUDB.ContainsKey(typeIndVal) ? s_dictTypesUDB[typeIndVal] : DataTypeInd.UnknownType;
                                break;
                            }
                        case 'C':
                            oDt.TypeInd = DataTypeInd.Cursor;
                            break;
                        case 'F':
                            oDt.TypeInd = DataTypeInd.Row;
                            break;
                        default:
                            {
                                oDt.TypeInd = DataTypeInd.Distinct;
                                oDt.BaseTypeInd = s_dictTypesUDB.ContainsKey(typeIndVal) ? s_dictTypesUDB[typeIndVal] : DataTypeInd.UnknownType;
                                break;
                            }
                    }
                }

                if (row["TYPENAME"] != DBNull.Value)
                {
                    NodeId oSchemaId = NodeId.Create((row["TYPESCHEMA"] as string).TrimEndDB2Name(), SQLObject.Schema);
                    object module;
                    // The module level is added only for servers at or above Version97 that return
                    // a non-null TYPEMODULENAME column. Older result sets may lack the column,
                    // which TryGetRowValue reports as false instead of throwing.
                    if (schema.Connection.ServerVersion.CompareTo(AbstractLoader.Version97) >= 0 && TryGetRowValue(row, "TYPEMODULENAME", out module) && module != DBNull.Value)
                        oSchemaId += NodeId.Create((module as string).TrimEndDB2Name(), SQLObject.Module);
                    // Structured types get a StructuredType leaf, and all other user types get a
                    // Datatype leaf.
                    oDt.Custom = NodeId.Create(oSchemaId, NodeId.Create(((string)row["TYPENAME"]).TrimEndDB2Name(), oDt.TypeInd == DataTypeInd.Structured ? SQLObject.StructuredType : SQLObject.Datatype));
                }
            }
        }

        ///<summary>Tries to extract the value for the specified column name. Use this method (instead of the default indexer) if you don't want to throw an exception if the column name isn't valid and if you do not know the type of the row.</summary>
        // Returns true if the specified 'columnName' values exists in the resultset of the row. The value is read out with the corresponding indexer.
        internal static bool TryGetRowValue(IDataRecord row, string columnName, out object value)
        {
            var fileRow = row as CNSDataReaderBase;
            if (fileRow != null)
            {
                // CNSDataReaderBase rows answer the field check directly, so no exception is
                // needed on this path.
                if (fileRow.ContainsField(columnName))
                {
                    value = row[columnName];
                    return true;
                }
            }
            else
                try { value = row[columnName]; return true; } catch (KeyNotFoundException) { }
            value = null;
            return false;
        }
        internal static void FillSysType_UDB(CNS2Datatype oType, object oTYPEID, object oLENGTH, object oSCALE, object oCODEPAGE)
        {
            // The type id is looked up without a fallback here, unlike the ContainsKey checks in
            // FillDatatype_UDB.
            oType.TypeInd = s_dictTypesUDB[Convert.ToInt32(oTYPEID)];
            if (oType.TypeInd == DataTypeInd.TIMESTAMP)
            {
                // For TIMESTAMP the scale is fixed at 6 on servers older than V9_7 and read from
                // SCALE on newer ones. This needs oType.Parent and its Connection to be set before
                // the call.
                oType.Scale = oType.Parent.Connection.ServerVersion.CompareTo(CNSVersion.V9_7) < 0 ? 6 : Convert.ToInt32(oSCALE);
            }
            else
            {
                oType.Scale = Convert.ToInt32(oSCALE);
            }

            switch (oType.TypeInd)
            {
                case DataTypeInd.DECFLOAT:
                    // For example, LENGTH 8 gives precision 16, and any other length gives 34.
                    oType.Precision = Convert.ToInt32(oLENGTH) == 8 ? 16 : 34;
                    break;
                case DataTypeInd.Character:
                case DataTypeInd.LONGBinary:
                case DataTypeInd.LONGString:
                    oType.Precision = 0;
                    break;
                case DataTypeInd.BINARY:
                case DataTypeInd.GRAPHIC:
                case DataTypeInd.Numeric:
                case DataTypeInd.VARBINARY:
                case DataTypeInd.VARGRAPHIC:
                case DataTypeInd.XML:
                case DataTypeInd.CLOB:
                    if (Convert.ToInt32(oSCALE) == 0)
                        oType.Precision = Convert.ToInt32(oLENGTH);
                    else
                        oType.Precision = Convert.ToInt32(Convert.ToInt32(oLENGTH) / Convert.ToInt32(oSCALE));
                    // Code page 0 marks these types with the BIT subtype. Any other code page
                    // leaves Subtype unchanged.
                    if (Convert.ToInt32(oCODEPAGE) == 0)
                        oType.Subtype = CNS2Datatype.SubtypeInd.BIT;
                    break;
                default:
                    oType.Precision = Convert.ToInt32(oLENGTH);
                    break;
            }
        }

        /// <summary>
        /// Copies z/OS storage values from catalog columns into oPhysAttrs. Storage group name and
        /// space quantities are set only when STORTYPE starts with 'I', and otherwise they keep
        /// their previous values.
        /// </summary>
        internal static void ExtractZOSPhysAttr(DB2ZOSPhysAttrs oPhysAttrs, object oSTORTYPE, object oVCATNAME, object oSTORNAME,
            object oPQTY, object oSQTY, object oFREEPAGE, object oPCTFREE, object oPCTUPDATE, object oGBPCACHE)
        {
            if (oPhysAttrs == null)
                throw new ArgumentNullException("oPhysAttrs");
            oPhysAttrs.StorageGroupUsed = ((string)oSTORTYPE)[0] == 'I';
            // Strips characters with code 0 from both ends, and then characters with code 1.
            oPhysAttrs.Catalog = ((string)oVCATNAME).Trim(char.ConvertFromUtf32(0).ToArray()).Trim(char.ConvertFromUtf32(1).ToArray());
            if (oPhysAttrs.StorageGroupUsed)
            {
                oPhysAttrs.StorageGroup = ((string)oSTORNAME).TrimEndDB2Name();
                // Positive quantities are multiplied by 4, for example 10 becomes 40. Zero or
                // negative values are stored unchanged. The casts unbox, so the column must hold a
                // boxed int.
                oPhysAttrs.PrimarySpaceQty = (int) oPQTY > 0 ? (int) oPQTY*4 : (int) oPQTY;
                oPhysAttrs.SecondarySpaceQty = (int) oSQTY > 0 ? (int) oSQTY * 4 : (int) oSQTY;
            }
            // FREEPAGE and PCTFREE are unboxed and must be boxed Int16, while PCTUPDATE goes
            // through Convert and accepts any convertible numeric value.
            oPhysAttrs.FreePage = (Int16)oFREEPAGE;
            oPhysAttrs.PCTFree = (Int16)oPCTFREE;
            oPhysAttrs.PCTUpdate = Convert.ToInt16(oPCTUPDATE);
            // A GBPCACHE character outside A, N, S and space leaves GBPCache unchanged.
            switch (((string)oGBPCACHE)[0])
            {
                case 'A':
                    oPhysAttrs.GBPCache = DB2ZOSPhysAttrs.GBPCacheTypeInd.ALL;
                    break;
                case 'N':
                    oPhysAttrs.GBPCache = DB2ZOSPhysAttrs.GBPCacheTypeInd.NONE;
                    break;
                case 'S':
                    oPhysAttrs.GBPCache = DB2ZOSPhysAttrs.GBPCacheTypeInd.SYSTEM;
                    break;
                case ' ':
                    oPhysAttrs.GBPCache = DB2ZOSPhysAttrs.GBPCacheTypeInd.CHANGED;
                    break;
            }
        }

        private static DB2EncodingInd SwitchEncodingType_ZOS(object oType)
        {
            // Only the first character is read. An unknown character gives None, the same as a
            // space.
            switch (((string)oType)[0])
            {
                case ' ':
                    return DB2EncodingInd.None;
                case 'E':
                    return DB2EncodingInd.EBCDIC;
                case 'A':
                    return DB2EncodingInd.ASCII;
                case 'U':
                    return DB2EncodingInd.UNICODE;
            }
            return DB2EncodingInd.None;
        }

        /// <summary>
        /// Maps a catalog type character to an SQLObject kind. Some characters depend on the
        /// server: X, R, M and G map differently for UDB and DB2ZOS. For any other server they fall
        /// through to Root, as any unlisted character does.
        /// </summary>
        private static SQLObject SwitchType(char chType, DBInd indServType)
        {
            switch (chType)
            {
                case 'L':
                    return SQLObject.Role;
                case 'S':
                case 'T':
                case 'U':
                    return SQLObject.Table;
                case 'X':
                    switch (indServType)
                    {
                        case DBInd.UDB:
                            return SQLObject.IndexExtension;
                        case DBInd.DB2ZOS:
                            return SQLObject.Table;
                    }
                    break;
                case 'N':
                    return SQLObject.NickName;
                case 'A':
                case 'q':
                case 'u':
                    return SQLObject.Alias;
                case 'K':
                    return SQLObject.Package;
                case 'V':
                case 'W':
                    return SQLObject.View;
                case 'P':
                    return SQLObject.Procedure;
                case 'F':
                    return SQLObject.Function;
                case 'I':
                    return SQLObject.Index;
                case 'R':
                    switch (indServType)
                    {
                        case DBInd.UDB:
                            return SQLObject.StructuredType;
                        case DBInd.DB2ZOS:
                            return SQLObject.Tablespace;
                    }
                    break;
                case 'B':
                    return SQLObject.Trigger;
                case ':':
                    return SQLObject.Collection;
                case 'C':
                    return SQLObject.Event;
                case 'J':
                    return SQLObject.LocPattern;
                case '^':
                    return SQLObject.Datatype;
                case ')':
                    return SQLObject.Condition;
                case '~':
                    return SQLObject.Plan;
                case 'Q':
                    return SQLObject.TrustedContext;
                case '$':
                    return SQLObject.Wrapper;
                case '/':
                    return SQLObject.FederatedServer;
                case '%':
                    return SQLObject.TypeMapping;
                case '|':
                    return SQLObject.EXTERNAL;
                case '*':
                    return SQLObject.Tablespace;
                case '+':
                    return SQLObject.Schema;
                case '-':
                    return SQLObject.Fullt;
                case '!':
                    return SQLObject.REFT;
                case 'D':
                    return SQLObject.Database;
                case 'E':
                    return SQLObject.UTab;
                case '(':
                    return SQLObject.Sequence;
                case 'M':
                    switch (indServType)
                    {
                        case DBInd.UDB:
                            return SQLObject.MaskPerm;
                        case DBInd.DB2ZOS:
                            return SQLObject.Table;
                    }
                    break;
                case 'G':
                    switch (indServType)
                    {
                        case DBInd.UDB:
                            return SQLObject.Group;
                        case DBInd.DB2ZOS:
                            return SQLObject.Table;
                    }
                    break;
                case '@':
                    return SQLObject.Public;
                case 'm':
                    return SQLObject.Module;
                case 'v':
                    return SQLObject.EventMon;
                case '#':
                    return SQLObject.ControlLStrm;
                case '&':
                    return SQLObject.ControlSubject;
                case '\\':
                    return SQLObject.DaSubscrMembUnit;
                case '1':
                    return SQLObject.DaSubscrMemberUnit;
                case '2':
                    return SQLObject.DaSubscrMember;
                case '3':
                    return SQLObject.DaSubscrUnit;
                case '4':
                    return SQLObject.DaMemberTable;
                case '0':
                    return SQLObject.DaSubscription;
                case '5':
                    return SQLObject.SecPolicy;
                case '6':
                    return SQLObject.SecLabel;
                case '7':
                    return SQLObject.SecLabelComponent;
                case '8':
                    return SQLObject.MqTab;
                case '>':
                    return SQLObject.StatStrm;
                case '<':
                    return SQLObject.EventLStrm;
                case 'H':
                    return SQLObject.Table;
                case '9':
                    return SQLObject.RemoteEntity;
                case 'Y':
                    return SQLObject.Trans;
            }
            // Root marks an unrecognised code.
            return SQLObject.Root;
        }

        /// <summary>
        /// Logs a warning, the row and the exception. The error count is not increased when the
        /// message contains "already exists", so duplicate objects are logged but not counted as
        /// extraction errors.
        /// </summary>
        private void CatchFillingModelException(IDataRecord row, Exception exc)
        {
            RootManager.PLLogger.LogWarningRes("Log__ExtractionError");
            RootManager.PLLogger.LogDataRecord((IDataRecord)row);
            RootManager.PLLogger.LogException(exc);
            if (!exc.Message.Contains("already exists"))
                m_nErrorsOccuredDuringExtractionCount++;
        }

        /// <summary>
        /// Hides the inherited SetText for tables. The builder is always cleared after its text is
        /// copied, so the caller can reuse it for the next object.
        /// </summary>
        private new void SetText(CNS2Table oQTable, StringBuilder sbText)
        {
            if (oQTable == null)
                return;
            if (sbText.Length == 0)
                oQTable.Body = string.Empty;
            string sText = sbText.ToString();
            sbText.Remove(0, sbText.Length);
            try
            {
                CNS2Loader.TextsParser.ParseText(oQTable.ItemType, oQTable.DBType, ref sText, out sText, (ICNSNode)oQTable);
                // ParseText receives sText by ref and also writes its output back into sText, so
                // FixText gets the parsed text.
                oQTable.Body = CNS2Loader.TextsParser.FixText(sText, oQTable.ItemType);
            }
            catch (Exception ex)
            {
                // On any parse failure the body becomes a localized placeholder and the exception
                // is logged, so loading continues.
                oQTable.Body = PLHelper.GetResString("Table_NoBodyLoaded");
                RootManager.PLLogger.LogException(ex);
            }
        }

        private void SetText(CNS2View oView, StringBuilder sbText)
        {
            if (oView == null)
                return;
            if (sbText.Length == 0)
                oView.Body = string.Empty;
            string sText = sbText.ToString();
            sbText.Remove(0, sbText.Length);
            try
            {
                string sBodyParsed;
                CNS2Loader.TextsParser.ParseText(oView.ItemType, oView.DBType, ref sText, out sBodyParsed, (ICNSNode)oView);
                // A non-empty parsed body goes to Body. Otherwise the fixed raw text goes to Text,
                // and Body is left as it was.
                if (!string.IsNullOrEmpty(sBodyParsed))
                    oView.Body = CNS2Loader.TextsParser.FixText(sBodyParsed, oView.ItemType);
                else
                    oView.Text = CNS2Loader.TextsParser.FixText(sText, oView.ItemType);
            }
            catch (Exception ex)
            {
                // On failure the raw text, which may already have been changed through the ref
                // argument, is still kept in Text, and the exception is logged.
                oView.Text = CNS2Loader.TextsParser.FixText(sText, oView.ItemType);
                RootManager.PLLogger.LogException(ex);
            }
        }
    }
}
