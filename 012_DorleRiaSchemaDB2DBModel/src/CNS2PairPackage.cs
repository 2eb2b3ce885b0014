/*
 * Generates DB2 package scripts for a compared pair of package nodes. For LUW (UDB) targets it
 * builds a BIND command with its options and then a REBIND. For z/OS targets it builds one BIND or
 * REBIND PACKAGE statement; on alter, most options are written only when they differ from the
 * source. ScriptAlter chooses the path by RootManager.DBType, and for UDB it asks IsBindRequired
 * whether a full BIND is needed or a REBIND is enough. Drop and rebind scripts are also produced.
 * Each script method works on the caller's IScriptBuilder, and most of them call InitBuilder
 * before appending anything.
 */
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.PlInterfaces;

using System;
using System.Collections.Generic;
using System.Text;

using DorleRia.Schema.DB2.DBModel.Properties;
using static DorleRia.Schema.DB2.DBModel.CNS2Package_ZOS;
using DorleRia.Schema.Common.Pl;

namespace DorleRia.Schema.DB2.DBModel
{
    /// <summary>
    /// The pair holds up to two package nodes, NodeFirst and NodeSecond; the script direction picks
    /// which one is the target and which one is the source.
    /// </summary>
    public class CNS2PairPackage : CNS2TopPair
    {
        /// <summary>
        /// Backing field for ForceAlter. When true, ScriptAlter scripts a UDB package even if the
        /// compare status is EqualMatch.
        /// </summary>
        private bool m_bForceAlter;

        /// <summary>
        /// Takes whichever node exists, preferring the first. System-created packages get no script
        /// at all (null). Any other package goes down the full BIND path, so a create produces a
        /// BIND statement and, when the package has a name, a REBIND after it.
        /// </summary>
        protected override string ScriptCreate_UDB(IScriptBuilder iSB)
        {
            if (((CNS2Package)(NodeFirst ?? NodeSecond)).CreatedBySystem)
                return null;
            IScriptBuilder builder = ScriptCreateAlterUDB(iSB, true);
            return builder.BuiltScript;
        }

        /// <summary>
        /// Tags passed with each UDB fragment so the builder can tell clauses apart. The z/OS path
        /// uses only ConncurrentAccessResolution and Comments.
        /// </summary>
        private enum PkgBlock { _start,
            Header,
            Action,
            Apreuse,
            Blocking,
            Collection,
            ConncurrentAccessResolution,
            Clipkg,
            DateFormat,
            Degree,
            DynamicRul,
            ExplainMod,
            ExplainSnp,
            Federated,
            Federated_Asynchrony,
            FuncPath,
            Generic,
            Grant,
            InsertBuf,
            Isolation,
            Messages,
            Optprofile,
            Owner,
            Qualifier,
            Queryopt,
            SqlError,
            SqlWarn,
            Validate,
            Reopt,
            rnTrnsfrmGrp,
            Staticreadonly,
            TrnsfrmGrp,
            End,
            Comments,
            AlterHeader,
            Version,
            AlterApreuse,
            Resolve,
            AlterReopt,
            AlterEnd,
            _finish
        }
        /// <summary>
        /// Builds the LUW script in two independent parts. When bIsCreateRequest is true, it writes
        /// a BIND statement with every defined option, then the delimiter, a checkpoint, the
        /// comments and, outside SimpleScript, the permissions. After that, whenever PackageName is
        /// non-empty, it writes a REBIND statement. The same builder is returned, which may be
        /// empty.
        /// </summary>
        private IScriptBuilder ScriptCreateAlterUDB(IScriptBuilder iSB, bool bIsCreateRequest)
        {
            // If there is no target - do nothing
            iSB.InitBuilder();
            // The target is chosen by the builder's direction. A missing target returns the
            // builder just after InitBuilder, so the caller gets an empty script.
            CNS2Package_UDB packageTarget = (CNS2Package_UDB)GetTarget(iSB.Direction);
            if (packageTarget == null)
                return iSB;

            // SQL-bodied packages have no bind file to script. In SimpleScript mode only a
            // resource message is written and nothing else.
            if (packageTarget.IsSQL && iSB.GenerationMode == ScriptGenerationMode.SimpleScript)
            {
                iSB.Append(PLHelper.GetResString("Package_IsSQL_NoScript"));
                return iSB;
            }

            string sCreator = packageTarget.FullID.SchemaName;
            ICNSVersion serverVersion = ActualTargetServerVersion(iSB);

            // A non-blank BNDPath is trimmed, upper-cased and double-quoted; for example " app.bnd
            // " becomes "APP.BND" in quotes. Otherwise the trimmed package name gets a .BND
            // suffix, so "PKG1   " becomes PKG1.BND.
            string sPakageName = packageTarget.BNDPath != null &&
                packageTarget.BNDPath.Trim() != string.Empty ? "\"" + packageTarget.BNDPath.Trim().ToUpperInvariant() + "\""
                : packageTarget.PackageName.TrimEnd() + ".BND";
            string sComments = string.Empty;
            // The leading comment text is skipped in AllScripts mode, and SQL and non-SQL packages
            // use different resource strings.
            if (RootManager.ManageMode != ManageModeInd.AllScripts)
                sComments = PLHelper.GetResString(packageTarget.IsSQL ? "PackageUDB_SQL_Comment" : "PackageUDB_Comment");
            // The trace marker is empty for SQL packages. It is prepended only in CreateTarget
            // mode, as the branch below shows.
            string sDb2Trace = packageTarget.IsSQL ? string.Empty : "/*#CALL sqlabndx#*/\r\n";
            if (bIsCreateRequest) // If bindRequired = true - add the bind script, otherwise only rebind
            {
                if (iSB.GenerationMode == ScriptGenerationMode.CreateTarget)
                    iSB.Append(PkgBlock.Header, sComments + sDb2Trace + "BIND " + sPakageName + "\r\n");
                else
                    iSB.Append(PkgBlock.Header, sComments + "BIND " + sPakageName + "\r\n");

                // An undefined action writes no clause; otherwise ActionType supplies the whole
                // LUW action text.
                if (!packageTarget.ActionType.IsUndefined)
                    iSB.Append(PkgBlock.Action, "  " + packageTarget.ActionType.GetLUWActionStr() + "\r\n");

                if (packageTarget.RowBlocking != CNS2Package_UDB.PkgRowBlocking.Undefined)
                    iSB.Append(PkgBlock.Blocking, "  BLOCKING " + packageTarget.RowBlocking.ToString() + "\r\n");
                // Only values from 3 to 30 inclusive are written, so 2 or 31 produce no CLIPKG
                // clause.
                if (packageTarget.Clipkg >= 3 && packageTarget.Clipkg <= 30)
                    iSB.Append(PkgBlock.Clipkg, "  CLIPKG " + packageTarget.Clipkg.ToString() + "\r\n");
                // COLLECTION is written unconditionally, using the target's schema name.
                iSB.Append(PkgBlock.Collection, "  COLLECTION " + Quote(sCreator) + "\r\n");
                // DEF is the value that needs no DATETIME clause, so only other formats
                // are emitted.
                if (packageTarget.Datetime != CNS2Package_UDB.PkgDatetimeFormat.DEF)
                    iSB.Append(PkgBlock.DateFormat, "  DATETIME " + packageTarget.Datetime.ToString() + "\r\n");
                if (!String.IsNullOrEmpty(packageTarget.Degree))
                    iSB.Append(PkgBlock.Degree, "  DEGREE " + packageTarget.Degree + "\r\n");
                if (packageTarget.DynamicRules != DynamicRulesInd.Undefined)
                    iSB.Append(PkgBlock.DynamicRul, "  DYNAMICRULES " + packageTarget.DynamicRules.ToString() + "\r\n");
                if (packageTarget.ExplainMode != CNS2Package_UDB.PkgExplainMode.Undefined)
                {
                    // EXPLAIN ONLY is not supported in pre V9.7
                    if (packageTarget.ExplainMode != CNS2Package_UDB.PkgExplainMode.ONLY || (CNSVersion)serverVersion >= CNSVersion.V9_7)
                        iSB.Append(PkgBlock.ExplainMod, "  EXPLAIN " + packageTarget.ExplainMode.ToString() + "\r\n");
                }
                if (packageTarget.ExplainSnap != CNS2Package_UDB.PkgExplainMode.Undefined)
                    iSB.Append(PkgBlock.ExplainSnp, "  EXPLSNAP " + packageTarget.ExplainSnap.ToString() + "\r\n");
                // Federated is a nullable flag: null omits the clause, true writes YES and false
                // writes NO.
                if (packageTarget.Federated != null)
                    iSB.Append(PkgBlock.Federated, "  FEDERATED " + (packageTarget.Federated == true ? "YES" : "NO") + "\r\n");
                // Needs server V9.0 or later and a non-null value of at least -1. For example, 4
                // writes FEDERATED_ASYNCHRONY 4, while -2 writes nothing.
                if (serverVersion.CompareTo(CNSVersion.V9_0) >= 0 && packageTarget.FederatedAsynchrony != null && packageTarget.FederatedAsynchrony >= -1)
                    //if FederatedAsynchrony = -1 - use ANY
                    if (packageTarget.FederatedAsynchrony == -1)
                        iSB.Append(PkgBlock.Federated_Asynchrony, "  FEDERATED_ASYNCHRONY " + "ANY\r\n");
                    else iSB.Append(PkgBlock.Federated_Asynchrony, "  FEDERATED_ASYNCHRONY " + packageTarget.FederatedAsynchrony + "\r\n");
                if (packageTarget.FuncPath != null && packageTarget.FuncPath.Trim() != string.Empty)
                    iSB.Append(PkgBlock.FuncPath, "  FUNCPATH " + ConvertNamesInText(packageTarget.FuncPath, iSB.Direction, SQLObject.FUNCTION) + "\r\n");
                if (!String.IsNullOrEmpty(packageTarget.Generic))
                    iSB.Append(PkgBlock.Generic, "  GENERIC " + packageTarget.Generic + "\r\n");
                if (packageTarget.GrantType.Grant != GrantInd.Undefined)
                    iSB.Append(PkgBlock.Grant, "  " + packageTarget.GrantType.GetLUWGrantStr() + "\r\n");
                if (packageTarget.InsertBuffered != null)
                    iSB.Append(PkgBlock.InsertBuf, "  INSERT " + (packageTarget.InsertBuffered == true ? "BUF" : "DEF") + "\r\n");
                if (packageTarget.Isolation != IsolationInd.Undefined)
                    iSB.Append(PkgBlock.Isolation, "  ISOLATION " + packageTarget.Isolation.ToString() + "\r\n");
                if (!String.IsNullOrEmpty(packageTarget.Messages))
                    iSB.Append(PkgBlock.Messages, string.Format("  MESSAGES \"{0}\"\r\n", packageTarget.Messages));
                // OPTPROFILE is written only for V9.0 or later servers.
                if (serverVersion.CompareTo(CNSVersion.V9_0) >= 0 && !String.IsNullOrEmpty(packageTarget.Optprofile))
                    iSB.Append(PkgBlock.Optprofile, "  OPTPROFILE " + packageTarget.Optprofile + "\r\n");
                if (!String.IsNullOrEmpty(packageTarget.Owner))
                    iSB.Append(PkgBlock.Owner, "  OWNER " + Quote(packageTarget.Owner) + "\r\n");
                if (!String.IsNullOrEmpty(packageTarget.Qualifier))
                    iSB.Append(PkgBlock.Qualifier, "  QUALIFIER " + packageTarget.Qualifier + "\r\n");
                if (packageTarget.Queryopt != null)
                    iSB.Append(PkgBlock.Queryopt, "  QUERYOPT " + packageTarget.Queryopt.ToString() + "\r\n");
                if (packageTarget.ReoptOpt != CNS2Package_UDB.PkgReoptOpt.Undefined)
                    iSB.Append(PkgBlock.Reopt, "  REOPT " + packageTarget.ReoptOpt.ToString() + "\r\n");
                if (packageTarget.SqlError != CNS2Package.SQLErrorInd.Undefined)
                    iSB.Append(PkgBlock.SqlError, "  SQLERROR " + packageTarget.SqlError.ToString() + "\r\n");
                if (packageTarget.WarningsReturned != null)
                    iSB.Append(PkgBlock.SqlWarn, "  SQLWARN " + (packageTarget.WarningsReturned == true ? "YES" : "NO") + "\r\n");
                if (packageTarget.StaticReadonly != null)
                    iSB.Append(PkgBlock.Staticreadonly, "  STATICREADONLY " + (packageTarget.StaticReadonly == true ? "YES" : "NO") + "\r\n");
                if (packageTarget.Validate != CNS2Package_UDB.PkgValidationMode.Undefined)
                    iSB.Append(PkgBlock.Validate, "  VALIDATE " + packageTarget.Validate.ToString() + "\r\n");
                // Included in 9.7
                if ((CNSVersion)serverVersion >= CNSVersion.V9_7 && packageTarget.Apreuse != null)
                    iSB.Append(PkgBlock.Apreuse, "  APREUSE " + (packageTarget.Apreuse == true ? "YES" : "NO") + "\r\n");
                if ((CNSVersion)serverVersion >= CNSVersion.V9_7 && packageTarget.ConcurrAccessRes != CNS2Package.ConcurrentAccessResolution.Undefined)
                {
                    string concurrAccessRes = "";
                    // The enum names are turned into the multi-word LUW syntax, for example WAIT
                    // becomes WAIT FOR OUTCOME.
                    if (packageTarget.ConcurrAccessRes == CNS2Package.ConcurrentAccessResolution.USE_CURRENTLY_COMMITTED)
                        concurrAccessRes = "USE CURRENTLY COMMITTED";
                    else if (packageTarget.ConcurrAccessRes == CNS2Package.ConcurrentAccessResolution.WAIT)
                        concurrAccessRes = "WAIT FOR OUTCOME";
                    iSB.Append(PkgBlock.ConncurrentAccessResolution, "  CONCURRENTACCESSRESOLUTION " + concurrAccessRes + "\r\n");
                }
                // The line break is appended under its own tag before the clause. The TRANSFORM
                // GROUP text itself has no trailing newline, so the statement delimiter follows it
                // directly.
                if (!string.IsNullOrEmpty(packageTarget.TransformGroup))
                {
                    iSB.Append(PkgBlock.rnTrnsfrmGrp, "\r\n");
                    iSB.Append(PkgBlock.TrnsfrmGrp, "  TRANSFORM GROUP " + packageTarget.TransformGroup);
                }
                // The BIND statement is closed with the delimiter and checkpointed before any
                // comment text. The comments are printed from a copy of the builder's properties.
                iSB.Append(PkgBlock.End, StatementDelimiter);
                iSB.Checkpoint();
                IScriptBuilder propertiesToCopy = iSB.CopyProperties();
                iSB.Append(PkgBlock.Comments, PrintComment(propertiesToCopy));
                // Permissions are skipped in SimpleScript mode. In this branch the third argument
                // is always false, because bIsCreateRequest is true here.
                if (iSB.GenerationMode != ScriptGenerationMode.SimpleScript)
                    ScriptPermissions(iSB, true, !bIsCreateRequest);
            }// End of CreateRequest
            // This block runs for both create and alter requests, so a UDB create ends up with a
            // BIND followed by a REBIND of the same collection and package.
            if (!string.IsNullOrEmpty(packageTarget.PackageName))
            {
                iSB.Append(PkgBlock.AlterHeader, "REBIND " + Quote(sCreator) + "." + Quote(packageTarget.PackageName.TrimEnd()) + "\r\n");
                if (!string.IsNullOrEmpty(packageTarget.Version))
                    iSB.Append(PkgBlock.Version, "  VERSION " + Quote(packageTarget.Version.Trim()) + "\r\n");
                // Included in 9.7
                if (!bIsCreateRequest && (CNSVersion)serverVersion >= CNSVersion.V9_7 && packageTarget.Apreuse != null)
                    iSB.Append(PkgBlock.AlterApreuse, "  APREUSE " + (packageTarget.Apreuse == true ? "YES" : "NO") + "\r\n");
                // RESOLVE is written on every REBIND, whatever its value.
                iSB.Append(PkgBlock.Resolve, "  RESOLVE " + packageTarget.Resolve.ToString() + "\r\n");
                // REOPT is repeated on the REBIND only when no BIND statement was written above.
                if (!bIsCreateRequest && packageTarget.ReoptOpt != CNS2Package_UDB.PkgReoptOpt.Undefined)
                    iSB.Append(PkgBlock.AlterReopt, "  REOPT " + packageTarget.ReoptOpt.ToString() + "\r\n");
                iSB.Append(PkgBlock.AlterEnd, StatementDelimiter);
                iSB.Checkpoint();
            }
            return iSB;
        }

        /// <summary>
        /// Writes an ENABLE or DISABLE list of the environment ids whose Enabled flag matches
        /// bEnabled. It then writes the connection names of those environments only.
        /// </summary>
        public void ScriptConnections(System.Text.StringBuilder conection, CNS2Package_ZOS oPackageTarget, bool bEnabled)
        {
            // Connection lines are collected separately so they can follow the closing parenthesis
            // of the ENABLE or DISABLE list. For example, enabled environment 1 with connections A
            // and B plus enabled environment 2 with none give ENABLE (1, 2), then a line "1 (",
            // with A, and B on their own lines, followed by ")".
            System.Text.StringBuilder environments = new System.Text.StringBuilder();
            // When no environment matches, the list comes out as an empty pair of parentheses. The
            // z/OS caller checks IsEnvironmentsExists first to avoid this.
            conection.Append(string.Format("\r\n  {0} (", bEnabled ? "ENABLE" : "DISABLE"));
            bool bFirstPass = true;
            for (int pos = 0; pos < oPackageTarget.EnvironmentList.Count; pos++)
            {
                // Environments are visited in the positional order of the list's Values.
                DB2ZOSEnvironment env = oPackageTarget.EnvironmentList.Values[pos];
                if (env.Enabled == bEnabled)
                {
                    // Separators go before every matching id except the first, so ids are
                    // separated by commas.
                    if (bFirstPass)
                        bFirstPass = false;
                    else
                        conection.Append(", ");
                    conection.Append(env.Id.ToString());
                }
                if (env.Enabled == bEnabled && env.Connections.Count > 0)
                {
                    environments.Append("\r\n  " + env.Id.ToString() + " (");
                    for (int posConn = 0; posConn < env.Connections.Count; posConn++)
                    {
                        // With a single connection the name stays on the id's line, for example "1
                        // (A)". Several connections each start on a new, deeper-indented line.
                        if (env.Connections.Count > 1)
                            environments.Append("\r\n    ");
                        environments.Append(env.Connections[posConn]);
                        if (posConn < env.Connections.Count - 1)
                            environments.Append(",");
                    }
                    environments.Append(")");
                }
            }
            // Formatting with no arguments yields just the closing parenthesis.
            conection.Append(string.Format(")", new object[0]));
            conection.Append(environments.ToString());
        }

        /// <summary>
        /// Builds one z/OS statement: BIND PACKAGE when bIsCreateRequest is true, otherwise REBIND
        /// PACKAGE. A create writes every option whose value is defined. A rebind writes most
        /// options only when the target differs from the source. When both enabled and disabled
        /// environments exist, a second statement carrying the DISABLE list is appended after the
        /// first.
        /// </summary>
        private IScriptBuilder ScriptCreateAlterZOS(IScriptBuilder iSB, bool bIsCreateRequest)
        {
            iSB.InitBuilder();
            
            // If there is no target - do nothing
            CNS2Package_ZOS packageTarget = (CNS2Package_ZOS)GetTarget(iSB.Direction);
            // Every read of packageSource sits behind a "bIsCreateRequest ||" short-circuit or a
            // !bIsCreateRequest test, so a create works without a source.
            CNS2Package_ZOS packageSource = (CNS2Package_ZOS)GetSource(iSB.Direction);
            System.Text.StringBuilder envString = new System.Text.StringBuilder();
            bool bAddCommentedList = false;
            if (packageTarget == null)
                return iSB;
            
            // A DEPLOY bind skips the DEFER group and the large option blocks guarded by this
            // flag, leaving mostly FLAG and the trailing options.
            bool bIsBindToDEPLOY = packageTarget.Deploy != null;
            // A trigger package on create, with ExecuteBindTrigPackage turned off, produces only
            // an explanatory resource line and a delimiter, and the method stops.
            if (packageTarget.IsTriggerPkg && !RootManager.PLSettings.GetBoolean(PlOptionIdx.ExecuteBindTrigPackage) && bIsCreateRequest)
            {
                // It is pretty unusual occasion, so add comment line for consistance
                iSB.Append(PLHelper.GetResString("Package_CannotBindTrig", new object[] { packageTarget.Collection, packageTarget.Name }) + StatementDelimiter);
                return iSB;
            }
            if (packageTarget.IsTriggerPkg && bIsCreateRequest)
                iSB.Append(Resources.PackageZOS_TRG_Comment);
            // In the format, {1} adds RE for a rebind, {2} adds TRIGGER, {0} is the optional
            // location, the collection and, on rebind, the package name, and {3} adds the version
            // on rebind. For example, a create in collection COLL gives BIND PACKAGE (COLL). A
            // rebind of LOC, COLL, P with version V1 gives REBIND PACKAGE (LOC.COLL.P.(V1)).
            iSB.Append((string.Format("{1}BIND {2}PACKAGE ({0}{3})", new object[]
            {
                ((string.IsNullOrEmpty(packageTarget.Location) ? string.Empty : (packageTarget.Location + ".")) + packageTarget.Collection + (bIsCreateRequest? string.Empty : ("." + packageTarget.PackageName))),
                (bIsCreateRequest ? string.Empty : "RE"),
                (packageTarget.IsTriggerPkg ? "TRIGGER " : ""),
                (((!bIsCreateRequest) && (packageTarget.Version != null) && (!string.IsNullOrEmpty(packageTarget.Version.Trim()))) ? (".(" + packageTarget.Version + ")") : string.Empty)
            })));
            // Trigger packages skip OWNER, QUALIFIER, the environment lists, COPY, DEPLOY, MEMBER,
            // LIBRARY, DEFER and ACTION.
            if (!packageTarget.IsTriggerPkg)
            {
                if ((bIsCreateRequest || packageTarget.Owner != packageSource.Owner) && (!string.IsNullOrEmpty(packageTarget.Owner)))
                    iSB.Append(string.Format("\r\n  OWNER ({0})", packageTarget.Owner));
                if ((bIsCreateRequest || (packageTarget.Qualifier != packageSource.Qualifier)) && (!string.IsNullOrEmpty(packageTarget.Qualifier)))
                    iSB.Append(string.Format("\r\n  QUALIFIER ({0})", packageTarget.Qualifier));
                // ENABLE (*) takes precedence. The explicit environment lists are used only when
                // EnableAll is false (or unchanged on rebind), the list differs or this is a
                // create, and the list has entries.
                if (packageTarget.EnableAll && (bIsCreateRequest || packageTarget.EnableAll != packageSource.EnableAll))
                    iSB.Append(string.Format("\r\n  ENABLE (*)", new object[] { }));
                else if ((bIsCreateRequest || !packageTarget.IsEnvironmentListEqual(packageSource.EnvironmentList)) && packageTarget.EnvironmentList.Count > 0)
                {
                    // When enabled environments exist, the ENABLE list goes inline. The DISABLE
                    // list is then kept in envString and written later as its own statement,
                    // because bAddCommentedList is set.
                    if (packageTarget.IsEnvironmentsExists(true))
                    {
                        System.Text.StringBuilder connEnables = new System.Text.StringBuilder();
                        this.ScriptConnections(connEnables, packageTarget, true);
                        bAddCommentedList = true;
                        iSB.Append(connEnables.ToString());
                    }
                    if (packageTarget.IsEnvironmentsExists(false))
                    {
                        ScriptConnections(envString, packageTarget, false);
                        // With no enabled environments, the DISABLE list goes inline instead, and
                        // no second statement is produced.
                        if (!bAddCommentedList)
                            iSB.Append(envString.ToString());
                    }
                }
                if (bIsCreateRequest)
                {
                    // The source clauses are alternatives in order of precedence: COPY, then
                    // DEPLOY, then MEMBER and LIBRARY. For example, a copy of COLL.P with options
                    // None and an empty COPYVER writes COPY(COLL.P).
                    if (packageTarget.Copy != null)
                        iSB.Append(string.Format("\r\n  COPY({0}{1}{2}", (packageTarget.Copy.Collection + "." + packageTarget.Copy.Name + ")"), 
                            (packageTarget.Copy.COPYVER != string.Empty ? string.Format(" COPYVER({0})", packageTarget.Copy.COPYVER) : string.Empty), 
                            (packageTarget.Copy.Optons != CopyId.CopyOptonsInd.None ? string.Format(" OPTIONS({0})", packageTarget.Copy.Optons) : string.Empty)));
                    else if (packageTarget.Deploy != null)
                        iSB.Append(string.Format("\r\n  DEPLOY({0}) COPYVER({1})", packageTarget.Deploy.Collection + "." + packageTarget.Deploy.Name, packageTarget.Deploy.COPYVER));
                    else
                    {
                        if (!string.IsNullOrEmpty(packageTarget.PackageName) && packageTarget.Copy == null)
                            iSB.Append(string.Format("\r\n  MEMBER ({0})", packageTarget.PackageName));
                        
                        if (!string.IsNullOrEmpty(packageTarget.Library))
                            iSB.Append(string.Format("\r\n  LIBRARY ('{0}')", packageTarget.Library.Replace("'", "''")));
                    }
                }
                if (!bIsBindToDEPLOY)
                {
                    if (bIsCreateRequest || packageTarget.DeferedPrep != packageSource.DeferedPrep)
                    {
                        // INHERITFROMPLAN is written as DEFER (INHERITFROMPLAN) and NO writes
                        // nothing. Any other value is written as its enum name followed by
                        // (PREPARE).
                        if (packageTarget.DeferedPrep == DB2ZOSEnvironment.DeferPrepareInd.INHERITFROMPLAN)
                            iSB.Append("\r\n  DEFER (INHERITFROMPLAN)");
                        else if (packageTarget.DeferedPrep != DB2ZOSEnvironment.DeferPrepareInd.NO)
                            iSB.Append(string.Format("\r\n  {0} (PREPARE)", packageTarget.DeferedPrep));
                    }
                }
                if (bIsCreateRequest)
                    iSB.Append(string.Format("\r\n  ACTION ({0}", packageTarget.ActionType.IsActionAdd.Value ? "ADD)" : "REPLACE)" + string.Format("{0}", packageTarget.ActionType.RPLVER != string.Empty ? " REPLVER(" + packageTarget.ActionType.RPLVER + ")" : string.Empty)));
            }
            if (!bIsBindToDEPLOY)
            {
                // Undefined and NO write nothing. Other values are written on both create and
                // rebind, without any comparison to the source.
                if (packageTarget.APCompare != CNS2Package.AccessPathCompare.Undefined && packageTarget.APCompare != CNS2Package.AccessPathCompare.NO)
                    iSB.Append(string.Format("\r\n  APCOMPARE ({0})", packageTarget.APCompare.ToString()));
                if (!bIsCreateRequest && !packageTarget.APRetainDup) // Because default=YES
                    iSB.Append(string.Format("\r\n  APRETAINDUP (NO)", new object[] { }));
                // APREUSE is left out for Undefined and NONE, again with no source comparison.
                if (packageTarget.APReuse != CNS2Package.AccessPathReuse.Undefined && packageTarget.APReuse != CNS2Package.AccessPathReuse.NONE)
                    iSB.Append(string.Format("\r\n  APREUSE ({0})", packageTarget.APReuse.ToString()));
                if (bIsCreateRequest || packageTarget.CurrentData != packageSource.CurrentData)
                    iSB.Append(string.Format("\r\n  CURRENTDATA ({0})", packageTarget.CurrentData ? "YES" : "NO"));
                if (!packageTarget.IsTriggerPkg)
                {
                    if (bIsCreateRequest || packageTarget.DBProtocolDRDA != packageSource.DBProtocolDRDA)
                        if (packageTarget.DBProtocolDRDA != DB2ZOSEnvironment.DBProtocolInd.Undefined)
                            iSB.Append(string.Format("\r\n  DBPROTOCOL ({0})", packageTarget.DBProtocolDRDA));
                    // Degree is a single character: a space means no clause, 'A' writes ANY and
                    // any other character writes 1.
                    if (bIsCreateRequest || packageTarget.Degree != packageSource.Degree)
                        if (packageTarget.Degree != ' ')
                            iSB.Append(string.Format("\r\n  DEGREE ({0})", packageTarget.Degree == 'A' ? "ANY" : "1"));
                    if (bIsCreateRequest || packageTarget.DynamicRules != packageSource.DynamicRules)
                        if (packageTarget.DynamicRules != DynamicRulesInd.Undefined)
                            iSB.Append(string.Format("\r\n  DYNAMICRULES ({0})", packageTarget.DynamicRules));
                    // When the encoding is undefined, a CCSID change alone also counts as a
                    // difference. With the SimpleZOSPackageCompare option on, no ENCODING clause
                    // is written at all. A CCSID of 0 writes nothing.
                    if (bIsCreateRequest || packageTarget.Encoding != packageSource.Encoding || packageTarget.Encoding == DB2EncodingInd.Undefined && packageTarget.CCSID != packageSource.CCSID)
                        if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.SimpleZOSPackageCompare))
                        {
                            if (packageTarget.Encoding != DB2EncodingInd.Undefined)
                                iSB.Append(string.Format("\r\n  ENCODING ({0})", packageTarget.Encoding));
                            else if (packageTarget.CCSID != 0)
                                 iSB.Append(string.Format("\r\n  ENCODING ({0})", packageTarget.CCSID));
                        }
                }
                // According to manual, has no default value so alwais need include
                if (bIsCreateRequest || packageTarget.Explained != packageSource.Explained)
                    iSB.Append(string.Format("\r\n  EXPLAIN ({0})", packageTarget.Explained));
                if (!packageTarget.IsTriggerPkg)
                {
                    if (bIsCreateRequest || packageTarget.ExtendedIndicator != packageSource.ExtendedIndicator)
                        iSB.Append(string.Format("\r\n  EXTENDEDINDICATOR ({0})", packageTarget.ExtendedIndicator ? "YES" : "NO"));
                }
            }
            if (bIsCreateRequest || packageTarget.BINDMessageFlag != packageSource.BINDMessageFlag)
                if (packageTarget.BINDMessageFlag != BINDMessageFlagInd.Undefined)
                    iSB.Append(string.Format("\r\n  FLAG ({0})", packageTarget.BINDMessageFlag));
            if (!bIsBindToDEPLOY)
            {
                if (bIsCreateRequest || packageTarget.ImmediateWrite != packageSource.ImmediateWrite)
                    if (packageTarget.ImmediateWrite != ImmedWriteInd.NO)
                        iSB.Append(string.Format("\r\n  IMMEDWRITE ({0})", packageTarget.ImmediateWrite));
                if (bIsCreateRequest || packageTarget.Isolation != packageSource.Isolation)
                    if (packageTarget.Isolation != IsolationInd.Undefined)
                        iSB.Append(string.Format("\r\n  ISOLATION ({0})", packageTarget.Isolation));
                if (!packageTarget.IsTriggerPkg)
                {
                    if (bIsCreateRequest || packageTarget.KeepDynamic != packageSource.KeepDynamic)
                        iSB.Append(string.Format("\r\n  KEEPDYNAMIC ({0})", packageTarget.KeepDynamic ? "YES" : "NO"));
                    if (bIsCreateRequest || packageTarget.Reopt != packageSource.Reopt)
                        iSB.Append(string.Format("\r\n  REOPT ({0})", packageTarget.Reopt));
                    // On create, OPTHINT is written only for a non-blank hint. On rebind it is
                    // written whenever the hint changed, and a null or empty target hint is sent
                    // as a single space so that the hint is cleared. Single quotes are doubled.
                    if ((bIsCreateRequest && !string.IsNullOrEmpty(packageTarget.OptHint) && !string.IsNullOrEmpty(packageTarget.OptHint.TrimEnd())) || (!bIsCreateRequest && packageSource.OptHint != packageTarget.OptHint))
                        iSB.Append(string.Format("\r\n  OPTHINT ('{0}')", string.IsNullOrEmpty(packageTarget.OptHint)? " " : packageTarget.OptHint.Replace("'", "''")));
                    if (bIsCreateRequest || packageTarget.FuncPath != packageSource.FuncPath)
                        if (!string.IsNullOrEmpty(packageTarget.FuncPath))
                            iSB.Append(string.Format("\r\n  PATH ({0})", packageTarget.FuncPath));
                    // PATHDEFAULT is written only on a rebind where the flag turns on.
                    if (!bIsCreateRequest && packageSource.PathDefault != packageTarget.PathDefault && packageTarget.PathDefault)
                        iSB.Append("\r\n  PATHDEFAULT ");
                    // The exception is thrown whenever a rebind target has PathDefault set
                    // together with a non-empty FuncPath, even if PATH itself was not written
                    // because the path was unchanged.
                    if (!bIsCreateRequest && packageTarget.PathDefault && !string.IsNullOrEmpty(packageTarget.FuncPath))
                        throw new ArgumentException("The PATHDEFAULT keyword is mutually exclusive with the PATH keyword. Do not specify both keywords in the same REBIND command.", "PATHDEFAULT");
                }
                if (bIsCreateRequest || packageTarget.ReleaseAtCommit != packageSource.ReleaseAtCommit)
                    if (packageTarget.ReleaseAtCommit != DB2ZOSEnvironment.ReleaseInd.Undefined)
                        iSB.Append(string.Format("\r\n  RELEASE ({0})", packageTarget.ReleaseAtCommit));
                if (!packageTarget.IsTriggerPkg)
                {
                    // Rounding is written only on create and only when it is not Rounding.NULL.
                    // Its keyword comes from XlatePackageRounding.
                    if (bIsCreateRequest && packageTarget.Roundings != Rounding.NULL)
                        iSB.Append(string.Format("\r\n  ROUNDING ({0})", XlatePackageRounding(packageTarget.Roundings)));
                    // SQLERROR appears only in the create statement, whatever its value.
                    if (bIsCreateRequest)
                        iSB.Append(string.Format("\r\n  SQLERROR ({0})", packageTarget.SqlError));
                    if (bIsCreateRequest || packageTarget.ValidateOnBind != packageSource.ValidateOnBind)
                        iSB.Append(string.Format("\r\n  VALIDATE ({0})", packageTarget.ValidateOnBind ? "BIND" : "RUN"));
                }
            }

            // PlanMgmt is a single character used only on rebind: a space means no clause, 'O'
            // writes OFF, 'B' writes BASIC and any other character writes EXTENDED.
            if (!bIsCreateRequest && packageTarget.PlanMgmt != ' ')
            {
                if (packageTarget.PlanMgmt == 'O')
                    iSB.Append(string.Format("\r\n  PLANMGMT ({0})", "OFF"));
                else
                    iSB.Append(string.Format("\r\n  PLANMGMT ({0})", packageTarget.PlanMgmt == 'B' ? "BASIC" : "EXTENDED"));
            }

            // A Switch of 'O' writes ORIGINAL and any other non-space character writes PREVIOUS.
            if (!bIsCreateRequest && packageTarget.Switch != ' ')
                iSB.Append(string.Format("\r\n  SWITCH ({0})", packageTarget.Switch == 'O' ? "ORIGINAL" : "PREVIOUS"));

            if (bIsCreateRequest || packageTarget.ConcurrAccessRes != packageSource.ConcurrAccessRes)
            {
                if (packageTarget.ConcurrAccessRes != CNS2Package.ConcurrentAccessResolution.Undefined)
                {
                    // z/OS spells these values as single parenthesised words, unlike the
                    // multi-word LUW form.
                    string concurrAccessRes = "";
                    if (packageTarget.ConcurrAccessRes == CNS2Package.ConcurrentAccessResolution.USE_CURRENTLY_COMMITTED)
                        concurrAccessRes = "(USECURRENTLYCOMMITTED)";
                    else if (packageTarget.ConcurrAccessRes == CNS2Package.ConcurrentAccessResolution.WAIT)
                        concurrAccessRes = "(WAITFOROUTCOME)";
                    iSB.Append(PkgBlock.ConncurrentAccessResolution, "\r\n  CONCURRENTACCESSRESOLUTION " + concurrAccessRes);
                }
            }

            if (bIsCreateRequest || packageTarget.ApplicationCompatibility != packageSource.ApplicationCompatibility)
                if (packageTarget.ApplicationCompatibility != ApplicationCompatibilityInd.Undefined)
                    iSB.Append(string.Format("\r\n  APPLCOMPAT ({0})", packageTarget.ApplicationCompatibility));

            // SYSTIMESENSITIVE, ARCHIVESENSITIVE, BUSTIMESENSITIVE, DESCSTAT added in ver 11
            if (packageTarget.Connection.ServerVersion.Major >= 11)
            {
                if (bIsCreateRequest || packageTarget.ArchTimeSensitive != packageSource.ArchTimeSensitive)
                    iSB.Append(string.Format("\r\n  ARCHIVESENSITIVE ({0})", packageTarget.ArchTimeSensitive ? "YES" : "NO"));
                if (bIsCreateRequest || packageTarget.BusTimeSensitive != packageSource.BusTimeSensitive)
                    iSB.Append(string.Format("\r\n  BUSTIMESENSITIVE ({0})", packageTarget.BusTimeSensitive ? "YES" : "NO"));
                if (bIsCreateRequest || packageTarget.SysTimeSensitive != packageSource.SysTimeSensitive)
                    iSB.Append(string.Format("\r\n  SYSTIMESENSITIVE ({0})", packageTarget.SysTimeSensitive ? "YES" : "NO"));
                if (bIsCreateRequest || packageTarget.DescStat != packageSource.DescStat)
                    iSB.Append(string.Format("\r\n  DESCSTAT ({0})", packageTarget.DescStat ? "YES" : "NO"));
            }
            // CONCENTRATESTMT added in ver 12
            if (packageTarget.Connection.ServerVersion.Major >= 12)
            {
                if (bIsCreateRequest || packageTarget.ConcStmt != packageSource.ConcStmt)
                    iSB.Append(string.Format("\r\n  CONCENTRATESTMT ({0})", packageTarget.ConcStmt ? "YES" : "NO"));
            }

            // The delimiter closes the main statement. The optional second statement follows it.
            iSB.Append(StatementDelimiter);

            // The second statement carries the DISABLE list held back earlier. Unlike the first
            // statement, it always names collection.package, and its version is added only as
            // trailing "--  ver:" text.
            if (envString.Length > 0 & bAddCommentedList)
            {
                iSB.Append(string.Format("{1}BIND {2}PACKAGE ({0})", 
                    ((string.IsNullOrEmpty(packageTarget.Location) ? string.Empty : (packageTarget.Location + ".")) + packageTarget.Collection + "." + packageTarget.PackageName),
                    (bIsCreateRequest ? string.Empty : "RE"),
                    (packageTarget.IsTriggerPkg ? "TRIGGER " : "")));
                if (!string.IsNullOrWhiteSpace(packageTarget.Version))
                    iSB.Append(string.Format(" --  ver:{0}", packageTarget.Version.ToString()));
                iSB.Append(envString.ToString());
                iSB.Append(StatementDelimiter);
            }
            // The checkpoint covers all statements built above. Comments and permissions follow
            // only for a create.
            iSB.Checkpoint();
            if (bIsCreateRequest)
            {
                IScriptBuilder propertiesToCopy = iSB.CopyProperties();
                iSB.Append(PkgBlock.Comments, PrintComment(propertiesToCopy));
                if (iSB.GenerationMode != ScriptGenerationMode.SimpleScript)
                    ScriptPermissions(iSB, true, !bIsCreateRequest);
            }
            return iSB;
        }

        /// <summary>
        /// Maps each rounding mode to its keyword with the underscore removed, so HALF_EVEN becomes
        /// HALFEVEN. Any value without a case, Rounding.NULL included, returns an empty string.
        /// </summary>
        public static string XlatePackageRounding(Rounding pkgRounding)
        {
            switch (pkgRounding)
            {
                case Rounding.CEILING: return "CEILING";
                case Rounding.DOWN: return "DOWN";
                case Rounding.FLOOR: return "FLOOR";
                case Rounding.HALF_DOWN: return "HALFDOWN";
                case Rounding.HALF_EVEN: return "HALFEVEN";
                case Rounding.HALF_UP: return "HALFUP";
                case Rounding.UP: return "UP";
                default: return string.Empty;
            }
        }

        protected override string ScriptCreate_ZOS(IScriptBuilder iSB)
        {
            // Unlike the UDB create, there is no CreatedBySystem check here. Trigger packages are
            // handled inside ScriptCreateAlterZOS.
            IScriptBuilder builder = ScriptCreateAlterZOS(iSB, true);
            return builder.BuiltScript;
        }
        // Determine bind need or only alter
        private bool IsBindRequired()
        {
            // Returns true when either node is missing, when the function paths differ by
            // TextsCompare, or when Owner, Qualifier, DynamicRules or SqlError differ. For two UDB
            // nodes, a difference in any of the listed LUW options also returns true. A false
            // result makes ScriptCreateAlterUDB write only the REBIND.
            if (NodeFirst == null)
                return true;
            if (NodeSecond == null)
                return true;

            CNS2Package nodeFirst = (CNS2Package)NodeFirst;
            CNS2Package nodeSecond = (CNS2Package)NodeSecond;
            if (!TextsCompare(nodeFirst.FuncPath, nodeSecond.FuncPath))
                return true;
            if (nodeFirst.Owner != nodeSecond.Owner || nodeFirst.Qualifier != nodeSecond.Qualifier || nodeFirst.DynamicRules != nodeSecond.DynamicRules
                || nodeFirst.SqlError != nodeSecond.SqlError)
                return true;
            // For pair types other than BothUDB, only the shared fields above are compared.
            switch (PairServType)
            {
                case CNSPair.PairServerTypeInd.BothUDB:
                    CNS2Package_UDB nodeFirstUDB = (CNS2Package_UDB)NodeFirst;
                    CNS2Package_UDB nodeSecondUDB = (CNS2Package_UDB)NodeSecond;
                    if (nodeFirstUDB.RowBlocking != nodeSecondUDB.RowBlocking
                        || nodeFirstUDB.Datetime != nodeSecondUDB.Datetime
                        || nodeFirstUDB.Degree != nodeSecondUDB.Degree
                        || nodeFirstUDB.ExplainMode != nodeSecondUDB.ExplainMode
                        || nodeFirstUDB.ExplainSnap != nodeSecondUDB.ExplainSnap
                        || nodeFirstUDB.Federated != nodeSecondUDB.Federated
                        || nodeFirstUDB.Isolation != nodeSecondUDB.Isolation
                        || nodeFirstUDB.Queryopt != nodeSecondUDB.Queryopt
                        || nodeFirstUDB.WarningsReturned != nodeSecondUDB.WarningsReturned
                        || nodeFirstUDB.InsertBuffered != nodeSecondUDB.InsertBuffered
                        || nodeFirstUDB.Validate != nodeSecondUDB.Validate
                        || nodeFirstUDB.TransformGroup != nodeSecondUDB.TransformGroup
                        || nodeFirstUDB.Clipkg != nodeSecondUDB.Clipkg
                        || nodeFirstUDB.FederatedAsynchrony != nodeSecondUDB.FederatedAsynchrony
                        || nodeFirstUDB.Generic != nodeSecondUDB.Generic
                        || nodeFirstUDB.Messages != nodeSecondUDB.Messages
                        || nodeFirstUDB.Optprofile != nodeSecondUDB.Optprofile
                        || nodeFirstUDB.StaticReadonly != nodeSecondUDB.StaticReadonly
                        || nodeFirstUDB.ConcurrAccessRes != nodeSecondUDB.ConcurrAccessRes )
                        return true;

                    break;
            }

            return false;
        }

        /// <summary>
        /// Drop scripts are built from the source side. System-created UDB packages produce
        /// nothing. System-created z/OS packages produce only a message that they cannot be
        /// dropped, followed by a blank line. Any other package produces DROP PACKAGE
        /// schema.package, plus VERSION when a version is set, for example DROP PACKAGE "S"."P"
        /// VERSION "V1".
        /// </summary>
        public override string ScriptDrop(IScriptBuilder iSB)
        {
            iSB.InitBuilder();

            CNS2Package oPackageSource = (CNS2Package)GetSource(iSB.Direction);
            if (oPackageSource == null)
                return string.Empty;
            if (oPackageSource.CreatedBySystem)
            {
                if (oPackageSource.DBType == DBInd.UDB)
                    return string.Empty; // UDB packages taken care of by constraints
                else if (oPackageSource.DBType == DBInd.ZOS)
                {
                    iSB.AppendFormat(null, Resources.Package_CannotDropTrig, Quote(((CNS2Package_ZOS)oPackageSource).Collection), oPackageSource.NameQuoted);
                    iSB.Append("\r\n\r\n");
                    return iSB.BuiltScript;
                }
            }
            // The parent object's name is used as the schema or collection qualifier.
            string sPackageFullname = Quote(((INamedObject)oPackageSource.Parent).Name) + "." + Quote(oPackageSource.PackageName);

            iSB.AppendFormat(null, "DROP PACKAGE {0}", sPackageFullname);
            if(!string.IsNullOrEmpty(oPackageSource.Version))
                iSB.AppendFormat(null, " VERSION {0}", Quote(oPackageSource.Version.TrimEnd()));
            iSB.Append(StatementDelimiter);
            return iSB.BuiltScript;
        }

        /// <summary>
        /// Uses whichever node exists, preferring the first. Unlike the other script methods it
        /// does not call InitBuilder first.
        /// </summary>
        public override string ScriptRebind(IScriptBuilder iSB)
        {
            CNS2Package oPackage = (CNS2Package)(this.NodeFirst ?? this.NodeSecond);
            string oPackageName;
            if (oPackage.DBType == DBInd.ZOS)
            {
                var serverForExecute = RootManager.ServerForExecute;
                // The version check reads RootManager.ServerForExecute, not the package's own
                // connection. On version 9 or later, names are unquoted and the version is
                // included, for example (COLL.P.(V1)). Older servers get quoted names in
                // parentheses without a version.
                if (serverForExecute.Connection.ServerVersion.Major >= 9)  // ver9 added VERSION and LOCATION to rebind command
                {
                    oPackageName = "(" + ((INamedObject)oPackage.Parent).Name + "." + oPackage.Name;
                    if(!string.IsNullOrWhiteSpace(oPackage.Version))
                        oPackageName += ".(" + oPackage.Version + ")";
                    oPackageName += ")";
                }
                else
                    oPackageName = "(" + Quote(((INamedObject)oPackage.Parent).Name) + "." + Quote(oPackage.Name) + ")"; 
            }
            else
                oPackageName = Quote(((INamedObject)oPackage.Parent).Name) + "." + Quote(oPackage.Name);
            // For UDB the name stays quoted without parentheses, for example REBIND PACKAGE
            // "S"."P".
            iSB.AppendFormat(null, "REBIND PACKAGE {0}", oPackageName);
            iSB.Append(StatementDelimiter);
            return iSB.ToString();
        }
        public bool ForceAlter
        {
            get { return m_bForceAlter; }
            set { m_bForceAlter = value; }
        }
        public override string ScriptAlter(IScriptBuilder iSB)
        {
            iSB.InitBuilder();

            if (GetTarget(iSB.Direction) == null)
                return string.Empty;

            switch (RootManager.DBType)
            {
                case DBInd.UDB:
                    // For UDB, nothing is scripted when the pair compares equal, unless ForceAlter
                    // is set. IsBindRequired then chooses between BIND plus REBIND and REBIND
                    // alone.
                    if (RecreateNeedToAlter(iSB.Direction) || ForceAlter)
                        ScriptCreateAlterUDB(iSB, IsBindRequired());
                    break;
                case DBInd.ZOS:
                    // The z/OS rebind needs a source, because it compares the target's options
                    // against it.
                    if (GetSource(iSB.Direction) != null)
                        ScriptCreateAlterZOS(iSB, false);
                    break;
            }
            // Comment and permission changes are scripted only when both nodes exist.
            if (NodeFirst == null || NodeSecond == null)
                return string.Empty;

            // Comments are reprinted only when the comment text differs between the two nodes.
            if (NodeFirst.Comments != NodeSecond.Comments)
                iSB.Append(PrintComment(iSB));
            ScriptPermissions(iSB, true, true /*bForBackAlter*/);

            return iSB.BuiltScript;
        }

        public override ICNSItemsList GetItems()
        {
            // References in both directions and the permission list are added to the base items.
            ICNSItemsList lRequest = base.GetItems();
            lRequest.Add(ReferencesTo);
            lRequest.Add(ReferencedBy);
            lRequest.Add(Permissions);

            return lRequest;
        }

        public override SQLObject ItemType { get { return SQLObject.PACKAGE; } }

        /// <summary>
        /// The direction argument is ignored. Any compare status other than EqualMatch counts as
        /// needing an alter.
        /// </summary>
        public override bool RecreateNeedToAlter(bool bDirection)
        {
            return GetCompareStatusCurrentOnly() != CompareStatus.EqualMatch;
        }
        public override bool CanCheck()
        {
            // Returns true when at least one existing node is not a trigger package (z/OS) or not
            // an SQL package (UDB). Every other pair type returns false.
            switch (PairServType)
            {
                // Check only customised packages
                case CNSPair.PairServerTypeInd.BothZOS:
                    if (NodeFirst != null && !((CNS2Package_ZOS)NodeFirst).IsTriggerPkg
                        || NodeSecond != null && !((CNS2Package_ZOS)NodeSecond).IsTriggerPkg)
                        return true;
                    break;
                case CNSPair.PairServerTypeInd.BothUDB:
                    if ((NodeFirst != null && !((CNS2Package_UDB)NodeFirst).IsSQL)
                        || (NodeSecond != null && !((CNS2Package_UDB)NodeSecond).IsSQL))
                        return true;
                    break;
            }
            return false;
        }

        protected override void AddSyncMessages(bool bDirection, List<ICNSSyncMessage> lMessages)
        {
            // Base messages come first. Only UDB pairs add a message here.
            base.AddSyncMessages(bDirection, lMessages);

            switch (PairServType)
            {
                case CNSPair.PairServerTypeInd.BothZOS:
                    break;
                case CNSPair.PairServerTypeInd.BothUDB:
                    CNS2Package_UDB usNode = (CNS2Package_UDB)GetTarget(bDirection);
                    try
                    {
                        // A non-SQL UDB target with a blank or missing BNDPath gets a
                        // Package_PathNotSpecified message carrying its trimmed schema name and
                        // its package name. Any exception raised while checking is swallowed, so
                        // no message is added in that case.
                        if (usNode != null && !usNode.IsSQL)
                        {
                            if (usNode.BNDPath == null || usNode.BNDPath.Trim() == string.Empty)
                                lMessages.Add(new CNS2SyncMessage(DB2SyncMsgId.Package_PathNotSpecified, new string[] { usNode.ParentSchema.Name.TrimEnd(), usNode.Name }));
                        }
                    }
                    catch (Exception)
                    { }
                    break;
            }

        }
    }
}
