/*
 * Turns one DB2 catalog result row per call into the schema model held under a CNS2Database. The
 * QueryInd value selects a case that reads named columns from the IDataRecord and then either sets
 * database-level settings or finds, creates and fills model nodes addressed by NodeId. Some cases
 * look a node up with FindNode and only fill it when none exists, others call CreateAddNode
 * directly, and child cases (columns, containers, events, work actions, options, grants) look up a
 * parent that an earlier query must already have loaded. The caller therefore has to feed queries
 * in dependency order, for example DatabasesTS before DatabasesTSContainers, Snap_Get_Tbsp_Part
 * before TablespaceParts, Tables before Columns and Dimensions, and SecurityPoliciesDictionary
 * before SecurityLabels. State that carries across calls lives in class fields:
 * m_ContainersAPIParms, _dictTablespacesContainersDbPartNum, m_bTablesTextsNeedToRead and
 * m_oSecPolDict, and many reads depend on Connection.ServerVersion.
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
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel.Loader.DDL;
using DorleRia.Schema.DB2.DBModel.Properties;

namespace DorleRia.Schema.DB2.DBModel
{
  ///<summary>Loader for DB2</summary>
  public sealed partial class CNS2Loader : CNSLoader
  {
    /// <summary>
    /// Handles one row of the query identified by indDT, writing into oDBParent or into nodes below
    /// it; an indDT with no case, and the Keys case, throw. Direct casts such as (string)row["X"]
    /// expect a present, non-null value, while the NotDBNull helpers, 'as' casts and explicit
    /// DBNull tests are used for columns the code lets be null.
    /// </summary>
    void ExtractDataRow_UDB(CNS2Database oDBParent, QueryInd indDT, IDataRecord row)
    {
      // Reference queries take one shared path before the switch: rows whose DTYPE begins with 'H'
      // are skipped, every other row goes to ExtractReference, and no switch case runs for them.
      if (IsReferenceQuery(indDT))
      {
        if (((String)row["DTYPE"])[0] == 'H')
          return;
        ExtractReference(row, oDBParent);
        return;
      }
      switch (indDT)
      {
        // Only the auto_reval and string_units parameters are kept; any other NAME falls through
        // the inner switch and is ignored, and a repeated name overwrites the earlier value.
        case QueryInd.DBParameters:
          {
            switch ((string)row["NAME"])
            {
              case "auto_reval":
                oDBParent.Reval = (string)row["VALUE"];
                break;
              case "string_units":
                oDBParent.StringUnit = (string)row["VALUE"];
                break;
            }
            break;
          }
        // Each row appends one partition number to the database; Add is called without a duplicate
        // check in this method.
        case QueryInd.Databases:
          {
            oDBParent.PartitionsNumbers.Add((Int16)row["PARTITION_NUMBER"]);
            break;
          }
        // Rows whose TYPE is not DB_STORAGE_PATH set DBPath. From server major 9 the greedy regex
        // keeps everything before the last three path segments, e.g.
        // '/data/inst/NODE0000/SQL00001' gives '/data', and a path with three or fewer segments
        // gives an empty match value. Older servers keep PATH unchanged.
        case QueryInd.DatabasesPaths:
          {
            // Storage paths are stored once each after trailing slashes and backslashes are cut,
            // so '/db2/data/' and '/db2/data' both become '/db2/data' and the second row adds
            // nothing.
            if ((string)row["TYPE"] == "DB_STORAGE_PATH")
            {
              string sPath = ((String)row["PATH"]).TrimEnd(new[] { '\\', '/' });
              if (!oDBParent.Paths.Contains(sPath))
                oDBParent.Paths.Add(sPath);

              // Any storage-path row marks the whole database as using automatic storage, whether
              // or not the path was new.
              oDBParent.AutomaticStorage = true;
            }
            else
              oDBParent.DBPath = oDBParent.Connection.ServerVersion.Major >= 9 ? System.Text.RegularExpressions.Regex.Match((String)row["PATH"], @".*(?=([/\\][^/\\]+){3})").Value : (String)row["PATH"];
            break;
          }
        // Builds one tablespace definition per row and keeps it only for SYSCATSPACE, USERSPACE1
        // or TEMPSPACE1; definitions built for any other TBSPACE are discarded when the case ends.
        case QueryInd.DatabasesTS:
          {
            CNS2Database.CNS2TSDefinition oTSDef = new CNS2Database.CNS2TSDefinition();
            oTSDef.Extentsize = (Int32)row["EXTENTSIZE"];
            oTSDef.Prefetchsize = (SizeExt)((Int32)row["PREFETCHSIZE"]);
            oTSDef.Overhead = (Double)row["OVERHEAD"];
            oTSDef.Transferrate = (Double)row["TRANSFERRATE"];
            // Caching is true only when FS_CACHING is 0, so any non-zero value records caching as
            // off.
            oTSDef.Caching = ((Int16)row["FS_CACHING"]) == 0;
            // Equals on a boxed Int16 1 is true only when the column holds an Int16 equal to 1;
            // DBNull, another type or another value leave Autoresize false.
            oTSDef.Autoresize = ((Int16)1).Equals(row["TBSP_AUTO_RESIZE_ENABLED"]);

            // Setting Automatic here is what lets the DatabasesTSContainers case skip container
            // rows for this tablespace, so that query must run after this one.
            if ((Int16)row["TBSP_USING_AUTO_STORAGE"] > 0) oTSDef.Using = CNS2Database.CNS2TSDefinition.TSManagedBy.Automatic;

            // The 'is Int64' tests reject DBNull and any other stored type, leaving Initialize and
            // Maxsize unset in that case.
            if (row["TBSP_INITIAL_SIZE"] is Int64) oTSDef.Initialize = new SizeExt((Int64)row["TBSP_INITIAL_SIZE"], SizeMarkerInd.Default);
            // A non-null percentage wins over the absolute size: with TBSP_INCREASE_SIZE_PERCENT
            // 10, Increasesize becomes 10 with the Percent marker whatever TBSP_INCREASE_SIZE
            // holds; only a null percentage lets the absolute value be used.
            if (row["TBSP_INCREASE_SIZE_PERCENT"] != System.DBNull.Value) oTSDef.Increasesize = new SizeExt((Int64)((Int16)row["TBSP_INCREASE_SIZE_PERCENT"]), SizeMarkerInd.Percent);
            else if (row["TBSP_INCREASE_SIZE"] is Int64) oTSDef.Increasesize = new SizeExt((Int64)row["TBSP_INCREASE_SIZE"], SizeMarkerInd.Default);
            if (row["TBSP_MAX_SIZE"] is Int64) oTSDef.Maxsize = new SizeExt((Int64)row["TBSP_MAX_SIZE"], SizeMarkerInd.Default);

            // The database keeps only the three default tablespace definitions, one per property,
            // and a later row with the same name replaces the earlier one.
            switch ((string)row["TBSPACE"])
            {
              case "SYSCATSPACE":
                oDBParent.CatalogTS = oTSDef;
                break;
              case "USERSPACE1":
                oDBParent.UserTS = oTSDef;
                break;
              case "TEMPSPACE1":
                oDBParent.TempTS = oTSDef;
                break;
            }
            break;
          }
        // Container rows update the definitions that DatabasesTS rows stored on oDBParent, so
        // those rows must come first; rows for any tablespace other than the three defaults leave
        // the method at once.
        case QueryInd.DatabasesTSContainers:
          {
            CNS2Database.CNS2TSDefinition oTS = null;
            switch ((string)row["TBSP_NAME"])
            {
              case "SYSCATSPACE":
                oTS = oDBParent.CatalogTS;
                break;
              case "USERSPACE1":
                oTS = oDBParent.UserTS;
                break;
              case "TEMPSPACE1":
                oTS = oDBParent.TempTS;
                break;
              default:
                return;
            }
            // Containers of an automatic-storage definition are not recorded. For the rest, Using
            // is reset on every row: a CONTAINER_TYPE of exactly 'PATH' means system-managed, any
            // other text database-managed.
            if (oTS.Using == CNS2Database.CNS2TSDefinition.TSManagedBy.Automatic) return;
            oTS.Using = ((string)row["CONTAINER_TYPE"]) == "PATH" ? CNS2Database.CNS2TSDefinition.TSManagedBy.System : CNS2Database.CNS2TSDefinition.TSManagedBy.Database;
            switch (oTS.Using)
            {
              case CNS2Database.CNS2TSDefinition.TSManagedBy.System:
                {
                  // A system-managed tablespace keeps only container names, appended in row order.
                  oTS.Containers.Add((string)row["CONTAINER_NAME"]);
                  break;
                }
              case CNS2Database.CNS2TSDefinition.TSManagedBy.Database:
                {
                  // For database-managed containers a CONTAINER_TYPE containing 'FILE' is a file
                  // container and anything else a device; TOTAL_PAGES is stored as the container's
                  // size.
                  CNS2Database.CNS2TSDefinition.TSContainerType iType = ((string)row["CONTAINER_TYPE"]).Contains("FILE") ? CNS2Database.CNS2TSDefinition.TSContainerType.File : CNS2Database.CNS2TSDefinition.TSContainerType.Device;
                  oTS.DBUsingParams.Add(new CNS2Database.CNS2TSDefinition.DBUsingParamsStr(iType, (string)row["CONTAINER_NAME"], (Int64)row["TOTAL_PAGES"]));
                  break;
                }
            }
            break;
          }
        // Audit policies follow a find-or-create pattern: a policy already in the model with the
        // same trimmed name is left untouched, so only the first row per name fills it.
        case QueryInd.AuditPolicies:
          {
            NodeId nodeId = NodeId.Create(((string)row["NAME"]).TrimEndDB2Name(), SQLObject.AuditPolicy, null);
            CNS2AuditPolicy_UDB node = (CNS2AuditPolicy_UDB)oDBParent.FindNode(nodeId);
            if (node == null)
            {
              node = (CNS2AuditPolicy_UDB)oDBParent.CreateAddNode(nodeId);
              // The eight status columns are passed to SetStatus by column name, so SetStatus
              // receives both the column name and its catalog value.
              foreach (string sProp in new[] { "AUDITSTATUS", "CONTEXTSTATUS", "VALIDATESTATUS", "CHECKINGSTATUS", "SECMAINTSTATUS", "OBJMAINTSTATUS", "SYSADMINSTATUS", "EXECUTESTATUS" })
                node.SetStatus(sProp, (string)row[sProp]);
              // ERRORTYPE and EXECUTEWITHDATA are tested on their first character only: 'A' sets
              // ErrorTypeIsAudit and 'Y' sets ExecuteWithData.
              node.ErrorTypeIsAudit = ((string)(row["ERRORTYPE"]))[0] == 'A';
              node.ExecuteWithData = ((string)(row["EXECUTEWITHDATA"]))[0] == 'Y';
              // A null REMARKS becomes an empty comment here, while some other cases leave it
              // null.
              node.Comments = (row["REMARKS"] as string) ?? "";
            }
            break;
          }
        // Roles are found or created by trimmed name; only a new role takes REMARKS, and a DBNull
        // there leaves Comments null through the 'as' cast.
        case QueryInd.Roles:
          {
            NodeId nodeId = NodeId.Create(((string)row["NAME"]).TrimEndDB2Name(), SQLObject.Role, null);
            CNS2Role_LUW node = (CNS2Role_LUW)oDBParent.FindNode(nodeId);
            if (node == null)
            {
              node = (CNS2Role_LUW)oDBParent.CreateAddNode(nodeId);
              node.Comments = (row["REMARKS"] as string);
            }
            break;
          }
        // Histogram templates are filled once per name; BINUPPERVALUE is cast directly to Int64.
        case QueryInd.HistogramTemplate:
          {
            NodeId nodeId = NodeId.Create(((string)row["TEMPLATENAME"]).TrimEndDB2Name(), SQLObject.HistogramTemplate, null);
            CNS2HistogramTemplate_UDB node = (CNS2HistogramTemplate_UDB)oDBParent.FindNode(nodeId);
            if (node == null)
            {
              node = (CNS2HistogramTemplate_UDB)oDBParent.CreateAddNode(nodeId);
              node.Comments = NotDBNullAndEmptyString(row["REMARKS"]);
              node.HighBinValue = (Int64)row["BINUPPERVALUE"];
            }
            break;
          }
        // Thresholds are filled only on the first row per trimmed name. DOMAIN, ENFORCEMENT,
        // COLLECTACTDATA and THRESHOLDPREDICATE are matched against enum member names through
        // ToString, so a code that names no member leaves that property unchanged.
        case QueryInd.Threshold:
          {
            NodeId nodeId = NodeId.Create(((string)row["THRESHOLDNAME"]).TrimEndDB2Name(), SQLObject.Threshold, null);
            CNS2Threshold node = (CNS2Threshold)oDBParent.FindNode(nodeId);
            if (node == null)
            {
              node = (CNS2Threshold)oDBParent.CreateAddNode(nodeId);
              node.Comments = NotDBNullAndEmptyString(row["REMARKS"]);
              // The domain decides which name column is read: SB takes the service class and its
              // parent, SP the service class, WA the action name, WD the workload name and SQ the
              // statement text, while DB reads no name.
              string sType = NotDBNullAndEmptyString(row["DOMAIN"]);
              if (sType == CNS2Threshold.DomainInd.DB.ToString()) node.Domain = CNS2Threshold.DomainInd.DB;
              else if (sType == CNS2Threshold.DomainInd.SB.ToString())
              {
                node.Domain = CNS2Threshold.DomainInd.SB;
                node.DomainName = NotDBNullAndEmptyString(row["SERVICECLASSNAME"]);
                node.ParentName = NotDBNullAndEmptyString(row["PARENTSERVICECLASSNAME"]);
              }
              else if (sType == CNS2Threshold.DomainInd.SP.ToString())
              {
                node.Domain = CNS2Threshold.DomainInd.SP;
                node.DomainName = NotDBNullAndEmptyString(row["SERVICECLASSNAME"]);
              }
              else if (sType == CNS2Threshold.DomainInd.WA.ToString())
              {
                node.Domain = CNS2Threshold.DomainInd.WA;
                node.DomainName = NotDBNullAndEmptyString(row["ACTIONNAME"]);
              }
              else if (sType == CNS2Threshold.DomainInd.WD.ToString())
              {
                node.Domain = CNS2Threshold.DomainInd.WD;
                node.DomainName = NotDBNullAndEmptyString(row["WORKLOADNAME"]);
              }
              else if (sType == CNS2Threshold.DomainInd.SQ.ToString())
              {
                node.Domain = CNS2Threshold.DomainInd.SQ;
                node.StatementText = NotDBNullAndEmptyString(row["STATEMENTTEXT"]);
              }

              // ENFORCEMENT is compared with the names D, P and W; the local sType variable is
              // reused for each of these code columns.
              sType = NotDBNullAndEmptyString(row["ENFORCEMENT"]);
              if (sType == CNS2Threshold.EnforcementInd.D.ToString()) node.Enforcement = CNS2Threshold.EnforcementInd.D;
              else if (sType == CNS2Threshold.EnforcementInd.P.ToString()) node.Enforcement = CNS2Threshold.EnforcementInd.P;
              else if (sType == CNS2Threshold.EnforcementInd.W.ToString()) node.Enforcement = CNS2Threshold.EnforcementInd.W;

              // QUEUING counts as true only when it equals 'Y'; MAXVALUE and QUEUESIZE go through
              // the NotDBNull helpers instead of direct casts.
              node.IsQueueing = NotDBNullAndEmptyString(row["QUEUING"]) == "Y";
              node.MaxValue = NotDBNullInt64(row["MAXVALUE"]);
              node.Queuesize = NotDBNullInt32(row["QUEUESIZE"]);

              // CHECKINTERVAL, VIOLATIONRECORDLOGGED and REMAPSERVICECLASSNAME are read only from
              // server version 9.7; CHECKINTERVAL is cast directly to Int32 there.
              if(Connection.ServerVersion.CompareTo(CNSVersion.V9_7) >= 0)
              {
                node.Interval = (Int32)row["CHECKINTERVAL"];
                node.ViolationRecordLogged = NotDBNullAndEmptyString(row["VIOLATIONRECORDLOGGED"]) == "Y";
                node.RemapSCName = NotDBNullAndEmptyString(row["REMAPSERVICECLASSNAME"]);
              }

              sType = NotDBNullAndEmptyString(row["COLLECTACTDATA"]);
              if (sType == CNS2Threshold.CollectDataInd.A.ToString()) node.CollectData = CNS2Threshold.CollectDataInd.A;
              else if (sType == CNS2Threshold.CollectDataInd.D.ToString()) node.CollectData = CNS2Threshold.CollectDataInd.D;
              else if (sType == CNS2Threshold.CollectDataInd.N.ToString()) node.CollectData = CNS2Threshold.CollectDataInd.N;
              else if (sType == CNS2Threshold.CollectDataInd.V.ToString()) node.CollectData = CNS2Threshold.CollectDataInd.V;
              else if (sType == CNS2Threshold.CollectDataInd.S.ToString()) node.CollectData = CNS2Threshold.CollectDataInd.S;
              else if (sType == CNS2Threshold.CollectDataInd.X.ToString()) node.CollectData = CNS2Threshold.CollectDataInd.X;

              // EXECUTION 'C', 'F' and 'R' map to their own members, while 'S' and any unknown or
              // empty value all map to ExecutionInd.S.
              switch (NotDBNullAndEmptyString(row["EXECUTION"]))
              {
                case "C":
                  node.Execution = CNS2Threshold.ExecutionInd.C;
                  break;
                case "F":
                  node.Execution = CNS2Threshold.ExecutionInd.F;
                  break;
                case "R":
                  node.Execution = CNS2Threshold.ExecutionInd.R;
                  break;
                case "S":
                  node.Execution = CNS2Threshold.ExecutionInd.S;
                  break;
                default:
                  node.Execution = CNS2Threshold.ExecutionInd.S;
                  break;
              }
              node.Enabled = NotDBNullAndEmptyString(row["ENABLED"]) == "Y";
              // COLLECTACTPARTITION 'D' sets CollectAllPartitions; every other value clears it.
              node.CollectAllPartitions = NotDBNullAndEmptyString(row["COLLECTACTPARTITION"]) == "D";

              string sPredicate = NotDBNullAndEmptyString(row["THRESHOLDPREDICATE"]);
              // THRESHOLDPREDICATE maps to the member of the same name, except that DBCONN and
              // SCCONN become DBCONN10 and SCCONN10 when the server major version is 10 or higher;
              // an unmatched predicate leaves Predicate unchanged.
              if (sPredicate == CNS2Threshold.PredicateInd.CONCDBC.ToString()) node.Predicate = CNS2Threshold.PredicateInd.CONCDBC;
              else if (sPredicate == CNS2Threshold.PredicateInd.CONCWCN.ToString()) node.Predicate = CNS2Threshold.PredicateInd.CONCWCN;
              else if (sPredicate == CNS2Threshold.PredicateInd.CONCWOC.ToString()) node.Predicate = CNS2Threshold.PredicateInd.CONCWOC;
              else if (sPredicate == CNS2Threshold.PredicateInd.CONNIDLETIME.ToString()) node.Predicate = CNS2Threshold.PredicateInd.CONNIDLETIME;
              else if (sPredicate == CNS2Threshold.PredicateInd.DBCONN.ToString()) node.Predicate = Connection.ServerVersion.Major >= 10 ? CNS2Threshold.PredicateInd.DBCONN10 : CNS2Threshold.PredicateInd.DBCONN;
              else if (sPredicate == CNS2Threshold.PredicateInd.ESTSQLCOST.ToString()) node.Predicate = CNS2Threshold.PredicateInd.ESTSQLCOST;
              else if (sPredicate == CNS2Threshold.PredicateInd.ROWSRET.ToString()) node.Predicate = CNS2Threshold.PredicateInd.ROWSRET;
              else if (sPredicate == CNS2Threshold.PredicateInd.SCCONN.ToString()) node.Predicate = Connection.ServerVersion.Major >= 10 ? CNS2Threshold.PredicateInd.SCCONN10 : CNS2Threshold.PredicateInd.SCCONN;
              else if (sPredicate == CNS2Threshold.PredicateInd.TEMPSPACE.ToString()) node.Predicate = CNS2Threshold.PredicateInd.TEMPSPACE;
              else if (sPredicate == CNS2Threshold.PredicateInd.TOTALTIME.ToString()) node.Predicate = CNS2Threshold.PredicateInd.TOTALTIME;
              else if (sPredicate == CNS2Threshold.PredicateInd.AGGTEMPSPACE.ToString()) node.Predicate = CNS2Threshold.PredicateInd.AGGTEMPSPACE;
              else if (sPredicate == CNS2Threshold.PredicateInd.CPUTIME.ToString()) node.Predicate = CNS2Threshold.PredicateInd.CPUTIME;
              else if (sPredicate == CNS2Threshold.PredicateInd.CPUTIMEINSC.ToString()) node.Predicate = CNS2Threshold.PredicateInd.CPUTIMEINSC;
              else if (sPredicate == CNS2Threshold.PredicateInd.SQLROWSREAD.ToString()) node.Predicate = CNS2Threshold.PredicateInd.SQLROWSREAD;
              else if (sPredicate == CNS2Threshold.PredicateInd.ROWSREADINSC.ToString()) node.Predicate = CNS2Threshold.PredicateInd.ROWSREADINSC;
              else if (sPredicate == CNS2Threshold.PredicateInd.UOWTOTALTIME.ToString()) node.Predicate = CNS2Threshold.PredicateInd.UOWTOTALTIME;

              // Only an ORIGIN starting with 'U' or 'W' sets CreatedByUser; any other first
              // character leaves it unchanged.
              switch (((string)row["ORIGIN"])[0])
              {
                case 'U':
                  node.CreatedByUser = CNS2Threshold.OriginInd.User;
                  break;
                case 'W':
                  node.CreatedByUser = CNS2Threshold.OriginInd.WorkActionSet;
                  break;
              }
            }
            break;
          }
        // Work class sets are filled only when first created, taking REMARKS as their comment.
        case QueryInd.WorkClassSet:
          {
            NodeId nodeId = NodeId.Create(((string)row["WORKCLASSSETNAME"]).TrimEndDB2Name(), SQLObject.WorkClassSet, null);
            CNS2WorkClassSet_LUW node = (CNS2WorkClassSet_LUW)oDBParent.FindNode(nodeId);
            if (node == null)
            {
              node = (CNS2WorkClassSet_LUW)oDBParent.CreateAddNode(nodeId);
              node.Comments = NotDBNullAndEmptyString(row["REMARKS"]);
            }
            break;
          }
        // Work classes are keyed under their work class set. Unlike the find-or-fill cases, this
        // node is found or created on every row and then updated.
        case QueryInd.WorkClass:
          {
            NodeId nodeId = NodeId.Create(((string)row["WORKCLASSSETNAME"]).TrimEndDB2Name(), SQLObject.WorkClassSet, ((string)row["WORKCLASSNAME"]).TrimEndDB2Name(), SQLObject.WorkClass, null);
            CNS2WorkClass node = (CNS2WorkClass)(oDBParent.FindNode(nodeId) ?? oDBParent.CreateAddNode(nodeId));
            // EvaluationOrder is rewritten on each row for the same work class, so the last row
            // read wins.
            node.EvaluationOrder = (Int16)row["EVALUATIONORDER"];

            // Before server major 10 the work type, range and routine schema come from this row;
            // from 10 on they arrive through WorkClassAttribute rows instead.
            if (oDBParent.Connection.ServerVersion.Major < 10)
            {
              // WORKTYPE is converted to int and cast to WorkTypeInd; a null FROMVALUE or TOVALUE
              // leaves that bound unset.
              node.WorkType = (CNS2WorkClass.WorkTypeInd)Convert.ToInt32(row["WORKTYPE"]);
              if (row["FROMVALUE"] != System.DBNull.Value) node.FromValue = (Double)row["FROMVALUE"];
              if (row["TOVALUE"] != System.DBNull.Value) node.ToValue = (Double)row["TOVALUE"];
              // RANGEUNITS 'C' is cardinality, 'T' timeron cost, and any other first character
              // means no range units.
              switch (((string)row["RANGEUNITS"])[0])
              {
                case 'C':
                  node.RangeUnits = CNS2WorkClass.RangeUnitsInd.CARDINALITY;
                  break;
                case 'T':
                  node.RangeUnits = CNS2WorkClass.RangeUnitsInd.TIMERONCOST;
                  break;
                default:
                  node.RangeUnits = CNS2WorkClass.RangeUnitsInd.none;
                  break;
              }
              node.RoutineSchema = NotDBNullAndEmptyString(row["ROUTINESCHEMA"]);
            }
            break;
          }
        // Adds one attribute to a work class created earlier by a WorkClass row, selected by TYPE;
        // 'DATA TAG' rows are accepted without storing anything, and unlisted TYPE values are
        // ignored.
        case QueryInd.WorkClassAttribute:
          {
            NodeId nodeId = NodeId.Create(((string)row["WORKCLASSSETNAME"]).TrimEndDB2Name(), SQLObject.WorkClassSet, ((string)row["WORKCLASSNAME"]).TrimEndDB2Name(), SQLObject.WorkClass, null);
            CNS2WorkClass node = (CNS2WorkClass)oDBParent.FindNode(nodeId);
            switch ((string)row["TYPE"])
            {
              case "WORK TYPE":
                // VALUE1 is read as a nullable double; Convert.ToInt32 of a null object returns 0,
                // so a missing value gives work type 0.
                node.WorkType = (CNS2WorkClass.WorkTypeInd)Convert.ToInt32(row["VALUE1"] as Double?);
                break;
              case "ROUTINE SCHEMA":
                // VALUE3 holds the routine schema; the 'as' cast turns DBNull into null.
                node.RoutineSchema = row["VALUE3"] as String;
                break;
              case "DATA TAG":
                break;
              case "TIMERONCOST":
              case "CARDINALITY":
                node.FromValue = (Double?)row["VALUE1"];
                node.ToValue = (Double?)row["VALUE2"];
                // For the two range rows the TYPE text itself is parsed as the RangeUnitsInd
                // member name, e.g. 'CARDINALITY' gives RangeUnitsInd.CARDINALITY, and both bounds
                // may be null.
                node.RangeUnits = (CNS2WorkClass.RangeUnitsInd)Enum.Parse(typeof(CNS2WorkClass.RangeUnitsInd), (string)row["TYPE"]);
                break;
            }
            break;
          }
        // A service class without a parent gets a one-level id, while a subclass is nested under
        // its parent's id, e.g. parent SC1 and class SUB give an id SUB below SC1.
        case QueryInd.ServiceClass:
          {
            // The ?? turns a null trimmed parent name into an empty string, which the next test
            // treats as a top-level class.
            string parentId = (row["PARENTSERVICECLASSNAME"] as String).TrimEndDB2Name() ?? "";
            NodeId nodeId = parentId == ""
              ? NodeId.Create(((String)row["SERVICECLASSNAME"]).TrimEndDB2Name(), SQLObject.ServiceClass, null)
              : NodeId.Create(parentId, SQLObject.ServiceClass, ((String)row["SERVICECLASSNAME"]).TrimEndDB2Name(), SQLObject.ServiceClass, null);
            CNS2ServiceClass node = (CNS2ServiceClass)oDBParent.FindNode(nodeId);
            // Service class attributes are filled only for a newly created node; later rows for
            // the same class only add histogram templates.
            if (node == null)
            {
              node = (CNS2ServiceClass)oDBParent.CreateAddNode(nodeId);
              node.SCName = (String)row["SERVICECLASSNAME"];
              node.ParentServiceClassName = row["PARENTSERVICECLASSNAME"] as String;
              node.Comments = NotDBNullAndEmptyString(row["REMARKS"]);
              // Codes are passed as their first character to the node's own setters and to
              // GetCollAggActData, which turn them into enum values.
              node.SetCollActData(((String)row["COLLECTACTDATA"])[0]);
              node.CollectAggActData = CNS2ServiceClass.GetCollAggActData(((String)row["COLLECTAGGACTDATA"])[0]);
              node.SetPrefetchPriority(((String)row["PREFETCHPRIORITY"])[0]);
              node.AgentPriority = (Int16)row["AGENTPRIORITY"];
              // Bufferpool priority and request-metrics collection are read only from 9.7;
              // COLLECTREQMETRICS is decoded through the same GetCollAggActData as
              // COLLECTAGGACTDATA.
              if (Connection.ServerVersion.CompareTo(CNSVersion.V9_7) >= 0)
              {
                node.SetBufferpoolPriority(((String)row["BUFFERPOOLPRIORITY"])[0]);
                node.CollectRequestMetrics = CNS2ServiceClass.GetCollAggActData(((String)row["COLLECTREQMETRICS"])[0]);
              }
              // A null OUTBOUNDCORRELATOR becomes an empty string.
              node.OutboundCorrelator = row["OUTBOUNDCORRELATOR"] as String ?? "";
              // ENABLED 'Y', COLLECTACTPARTITION 'D' and COLLECTAGGREQDATA 'B' are tested on their
              // first character and give true; every other character gives false.
              node.Enable = ((String)row["ENABLED"])[0] == 'Y';
              node.CollectActPartitionIsAllDataBasePartitions = ((String)row["COLLECTACTPARTITION"])[0] == 'D';
              node.CollectAggReqDataIsBase = ((String)row["COLLECTAGGREQDATA"])[0] == 'B';
            }
            // This runs for every row, including rows for an existing service class, so each
            // HISTOGRAMTYPE and TEMPLATENAME pair returned for the class is applied in turn.
            node.SetHistTemlate(row["HISTOGRAMTYPE"] as String, row["TEMPLATENAME"] as String);
            break;
          }
        // Work action sets are filled only when first created; WORKCLASSSETNAME and OBJECTNAME
        // keep their raw catalog text, or null through 'as'.
        case QueryInd.WorkActionSets:
          {
            NodeId nodeId = NodeId.Create(((string)row["NAME"]).TrimEndDB2Name(), SQLObject.WorkActionSet, null);
            CNS2WorkActionSet_UDB node = (CNS2WorkActionSet_UDB)oDBParent.FindNode(nodeId);
            if (node == null)
            {
              node = (CNS2WorkActionSet_UDB)oDBParent.CreateAddNode(nodeId);
              node.WorkClassSetName = row["WORKCLASSSETNAME"] as String;
              node.Enable = ((String)row["ENABLED"])[0] == 'Y';
              string sType = row["OBJECTTYPE"] as String;
              // OBJECTTYPE empty or a single space targets the database, 'w' a workload and 'b' a
              // service class; any other value, including null, leaves ForServiceClass unchanged.
              if (sType == String.Empty || sType == " ") node.ForServiceClass = ActionSetTargetInd.Database;
              else if (sType == "w") node.ForServiceClass = ActionSetTargetInd.Workload;
              else if (sType == "b") node.ForServiceClass = ActionSetTargetInd.ServiceClass;
              node.ObjectName=row["OBJECTNAME"] as String;
              node.Comments = NotDBNullAndEmptyString(row["REMARKS"]);
            }
            break;
          }
        // A work action belongs to a work action set that an earlier WorkActionSets row created.
        // Actions are matched by NAME within that set; a new one is filled and appended, while an
        // existing one only receives the histogram template.
        case QueryInd.WorkAction:
          {
            var ownNodeId = NodeId.Create(((String)row["ACTIONSETNAME"]).TrimEndDB2Name(), SQLObject.WorkActionSet, null);
            var ownNode = (CNS2WorkActionSet_UDB)oDBParent.FindNode(ownNodeId);
            String name = (String)row["NAME"];
            // GetActionByName searches the set's own actions, so equal action names in different
            // sets stay separate.
            var action = ownNode.GetActionByName(name);
            if (action == null)
            {
              action = new CNS2WorkAction { ActionName = name, WorkClassName = (String)row["WORKCLASSNAME"], Enable = ((String)row["ENABLED"])[0] == 'Y' };
              action.SetActionType(((String)row["ACTIONTYPE"])[0]);
              action.RefObject = row["SERVICECLASSNAME"] as String;
              // Threshold fields are filled only when THRESHOLDPREDICATE is not null; MAXVALUE and
              // QUEUESIZE are then cast directly.
              var sUOWTotalTime = row["THRESHOLDPREDICATE"] as String;
              if (sUOWTotalTime != null)
              {
                // The predicate is parsed case-insensitively by member name, so 'uowtotaltime' and
                // 'UOWTOTALTIME' give the same PredicateInd.
                action.ThresholdFields.ThresholdPredicate = (CNS2Threshold.PredicateInd)Enum.Parse(typeof(CNS2Threshold.PredicateInd), sUOWTotalTime, true);
                action.ThresholdFields.MaxValue = (Int64)row["MAXVALUE"];
                action.ThresholdFields.QueueSize = (Int32)row["QUEUESIZE"];
                if (Connection.ServerVersion.CompareTo(CNSVersion.V9_7) >= 0)
                {
                  action.ThresholdFields.CheckInterval = (Int32)row["CHECKINTERVAL"];
                }
                // EXECUTION 'C' sets Execution true and any other first character false;
                // COLLECTACTPARTITION 'D' sets CollectAllPartitions.
                action.ThresholdFields.Execution = ((String)row["EXECUTION"])[0] == 'C';
                action.ThresholdFields.CollectAllPartitions = ((String)row["COLLECTACTPARTITION"])[0] == 'D';
                // COLLECTACTDATA codes map to the activity-data action types; 'T' and 'U' are
                // accepted and leave ThresholdActionType unchanged, as does any unlisted code.
                switch (((String)row["COLLECTACTDATA"])[0])
                {
                  case 'T':
                  case 'U':
                    break;
                  case 'W':
                    action.ThresholdFields.ThresholdActionType = ActionTypeInd.Collect_Activity_Data_Without_Details;
                    break;
                  case 'S':
                    action.ThresholdFields.ThresholdActionType = ActionTypeInd.Collect_Activity_Data_With_Details_And_Section;
                    break;
                  case 'D':
                    action.ThresholdFields.ThresholdActionType = ActionTypeInd.Collect_Activity_Data_With_Details;
                    break;
                  case 'X':
                    action.ThresholdFields.ThresholdActionType = ActionTypeInd.Collect_Activity_Data_With_Details_And_Section_And_Values;
                    break;
                  case 'V':
                    action.ThresholdFields.ThresholdActionType = ActionTypeInd.Collect_Activity_Data_With_Details_And_Values;
                    break;
                  case 'N':
                    action.ThresholdFields.ThresholdActionType = ActionTypeInd.None;
                    break;
                }
              }
              // New actions are appended in the order their rows arrive.
              ownNode.WorkActions.Add(action);
            }
            // Like service classes, every row, new or repeated, applies its histogram template to
            // the action.
            action.SetHistTemlate(row["HISTOGRAMTYPE"] as String, row["TEMPLATENAME"] as String);
            break;
          }
        // Trusted contexts are filled only when first created; SYSTEMAUTHID is cast directly,
        // while null DEFAULTROLE and REMARKS become empty strings.
        case QueryInd.TrustedContexts:
          {
            NodeId nodeId = NodeId.Create(((string)row["NAME"]).TrimEndDB2Name(), SQLObject.TrustedContext, null);
            CNS2TrustedContext_LUW node = (CNS2TrustedContext_LUW)oDBParent.FindNode(nodeId);
            if (node == null)
            {
              node = (CNS2TrustedContext_LUW)oDBParent.CreateAddNode(nodeId);
              node.AuthorizationName = (string)row["SYSTEMAUTHID"];
              node.DefaultRole = (row["DEFAULTROLE"]) as string ?? "";
              node.Enable = ((String)row["ENABLED"])[0] == 'Y';
              node.Comments = (row["REMARKS"]) as string ?? "";
            }
            break;
          }
        // Attributes attach only to a context already in the model; a row whose context is not
        // found is dropped without error.
        case QueryInd.AttributesOfTrustedContexts:
          {
            var tCt = (CNS2TrustedContext_LUW)oDBParent.FindNode(NodeId.Create((string)row["CONTEXTNAME"], SQLObject.TrustedContext, null));
            if (tCt != null)
            {
              // Each row appends one attribute, so a context with three attributes takes three
              // rows; OPTIONS may be null through 'as'.
              var tmp = new CNS2TrustedContext_LUW.CNS2TrustedContextAttribute { Name = (string)row["NAME"], Value = (string)row["VALUE"], Authenticate = (row["OPTIONS"]) as string };
              tCt.Attributes.Add(tmp);
            }
            break;
          }
        // User rows attach to a context found by trimmed name; a row with no matching context is
        // dropped.
        case QueryInd.UsersOfTrustedContexts:
          {
            var tCt = (CNS2TrustedContext_LUW)oDBParent.FindNode(NodeId.Create(((String)row["CONTEXTNAME"]).TrimEndDB2Name(), SQLObject.TrustedContext, null));
            if (tCt != null)
            {
              // A null ROLE becomes empty, and AUTHENTICATE counts as true only when its first
              // character is 'Y'.
              var tmp = new CNS2TrustedContext_LUW.CNS2TrustedContectUser { AuthID = (string)row["NAME"], Role = (row["ROLE"]) as string ?? "", Authenticate = ((string)row["AUTHENTICATE"])[0] == 'Y' };
              tCt.Users.Add(tmp);
            }
            break;
          }
        // Partition groups take one row per member partition: the group is created and commented
        // on its first row, and every row with a non-null DBPARTITIONNUM adds one partition, so a
        // group spanning partitions 0, 1 and 2 takes three rows.
        case QueryInd.DBPartitionGroups:
          {
            NodeId nodeId = NodeId.Create(((string)row["DBPGNAME"]).TrimEndDB2Name(), SQLObject.DbPartitionGroup, null);
            CNS2DBPartitionGroup_UDB node = (CNS2DBPartitionGroup_UDB)oDBParent.FindNode(nodeId);
            if (node == null)
            {
              node = (CNS2DBPartitionGroup_UDB)oDBParent.CreateAddNode(nodeId);
              node.Comments = NotDBNullAndEmptyString(row["REMARKS"]);
            }
            if (row["DBPARTITIONNUM"] != System.DBNull.Value)
            {
              node.Partitions.Add(new CNS2DBPartitionGroup_UDB.DBPartitionNum(Convert.ToInt32(row["DBPARTITIONNUM"])));
            }
            break;
          }
        // Bufferpool sizes come from the first row for a name; later rows for the same pool only
        // add partition group names.
        case QueryInd.Bufferpools:
          {
            string sKeyToDictPartitionGroup = ((string)row["BPNAME"]).TrimEndDB2Name();
            NodeId nodeId = NodeId.Create(sKeyToDictPartitionGroup, SQLObject.Bufferpool, null);
            CNS2Bufferpool_UDB node = (CNS2Bufferpool_UDB)oDBParent.FindNode(nodeId);
            if (node == null)
            {
              node = (CNS2Bufferpool_UDB)oDBParent.CreateAddNode(nodeId);
              node.NPages = (Int32)row["NPAGES"];
              // An NPAGES value of -2 sets Automatic; NPages itself still keeps the -2.
              node.Automatic = node.NPages == -2;
              node.NumBlockPages = NotDBNullInt32(row["NUMBLOCKPAGES"]);
              node.PageSize = (Int32)row["PAGESIZE"];
              node.BlockSize = NotDBNullInt32(row["BLOCKSIZE"]);
              node.UseExtStorage = NotDBNullCheckChar(row["ESTORE"], 'Y');
            }
            // A null DBPGNAME adds no partition group, so a pool row without a group still creates
            // the pool.
            if (row["DBPGNAME"] != DBNull.Value)
            {
              node.AddPartitionGroupsItem((String)row["DBPGNAME"]);
            }
            break;
          }
        // Adds one partition number with its NPAGES to a bufferpool loaded earlier by a
        // Bufferpools row.
        case QueryInd.BufferpoolsDbPartitions:
          {
            string sBPname = ((string)row["BPNAME"]).TrimEndDB2Name();
            var node = (CNS2Bufferpool_UDB)oDBParent.FindNode(NodeId.Create(sBPname, SQLObject.Bufferpool, null));
            node.DBPartitions.Add(
              Convert.ToInt32(row["DBPARTITIONNUM"]),
              Convert.ToInt32(row["NPAGES"])
            );
            break;
          }
        // CreateAddNode is called directly and every row overwrites the fields below;
        // Snap_Get_Tbsp and TablespaceParts rows later add to these nodes.
        case QueryInd.Tablespaces:
          {
            string sTSName = ((string)row["TBSPACE"]).TrimEndDB2Name();
            var node = (CNS2Tablespace_UDB)oDBParent.CreateAddNode(NodeId.Create(sTSName, SQLObject.Tablespace, null));
            // DATATYPE 'A' is regular, 'L' large, 'T' system temporary, 'U' user temporary, and
            // any other first character undefined.
            switch (((String)row["DATATYPE"])[0])
            {
              case 'A':
                node.Type = CNS2Tablespace.TypeInd.REGULAR;
                break;
              case 'L':
                node.Type = CNS2Tablespace.TypeInd.LARGE;
                break;
              case 'T':
                node.Type = CNS2Tablespace.TypeInd.SYSTEM_TEMPORARY;
                break;
              case 'U':
                node.Type = CNS2Tablespace.TypeInd.USER_TEMPORARY;
                break;
              default:
                node.Type = CNS2Tablespace.TypeInd.Undefined;
                break;
            }
            // The partition group name is kept as returned, while the bufferpool name is
            // right-trimmed after NotDBNullString.
            node.PartitionGroup = NotDBNullString(row["DBPGNAME"]);
            node.BufferPool = NotDBNullString(row["BPNAME"]).TrimEnd();
            node.PageSize = NotDBNullInt32(row["PAGESIZE"]);
            node.ExtentSize = (SizeExt)NotDBNullInt32(row["EXTENTSIZE"]);
            node.PrefetchSize = (SizeExt)NotDBNullInt32(row["PREFETCHSIZE"]);
            node.Overhead = Convert.ToDouble(row["OVERHEAD"]);
            node.Transferrate = Convert.ToDouble(row["TRANSFERRATE"]);
            // TBSPACETYPE 'D' means database-managed and anything else system-managed; a
            // Snap_Get_Tbsp row may later replace this with automatic storage.
            node.ManagedBy = NotDBNullCheckChar(row["TBSPACETYPE"], 'D') ? CNS2Tablespace.StorageManagementInd.DATABASE : CNS2Tablespace.StorageManagementInd.SYSTEM;
            node.DroppedTblRecoveryOn = NotDBNullCheckChar(row["DROP_RECOVERY"], 'Y');
            node.Comments = NotDBNullAndEmptyString(row["REMARKS"]);
            // DATATAG and the storage group name are read only for server major 10 and later.
            if (Connection.ServerVersion.Major >= 10)
            {
              node.DataTag = NotDBNullInt16(row["DATATAG"]);
              node.StorageGroup = NotDBNullString(row["SGNAME"]);
            }
            break;
          }
        // Column 0 is read as a count; a count of zero sets GET_SNAP_functionsAbsent.
        case QueryInd.Exists_SNAP_GET_functions:
          {
            m_ContainersAPIParms.GET_SNAP_functionsAbsent = Convert.ToInt32(row[0]) == 0;
            break;
          }
        // The partition number list is created through Init on the first row, and every row then
        // appends the partition number found in column 0.
        case QueryInd.Spaces_DbPartitionNums:
          {
            if (m_ContainersAPIParms.ListNums == null)
            {
              m_ContainersAPIParms.Init();
            }
            m_ContainersAPIParms.ListNums.Add(Convert.ToInt32(row[0]));
            break;
          }
        // Adds snapshot details to a tablespace created by an earlier Tablespaces row, found by
        // its trimmed name.
        case QueryInd.Snap_Get_Tbsp:
          {
            string sName = ((string)row["TBSP_NAME"]).TrimEndDB2Name();
            CNS2Tablespace_UDB node = (CNS2Tablespace_UDB)oDBParent.FindNode(NodeId.Create(sName, SQLObject.Tablespace, null));

            // Only TBSP_USING_AUTO_STORAGE equal to 1 switches ManagedBy to automatic storage;
            // other values keep the catalog setting.
            if (NotDBNullInt32(row["TBSP_USING_AUTO_STORAGE"]) == 1)
            {
              node.ManagedBy = CNS2Tablespace.StorageManagementInd.AUTOMATIC_STORAGE;
            }
            // FS_CACHING 0 sets FileSystemCaching true, mirroring the Caching rule of the
            // DatabasesTS case.
            node.FileSystemCaching = NotDBNullInt32(row["FS_CACHING"]) == 0;

            // While ManagedBy is still the enum's zero value, temporary tablespaces get
            // Autoresizeable false and leave the case before the resize flag is read.
            if (node.ManagedBy == 0)
            {
              if (node.Type == CNS2Tablespace.TypeInd.SYSTEM_TEMPORARY ||
                node.Type == CNS2Tablespace.TypeInd.USER_TEMPORARY)
              {
                node.SizeAttributes.Autoresizeable = false;
                break;
              }
            }
            // All other tablespaces take Autoresizeable from TBSP_AUTO_RESIZE_ENABLED, true for
            // any value above zero.
            node.SizeAttributes.Autoresizeable = NotDBNullInt32(row["TBSP_AUTO_RESIZE_ENABLED"]) > 0;
            break;
          }
        // Records, per tablespace name, the container count of each partition in a SortedList
        // ordered by partition number; TablespaceParts consumes these counts later.
        case QueryInd.Snap_Get_Tbsp_Part:
          {
            string sName = ((string)row["TBSP_NAME"]).TrimEndDB2Name();
            CNS2Tablespace_UDB node = (CNS2Tablespace_UDB)oDBParent.FindNode(NodeId.Create(sName, SQLObject.Tablespace, null));
            if (!_dictTablespacesContainersDbPartNum.ContainsKey(node.Name))
            {
              _dictTablespacesContainersDbPartNum.Add(node.Name, new SortedList<Int32, Int32>());
            }
            Int32 sDbPart = Convert.ToInt32(row["DBPARTITIONNUM"]);
            // Only the first row for a tablespace and partition stores its TBSP_NUM_CONTAINERS;
            // repeated rows for that pair are ignored.
            if (!_dictTablespacesContainersDbPartNum[node.Name].ContainsKey(sDbPart))
            {
              _dictTablespacesContainersDbPartNum[node.Name].Add(
                Convert.ToInt32(row["DBPARTITIONNUM"]),
                Convert.ToInt32(row["TBSP_NUM_CONTAINERS"])
                );
            }

            // Size attributes are read only while exactly one partition is recorded for the
            // tablespace and it is autoresizable, so rows for a second partition cannot change
            // them.
            if (_dictTablespacesContainersDbPartNum[node.Name].Count == 1 &&
              node.SizeAttributes.Autoresizeable == true)
            {
              node.SizeAttributes.InitialSize = NotDBNullInt64(row["TBSP_INITIAL_SIZE"]);
              Int16 nIncreaseSizePercent = NotDBNullInt16(row["TBSP_INCREASE_SIZE_PERCENT"]);
              // A positive percentage wins and sets IncreaseSizeInPercent; otherwise a positive
              // TBSP_INCREASE_SIZE is used as an absolute size, and when both are zero
              // IncreaseSize is left unchanged.
              if (nIncreaseSizePercent > 0)
              {
                node.SizeAttributes.IncreaseSize = nIncreaseSizePercent;
                node.SizeAttributes.IncreaseSizeInPercent = true;
              }
              else
              {
                Int64 nIncreaseSize = NotDBNullInt64(row["TBSP_INCREASE_SIZE"]);
                if (nIncreaseSize > 0)
                {
                  node.SizeAttributes.IncreaseSize = nIncreaseSize;
                  node.SizeAttributes.IncreaseSizeInPercent = false;
                }
              }
              // Temporary tablespaces get MaxSize -1 whatever the row holds; all others take
              // TBSP_MAX_SIZE.
              if (node.Type == CNS2Tablespace.TypeInd.SYSTEM_TEMPORARY ||
                node.Type == CNS2Tablespace.TypeInd.USER_TEMPORARY)
              {
                node.SizeAttributes.MaxSize = -1;
              }else
              {
                node.SizeAttributes.MaxSize = NotDBNullInt64(row["TBSP_MAX_SIZE"]);
              }
            }
            break;
          }
        // Each row adds one container with its name and stripe set to a tablespace created by an
        // earlier Tablespaces row.
        case QueryInd.TablespaceParts:
          {
            string sName = ((string)row["TABLESPACE_NAME"]).TrimEndDB2Name();
            CNS2Tablespace_UDB node = (CNS2Tablespace_UDB)oDBParent.FindNode(NodeId.Create(sName, SQLObject.Tablespace, null));

            CNS2Tablespace_UDB.TSContainer oParam = new CNS2Tablespace_UDB.TSContainer()
            {
              Name = (string)row["CONTAINER_NAME"],
              StripeSet = (Int64)row["STRIPE_SET"]
            };
            // Size and device type are set only for database-managed tablespaces: TOTAL_PAGES
            // becomes TotalSize, and a CONTAINER_TYPE starting with 'DISK' or equal to '1' or '5'
            // marks a device.
            if (node.ManagedBy == CNS2Tablespace.StorageManagementInd.DATABASE)
            {
              oParam.TotalSize = (SizeExt)(Int64)row["TOTAL_PAGES"];
              string sConttype = row["CONTAINER_TYPE"].ToString().TrimEnd();
              if (sConttype.StartsWith("DISK") || sConttype == "1" || sConttype == "5")
              {
                oParam.Type = CNS2Tablespace_UDB.TSContainer.TypeInd.Device;
              }
            }
            // A non-negative PARTITION places the container on that partition directly.
            if (((int)row["PARTITION"]) >= 0)
            {
              node.ContainerAdd(oParam, (int)row["PARTITION"]);
            }
            else
            {
              // there are tablespaces and containers for unknown partition numbers
              // we need to make tablespace, containers and container partitions in necessary quantities
              if (_dictTablespacesContainersDbPartNum.ContainsKey(node.Name))
              {
                // Containers with an unknown partition draw on the counts from Snap_Get_Tbsp_Part:
                // each goes to the lowest partition number that still has containers left, whose
                // count then drops by one and is removed at zero. With counts {0:2, 1:1}, three
                // such containers go to 0, 0 and 1, and once the list is empty further ones are
                // not added.
                var containerCountsByPartition = _dictTablespacesContainersDbPartNum[node.Name];
                if (containerCountsByPartition.Count > 0)
                {
                  var partNum = containerCountsByPartition.Keys[0];
                  node.ContainerAdd(oParam, partNum);
                  containerCountsByPartition[partNum] -= 1;
                  if (containerCountsByPartition[partNum] == 0)
                  {
                    containerCountsByPartition.Remove(partNum);
                  }
                }
              }
              else
              {
                // Without any recorded counts for the tablespace, ContainerAdd is called without a
                // partition number.
                node.ContainerAdd(oParam);
              }
            }

            break;
          }
        // Remote servers are created or updated from every row; WRAPNAME is cast directly, while
        // type and version go through NotDBNullString.
        case QueryInd.RServers:
          {
            var node = (CNS2RServer_UDB)oDBParent.CreateAddNode(NodeId.Create(((string)row["SERVERNAME"]).TrimEndDB2Name(), SQLObject.Server, null)
              );
            node.Wrapper = (String)row["WRAPNAME"];
            node.Type = NotDBNullString(row["SERVERTYPE"]);
            node.Version = NotDBNullString(row["SERVERVERSION"]);
            node.Comments = NotDBNullAndEmptyString(row["REMARKS"]);
            break;
          }
        // Wrappers are created or updated from every row, with WRAPVERSION and LIBRARY read by
        // direct cast.
        case QueryInd.Wrappers:
          {
            var node = (CNS2Wrapper_UDB)oDBParent.CreateAddNode(NodeId.Create(((string)row["WRAPNAME"]).TrimEndDB2Name(), SQLObject.Wrapper, null));
            // WRAPTYPE 'R' marks the wrapper as relational.
            node.Relational = NotDBNullCheckChar(row["WRAPTYPE"], 'R');
            node.Version = (int)row["WRAPVERSION"];
            node.Library = (string)row["LIBRARY"];
            node.Comments = NotDBNullAndEmptyString(row["REMARKS"]);
            break;
          }
        // Event monitors are created or updated from each row; TARGET_TYPE 'F', 'P', 'T' and 'U'
        // map to file, pipe, table and unformatted event table, and other codes leave TargetType
        // unchanged.
        case QueryInd.EventMonitors:
          {
            var node = (CNS2EventMonitor_UDB)oDBParent.CreateAddNode(NodeId.Create(((string)row["EVMONNAME"]).TrimEndDB2Name(), SQLObject.EventMonitor, null)
              );
            switch (((string)row["TARGET_TYPE"])[0])
            {
              case 'F':
                node.TargetType = CNS2EventMonitor_UDB.TargetTypeInd.File;
                break;
              case 'P':
                node.TargetType = CNS2EventMonitor_UDB.TargetTypeInd.Pipe;
                break;
              case 'T':
                node.TargetType = CNS2EventMonitor_UDB.TargetTypeInd.Table;
                break;
              case 'U':
                node.TargetType = CNS2EventMonitor_UDB.TargetTypeInd.UnformattedEventTable;
                break;
            }
            node.TargetName = (string)row["TARGET"];
            node.MaxFiles = NotDBNullInt32(row["MAXFILES"]);
            node.MaxFileSize = NotDBNullInt32(row["MAXFILESIZE"]);
            node.BufferSize = NotDBNullInt32(row["BUFFERSIZE"]);
            // IO_MODE and WRITE_MODE are decoded only when not null, and an unlisted first
            // character leaves the mode unchanged.
            if (row["IO_MODE"] != System.DBNull.Value)
            {
              switch (((string)row["IO_MODE"])[0])
              {
                case 'B':
                  node.IOMode = CNS2EventMonitor_UDB.IOModeInd.BLOCKED;
                  break;
                case 'N':
                  node.IOMode = CNS2EventMonitor_UDB.IOModeInd.NONBLOCKED;
                  break;
              }
            }
            if (row["WRITE_MODE"] != System.DBNull.Value)
            {
              switch (((string)row["WRITE_MODE"])[0])
              {
                case 'A':
                  node.WriteMode = CNS2EventMonitor_UDB.WriteModeInd.APPEND;
                  break;
                case 'R':
                  node.WriteMode = CNS2EventMonitor_UDB.WriteModeInd.REPLACE;
                  break;
              }
            }
            node.Autostarted = NotDBNullCheckChar(row["AUTOSTART"], 'Y');
            node.DbPartitionNum = (Int16)row["DBPARTITIONNUM"];
            // A MONSCOPE that is null or empty maps to Blank; 'L', 'G' and 'T' map to local,
            // global and TSExists.
            if (row["MONSCOPE"] != DBNull.Value &&
              ((string)row["MONSCOPE"]).Length > 0)
            {
              switch (((string)row["MONSCOPE"])[0])
              {
                case 'L':
                  node.MonScope = CNS2EventMonitor_UDB.MonScopeInd.Local;
                  break;
                case 'G':
                  node.MonScope = CNS2EventMonitor_UDB.MonScopeInd.Global;
                  break;
                case 'T':
                  node.MonScope = CNS2EventMonitor_UDB.MonScopeInd.TSExists;
                  break;
              }
            }
            else
              node.MonScope = CNS2EventMonitor_UDB.MonScopeInd.Blank;
            // IS_ACTIVE must be an int equal to 1 for the monitor to count as active.
            node.IsActive = ((int)row["IS_ACTIVE"]) == 1;
            node.Comments = NotDBNullAndEmptyString(row["REMARKS"]);
            break;
          }
        // Each row appends one event, with its TYPE and FILTER, to a monitor created by an earlier
        // EventMonitors row.
        case QueryInd.Events:
          {
            var node = (CNS2EventMonitor_UDB)oDBParent.FindNode(NodeId.Create(((string)row["EVMONNAME"]).TrimEndDB2Name(), SQLObject.EventMonitor, null)
              );
            var item = new CNS2EventMonitor_UDB.Event(NotDBNullString(row["TYPE"])) { Filter = NotDBNullString(row["FILTER"]) };
            node.Events.Add(item);
            break;
          }
        // Each row adds one target table entry to its monitor, carrying the logical group, the
        // table id and the trimmed tablespace name.
        case QueryInd.EventTables:
          {
            var evmon = (CNS2EventMonitor_UDB)oDBParent.FindNode(NodeId.Create(((string)row["EVMONNAME"]).TrimEndDB2Name(), SQLObject.EventMonitor, null)
              );
            var item = new CNS2EventMonitor_UDB.EventTable(evmon)
            {
              LogicalGroup = EventMonitorTypeExt.ParseGroupValuesInd((string)row["LOGICAL_GROUP"]),
              Table = NodeId.Create(((string)row["TABSCHEMA"]).TrimEndDB2Name(), SQLObject.Schema, ((string)(row["TABNAME"])).TrimEndDB2Name(), SQLObject.Table, null),
              Tablespace = ((string)(row["TBSPACE"])).TrimEndDB2Name(),
              PctDeactivate = (short)row["PCTDEACTIVATE"],
            };
            // From server major 10 TABOPTIONS holds option letters: 'T' sets Truncated; 'I' sets
            // Include true, otherwise 'E' false, otherwise null. For example 'TI' gives a
            // truncated, included table.
            if (oDBParent.Connection.ServerVersion.Major >= 10)
            {
              var options = (String)row["TABOPTIONS"];
              item.Truncated = options.Contains("T");
              if (options.Contains("I"))
              {
                item.Include = true;
              }
              else if (options.Contains("E"))
              {
                item.Include = false;
              }
              else
              {
                item.Include = null;
              }
            }
            evmon.Tables.Add(item);
            break;
          }
        // Columns attach to the monitor's table entry with the same logical group, so EventTables
        // rows for that group must be loaded first.
        case QueryInd.EventTableColumns:
          {
            var evmon = (CNS2EventMonitor_UDB)oDBParent.FindNode(NodeId.Create(((string)row["EVMONNAME"]).TrimEndDB2Name(), SQLObject.EventMonitor, null));
            var tableGroup = EventMonitorTypeExt.ParseGroupValuesInd((string)row["LOGICAL_GROUP"]);
            // Find returns the first entry whose LogicalGroup equals the parsed group, so a group
            // is expected to appear once per monitor.
            var item = evmon.Tables.Find(tab => tab.LogicalGroup == tableGroup);
            item.TableColumns.Add((string)row["COLNAME"]);
            // Before server major 10 a TRUNC of 0 on any column clears Truncated for the whole
            // table entry.
            if (oDBParent.Connection.ServerVersion.Major < 10 && (int)row["TRUNC"] == 0)
            {
              item.Truncated = false;
            }
            break;
          }
        // Type mappings are created or updated per row; the server, wrapper and remote-type
        // columns all go through the NotDBNull helpers.
        case QueryInd.TypeMappings:
          {
            var node = (CNS2TypeMapping_UDB)oDBParent.CreateAddNode(NodeId.Create(((string)row["TYPE_MAPPING"]).TrimEndDB2Name(), SQLObject.TypeMapping, null));
            node.ServName = NotDBNullString(row["SERVERNAME"]);
            node.ServType = NotDBNullString(row["SERVERTYPE"]);
            node.ServVersion = NotDBNullString(row["SERVERVERSION"]);
            node.WrapName = NotDBNullString(row["WRAPNAME"]);

            // System local types look TYPEID up in s_dictTypesUDB and take length as Precision,
            // scale and a 'Y' BIT_DATA flag as the BIT subtype.
            if (Convert.ToInt32(row["TYPEISSYSTEM"]) == 1)
            {
              node.LocalType.TypeInd = s_dictTypesUDB[Convert.ToInt32(row["TYPEID"])];
              node.LocalType.Precision = NotDBNullInt32(row["LENGTH"]);
              node.LocalType.Scale = NotDBNullInt32(row["SCALE"]);

              if (NotDBNullCheckChar(row["BIT_DATA"], 'Y'))
              {
                node.LocalType.Subtype = CNS2Datatype.SubtypeInd.BIT;
              }
            }
            else
            {
              // User-defined local types are structured when LOCALMETATYPE starts with 'R' and
              // distinct otherwise, and keep their schema and name through SetCustom.
              node.LocalType.TypeInd = ((String)row["LOCALMETATYPE"])[0] == 'R' ? DataTypeInd.Structured : DataTypeInd.Distinct;
              node.LocalType.SetCustom(((string)row["TYPESCHEMA"]), ((string)row["TYPENAME"]));
            }

            node.RemoteType.Schema = NotDBNullString(row["REMOTE_TYPESCHEMA"]);
            node.RemoteType.Name = NotDBNullString(row["REMOTE_TYPENAME"]);
            node.RemoteUserDefined = NotDBNullCheckChar(row["REMOTE_META_TYPE"], 'T');
            node.RemoteLowerLen = NotDBNullInt32(row["REMOTE_LOWER_LEN"]);
            node.RemoteUpperLen = NotDBNullInt32(row["REMOTE_UPPER_LEN"]);
            node.RemoteLowerScale = NotDBNullInt16(row["REMOTE_LOWER_SCALE"]);
            node.RemoteUpperScale = NotDBNullInt16(row["REMOTE_UPPER_SCALE"]);
            node.RemotePrecScaleRelationship = NotDBNullString(row["REMOTE_S_OPR_P"]);
            node.RemoteForBitData = NotDBNullCheckChar(row["REMOTE_BIT_DATA"], 'Y');

            // MAPPINGDIRECTION 'R' marks the mapping as reverse; any other value sets
            // MappingDirectionForward.
            node.MappingDirectionForward = NotDBNullCheckChar(row["MAPPINGDIRECTION"], 'R') == false;
            node.Comments = NotDBNullAndEmptyString(row["REMARKS"]);
            break;
          }
        // Function mappings are created or updated per row and always point at a function id, with
        // UseSpecific cleared.
        case QueryInd.FunctionMappings:
          {
            var node = (CNS2FunctionMapping_UDB)oDBParent.CreateAddNode(NodeId.Create(((string)row["FUNCTION_MAPPING"]).TrimEndDB2Name(), SQLObject.FunctionMapping, null));
            // The schema name is trimmed again with TrimEnd only when it is not null.
            String schemaName = (row["FUNCSCHEMA"] as String).TrimEndDB2Name();
            if (schemaName != null) schemaName = schemaName.TrimEnd();

            NodeId nodeParentSpecific;
            // From 9.7, a non-null ROUTINEMODULENAME places the function under schema and module;
            // otherwise it sits directly under the schema. The parent id and function id are
            // joined with the + operator.
            if (Connection.ServerVersion.CompareTo(CNSVersion.V9_7) >= 0 && NotDBNullString(row["ROUTINEMODULENAME"]) != null)
              nodeParentSpecific = NodeId.Create(schemaName, SQLObject.Schema, (row["ROUTINEMODULENAME"] as string).TrimEndDB2Name(), SQLObject.Module, null);
            else
              nodeParentSpecific = NodeId.Create(schemaName, SQLObject.Schema, null);

            node.UseSpecific = false;
            // The text 'SYSIBM.TIMESTMP' inside FUNCNAME is rewritten to 'SYSIBM.TIMESTAMP' before
            // the function id is built.
            node.Function = (
              nodeParentSpecific + NodeId.Create(((String)row["FUNCNAME"]).TrimEndDB2Name().Replace("SYSIBM.TIMESTMP", "SYSIBM.TIMESTAMP"), SQLObject.Function, null)
              );

            // The server name is trimmed, while type, version and wrapper name pass through
            // NotDBNullString.
            node.ServName = (row["SERVERNAME"] as string).TrimEndDB2Name();
            node.ServType = NotDBNullString(row["SERVERTYPE"]);
            node.ServVersion = NotDBNullString(row["SERVERVERSION"]);
            node.WrapName = NotDBNullString(row["WRAPNAME"]);
            node.Comments = NotDBNullAndEmptyString(row["REMARKS"]);
            break;
          }
        // Schemas are created or updated per row, with the trimmed OWNER as owner.
        case QueryInd.Schemas:
          {
            var node = (CNS2Schema)oDBParent.CreateAddNode(NodeId.Create(((string)row["SCHEMANAME"]).TrimEndDB2Name(), SQLObject.Schema, null));
            node.Owner = ((string)(row["OWNER"])).TrimEndDB2Name();

            if (Connection.ServerVersion.Major >= 10)
            {
              // From server major 10, DATACAPTURE 'N' means none and 'Y' means changes; other
              // first characters leave DataCapture unchanged.
              switch (NotDBNullString(row["DATACAPTURE"])[0])
              {
                case 'N':
                  node.DataCapture = CNS2Schema.DataCaptureInd.None;
                  break;
                case 'Y':
                  node.DataCapture = CNS2Schema.DataCaptureInd.Changes;
                  break;
              }
            }
            node.Comments = NotDBNullAndEmptyString(row["REMARKS"]);
            break;
          }
        // Security label components are created per row; COMPTYPE 'A', 'T' and 'S' give array,
        // tree and set, and other codes leave Type unchanged.
        case QueryInd.SecurityLabelComponents:
          {
            var node = (CNS2SecurityLabelComponent_UDB)oDBParent.CreateAddNode(NodeId.Create(((string)row["COMPNAME"]).TrimEndDB2Name(), SQLObject.SecurityLabelComponent, null)
              );
            switch (((string)row["COMPTYPE"])[0])
            {
              case 'A':
                node.Type = CNS2SecurityLabelComponent_UDB.TypeInd.ARRAY;
                break;
              case 'T':
                node.Type = CNS2SecurityLabelComponent_UDB.TypeInd.TREE;
                break;
              case 'S':
                node.Type = CNS2SecurityLabelComponent_UDB.TypeInd.SET;
                break;
            }
            node.Comments = NotDBNullAndEmptyString(row["REMARKS"]);
            break;
          }
        // Element rows attach to a component created by an earlier SecurityLabelComponents row.
        case QueryInd.SecurityLabelComponentElements:
          {
            var node = (CNS2SecurityLabelComponent_UDB)oDBParent.FindNode(NodeId.Create(((string)row["COMPNAME"]).TrimEndDB2Name(), SQLObject.SecurityLabelComponent, null)
              );
            // ELEMENTVALUE is cast directly, while PARENTELEMENTVALUE goes through
            // NotDBNullString.
            node.AddElement((string)(row["ELEMENTVALUE"]), NotDBNullString(row["PARENTELEMENTVALUE"]));
            break;
          }
        // Security policies are created per row; NOTAUTHWRITESECLABEL starting with 'R' sets
        // RestrictNotAuthWriteSecLabel.
        case QueryInd.SecurityPolicies:
          {
            var node = (CNS2SecurityPolicy_UDB)oDBParent.CreateAddNode(NodeId.Create(((string)row["SECPOLICYNAME"]).TrimEndDB2Name(), SQLObject.SecurityPolicy, null)
              );
            node.RestrictNotAuthWriteSecLabel = ((string)row["NOTAUTHWRITESECLABEL"])[0] == 'R';
            node.Comments = NotDBNullAndEmptyString(row["REMARKS"]);
            // GROUPAUTHS and ROLEAUTHS are read only from 9.5 and count as true when they equal
            // 'Y'.
            if (Connection.ServerVersion.CompareTo(CNSVersion.V9_5) >= 0)
            {
              node.UseGroup = (string)row["GROUPAUTHS"] == "Y";
              node.UseRole = (string)row["ROLEAUTHS"] == "Y";
            }
            break;
          }
        // Each row appends one component name to a policy loaded earlier, in row order.
        case QueryInd.SecurityPolicyComponentRules:
          {
            var node = (CNS2SecurityPolicy_UDB)oDBParent.FindNode(NodeId.Create(((string)row["SECPOLICYNAME"]).TrimEndDB2Name(), SQLObject.SecurityPolicy, null)
              );
            node.Components.Add((string)(row["COMPNAME"]));
            break;
          }
        // Fills m_oSecPolDict with one entry per policy id, component name and policy name; the
        // SecurityLabels case uses it to split label text.
        case QueryInd.SecurityPoliciesDictionary:
          {
            m_oSecPolDict.AddEntry((Int32)row["SECPOLICYID"], (string)row["COMPNAME"], (string)row["SECPOLICYNAME"]);
            break;
          }
        // Each label is created under its security policy.
        case QueryInd.SecurityLabels:
          {
            var node = (CNS2SecurityLabel_UDB)oDBParent.CreateAddNode(NodeId.Create(((string)row["SECPOLICYNAME"]).TrimEndDB2Name(), SQLObject.SecurityPolicy, ((string)row["SECLABELNAME"]).TrimEndDB2Name(), SQLObject.SecurityLabel, null)
              );
            // When the dictionary exists, the policy entry for SECPOLICYID splits SECLABELTOCHAR
            // into component names with their element lists, and every element is added under its
            // component.
            if (m_oSecPolDict != null)
            {
              var policyEntry = m_oSecPolDict.SecurityPolicies[(Int32)row["SECPOLICYID"]];
              var componentsElems = policyEntry.ParseSecpol((string)row["SECLABELTOCHAR"]);
              foreach (var compElemKeyPair in componentsElems)
              {
                var componentName = compElemKeyPair.Key;
                foreach (var elemVal in compElemKeyPair.Value)
                {
                  node.AddElement(componentName, elemVal);
                }
              }
            }
            node.Comments = NotDBNullAndEmptyString(row["REMARKS"]);
            break;
          }
        // Workloads are filled only when first created; later rows for the same workload only add
        // histogram templates.
        case QueryInd.WorkLoad:
          {
            var id = NodeId.Create(((string)row["WORKLOADNAME"]).TrimEndDB2Name(), SQLObject.WorkLoad, null);
            var node = (CNS2Workload_LUW)oDBParent.FindNode(id);
            // EVALUATIONORDER, ENABLED, ALLOWACCESS and SERVICECLASSNAME are cast directly, while
            // the parent service class name may be null.
            if (node == null)
            {
              node = (CNS2Workload_LUW)oDBParent.CreateAddNode(id);
              node.EvaluationOrder = (Int16)row["EVALUATIONORDER"];
              node.Enabled = ((String)row["ENABLED"])[0] == 'Y';
              node.AllowAccess = ((String)row["ALLOWACCESS"])[0] == 'Y';
              node.ServiceClassName = (string)row["SERVICECLASSNAME"];
              node.ParentServiceClassName = NotDBNullAndEmptyString(row["PARENTSERVICECLASSNAME"]);

              // The UOW, metrics, lock and deadlock collection settings are read only from 9.7;
              // each switch decodes a first character, and unlisted characters leave the property
              // unchanged.
              if ((CNSVersion)Connection.ServerVersion >= CNSVersion.V9_7)
              {
                switch (((String)row["COLLECTUOWDATA"])[0])
                {
                  case 'B':
                    node.CollectUOWData = indCollectUOWData.Base;
                    break;
                  case 'P':
                    node.CollectUOWData = indCollectUOWData.PackageList;
                    break;
                  case 'N':
                    node.CollectUOWData = indCollectUOWData.None;
                    break;
                }

                switch (((String)row["COLLECTACTMETRICS"])[0])
                {
                  case 'B':
                    node.CollectMetrics = indCollectAggActivityData.Base;
                    break;
                  case 'E':
                    node.CollectMetrics = indCollectAggActivityData.Extended;
                    break;
                  case 'N':
                    node.CollectMetrics = indCollectAggActivityData.None;
                    break;
                }

                switch (((String)row["COLLECTAGGACTDATA"])[0])
                {
                  case 'B':
                    node.CollectAggactData = indCollectAggActivityData.Base;
                    break;
                  case 'E':
                    node.CollectAggactData = indCollectAggActivityData.Extended;
                    break;
                  case 'N':
                    node.CollectAggactData = indCollectAggActivityData.None;
                    break;
                }

                // A LOCKWAITVALUE evenly divisible by c_nStringBuilderStartingSize is stored
                // divided by that constant and marked as seconds; any other value is stored
                // multiplied by it and marked as microseconds.
                var nLockWaitVal = NotDBNullInt32(row["LOCKWAITVALUE"]);
                if (nLockWaitVal % c_nStringBuilderStartingSize == 0)
                {
                  node.CollectLockWaitDataForLocksWaitingForMoreThan = nLockWaitVal / c_nStringBuilderStartingSize;
                  node.LockWaitUnitOfTime = UnitOfTimeType.Seconds;
                }
                else
                {
                  node.CollectLockWaitDataForLocksWaitingForMoreThan = nLockWaitVal * c_nStringBuilderStartingSize;
                  node.LockWaitUnitOfTime = UnitOfTimeType.Microseconds;
                }

                // COLLECTLOCKWAIT, COLLECTDEADLOCK and COLLECTLOCKTIMEOUT share one code set: 'H'
                // with history, 'N' none, 'V' with history and values, 'W' without history.
                switch (((String)row["COLLECTLOCKWAIT"])[0])
                {
                  case 'H':
                    node.CollectLockWaitData = indCollectLockTimeoutData.WithHistory;
                    break;
                  case 'N':
                    node.CollectLockWaitData = indCollectLockTimeoutData.None;
                    break;
                  case 'V':
                    node.CollectLockWaitData = indCollectLockTimeoutData.WithHistoryAndValues;
                    break;
                  case 'W':
                    node.CollectLockWaitData = indCollectLockTimeoutData.WithoutHistory;
                    break;
                }

                switch (((String)row["COLLECTDEADLOCK"])[0])
                {
                  case 'H':
                    node.CollectDeadlockData = indCollectLockTimeoutData.WithHistory;
                    break;
                  case 'N':
                    node.CollectDeadlockData = indCollectLockTimeoutData.None;
                    break;
                  case 'V':
                    node.CollectDeadlockData = indCollectLockTimeoutData.WithHistoryAndValues;
                    break;
                  case 'W':
                    node.CollectDeadlockData = indCollectLockTimeoutData.WithoutHistory;
                    break;
                }

                switch (((String)row["COLLECTLOCKTIMEOUT"])[0])
                {
                  case 'H':
                    node.CollectLockTimeoutData = indCollectLockTimeoutData.WithHistory;
                    break;
                  case 'N':
                    node.CollectLockTimeoutData = indCollectLockTimeoutData.None;
                    break;
                  case 'V':
                    node.CollectLockTimeoutData = indCollectLockTimeoutData.WithHistoryAndValues;
                    break;
                  case 'W':
                    node.CollectLockTimeoutData = indCollectLockTimeoutData.WithoutHistory;
                    break;
                }
              }
              // COLLECTACTPARTITION 'D' sets CollectForAllPartitions for workloads on every server
              // version.
              node.CollectForAllPartitions = ((String)row["COLLECTACTPARTITION"])[0] == 'D';
              // 'T' and 'U' are accepted and leave CollectData unchanged, as does any unlisted
              // code.
              switch (((String)row["COLLECTACTDATA"])[0])
              {
                case 'N':
                  node.CollectData = indCollectData.None;
                  break;
                case 'D':
                  node.CollectData = indCollectData.WithDetails;
                  break;
                case 'V':
                  node.CollectData = indCollectData.WithDetailsAndValues;
                  break;
                case 'W':
                  node.CollectData = indCollectData.WODetails;
                  break;
                case 'S':
                  node.CollectData = indCollectData.WithDetailsAndSection;
                  break;
                case 'X':
                  node.CollectData = indCollectData.WithDetailsSectionAndValues;
                  break;
                case 'T':
                case 'U':
                  break;
              }
              node.Comments = NotDBNullAndEmptyString(row["REMARKS"]);
            }
            // From 9.7 every row, for a new or an existing workload, applies its histogram
            // template.
            if (Connection.ServerVersion.CompareTo(CNSVersion.V9_7) >= 0)
            {
              node.SetHistTemlate(row["HISTOGRAMTYPE"] as String, row["TEMPLATENAME"] as String);
            }
          }
          break;
        // Connection attributes attach to a workload loaded earlier.
        case QueryInd.WorkLoadConnectParams:
          {
            var node = (CNS2Workload_LUW)oDBParent.FindNode(NodeId.Create(((string)row["WORKLOADNAME"]).TrimEndDB2Name(), SQLObject.WorkLoad, null)
              );
            // CONNATTRTYPE is normalized through StringToConnectionAttrib and back through
            // ToString before it is stored with its value.
            node.AddConnectionAttribute(CNS2Workload_LUW.StringToConnectionAttrib((string)row["CONNATTRTYPE"]).ToString(), (String)row["CONNATTRVALUE"]);
            break;
          }
        // Tables are created or updated from each row.
        case QueryInd.Tables:
          {
            var nodeId = NodeId.Create(((string)row["TABSCHEMA"]).TrimEndDB2Name(), SQLObject.Schema, ((string)(row["TABNAME"])).TrimEndDB2Name(), SQLObject.Table, null);
            // IsMQTable is set on the id before CreateAddNode, so the node is created with this
            // flag; TYPE must equal 'S' for it.
            nodeId.IsMQTable = ((String)row["TYPE"]).Equals("S");
            var node = (CNS2Table_UDB)oDBParent.CreateAddNode(nodeId);

            // DB2TABLETYPE is converted to the TypeInd member of the same name through ToEnum.
            node.Type = ((string)(row["DB2TABLETYPE"])).ToEnum<CNS2Table.TypeInd>();

            // A 'Y' at index 26 of PROPERTY marks an external table: Type is forced to External
            // and the external-table options below are read. Most options use the first character
            // or the right-trimmed text, and unlisted values fall back to a default member.
            if (((String)row["PROPERTY"]).Substring(26, 1) == "Y")
            {
              node.Type = CNS2Table.TypeInd.External;
              node.ExtTableFieldDelimiter = ((String)row["FIELDDELIM"])[0];
              node.ExtTableFileName = (String)row["DATAFILE"];
              // BOOLSTYLE 'TRUE_FALSE' and 'YES_NO' pick their styles; anything else gives
              // Default.
              switch (((String)row["BOOLSTYLE"]).TrimEnd())
              {
                case "TRUE_FALSE":
                  node.ExtTableBoolStyle = CNS2Table_UDB.ExtTableBoolStyleInd.T_F;
                  break;
                case "YES_NO":
                  node.ExtTableBoolStyle = CNS2Table_UDB.ExtTableBoolStyleInd.Y_N;
                  break;
                default:
                  node.ExtTableBoolStyle = CNS2Table_UDB.ExtTableBoolStyleInd.Default;
                  break;
              }
              node.ExtTableIsCompress = (((String)row["ISCOMPRESS"]) == "Y");
              node.ExtTableIsCRInString = (((String)row["ISCRINSTRING"]) == "Y");
              node.ExtTableIsControlCharacters = (((String)row["ISCTRLCHARS"]) == "Y");
              node.ExtTableDateDelimiter = ((String)row["DATEDELIM"])[0];
              // Nine date styles are matched by name; any other DATESTYLE, including 'YMD', maps
              // to YMD.
              switch (((String)row["DATESTYLE"]).TrimEnd())
              {
                case "DMY":
                  node.ExtTableDateStyle = CNS2Table_UDB.ExtTableDateStyleInd.DMY;
                  break;
                case "MDY":
                  node.ExtTableDateStyle = CNS2Table_UDB.ExtTableDateStyleInd.MDY;
                  break;
                case "MONDY":
                  node.ExtTableDateStyle = CNS2Table_UDB.ExtTableDateStyleInd.MONDY;
                  break;
                case "DMONY":
                  node.ExtTableDateStyle = CNS2Table_UDB.ExtTableDateStyleInd.DMONY;
                  break;
                case "Y2MD":
                  node.ExtTableDateStyle = CNS2Table_UDB.ExtTableDateStyleInd.Y2MD;
                  break;
                case "DMY2":
                  node.ExtTableDateStyle = CNS2Table_UDB.ExtTableDateStyleInd.DMY2;
                  break;
                case "MDY2":
                  node.ExtTableDateStyle = CNS2Table_UDB.ExtTableDateStyleInd.MDY2;
                  break;
                case "MONDY2":
                  node.ExtTableDateStyle = CNS2Table_UDB.ExtTableDateStyleInd.MONDY2;
                  break;
                case "DMONY2":
                  node.ExtTableDateStyle = CNS2Table_UDB.ExtTableDateStyleInd.DMONY2;
                  break;
                default:
                  node.ExtTableDateStyle = CNS2Table_UDB.ExtTableDateStyleInd.YMD;
                  break;
              }
              node.ExtTableDecimalDelimiter = ((String)row["DECIMALDELIM"])[0];
              // ENCODING 'UTF8', 'LATIN9' and 'DBCS_GRAPHIC' pick their members; anything else
              // maps to INTERNAL.
              switch (((String)row["ENCODING"]).TrimEnd())
              {
                case "UTF8":
                  node.ExtTableEncoding = CNS2Table_UDB.ExtTableEncodingInd.UTF8;
                  break;
                case "LATIN9":
                  node.ExtTableEncoding = CNS2Table_UDB.ExtTableEncodingInd.LATIN9;
                  break;
                case "DBCS_GRAPHIC":
                  node.ExtTableEncoding = CNS2Table_UDB.ExtTableEncodingInd.DBCS_GRAPHIC;
                  break;
                default:
                  node.ExtTableEncoding = CNS2Table_UDB.ExtTableEncodingInd.INTERNAL;
                  break;
              }
              node.ExtTableEscapeChar = ((String)row["ISESCAPE"])[0];
              node.ExtTableIsFillRecord = (((String)row["ISFILLRECORD"]) == "Y");
              // Only ISIGNOREZERO 'Y' gives ON; every other value gives OFF.
              switch (((String)row["ISIGNOREZERO"]).TrimEnd())
              {
                case "Y":
                  node.ExtTableIgnoreZero = CNS2Table_UDB.ExtTableIgnoreZeroInd.ON;
                  break;
                default:
                  node.ExtTableIgnoreZero = CNS2Table_UDB.ExtTableIgnoreZeroInd.OFF;
                  break;
              }
              node.ExtTableIsIncludeHeader = (((String)row["ISINCLUDEHEADER"]) == "Y");
              node.ExtTableIsIncludeZeroSeconds = (((String)row["ISINCLUDEZEROSECONDS"]) == "Y");
              node.ExtTableIsTimeRoundNanos = (((String)row["ISTIMEROUNDNANOS"]) == "Y");
              node.ExtTableIsTruncString = (((String)row["ISTRUNCSTRING"]) == "Y");
              if (row["MAXERRORS"] != System.DBNull.Value) node.ExtTableMaxErrors = (Int64)row["MAXERRORS"];
              if (row["MAXROWS"] != System.DBNull.Value) node.ExtTableMaxRows = (Int64)row["MAXROWS"];
              node.ExtTableNullValue = (String)row["NULLVALUE"];
              // QUOTEDVALUE 'SINGLE' and 'YES' both mean single quotes, 'DOUBLE' double quotes,
              // and any other value none.
              switch (((String)row["QUOTEDVALUE"]).TrimEnd())
              {
                case "SINGLE":
                case "YES":
                  node.ExtTableQuotedValue = CNS2Table_UDB.ExtTableQuotedValueInd.SINGLE;
                  break;
                case "DOUBLE":
                  node.ExtTableQuotedValue = CNS2Table_UDB.ExtTableQuotedValueInd.DOUBLE;
                  break;
                default:
                  node.ExtTableQuotedValue = CNS2Table_UDB.ExtTableQuotedValueInd.NO;
                  break;
              }
              node.ExtTableRecordDelimiter = ((String)row["RECDELIM"])[0];
              // REMOTESOURCE '1' to '4' select the ODBC, JDBC, OLEDB and NZ_REPLSRV members; any
              // other value means LOCAL.
              switch (((String)row["REMOTESOURCE"]).TrimEnd())
              {
                case "1":
                  node.ExtTableRemoteSource = CNS2Table_UDB.ExtTableRemoteSourceInd.ODBC;
                  break;
                case "2":
                  node.ExtTableRemoteSource = CNS2Table_UDB.ExtTableRemoteSourceInd.JDBC;
                  break;
                case "3":
                  node.ExtTableRemoteSource = CNS2Table_UDB.ExtTableRemoteSourceInd.OLEDB;
                  break;
                case "4":
                  node.ExtTableRemoteSource = CNS2Table_UDB.ExtTableRemoteSourceInd.NZ_REPLSRV;
                  break;
                default:
                  node.ExtTableRemoteSource = CNS2Table_UDB.ExtTableRemoteSourceInd.LOCAL;
                  break;
              }
              node.ExtTableRequireQuotes = (((String)row["REQUIREQUOTES"]) == "Y");
              if (row["SKIPROWS"] != System.DBNull.Value) node.ExtTableSkipRows = (Int64)row["SKIPROWS"];
              if (row["SOCKETBUFSIZE"] != System.DBNull.Value) node.ExtTableSocketBufSize = (Int64)row["SOCKETBUFSIZE"];
              node.ExtTableTimeDelimiter = ((String)row["TIMEDELIM"])[0];
              // TIMESTYLE 'R' selects the 12-hour style and any other value the 24-hour style.
              switch (((String)row["TIMESTYLE"]).TrimEnd())
              {
                case "R":
                  node.ExtTableTimeStyle = CNS2Table_UDB.ExtTableTimeStyleInd.TIME_STYLE_12;
                  break;
                default:
                  node.ExtTableTimeStyle = CNS2Table_UDB.ExtTableTimeStyleInd.TIME_STYLE_24;
                  break;
              }
              if (row["Y2BASE"] != System.DBNull.Value) node.ExtTableY2Base = (Int16)row["Y2BASE"];
              // Seven FORMAT names map to their members; any other value, including 'TEXT', gives
              // TEXT.
              switch (((String)row["FORMAT"]).TrimEnd())
              {
                case "BINARY":
                  node.ExtTableFormat = CNS2Table_UDB.ExtTableFormatInd.BINARY;
                  break;
                case "DB2Z_BRF":
                  node.ExtTableFormat = CNS2Table_UDB.ExtTableFormatInd.DB2Z_BRF;
                  break;
                case "DB2Z_RRF":
                  node.ExtTableFormat = CNS2Table_UDB.ExtTableFormatInd.DB2Z_RRF;
                  break;
                case "FIXED":
                  node.ExtTableFormat = CNS2Table_UDB.ExtTableFormatInd.FIXED;
                  break;
                case "GENERIC":
                  node.ExtTableFormat = CNS2Table_UDB.ExtTableFormatInd.GENERIC;
                  break;
                case "INTERNAL":
                  node.ExtTableFormat = CNS2Table_UDB.ExtTableFormatInd.INTERNAL;
                  break;
                case "NZ_REPL":
                  node.ExtTableFormat = CNS2Table_UDB.ExtTableFormatInd.NZ_REPL;
                  break;
                default:
                  node.ExtTableFormat = CNS2Table_UDB.ExtTableFormatInd.TEXT;
                  break;
              }
              node.ExtTableLogPath = (String)row["LOGPATH"];
            }

            // Storage and behaviour settings are read for base, query, global temporary and
            // staging tables; typed tables read row type, supertable and hierarchy; other types
            // skip both blocks.
            switch (node.Type)
            {
              case CNS2Table.TypeInd.Base:
              case CNS2Table.TypeInd.Query:
              case CNS2Table.TypeInd.GlobalTemporary:
              case CNS2Table.TypeInd.Staging:
                {
                  // m_bTablesTextsNeedToRead turns true on the first query or staging table and is
                  // not reset in this method, so it stays true for later rows.
                  if (!m_bTablesTextsNeedToRead)
                  {
                    if (node.Type == CNS2Table.TypeInd.Query || node.Type == CNS2Table.TypeInd.Staging)
                    {
                      m_bTablesTextsNeedToRead = true;
                    }
                  }
                  node.Tablespace = NotDBNullString(row["TBSPACE"]);
                  node.TablespaceIndex = NotDBNullString(row["INDEX_TBSPACE"]);
                  node.TablespaceLong = NotDBNullString(row["LONG_TBSPACE"]);
                  node.Statistics_Profile = NotDBNullString(row["STATISTICS_PROFILE"]);
                  // DATACAPTURE 'Y' means changes and 'L' changes including long varchar; any
                  // other first character means none.
                  switch (((String)row["DATACAPTURE"])[0])
                  {
                    case 'Y':
                      node.DataCapture = CNS2Table.DataCaptureInd.Changes;
                      break;
                    case 'L':
                      node.DataCapture = CNS2Table.DataCaptureInd.Changes_IncludeLongvar;
                      break;
                    default:
                      node.DataCapture = CNS2Table.DataCaptureInd.None;
                      break;
                  }
                  // A PCTFREE of 0 is stored as -1 rather than 0.
                  node.PCTFree = System.Convert.ToInt32(row["PCTFREE"]);
                  if (node.PCTFree == 0) node.PCTFree = -1;
                  // LOCKSIZE 'R', 'T' and 'I' give row, table and block-insert locking; other
                  // codes leave LockSize unchanged.
                  switch (((String)row["LOCKSIZE"])[0])
                  {
                    case 'R':
                      node.LockSize = CNS2Table_UDB.LockSizeInd.ROW;
                      break;
                    case 'T':
                      node.LockSize = CNS2Table_UDB.LockSizeInd.TABLE;
                      break;
                    case 'I':
                      node.LockSize = CNS2Table_UDB.LockSizeInd.BLOCKINSERT;
                      break;
                  }
                  node.Append_ON = (((String)row["APPEND_MODE"])[0]) == 'Y';
                  // VOLATILE 'C' sets Volatile; APPEND_MODE 'Y' above sets Append_ON.
                  node.Volatile = (((String)row["VOLATILE"])[0]) == 'C';
                  // COMPRESSION 'V' sets value compression, 'R' row compression, 'B' both and 'N'
                  // neither.
                  switch (((String)row["COMPRESSION"])[0])
                  {
                    case 'V':
                      node.ValueCompression = true;
                      break;
                    case 'R':
                      node.RowCompression = true;
                      break;
                    case 'B':
                      node.ValueCompression = true;
                      node.RowCompression = true;
                      break;
                    case 'N':
                      break;
                  }
                  // From server major 10 a non-null ROWCOMPMODE gives adaptive for 'A', static for
                  // 'S' and none otherwise.
                  if (Connection.ServerVersion.Major >= 10 && row["ROWCOMPMODE"] != DBNull.Value)
                  {
                    switch (NotDBNullString(row["ROWCOMPMODE"])[0])
                    {
                      case 'A':
                        node.RowCompressionMode = CNS2Table_UDB.RowCompressionModeInd.Adaptive;
                        break;
                      case 'S':
                        node.RowCompressionMode = CNS2Table_UDB.RowCompressionModeInd.Static;
                        break;
                      default:
                        node.RowCompressionMode = CNS2Table_UDB.RowCompressionModeInd.None;
                        break;
                    }
                  }
                  // DROPRULE 'R' marks a restricted drop.
                  node.RestrictedDrop = (((String)row["DROPRULE"])[0]) == 'R';
                  // Before server major 9 not-logged-initially comes from LOG_ATTRIBUTE '1'; from
                  // 9 on it comes from NOT_LOGGED 'Y'.
                  if (Connection.ServerVersion.Major < 9)
                  {
                    node.NotLoggedInitially = (((String)row["LOG_ATTRIBUTE"])[0]) == '1';
                  }
                  else
                  {
                    node.NotLoggedInitially = (((String)row["NOT_LOGGED"])[0]) == 'Y';
                  }
                  // WithEmptyTable and ActivateNoLogging are reset to false for every such table
                  // row.
                  node.WithEmptyTable = false;
                  node.ActivateNoLogging = false;
                  // A null CLUSTERED leaves ClusteredStatus unchanged; 'T' means insert-time, 'Y'
                  // dimension and any other value normal. The Dimensions case reads columns only
                  // for the dimension status.
                  if (row["CLUSTERED"] != System.DBNull.Value)
                  {
                    switch (NotDBNullString(row["CLUSTERED"])[0])
                    {
                      case 'T':
                        node.ClusteredStatus = CNS2Table_UDB.TableClusteredInd.InsertTime;
                        break;
                      case 'Y':
                        node.ClusteredStatus = CNS2Table_UDB.TableClusteredInd.Dimension;
                        break;
                      default:
                        node.ClusteredStatus = CNS2Table_UDB.TableClusteredInd.Normal;
                        break;
                    }
                  }

                  // The string Equals calls accept DBNull and then give false, so LOGGED, ONCOMMIT
                  // and ONROLLBACK may be null here.
                  if (node.Type == CNS2Table.TypeInd.GlobalTemporary && oDBParent.Connection.ServerVersion.Major >= 10)
                  {
                    node.Logged = "Y".Equals(row["LOGGED"]);
                    node.PreserveOnCommit = "P".Equals(row["ONCOMMIT"]);
                    node.PreserveOnRollback = "P".Equals(row["ONROLLBACK"]);
                  }

                  break;
                }
              // Row type, supertable and hierarchy schemas are stored only when they differ from
              // the table's own schema, so same-schema references stay unqualified.
              case CNS2Table.TypeInd.Typed:
                {
                  if (row["ROWTYPESCHEMA"].ToString().TrimEnd() != nodeId.Parent.Name)
                  {
                    node.RowType.Schema = (String)row["ROWTYPESCHEMA"];
                  }
                  node.RowType.Name = (String)row["ROWTYPENAME"];
                  if (row["SUPER_SCHEMA"] != DBNull.Value)
                  {
                    if (row["SUPER_SCHEMA"].ToString().TrimEnd() != nodeId.Parent.Name)
                    {
                      node.Super.Schema = (String)row["SUPER_SCHEMA"];
                    }
                    node.Super.Name = (String)row["SUPER_NAME"];
                  }
                  // A hierarchy named after the table plus '_HIERARCHY' is not recorded, e.g.
                  // table EMP with hierarchy EMP_HIERARCHY leaves Hierarchy empty.
                  if (row["HIERARCHY_SCHEMA"] != DBNull.Value && (string)row["HIERARCHY_NAME"] != node.Name + "_HIERARCHY")
                  {
                    node.Hierarchy.Name = (String)row["HIERARCHY_NAME"];
                    if (row["HIERARCHY_SCHEMA"].ToString().TrimEnd() != nodeId.Parent.Name)
                    {
                      node.Hierarchy.Schema = (String)row["HIERARCHY_SCHEMA"];
                    }
                  }
                  node.Tablespace = NotDBNullString(row["TBSPACE"]);
                  break;
                }
            }

            // STATUS 'N', 'C' and 'X' give normal, check pending and inoperative; other codes
            // leave TableStatus unchanged.
            switch (((String)row["STATUS"])[0])
            {
              case 'N':
                node.TableStatus = CNS2Table_UDB.TableStatusInd.Normal;
                break;
              case 'C':
                node.TableStatus = CNS2Table_UDB.TableStatusInd.CheckPending;
                break;
              case 'X':
                node.TableStatus = CNS2Table_UDB.TableStatusInd.Inoperative;
                break;
            }
            node.Comments = NotDBNullAndEmptyString(row["REMARKS"]);
            // PARTITION_MODE 'R' marks the table as distributed by replication.
            node.DistributedByReplication = (((String)row["PARTITION_MODE"])[0]) == 'R';

            // From server major 9 the security policy and encoding scheme are read;
            // ENCODING_SCHEME ' ', 'A' and 'U' give none, ASCII and Unicode.
            if (Connection.ServerVersion.Major >= 9)
            {
              node.SecPolicy = NotDBNullString(row["SECPOLICYNAME"]);
              switch (((String)row["ENCODING_SCHEME"])[0])
              {
                case ' ':
                  node.Encoding = DB2EncodingInd.None;
                  break;
                case 'A':
                  node.Encoding = DB2EncodingInd.ASCII;
                  break;
                case 'U':
                  node.Encoding = DB2EncodingInd.UNICODE;
                  break;
              }
            }

            // The audit policy name is read for 9.5 and above: major 9 with minor at least 5, or
            // any major from 10.
            if ((Connection.ServerVersion.Major == 9 && Connection.ServerVersion.Minor >= 5) ||
              Connection.ServerVersion.Major >= 10)
            {
              node.AuditPolicy = NotDBNullString(row["AUDITPOLICYNAME"]);
            }
            // From 9.7 the three global temporary flags are set by direct string comparison, after
            // the major-10 assignments above.
            if(node.Type == CNS2Table.TypeInd.GlobalTemporary &&
              oDBParent.Connection.ServerVersion.CompareTo(CNSVersion.V9_7) >= 0)
            {
                node.PreserveOnCommit = (string)row["ONCOMMIT"] == "P";
                node.PreserveOnRollback = (string)row["ONROLLBACK"] == "P";
                node.Logged = (string)row["LOGGED"] == "Y";
            }
            // From server major 10 the CONTROL flags set mask and row-permission enforcement.
            if (oDBParent.Connection.ServerVersion.Major >= 10)
            {
              // Each 'B' is replaced by 'CR' before testing, so 'B' sets both flags: 'B' becomes
              // 'CR', giving IsMaskEnabled and IsRowPermissionEnabled true.
              var sControl = (string)row["CONTROL"];
              sControl = sControl.Replace("B", "CR");
              node.IsMaskEnabled = sControl.Contains("C");
              node.IsRowPermissionEnabled = sControl.Contains("R");

              // From 10.5 TABLEORG 'C' gives column organization and 'R' row organization; other
              // values leave TableOrg unchanged.
              if (oDBParent.Connection.ServerVersion.CompareTo("10.5") >= 0)
              {
                var sTableOrg = (string)row["TABLEORG"];
                switch (sTableOrg)
                {
                  case "C":
                    node.TableOrg = CNS2Table_UDB.TableOrgInd.Column;
                    break;
                  case "R":
                    node.TableOrg = CNS2Table_UDB.TableOrgInd.Row;
                    break;
                }
              }
            }
            break;
          }
        // Adds one partitioning expression, by key sequence, to a table loaded earlier; NULLSFIRST
        // goes through Int16ToBool.
        case QueryInd.TablesPartExpressions:
          {
            var nId2 = NodeId.Create(((string)row["TABSCHEMA"]).TrimEndDB2Name(), SQLObject.Schema, ((string)(row["TABNAME"])).TrimEndDB2Name(), SQLObject.Table, null);
            var node2 = (CNS2Table_UDB)oDBParent.FindNode(nId2);
            node2.Partitioning.AddColumn(Convert.ToInt32(row["DATAPARTITIONKEYSEQ"]), (string)row["DATAPARTITIONEXPRESSION"], Int16ToBool(row["NULLSFIRST"]));
            break;
          }
        // Adds one data partition with its bounds, inclusiveness flags and tablespaces to a table
        // loaded earlier.
        case QueryInd.TablesParts:
          {
            var nId2 = NodeId.Create(((string)row["TABSCHEMA"]).TrimEndDB2Name(), SQLObject.Schema, ((string)(row["TABNAME"])).TrimEndDB2Name(), SQLObject.Table, null);
            var node2 = (CNS2Table_UDB)oDBParent.FindNode(nId2);
            // INDEX_TBSPACE is passed only from 9.7; older servers pass null for the index
            // tablespace.
            node2.Partitioning.AddPartition(Convert.ToInt32(row["SEQNO"]), (string)row["DATAPARTITIONNAME"], (string)row["LOWVALUE"], Int16ToBool(row["LOWINCLUSIVE"]),
              (string)row["HIGHVALUE"], Int16ToBool(row["HIGHINCLUSIVE"]), (string)row["TBSPACE"], NotDBNullString(row["LONG_TBSPACE"]),
              Connection.ServerVersion.CompareTo(CNSVersion.V9_7) < 0 ? null : (string)row["INDEX_TBSPACE"]);
            break;
          }
        // Each row adds one period, with begin and end column ids under the table.
        case QueryInd.TablePeriods:
          {
            var nId2 = NodeId.Create(((String)row["TABSCHEMA"]).TrimEndDB2Name(), SQLObject.Schema, ((String)(row["TABNAME"])).TrimEndDB2Name(), SQLObject.Table, null);
            var node2 = (CNS2Table_UDB)oDBParent.FindNode(nId2);
            // If the table is not in the model, a Phantom table node is created so the period
            // still has an owner.
            if (node2 == null)
            {
              node2 = (CNS2Table_UDB)oDBParent.CreateAddNode(nId2);
              node2.Phantom = true;
            }
            var period = node2.Periods;
            period.Add(
              new CNS2Table.Period
              {
                Parent = node2,
                Name = (String)row["PERIODNAME"],
                BeginColName = NodeId.Create(nId2, ((String)(row["BEGINCOLNAME"])).TrimEndDB2Name(), SQLObject.Column, null),
                EndColName = NodeId.Create(nId2, ((String)(row["ENDCOLNAME"])).TrimEndDB2Name(), SQLObject.Column, null)
              }
              );
            // A non-null history table name creates a versioning node, named after the table and
            // created with CreateNode rather than CreateAddNode, and links it to the history
            // table.
            String name = (row["HISTORYTABNAME"] as String).TrimEndDB2Name();
            if (name != null)
            {
              NodeId nIdVers = NodeId.Create(nId2, ((String)(row["TABNAME"])).TrimEndDB2Name(), SQLObject.Versioning, null);
              var nodeVer = (CNS2Table.CNS2Versioning)oDBParent.CreateNode(nIdVers);
              node2.Versioning = nodeVer;

              nodeVer.Parent = node2;
              nodeVer.HistoryTable = NodeId.Create(((String)(row["HISTORYTABSCHEMA"])).TrimEndDB2Name(), SQLObject.Schema, name, SQLObject.Table, null);
            }

            break;
          }
        // Reads source text, validity, qualifier and function path for a table loaded earlier.
        case QueryInd.TableSources:
          {
            var nId = NodeId.Create(((String)row["TABSCHEMA"]).TrimEndDB2Name(), SQLObject.Schema, ((String)(row["VIEWNAME"])).TrimEndDB2Name(), SQLObject.Table, null);
            var node = (CNS2Table_UDB)oDBParent.FindNode(nId);
            string sSelText = (string)row["TEXT"];
            // TEXT is parsed for the table's item type; for query tables the remaining text
            // becomes Body after FixText. A parse failure puts the Table_NoBodyLoaded resource
            // text into Body and logs the exception, and the fields below are still read.
            try
            {
              TextsParser.ParseText(node.ItemType, DBInd.DB2UDB, ref sSelText, out sSelText, node);
              if (node.Type == CNS2Table.TypeInd.Query) node.Body = TextsParser.FixText(sSelText, node.ItemType);
            }
            catch (Exception exc)
            {
              node.Body = PLHelper.GetResString("Table_NoBodyLoaded");
              RootManager.PLLogger.LogException(exc);
            }

            // VALID must start with 'Y' for the object to count as valid.
            node.Invalid = !((((String)row["VALID"])[0]) == 'Y');
            node.Qualifier = (((String)row["QUALIFIER"]).TrimEnd());
            node.FuncPath = (String)row["FUNC_PATH"];

            break;
          }
        // Views are created or updated per row; DB2VIEWTYPE is converted by member name through
        // ToEnum.
        case QueryInd.Views:
          {
            var nId = NodeId.Create(((String)row["VIEWSCHEMA"]).TrimEndDB2Name(), SQLObject.Schema, ((String)(row["VIEWNAME"])).TrimEndDB2Name(), SQLObject.View, null);
            var node = (CNS2View_UDB)oDBParent.CreateAddNode(nId);

            node.Type = ((String)row["DB2VIEWTYPE"]).ToEnum<CNS2View_UDB.TypeInd>();

            // VIEWCHECK 'C' gives cascaded and 'L' local check option; anything else none.
            switch (((String)row["VIEWCHECK"])[0])
            {
              case 'C':
                node.CheckOption = CNS2View.CheckOptionInd.CASCADED;
                break;
              case 'L':
                node.CheckOption = CNS2View.CheckOptionInd.LOCAL;
                break;
              default:
                node.CheckOption = CNS2View.CheckOptionInd.None;
                break;
            }
            node.Invalid = !((((String)row["VALID"])[0]) == 'Y');

            // CatalogText keeps the fixed text; when parsing throws, Text falls back to that fixed
            // text and the exception is logged.
            string sViewText = (String)row["TEXT"];
            string sParsedText = TextsParser.FixText(sViewText, node.ItemType);
            try
            {
              node.CatalogText = sParsedText;
              string sBody;
              TextsParser.ParseText(node.ItemType, DBInd.DB2UDB, ref sParsedText, out sBody, node);
              // NB: Body and Text are mutually exclusive, Body is used when the view text needs
              // to be 'protected', Text is used otherwise.
              if (sBody != null)
                node.Body = sBody;
              else
                node.Text = sParsedText;
            }
            catch (Exception exc)
            {
              node.Text = sParsedText;
              RootManager.PLLogger.LogException(exc);
            }

            // Row type and supertable are read only for valid typed views, and their schemas only
            // when they differ from the view's own schema.
            if (node.Type == CNS2View_UDB.TypeInd.Typed && (!node.Invalid))
            {
              if (row["ROWTYPESCHEMA"].ToString().TrimEnd() != nId.Parent.Name)
              {
                node.RowType.Schema = (String)row["ROWTYPESCHEMA"];
              }
              node.RowType.Name = (String)row["ROWTYPENAME"];
              if (row["SUPER_SCHEMA"] != DBNull.Value)
              {
                if (row["SUPER_SCHEMA"].ToString().TrimEnd() != nId.Parent.Name)
                {
                  node.Super.Schema = (String)row["SUPER_SCHEMA"];
                }
                node.Super.Name = (String)row["SUPER_NAME"];
              }
            }

            node.Qualifier = (((String)row["QUALIFIER"]).TrimEnd());
            node.FuncPath = (String)row["FUNC_PATH"];
            // The fixed text is split into chunks by the parser shell for DB2 PL/SQL at parse
            // level 10.5; only the last chunk is queried, and RowMovement is set only when
            // ROW_MOVEMENT holds a boolean value, true for 'enable'.
            using (var typeShell = new Quest.QP5.Shell(Quest.QP5.Language.PlSQL_DB2))
            {
              typeShell.SetParseInfoVersion(Quest.QP5.ParseInfoVersion.V10_5);
              using (var viewChunk = (Quest.QP5.Chunk)typeShell.Chunks(sParsedText).Cast<Quest.QP5.Chunk>().Last())
              {
                var rowMovement = viewChunk.SelectSingleItem("//VIEW/ROW_MOVEMENT/@value");
                if(rowMovement.Type == Quest.QP5.PiItemValueType.Bool)
                {
                  node.RowMovement = (rowMovement.Value == "enable");
                }
              }
            }
            node.Comments = NotDBNullAndEmptyString(row["REMARKS"]);

            break;
          }
        // Aliases are created per row with ALIAS_TYPE passed into the id.
        case QueryInd.Aliases:
          {
            var node = (CNS2Alias_UDB)oDBParent.CreateAddNode(NodeId.Create(((String)(row["TABSCHEMA"])).TrimEndDB2Name(), SQLObject.Schema, ((String)(row["TABNAME"])).TrimEndDB2Name(), SQLObject.Alias, ((String)(row["ALIAS_TYPE"])).TrimEndDB2Name())
              );
            SQLObject iTargetType;
            // AliasType 'M', 'S' or 'T' gives a module, sequence or table target; any other type
            // throws ArgumentException.
            switch (node.AliasType)
            {
              case "M": iTargetType = SQLObject.Module; break;
              case "S": iTargetType = SQLObject.Sequence; break;
              case "T": iTargetType = SQLObject.Table; break;
              default: throw new ArgumentException("Unknown alias type", node.AliasType);
            }
            // A null BASE_TABSCHEMA falls back to the alias's own schema through ??.
            node.Target = NodeId.Create(((row["BASE_TABSCHEMA"] as String).TrimEndDB2Name()) ?? node.Parent.Name, SQLObject.Schema, ((String)row["BASE_TABNAME"]).TrimEndDB2Name(), iTargetType, null);
            node.Comments = NotDBNullAndEmptyString(row["REMARKS"]);
            break;
          }
        // Nicknames are created per row and take only their comment here.
        case QueryInd.Nicknames:
          {
            var node = (CNS2Nickname_UDB)oDBParent.CreateAddNode(NodeId.Create(((String)(row["TABSCHEMA"])).TrimEndDB2Name(), SQLObject.Schema, ((String)(row["TABNAME"])).TrimEndDB2Name(), SQLObject.Nickname, null)
              );
            node.Comments = NotDBNullAndEmptyString(row["REMARKS"]);
            break;
          }
        // Each option row edits the federated source description of a procedure loaded earlier;
        // unlisted options are ignored.
        case QueryInd.ProcFederated:
          {
            var IdProc = NodeId.Create(((String)row["ROUTINESCHEMA"]).TrimEndDB2Name(), SQLObject.Schema, ((String)(row["SPECIFICNAME"])).TrimEndDB2Name(), SQLObject.Procedure, null
              );
            CNS2Routine_UDB proc = (CNS2Routine_UDB)oDBParent.FindNode(IdProc);
            String option = (((String)row["OPTION"]));
            String setting = (((String)row["SETTING"]));
            switch (option)
            {
              // REMOTE_SCHEMA is prepended to SourceRoutine and REMOTE_PROCEDURE appended, so the
              // schema row and the procedure row can arrive in either order.
              case "REMOTE_SCHEMA":
                proc.SourceRoutine = NodeId.Create(setting, SQLObject.Schema, null) + proc.SourceRoutine;
                break;
              case "REMOTE_PROCEDURE":
                proc.SourceRoutine += NodeId.Create(setting, SQLObject.Function, null);
                break;
              // REMOTE_PACKAGE inserts a package level: with no id it starts one; after a bare
              // schema it is appended; before a parentless name it is prepended; otherwise it goes
              // between the parent and the current name, e.g. S/P becomes S/PKG/P.
              case "REMOTE_PACKAGE":
                if (proc.SourceRoutine == null)
                {
                  proc.SourceRoutine = NodeId.Create(setting, SQLObject.PlSqlPackage, null);
                  break;
                }
                if (proc.SourceRoutine.Type == SQLObject.Schema)
                {
                  proc.SourceRoutine += NodeId.Create(setting, SQLObject.PlSqlPackage, null);
                  break;
                }
                if (proc.SourceRoutine.Parent == null)
                {
                  proc.SourceRoutine = NodeId.Create(setting, SQLObject.PlSqlPackage, null) + proc.SourceRoutine;
                  break;
                }
                proc.SourceRoutine = proc.SourceRoutine.Parent + NodeId.Create(setting, SQLObject.PlSqlPackage, null) + proc.SourceRoutine.Current;
                break;
              case "REMOTE_UNIQUE_ID":
                proc.SourceUniqueID = setting;
                break;
              case "SERVER":
                proc.SourceServer = setting;
                break;
              // REMOTE_NUMPARM is kept only when it parses as a short; other text leaves
              // SourceParameterCount unchanged.
              case "REMOTE_NUMPARM":
                short shORemoteParam;
                if (short.TryParse(setting, out shORemoteParam))
                  proc.SourceParameterCount = new short?(shORemoteParam);
                break;
              case "ALL_RESULT_SETS_TO_CALLER":
                if (setting.StartsWith("Y"))
                  proc.SourceWithReturn = CNS2Routine_UDB.WithReturnTypeInd.CallerAll;
                break;
              // A value starting with 'ALL' in any case sends all result sets to the client; any
              // other value is kept as a list and wrapped, e.g. '1,2' becomes '(1,2)'.
              case "RESULT_SETS_TO_CLIENT":
                if (setting.ToUpperInvariant().StartsWith("ALL"))
                  proc.SourceWithReturn = CNS2Routine_UDB.WithReturnTypeInd.ClientAll;
                else
                {
                  proc.SourceWithReturn = CNS2Routine_UDB.WithReturnTypeInd.ClientSpecified;
                  proc.SourceReturnedResultSets = "(" + setting + ")";
                }
                break;
            }
            break;
          }
        // Packages are keyed by schema, name and PKGVERSION, so each version is a separate node.
        case QueryInd.Packages:
          {
            var nId = NodeId.Create(((String)row["PKGSCHEMA"]).TrimEndDB2Name(), SQLObject.Schema, ((String)(row["PKGNAME"])).TrimEndDB2Name(), SQLObject.Package, (String)row["PKGVERSION"]);
            var node = (CNS2Package_UDB)oDBParent.CreateAddNode(nId);
            // IsSQL is true when REFSBYCOUNT is above zero.
            node.IsSQL = Convert.ToInt32(row["REFSBYCOUNT"]) > 0;
            // BLOCKING 'B', 'N' and 'U' give all, no and unambiguous row blocking; null or other
            // codes leave RowBlocking unchanged.
            if (row["BLOCKING"] != DBNull.Value)
            {
              switch (row["BLOCKING"].ToString()[0])
              {
                case 'B':
                  node.RowBlocking = CNS2Package_UDB.PkgRowBlocking.ALL;
                  break;
                case 'N':
                  node.RowBlocking = CNS2Package_UDB.PkgRowBlocking.NO;
                  break;
                case 'U':
                  node.RowBlocking = CNS2Package_UDB.PkgRowBlocking.UNAMBIG;
                  break;
              }
            }
            node.Degree = row["DEGREE"].ToString();
            // DYNAMICRULES 'C', 'F' and 'G' are accepted but leave DynamicRules unchanged, as do
            // unlisted codes.
            if (row["DYNAMICRULES"] != DBNull.Value)
            {
              switch (row["DYNAMICRULES"].ToString()[0])
              {
                case 'B':
                  node.DynamicRules = DynamicRulesInd.BIND;
                  break;
                case 'C':
                  break;
                case 'D':
                  node.DynamicRules = DynamicRulesInd.DEFINEBIND;
                  break;
                case 'E':
                  node.DynamicRules = DynamicRulesInd.DEFINERUN;
                  break;
                case 'F':
                  break;
                case 'G':
                  break;
                case 'H':
                  node.DynamicRules = DynamicRulesInd.INVOKEBIND;
                  break;
                case 'I':
                  node.DynamicRules = DynamicRulesInd.INVOKERUN;
                  break;
                case 'R':
                  node.DynamicRules = DynamicRulesInd.RUN;
                  break;
              }
            }
            // VALID is read through ToString and must start with 'Y' for the package to count as
            // valid.
            node.Invalid = !(row["VALID"].ToString()[0] == 'Y');
            if (row["EXPLAIN_MODE"] != DBNull.Value)
            {
              switch (((String)row["EXPLAIN_MODE"])[0])
              {
                case 'Y':
                  node.ExplainMode = CNS2Package_UDB.PkgExplainMode.YES;
                  break;
                case 'N':
                  node.ExplainMode = CNS2Package_UDB.PkgExplainMode.NO;
                  break;
                case 'A':
                  node.ExplainMode = CNS2Package_UDB.PkgExplainMode.ALL;
                  break;
                case 'R':
                  node.ExplainMode = CNS2Package_UDB.PkgExplainMode.REOPT;
                  break;
              }
            }
            if (row["EXPLAIN_SNAPSHOT"] != DBNull.Value)
            {
              switch (((String)row["EXPLAIN_SNAPSHOT"])[0])
              {
                case 'Y':
                  node.ExplainSnap = CNS2Package_UDB.PkgExplainMode.YES;
                  break;
                case 'N':
                  node.ExplainSnap = CNS2Package_UDB.PkgExplainMode.NO;
                  break;
                case 'A':
                  node.ExplainSnap = CNS2Package_UDB.PkgExplainMode.ALL;
                  break;
                case 'R':
                  node.ExplainSnap = CNS2Package_UDB.PkgExplainMode.REOPT;
                  break;
              }
            }
            if (row["FEDERATED"] != DBNull.Value)
            {
              node.Federated = row["FEDERATED"].ToString()[0] == 'Y';
            }

            // FUNC_PATH is stored only when it is not blank after trimming.
            if (row["FUNC_PATH"].ToString().Trim() != string.Empty)
              node.FuncPath = row["FUNC_PATH"].ToString();

            // INSERT_BUF 'Y' sets InsertBuffered.
            node.InsertBuffered = row["INSERT_BUF"].ToString()[0] == 'Y';
            // ISOLATION 'CS', 'NC', 'RR', 'RS' and 'UR' map to their members; any other non-null
            // value gives Undefined.
            if (row["ISOLATION"] != DBNull.Value)
            {
              string sIso = row["ISOLATION"].ToString();
              if (sIso == "CS") node.Isolation = IsolationInd.CS;
              else if (sIso == "NC") node.Isolation = IsolationInd.NC;
              else if (sIso == "RR") node.Isolation = IsolationInd.RR;
              else if (sIso == "RS") node.Isolation = IsolationInd.RS;
              else if (sIso == "UR") node.Isolation = IsolationInd.UR;
              else node.Isolation = IsolationInd.Undefined;
            }
            node.Owner = row["BOUNDBY"].ToString().TrimEnd();
            node.Qualifier = row["DEFAULT_SCHEMA"].ToString().TrimEnd();
            node.Queryopt = (Convert.ToInt32(row["QUERYOPT"]));
            if (row["SQLERROR"] != DBNull.Value)
            {
              switch (((String)row["SQLERROR"])[0])
              {
                case 'C':
                  node.SqlError = CNS2Package.SQLErrorInd.CONTINUE;
                  break;
                case 'N':
                  node.SqlError = CNS2Package.SQLErrorInd.NOPACKAGE;
                  break;
              }
            }
            node.WarningsReturned = row["SQLWARN"].ToString()[0] == 'Y';
            // FORMAT is converted to int and cast to PkgDatetimeFormat without a range check.
            node.Datetime = (CNS2Package_UDB.PkgDatetimeFormat)Convert.ToInt32(row["FORMAT"]);
            if (row["VALIDATE"] != DBNull.Value)
            {
              switch (row["VALIDATE"].ToString()[0])
              {
                case 'B':
                  node.Validate = CNS2Package_UDB.PkgValidationMode.BIND;
                  break;
                case 'R':
                  node.Validate = CNS2Package_UDB.PkgValidationMode.RUN;
                  break;
              }
            }
            // REOPTVAR 'A' and 'O' give always and once; 'N' and any other code give NONE.
            if (row["REOPTVAR"] != DBNull.Value)
            {
              switch (row["REOPTVAR"].ToString()[0])
              {
                case 'A':
                  node.ReoptOpt = CNS2Package_UDB.PkgReoptOpt.ALWAYS;
                  break;
                case 'N':
                  node.ReoptOpt = CNS2Package_UDB.PkgReoptOpt.NONE;
                  break;
                case 'O':
                  node.ReoptOpt = CNS2Package_UDB.PkgReoptOpt.ONCE;
                  break;
                default:
                  node.ReoptOpt = CNS2Package_UDB.PkgReoptOpt.NONE;
                  break;
              }
            }
            // FEDERATED_ASYNCHRONY and STATICREADONLY are read from 9.0 when not null; any
            // STATICREADONLY other than 'N' sets StaticReadonly.
            if (Connection.ServerVersion.CompareTo(CNSVersion.V9_0) >= 0)
            {
              if (row["FEDERATED_ASYNCHRONY"] != DBNull.Value)
              {
                node.FederatedAsynchrony = (Int32)row["FEDERATED_ASYNCHRONY"];
              }
              if (row["STATICREADONLY"] != DBNull.Value)
              {
                node.StaticReadonly = row["STATICREADONLY"].ToString() != "N";
              }
            }

            if (Connection.ServerVersion.CompareTo(CNSVersion.V9_5) >= 0)
            {
              if (row["OPTPROFILENAME"] != DBNull.Value)
              {
                node.Optprofile = (String)row["OPTPROFILENAME"];
              }
            }

            if (row["TRANSFORMGROUP"] != DBNull.Value)
            {
              node.TransformGroup = (String)row["TRANSFORMGROUP"];
            }

            // From 9.7 CONCURRENTACCESSRESOLUTION 'U' and 'W' give use and wait, and null or other
            // values give Undefined.
            if (Connection.ServerVersion.CompareTo(CNSVersion.V9_7) >= 0)
            {
              if (row["CONCURRENTACCESSRESOLUTION"] != DBNull.Value)
              {
                switch (row["CONCURRENTACCESSRESOLUTION"].ToString()[0])
                {
                  case 'U':
                    node.ConcurrAccessRes = CNS2Package.ConcurrentAccessResolution.USE;
                    break;
                  case 'W':
                    node.ConcurrAccessRes = CNS2Package.ConcurrentAccessResolution.WAIT;
                    break;
                  default:
                    node.ConcurrAccessRes = CNS2Package.ConcurrentAccessResolution.Undefined;
                    break;
                }
              }
              else
              {
                node.ConcurrAccessRes = CNS2Package.ConcurrentAccessResolution.Undefined;
              }

              // Any APREUSE other than 'N' sets Apreuse.
              if (row["APREUSE"] != DBNull.Value)
              {
                node.Apreuse = row["APREUSE"].ToString() != "N";
              }
            }

            node.Comments = NotDBNullAndEmptyString(row["REMARKS"]);
            break;
          }
        // Each row creates or updates one column under its table, view or other parent, typed by
        // PARENTSQLTYPE.
        case QueryInd.Columns:
          {
            // When no sync id list is set and a type list exists, columns whose parent type is not
            // in the list are skipped by returning early.
            var typeparent = ((String)row["PARENTSQLTYPE"]).ToEnum<SQLObject>();
            if (RootManager.SyncIdList == null)
            {
              if (RootManager.TypeList != null)
              {
                if (!RootManager.TypeList.Contains(typeparent)) return;
              }
            }
            // The column id nests schema, parent (with its parsed type) and column name.
            var nId2 = NodeId.Create(((String)row["TABSCHEMA"]).TrimEndDB2Name(), SQLObject.Schema, ((String)(row["TABNAME"])).TrimEndDB2Name(), typeparent, ((String)(row["COLNAME"])).TrimEndDB2Name(), SQLObject.Column, null);
            var node2 = (CNS2Column_UDB)oDBParent.CreateAddNode(nId2);
            var parent = (CNS2NodeWithColumns)node2.Parent;
            node2.SeqNo = Convert.ToInt32(row["COLNO"]);
            // ISINHERITED 1 marks an inherited column; COLNO is the column's sequence number.
            node2.Inherited = Convert.ToInt32(row["ISINHERITED"]) == 1;

            // FillDatatype_UDB fills the column's datatype from this row before the type-dependent
            // reads below.
            FillDatatype_UDB(node2.Datatype, row, oDBParent);
            var bIsV97OrHigher = Connection.ServerVersion.CompareTo(CNSVersion.V9_7) >= 0;
            // For structured types INLINE_LENGTH becomes the datatype precision; for other column
            // types it is stored as InlineLength only from 9.7 and only when
            // CanColumnContainInlineLength allows it.
            if (node2.Datatype.TypeInd == DataTypeInd.Structured)
            {
              node2.Datatype.Precision = Convert.ToInt32(row["INLINE_LENGTH"]);
            }
            else if (node2.CanColumnContainInlineLength() && bIsV97OrHigher)
            {
              node2.InlineLength = Convert.ToInt32(row["INLINE_LENGTH"]);
            }
            // NULLS 0 marks the column NOT NULL.
            node2.NotNullable = ((Int16)row["NULLS"] == 0);

            // From 9.5 ROWCHANGETIMESTAMP 'Y' sets the generate type, and HIDDEN other than a
            // single space marks the column hidden.
            if (Connection.ServerVersion.CompareTo(CNSVersion.V9_5) != -1)
            {
              if (((string)row["ROWCHANGETIMESTAMP"]) == "Y") { node2.GenerateType = CNS2Column.GenerateTypeInd.RowChangeTimestamp; }
              node2.Hidden = ((string)row["HIDDEN"]) != " ";
            }

            // Defaults equal to the type's implicit default are dropped, e.g. an INTEGER default
            // '0', a TIMESTAMP default 'CURRENT TIMESTAMP' or a VARCHAR default '' all give an
            // empty DataDefault.
            if (row["DEFAULT"] != DBNull.Value)
            {
              String sDef = (String)row["DEFAULT"];
              // For CHAR, '' is turned into an empty default before the switch, and for VARCHAR '
              // ' is; the switch then drops ' ' for CHAR and '' for VARCHAR and VARGRAPHIC.
              if (node2.Datatype.TypeInd == DataTypeInd.Char && sDef == "''") sDef = String.Empty;
              if (node2.Datatype.TypeInd == DataTypeInd.Varchar && sDef == "' '") sDef = String.Empty;
              switch (node2.Datatype.TypeInd)
              {
                case DataTypeInd.BigInt:
                case DataTypeInd.Integer:
                case DataTypeInd.SmallInt:
                  node2.DataDefault = sDef != "0" ? sDef : String.Empty;
                  break;
                case DataTypeInd.Decimal:
                case DataTypeInd.DecFloat:
                case DataTypeInd.Float:
                case DataTypeInd.Real:
                  node2.DataDefault = sDef != "0.0" ? sDef : String.Empty;
                  break;
                case DataTypeInd.Date:
                  node2.DataDefault = sDef != "CURRENT DATE" ? sDef : String.Empty;
                  break;
                case DataTypeInd.Time:
                  node2.DataDefault = sDef != "CURRENT TIME" ? sDef : String.Empty;
                  break;
                case DataTypeInd.Timestamp:
                  node2.DataDefault = sDef != "CURRENT TIMESTAMP" ? sDef : String.Empty;
                  break;
                case DataTypeInd.Char:
                  node2.DataDefault = sDef != "' '" ? sDef : String.Empty;
                  break;
                case DataTypeInd.Varchar:
                case DataTypeInd.Vargraphic:
                  node2.DataDefault = sDef != "''" ? sDef : String.Empty;
                  break;
                default:
                  node2.DataDefault = sDef;
                  break;
              }
            }

            // Distinct, large-object and locator types read LOGGED and COMPACT; Datalink reads
            // DL_FEATURES when not null.
            switch (node2.Datatype.TypeInd)
            {
              case DataTypeInd.Distinct:
              case DataTypeInd.BinaryLarge:
              case DataTypeInd.CharLarge:
              case DataTypeInd.ClobLocator:
                node2.Logged = (((String)row["LOGGED"])[0]) == 'Y';
                node2.Compact = (((String)row["COMPACT"])[0]) == 'Y';
                break;
              case DataTypeInd.Datalink:
                if (row["DL_FEATURES"] != DBNull.Value) node2.DatalinkFeatures = row["DL_FEATURES"].ToString();
                break;
              // Reference types point at their target type, using the column's own schema when
              // TARGET_TYPESCHEMA is null.
              case DataTypeInd.Reference:
                if (row["TARGET_TYPENAME"] != DBNull.Value)
                {
                  node2.Datatype.SetCustom(row["TARGET_TYPESCHEMA"] as string ??
                    nId2.GetParent(SQLObject.Schema).Name, (String)row["TARGET_TYPENAME"], SQLObject.Type);
                }
                break;
            }

            // A positive PARTKEYSEQ on a column of a table adds it to the table's partition
            // columns under that sequence number.
            if (row["PARTKEYSEQ"] != DBNull.Value && Convert.ToInt32(row["PARTKEYSEQ"]) > 0 && parent.ItemType == SQLObject.Table)
            {
              ((CNS2Table_UDB)parent).PartitionColumns.Add(Convert.ToInt32(row["PARTKEYSEQ"]), node2.Name);
            }
            // An empty GENERATED leaves GeneratedAlways unchanged; otherwise 'A' sets it and any
            // other first character clears it.
            if (((String)(row["GENERATED"])).Length > 0)
            {
              node2.GeneratedAlways = ((String)row["GENERATED"])[0] == 'A';
            }
            // Identity columns get an identity sequence that shares the column's datatype and
            // takes start, increment, cache, bounds, cycle and order from the row; non-identity
            // always-generated columns with non-empty TEXT keep it as the generation expression.
            node2.Identity = ((Int16)row["IDENTITY"]) == 1;
            if (node2.Identity)
            {
              node2.IdSequence = new CNS2Sequence_UDB
              {
                Datatype = node2.Datatype,
                Start = SeqDecStr(row["START"]),
                Increment = SeqDecStr(row["INCREMENT"]),
                Cache = Convert.ToInt32(row["CACHE"]),
                MinValue = SeqDecStr(row["MINVALUE"]),
                MaxValue = SeqDecStr(row["MAXVALUE"]),
                Cycled = ((String)row["CYCLE"])[0] == 'Y',
                Ordered = ((String)row["ORDER"])[0] == 'Y'
              };
            }
            else if (node2.GeneratedAlways && (row["TEXT"] is string) && ((String)(row["TEXT"])).Length > 0)
              node2.GenerationExpression = (String)row["TEXT"];

            // COMPRESS 'S' marks the column as compressed.
            node2.Compressed = (((String)row["COMPRESS"])[0]) == 'S';
            // An OID of 1 makes this column the OID column of a parent that implements
            // IHierarchic; other parents are left unchanged.
            if (Convert.ToInt32(row["OID"]) == 1)
            {
              var p = parent as IHierarchic;
              if (p != null) p.OidColumn = node2;
            }
            // A non-null TARGETSOURCEID fills the target source type from id, length, scale and
            // code page.
            if (row["TARGETSOURCEID"] != System.DBNull.Value)
            {
              FillSysType_UDB(node2.TargetSourceType, row["TARGETSOURCEID"], row["TARGETSOURCELENGTH"], row["TARGETSOURCESCALE"], row["TARGETSOURCECODEPAGE"]);
            }
            node2.Comments = NotDBNullAndEmptyString(row["REMARKS"]);

            //Get typed views hierarchy columns scope table
            String tableName = row["SCOPE_TABNAME"] as String;
            // A scope table is recorded only when it differs from the column's own parent; for
            // typed views the option entry for the column is found or added and takes the scope
            // table's schema and name.
            if (!(String.IsNullOrEmpty(tableName)))
            {
              var tableId = NodeId.Create(((String)row["SCOPE_TABSCHEMA"]).TrimEndDB2Name(), SQLObject.Schema, tableName.TrimEndDB2Name(), SQLObject.Table, null);
              // The comparison uses both Name and Owner, so a scope table with the parent's name
              // in another schema is still recorded.
              if (tableId.Name != parent.RealFullID.Name || tableId.Owner != parent.RealFullID.Owner)
              {
                node2.ScopeTable = tableId;
                var view = parent as CNS2View_UDB;
                if (view != null)
                {
                  String colName = node2.RealFullID.Name;
                  var opt = view.ColumnOptions.Find(o => o.ColName == colName)
                  ?? view.ColumnOptions.AddEx(new CNS2View_UDB.TypedViewColumnOptions { ColName = colName });
                  opt.ScopeTable.Schema = tableId.Owner;
                  opt.ScopeTable.Name = tableId.Name;
                }
              }
            }

            // From server major 9 SECLABELNAME is stored as the column's security label.
            if (Connection.ServerVersion.Major >= 9)
            {
              node2.SecLabel = NotDBNullString(row["SECLABELNAME"]);
            }
            // From server major 10 ROWBEGIN, ROWEND and TRANSACTIONSTARTID are tested in that
            // order and the first 'Y' sets GenerateType, replacing any RowChangeTimestamp set
            // above.
            if (Connection.ServerVersion.Major >= 10)
            {
              if (row["ROWBEGIN"] as string == "Y")
              {
                node2.GenerateType = CNS2Column.GenerateTypeInd.RowBegin;
              }
              else if (row["ROWEND"] as string == "Y")
              {
                node2.GenerateType = CNS2Column.GenerateTypeInd.RowEnd;
              }
              else if (row["TRANSACTIONSTARTID"] as string == "Y")
              {
                node2.GenerateType = CNS2Column.GenerateTypeInd.TransactionStartId;
              }
            }
            // From 10.5.4 TYPESTRINGUNITS is parsed case-insensitively; when the parse fails the
            // datatype's StringUnit is left unchanged.
            if (Connection.ServerVersion.CompareTo(CNSVersion.V10_5_4) >= 0)
            {
              var stringUnitsInd = CNS2Datatype.StringUnitInd.None;
              if (Enum.TryParse((row["TYPESTRINGUNITS"] as string), true, out stringUnitsInd))
              {
                node2.Datatype.StringUnit = stringUnitsInd;
              }
            }
          }
          break;
        // Dimension columns are read only for tables whose ClusteredStatus is Dimension, which the
        // Tables case set from CLUSTERED.
        case QueryInd.Dimensions:
          {
            NodeId nId2 = NodeId.Create(((String)row["TABSCHEMA"]).TrimEndDB2Name(), SQLObject.Schema, ((String)row["TABNAME"]).TrimEndDB2Name(), SQLObject.Table, null);
            CNS2Table_UDB node = (CNS2Table_UDB)oDBParent.FindNode(nId2);
            // The named column must already exist on the table; otherwise Exc_CannotFindColumn is
            // thrown.
            if (node.ClusteredStatus == CNS2Table_UDB.TableClusteredInd.Dimension)
            {
              CNS2Column_UDB node2 = (CNS2Column_UDB)node.Columns[row["COLNAME"].ToString()];
              if (node2 == null)
              {
                throw new ApplicationException(Resources.Exc_CannotFindColumn);
              }
              // Columns are grouped by DIMENSION number, e.g. rows (1,A), (1,B), (2,C) give
              // dimension 1 with A and B and dimension 2 with C.
              int nDimensionNr = Convert.ToInt32(row["DIMENSION"]);
              if (!node.Dimensions.ContainsKey(nDimensionNr))
              {
                node.Dimensions.Add(nDimensionNr, new List<String>());
              }
              node.Dimensions[nDimensionNr].Add((String)row["COLNAME"]);
            }
            break;
          }
        // Keys rows are not handled by this method and throw ApplicationException.
        case QueryInd.Keys:
          {
            throw new ApplicationException("Wrong logic.");
          }
        // TABTYPE 'T' places the check under a table and 'N' under a nickname; any other value
        // throws ArgumentException.
        case QueryInd.Checks: // Only for tables or for nicknames
          {
            SQLObject iTableType;
            switch (((String)row["TABTYPE"]))
            {
              case "T": iTableType = SQLObject.Table; break;
              case "N": iTableType = SQLObject.Nickname; break;
              default:
                throw new ArgumentException(row["TABTYPE"] + " is wrong type of table");
            }
            NodeId nId2 = NodeId.Create(((String)row["TABSCHEMA"]).TrimEndDB2Name(), SQLObject.Schema, ((String)row["TABNAME"]).TrimEndDB2Name(), iTableType, ((String)row["CONSTNAME"]).TrimEndDB2Name(), SQLObject.TableCheck, null);
            var node2 = (CNS2Constraint_UDB)oDBParent.CreateAddNode(nId2);
            node2.CheckText = (String)row["TEXT"];
            node2.Enforced = ((String)row["ENFORCED"])[0] == 'Y';
            node2.Optimized = ((String)row["ENABLEQUERYOPT"])[0] == 'Y';
            node2.Comments = NotDBNullAndEmptyString(row["REMARKS"]);
            node2.FuncPath = (String)row["FUNC_PATH"];
            node2.Qualifier = (String)row["QUALIFIER"];
            // TYPE is read with 'as', so a null value simply fails the comparisons below.
            String type = (row["TYPE"] as string);
            // From 9.5 a check counts as a system check when OWNERTYPE is 'S' or TYPE is 'S' or
            // 'O'.
            if (Connection.ServerVersion.CompareTo(CNSVersion.V9_5) >= 0)
            {
              node2.IsSystemCheckType = (row["OWNERTYPE"] as string) == "S" || type == "S" || type == "O";
            }
            break;
          }
        // Fills the key sequence organization of a table loaded earlier; OFLOW is converted with
        // Convert.ToBoolean.
        case QueryInd.Checks_KeySeqs:
          {
            NodeId idParent = NodeId.Create(((String)row["TABSCHEMA"]).TrimEndDB2Name(), SQLObject.Schema, ((String)row["TABNAME"]).TrimEndDB2Name(), SQLObject.Table, null);
            var parent = (CNS2Table_UDB)oDBParent.FindNode(idParent);
            parent.KeySequenceOrganization.OverflowAllowed = Convert.ToBoolean(row["OFLOW"]);
            var sConstText = row["TEXT"].ToString();
            // Every match carrying colname, start and end groups adds one column with its start
            // and end integers; matches missing any group are skipped.
            foreach (Match m in _regexKeySeqParms.Matches(sConstText))
            {
              if (m.Groups["colname"].Success && m.Groups["start"].Success && m.Groups["end"].Success)
              {
                parent.KeySequenceOrganization.AddCol(m.Groups["colname"].Value,
                  Convert.ToInt32(m.Groups["start"].Value), Convert.ToInt32(m.Groups["end"].Value));
              }
            }
            break;
          }
        // TABTYPE chooses a table or nickname parent as for checks, and any other value throws
        // ArgumentException.
        case QueryInd.FKeys:
          {
            SQLObject iTableType;
            switch (((String)row["TABTYPE"]))
            {
              case "T": iTableType = SQLObject.Table; break;
              case "N": iTableType = SQLObject.Nickname; break;
              default:
                throw new ArgumentException(row["TABTYPE"] + " is wrong type of table");
            }
            NodeId nId2 = NodeId.Create(((String)row["TABSCHEMA"]).TrimEndDB2Name(), SQLObject.Schema, ((String)row["TABNAME"]).TrimEndDB2Name(), iTableType, ((String)row["CONSTNAME"]).TrimEndDB2Name(), SQLObject.ForeignKey, null);
            var node2 = (CNS2Constraint_UDB)oDBParent.CreateAddNode(nId2);
            // A null REFTABSCHEMA falls back to the constraint's own TABSCHEMA.
            node2.RefTable = NodeId.Create((row["REFTABSCHEMA"] as String).TrimEndDB2Name() ?? (((String)row["TABSCHEMA"]).TrimEndDB2Name()), SQLObject.Schema, ((String)row["REFTABNAME"]).TrimEndDB2Name(), SQLObject.Table, null);
            // DELETERULE 'C', 'N' and 'R' give cascade, set null and restrict; other codes leave
            // OnDelete unchanged.
            switch (((String)row["DELETERULE"])[0])
            {
              case 'C':
                node2.OnDelete = CNS2Constraint.DB2FKeyAction.CASCADE;
                break;
              case 'N':
                node2.OnDelete = CNS2Constraint.DB2FKeyAction.SET_NULL;
                break;
              case 'R':
                node2.OnDelete = CNS2Constraint.DB2FKeyAction.RESTRICT;
                break;
            }
            // Only UPDATERULE 'R' sets OnUpdate; any other value leaves it unchanged.
            if (((String)row["UPDATERULE"])[0] == 'R') node2.OnUpdate = CNS2Constraint.DB2FKeyAction.RESTRICT;
            node2.Enforced = ((String)row["ENFORCED"])[0] == 'Y';
            if (oDBParent.Connection.ServerVersion.Major >= 10)
            {
              // From server major 10 any TRUSTED value not starting with 'N' marks the key as
              // trusted.
              node2.Trusted = NotDBNullString(row["TRUSTED"])[0] != 'N';
            }
            node2.Optimized = ((String)row["ENABLEQUERYOPT"])[0] == 'Y';
            node2.Comments = NotDBNullAndEmptyString(row["REMARKS"]);
            break;
          }
        // Key and referenced columns are appended together in row order, keeping both lists
        // aligned by position; rows for a key not in the model are ignored.
        case QueryInd.FKeyColumns:
          {
            NodeId nId2 = NodeId.Create(((String)row["TABSCHEMA"]).TrimEndDB2Name(), SQLObject.Schema, ((String)row["TABNAME"]).TrimEndDB2Name(), SQLObject.Table, ((String)row["CONSTNAME"]).TrimEndDB2Name(), SQLObject.ForeignKey, null);
            var node2 = (CNS2Constraint_UDB)oDBParent.FindNode(nId2);
            if (node2 != null)
            {
              node2.KeyColumns.Add((String)row["COLNAME"]);
              node2.RefColumns.Add((String)row["REFCOLNAME"]);
            }
            break;
          }
        // Triggers are created per row and bound to the table named by TABSCHEMA and TABNAME.
        case QueryInd.Triggers:
          {
            NodeId nId2 = NodeId.Create(((String)row["TRIGSCHEMA"]).TrimEndDB2Name(), SQLObject.Schema, ((String)row["TRIGNAME"]).TrimEndDB2Name(), SQLObject.Trigger, null);
            var node2 = (CNS2Trigger_UDB)oDBParent.CreateAddNode(nId2);
            node2.FuncPath = (String)row["FUNC_PATH"];
            node2.Table = NodeId.Create(((String)row["TABSCHEMA"]).TrimEndDB2Name(), SQLObject.Schema, ((String)(row["TABNAME"])).TrimEndDB2Name(), SQLObject.Table, null);
            // TRIGTIME 'A', 'B' and 'I' give after, before and instead-of; any other value throws
            // ApplicationException.
            switch (((String)row["TRIGTIME"])[0])
            {
              case 'A':
                node2.Timing = CNS2Trigger.TimingInd.AFTER;
                break;
              case 'B':
                node2.Timing = CNS2Trigger.TimingInd.BEFORE;
                break;
              case 'I':
                node2.Timing = CNS2Trigger.TimingInd.INSTEAD_OF;
                break;
              default:
                throw new ApplicationException("Unknown trigger timing type: " + row["TRIGTIME"].ToString());
            }
            // 'I', 'D' and 'U' each add one event and then jump to the shared 'M' handling, while
            // 'M' itself adds no event; other codes throw.
            switch (((String)row["TRIGEVENT"])[0])
            {
              case 'I':
                node2.Events.Add(CNS2Trigger.EventInd.INSERT);
                goto case 'M';
              case 'D':
                node2.Events.Add(CNS2Trigger.EventInd.DELETE);
                goto case 'M';
              case 'U':
                node2.Events.Add(CNS2Trigger.EventInd.UPDATE);
                goto case 'M';
              case 'M':
                // The trimmed text and its length are kept so the body can later be cut from the
                // catalog text by length.
                String sText = ((String)row["TEXT"]).Trim();
                int iCatLen = sText.Length;
                node2.CatalogText = sText;
                TextsParser.ParseText(node2.ItemType, DBInd.DB2UDB, ref sText, out sText, node2);
                try
                {
                  // ToNode re-parses the catalog text as a trigger; when it returns a node, that
                  // node's Body replaces the remaining text, and any exception is swallowed so the
                  // ParseText result is used.
                  var comparisonTarget = node2.CatalogText.ToNode<CNS2Trigger_UDB>("");
                  if (comparisonTarget != null)
                  {
                    sText = comparisonTarget.Body;
                  }
                }
                catch
                {
                }
                // The body starts at the trimmed length minus the remaining length: with 100
                // trimmed characters and 60 left, the substring of TEXT starts at index 40, then
                // passes through FixText and Trim.
                node2.Body = TextsParser.FixText(((String)row["TEXT"]).Substring(iCatLen - sText.Length), node2.ItemType).Trim();
                // GRANULARITY 'R' means for each row and 'S' for each statement; any other value
                // throws ApplicationException.
                switch (((String)row["GRANULARITY"])[0])
                {
                  case 'R':
                    node2.ForEachStatement = false;
                    break;
                  case 'S':
                    node2.ForEachStatement = true;
                    break;
                  default:
                    throw new ApplicationException("Unknown trigger granularity type: " + row["GRANULARITY"].ToString());
                }
                node2.Qualifier = (((String)row["QUALIFIER"]).TrimEnd());
                node2.Invalid = !((((String)row["VALID"])[0]) == 'Y');
                node2.Comments = NotDBNullAndEmptyString(row["REMARKS"]);
                node2.CreateTime = (DateTime)row["CREATE_TIME"];
                if (oDBParent.Connection.ServerVersion.Major >= 10)
                {
                  node2.Secured = (String)row["SECURE"] == "Y";
                }
                break;
              default:
                throw new ApplicationException("Unknown trigger event type: " + row["TRIGEVENT"].ToString());
            }
            break;
          }
        // Index extensions are created per row; their TEXT passes through FixText before it is
        // stored.
        case QueryInd.IndexExtensions:
          {
            NodeId idNode = NodeId.Create(((String)row["IESCHEMA"]).TrimEndDB2Name(), SQLObject.Schema, ((String)row["IENAME"]).TrimEndDB2Name(), SQLObject.IndexExtension, null);
            var node = (CNS2IndexExtension_UDB)oDBParent.CreateAddNode(idNode);
            node.Text = TextsParser.FixText((string)row["TEXT"], node.ItemType);
            node.Comments = NotDBNullAndEmptyString(row["REMARKS"]);
            break;
          }
        // Transforms are found or created by type, and each row adds one group item to them.
        case QueryInd.Transforms:
          {
            NodeId idNode = NodeId.Create(((String)row["TYPESCHEMA"]).TrimEndDB2Name(), SQLObject.Schema, ((String)row["TYPENAME"]).TrimEndDB2Name(), SQLObject.Transform, null);
            var node = ((CNS2Transform_UDB)oDBParent.FindNode(idNode)) ??
              ((CNS2Transform_UDB)oDBParent.CreateAddNode(idNode));
            // TRANSFORMTYPE 'FROM SQL' sets From; the routine is a module procedure when
            // ROUTINETYPE starts with 'M' and a function otherwise, under the type's schema when
            // FUNCSCHEMA is null.
            node.Groups.Add(new CNS2Transform_UDB.TransformItem
            {
              Transform = node,
              GroupName = (String)row["GROUPNAME"],
              From = ((String)row["TRANSFORMTYPE"]) == "FROM SQL",
              Routine = NodeId.Create((row["FUNCSCHEMA"] as String).TrimEndDB2Name() ?? (idNode.Parent.Name),
                SQLObject.Schema, ((String)row["SPECIFICNAME"]).TrimEndDB2Name(),
                ((((String)row["ROUTINETYPE"])[0]) == 'M') ? SQLObject.ModuleProcedure : SQLObject.Function, null)
            });
            break;
          }
        // PL/SQL packages are created per row with their header and body source.
        case QueryInd.PlSqlPackage:
          {
            NodeId nodeId = NodeId.Create(((String)row["SCHEMA"]).TrimEndDB2Name(), SQLObject.Schema, ((String)row["NAME"]).TrimEndDB2Name(), SQLObject.PlSqlPackage, null);
            var node = (CNS2PlSqlPackage)oDBParent.CreateAddNode(nodeId);
            // The qualifier is the package's schema name taken from the id's Owner.
            node.Qualifier = nodeId.Owner;
            node.Specification = (String)row["SOURCEHEADER"];
            node.Body = (String)row["SOURCEBODY"];
            break;
          }
        // Masks and row permissions are created per row under their schema.
        case QueryInd.MasksPermissions:
          {
            // CONTROLTYPE 'C' creates a mask and any other value a permission; only masks then
            // take COLNAME.
            SQLObject iControlType = (NotDBNullString(row["CONTROLTYPE"]) == "C") ? SQLObject.Mask : SQLObject.Permission;
            CNS2MaskPermission node = (CNS2MaskPermission)oDBParent.CreateAddNode(
              NodeId.Create(((String)row["CONTROLSCHEMA"]).TrimEndDB2Name(), SQLObject.Schema, ((String)row["CONTROLNAME"]).TrimEndDB2Name(), iControlType, null)
              );

            (node as CNS2Mask).If(mask => mask.Column = NotDBNullString(row["COLNAME"]));

            // TABSCHEMA and TABNAME are read with 'as' casts before trimming.
            node.Table = NodeId.Create((row["TABSCHEMA"] as string).TrimEndDB2Name(), SQLObject.Schema, (row["TABNAME"] as string).TrimEndDB2Name(), SQLObject.Table, null);

            node.Alias = NotDBNullAndEmptyString(row["TABCORRELATION"]);
            node.Enable = NotDBNullString(row["ENABLE"]) == "Y";
            node.Comments = NotDBNullAndEmptyString(row["REMARKS"]);
            node.Experession = NotDBNullString(row["RULETEXT"]);
            // IMPLICIT equal to 'Y' sets Implicit; DBNull gives false.
            node.Implicit = "Y".Equals(row["IMPLICIT"]);
            // Single-line expressions have every run of three or more whitespace characters passed
            // to FormatMaskExpressionMatchEvaluator; expressions that contain a line break are
            // kept as written.
            if (node.Experession != null && node.Experession.IndexOf('\n') < 0)
            {
              var rxSpaces = new Regex(@"\s{3,}");
              node.Experession = rxSpaces.Replace(node.Experession, FormatMaskExpressionMatchEvaluator);
            }
            break;
          }
        // Database authorities are stored as one grant per grantee and grantor, with each
        // AddPermission receiving the catalog flag for that authority.
        case QueryInd.DBAuth:
          {
            var grantHolder = GetOrCreatePermission(oDBParent, (String)row["GRANTEE"], (string)row["GRANTEETYPE"]);
            // The grant target is the database itself, addressed by oDBParent.Name.
            var idSelf = NodeId.Create(oDBParent.Name, SQLObject.Database, null);
            var grant = grantHolder.AddGrant((String)row["GRANTOR"], idSelf);
            grant.AddPermission(DB2PermissionType.DBADMAUTH, (String)row["DBADMAUTH"]);
            grant.AddPermission(DB2PermissionType.CREATETABAUTH, (String)row["CREATETABAUTH"]);
            grant.AddPermission(DB2PermissionType.BINDADDAUTH, (String)row["BINDADDAUTH"]);
            grant.AddPermission(DB2PermissionType.CONNECTAUTH, (String)row["CONNECTAUTH"]);
            grant.AddPermission(DB2PermissionType.NOFENCEAUTH, (String)row["NOFENCEAUTH"]);
            grant.AddPermission(DB2PermissionType.IMPLSCHEMAAUTH, (String)row["IMPLSCHEMAAUTH"]);
            grant.AddPermission(DB2PermissionType.LOADAUTH, (String)row["LOADAUTH"]);
            grant.AddPermission(DB2PermissionType.EXTERNALROUTINEAUTH, (String)row["EXTERNALROUTINEAUTH"]);
            grant.AddPermission(DB2PermissionType.QUIESCECONNECTAUTH, (String)row["QUIESCECONNECTAUTH"]);
            // SECURITYADMAUTH is added from server major 9; the five administrative and access
            // authorities below it only from 9.7.
            if (oDBParent.Connection.ServerVersion.Major >= 9)
            {
              grant.AddPermission(DB2PermissionType.SECURITYADMAUTH, (String)row["SECURITYADMAUTH"]);
              if (Connection.ServerVersion.CompareTo(CNSVersion.V9_7) >= 0)
              {
                grant.AddPermission(DB2PermissionType.SQLADMAUTH, (String)row["SQLADMAUTH"]);
                grant.AddPermission(DB2PermissionType.WLMADMAUTH, (String)row["WLMADMAUTH"]);
                grant.AddPermission(DB2PermissionType.EXPLAINAUTH, (String)row["EXPLAINAUTH"]);
                grant.AddPermission(DB2PermissionType.DATAACCESSAUTH, (String)row["DATAACCESSAUTH"]);
                grant.AddPermission(DB2PermissionType.ACCESSCTRLAUTH, (String)row["ACCESSCTRLAUTH"]);
              }
            }
            break;
          }
        // Tablespace grants carry only USEAUTH, targeted at the trimmed tablespace name.
        case QueryInd.TBSpaceAuth:
          {
            var grantHolder = GetOrCreatePermission(oDBParent, (String)row["GRANTEE"], (String)row["GRANTEETYPE"]);
            var id = NodeId.Create(((String)row["TBSPACE"]).TrimEndDB2Name(), SQLObject.Tablespace, null);
            var grant = grantHolder.AddGrant(((String)row["GRANTOR"]).TrimEndDB2Name(), id);
            grant.AddPermission(DB2PermissionType.USEAUTH, (String)row["USEAUTH"]);
            break;
          }
        // Schema grants carry the create-in, alter-in and drop-in flags.
        case QueryInd.SchemaAuth:
          {
            var grantHolder = GetOrCreatePermission(oDBParent, (String)row["GRANTEE"], (String)row["GRANTEETYPE"]);
            var id = NodeId.Create(((String)row["SCHEMANAME"]).TrimEndDB2Name(), SQLObject.Schema, null);
            var grant = grantHolder.AddGrant(((String)row["GRANTOR"]).TrimEndDB2Name(), id);
            grant.AddPermission(DB2PermissionType.CREATEINAUTH, (String)row["CREATEINAUTH"]);
            grant.AddPermission(DB2PermissionType.ALTERINAUTH, (String)row["ALTERINAUTH"]);
            grant.AddPermission(DB2PermissionType.DROPINAUTH, (String)row["DROPINAUTH"]);
            break;
          }
        // Table grants carry eight privilege flags on the object whose type SwitchType derives
        // from TYPE.
        case QueryInd.TabAuth:
          {
            var grantHolder = GetOrCreatePermission(oDBParent, ((String)row["GRANTEE"]).TrimEndDB2Name(), ((String)row["GRANTEETYPE"]).TrimEndDB2Name());
            // A TYPE of 'G' is replaced by 'T' before SwitchType maps it, so both share one object
            // type.
            var iTableType = ((String)row["TYPE"])[0];
            if (iTableType == 'G') iTableType = 'T';
            var id = NodeId.Create((String)row["TABSCHEMA"], SQLObject.Schema, (String)row["TABNAME"], SwitchType(iTableType, DBInd.DB2UDB), null);
            var grant = grantHolder.AddGrant((String)row["GRANTOR"], id);
            grant.AddPermission(DB2PermissionType.CONTROLAUTH, (String)row["CONTROLAUTH"]);
            grant.AddPermission(DB2PermissionType.ALTERAUTH, (String)row["ALTERAUTH"]);
            grant.AddPermission(DB2PermissionType.DELETEAUTH, (String)row["DELETEAUTH"]);
            grant.AddPermission(DB2PermissionType.INDEXAUTH, (String)row["INDEXAUTH"]);
            grant.AddPermission(DB2PermissionType.INSERTAUTH, (String)row["INSERTAUTH"]);
            grant.AddPermission(DB2PermissionType.SELECTAUTH, (String)row["SELECTAUTH"]);
            grant.AddPermission(DB2PermissionType.REFAUTH, (String)row["REFAUTH"]);
            grant.AddPermission(DB2PermissionType.UPDATEAUTH, (String)row["UPDATEAUTH"]);
            break;
          }
        // Routine grants carry EXECUTEAUTH on the object type SwitchType derives from ROUTINETYPE.
        case QueryInd.RoutineAuth:
          {
            // Rows whose SPECIFICNAME is not a string, such as DBNull, are skipped.
            if (!(row["SPECIFICNAME"] is string)) break;
            var grantHolder = GetOrCreatePermission(oDBParent, (String)row["GRANTEE"], (String)row["GRANTEETYPE"]);
            var id = NodeId.Create(((String)row["SCHEMA"]).TrimEndDB2Name(), SQLObject.Schema, ((String)row["SPECIFICNAME"]).TrimEndDB2Name(), SwitchType(((String)row["ROUTINETYPE"])[0], DBInd.DB2UDB), null);
            var grant = grantHolder.AddGrant((String)row["GRANTOR"], id);
            grant.AddPermission(DB2PermissionType.EXECUTEAUTH, (String)row["EXECUTEAUTH"]);
            break;
          }
        // Column grants are stored on the table grant with the column name attached.
        case QueryInd.ColAuth:
          {
            var grantHolder = GetOrCreatePermission(oDBParent, (String)row["GRANTEE"], (String)row["GRANTEETYPE"]);
            var id = NodeId.Create(((String)row["TABSCHEMA"]).TrimEndDB2Name(), SQLObject.Schema, ((String)row["TABNAME"]).TrimEndDB2Name(), SQLObject.Table, null);
            var grant = grantHolder.AddGrant(((String)row["GRANTOR"]).TrimEndDB2Name(), id);
            // A GRANTABLE of 'N' is recorded as 'Y'; every other value passes through unchanged.
            string sGrantable = (String)row["GRANTABLE"];
            if (sGrantable == "N") sGrantable = "Y";
            // PRIVTYPE 'R' adds a references privilege and 'U' an update privilege; other codes
            // add nothing.
            switch (((String)row["PRIVTYPE"])[0])
            {
              case 'R':
                grant.AddPermission(DB2PermissionType.REFAUTH, ((String)row["COLNAME"]).TrimEndDB2Name(), sGrantable);
                break;
              case 'U':
                grant.AddPermission(DB2PermissionType.UPDATEAUTH, ((String)row["COLNAME"]).TrimEndDB2Name(), sGrantable);
                break;
            }
            break;
          }
        // Index grants carry only CONTROLAUTH.
        case QueryInd.IndexAuth:
          {
            var grantHolder = GetOrCreatePermission(oDBParent, (String)row["GRANTEE"], (String)row["GRANTEETYPE"]);
            var id = NodeId.Create(((String)row["INDSCHEMA"]).TrimEndDB2Name(), SQLObject.Schema, ((String)row["INDNAME"]).TrimEndDB2Name(), SQLObject.Index, null);
            var grant = grantHolder.AddGrant(((String)row["GRANTOR"]).TrimEndDB2Name(), id);
            grant.AddPermission(DB2PermissionType.CONTROLAUTH, (String)row["CONTROLAUTH"]);
            break;
          }
        // Sequence grants carry usage and alter flags.
        case QueryInd.SequenceAuth:
          {
            var grantHolder = GetOrCreatePermission(oDBParent, (String)row["GRANTEE"], (String)row["GRANTEETYPE"]);
            var id = NodeId.Create(((String)row["SEQSCHEMA"]).TrimEndDB2Name(), SQLObject.Schema, ((String)row["SEQNAME"]).TrimEndDB2Name(), SQLObject.Sequence, null);
            var grant = grantHolder.AddGrant(((String)row["GRANTOR"]).TrimEndDB2Name(), id);
            // The catalog's USAGEAUTH flag is stored under the USEAUTH permission type.
            grant.AddPermission(DB2PermissionType.USEAUTH, (String)row["USAGEAUTH"]);
            grant.AddPermission(DB2PermissionType.ALTERAUTH, (String)row["ALTERAUTH"]);
            break;
          }
        // Package grants carry control, bind and execute flags.
        case QueryInd.PackageAuth:
          {
            var grantHolder = GetOrCreatePermission(oDBParent, (String)row["GRANTEE"], (String)row["GRANTEETYPE"]);
            var id = NodeId.Create(((String)row["PKGSCHEMA"]).TrimEndDB2Name(), SQLObject.Schema, ((String)row["PKGNAME"]).TrimEndDB2Name(), SQLObject.Package, null);
            var grant = grantHolder.AddGrant(((String)row["GRANTOR"]).TrimEndDB2Name(), id);
            grant.AddPermission(DB2PermissionType.CONTROLAUTH, (String)row["CONTROLAUTH"]);
            grant.AddPermission(DB2PermissionType.BINDAUTH, (String)row["BINDAUTH"]);
            grant.AddPermission(DB2PermissionType.EXECUTEAUTH, (String)row["EXECUTEAUTH"]);
            break;
          }
        // Security label access is recorded as READ, WRITE or both, always with the value 'G'.
        case QueryInd.SecurityLabelAccess:
          {
            var grantHolder = GetOrCreatePermission(oDBParent, ((String)row["GRANTEE"]).TrimEndDB2Name(), ((String)row["GRANTEETYPE"]).TrimEndDB2Name());
            var id = NodeId.Create(((String)row["SECPOLICYNAME"]).TrimEndDB2Name(), SQLObject.SecurityPolicy, ((String)row["SECLABELNAME"]).TrimEndDB2Name(), SQLObject.SecurityLabel, null);
            var grant = grantHolder.AddGrant(((String)row["GRANTOR"]).TrimEndDB2Name(), id);
            // ACCESSTYPE 'B' adds both permissions, while 'R' and 'W' add one each; other values
            // add nothing.
            switch ((String)row["ACCESSTYPE"])
            {
              case "R":
                grant.AddPermission(DB2PermissionType.READ, "G");
                break;
              case "W":
                grant.AddPermission(DB2PermissionType.WRITE, "G");
                break;
              case "B":
                grant.AddPermission(DB2PermissionType.READ, "G");
                grant.AddPermission(DB2PermissionType.WRITE, "G");
                break;
            }
            break;
          }
        // Workload grants carry USAGEAUTH under USEAUTH, on the trimmed workload name.
        case QueryInd.WorkLoadAuth:
          {
            var grantHolder = GetOrCreatePermission(oDBParent, (string)row["GRANTEE"], (string)row["GRANTEETYPE"]);
            var id = NodeId.Create(((string)row["WORKLOADNAME"]).TrimEndDB2Name(), SQLObject.WorkLoad, null);
            var grant = grantHolder.AddGrant((string)row["GRANTOR"], id);
            grant.AddPermission(DB2PermissionType.USEAUTH, (string)row["USAGEAUTH"]);
          }
          break;
        // Role grants record only the ADMIN permission, on the trimmed role name.
        case QueryInd.RoleAuth:
          {
            var grantHolder = GetOrCreatePermission(oDBParent, ((String)row["GRANTEE"]).TrimEndDB2Name(), ((String)row["GRANTEETYPE"]).TrimEndDB2Name());
            var id = NodeId.Create(((String)row["ROLENAME"]).TrimEndDB2Name(), SQLObject.Role, null);
            var grant = grantHolder.AddGrant(((String)row["GRANTOR"]).TrimEndDB2Name(), id);
            // ADMIN 'Y' is recorded as "G", and anything else as "Y". The execute flag below
            // keeps its catalog value.
            string sAdmin = ((String)row["ADMIN"]) == "Y" ? "G" : "Y";
            grant.AddPermission(DB2PermissionType.ADMIN, sAdmin);
          }
          break;
        // Module grants carry EXECUTEAUTH with its catalog value.
        case QueryInd.ModuleAuth:
          {
            var grantHolder = GetOrCreatePermission(oDBParent, ((String)row["GRANTEE"]).TrimEndDB2Name(), ((String)row["GRANTEETYPE"]).TrimEndDB2Name());
            var id = NodeId.Create(((String)row["MODULESCHEMA"]).TrimEndDB2Name(), SQLObject.Schema, ((String)row["MODULENAME"]).TrimEndDB2Name(), SQLObject.Module, null);
            var grant = grantHolder.AddGrant(((String)row["GRANTOR"]).TrimEndDB2Name(), id);
            string sExecute = (String)row["EXECUTEAUTH"];
            grant.AddPermission(DB2PermissionType.EXECUTEAUTH, sExecute);
          }
          break;
        // Remote server grants hold the pass-through permission.
        case QueryInd.RemoteServerAuth:
          {
            var grantHolder = GetOrCreatePermission(oDBParent, ((String)row["GRANTEE"]).TrimEndDB2Name(), ((String)row["GRANTEETYPE"]).TrimEndDB2Name());
            var id = NodeId.Create(((String)row["SERVERNAME"]).TrimEndDB2Name(), SQLObject.Server, null);
            var grant = grantHolder.AddGrant(((String)row["GRANTOR"]).TrimEndDB2Name(), id);
            // AddPermission is called without a flag value for pass-through access.
            grant.AddPermission(DB2PermissionType.PASSTHRUAUTH);
          }
          break;
        // The trusted id is the grant holder and the surrogate id is the grant target.
        case QueryInd.SetSessionUserAuth:
          {
            var grantHolder = GetOrCreatePermission(oDBParent, ((String)row["TRUSTEDID"]).TrimEndDB2Name(), ((String)row["TRUSTEDIDTYPE"]).TrimEndDB2Name());
            // SURROGATEAUTHIDTYPE 'U' targets a user and any other value a group.
            var id = NodeId.Create(((String)row["SURROGATEAUTHID"]).TrimEndDB2Name(), (((String)row["SURROGATEAUTHIDTYPE"]) == "U" ? SQLObject.User : SQLObject.Group), null);
            var grant = grantHolder.AddGrant(((String)row["GRANTOR"]).TrimEndDB2Name(), id);
            grant.AddPermission(DB2PermissionType.SETSESSIONUSERAUTH);
          }
          break;
        // User mappings are found or created under their server, and each row adds one option.
        case QueryInd.UserOptions:
          {
            var idUserMappingObj = NodeId.Create(((String)row["SERVERNAME"]).TrimEndDB2Name(), SQLObject.Server, ((String)row["AUTHID"]).TrimEndDB2Name(), SQLObject.UserMapping, null);
            var oUserMapping = (CNS2UserMapping_UDB)(oDBParent.FindNode(idUserMappingObj) ??
              oDBParent.CreateAddNode(idUserMappingObj));
            // REMOTE_PASSWORD values are stored as an empty string; every other option keeps its
            // SETTING text.
            oUserMapping.Options.Add(row["OPTION"].ToString(), row["OPTION"].ToString() == "REMOTE_PASSWORD" ? String.Empty : row["SETTING"].ToString());
            break;
          }
        // Options of servers, wrappers, function mappings, tables, indexes and procedures share
        // this handling; the parent node must already exist or the case throws.
        case QueryInd.RServerOptions:
        case QueryInd.WrapOptions:
        case QueryInd.FnMappingOptions:
        case QueryInd.TabOptions:
        case QueryInd.IndexOptions:
        case QueryInd.ProcOptions:
          {
            // The first character of TYPE is mapped by SwitchType; wrappers, user mappings,
            // function mappings and servers are looked up by NAME alone, all other types by SCHEMA
            // and NAME.
            var iObjType = SwitchType(row["TYPE"].ToString()[0], DBInd.DB2UDB);
            CNS2Node parent;
            switch (iObjType)
            {
              case SQLObject.Wrapper:
              case SQLObject.UserMapping:
              case SQLObject.FunctionMapping:
                parent = (CNS2Node)oDBParent.FindNode(NodeId.Create(((String)row["NAME"]).TrimEndDB2Name(), iObjType, null)); break;
              case SQLObject.Server:
                parent = (CNS2Node)oDBParent.FindNode(NodeId.Create(((String)row["NAME"]).TrimEndDB2Name(), iObjType, null));
                var rp = (CNS2RServer_UDB)parent;
                // For servers, a non-empty REMARKS is also stored per option in OptionsRemarks.
                if (!String.IsNullOrEmpty(row["REMARKS"] as String))
                  rp.OptionsRemarks.Add((string)row["OPTION"], (string)row["REMARKS"]);
                break;
              default:
                parent = (CNS2Node)oDBParent.FindNode(NodeId.Create(((String)row["SCHEMA"]).TrimEndDB2Name(), SQLObject.Schema, ((String)row["NAME"]).TrimEndDB2Name(), iObjType, null));
                break;
            }
            if (parent == null)
            {
              throw new ApplicationException("Cannot find first level node.");
            }
            string sName = string.Empty;
            string sValue = string.Empty;
            // The null tests guard only against a null reference; a DBNull value becomes an empty
            // string through ToString.
            if (row["OPTION"] != null) sName = row["OPTION"].ToString();
            if (row["SETTING"] != null)
            {
              sValue = row["SETTING"].ToString();
              // A REMOTE_NAME wrapped in '(:1P ' and ' :2P)' is reduced to its middle and the
              // mapping is marked infix, e.g. '(:1P + :2P)' becomes '+'.
              if (sName == "REMOTE_NAME")
              {
                if (sValue.StartsWith("(:1P ") && sValue.EndsWith(" :2P)"))
                {
                  sValue = sValue.Substring(0, sValue.Length - 5).Substring(5);
                  ((CNS2FunctionMapping_UDB)parent).Infix = true;
                }
              }
            }
            parent.Options.Add(sName, sValue);
            break;
          }
        // Column and procedure parameter options attach to a second-level node found under its
        // parent.
        case QueryInd.ColOptions:
        case QueryInd.ProcParmOptions:
          {
            // PARENTTYPE is mapped by SwitchType, and the parent is looked up by schema and name
            // with that type.
            SQLObject iParentType = SwitchType(row["PARENTTYPE"].ToString()[0], DBInd.DB2UDB);
            var parent = (CNS2Node)oDBParent.FindNode(NodeId.Create(((String)row["PARENTSCHEMA"]).TrimEndDB2Name(), SQLObject.Schema, ((String)row["PARENTNAME"]).TrimEndDB2Name(), iParentType, null));

            CNS2Node node;
            // Table and nickname columns are looked up by the ID text; procedure parameters by
            // SeqNo equal to ID, where Single throws unless exactly one parameter matches; any
            // other parent type throws.
            switch (iParentType)
            {
              case SQLObject.Table:
              case SQLObject.Nickname:
                node = (CNS2Node)((ICNSNodeWithColumns)parent).Columns[row["ID"].ToString()];
                break;
              case SQLObject.Procedure:
                node = ((CNS2Routine_UDB)parent).Parameters.Cast<CNS2Parameter>().Single(p => p.SeqNo == Convert.ToInt32(row["ID"]));
                break;
              default:
                throw new ApplicationException("Unknown parent type.");
            }
            // A column lookup that returns null throws rather than dropping the option.
            if (node == null)
            {
              throw new ApplicationException("Cannot find second level node.");
            }
            string sName = string.Empty;
            string sValue = string.Empty;
            if (row["OPTION"] != null) sName = row["OPTION"].ToString();
            if (row["SETTING"] != null) sValue = row["SETTING"].ToString();
            node.Options.Add(sName, sValue);
          }
          break;
        // Any QueryInd value without a case throws ArgumentException naming indDT.
        default:
          throw new ArgumentException("Wrong parameter value: " + indDT.ToString(), "indDT");
      }
    }
  }
}
