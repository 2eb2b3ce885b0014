/*
 * Pairs one schema from each side of a DB2 comparison and acts as the container for the paired
 * objects beneath it, kept in per-object-type collections. OnCreated pre-creates those
 * collections. Fill then builds pair nodes from the matching collections of both schemas. GetItems
 * exposes a server-type-specific subset of the collections as tree children. FindPair routes
 * lookups by object type into the collections, into modules, into table constraints or into table
 * versioning. The scripting overrides emit CREATE SCHEMA, TRANSFER OWNERSHIP and ALTER SCHEMA DATA
 * CAPTURE statements, and permissions, for whichever node GetTarget picks for the builder's
 * direction.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;

namespace DorleRia.Schema.DB2.DBModel
{
    public class CNS2PairSchema : CNS2TopPair<CNS2Schema, CNS2PairDatabase>, IPairContainer
    {
        #region Properties

        /// <summary>
        /// Stays null on child nodes. The getter then delegates up the Parent chain, so only the
        /// topmost pair needs it assigned.
        /// </summary>
        private CNS2RootManager _rootManager;
        public override CNS2RootManager RootManager
        {
            [DebuggerStepThrough]
            get
            {
                // The fallback applies only while nothing was assigned here. Once a value is set,
                // the parent is ignored.
                if (_rootManager == null && Parent != null)
                {
                    return Parent.RootManager;
                }
                return _rootManager;
            }
            set
            {
                _rootManager = value;
            }
        }

        #region External Objects for Schema

        /// <summary>
        /// Each collection property calls GetOrCreate, so reading it makes an empty collection for
        /// that type if none exists yet.
        /// </summary>
        public PairCollection Tables { get { return CollectionPack.GetOrCreate(SQLObject.TABLE); } }
        public PairCollection Functions { get { return CollectionPack.GetOrCreate(SQLObject.FUNCTION); } }
        public PairCollection Procedures { get { return CollectionPack.GetOrCreate(SQLObject.PROCEDURE); } }
        public PairCollection Views { get { return CollectionPack.GetOrCreate(SQLObject.VIEW); } }
        public PairCollection Nicknames { get { return CollectionPack.GetOrCreate(SQLObject.NICKNAME); } }
        public PairCollection Sequences { get { return CollectionPack.GetOrCreate(SQLObject.SEQUENCE); } }
        public PairCollection Modules { get { return CollectionPack.GetOrCreate(SQLObject.MODULE); } }

        public PairCollection Aliases { get { return CollectionPack.GetOrCreate(SQLObject.ALIAS); } }
        public PairCollection Triggers { get { return CollectionPack.GetOrCreate(SQLObject.TRIGGER); } }
        public PairCollection Indexes { get { return CollectionPack.GetOrCreate(SQLObject.INDEX); } }

        public PairCollection DatatypesArray { get { return CollectionPack.GetOrCreate(SQLObject.DT_ARRAY); } }
        public PairCollection DatatypesDistinct { get { return CollectionPack.GetOrCreate(SQLObject.DT_DISTINCT); } }
        public PairCollection DatatypesCursor { get { return CollectionPack.GetOrCreate(SQLObject.DT_CURSOR); } }
        public PairCollection DatatypesRow { get { return CollectionPack.GetOrCreate(SQLObject.DT_ROW); } }

        public PairCollection Variables { get { return CollectionPack.GetOrCreate(SQLObject.VARIABLE); } }
        public PairCollection DatatypesStructured { get { return CollectionPack.GetOrCreate(SQLObject.DT_STRUCTURED); } }
        public PairCollection Packages { get { return CollectionPack.GetOrCreate(SQLObject.PACKAGE); } }
        public PairCollection Synonyms { get { return CollectionPack.GetOrCreate(SQLObject.SYNONYM); } }
        public PairCollection IndexExtemsions { get { return CollectionPack.GetOrCreate(SQLObject.INDEXEXTENSION); } }
        public PairCollection Transforms { get { return CollectionPack.GetOrCreate(SQLObject.TRANSFORM); } }

        #endregion

        #endregion

        #region Construction and Initialization

        /// <summary>
        /// Called when the object is created. Make sure you leave this in so the appropriate collections get created.
        /// </summary>
        public override void OnCreated()
        {
            // These calls pre-create every collection this pair uses, including module sub-types
            // and MQT, which have no property. In structure mode FindPair returns null for any
            // type missing from CollectionPack, so a type left out here cannot be found there.
            base.OnCreated();
            CollectionPack.GetOrCreate(SQLObject.TABLE);
            CollectionPack.GetOrCreate(SQLObject.VIEW);
            CollectionPack.GetOrCreate(SQLObject.NICKNAME);
            CollectionPack.GetOrCreate(SQLObject.SEQUENCE);
            CollectionPack.GetOrCreate(SQLObject.ALIAS);
            CollectionPack.GetOrCreate(SQLObject.TRIGGER);
            CollectionPack.GetOrCreate(SQLObject.INDEX);

            CollectionPack.GetOrCreate(SQLObject.DT_ARRAY);
            CollectionPack.GetOrCreate(SQLObject.DT_DISTINCT);
            CollectionPack.GetOrCreate(SQLObject.DT_CURSOR);
            CollectionPack.GetOrCreate(SQLObject.DT_ROW);

            CollectionPack.GetOrCreate(SQLObject.VARIABLE);
            CollectionPack.GetOrCreate(SQLObject.DT_STRUCTURED);
            CollectionPack.GetOrCreate(SQLObject.PACKAGE);
            CollectionPack.GetOrCreate(SQLObject.SYNONYM);
            CollectionPack.GetOrCreate(SQLObject.INDEXEXTENSION);
            CollectionPack.GetOrCreate(SQLObject.TRANSFORM);

            CollectionPack.GetOrCreate(SQLObject.MODULE);
            CollectionPack.GetOrCreate(SQLObject.MODULE_VARIABLE);
            CollectionPack.GetOrCreate(SQLObject.MODULE_CONDITION);
            CollectionPack.GetOrCreate(SQLObject.MODULE_ALIAS);
            CollectionPack.GetOrCreate(SQLObject.MQT);
            CollectionPack.GetOrCreate(SQLObject.FUNCTION);
            CollectionPack.GetOrCreate(SQLObject.PROCEDURE);
        }
        #endregion

        public override SQLObject ItemType { get { return SQLObject.SCHEMA; } }

        #region Items (by SQL Object Type)

        #region View Items (aka. GetItems)
        public override ICNSItemsList GetItems()
        {
            // Collections are appended in display order after whatever the base returns. The UDB
            // branch adds many more categories than the z/OS branch, and any other server type
            // throws.
            var treeItems = base.GetItems();

            switch (PairServType)
            {
                case CNSPair.PairServerTypeInd.BothUDB:
                    treeItems.Add(Tables);
                    treeItems.Add(Functions);
                    treeItems.Add(Procedures);
                    treeItems.Add(Views);
                    treeItems.Add(Nicknames);
                    treeItems.Add(Triggers);
                    treeItems.Add(Indexes);
                    treeItems.Add(Sequences);
                    treeItems.Add(Aliases);

                    // Datatypes
                    treeItems.Add(DatatypesDistinct);
                    treeItems.Add(DatatypesArray);
                    treeItems.Add(DatatypesStructured);
                    treeItems.Add(DatatypesCursor);
                    treeItems.Add(DatatypesRow);

                    // Other
                    treeItems.Add(Transforms);
                    treeItems.Add(Packages);
                    treeItems.Add(IndexExtemsions);
                    treeItems.Add(Variables);
                    treeItems.Add(Modules);
                    // MQT has no dedicated property, so its collection is fetched straight from
                    // the pack.
                    treeItems.Add(CollectionPack.GetOrCreate(SQLObject.MQT));

                    break;
                case CNSPair.PairServerTypeInd.BothZOS:
                    treeItems.Add(Tables);
                    treeItems.Add(Functions);
                    treeItems.Add(Procedures);
                    treeItems.Add(Views);
                    treeItems.Add(Triggers);
                    treeItems.Add(Indexes);
                    treeItems.Add(Sequences);
                    treeItems.Add(Aliases);
                    treeItems.Add(Synonyms);
                    treeItems.Add(DatatypesDistinct);

                    break;
                default:
                    throw new NotSupportedException(Properties.Resources.Exc__UncUnkServTypes);
            }

            return treeItems;
        }
        #endregion
        #endregion // Items (by SQLObjectType)

        public override string ScriptCreate(IScriptBuilder iSB)
        {
            // The builder is reset first, so every early return below yields an empty script.
            iSB.InitBuilder();

            var iNodeToScript = GetTarget(iSB.Direction);
            if (iNodeToScript == null)
            {
                return string.Empty;
            }

            // Any schema whose name begins with SYS produces no script. For example, "SYSTOOLS"
            // returns empty. The length test stops Substring from throwing on short names such as
            // "AB".
            if (iNodeToScript.Name.Length >= 3 && iNodeToScript.Name.Substring(0, 3) == "SYS")
            {
                return string.Empty;
            }

            // SYSIBM schema is connected though CNS2ObjMisc
            if (iNodeToScript.DBType == DBInd.SYSIBM)
            {
                return string.Empty;
            }

            iSB.AppendFormat(null, "CREATE SCHEMA {0}", iNodeToScript.NameQuoted);
            // AUTHORIZATION is added only for a non-empty owner other than SYSIBM. Otherwise the
            // statement has no owner clause.
            if (!string.IsNullOrEmpty(iNodeToScript.Owner) && iNodeToScript.Owner != "SYSIBM")
            {
                iSB.AppendFormat(null, "\r\n  AUTHORIZATION {0}", Quote(iNodeToScript.Owner));
            }

            // DATA CAPTURE is written only when the target server's major version is 10 or higher.
            // A 9.7 target has Major 9, so the clause is omitted. The enum name is upper-cased
            // into the keyword.
            var ver = ActualTargetServerVersion(iSB);

            if (ver.Major >= 10)
            {
                iSB.AppendFormat(null, "\r\n  DATA CAPTURE {0}", iNodeToScript.DataCapture.ToString().ToUpper());
            }

            iSB.Append(StatementDelimiter);
            iSB.Append(PrintComment(iSB));
            // Permissions are appended in every generation mode except Drop.
            if (iSB.GenerationMode != ScriptGenerationMode.Drop)
            {
                ScriptPermissions(iSB, true, false);
            }
            return iSB.BuiltScript;
        }

        /// <summary>
        /// Base reasons come first. Then Equal gives false, while Absent, NotEqual and an unknown
        /// comparison give true. Different gives true only when the source major version is below 9
        /// and the owners differ. For example, source 8.2 with owners A and B returns true, and
        /// source 9.1 with the same owners returns false.
        /// </summary>
        public override bool RecreateNeedToAlter(bool bDirection)
        {
            if (base.RecreateNeedToAlter(bDirection))
                return true;

            switch (GetCompareStatus())
            {
                case CompareStatus.Equal:
                    return false;
                case CompareStatus.Absent:
                case CompareStatus.NotEqual:
                case CompareStatus.UnknownComparison:
                    return true;
                case CompareStatus.Different:
                    // Special cases when we have different schemas and UDB 8 version
                    // In  that case we have to recreate all schema objects when owner names are different
                    // the reason is only db2look tool logic
                    if (GetSourceServerVersion(bDirection).Major < 9 && 
                        NodeFirst.Owner != NodeSecond.Owner)
                    {
                        return true;
                    }
                    break;
            }

            return false;
        }

        public override string ScriptAlter(IScriptBuilder iSB)
        {
            // When recreation is needed, the whole alter is handed to the recreation path and
            // nothing below runs.
            if (RecreateNeedToAlter(iSB.Direction))
            {
                return ScriptAlterThroughRecreation(iSB);
            }

            iSB.InitBuilder();

            // Both sides are needed to compare owner, data capture and comments. A one-sided pair
            // yields an empty script.
            if (NodeFirst == null || NodeSecond == null)
                return string.Empty;


            // Owner, data capture and comment statements are produced only for the Different
            // status. Permissions at the end are scripted for every status that reaches that
            // point.
            if (GetCompareStatus() == CompareStatus.Different)
            {
                if (NodeFirst.Owner != NodeSecond.Owner)
                {
                    iSB.Append(PrintOwner(iSB));
                }

                var ver = ActualTargetServerVersion(iSB);
                if (ver.Major >= 10)
                {
                    // Data capture is compared only for targets of version 10 or higher. The ALTER
                    // takes the name and value from NodeFirst, whatever the direction. It is
                    // skipped for SYS-prefixed and SYSIBM schemas, as in ScriptCreate.
                    if (NodeFirst.DataCapture != NodeSecond.DataCapture)
                    {
                        if (NodeFirst == null)
                        {
                            return string.Empty;
                        }

                        if (NodeFirst.Name.Length >= 3 && NodeFirst.Name.Substring(0, 3) == "SYS")
                        {
                            return string.Empty;
                        }

                        // SYSIBM schema is connected though CNS2ObjMisc
                        if (NodeFirst.DBType == DBInd.SYSIBM)
                        {
                            return string.Empty;
                        }

                        iSB.AppendFormat(null, "ALTER SCHEMA {0}\r\n  DATA CAPTURE {1}",
                            NodeFirst.NameQuoted, NodeFirst.DataCapture.ToString().ToUpper());
                        iSB.Append(StatementDelimiter);
                    }
                }
                // With the SkipCommentChanges option on, differing comments produce no comment
                // statement.
                if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.SkipCommentChanges))
                if (NodeFirst.Comments != NodeSecond.Comments)
                {
                    iSB.Append(PrintComment(iSB));
                }
            }
            ScriptPermissions(iSB, true, true);
            return iSB.BuiltScript;
        }

        /// <summary>
        /// Builds a full statement for the direction's target node, including the delimiter.
        /// PRESERVE PRIVILEGES is always included, and both name and owner are quoted.
        /// </summary>
        public string PrintOwner(IScriptBuilder iSB)
        {
            var iNode = GetTarget(iSB.Direction);
            return string.Format("TRANSFER OWNERSHIP OF SCHEMA {0}\r\n" +
                "  TO USER {1}\r\n" +
                "  PRESERVE PRIVILEGES{2}",
                Quote(iNode.Name), Quote(iNode.Owner), StatementDelimiter);
        }

        public override string ScriptDrop(IScriptBuilder iSB)
        {
            // Pairs where both servers are z/OS never produce a drop script. Other pairs use the
            // base drop.
            if (PairServType == CNSPair.PairServerTypeInd.BothZOS)
            {
                return string.Empty;
            }

            return base.ScriptDrop(iSB);

        }

        #region Methods
        #region AddService Methods
        /// <summary>
        /// The node goes into the collection matching its ItemType. If no collection exists for
        /// that type, the call does nothing. Parent is set before the duplicate check, so a node
        /// whose FullID is already present still gets this pair as parent but is not added. The
        /// cast requires the argument to be a CNSPair.
        /// </summary>
        public void Add(ICNSPair iPairNode)
        {
            if (iPairNode == null)
            {
                throw new ArgumentNullException("iPairNode");
            }

            var coll = CollectionPack[iPairNode.ItemType];
            if (coll != null)
            {
                ((CNSPair)iPairNode).Parent = this;
                if (!coll.ContainsKey(iPairNode.FullID))
                {
                    coll.Add(iPairNode);
                }
            }
        }
        #endregion
        #region FindService Methods
        /// <summary>
        /// Some types are resolved specially first. Anything that falls out of the switch is looked
        /// up by type, either inside its module or in this pair's own collection.
        /// </summary>
        public override ICNSPair FindPair(NodeId iId)
        {
            PairCollection coll;

            switch (iId.Type)
            {
                case SQLObject.DB2SYSTEMOPTIONS:
                    return null;
                case SQLObject.FUNCTION:
                    // Routines owned by a module break out of the switch and are resolved through
                    // the module lookup below.
                    if (iId.Parent.Type != SQLObject.MODULE)
                    {
                        return FindFunctionPair(iId);
                    }
                    break;

                case SQLObject.PROCEDURE:
                    if (iId.Parent.Type != SQLObject.MODULE)
                    {
                        return FindProcedurePair(iId);
                    }
                    break;
                case SQLObject.CHECK:
                case SQLObject.FOREIGN_KEY:
                case SQLObject.PRIMARY_KEY:
                case SQLObject.UNIQUE_KEY:
                    // Constraints are found by first resolving their parent table through this
                    // method, then searching that table's constraint list.
                    var parentTable = (ICNS2PairWithConstraints)FindPair(iId.Parent);
                    if (parentTable == null)
                    {
                        return null;
                    }
                    return parentTable.Constraints.Find(iId);

                case SQLObject.TABLE_VERSIONING:
                    // A versioning node is keyed like its table. Its pair is read from the table
                    // pair, cast to the UDB table type, and null is returned when no such table
                    // exists.
                    var tables = CollectionPack[SQLObject.TABLE];
                    if (tables == null)
                    {
                        return null;
                    }
                    // we have to determine whether the table has versioning associated
                    return tables.ContainsKey(iId) ? ((CNS2PairTable_UDB)tables[iId]).Versioning : null;
            }

            // In structure mode, a type without a collection means nothing of that kind is
            // managed, so null is returned before any collection is touched.
            var structureModeUDB = RootManager.ManageMode == ManageModeInd.Structure;
            if (structureModeUDB && !CollectionPack.ContainsKey(iId.Type))
                return null;

            // For module members, the module pair is located first. The object is then searched in
            // that module's own collection for the requested type.
            if (iId.Parent.Type == SQLObject.MODULE)
            {
                var module = (CNS2PairModule)Modules.Find(iId.Parent);
                return module == null ? null : module.CollectionPack[iId.Type].Find(iId);
            }
            coll = CollectionPack[iId.Type];
            // A type with no collection here yields null instead of throwing.
            return coll?.Find(iId);
        }

        public CNS2PairRoutine FindFunctionPair(NodeId functionID)
        {
            // An exact key match is preferred over the prefix match below.
            if (Functions.ContainsKey(functionID))
                return (CNS2PairRoutine)Functions[functionID];
            // for DB2 LUW - we have to ignore the datatype list
            foreach (CNS2PairRoutine function in Functions)
            {
                // The routine is matched by name prefix only, so the first function whose full
                // name starts with the requested name wins, whatever its parameter list.
                if (function.FullID.Name.StartsWith(functionID.Name))
                    return function;
            }
            return (CNS2PairRoutine)Functions[functionID];
        }

        public CNS2PairRoutine FindProcedurePair(NodeId procedureID)
        {
            // Procedures use only the standard Find lookup, without the name-prefix search used
            // for functions.
            return (CNS2PairRoutine)Procedures.Find(procedureID);
        }

        #endregion

        #region Fill
        /// <summary>
        /// Runs the full assembly without a progress caption or log messages, because bNoCallback
        /// is true.
        /// </summary>
        public override void Fill()
        {
            Fill(new CNSPLProgress(), true);
        }

        /// <summary>
        /// Pairs each object type from both schemas into this node's collections. Either schema may
        /// be null, and that side is then treated as absent.
        /// </summary>
        public void Fill(CNSPLProgress plProgress, bool bNoCallback)
        {
            base.Fill();

            var schema1 = NodeFirst;
            var schema2 = NodeSecond;
            var bIsBoth = schema1 != null && schema2 != null;
            // The cast binds before the division, so this is integer division. For example, a
            // value of 95 gives 9 progress steps per object type.
            int nProgRange = (int)CNSLoader.s_nProgressForAssembling / 10;

            if (!bNoCallback)
            {
                RootManager.PLLogger.LogInfo(Properties.Resources.Log__Asmb_Started);

                plProgress.Caption = Properties.Resources.Loader_cap_Assembling_Tree;
            }

            RootManager.CheckNotExistingServTypes();
            // Both servers must report the same known DB type. This check sits outside the
            // per-type try, so a mismatch or NULLIND aborts the whole fill with an exception.
            if (!RootManager.ServerFirst.Connection.Parameters.NotExists && !RootManager.ServerSecond.Connection.Parameters.NotExists)
            {
                if (RootManager.ServerFirst.DBType != RootManager.ServerSecond.DBType ||
                    RootManager.ServerFirst.DBType == DBInd.NULLIND)
                {
                    throw new ApplicationException(Properties.Resources.Exc__UncUnkServTypes);
                }
            }

            // This list fixes the processing order. MODULE, MQT and the module sub-types are not
            // in it, so this loop does not fill their collections.
            var aSQLObject = new[]
                                      {
                                          SQLObject.VARIABLE, SQLObject.DT_DISTINCT, SQLObject.DT_ARRAY,
                                          SQLObject.DT_STRUCTURED, SQLObject.TABLE, SQLObject.ALIAS, SQLObject.SYNONYM,
                                          SQLObject.NICKNAME, SQLObject.PROCEDURE, SQLObject.FUNCTION, SQLObject.SEQUENCE,
                                          SQLObject.VIEW, SQLObject.INDEX, SQLObject.TRIGGER, SQLObject.PACKAGE, SQLObject.INDEXEXTENSION,
                                          SQLObject.TRANSFORM, SQLObject.DT_CURSOR, SQLObject.DT_ROW
                                      };

            foreach (var sqlObject in aSQLObject)
            {
                // Any failure while assembling one object type is logged, and the loop moves on
                // to the next type. A failing type leaves its collection partly filled or empty.
                try
                {
                    // Types with no descriptor for the root manager's DB type are skipped
                    // silently.
                    var info = CNS2ObjType.Type(RootManager.DBType, sqlObject);
                    if (info == null)
                    {
                        continue;
                    }

                    var pairType = info.PairNodeType;
                    var qryInd = info.QueryInd;

                    // Add all function types to the mapper to ensure none are without
                    // mapped source / target
                    if (sqlObject == SQLObject.FUNCTION || sqlObject == SQLObject.PROCEDURE)
                    {
                        // Every routine on the first side is mapped to every routine on the second
                        // side whose FullID differs. With 3 and 4 routines, up to 12 mapper
                        // entries are added.
                        if (bIsBoth)
                        {
                            foreach (CNS2Routine r1 in schema1.CollectionPack[sqlObject])
                            {
                                foreach (CNS2Routine r2 in schema2.CollectionPack[sqlObject])
                                {
                                    var fullID1 = r1.FullID;
                                    var fullID2 = r2.FullID;
                                    if (!fullID1.Equals(fullID2))
                                    {
                                        RootManager.Mapper.Add(fullID1, fullID2, null, MappingItemTypeInd.Real);
                                    }
                                }
                            }
                        }
                    }

                    // A missing schema on either side passes a null collection, so FillPairColl
                    // builds one-sided pairs.
                    var coll1 = schema1 == null ? null : schema1.CollectionPack[sqlObject];
                    var coll2 = schema2 == null ? null : schema2.CollectionPack[sqlObject];

                    if (!bNoCallback)
                    {
                        // The per-type progress callback fires only when at least one side has
                        // objects of that type.
                        if ((coll1 != null && coll1.Count > 0) ||
                            (coll2 != null && coll2.Count > 0))
                        {
                            CNS2Loader.ProgressCallBackAsmb(qryInd, plProgress, RootManager.PLLogger);
                        }
                    }
                    FillPairColl(pairType, CollectionPack[sqlObject], coll1, coll2, null);

                    if (!bNoCallback)
                    {
                        // The progress index advances for every type processed without an
                        // exception, even an empty one.
                        if (nProgRange > 0)
                        {
                            plProgress.Index += nProgRange;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The error is always traced. It reaches the user log only when callbacks are
                    // enabled.
                    Trace.TraceError(ex.ToString());
                    if (!bNoCallback)
                    {
                        RootManager.PLLogger.LogInfo(ex.Message);
                    }
                }
            }
            if (!bNoCallback)
            {
                plProgress.Message = Properties.Resources.Loader_msg_Loading_Completed;
                RootManager.PLLogger.LogInfo(Properties.Resources.Log__Asmb_Completed);
            }
        }
        #endregion

        #endregion

        #region GetFriendlyName

        /// <summary>
        /// Shows one name when the sides match, or "A =&gt; B" when they differ. When the first
        /// node is null, the second node's name is returned.
        /// </summary>
        public override string GetFriendlyName(bool bNoExtensions)
        {
            if (NodeFirst == null)
            {
                return NodeSecond.Name;
            }
            if (NodeSecond != null && NodeFirst.Name != NodeSecond.Name)
            {
                return $"{NodeFirst.Name} => {NodeSecond.Name}";
            }
            return NodeFirst.Name;
        }
        #endregion // GetFriendlyName
    }
}
