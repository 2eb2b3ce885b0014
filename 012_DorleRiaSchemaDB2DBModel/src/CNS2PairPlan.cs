/*
 * Generates DB2 for z/OS BIND PLAN and REBIND PLAN commands, plus FREE PLAN for drops, by
 * comparing a plan's source and target objects. On create, ScriptCreateAlterZOS emits every option
 * that has a value. On alter, it emits only the options whose target value differs from the
 * source. ENABLE and DISABLE environment lists are built by ScriptConnections. When a plan has
 * both enabled and disabled environments, the DISABLE part goes into a second BIND or REBIND
 * statement. After the bind text, create adds the comment and permissions, and alter adds them
 * through ScriptAlter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.General.SysInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    public class CNS2PairPlan : CNS2TopPair
    {
        #region ScriptConnection

        /// <summary>
        /// Appends "ENABLE (a, b)" or "DISABLE (...)" listing environments whose Enabled flag
        /// matches bEnabled, then the per-environment connection lists. Those connection lists are
        /// built only for environments whose Enabled flag matches bEnabled.
        /// </summary>
        public void ScriptConnections(StringBuilder conection, CNS2Plan_ZOS oPlanTarget, bool bEnabled)
        {
            // Collects the per-environment connection lists separately so they follow the closing
            // parenthesis of the ENABLE or DISABLE id list.
            StringBuilder sDisConn = new StringBuilder();
            conection.Append(string.Format("\r\n  {0} (", bEnabled ? "ENABLE" : "DISABLE"));
            bool bFirst = true;
            for (Int32 ii = 0; ii < oPlanTarget.EnvironmentList.Count; ii++)
            {
                DB2ZOSEnvironment oConn = oPlanTarget.EnvironmentList.Values[ii];
                if (oConn.Enabled == bEnabled)
                {
                    if (bFirst)
                        bFirst = false;
                    else
                        conection.Append(", ");
                    conection.Append(oConn.Id.ToString());
                }
                // Example with bEnabled true, environment A enabled with connections c1 and c2,
                // and B enabled with none: the output is ENABLE (A, B) followed by A ( on its own
                // line, then c1, and c2) each on an indented line. A single connection stays on
                // the same line.
                if (oConn.Enabled == bEnabled && oConn.Connections.Count > 0)
                {
                    sDisConn.Append("\r\n  " + oConn.Id.ToString() + " (");
                    for (Int32 jj = 0; jj < oConn.Connections.Count; jj++)
                    {
                        if (oConn.Connections.Count > 1)
                            sDisConn.Append("\r\n    ");
                        sDisConn.Append(oConn.Connections[jj]);
                        if (jj < oConn.Connections.Count - 1)
                            sDisConn.Append(",");
                    }
                    sDisConn.Append(")");
                }
            }
            conection.Append(string.Format(")"));                   
            conection.Append(sDisConn.ToString());
        }
        #endregion

        /// <summary>
        /// Shared body of create and alter. bIsCreateRequest selects BIND with all set options, or
        /// REBIND with only the changed ones. When there is no target, it returns the builder
        /// without any plan text.
        /// </summary>
        private IScriptBuilder ScriptCreateAlterZOS(IScriptBuilder iSB, bool bIsCreateRequest)
        {
            iSB.InitBuilder();

            CNS2Plan_ZOS oPlanSource = (CNS2Plan_ZOS)GetSource(iSB.Direction);
            CNS2Plan_ZOS oPlanTarget = (CNS2Plan_ZOS)GetTarget(iSB.Direction);
            // Holds the DISABLE clause. It is emitted inline when there is no ENABLE clause, or
            // otherwise as a separate statement after the main one.
            StringBuilder conAdd = new StringBuilder();
            bool bAdd = false;

            if (null == oPlanTarget)
                return iSB;

            iSB.Append(string.Format("{1}BIND PLAN ({0})", oPlanTarget.Name, bIsCreateRequest ? string.Empty : "RE"));

            // On alter, an empty target owner or qualifier emits nothing, even when it differs
            // from the source.
            if (bIsCreateRequest || oPlanTarget.Owner != oPlanSource.Owner)
            {
                if (! string.IsNullOrEmpty(oPlanTarget.Owner))
                    iSB.Append(string.Format("\r\n  OWNER ({0})", oPlanTarget.Owner));
            }
            if (bIsCreateRequest || oPlanTarget.Qualifier != oPlanSource.Qualifier)
            {
                if (!string.IsNullOrEmpty(oPlanTarget.Qualifier))
                    iSB.Append(string.Format("\r\n  QUALIFIER ({0})", oPlanTarget.Qualifier));
            }

            // ENABLE (*) replaces any explicit environment list. When EnableAll is true but
            // unchanged on alter, control falls to the list comparison below.
            if (oPlanTarget.EnableAll && (bIsCreateRequest || oPlanTarget.EnableAll != oPlanSource.EnableAll))
            {
                iSB.Append(string.Format("\r\n  ENABLE (*)"));
            }            
            else if (bIsCreateRequest || ! oPlanTarget.IsEnvironmentListEqual(oPlanSource.EnvironmentList))
            {
                if (oPlanTarget.EnvironmentList.Count > 0)
                {
                    if (oPlanTarget.IsEnvironmentsExists(true))
                    {
                        StringBuilder cnEnabled = new StringBuilder();
                        ScriptConnections(cnEnabled, oPlanTarget, true);
                        bAdd = true;
                        iSB.Append(cnEnabled.ToString());
                    }
                    // If ENABLE was already written (bAdd true), the DISABLE text stays in conAdd
                    // and is emitted later as a separate statement.
                    if (oPlanTarget.IsEnvironmentsExists(false))
                    {
                        ScriptConnections(conAdd, oPlanTarget, false);
                        if (!bAdd)
                            iSB.Append(conAdd.ToString());
                    }
                }
            }

            // MEMBER and LIBRARY are written only on create, never on REBIND.
            if (bIsCreateRequest && oPlanTarget.DBRMList.Count > 0)
            {
                StringBuilder dbLibs = new StringBuilder();
                StringBuilder dbMembers = new StringBuilder();
                Int32 iCntMem = 0, iCntLibs = 0;
                String strIndent = System.Environment.NewLine + "    ";

                List<string> lstDBList = new List<string>();

                for (int i = 0; i < oPlanTarget.DBRMList.Count; i++)
                {
                    CNS2Plan_ZOS.DBRM dbrm = oPlanTarget.DBRMList[i];

                    if (!string.IsNullOrEmpty(dbrm.Name))
                    {
                        // The first entry has no separator. Later entries get a comma and a new
                        // indented line, so N1 and N2 give N1, followed by N2 on the next indented
                        // line.
                        dbMembers.Append(String.Format("{0}{1}{2}", iCntMem!=0?", ":string.Empty, iCntMem >= 1 ? strIndent : string.Empty, dbrm.Name));
                        iCntMem++;
                    }
                    if (!string.IsNullOrEmpty(dbrm.PDSName))
                    {
                        // Each library name is written once, quoted, with embedded single quotes
                        // doubled.
                        if( !lstDBList.Contains(dbrm.PDSName) )      //avoid duplicate PDSName
                        {
                            dbLibs.Append(String.Format("{0}{1}'{2}'", iCntLibs != 0 ? ", " : string.Empty, iCntLibs >= 1 ? strIndent : string.Empty, dbrm.PDSName.Replace("'", "''")));
                             iCntLibs++;
                             lstDBList.Add(dbrm.PDSName);
                        }
                    }
                }
                // With more than one entry, the list starts on its own indented line after the
                // opening parenthesis.
                if (iCntMem > 0)
                    iSB.Append(string.Format("\r\n  MEMBER ( {0}{1} )", (iCntMem>1)?strIndent:string.Empty, dbMembers));
                if (iCntLibs > 0)
                    iSB.Append(string.Format("\r\n  LIBRARY ( {0}{1} )", (iCntLibs > 1) ? strIndent : string.Empty, dbLibs));
            }

            
            if (bIsCreateRequest || ! oPlanTarget.IsEqualPackageList(oPlanSource.PackageList))
            {
                if (oPlanTarget.PackageList.Count > 0)
                {
                    iSB.Append(string.Format("\r\n  PKLIST ("));
                    // Each package is written as optional location, then collection and name
                    // joined by dots. Entries go on separate indented lines only when there is
                    // more than one.
                    for (Int32 ii = 0; ii < oPlanTarget.PackageList.Count; ii++)
                    {
                        CNS2Plan_ZOS.PackageId oPackage = oPlanTarget.PackageList[ii];
                        if (oPlanTarget.PackageList.Count > 1)
                            iSB.Append("\r\n    ");
                        if (!string.IsNullOrEmpty(oPackage.Location))
                            iSB.Append(oPackage.Location + ".");
                        iSB.Append(oPackage.Collection + ".");
                        iSB.Append(oPackage.Name);
                        if (ii < oPlanTarget.PackageList.Count - 1)
                            iSB.Append(",");
                    }
                    iSB.Append(string.Format(")"));
                }
            }
            if (bIsCreateRequest || oPlanTarget.DeferedPrep != oPlanSource.DeferedPrep)
            {
                // The enum value's name itself is the keyword placed before (PREPARE).
                if (oPlanTarget.DeferedPrep != DB2ZOSEnvironment.DeferPrepareInd.NOT_SPECIFIED)
                    iSB.Append(string.Format("\r\n  {0} (PREPARE)", oPlanTarget.DeferedPrep));
            }

            if (bIsCreateRequest || oPlanTarget.AquiredAtAllocation != oPlanSource.AquiredAtAllocation)
            {
                iSB.Append(string.Format("\r\n  ACQUIRE ({0})", oPlanTarget.AquiredAtAllocation ? "ALLOCATE" : "USE"));
            }

            // Written only on create. If IsActionAdd is true, the result is ACTION (ADD).
            // Otherwise it is ACTION (REPLACE), followed by RETAIN when that flag is set.
            if (bIsCreateRequest)
                iSB.Append(string.Format("\r\n  ACTION ({0}",
                    oPlanTarget.ActionType.IsActionAdd.Value ? "ADD)" :
                    "REPLACE)" + string.Format("{0}", oPlanTarget.ActionType.RETAIN.Value ? " RETAIN" : string.Empty)
                ));


            if (bIsCreateRequest || oPlanTarget.CacheSize != oPlanSource.CacheSize)
            {
                // A cache size of zero or less is treated as unset and not written.
                if (oPlanTarget.CacheSize > 0)
                    iSB.Append(string.Format("\r\n  CACHESIZE ({0})", oPlanTarget.CacheSize));
            }

            if (bIsCreateRequest || oPlanTarget.ConcurrAccessRes != oPlanSource.ConcurrAccessRes)
            {
                // Undefined writes nothing. A value other than USE or WAIT writes the keyword with
                // an empty option.
                if (oPlanTarget.ConcurrAccessRes != CNS2Plan_ZOS.ConcurrentAccessResolution.Undefined)
                {
                    string sConc = "";
                    if (oPlanTarget.ConcurrAccessRes == CNS2Plan_ZOS.ConcurrentAccessResolution.USE)
                        sConc = "(USECURRENTLYCOMMITTED)";
                    else if (oPlanTarget.ConcurrAccessRes == CNS2Plan_ZOS.ConcurrentAccessResolution.WAIT)
                        sConc = "(WAITFOROUTCOME)";
                    iSB.Append(string.Format("\r\n  CONCURRENTACCESSRESOLUTION " + sConc));
                }
            }
            if (bIsCreateRequest || oPlanTarget.CurrentData != oPlanSource.CurrentData)
            {
                iSB.Append(string.Format("\r\n  CURRENTDATA ({0})", oPlanTarget.CurrentData ? "YES" : "NO"));
            }

            if (bIsCreateRequest || oPlanTarget.CurrentServer != oPlanSource.CurrentServer)
            {
                if (! string.IsNullOrEmpty(oPlanTarget.CurrentServer))
                    iSB.Append(string.Format("\r\n  CURRENTSERVER ({0})", oPlanTarget.CurrentServer));
            }

            if (bIsCreateRequest || oPlanTarget.DBProtocolDRDA != oPlanSource.DBProtocolDRDA)
            {
                if (oPlanTarget.DBProtocolDRDA != DB2ZOSEnvironment.DBProtocolInd.NOT_SPECIFIED)
                    iSB.Append(string.Format("\r\n  DBPROTOCOL ({0})", oPlanTarget.DBProtocolDRDA));
            }

            if (bIsCreateRequest || oPlanTarget.Degree != oPlanSource.Degree)
            {
                // A space means unset. 'A' maps to ANY, and every other value maps to 1.
                if (oPlanTarget.Degree != ' ')
                {
                    iSB.Append(string.Format("\r\n  DEGREE ({0})", oPlanTarget.Degree == 'A' ? "ANY" : "1"));
                }
            }

            if (bIsCreateRequest || oPlanTarget.Disconnect != oPlanSource.Disconnect) 
                iSB.Append(string.Format("\r\n  DISCONNECT ({0})", oPlanTarget.Disconnect));

            if (bIsCreateRequest || oPlanTarget.DynamicRulesOnBind != oPlanSource.DynamicRulesOnBind)
            {
                if (oPlanTarget.DynamicRulesOnBind != DynamicRulesInd.NOT_SPECIFIED)
                    iSB.Append(string.Format("\r\n  DYNAMICRULES ({0})", oPlanTarget.DynamicRulesOnBind));
            }

            // CCSID is compared only when no named encoding is set. The whole ENCODING clause is
            // suppressed when the SyncPlan_IgnoreEncodingPlanOpt setting is on.
            if (bIsCreateRequest || oPlanTarget.Encoding != oPlanSource.Encoding 
                || (oPlanTarget.Encoding == DB2EncodingInd.NOT_SPECIFIED && oPlanTarget.CCSID != oPlanSource.CCSID))
            {
                if (! RootManager.PLSettings.GetBoolean(PlOptionIdx.SyncPlan_IgnoreEncodingPlanOpt))
                {
                    // A named encoding wins over a CCSID. A CCSID of 0 writes nothing.
                    if (oPlanTarget.Encoding != DB2EncodingInd.NOT_SPECIFIED)
                        iSB.Append(string.Format("\r\n  ENCODING ({0})", oPlanTarget.Encoding));
                    else if (oPlanTarget.CCSID != 0)
                        iSB.Append(string.Format("\r\n  ENCODING ({0})", oPlanTarget.CCSID));
                }
            }

            if (bIsCreateRequest || oPlanTarget.Explained != oPlanSource.Explained)
                iSB.Append(string.Format("\r\n  EXPLAIN ({0})", oPlanTarget.Explained.ToString()));

            if (bIsCreateRequest || oPlanTarget.BINDMessageFlag != oPlanSource.BINDMessageFlag)
            {
                if (oPlanTarget.BINDMessageFlag != BINDMessageFlagInd.NOT_SPECIFIED)
                    iSB.Append(string.Format("\r\n  FLAG ({0})", oPlanTarget.BINDMessageFlag));
            }

            if (bIsCreateRequest || oPlanTarget.ImmediateWrite != oPlanSource.ImmediateWrite)
            {
                if (oPlanTarget.ImmediateWrite != ImmedWriteInd.NOT_SPECIFIED)
                    iSB.Append(string.Format("\r\n  IMMEDWRITE ({0})", oPlanTarget.ImmediateWrite));
            }

            if (bIsCreateRequest || oPlanTarget.Isolation != oPlanSource.Isolation)
            {
                if (oPlanTarget.Isolation != IsolationInd.NOT_SPECIFIED)
                    iSB.Append(string.Format("\r\n  ISOLATION ({0})", oPlanTarget.Isolation));
            }

            if (bIsCreateRequest || oPlanTarget.KeepDynamic != oPlanSource.KeepDynamic)
                iSB.Append(string.Format("\r\n  KEEPDYNAMIC ({0})", oPlanTarget.KeepDynamic ? "YES" : "NO"));

            if (bIsCreateRequest || oPlanTarget.Reopt != oPlanSource.Reopt)
                iSB.Append(string.Format("\r\n  REOPT ({0})", oPlanTarget.Reopt));

            if (bIsCreateRequest)
            {
                if (oPlanTarget.Roundings != Rounding.NULL)
                    iSB.Append(string.Format("\r\n  ROUNDING ({0})", CNS2PairPackage.XlatePackageRounding(oPlanTarget.Roundings)));
            }

            // On create, a hint is written only if it is not blank after trimming trailing spaces.
            // On alter, any change is written, and an empty target hint is written as a single
            // space in quotes to clear it.
            if (bIsCreateRequest && !string.IsNullOrEmpty(oPlanTarget.OptHint) && !string.IsNullOrEmpty(oPlanTarget.OptHint.TrimEnd()) ||
                !bIsCreateRequest && oPlanSource.OptHint != oPlanTarget.OptHint)
                iSB.Append(string.Format("\r\n  OPTHINT ('{0}')", string.IsNullOrEmpty(oPlanTarget.OptHint) ? " " : oPlanTarget.OptHint.Replace("'", "''")));

            if (bIsCreateRequest || oPlanTarget.FuncPath != oPlanSource.FuncPath)
            {
                if (!string.IsNullOrEmpty(oPlanTarget.FuncPath))
                    iSB.Append(string.Format("\r\n  PATH ({0})", oPlanTarget.FuncPath));
            }


            // PATHDEFAULT is checked only on REBIND. It is appended when it has newly become true.
            // A target that has both PathDefault and a function path throws, and the partly built
            // script is discarded.
            if (!bIsCreateRequest)
            {
                if (oPlanTarget.PathDefault != oPlanSource.PathDefault && oPlanTarget.PathDefault)
                    iSB.Append("\r\n  PATHDEFAULT");

                if (oPlanTarget.PathDefault && !string.IsNullOrEmpty(oPlanTarget.FuncPath))
                    throw new ArgumentException("The PATHDEFAULT keyword is mutually exclusive with the PATH keyword. Do not specify both keywords in the same REBIND command.", "PATHDEFAULT");
                    
            }
            if (bIsCreateRequest || oPlanTarget.ReleaseAtCommit != oPlanSource.ReleaseAtCommit)
            {
                if (oPlanTarget.ReleaseAtCommit != DB2ZOSEnvironment.ReleaseInd.NOT_SPECIFIED)
                    iSB.Append(string.Format("\r\n  RELEASE ({0})", oPlanTarget.ReleaseAtCommit));
            }

            // These three options are booleans and are always written on create.
            if (bIsCreateRequest || oPlanTarget.SQLRulesDB2 != oPlanSource.SQLRulesDB2)
            {
                iSB.Append(string.Format("\r\n  SQLRULES ({0})", oPlanTarget.SQLRulesDB2 ? "DB2" : "STD"));
            }

            if (bIsCreateRequest || oPlanTarget.ValidateOnBind != oPlanSource.ValidateOnBind)
            {
                iSB.Append(string.Format("\r\n  VALIDATE ({0})", oPlanTarget.ValidateOnBind ? "BIND" : "RUN"));
            }

            iSB.Append(StatementDelimiter);

            // A second BIND or REBIND statement carrying only the DISABLE clause, used when the
            // main statement already holds ENABLE.
            if (conAdd.Length > 0 && bAdd) //ENABLE/DISABLE CONNECTION
            {
                iSB.Append(string.Format("{1}BIND PLAN ({0})", oPlanTarget.Name, bIsCreateRequest ? string.Empty : "RE"));
                iSB.Append(conAdd.ToString());
                iSB.Append(StatementDelimiter);
            }
            iSB.Checkpoint();

            // The third argument is effectively false because this branch runs only on create. In
            // Extension generation mode, permissions are skipped.
            if (bIsCreateRequest )    //extensions
            {
                iSB.Append(PrintComment(iSB));
                if (iSB.GenerationMode != DorleRia.Schema.Common.PlInterfaces.ScriptGenerationMode.Extension)
                {
                    ScriptPermissions(iSB, true, !bIsCreateRequest);
                }
                   
            }
                
            return iSB;
        }

        public override string ScriptCreate(IScriptBuilder iSB)
        {
            return ScriptCreateAlterZOS(iSB, true).BuiltScript;
        }

        /// <summary>
        /// Drop uses the source plan, since that is what exists to be freed. It uses the quoted
        /// name, while BIND uses the plain Name.
        /// </summary>
        public override String ScriptDrop(IScriptBuilder iSB)
        {   
            iSB.InitBuilder();

            CNS2Plan_ZOS oPlanSource = (CNS2Plan_ZOS)GetSource(iSB.Direction);

            if (null == oPlanSource)
                return String.Empty;
            iSB.Append(string.Format("FREE PLAN ({0})", oPlanSource.NameQuoted));            
            iSB.Append(StatementDelimiter);

            return iSB.BuiltScript;
        }

        public override String ScriptAlter(IScriptBuilder iSB)
        {            
            iSB.InitBuilder();

            // If the target or either compared node is missing, no REBIND text is built and an
            // empty string is returned.
            if (null == GetTarget(iSB.Direction))
                return String.Empty;

            // If either side is missing, no REBIND text is built and an empty string is returned.
            if (NodeFirst == null || NodeSecond == null)
                return string.Empty;

            ScriptCreateAlterZOS(iSB, false);

            // The comment is re-emitted only when the two sides' comments differ. Permissions are
            // scripted after it for alter.
            if (NodeFirst.Comments != NodeSecond.Comments )
                iSB.Append(PrintComment(iSB));
            ScriptPermissions(iSB, true, true);
            return iSB.BuiltScript;
        }

        public override ICNSItemsList GetItems()
        {
            ICNSItemsList rCol = base.GetItems();
            // Permissions become child items unless the IgnorePermissions setting is on.
            // ReferencedBy is always added.
            if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.IgnorePermissions))
                rCol.Add(Permissions);
            rCol.Add(ReferencedBy);

            return rCol;
        }

        public override SQLObject ItemType
        {
            get { return SQLObject.PLAN; }
        }

        public override bool RecreateNeedToAlter(bool bDirection)
        {
            // The bDirection argument is ignored. Any current compare status other than Equal
            // reports that an alter is needed.
            return GetCompareStatusCurrentOnly() != CompareStatus.Equal;
        }
    }
}
