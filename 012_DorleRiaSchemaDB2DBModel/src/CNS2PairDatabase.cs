/*
 * Builds and manages the comparison pair for a whole DB2 database, matching the objects of a first
 * and a second database side by side. Fill gathers each side's nodes with GetNodesFullList,
 * matches them by FullID, turns every match into a pair and files it through Add into the typed
 * collections of CollectionPack. Those collections are created in OnCreated and read through the
 * named properties, GetItems, FindPair and Add. The _changedIds map is filled while the first
 * side's node list is enumerated and read while the second side's is, so the first list must run
 * first. ScriptCreate_UDB writes the CREATE DATABASE script for the target side.
 */
using System; 
using System.Collections.Generic; 
using System.Data; 
using System.Linq;

using System.Web; 

using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.PlInterfaces; 
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.Pl.DBModel;
using DorleRia.Schema.DB2.DBModel.Properties;
using Quest.Data.DB2.Admin;
using Quest.Toad.Formatting;
using Quest.Toad.Parser;

namespace DorleRia.Schema.DB2.DBModel 
{ 
/// <summary>
/// Database-level pair; it is both a pair in its own right and the container that every other
/// object pair of the comparison is filed into.
/// </summary>
public class CNS2PairDatabase: CNS2TopPair<CNS2Database, CNSPair>, IPairContainer
{
    /// <summary>
    /// Maps a first-side FullID to the real id it resolves to when the mapper and the real id
    /// disagree; rebuilt each time the first-side node list is enumerated and then read by the
    /// second-side enumeration.
    /// </summary>
    private Dictionary<NodeId, NodeId> _changedIds;

    #region IPairContainer Members
    
    /// <summary>
    /// Overridden as a plain settable property; GetItems, Add, Fill and GetNodesFullList all read
    /// the manage mode, DB type, settings and sync lists from it.
    /// </summary>
    public override CNS2RootManager RootManager { get; set; }

    /// <summary>
    /// Each property below reads one CollectionPack entry under a fixed key, so it only works after
    /// OnCreated has registered that key; several names differ from their keys, such as
    /// TrustedContexts under GATEWAY, Wrappers under REMOTESERVERDEF and UserMappings under
    /// AUTHORIZATIONID.
    /// </summary>
    public PairCollection Schemas
    { get { return this.CollectionPack[SQLObject.SCHEMA]; } }

    public PairCollection DatasetsTemplates
    { get { return this.CollectionPack[SQLObject.POINT]; } }

    public PairCollection Users
    { get { return this.CollectionPack[SQLObject.USER]; } }

    public PairCollection Roles
    { get { return this.CollectionPack[SQLObject.ROLE]; } }

    public PairCollection HistogramTemplates
    { get { return this.CollectionPack[SQLObject.HISTOGRAMTEMPLATE]; } }

    public PairCollection ServiceClasses
    { get { return this.CollectionPack[SQLObject.SERVICECLASS]; } }

    public PairCollection Thresholds
    { get { return this.CollectionPack[SQLObject.THRESHOLD]; } }

    public PairCollection AuditPolicies
    { get { return this.CollectionPack[SQLObject.AUDITPOLICY]; } }

    public PairCollection TrustedContexts
    { get { return this.CollectionPack[SQLObject.GATEWAY]; } }

    public PairCollection Groups
    { get { return this.CollectionPack[SQLObject.GROUP]; } }

    public PairCollection Tablespaces
    { get { return this.CollectionPack[SQLObject.TABLESPACE]; } }

    public PairCollection RemoteServers
    { get { return this.CollectionPack[SQLObject.REMOTESERVER]; } }

    public PairCollection Wrappers
    { get { return this.CollectionPack[SQLObject.REMOTESERVERDEF]; } }

    public PairCollection Bufferpools
    { get { return this.CollectionPack[SQLObject.BUFFERPOOL]; } }

    public PairCollection UserMappings
    { get { return this.CollectionPack[SQLObject.AUTHORIZATIONID]; } }

    public PairCollection TypeMappings
    { get { return this.CollectionPack[SQLObject.DB2TYPEMAPPING]; } }

    public PairCollection FunctionMappings
    { get { return this.CollectionPack[SQLObject.DB2FUNCMAPPING]; } }

    public PairCollection DBPartitionGroups
    { get { return this.CollectionPack[SQLObject.DBPARTITIONGROUP]; } }

    public PairCollection EventMonitors
    { get { return this.CollectionPack[SQLObject.DB2MONITOR]; } }

    public PairCollection StorageGroups
    { get { return this.CollectionPack[SQLObject.STOGROUP]; } }
    public PairCollection DatabaseSets
    { get { return this.CollectionPack[SQLObject.DATABASESET]; } }
    public PairCollection Plans
    { get { return this.CollectionPack[SQLObject.PLAN]; } }
    public PairCollection Packages
    { get { return this.CollectionPack[SQLObject.PACKAGE]; } }
    public PairCollection Collections
    { get { return this.CollectionPack[SQLObject.COLLECTION]; } }
    public PairCollection SecurityLabels
    { get { return this.CollectionPack[SQLObject.SECURITYLABEL]; } }
    public PairCollection SecurityLabelComponents
    { get { return this.CollectionPack[SQLObject.SECLABELCOMPONENTS]; } }
    public PairCollection SecurityPolicies
    { get { return this.CollectionPack[SQLObject.SECPOLICIES]; } }
    public PairCollection WorkLoads
    { get { return this.CollectionPack[SQLObject.WORKLOAD]; } }

    public PairCollection WorkActionSets
    { get { return this.CollectionPack[SQLObject.WORKACTIONSET]; } }

    public PairCollection WorkClassSet
    { get { return this.CollectionPack[SQLObject.WORKCLASS]; } }

   #endregion 

   #region Deferred filling of the Collections

    /// <summary>
    /// Returns the base items plus the collections shown as children of the database, chosen by
    /// manage mode, by whether both sides are z/OS or both UDB, and by server version.
    /// </summary>
    public override ICNSItemsList GetItems() 
    { 
        ICNSItemsList items = base.GetItems();
        // The security modes return early with their own fixed list; an unrecognised server type
        // gets only Tablespaces and Schemas here instead of the exception thrown below.
        if (this.RootManager.ManageMode == ManageModeInd.SecurityA || this.RootManager.ManageMode == ManageModeInd.SecurityU)
        {
            items.Add(this.Tablespaces); 
            items.Add(this.Schemas);
            
            switch (PairServType) 
            { 
                case PairServerTypeInd.BothZOS: 
                    items.Add(this.DatabaseSets);
                    items.Add(this.StorageGroups);
                    items.Add(this.TrustedContexts);
                    items.Add(this.Roles);
                    items.Add(this.Packages);
                    items.Add(this.Plans);
                    items.Add(this.Collections);
                    break; 

                case PairServerTypeInd.BothUDB:
                    items.Add(this.DBPartitionGroups); 
                    items.Add(this.Bufferpools); 
                    items.Add(this.AuditPolicies); 
                    items.Add(this.HistogramTemplates); 
                    items.Add(this.Thresholds);
                    items.Add(this.EventMonitors);
                    items.Add(this.RemoteServers);
                    items.Add(this.Roles);
                    items.Add(this.SecurityLabelComponents);
                    items.Add(this.SecurityLabels);
                    items.Add(this.SecurityPolicies);
                    items.Add(this.ServiceClasses);
                    items.Add(this.TrustedContexts);
                    items.Add(this.UserMappings);
                    items.Add(this.WorkActionSets);
                    items.Add(this.WorkClassSet);
                    items.Add(this.WorkLoads);
                    items.Add(this.Wrappers);
                    items.Add(this.TypeMappings);
                    items.Add(this.FunctionMappings);
                    break;
            }
            return items;
        }
        switch (PairServType) 
        { 
            case PairServerTypeInd.BothZOS: 
                items.Add(this.StorageGroups);
                items.Add(this.Bufferpools);
                items.Add(this.DatabaseSets);
                items.Add(this.Schemas); 
                items.Add(this.Users); 
                items.Add(this.Plans); 
                items.Add(this.Packages); 
                items.Add(this.Collections);

                // Roles and trusted contexts are added only when at least one side has major
                // version 9 or higher; for example 8 and 9 qualifies, 8 and 8 stops here.
                if (!(NodeFirst.Connection.ServerVersion.Major >= 9 || NodeSecond.Connection.ServerVersion.Major >= 9))
                    break;

                items.Add(this.Roles);
                items.Add(this.TrustedContexts); 
                break; 

            case PairServerTypeInd.BothUDB:
                items.Add(this.DBPartitionGroups); 
                items.Add(this.Bufferpools); 
                items.Add(this.Tablespaces); 
                items.Add(this.Wrappers); 
                items.Add(this.RemoteServers); 
                items.Add(this.Schemas); 
                items.Add(this.Users); 
                items.Add(this.Groups); 
                items.Add(this.UserMappings); 
                items.Add(this.TypeMappings); 
                items.Add(this.FunctionMappings); 
                items.Add(this.EventMonitors);

                // The security label collections need at least one side at major version 9 or
                // higher.
                if (!(NodeFirst.Connection.ServerVersion.Major >= 9 || NodeSecond.Connection.ServerVersion.Major >= 9))
                    break;

                items.Add(this.SecurityLabels);
                items.Add(this.SecurityLabelComponents);
                items.Add(this.SecurityPolicies);

                // The remaining collections need at least one side at version 9.5 or higher; first
                // 9.1 and second 9.7 qualifies through the second side, while 9.1 and 9.2 stops
                // here.
                if (!(NodeFirst.Connection.ServerVersion.Major > 9 || NodeFirst.Connection.ServerVersion.Major == 9 && NodeFirst.Connection.ServerVersion.Minor >= 5 ||
                      NodeSecond.Connection.ServerVersion.Major > 9 || NodeSecond.Connection.ServerVersion.Major == 9 && NodeSecond.Connection.ServerVersion.Minor >= 5))
                    break;

                items.Add(this.Roles);
                items.Add(this.TrustedContexts); 
                items.Add(this.HistogramTemplates); 
                items.Add(this.ServiceClasses); 
                items.Add(this.Thresholds); 
                items.Add(this.AuditPolicies); 
                items.Add(this.WorkLoads); 
                items.Add(this.WorkActionSets);
                items.Add(this.WorkClassSet);

                break; 

            default: 
                // Mixed or unknown server pairs cannot be listed in the normal modes and raise an
                // error.
                throw new ApplicationException(PLHelper.GetResString("Exc__UncUnkServTypes")); 
        } 
        return items; 
    } 

    /// <summary>
    /// Registers one empty PairCollection for each object type this database holds, keyed by type;
    /// the property getters, Add and FindPair depend on these keys existing.
    /// </summary>
    public override void OnCreated()
    {
        base.OnCreated();

        SQLObject[] objs = new[] { SQLObject.SCHEMA, SQLObject.USER, SQLObject.GROUP, SQLObject.TABLESPACE, 
                        SQLObject.REMOTESERVER, SQLObject.REMOTESERVERDEF, SQLObject.BUFFERPOOL, SQLObject.AUTHORIZATIONID, 
                        SQLObject.DB2TYPEMAPPING, SQLObject.DB2FUNCMAPPING, SQLObject.DBPARTITIONGROUP, 
                        SQLObject.DB2MONITOR, SQLObject.STOGROUP, SQLObject.DATABASESET, SQLObject.PLAN, SQLObject.PACKAGE, SQLObject.COLLECTION, 
                        SQLObject.SECURITYLABEL, SQLObject.SECLABELCOMPONENTS, SQLObject.SECPOLICIES, SQLObject.ROLE, SQLObject.GATEWAY,
                        SQLObject.HISTOGRAMTEMPLATE, SQLObject.SERVICECLASS, SQLObject.THRESHOLD, SQLObject.AUDITPOLICY, 
                        SQLObject.WORKLOAD, SQLObject.WORKCLASS, SQLObject.WORKACTIONSET, SQLObject.POINT
                    };

        foreach (SQLObject type in objs)
            CollectionPack.Add(type, new PairCollection(type));
    }

    #endregion

    #region IPairContainer implementation 

    /// <summary>
    /// Chooses the concrete pair class from the DB type and the item type of whichever node is
    /// present, so either side may be null but not both.
    /// </summary>
    public ICNSPair NewPairNode(ICNSNode oNodeFirst, ICNSNode oNodeSecond)
    {
        if ((oNodeFirst ?? oNodeSecond) == null )
            throw new ArgumentException("At least one of params should be not null");

        var type = CNS2ObjType.Type(RootManager.DBType,(oNodeFirst ?? oNodeSecond).ItemType).PairNodeType;
        return NewPairNode(type, oNodeFirst, oNodeSecond);
    }

    /// <summary>
    /// Creates the pair through NodeActivator with this database as its container and fills it at
    /// once, except schema pairs, which are left unfilled at creation.
    /// </summary>
    public override ICNSPair NewPairNode(Type type, ICNSNode oNodeFirst, ICNSNode oNodeSecond)
    {
        ICNSPair oNewPair = NodeActivator.CreatePair(type, oNodeFirst, oNodeSecond, this);
        if (oNewPair.ItemType != SQLObject.SCHEMA)
            oNewPair.Fill();

        return oNewPair;
    }

    public override SQLObject ItemType { get { return SQLObject.DATABASE; } }

    /// <summary>
    /// Builds the CREATE DATABASE statement for the database on the side given by the builder's
    /// direction, optionally followed by permission scripts.
    /// </summary>
    protected override string ScriptCreate_UDB(IScriptBuilder iSB)
    {
        iSB.InitBuilder();

        CNS2Database oDB_Target = GetTarget(iSB.Direction);

        // An empty DBName means the settings were not loaded with the model, so the name, comment
        // and configuration are read from the live connection instead.
        bool missedDBNonAutonomously = String.IsNullOrEmpty(oDB_Target.DBName);
        Dictionary<string, string> dbParams = missedDBNonAutonomously ? oDB_Target.Connection.GetParams(oDB_Target.Name) : null;

        if (missedDBNonAutonomously)
        {
            // Before version 10.5 DB_GET_CFG is called with no argument; from 10.5 on it is called
            // with -2.
            int noCFG = (oDB_Target.Connection.ServerVersion.Major < 10 ||
                (oDB_Target.Connection.ServerVersion.Major == 10 && oDB_Target.Connection.ServerVersion.Minor < 5))
                ? 0 : -2;
            string sqlDBCFG = String.Format("SELECT * FROM TABLE(\"SYSPROC\".\"DB_GET_CFG\"({0})) AS UDF FOR FETCH ONLY", noCFG == 0 ? "" : "-2");             //BiUDB1377
            DataTable dbconfigdata = oDB_Target.Connection.ExecuteQuery(ref sqlDBCFG);

            // Copies configuration rows into the target by upper-cased NAME; rows with other names
            // are ignored.
            foreach (DataRow dr in dbconfigdata.Rows)
            {
                string itemName = dr["NAME"].ToString().ToUpper();
                string itemValue = dr["VALUE"].ToString();
                switch (itemName)
                {
                    case "CODESET":
                        oDB_Target.Codeset = itemValue;
                        break;
                    case "TERRITORY":
                        oDB_Target.Territory = itemValue;
                        break;
                    case "COLLATE_INFO":
                        // COLLATE_INFO codes 0 to 4 and 32769 to 32771 map to the keywords listed;
                        // any other value is copied as it stands.
                        switch (itemValue)
                        {
                            case "0":
                                oDB_Target.CollateUsing = "COMPATIBILITY";
                                break;
                            case "1":
                                oDB_Target.CollateUsing = "SYSTEM";
                                break;
                            case "2":
                                oDB_Target.CollateUsing = "IDENTITY";
                                break;
                            case "3":
                                oDB_Target.CollateUsing = "NLSCHAR";
                                break;
                            case "4":
                                oDB_Target.CollateUsing = "IDENTITY_16BIT";
                                break;
                            case "32769":
                                oDB_Target.CollateUsing = "UCA400_NO";
                                break;
                            case "32770":
                                oDB_Target.CollateUsing = "UCA400_LTH";
                                break;
                            case "32771":
                                oDB_Target.CollateUsing = "UCA400_LSK";
                                break;
                            default:
                                oDB_Target.CollateUsing = itemValue;
                                break;
                        }
                        break;
                    case "PAGESIZE":
                        int pSize = 0;
                        // A value that does not parse as an integer skips the rest of this row
                        // through continue, leaving the earlier PageSize in place; the two numeric
                        // cases below do the same.
                        if (!Int32.TryParse(itemValue, out pSize))
                            continue;
                        oDB_Target.PageSize = (SizeExt)pSize;
                        break;
                    case "NUMSEGS":
                        int numSegs = 0;
                        if (!Int32.TryParse(itemValue, out numSegs))
                            continue;
                        oDB_Target.NumSegs = numSegs;
                        break;
                    case "DFT_EXTENT_SZ":
                        int extSz = 0;
                        if (!Int32.TryParse(itemValue, out extSz))
                            continue;
                        oDB_Target.DftExtentSz = extSz;
                        break;
                    case "RESTRICT_ACCESS":
                        // Any value other than "0" turns RESTRICTIVE on.
                        oDB_Target.Restrictive = itemValue != "0";
                        break;
                }
            }
        }

        // The statement terminator from settings plus two line breaks; a null option leaves just
        // the line breaks.
        string cSP = oDB_Target.RootManager.PLSettings.GetOption(PlOptionIdx.UDB_StPTerminator)?.ToString() + "\r\n" + "\r\n";
        // In the missed-database case the name comes from the connection parameters, so dbParams
        // must contain a DBName key.
        iSB.Append("CREATE DATABASE " + Quote(missedDBNonAutonomously ? dbParams["DBName"] : oDB_Target.DBName));

        // A database created at a partition takes no other options: the statement ends here and no
        // permissions are scripted.
        if (oDB_Target.AtDBPartitionNum)
        {
            iSB.Append(" AT DBPARTITIONNUM" + cSP);

            return iSB.BuiltScript;
        }

        iSB.Append("\r\n  AUTOMATIC STORAGE " + (oDB_Target.AutomaticStorage ? "YES" : "NO")); //BiUDB1377

        // Each storage path is put in single quotes and joined with ", ", so "/a" and "/b" give ON
        // '/a', '/b'; DBPATH ON is only added after such a list.
        if (oDB_Target.Paths.Count > 0)
        {
            string paths = String.Concat(oDB_Target.Paths.Select(path => "'" + path + "'").JoinEnum(", ").ToArray());
            iSB.Append("\r\n  ON " + paths);

            if (!String.IsNullOrEmpty(oDB_Target.DBPath))
                iSB.Append(" DBPATH ON " + "'" + oDB_Target.DBPath + "'");
        }
        else if (!String.IsNullOrEmpty(oDB_Target.DBPath))
            iSB.Append(" ON " + oDB_Target.DBPath);

        // LocalAlias wins when set and different from DBName; otherwise Name is used when it
        // differs from DBName and is not the placeholder text, so DBName "SAMPLE", no LocalAlias
        // and Name "SMPL" gives ALIAS SMPL.
        if (!String.IsNullOrEmpty(oDB_Target.LocalAlias) && oDB_Target.LocalAlias != oDB_Target.DBName)
            iSB.Append("\r\n  ALIAS " + oDB_Target.LocalAlias);
        else if (oDB_Target.Name != oDB_Target.DBName && oDB_Target.Name != "[No connection]")
            iSB.Append("\r\n  ALIAS " + oDB_Target.Name);

        // The territory is written whenever a codeset exists, even if empty.
        if (!String.IsNullOrEmpty(oDB_Target.Codeset))
            iSB.Append("\r\n  " + String.Format("USING CODESET {0} TERRITORY {1}", oDB_Target.Codeset, oDB_Target.Territory)); //BiUDB1377

        if (!String.IsNullOrEmpty(oDB_Target.CollateUsing))
            iSB.Append("\r\n  COLLATE USING " + oDB_Target.CollateUsing);

        // The size marker is appended unless it is BLANK, giving for example PAGESIZE 32 K.
        if (oDB_Target.PageSize.Value > 0)
            iSB.Append("\r\n  PAGESIZE " + oDB_Target.PageSize.Value + " " +
                (oDB_Target.PageSize.SizeMarker == SizeMarkerInd.BLANK ? String.Empty : oDB_Target.PageSize.SizeMarker.ToString()));

        if (oDB_Target.NumSegs > 0)
            iSB.Append("\r\n  NUMSEGS " + oDB_Target.NumSegs);

        if (oDB_Target.DftExtentSz > 0)
            iSB.Append("\r\n  DFT_EXTENT_SZ " + oDB_Target.DftExtentSz);

        if (oDB_Target.Restrictive)
            iSB.Append("\r\n  RESTRICTIVE");

        // Each tablespace object appends its own definition straight after its clause keyword.
        if (oDB_Target.CatalogTS != null)
        {
            iSB.Append("\r\n  CATALOG TABLESPACE");
            oDB_Target.CatalogTS.ScriptCreate(iSB);
        }

        if (oDB_Target.UserTS != null)
        {
            iSB.Append("\r\n  USER TABLESPACE");
            oDB_Target.UserTS.ScriptCreate(iSB);
        }

        if (oDB_Target.TempTS != null)
        {
            iSB.Append("\r\n  TEMPORARY TABLESPACE");
            oDB_Target.TempTS.ScriptCreate(iSB);
        }
        
        // The comment comes from the connection parameters when the database was missed, otherwise
        // from Comments.
        if (!String.IsNullOrEmpty(missedDBNonAutonomously ? dbParams["Comment"] : oDB_Target.Comments))
            iSB.Append("\r\n  WITH \"" + (missedDBNonAutonomously ? dbParams["Comment"] : oDB_Target.Comments) + "\"");

        if (oDB_Target.Apply != CNS2Database.ApplyInd.NONE)
        {
            iSB.Append("\r\n  AUTOCONFIGURE");

            // Each entry becomes a line break, four spaces, key and value; Substring(5) cuts the
            // leading line break and three of the spaces, so entries A=1 and B=2 give " USING A
            // 1", then B 2 on an indented next line, followed by a line break.
            if (oDB_Target.AutoUsings.Count > 0)
            {
                string autoUsings = "";
                foreach (KeyValuePair<string, string> kvp in oDB_Target.AutoUsings)
                    autoUsings += "\r\n    " + kvp.Key + " " + kvp.Value;

                iSB.Append(" USING" + autoUsings.Substring(5) + "\r\n");
            }

            // The enum member name is written with underscores turned into spaces, so a member X_Y
            // becomes APPLY X Y.
            iSB.Append("  APPLY " + oDB_Target.Apply.ToString().Replace('_', ' '));
        }

        iSB.Append(cSP);

        // In tree-only generation permission statements are not scripted.
        if (iSB.GenerationMode != ScriptGenerationMode.TreeOnly)
            ScriptPermissions(iSB, true, false);

        return iSB.BuiltScript;
    }

    [Obsolete]
    public PairCollection FindCollection(SQLObject indType)
    {
        return CollectionPack[indType];
    }

    /// <summary>
    /// Files a pair into the right place: database pairs are ignored, since this object is the
    /// database pair, and a null pair throws.
    /// </summary>
    public void Add(ICNSPair iPairNode)
    {
        if (iPairNode == null) throw new ArgumentNullException("iPairNode");
        if (iPairNode.ItemType == SQLObject.DATABASE) return;
                
        // Types without a collection here, z/OS tablespaces and all packages belong to a nested
        // container, so they are handed to their parent pair.
        if (!CollectionPack.ContainsKey(iPairNode.ItemType) ||
            iPairNode.ItemType == SQLObject.TABLESPACE && RootManager.DBType == DBInd.UDB_ZOS ||
            iPairNode.ItemType == SQLObject.PACKAGE)
        {
            ICNSNode oNFirst = iPairNode.NodeFirst;
            ICNSNode oNSecond = iPairNode.NodeSecond;
            // The parent pair is looked up from the FullID of whichever node is present, first
            // side first.
            ICNSPair oParentPair = (oNFirst != null)
                ? FindPair(oNFirst.FullID.Parent)
                : FindPair(oNSecond.FullID.Parent);

            // A missing parent pair is created from the parent nodes on each side, found by
            // RealFullID, and is itself filed through this method before the child is passed to
            // it.
            if (oParentPair == null)
            {
                ICNSNode oNF = (oNFirst == null) ? null : NodeFirst.FindNode(oNFirst.RealFullID.Parent);
                ICNSNode oNS = (oNSecond == null) ? null : NodeSecond.FindNode(oNSecond.RealFullID.Parent);
                Add(oParentPair = NewPairNode(oNF, oNS));
            }

            ((IPairContainer)oParentPair).Add(iPairNode);

            return;
        }
        // Top-level types are attached here: the pair's Parent is set to this database before it
        // joins its collection.
        PairCollection oCM = CollectionPack[iPairNode.ItemType];

        if (oCM != null)
        {
            var v = (CNSPair)iPairNode;
            v.Parent = this;
            oCM.Add(iPairNode);
        }
    }

    /// <summary>
    /// Finds a pair by id, going into nested containers where the type lives below a top-level
    /// object; a null id returns null.
    /// </summary>
    public override ICNSPair FindPair(NodeId iId)
    {
        if (iId != null)
        {
            switch (iId.Type)
            {
                case SQLObject.AUTHORIZATIONID: 
                    return UserMappings.Find(iId);
                case SQLObject.TABLESPACE:
                    // A tablespace id with a parent is a z/OS one held inside a database set; an
                    // unknown set gives null.
                    if (iId.Parent != null)
                    {
                        if (!DatabaseSets.ContainsKey(iId.Parent)) return null;
                        CNS2PairDatabaseSet ds = (CNS2PairDatabaseSet)DatabaseSets.Find(iId.Parent);
                        return ds == null ? null : ds.Tablespaces.Find(iId);
                    }
                    return Tablespaces.Find(iId);
                case SQLObject.PACKAGE:
                    // Packages are searched under their collection on z/OS and under their schema
                    // on UDB; mixed pairs are not supported.
                    switch (PairServType)
                    {
                        case PairServerTypeInd.BothZOS:
                            return FindPairInSubCollection(SQLObject.COLLECTION, iId);
                        case PairServerTypeInd.BothUDB:
                            return FindPairInSubCollection(SQLObject.SCHEMA, iId);
                        default:
                            throw new NotImplementedException("Not implemented for different or unknown PairServType.");
                    }
                case SQLObject.SECURITYLABEL:
                    return SecurityLabels.Find(iId);
                case SQLObject.SERVICECLASS:
                    return ServiceClasses.Find(iId);
                case SQLObject.DATABASE: 
                    return this;
                default:
                    // Any other id with an owner is searched inside its schema pair; ids without
                    // an owner are looked up in the top-level collection of their type.
                    if (iId.Owner != null)
                        return FindPairInSubCollection(SQLObject.SCHEMA, iId);

                    PairCollection collection = CollectionPack[iId.Type];
                    return collection == null ? null : collection.Find(iId);
            }
        }
        return null;
    }

    /// <summary>
    /// Finds the ancestor id of the given container type, looks that container up among the
    /// top-level pairs and searches inside it; schemas search through their own FindPair and
    /// collections through their Packages, while other container types give null.
    /// </summary>
    private ICNSPair FindPairInSubCollection(SQLObject indObjType, NodeId iId)
    {
        NodeId iIdSchema = iId.GetParent(indObjType);
        if (iIdSchema == null) return null;
        PairCollection collection = CollectionPack[indObjType];
        if (collection == null) return null;
        ICNSPair oTblPairToFind = collection.Find(iIdSchema);
        switch (indObjType)
        {
            case SQLObject.SCHEMA:
                CNS2PairSchema sc = (CNS2PairSchema)oTblPairToFind;
                return sc == null ? null : sc.FindPair(iId);
            case SQLObject.COLLECTION:
                CNS2PairCollection c = (CNS2PairCollection)oTblPairToFind;
                return c == null ? null : c.Packages.Find(iId);                
            default:
                return null;
        }        
    }

    /// <summary>
    /// Does nothing until a RootManager is set; otherwise runs the full assembly with a new
    /// progress object.
    /// </summary>
    public override void Fill()
    {
        if (RootManager != null)
            Fill(true, new CNSPLProgress(RootManager));
    }

    /// <summary>
    /// Ordered list of the pairs produced by the last Fill; it is replaced on every Fill.
    /// </summary>
    public List<ICNSPair> PairCollection { get; private set; }

    /// <summary>
    /// Assembles the comparison tree: checks the server types, gathers both node lists, pairs them
    /// by FullID, creates and files each pair, then keeps the filtered, ordered list in
    /// PairCollection.
    /// </summary>
    public void Fill(bool bAssembleSchemas, CNSPLProgress plProgress)
    {
        plProgress.CallbackFlag = CommandExecutingEventArgs.CallbackFlagInd.INDETERMINATE;

        base.Fill();

        RootManager.CheckNotExistingServTypes();

        // Both sides must have the same known DB type; a single-sided comparison skips this check.
        if (NodeSecond != null)
            if (NodeFirst.DBType != NodeSecond.DBType || NodeFirst.DBType == DBInd.UNKNOWN)
                throw new ApplicationException(Resources.Exc__UncUnkServTypes);

        RootManager.PLLogger.LogInfo(Resources.Log__Asmb_Started);

        plProgress.Caption = Resources.Loader_cap_Assembling_Tree;
        plProgress.Message = null;
        // This stage accounts for half of the assembling progress share, added to the progress
        // index at the end.
        int nHalfProgress = (int)CNSLoader.s_nProgressForAssembling / 2;
        
        // Both lists are lazy; enumerating the first one fills _changedIds, which the second one
        // reads.
        IEnumerable<ICNSNode> firstNodes = this.GetNodesFullList(true); 
        IEnumerable<ICNSNode> secondNodes = this.GetNodesFullList(false);

        if (RootManager.TypeList != null)
        {
            firstNodes = firstNodes.Where(n => RootManager.TypeList.Contains(n.ItemType));
            secondNodes = secondNodes.Where(n => RootManager.TypeList.Contains(n.ItemType));
        }

        // Bodies are reformatted before matching, with the first side done first, which also
        // enumerates the first list before the second.
        if (RootManager.PLSettings.GetBoolean(PlOptionIdx.NotifyChanges))
        {
            FormatList(firstNodes);
            FormatList(secondNodes);
        }

        // Nodes are matched on FullID; a node present on one side only gets a pair whose other
        // member is null, and pairs are ordered by the present node's FullID.
        List<NodePair<ICNSNode, ICNSNode>> crossObjectsList = PairCollector.CollectPairs(firstNodes, secondNodes, n => n.FullID, (n1, n2) => new NodePair<ICNSNode, ICNSNode>(n1, n2)).OrderBy(p => (p.n1 ?? p.n2).FullID).ToList();
        bool useSchema = RootManager.SyncIdList != null;
        // Creating and filing each pair happens inside this projection, so every pair is added to
        // the containers even if the filters below leave it out of PairCollection.
        PairCollection = crossObjectsList.Select(p =>
            {
                ICNSNode oNode = p.n1 ?? p.n2;
                // The database node itself maps to this object rather than to a new pair.
                if (p.n1 != null && p.n1.ItemType == SQLObject.DATABASE)
                    return this; //Add(pair) for this case is done in IPair constructor
                // A security label component may already have a pair, which is reused instead of
                // creating a second one.
                if (oNode.ItemType == SQLObject.SECURITYLABELCOMPONENT)
                {
                    ICNSPair oSLCPair = FindPair(oNode.FullID);
                    if (oSLCPair != null)
                        return oSLCPair;
                }
                ICNSPair pair = NewPairNode(p.n1, p.n2);
                Add(pair);
                return pair;
            }
        ).Where(p => useSchema || p.ItemType != SQLObject.SCHEMA).Where(p=>p.NodeFirst != null && !p.NodeFirst.Phantom||p.NodeSecond != null && !p.NodeSecond.Phantom)
        //BiUD3912 solution: in case we do not need schemas, we must not add single ones.
        .OrderBy(p => p.FullID).ToList();

        // With a type list but no sync list, the database pair itself is added to the result.
        if (RootManager.SyncIdList == null && RootManager.TypeList != null)
            PairCollection.Add(this);

        plProgress.Index += nHalfProgress;

        plProgress.Message = Resources.Loader_msg_Loading_Completed;
        RootManager.PLLogger.LogInfo(Resources.Log__Asmb_Completed);
    }

    /// <summary>
    /// Replaces the stored Body of packages, routines, tables, triggers and views with formatted
    /// SQL; other node types are left unchanged.
    /// </summary>
    private void FormatList(IEnumerable<ICNSNode> nodes)
    {
        foreach (ICNSNode node in nodes)
        {
            if (node is CNS2PlSqlPackage)
                (node as CNS2PlSqlPackage).Body = FormatBody((node as CNS2PlSqlPackage).Body);
            else if (node is CNS2Routine)
                (node as CNS2Routine).Body = FormatBody((node as CNS2Routine).Body);
            else if (node is CNS2Table)
                (node as CNS2Table).Body = FormatBody((node as CNS2Table).Body);
            else if (node is CNS2Trigger)
                (node as CNS2Trigger).Body = FormatBody((node as CNS2Trigger).Body);
            else if (node is CNS2View)
                (node as CNS2View).Body = FormatBody((node as CNS2View).Body);
        }
    }

    /// <summary>
    /// Null or empty bodies are returned as they are; anything else is reformatted with the Toad
    /// SQL formatter and parser.
    /// </summary>
    private static string FormatBody(string body)
    {
        if (!string.IsNullOrEmpty(body))
            return SqlFormatter.FormatText(ParserShell.CreateParser, body);
        return body;
    }

    /// <summary>
    /// Lazily yields the nodes of one side: all of them without a sync list, or only the listed
    /// ones with their constraints and versioning objects; a missing side yields nothing.
    /// </summary>
    public IEnumerable<ICNSNode> GetNodesFullList(bool fromFirst)
    {
        CNS2Database db = fromFirst ? NodeFirst : NodeSecond;
        if (db == null) yield break;

        if (RootManager.SyncIdList != null)
        {
            IEnumerable<NodeId> idList = RootManager.SyncIdList;
            IEnumerable<ICNSNode> nodesList;

            if (fromFirst)
            {
                // The map is reset on each first-side enumeration, and only at that point, not
                // when this method is called.
                _changedIds = new Dictionary<NodeId, NodeId>();
            }
            else
            {
                // With this option, or with dropping of target objects allowed (the migration review's
                // switch), the second side contributes all of its nodes, not only those named in the sync list.
                if (RootManager.PLSettings.GetBoolean(PlOptionIdx.IncludeInSyntaxTreeNewNodesOnly) || RootManager.PLSettings.GetBoolean(PlOptionIdx.AllowDropTarget))
                {
                    // The second side then yields its complete list and never reads _changedIds.
                    foreach (ICNSNode n in db.GetNodesFullList()) yield return n;
                    yield break;
                }

                // For second-side nodes whose FullID was recorded by the first side, the first
                // side's real id is linked to this node's real id: first A to real B and second A
                // to real C add B to C.
                foreach (ICNSNode node in GetListWithChangedId(false))
                {
                    NodeId nId = node.FullID;
                    if (_changedIds.ContainsKey(nId))
                    {
                        nId = _changedIds[nId];
                        if (_changedIds.ContainsKey(nId))
                            _changedIds[nId] = node.RealFullID;
                        else
                            _changedIds.Add(nId, node.RealFullID);
                    }
                }

                // When the two sides differ, each sync id is replaced by its recorded real id, or
                // else by the first side's mapped id.
                var mapper = NodeFirst.Mapper;
                if (NodeFirst != NodeSecond)
                    idList = idList.Select(id => _changedIds.ContainsKey(id)
                        ? _changedIds[id]
                        : mapper.GetMappedOrEqual(id));                       
            }

            // Ids from the resolve list are merged in, with duplicates removed by Union.
            if (RootManager.ResolveList != null)
                idList = idList.Union(RootManager.ResolveList);

            // Ids that have no node on this side are dropped.
            nodesList = idList.Select(id => db.FindNode(id)).Where(n => n != null); // null is possible when corresponding node both not exists

            foreach (ICNSNode node in nodesList)
            {
                NodeId iId = node.FullID;

                // On the first side, a node whose mapped real id differs from its FullID is
                // recorded, keeping the first entry for a repeated id.
                if (fromFirst && !db.Mapper.GetMappedOrEqual(node.RealFullID).Equals(iId) &&
                    !_changedIds.ContainsKey(iId))
                    _changedIds.Add(iId, node.RealFullID);

                yield return node;

                // Constraints follow their owner; the first side also requires that no filter
                // component is active.
                if (node is CNS2NodeWithConstraints)
                {
                    if (fromFirst && !RootManager.HasFilterComponent && RootManager.PLSettings.GetBoolean(PlOptionIdx.CheckList_IncludeConstraints) ||
                        !fromFirst && RootManager.PLSettings.GetBoolean(PlOptionIdx.CheckList_IncludeConstraints))
                        foreach (ICNSNode c in ((CNS2NodeWithConstraints)node).Constraints)
                            yield return c;
                }

                // A table's versioning object is yielded right after the table.
                if (node is CNS2Table && ((CNS2Table)node).Versioning != null)
                {
                    yield return ((CNS2Table)node).Versioning;
                }
            }
        }
        else foreach (ICNSNode n in db.GetNodesFullList())
                yield return n;
    }

    /// <summary>
    /// Yields nodes whose mapped real id differs from their FullID, looking at top-level objects
    /// and one level into schemas, z/OS database sets and z/OS collections.
    /// </summary>
    private IEnumerable<ICNSNode> GetListWithChangedId(bool fromFirst) 
    { 
        CNS2Database d = fromFirst ? NodeFirst : NodeSecond; 
        var mapper = d.Mapper; 
        foreach (ICNSNode coll in d.CollectionPack.Values.SelectMany(c => c)) 
        { 
            if (!mapper.GetMappedOrEqual(coll.RealFullID).Equals(coll.FullID)) 
                yield return coll; 

            if (coll is CNS2Schema || coll is CNS2DatabaseSet_ZOS || coll is CNS2Collection_ZOS) 
                foreach (var o in coll.CollectionPack.Values.SelectMany(o => o)) 
                    if (!mapper.GetMappedOrEqual(o.RealFullID).Equals(o.FullID)) 
                        yield return o; 
        } 
    }

    #endregion
} 
} 
