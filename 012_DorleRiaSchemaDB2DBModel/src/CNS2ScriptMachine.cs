/*
 * Plans and runs DB2 schema synchronization scripts from compared object pairs, for both LUW and
 * z/OS servers. Generate runs InitVariables, FillDependentObjectsList and GenerateScript2 in that
 * order. GatherReferencesAndDependencies expands the step buckets in m_listMngr until nothing new
 * is added. GenerateScript2 marks pairs with SetDrop, SetCreate and SetAlter, sorts the resulting
 * actions by reference-graph rank and appends blocks in a fixed order, including a deferred
 * recovery block that reruns it with _recoveryGenerating set. Execute sends each script command to
 * a connection inside one transaction and routes commands tagged by special comment flags to file,
 * bind, shell or DSNTPSMP execution.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using IBM.Data.DB2;
using DorleRia.General.Sys;
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel.Base;
using DorleRia.Schema.DB2.DBModel.Base.UtilitiesActions;
using DorleRia.Schema.DB2.DBModel.Properties;
using Quest.QP5;
using Quest.Toad;
using Quest.Toad.DB2Utility;

namespace DorleRia.Schema.DB2.DBModel
{
    /// <summary>
    /// Its fields (m_RecoveryPath, primaryIdList, _recoveryGenerating, m_AlteringObjects) carry
    /// state from GenerateScript2 to GenerateRecoveryScript, so calls made on one instance affect
    /// each other.
    /// </summary>
    public class CNS2ScriptMachine : CNSScriptMachine
    {
        #region Enumerations, constants, structures, variables

        /// <summary>
        /// Bucket keys for m_listMngr. SwitchSQLObjectToStepNum maps each handled SQLObject type to
        /// exactly one of these values.
        /// </summary>
        private enum Steps
        {
            DatabaseSet,
            Packages,
            Plans,
            FKeysFrom,

            Procedures,
            Methods,
            Functions,

            Tables,
            /// <summary>
            /// A separate bucket for tables added because something they depend on is recreated;
            /// GatherReferencesAndDependencies processes it in a second loop after the main step
            /// pass.
            /// </summary>
            TablesRecreate,

            Nicknames,
            TypesDistinct,
            TypesArray,
            TypesStructured,
            Transforms,
            TypesCursor,
            TypesRow,
            Module,
            Views,
            Sequences,
            Triggers,
            Aliases,
            Synonyms,
            Indexes,
            IndexExtensions,

            Tablespaces,
            DBPartitionGroups,
            HistogramTemplate,
            ServiceClass,
            Threshold,
            WorkActionSet,
            WorkClassSet,
            WorkLoad,
            AuditPolicy,
            Variable,
            Role,
            TrustedContext,
            Bufferpool,
            SecurityLabelComponent,
            StorageGroup,
            Wrappers,
            RemoteServers,
            Users,
            Groups,
            Schemas,
            UserMappings,
            EventMonitors,
            Collections,
            SecurityPolicies,
            SecurityLabels,
            TypeMappings,
            FunctionMappings,
            Databases,

            Mask,
            RowPermission,
            UsageList,
            PlSqlPackage
        }

        /// <summary>
        /// Holds the bind options that BindPkg parses from a BIND command and passes field by field
        /// to PackageCreate. Each int holds the code chosen in BindPkg's switches, and any option
        /// not given stays 0 because the struct is zero-initialised.
        /// </summary>
        private struct BNDParms
        {
            public int RowBlocking;
            public int DateTime;
            public int Degree;
            public int DynamicRules;
            public int Explain;
            public int ExplainSnap;
            public int Federated;
            /// <summary>
            /// Stays null until a FUNCPATH line sets it. BindPkg turns null into an empty string
            /// before the native call, because that call also takes the string's length.
            /// </summary>
            public string FuncPath;
            public int Insert;
            public int Isolation;
            public string Owner;
            public string Qualifier;
            public int QueryOpt;
            public int SqlError;
            public int SqlWarn;
            public int Validate;
            public int Reopt;
            public string TransformGroup;
        }

        /// <summary>
        /// These buckets are visited in this order by the first pass of
        /// GatherReferencesAndDependencies. Buckets not listed here, such as Packages, Synonyms or
        /// FKeysFrom, are never scanned in that pass even when they hold pairs.
        /// </summary>
        private static readonly Steps[] s_arStepsToPass = new Steps[]
                                                          {
                                                              Steps.Tablespaces,

                                                              Steps.Aliases,
                                                              Steps.Tables,
                                                              Steps.Nicknames,
                                                              Steps.Functions,
                                                              Steps.Procedures,
                                                              Steps.Methods,
                                                              Steps.Views,
                                                              Steps.Triggers,
                                                              Steps.Indexes,
                                                              Steps.Sequences,
                                                              Steps.IndexExtensions,
                                                              Steps.TypesDistinct,
                                                              Steps.TypesArray,
                                                              Steps.TypesStructured,
                                                              Steps.TypesCursor,
                                                              Steps.TypesRow,
                                                              Steps.Transforms,
                                                              Steps.Module
                                                          };

        #endregion

        /// <summary>
        ///   For tracking altered objects and output as XML
        /// </summary>
        private string m_RecoveryPath;

        /// <summary>
        /// Cache for the OPT_ALTERING option list, filled on first read through AlteringObjects.
        /// </summary>
        private List<NodeId> m_AlteringObjects;

        /// <summary>
        /// Backing store of the ServerType property; nothing else in this class reads it.
        /// </summary>
        private Language bZOS;

        /// <summary>
        ///   Primary id list set if filtering is enabled
        /// </summary>
        private HashSet<NodeId> primaryIdList;

        /// <summary>
        /// True only while GenerateRecoveryScript is rerunning GenerateScript2. While set, pair
        /// selection also matches second-side ids, Create actions are emitted for pairs not
        /// selected for migration, preserve exports are suppressed, and no nested Recovery block is
        /// added. It is reset in a finally block.
        /// </summary>
        private bool _recoveryGenerating = false;

        /// <summary>
        /// Native bind entry point used only by BindPkg. Each string argument is followed by its
        /// length, so none of them may be null. A negative return value is treated by BindPkg as an
        /// SQL code.
        /// </summary>
        [DllImport("DorleRia.Schema.DB2.Catalog.dll")]
        private static extern int PackageCreate(
            int nHandle, string sFileName, string sCollId, int nCollIdLen, int nRowBlocking, int nDateTime, int nDegree,
            int nDynamicRules, int nExplain, int nExplainSnap, int nFederated, string sFuncPath, int nFuncPathLen,
            int nInsert, int nIsolation, string sOwner, int nOwnerLen, string sQualifier, int nQualifierLen,
            int nQueryOpt, int nSqlError, int nSqlWarn, int nValidate, int nReopt, string sTransformGroup,
            int nTransformGroupLen);

        /// <summary>
        /// Makes every wrapper the base class creates through this factory a PairWrapperDB2, which
        /// adds only an explicit cast back to the wrapped CNSPair.
        /// </summary>
        protected override PairWrapper CreatePairWrapper(ICNSPair iPair)
        {
            return new PairWrapperDB2(iPair);
        }

        /// <summary>
        /// Thin DB2 wrapper: all pair behaviour comes from PairWrapper; only the unwrapping
        /// conversion is added.
        /// </summary>
        public class PairWrapperDB2 : PairWrapper
        {
            public PairWrapperDB2(ICNSPair iPairNode)
                : base(iPairNode)
            {
            }

            /// <summary>
            /// Returns the wrapped pair itself. The cast throws InvalidCastException when the
            /// wrapped ICNSPair is not a CNSPair.
            /// </summary>
            public static explicit operator CNSPair(PairWrapperDB2 arg)
            {
                return (CNSPair)arg.m_iPair;
            }
        }

        /// <summary>
        /// Lazily picks a fresh file for the recovery script and caches its full path. It returns
        /// null, caching nothing, while OPT_RECOVERYPATH is unset, so later reads try again.
        /// </summary>
        private string RecoveryPath
        {
            get
            {
                // Computed once per instance; after a path is cached, later runs reuse the same
                // file name even if that file now exists.
                if (m_RecoveryPath == null)
                {
                    // The option value is cast to string, so it must be a string or null.
                    string recoveryPath = (string)m_iRootManager.PLSettings.GetOption(PlOptionIdx.OPT_RECOVERYPATH);
                    if (recoveryPath == null)
                    {
                        return null;
                    }
                    // Any failure to create the folder is ignored here; the path is still built,
                    // and the problem only surfaces when the recovery file is opened for writing.
                    if (!Directory.Exists(recoveryPath))
                    {
                        try
                        {
                            Directory.CreateDirectory(recoveryPath);
                        }
                        catch
                        {
                        }
                    }
                    // Only the first altering id is used, and it is indexed without a check, so
                    // OPT_ALTERING must hold at least one entry whenever a recovery path is
                    // configured.
                    List<NodeId> alteringObjects =
                        (List<NodeId>)m_iRootManager.PLSettings.GetOption(PlOptionIdx.OPT_ALTERING);
                    FileInfo file;
                    int i = 0;
                    // The counter is pre-incremented, so numbering starts at 1 and rises until no
                    // file exists. For example, with <id>_recovery1.sql and <id>_recovery2.sql
                    // already present, this picks <id>_recovery3.sql. The id is URL-encoded so
                    // that it can be used in a file name.
                    do
                    {
                        file = new FileInfo(Path.Combine(recoveryPath,
                                                         HttpUtility.UrlEncode(alteringObjects[0].ToString()) +
                                                         "_recovery" + ++i + ".sql"));
                    } while (file.Exists);
                    // FullName makes the cached path absolute, even if the configured folder was
                    // relative.
                    m_RecoveryPath = file.FullName;
                }
                return m_RecoveryPath;
            }
        }

        /// <summary>
        /// Initialises the shared CNSSwitcher singleton for DB2 only if no earlier code has done
        /// so; later instances skip this.
        /// </summary>
        public CNS2ScriptMachine()
        {
            if (!CNSSwitcher.Instance.Initialized)
            {
                CNSSwitcher.Instance.Init(DBInd.DB2, PLHelper.ResHelper);
            }
        }

        /// <summary>
        /// Chains to the parameterless constructor, so the switcher is initialised before the root
        /// manager is checked and stored.
        /// </summary>
        public CNS2ScriptMachine(ICNSRootManager iRootManager)
            : this()
        {
            if (iRootManager == null)
            {
                throw new ArgumentNullException("iRootManager");
            }
            m_iRootManager = iRootManager;
        }

        /// <summary>
        /// A null option value is not cached, so the option is read again on each access until it
        /// returns a list.
        /// </summary>
        private List<NodeId> AlteringObjects
        {
            get
            {
                return m_AlteringObjects ??
                       (m_AlteringObjects = (List<NodeId>)m_iRootManager.PLSettings.GetOption(PlOptionIdx.OPT_ALTERING));
            }
        }

        /// <summary>
        /// Decides whether a pair belongs in the step lists. Types with no bucket are never
        /// gathered, a selected pair that differs is always gathered, and otherwise the answer
        /// depends on the manage mode.
        /// </summary>
        protected override bool IsGatheredItem(ICNSPair iPair, bool bDirection)
        {
            // The one-argument overload is used here; SwitchSQLObjectToStepNum returns null for
            // types such as PRIMARYKEY or CHECK, which rejects them.
            if (SwitchSQLObjectToStepNum(iPair.ItemType) == null)
            {
                return false;
            }

            // A checked pair counts only when it actually differs; an identical selected pair
            // falls through to the mode rules below.
            if (iPair.CheckStatus == CheckStatus.CSSelected && iPair.GetCompareStatus() != CompareStatus.Identical)
            {
                return true;
            }

            // In Migrate mode every pair is gathered except, on z/OS, a tablespace whose target is
            // implicit and not listed in OPT_ALTERING. For example, an implicit target tablespace
            // missing from AlteringObjects gives false, while any table or view gives true.
            if (m_iRootManager.ManageMode == ManageModeInd.Migrate)
            {
                return m_iRootManager.DBType != DBInd.ZOS || iPair.ItemType != SQLObject.TABLESPACE ||
                       iPair.GetTarget(bDirection) == null ||
                       !((CNS2Tablespace_ZOS)iPair.GetTarget(bDirection)).Implicit ||
                       AlteringObjects.Contains(iPair.GetTarget(bDirection).FullID);
            }
            // Preserve and MigrateWithData gather everything. Any other mode, such as Sync,
            // gathers only the selected, differing pairs accepted above.
            if (m_iRootManager.ManageMode == ManageModeInd.Preserve ||
                m_iRootManager.ManageMode == ManageModeInd.MigrateWithData)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A new array is built on each read. Compared with s_arStepsToPass it adds Packages,
        /// Synonyms, WorkLoad and Variable, and leaves out Methods, Transforms and TablesRecreate.
        /// </summary>
        protected override object[] StepsToGetDependentObjectsList
        {
            get
            {
                return new object[]
                       {
                           Steps.Packages
                           , Steps.Tables
                           , Steps.Nicknames
                           , Steps.Functions
                           , Steps.Procedures
                           , Steps.Views
                           , Steps.Aliases
                           , Steps.Synonyms
                           , Steps.Indexes
                           , Steps.Sequences
                           , Steps.Triggers
                           , Steps.TypesDistinct
                           , Steps.TypesStructured
                           , Steps.TypesCursor
                           , Steps.TypesRow
                           , Steps.Module
                           , Steps.IndexExtensions
                           , Steps.Tablespaces
                           , Steps.WorkLoad
                           , Steps.Variable
                           , Steps.TypesArray
                       };
            }
        }

        /// <summary>
        /// Public entry point for script generation. It updates the progress caption and messages
        /// between its three phases, and the returned script is the one built by GenerateScript2.
        /// </summary>
        public CNSScript Generate(bool bDirection, CNSPLProgress plProgress)
        {
            // The progress object receives the caption and every phase message, so it is required.
            if (plProgress == null)
            {
                throw new ArgumentNullException();
            }

            plProgress.Caption = Resources.Progress_cap_ScriptGeneration;
            plProgress.Message = Resources.Progress_msg_Init;
            InitVariables(bDirection);

            plProgress.Message = Resources.Progress_msg_GettingDependentObjects;
            FillDependentObjectsList(bDirection);

            plProgress.Message = Resources.Progress_msg_Generate;
            CNSScript tss = GenerateScript2(plProgress);

            return tss;
        }

        /// <summary>
        /// Expands the step lists until nothing changes. Each unprocessed pair in the
        /// s_arStepsToPass buckets pulls in related pairs and is then marked Processed. Because
        /// AddToList results are negated, adding anything clears ok, and that triggers a recursive
        /// call to handle the new entries. The value returned is the first pass's ok, not the
        /// result of the recursion.
        /// </summary>
        protected override bool GatherReferencesAndDependencies(bool bAllowNewItemsAdding)
        {
            bool ok = true;

            foreach (Steps step in s_arStepsToPass)
            {
                // Count is read again on every iteration, so entries added to this bucket while
                // the loop runs can also be reached in the same pass; the Processed flag stops any
                // repeats.
                for (int i = 0; i < m_listMngr[step].Count; i++)
                {
                    PairWrapper pair = m_listMngr[step].Values[i];
                    if (!pair.Processed)
                    {
                        if (step == Steps.Tables)
                        {
                            CNSPair pwzr = (CNSPair)pair;

                            // For z/OS-to-z/OS table pairs, each constraint that needs recreating
                            // and exists on both sides triggers AddRefObjects on the table pair
                            // itself, once per such constraint.
                            if (pwzr.PairServType == CNSPair.PairServerTypeInd.BothZOS)
                            {
                                ICNS2PairWithConstraints wc = (ICNS2PairWithConstraints)pair.PairNode;
                                foreach (ICNSPair cPair in wc.Constraints)
                                {
                                    if (cPair.RecreateNeedToAlter(m_bDirection) && cPair.NodeFirst != null &&
                                        cPair.NodeSecond != null)
                                    {
                                        ok &= AddRefObjects(pair, bForRecreate: false,
                                                            bAllowNewItemsAdding: bAllowNewItemsAdding,
                                                            bSpecificProcessing: false);
                                    }
                                }
                            }
                            // In Sync mode, the parent table of each foreign key on the target
                            // side is added to its bucket unless it is identical, so a changed
                            // referenced table is scripted together with the table that refers to
                            // it. The foreach cast requires every constraint of a table pair to be
                            // a CNS2PairConstraint.
                            if (m_iRootManager.ManageMode == ManageModeInd.Sync)
                            {
                                ICNS2PairWithConstraints wc = (ICNS2PairWithConstraints)pair.PairNode;
                                foreach (CNS2PairConstraint cPair in wc.Constraints)
                                {
                                    if (cPair.ItemType == SQLObject.RI)
                                    {
                                        CNS2Constraint target = cPair.GetTarget(m_bDirection);
                                        if (target != null)
                                        {
                                            NodeId refTable = target.RealRefTable;
                                            ICNSPair second = FindPair(refTable, m_bDirection);
                                            if (second != null &&
                                                second.GetCompareStatus() != CompareStatus.Identical)
                                            {
                                                // Negated as elsewhere: a successful add clears ok
                                                // and forces another pass.
                                                ok &= !AddToList(SwitchSQLObjectToStepNum(refTable.Type), second, false,
                                                                 bAllowNewItemsAdding);
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // Pairs that need recreating, or that AddRefObjects flagged in recreate
                        // mode, first pull in the objects they reference and the objects that
                        // reference them.
                        if (pair.RecreateReferencesNeedToAlter(m_bDirection) || pair.RecreateNeedToAlterReferences)
                        {
                            ok &= AddRefObjects(pair, bForRecreate: false, bAllowNewItemsAdding: bAllowNewItemsAdding,
                                                bSpecificProcessing: false);

                            // Dependents also get the recreate pass (bForRecreate) only for
                            // auxiliary z/OS tables on both sides, distinct and structured types,
                            // and tablespaces.
                            bool recreateReferences = false;
                            switch (step)
                            {
                                case Steps.Tables:
                                    CNS2Table_ZOS firstt = pair.NodeFirst as CNS2Table_ZOS;
                                    if (firstt == null)
                                    {
                                        break;
                                    }

                                    CNS2Table_ZOS secondt = pair.NodeSecond as CNS2Table_ZOS;
                                    if (secondt == null || firstt.Type != CNS2Table.TypeInd.Auxilary ||
                                        secondt.Type != CNS2Table.TypeInd.Auxilary)
                                    {
                                        break;
                                    }

                                    recreateReferences = true;
                                    break;
                                case Steps.TypesDistinct:
                                case Steps.TypesStructured:
                                case Steps.Tablespaces:
                                    recreateReferences = true;
                                    break;
                            }

                            // Pairs whose status equals m_csAdded skip the recreate pass even when
                            // recreateReferences is set.
                            if (recreateReferences && pair.GetCompareStatus() != m_csAdded)
                            {
                                ok &= AddRefObjects(pair, bForRecreate: true,
                                                    bAllowNewItemsAdding: bAllowNewItemsAdding,
                                                    bSpecificProcessing: false);
                            }
                        }
                        else if (pair.SpecificRecreationNeedsToAlter(m_bDirection))
                        {
                            ok &= AddRefObjects(pair, bForRecreate: false, bAllowNewItemsAdding: bAllowNewItemsAdding,
                                                bSpecificProcessing: true);
                        }
                        // Marked only after the work is done; AddRefObjects can set it back to
                        // false on other wrappers, which brings them into the next pass.
                        pair.Processed = true;
                    }
                }
            }

            // Second phase: tables placed in TablesRecreate have their dependents walked in
            // recreate mode.
            Steps[] stepsRecreate = new Steps[] { Steps.TablesRecreate };

            foreach (Steps step in stepsRecreate)
            {
                for (int i = 0; i < m_listMngr[step].Count; i++)
                {
                    PairWrapper pair = m_listMngr[step].Values[i];
                    if (!pair.Processed)
                    {
                        // Set before AddRefObjects runs, so a chain of references that leads back
                        // to this wrapper does not process it again.
                        pair.Processed = true;
                        ok &= AddRefObjects(pair, bForRecreate: true, bAllowNewItemsAdding: bAllowNewItemsAdding,
                                            bSpecificProcessing: false);
                    }
                }
            }
            // Runs passes until one of them adds nothing; each nested call repeats both phases
            // over all buckets.
            if (!ok)
            {
                GatherReferencesAndDependencies(bAllowNewItemsAdding);
            }

            return ok;
        }

        /// <summary>
        /// Pulls the pairs related to one pair into the step lists; it returns false if anything
        /// was added or reopened. Unless bForRecreate is set, it first adds the parent type of a
        /// changed method and every differing, gatherable pair the target node references. It then
        /// walks the pairs that reference the source node and adds those that
        /// IsNeedToRecreateDependent accepts. Errors on a single reference are logged and skipped;
        /// any other exception is logged and the current ok is returned.
        /// </summary>
        private bool AddRefObjects(ICNSPair iPairNode, bool bForRecreate, bool bAllowNewItemsAdding, bool bSpecificProcessing)
        {
            bool ok = true;

            // Either side may be null for an added or removed pair; the casts accept null and each
            // use is guarded.
            CNSNode target = (CNSNode)iPairNode.GetTarget(m_bDirection);
            try
            {
                if (!bForRecreate)
                {
                    SQLObject itemType = iPairNode.ItemType;
                    // A changed method brings its parent structured type into the list, unless the
                    // method is being removed or the parent itself is unchanged.
                    if (itemType == SQLObject.METHOD && iPairNode.GetCompareStatus() != m_csRemoved
                        && iPairNode.Parent.GetCompareStatusCurrentOnly() != CompareStatus.Identical)
                    {
                        ok &= !AddToList(Steps.TypesStructured, iPairNode.Parent, false, bAllowNewItemsAdding);
                    }

                    if (target != null && target.References != null)
                    {
                        foreach (ICNSNode nodeA in target.References)
                        {
                            try
                            {
                                // FindPair does not use its second argument, so !m_bDirection here
                                // and m_bDirection below find the same pair by id.
                                ICNSPair pairAss = FindPair(nodeA.FullID, !m_bDirection);
                                if (pairAss != null && pairAss.GetCompareStatus() != CompareStatus.Identical)
                                {
                                    // For a type with no bucket the lookup returns null and
                                    // unboxing it throws; the catch below logs that as a reference
                                    // error and moves on.
                                    Steps step = (Steps)SwitchSQLObjectToStepNum(pairAss.ItemType, false);
                                    // References are added only when they pass the same mode rules
                                    // used for the initial gathering.
                                    if (IsGatheredItem(pairAss, m_bDirection))
                                    {
                                        ok &= !AddToList(step, pairAss, false, bAllowNewItemsAdding);
                                    }
                                }
                            }
                            catch (Exception e)
                            {
                                m_iRootManager.PLLogger.LogErrorRes("Exc_ErrOnProcessingRefs",
                                    target.ItemType.ToString().ToLower(), target.NameQuoted, nodeA.FullID.ToString());
                                m_iRootManager.PLLogger.LogException(e);
                            }
                        }
                    }
                }

                CNSNode source2 = (CNSNode)iPairNode.GetSource(m_bDirection);
                if (source2 != null && source2.ReferencedBy != null)
                {
                    foreach (ICNSNode nodeR in source2.ReferencedBy)
                    {
                        try
                        {
                            ICNSPair pairR = FindPair(nodeR.FullID, m_bDirection);
                            if (pairR != null)
                            {
                                // In recreate mode, a dependent already listed under its normal
                                // bucket and not yet flagged is flagged, reopened and ok is
                                // cleared, so the next pass handles its own references as a
                                // recreated object.
                                if (bForRecreate)
                                {
                                    object S = SwitchSQLObjectToStepNum(nodeR.ItemType, false);
                                    if (m_listMngr[S].ContainsBySource(nodeR.FullID, m_bDirection))
                                    {
                                        PairWrapper pw = m_listMngr[S].GetBySource(nodeR.FullID, m_bDirection);
                                        if (pw != null && !pw.RecreateNeedToAlterReferences)
                                        {
                                            pw.RecreateNeedToAlterReferences = true;
                                            pw.Processed = false;
                                            ok = false;
                                        }
                                    }
                                }

                                // In recreate mode a TABLE dependent goes to TablesRecreate, while
                                // every other type goes to its usual bucket.
                                object N = SwitchSQLObjectToStepNum(pairR.ItemType, bForRecreate);

                                if (IsNeedToRecreateDependent(source2, target, pairR))
                                {
                                    // Specific processing acts only on query or staging tables
                                    // built on this object; every other dependent is ignored.
                                    if (bSpecificProcessing)
                                    {
                                        CNS2Table tableR = pairR.GetSource(m_bDirection) as CNS2Table;
                                        if (tableR != null &&
                                            (tableR.Type == CNS2Table.TypeInd.Query
                                             || tableR.Type == CNS2Table.TypeInd.Staging))
                                        {
                                            // The third argument to AddToList is false here,
                                            // unlike the general path below.
                                            ok &= !AddToList(N, pairR, false, true);

                                            // The dependent's own wrapper is looked up in its
                                            // non-recreate bucket; if it is found and not yet
                                            // flagged, it is expanded right away in recreate mode
                                            // instead of waiting for another pass.
                                            object R = SwitchSQLObjectToStepNum(nodeR.ItemType, false);
                                            if (m_listMngr[R].ContainsBySource(nodeR.FullID, m_bDirection))
                                            {
                                                PairWrapper pw =
                                                    m_listMngr[R].GetBySource(nodeR.FullID, m_bDirection);
                                                if (pw != null && !pw.RecreateNeedToAlterReferences)
                                                {
                                                    pw.RecreateNeedToAlterReferences = true;
                                                    pw.Processed = true;
                                                    // Processed was set to true just above, so this
                                                    // recursive call does the wrapper's recreate work
                                                    // now and the next pass will not repeat it.
                                                    ok &= AddRefObjects(pw, true, bAllowNewItemsAdding, false);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // General path: every accepted dependent is added with the
                                        // third argument set to true.
                                        ok &= !AddToList(N, pairR, true, bAllowNewItemsAdding);
                                    }
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            m_iRootManager.PLLogger.LogErrorRes("Exc_ErrOnProcessingRefd",
                                source2.ItemType.ToString().ToLower(), source2.NameQuoted, nodeR.FullID.ToString());
                            m_iRootManager.PLLogger.LogException(e);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Failures outside the per-reference loops are only logged; the caller receives
                // the ok gathered so far.
                m_iRootManager.PLLogger.LogError("Error in AddRefObjects method");
                m_iRootManager.PLLogger.LogException(e);
            }
            return ok;
        }

        /// <summary>
        /// Decides which dependents of a changed object must be recreated with it. For a table
        /// depending on a table: always true when the dependent is a query table, otherwise false
        /// when the source is a base table. For a table depending on an index: true only on z/OS,
        /// for an index on an auxiliary table or when both table sides use partitioned tablespaces
        /// with index-controlled partitioning. A source table with no target that is a z/OS
        /// auxiliary table gives false. Everything else gives true.
        /// </summary>
        private static bool IsNeedToRecreateDependent(ICNSNode iNodeSource, ICNSNode iNodeTarget, ICNSPair dependentPair)
        {
            if (iNodeSource.ItemType == SQLObject.TABLE && dependentPair.ItemType == SQLObject.TABLE)
            {
                // Reads the first side of the dependent, falling back to the second side when the
                // first is absent or not a table.
                CNS2Table second = dependentPair.NodeFirst as CNS2Table ?? dependentPair.NodeSecond as CNS2Table;
                if (second != null && second.Type == CNS2Table.TypeInd.Query)
                {
                    return true;
                }
                // This cast assumes every TABLE source node is a CNS2Table.
                if (((CNS2Table) iNodeSource).Type == CNS2Table.TypeInd.Base)
                {
                    return false;
                }
            }

            if (iNodeSource.ItemType == SQLObject.INDEX && dependentPair.ItemType == SQLObject.TABLE)
            {
                // LUW indexes never force their tables to be recreated; only the z/OS branch can
                // return true.
                if (iNodeSource.DBType == DBInd.ZOS)
                {
                    CNS2Index_ZOS nni = (CNS2Index_ZOS) iNodeSource;

                    if (nni.OnAuxilaryTable)
                    {
                        return true;
                    }

                    // Both sides must be z/OS tables for these casts; either side may be null,
                    // which makes the partitioning test fail and the result false.
                    CNS2Table_ZOS tbl1 = (CNS2Table_ZOS) dependentPair.NodeFirst;
                    CNS2Table_ZOS tbl2 = (CNS2Table_ZOS) dependentPair.NodeSecond;

                    if (tbl1 != null && tbl2 != null && tbl1.TablespacePartitioned && tbl2.TablespacePartitioned &&
                        tbl1.IndexControlledPartitioning && tbl2.IndexControlledPartitioning)
                    {
                        return true;
                    }

                    return false;
                }
                return false;
            }

            // Reached only when the source table is not a base table and the dependent table is
            // not a query table.
            if (iNodeTarget == null && iNodeSource.ItemType == SQLObject.TABLE && dependentPair.ItemType == SQLObject.TABLE)
            {
                CNS2Table_ZOS t = iNodeSource as CNS2Table_ZOS;
                if (t != null && t.Type == CNS2Table.TypeInd.Auxilary)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Every lookup starts from the root pair; bBySource is ignored, so both directions resolve
        /// an id the same way.
        /// </summary>
        private ICNSPair FindPair(NodeId iId, bool bBySource)
        {
            return ((CNSPair)m_iRootManager.GetRootPair()).FindPair(iId);
        }

        /// <summary>
        /// Maps an object type to its step bucket, boxed as object to fit the base signature.
        /// Unlisted types such as PRIMARYKEY, UNIQUE or CHECK give null. Only TABLE depends on
        /// bForRecreate.
        /// </summary>
        protected override object SwitchSQLObjectToStepNum(SQLObject sqlobjType, bool bForRecreate)
        {
            switch (sqlobjType)
            {
                // TYPE goes to the structured-types bucket; distinct types have their own DISTINCT
                // case.
                case SQLObject.TYPE: return Steps.TypesStructured;
                case SQLObject.METHOD: return Steps.Methods;
                // Recreated tables are kept apart so that GatherReferencesAndDependencies
                // processes them in its second phase.
                case SQLObject.TABLE: return bForRecreate ? Steps.TablesRecreate : Steps.Tables;
                case SQLObject.NICKNAME: return Steps.Nicknames;
                case SQLObject.ALIAS: return Steps.Aliases;
                case SQLObject.SYNONYM: return Steps.Synonyms;
                case SQLObject.INDEX: return Steps.Indexes;
                case SQLObject.FUNCTION: return Steps.Functions;
                case SQLObject.PROCEDURE: return Steps.Procedures;
                case SQLObject.TRIGGER: return Steps.Triggers;
                case SQLObject.VIEW: return Steps.Views;
                // Foreign keys have a bucket, but FKeysFrom is not in s_arStepsToPass, so the main
                // gathering pass never scans it.
                case SQLObject.RI: return Steps.FKeysFrom;
                case SQLObject.SEQUENCE: return Steps.Sequences;
                case SQLObject.DISTINCT: return Steps.TypesDistinct;
                case SQLObject.TABLEOFARRAYS: return Steps.TypesArray;
                case SQLObject.FUNCTIONA: return Steps.TypesCursor;
                case SQLObject.ATTRIBUTE: return Steps.TypesRow;
                case SQLObject.MODULE: return Steps.Module;
                case SQLObject.PACKAGE: return Steps.Packages;
                case SQLObject.INDEXEXT: return Steps.IndexExtensions;
                case SQLObject.TRANSFORM: return Steps.Transforms;

                case SQLObject.TABLESPACE: return Steps.Tablespaces;
                case SQLObject.DATABASE: return Steps.Databases;
                case SQLObject.DATABASESET: return Steps.DatabaseSet;
                case SQLObject.PLAN: return Steps.Plans;
                case SQLObject.BUFFERPOOL: return Steps.Bufferpool;
                case SQLObject.DBPARTITIONGROUP: return Steps.DBPartitionGroups;
                case SQLObject.STOGROUP: return Steps.StorageGroup;
                case SQLObject.VARIABLE: return Steps.Variable;
                case SQLObject.WRAPPER: return Steps.Wrappers;
                case SQLObject.SERVER: return Steps.RemoteServers;
                case SQLObject.USER: return Steps.Users;
                case SQLObject.GROUP: return Steps.Groups;
                case SQLObject.USERMAPPING: return Steps.UserMappings;
                case SQLObject.COLLECTION: return Steps.Collections;
                case SQLObject.EVENTMON: return Steps.EventMonitors;
                case SQLObject.SCHEMA: return Steps.Schemas;
                case SQLObject.HISTOGRAMTEMPLATE: return Steps.HistogramTemplate;
                case SQLObject.SECURITYLABELCOMPONENT: return Steps.SecurityLabelComponent;
                case SQLObject.SECURITYPOLICY: return Steps.SecurityPolicies;
                case SQLObject.SECURITYLABEL: return Steps.SecurityLabels;
                case SQLObject.TYPEMAPPING: return Steps.TypeMappings;
                case SQLObject.FUNCTIONMAPPING: return Steps.FunctionMappings;
                case SQLObject.SERVICECLASS: return Steps.ServiceClass;
                case SQLObject.THRESHOLD: return Steps.Threshold;
                case SQLObject.WORKACTIONSET: return Steps.WorkActionSet;
                case SQLObject.WORKCLASSSET: return Steps.WorkClassSet;
                case SQLObject.WORKLOAD: return Steps.WorkLoad;
                case SQLObject.AUDITPOLICY: return Steps.AuditPolicy;
                case SQLObject.ROLE: return Steps.Role;
                case SQLObject.TRUSTEDCONTEXT: return Steps.TrustedContext;
                case SQLObject.MASK: return Steps.Mask;
                case SQLObject.ROWPERMISSION: return Steps.RowPermission;
                case SQLObject.PACKAGE2: return Steps.PlSqlPackage;
                case SQLObject.USAGE: return Steps.UsageList;

                // A null result tells IsGatheredItem that the type cannot be gathered, and makes
                // AddRefObjects' unboxing throw.
                default: return null;
            }
        }

        /// <summary>
        /// Builds a create order and a drop order for the pairs in the given buckets. Each wrapper
        /// is collected under its target id as a create candidate and under its source id as a drop
        /// candidate, and each candidate is then placed by AddInOrderedList.
        /// </summary>
        private void AssembleOrderedLists(out IList<PairWrapper> CreateList, out IList<PairWrapper> DropList,
                                          IEnumerable<Steps> steps)
        {
            CreateList = new List<PairWrapper>();
            DropList = new List<PairWrapper>();

            // Only the first wrapper seen for a given id is kept, because of the ContainsKey
            // checks below.
            Dictionary<NodeId, PairWrapper> dictToptionallyDropped = new Dictionary<NodeId, PairWrapper>();
            Dictionary<NodeId, PairWrapper> dictToOptionallyCreate = new Dictionary<NodeId, PairWrapper>();

            foreach (Steps step in steps)
            {
                foreach (PairWrapper pw in m_listMngr[step].Values)
                {
                    CNS2Node nn = (CNS2Node)pw.GetSource(m_bDirection);
                    if (nn != null)
                    {
                        NodeId nid = nn.FullID;
                        if (!dictToptionallyDropped.ContainsKey(nid))
                        {
                            dictToptionallyDropped.Add(nid, pw);
                        }
                    }

                    CNS2Node nn2 = (CNS2Node)pw.GetTarget(m_bDirection);
                    if (nn2 != null)
                    {
                        NodeId nid = nn2.FullID;
                        if (!dictToOptionallyCreate.ContainsKey(nid))
                        {
                            dictToOptionallyCreate.Add(nid, pw);
                        }
                    }
                }
            }

            // Iterating the dictionary here is fine because AddInOrderedList only reads it; it
            // never adds or removes entries.
            foreach (PairWrapper pw in dictToOptionallyCreate.Values)
            {
                AddInOrderedList(pw, ref CreateList, ref dictToOptionallyCreate, false);
            }

            // Drops use the source-side dictionary, so each dependency walk uses the source nodes'
            // reference lists.
            foreach (PairWrapper pw in dictToptionallyDropped.Values)
            {
                AddInOrderedList(pw, ref DropList, ref dictToptionallyDropped, true);
            }
        }

        /// <summary>
        /// Inserts one wrapper so that, in the create list, it comes before the earliest
        /// already-placed object that references it, and in the drop list after the latest one;
        /// then it places the objects it references, recursively. For example, with view V on table
        /// T: create [V] plus T gives [T, V], and drop [V] plus T gives [V, T].
        /// </summary>
        private void AddInOrderedList(PairWrapper pairWrapper, ref IList<PairWrapper> lOrderedList,
                                      ref Dictionary<NodeId, PairWrapper> dictNotOrderedObjects,
                                      bool bIsDropList)
        {
            if (lOrderedList.Contains(pairWrapper))
            {
                return;
            }

            // These sentinels mean no dependent has been placed yet: -1 for drops and int.MaxValue
            // for creates.
            int maxI = bIsDropList ? -1 : int.MaxValue;
            // A create-only pair is never put in the drop list, and a drop-only pair is never put
            // in the create list.
            CompareStatus csOppositStatus = bIsDropList ? m_csAdded : m_csRemoved;

            if (pairWrapper.GetCompareStatus() == csOppositStatus)
            {
                return;
            }

            // Drops follow the source node's graph and creates the target node's graph; the status
            // check above keeps out pairs that lack the relevant side.
            CNSNode parentNode = (CNSNode)(bIsDropList
                                               ? pairWrapper.GetSource(m_bDirection)
                                               : pairWrapper.GetTarget(m_bDirection));
            // Only dependents already in the list affect the position; dependents placed later are
            // positioned relative to this one when they go through this method themselves.
            foreach (ICNSNode nodeChild in parentNode.ReferencedBy)
            {
                if (nodeChild != null &&
                    dictNotOrderedObjects.ContainsKey(nodeChild.FullID))
                {
                    PairWrapper pwChild =
                        dictNotOrderedObjects[nodeChild.FullID];
                    if (pwChild != null && lOrderedList.Contains(pwChild))
                    {
                        if (bIsDropList)
                        {
                            if (maxI < lOrderedList.IndexOf(pwChild))
                            {
                                maxI = lOrderedList.IndexOf(pwChild);
                            }
                        }
                        else if (maxI > lOrderedList.IndexOf(pwChild))
                        {
                            maxI = lOrderedList.IndexOf(pwChild);
                        }
                    }
                }
            }

            // With no placed dependent, a drop goes to the front and a create goes to the end.
            if (bIsDropList)
            {
                if (maxI == -1)
                {
                    lOrderedList.Insert(0, pairWrapper);
                }
                else
                {
                    lOrderedList.Insert(maxI + 1, pairWrapper);
                }
            }
            else if (maxI == int.MaxValue)
            {
                lOrderedList.Add(pairWrapper);
            }
            else
            {
                // Inserting at the earliest dependent's index shifts that dependent and everything
                // after it one place back.
                lOrderedList.Insert(maxI, pairWrapper);
            }

            // The objects this one references are placed after it has been inserted, so their
            // dependency scan can find it in the list.
            foreach (ICNSNode nodeChild in parentNode.References)
            {
                if (nodeChild != null &&
                    dictNotOrderedObjects.ContainsKey(nodeChild.FullID))
                {
                    PairWrapper pwChild =
                        dictNotOrderedObjects[nodeChild.FullID];
                    if (pwChild != null && !lOrderedList.Contains(pwChild))
                    {
                        AddInOrderedList(pwChild, ref lOrderedList,
                                         ref dictNotOrderedObjects,
                                         bIsDropList);
                    }
                }
            }
        }

        /// <summary>
        /// Given a auxiliary table, restrict scripting indexes on it.
        /// </summary>
        /// <param name="oTable">
        /// </param>
        /// <param name="listRestrictedAuxTables">
        /// </param>
        /// <returns>
        /// </returns>
        private bool RestrictScripting(CNS2Table oTable, ICollection<NodeId> listRestrictedAuxTables)
        {
            // Records the table id and returns true only for an auxiliary table that references at
            // least one TABLE node. Any exception, for example a null References, is logged and
            // treated as false.
            try
            {
                if (oTable != null && oTable.Type == CNS2Table.TypeInd.Auxilary && oTable.References.Any())
                {
                    foreach (var listing in oTable.References)
                    {
                        SQLObject msg = listing.ItemType;

                        if (msg == SQLObject.TABLE)
                        {
                            // Returns at the first table reference found, so a single call adds
                            // the id at most once.
                            listRestrictedAuxTables.Add(oTable.FullID);
                            return true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                m_iRootManager.PLLogger.LogError("Error checking aux table scripting restrictions.");
                m_iRootManager.PLLogger.LogException(e);
            }
            return false;
        }

        /// <summary>
        /// Given an Aux index, restrict scripting it.
        /// </summary>
        /// <param name="oIndex">
        /// </param>
        /// <param name="listRestrictedAuxTables">
        /// </param>
        /// <returns>
        /// </returns>
        private bool RestrictScripting(CNS2Index_ZOS oIndex, ICollection<NodeId> listRestrictedAuxTables)
        {
            try
            {
                // Every condition must hold, including that the index's table id was already
                // recorded by the table overload. The table must therefore be checked first, with
                // the same collection.
                return listRestrictedAuxTables != null && oIndex != null && oIndex.OnAuxilaryTable && oIndex.References.Any() &&
                            listRestrictedAuxTables.Contains(oIndex.GetTableId());
            }
            catch (Exception e)
            {
                m_iRootManager.PLLogger.LogError("Error checking aux index scripting restrictions.");
                m_iRootManager.PLLogger.LogException(e);
                return false;
            }
        }

        #region Execute script

        public static string Execute(ICNSRootManager iRootManager, bool bDirection, CNSScript Script,
                                     ICommandProgress iProgress)
        {
            if (iRootManager == null)
            {
                throw new ArgumentNullException("iRootManager");
            }

            if (Script == null)
            {
                throw new ArgumentNullException("Script");
            }

            // Trimmed from server output before it is logged: carriage return, line feed, form
            // feed and space.
            char[] crlfw = "\r\n\f ".ToCharArray();
            string result = null;

            //Use correct connection for direction
            ICNSConnection conn = bDirection ? iRootManager.ServerFirst.Connection : iRootManager.ServerSecond.Connection;

            // Show progress
            CNSPLProgress plProgress = new CNSPLProgress(iRootManager);
            plProgress.Progress = iProgress;
            plProgress.SetIndexInterval(0, 100);
            plProgress.Caption = Resources.Progress_cap_ScriptExecution;
            plProgress.Message = Resources.Progress_msg_Init;

            // The progress total is the number of actions; DoStep below runs once per command
            // string that those actions produce.
            int nCommandCount = 0;
            foreach (CNSScriptBlock action in Script.Blocks)
            {
                nCommandCount += action.Actions.Count;
            }
            plProgress.Init(nCommandCount);

            // Reconnects so the run starts on a fresh connection before any transaction is opened.
            conn.Disconnect();
            conn.Connect();

            // With NoTransaction the transaction stays null, and every commit and rollback below
            // checks for that.
            IDbTransaction iTransaction = Script.NoTransaction ? null : conn.Connection.BeginTransaction();

            // Trailing characters stripped from each statement: the configured terminator plus
            // space, semicolon, CR and LF. String.Concat treats a null option as an empty string.
            char[] charsToRemove = string.Concat(iRootManager.PLSettings.GetOption(PlOptionIdx.OPT_STATEMENT_TERMINATOR), " ;\r\n").ToCharArray();

            Regex reg = new Regex(@"(?:--.*?(\n|\z))|(?:/\*.*?\*/)|((?<match>\w+)(?=\W))",
                                  RegexOptions.Singleline);
            Regex regType =
                new Regex(@"(?<flag>(?<=^[\s]*/\*#).*?(?=#))#(?<extension>.+?(?=\*/)){0,1}",
                          RegexOptions.Multiline | RegexOptions.Singleline);

            StringBuilder proceduceCreatingMessages = new StringBuilder();

            for (int iAction = 0; iAction < Script.Blocks.Count; iAction++)
            {
                CNSScriptBlock actionBlock = (CNSScriptBlock) Script.Blocks[iAction];

                for (int iCommand = 0; iCommand < actionBlock.Actions.Count; iCommand++)
                {
                    // The block name is shown and logged once, before the block's first command.
                    if (iCommand == 0)
                    {
                        plProgress.Description = actionBlock.Name;
                        if (!string.IsNullOrEmpty(actionBlock.Name))
                        {
                            iRootManager.PLLogger.LogInfo(actionBlock.Name);
                        }
                    }

                    IScriptAction iScriptAction = actionBlock.Actions[iCommand];
                    IList<string> lCommands = iScriptAction.GetScript();

                    for (int iCmdIndex = 0; iCmdIndex < lCommands.Count; iCmdIndex++)
                    {
                        string msg = lCommands[iCmdIndex];
                        try
                        {
                            int index = -1;
                            // Only the first word match counts; comment matches carry no 'match'
                            // group and are passed over.
                            foreach (Match match in reg.Matches(msg))
                            {
                                if (match.Groups["match"].Success)
                                {
                                    index = match.Groups["match"].Index;
                                    break;
                                }
                            }

                            string sExecuteStmt;
                            string sExecuteStmtNoComments;

                            // With no statement word the whole text counts as comments; flags are
                            // still handled, but the empty statement is skipped later.
                            if (index < 0)
                            {
                                sExecuteStmt = string.Empty;
                                sExecuteStmtNoComments = msg;
                            }
                            else
                            {
                                // The statement runs from the first word to the end, minus
                                // trailing terminators; everything before the word becomes the
                                // comment prefix that is searched for flags.
                                sExecuteStmt = msg.Remove(0, index).TrimEnd(charsToRemove);
                                sExecuteStmtNoComments = msg.Substring(0, index).Trim();
                            }

                            List<string> lExecComDescr = new List<string>();
                            Dictionary<string, string> extensions = new Dictionary<string, string>();

                            if (!string.IsNullOrEmpty(sExecuteStmtNoComments))
                            {
                                var matches = regType.Matches(sExecuteStmtNoComments);
                                foreach (Match match in matches)
                                {
                                    if (match.Groups["flag"].Success)
                                    {
                                        string flag = match.Groups["flag"].Value.Trim().ToUpperInvariant();
                                        lExecComDescr.Add(flag);
                                        if (match.Groups["extension"].Success)
                                        {
                                            // A flag repeated with an extension in the same
                                            // command makes Add throw, which ends execution
                                            // through the catch below.
                                            extensions.Add(flag, match.Groups["extension"].Value.Trim());
                                        }
                                    }
                                }
                            }

                            // Plain execution is the default. The bind, DB2CMD and DSNTPSMP
                            // handlers turn it off; EXEC FROM FILE leaves it on, so the statement
                            // after that flag also runs.
                            bool isExec = true;
                            // A connection closed by an earlier command (for example EXEC DB2CMD)
                            // is tested and reopened here, and a new transaction is begun even
                            // when Script.NoTransaction is set. If reconnecting fails, the failure
                            // is only logged, and plain execution below then throws.
                            if (conn.Connection == null || conn.Connection.State != ConnectionState.Open)
                            {
                                iRootManager.PLLogger.LogInfo(Resources.Log__ExecConnectionBroken_Connecting);
                                if (conn.TestConnection(ref result))
                                {
                                    conn.Connect();
                                    iTransaction = conn.Connection.BeginTransaction();
                                    iRootManager.PLLogger.LogInfo(Resources.Log__ExecConnected);
                                }
                                else
                                {
                                    iRootManager.PLLogger.LogInfo(Resources.Log__ExecConnectionBroken_CanNotConnect);
                                    iRootManager.PLLogger.LogInfo(result);
                                }
                            }

                            // A command may carry several flags; they are handled in the order
                            // they appear.
                            for (int i = 0; i < lExecComDescr.Count; i++)
                            {
                                char addQuotes;

                                switch (lExecComDescr[i])
                                {
                                    case "EXEC FROM FILE":
                                    case "EXEC FROM FILE USING @":
                                        iRootManager.PLLogger.LogInfo(Resources.Log__ExecFileExecStarted);
                                        // The character passed to ExecDB2CLPEX is '@' for the
                                        // USING @ variant and ';' otherwise.
                                        addQuotes = lExecComDescr[i] == "EXEC FROM FILE USING @" ? '@' : ';';
                                        // Without a non-empty extension there is no file to run,
                                        // so this flag is skipped and the next one is handled.
                                        if (!extensions.ContainsKey(lExecComDescr[i]) || string.IsNullOrEmpty(extensions[lExecComDescr[i]]))
                                        {
                                            continue;
                                        }
                                        // CR, LF, space, semicolon and quote characters are
                                        // trimmed from the extension before it is used as the file
                                        // argument.
                                        result = CNS2Connection.ExecDB2CLPEX(extensions[lExecComDescr[i]].Trim("\r\n ;\"\'".ToCharArray()), addQuotes);

                                        if (!string.IsNullOrEmpty(result))
                                        {
                                            string res = string.Format("{0}    \r\n\r\n{1}", lExecComDescr[i], result);
                                            proceduceCreatingMessages.Append(res);
                                            proceduceCreatingMessages.Append("\r\n");
                                            iRootManager.PLLogger.LogInfo(res);
                                        }
                                        iRootManager.PLLogger.LogInfo(Resources.Log__ExecFileExecFinished);
                                        isExec = true;
                                        break;
                                    case "CALL SQLABNDX":
                                        // The bind uses the connection's current schema as the
                                        // collection; the text it returns is logged but not
                                        // executed.
                                        result = BindPkg(sExecuteStmt, conn.Parameters.CurrentSchema, conn, iRootManager.PLLogger);
                                        if (result != null && result.Trim(crlfw) != string.Empty)
                                        {
                                            proceduceCreatingMessages.Append(result.Trim(crlfw));
                                            iRootManager.PLLogger.LogInfo(result.Trim(crlfw));
                                        }
                                        isExec = false;
                                        break;
                                    case "EXEC DB2CMD":
                                        // An open connection is committed and closed before the
                                        // external command runs; the connection check on the next
                                        // command reopens it with a new transaction.
                                        if (conn.Connection != null && conn.Connection.State == ConnectionState.Open)
                                        {
                                            proceduceCreatingMessages.AppendFormat(Resources.Exec__DisconnectedToExecCmd, sExecuteStmt);
                                            proceduceCreatingMessages.Append("\r\n\r\n");
                                            iRootManager.PLLogger.LogInfo(
                                                string.Format(PLHelper.GetResString("Log__ExecDisconnectedToExecCmd"),
                                                sExecuteStmt));
                                            if (iTransaction != null && iTransaction.Connection != null)
                                            {
                                                iTransaction.Commit();
                                            }
                                            conn.Disconnect();
                                        }
                                        result = CNS2Connection.ExecDB2CMD(sExecuteStmt.Trim("\r\n ;".ToCharArray()));
                                        result = result.Trim(crlfw);
                                        if (result != null && result.Trim(crlfw) != string.Empty)
                                        {
                                            string res = string.Format("{0}\r\n\r\n{1}", sExecuteStmt, result.Trim(crlfw));
                                            proceduceCreatingMessages.Append(res);
                                            proceduceCreatingMessages.Append("\r\n");
                                            iRootManager.PLLogger.LogInfo(res);
                                        }
                                        isExec = false;
                                        break;
                                    // The procedure name passed is the literal "sProcedureName";
                                    // the four options must be set, since ToString is called on
                                    // each of them.
                                    case "CALL DSNTPSMP": // ZOS
                                        result = ((CNS2Connection) conn).ExecDSNTPSMP("sProcedureName",
                                                                 iRootManager.PLSettings.GetOption(
                                                                     PlOptionIdx.OPT_DSNTPSMP_WLM_ENV)
                                                                     .ToString(),
                                                                 iRootManager.PLSettings.GetOption(
                                                                     PlOptionIdx.OPT_DSNTPSMP_JAVAPATH)
                                                                     .ToString(),
                                                                 iRootManager.PLSettings.GetOption(
                                                                     PlOptionIdx.OPT_DSNTPSMP_WLM_PH)
                                                                     .ToString(),
                                                                 iRootManager.PLSettings.GetOption(
                                                                     PlOptionIdx.OPT_DSNTPSMP_WLM_ENC)
                                                                     .ToString(), sExecuteStmt,
                                                                 iTransaction);
                                        if (!string.IsNullOrEmpty(result))
                                        {
                                            proceduceCreatingMessages.Append(result);
                                            // Only the exact result "error" aborts the run; any
                                            // other non-empty text is logged as a warning.
                                            if (result == "error")
                                            {
                                                iRootManager.PLLogger.LogError(
                                                    "Procedure sProcedureName is not created.");
                                                throw new ApplicationException(
                                                    "Error occures when trying to create procedure.");
                                            }
                                            iRootManager.PLLogger.LogWarning(result);
                                        }
                                        isExec = false;

                                        break;
                                }
                            }

                            // Commands that were only flags or comments end here, after their flag
                            // handlers have run.
                            if (sExecuteStmt == string.Empty)
                            {
                                continue;
                            }

                            // The throw stays inside the try, so a closed connection also goes
                            // through the rollback and wrapping path.
                            if (isExec)
                            {
                                if (conn.Connection != null && conn.Connection.State == ConnectionState.Open)
                                {
                                    // The statement is passed by ref, and the message uses
                                    // whatever text the call leaves in it.
                                    result = conn.ExecuteNonQuery(ref sExecuteStmt, iTransaction);
                                    if (result != null && result.Trim() != string.Empty)
                                    {
                                        string res = string.Format("{0}\r\n\r\n{1}", sExecuteStmt, result.Trim(crlfw));
                                        proceduceCreatingMessages.Append(res);
                                        proceduceCreatingMessages.Append("\r\n\r\n");
                                        iRootManager.PLLogger.LogInfo(res);
                                    }
                                }
                                else
                                {
                                    throw new ApplicationException("Error occures when trying to exec command.");
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // Rollback is best effort; its own exceptions are swallowed so that
                            // the original error is what gets reported.
                            if (iTransaction != null && iTransaction.Connection != null)
                            {
                                try
                                {
                                    iTransaction.Rollback();
                                }
                                catch (Exception)
                                {
                                }
                            }
                            iRootManager.PLLogger.LogError(Resources.Log__ExecutionError);
                            iRootManager.PLLogger.LogInfo(Resources.Log__ExecutionError_Command, msg);
                            iRootManager.PLLogger.LogException(e);
                            conn.Disconnect();
                            // Rethrown with the failed command text and the inner message, in a
                            // form that depends on whether the script ran without a transaction;
                            // the original exception is kept as the inner exception.
                            throw new ApplicationException(
                                string.Format(
                                    Script.NoTransaction
                                        ? Resources.Execution_CommandExecError_NoTran
                                        : Resources.Execution_CommandExecError, msg, e.Message), e);
                        }
                        finally
                        {
                            // Progress advances once per command string, whether it succeeded or
                            // failed.
                            plProgress.DoStep();
                        }
                    }
                }
            }

            // Committed only if a transaction exists and is still attached to a connection.
            if (iTransaction != null && iTransaction.Connection != null)
            {
                iTransaction.Commit();
            }
            conn.Disconnect();
            // A header is added only when some command produced output; otherwise an empty string
            // is returned.
            if (proceduceCreatingMessages.Length > 0)
            {
                proceduceCreatingMessages.Insert(0, Resources.Execution_MessagesDuringExecHeader);
            }
            return proceduceCreatingMessages.ToString();
        }

        private static string BindPkg(string sCommandNoComments, string sSchemaName, ICNSConnection iConnection,
                                      ICNSPLLogger iLogger)
        {
            // '.' does not cross line breaks here, so only the rest of the BIND line is taken as
            // the file name.
            Match m = Regex.Match(sCommandNoComments, "(?<=BIND )(?<match>.+)",
                                  RegexOptions.Compiled | RegexOptions.IgnoreCase);

            BNDParms BNDParms;
            if (m.Success)
            {
                string sFileName = m.Value.Trim();
                // Surrounding single quotes are removed only when the name both starts and ends
                // with one.
                if (sFileName[0] == '\'' && sFileName[sFileName.Length - 1] == '\'')
                {
                    sFileName = sFileName.Trim(new char[] { '\'' }).Trim();
                }

                // delete .bnd extension
                if (sFileName.Substring(sFileName.Length - 4, 4).ToLower() == ".bnd")
                {
                    // The Substring check above needs at least four characters, so a shorter file
                    // name throws here.
                    sFileName = sFileName.Remove(sFileName.Length - 4, 4);
                }

                // some default values
                BNDParms = new BNDParms();

                // Options must sit on later lines that start with whitespace. The name is either
                // TRANSFORM GROUP or a single word, and the value is the rest of the line. For
                // example, '\n   ISOLATION CS' gives option ISOLATION with value CS.
                MatchCollection mc = Regex.Matches(sCommandNoComments, @"(?<=\n\s+)((?<tgopt>TRANSFORM\s+GROUP)|(?<option>\w+))\s+(?<value>.+)",
                                                   RegexOptions.Compiled | RegexOptions.IgnoreCase);

                foreach (Match optmatch in mc)
                {
                    // Each matched line sets one field; a word option is tried first, and
                    // otherwise the line is the TRANSFORM GROUP form. An unrecognised value leaves
                    // the field as it was.
                    if (optmatch.Groups["value"].Success)
                        if (optmatch.Groups["option"].Success)
                        {
                            switch (optmatch.Groups["option"].Value.ToUpperInvariant().Trim())
                            {
                                case "BLOCKING":
                                    switch (optmatch.Groups["value"].Value.ToUpperInvariant().Trim())
                                    {
                                        case "UNAMBIG": BNDParms.RowBlocking = 0; break;
                                        case "ALL": BNDParms.RowBlocking = 1; break;
                                        case "NO": BNDParms.RowBlocking = 2; break;
                                    }
                                    break;

                                case "DATETIME":
                                    // Any DATETIME line sets 48 first, so an unrecognised value
                                    // gets the same code as DEF.
                                    BNDParms.DateTime = 48;
                                    switch (optmatch.Groups["value"].Value.ToUpperInvariant().Trim())
                                    {
                                        case "DEF": BNDParms.DateTime = 48; break;
                                        case "USA": BNDParms.DateTime = 49; break;
                                        case "EUR": BNDParms.DateTime = 50; break;
                                        case "ISO": BNDParms.DateTime = 51; break;
                                        case "JIS": BNDParms.DateTime = 52; break;
                                        case "LOC": BNDParms.DateTime = 53; break;
                                    }
                                    break;

                                // ANY gives 0; any other value must parse as an integer, otherwise
                                // it is logged and Degree keeps its previous value.
                                case "DEGREE":
                                    switch (optmatch.Groups["value"].Value.ToUpperInvariant().Trim())
                                    {
                                        case "ANY":
                                            BNDParms.Degree = 0;
                                            break;

                                        default:
                                            try
                                            {
                                                BNDParms.Degree = Convert.ToInt32(optmatch.Groups["value"].Value);
                                            }
                                            catch
                                            {
                                                if (iLogger != null)
                                                {
                                                    iLogger.LogInfoRes("Log__ErrorConvertingPkgDegree");
                                                }
                                            }
                                            break;
                                    }
                                    break;

                                case "DYNAMICRULES":
                                    switch (optmatch.Groups["value"].Value.ToUpperInvariant().Trim())
                                    {
                                        case "RUN": BNDParms.DynamicRules = 1; break;
                                        case "BIND": BNDParms.DynamicRules = 2; break;
                                        case "INVOKERUN": BNDParms.DynamicRules = 3; break;
                                        case "DEFINERUN": BNDParms.DynamicRules = 4; break;
                                        case "INVOKEBIND": BNDParms.DynamicRules = 5; break;
                                        case "DEFINEBIND": BNDParms.DynamicRules = 6; break;
                                    }
                                    break;

                                case "EXPLAIN":
                                    switch (optmatch.Groups["value"].Value.ToUpperInvariant().Trim())
                                    {
                                        case "NO": BNDParms.Explain = 0; break;
                                        case "YES": BNDParms.Explain = 1; break;
                                        case "ALL": BNDParms.Explain = 2; break;
                                        case "REOPT": BNDParms.Explain = 3; break;
                                    }
                                    break;

                                case "EXPLSNAP":
                                    switch (optmatch.Groups["value"].Value.ToUpperInvariant().Trim())
                                    {
                                        case "NO": BNDParms.ExplainSnap = 0; break;
                                        case "YES": BNDParms.ExplainSnap = 1; break;
                                        case "ALL": BNDParms.ExplainSnap = 2; break;
                                        case "REOPT": BNDParms.ExplainSnap = 3; break;
                                    }
                                    break;

                                case "FEDERATED":
                                    switch (optmatch.Groups["value"].Value.ToUpperInvariant().Trim())
                                    {
                                        case "NO": BNDParms.Federated = 0; break;
                                        case "YES": BNDParms.Federated = 1; break;
                                    }
                                    break;

                                case "FUNCPATH":
                                    // FUNCPATH, OWNER and QUALIFIER take the whole trimmed rest of
                                    // the line as free text.
                                    BNDParms.FuncPath = optmatch.Groups["value"].Value.Trim();
                                    break;

                                case "INSERT":
                                    switch (optmatch.Groups["value"].Value.ToUpperInvariant().Trim())
                                    {
                                        // 0 - "DEF", 1 - "BUF"
                                        case "DEF": BNDParms.Insert = 0; break;
                                        case "BUF": BNDParms.Insert = 1; break;
                                    }
                                    break;

                                case "ISOLATION":
                                    switch (optmatch.Groups["value"].Value.ToUpperInvariant().Trim())
                                    {
                                        // 0 - "RR", 1 - "CS", 2 - "UR", 3 - "RS", 4 - "NC"
                                        case "RR": BNDParms.Isolation = 0; break;
                                        case "CS": BNDParms.Isolation = 1; break;
                                        case "UR": BNDParms.Isolation = 2; break;
                                        case "RS": BNDParms.Isolation = 3; break;
                                        case "NC": BNDParms.Isolation = 4; break;
                                    }
                                    break;

                                case "OWNER":
                                    BNDParms.Owner = optmatch.Groups["value"].Value.Trim();
                                    break;

                                case "QUALIFIER":
                                    BNDParms.Qualifier = optmatch.Groups["value"].Value.Trim();
                                    break;

                                case "QUERYOPT":
                                    try
                                    {
                                        BNDParms.QueryOpt = Convert.ToInt32(optmatch.Groups["value"].Value.Trim());
                                    }
                                    catch
                                    {
                                        if (iLogger != null)
                                        {
                                            iLogger.LogInfo("Log__ErrorConvertingPkgQueryOpt");
                                        }
                                    }
                                    break;

                                case "SQLERROR":
                                    switch (optmatch.Groups["value"].Value.ToUpperInvariant().Trim())
                                    {
                                        case "NOPACKAGE": BNDParms.SqlError = 0; break;
                                        case "CHECK": BNDParms.SqlError = 1; break;
                                        case "CONTINUE": BNDParms.SqlError = 2; break;
                                    }
                                    break;

                                case "SQLWARN":
                                    switch (optmatch.Groups["value"].Value.ToUpperInvariant().Trim())
                                    {
                                        case "NO": BNDParms.SqlWarn = 0; break;
                                        case "YES": BNDParms.SqlWarn = 1; break;
                                    }
                                    break;

                                case "VALIDATE":
                                    switch (optmatch.Groups["value"].Value.ToUpperInvariant().Trim())
                                    {
                                        case "BIND": BNDParms.Validate = 0; break;
                                        case "RUN": BNDParms.Validate = 1; break;
                                    }
                                    break;

                                case "REOPT":
                                    switch (optmatch.Groups["value"].Value.ToUpperInvariant().Trim())
                                    {
                                        case "NONE": BNDParms.Reopt = 2; break;
                                        case "ALWAYS": BNDParms.Reopt = 4; break;
                                        case "ONCE": BNDParms.Reopt = 3; break;
                                    }
                                    break;
                            }
                        }
                        else if (optmatch.Groups["tgopt"].Success)
                        {
                            BNDParms.TransformGroup = optmatch.Groups["value"].Value.Trim();
                        }
                }

                // An empty string is passed for each string option that is not given.
                if (BNDParms.TransformGroup == null)
                {
                    BNDParms.TransformGroup = string.Empty;
                }
                if (BNDParms.FuncPath == null)
                {
                    BNDParms.FuncPath = string.Empty;
                }
                if (BNDParms.Owner == null)
                {
                    BNDParms.Owner = string.Empty;
                }
                if (BNDParms.Qualifier == null)
                {
                    BNDParms.Qualifier = string.Empty;
                }

                // The connection must be an open DB2Connection; its internal handle is passed as a
                // 32-bit int. The schema name is the collection id and must be non-null, because
                // its Length is passed as well.
                int sql = PackageCreate(((DB2Connection)iConnection.Connection).InternalConnectionHandle.ToInt32()
                                        , sFileName
                                        , sSchemaName
                                        , sSchemaName.Length
                                        , BNDParms.RowBlocking
                                        , BNDParms.DateTime
                                        , BNDParms.Degree
                                        , BNDParms.DynamicRules
                                        , BNDParms.Explain
                                        , BNDParms.ExplainSnap
                                        , BNDParms.Federated
                                        , BNDParms.FuncPath, BNDParms.FuncPath.Length
                                        , BNDParms.Insert
                                        , BNDParms.Isolation
                                        , BNDParms.Owner, BNDParms.Owner.Length
                                        , BNDParms.Qualifier, BNDParms.Qualifier.Length
                                        , BNDParms.QueryOpt
                                        , BNDParms.SqlError
                                        , BNDParms.SqlWarn
                                        , BNDParms.Validate
                                        , BNDParms.Reopt
                                        , BNDParms.TransformGroup, BNDParms.TransformGroup.Length);

                // The native bind is expected to write its messages next to the bind file, under
                // the same base name plus .msg.
                string messageFileName = sFileName + ".msg";
                try
                {
                    // With no message file the bind counts as failed; a negative return value is
                    // included in the error message as the SQL code.
                    if (!File.Exists(messageFileName))
                    {
                        if (sql < 0)
                        {
                            throw new ApplicationException(PLHelper.GetResString("Exc_ErrDuringPkgBind_WithSqlCode", sql));

                        }
                        throw new ApplicationException(PLHelper.GetResString("Exc_ErrDuringPkgBind"));
                    }
                    using (StreamReader sr = new StreamReader(messageFileName, Encoding.Default))
                    {
                        string line;
                        if ((line = sr.ReadToEnd()) != null)
                        {
                            // SQL0092N anywhere in the messages, in any case, turns the whole
                            // message text into an exception; otherwise the text goes back to
                            // Execute for logging.
                            if (Regex.IsMatch(line, "SQL0092N", RegexOptions.IgnoreCase))
                            {
                                throw new ApplicationException(line);
                            }
                            return line;
                        }
                    }
                    return string.Empty;
                }
                catch (ApplicationException)
                {
                    // Bind errors raised above pass through unchanged; any other failure while
                    // reading gives an empty result.
                    throw;
                }
                catch
                {
                    return string.Empty;
                }
                finally
                {
                    try
                    {
                        // The message file is removed in every case, and failures to delete it are
                        // ignored.
                        File.Delete(messageFileName);
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            // A command flagged for bind but lacking BIND is not an error: the warning text is
            // returned, and Execute logs it.
            return sCommandNoComments + "\r\n\r\nWarning: Wrong flag. Command is not a BIND command. Script has being ignored.";
        }

        #endregion

        /// <summary>
        /// Marks a pair for drop and carries the drop to the objects that reference its second
        /// node. Dependent packages outside the sync set are marked for rebind instead. For table
        /// pairs, a referencing tablespace is dropped only when DropTablespaceForTable agrees.
        /// Dependents that revalidate on their own are left alone when recreating. With
        /// withRecreate set, the pair is then also marked for creation, subject to the filter rules
        /// below.
        /// </summary>
        private void SetDrop(ICNSPair pair, bool withRecreate, bool hasDependencies = false)
        {
            // The early return on WillDropped stops cycles in the reference graph from recursing
            // without end.
            if (pair.WillDropped)
                return;
            pair.WillDropped = true;

            // Distinct and structured types being dropped are recorded in TempData, which later
            // becomes the ClearTemp block.
            if (pair is CNS2PairDistinctType || pair is CNS2PairStructuredType)
            {
                TempData.AddType(pair);
            }

            // The pair must have a second node; its ReferencedBy list drives the cascade.
            foreach (CNSNode child in ((CNSNode)pair.NodeSecond).ReferencedBy)
            {
                ICNSPair childPair = PairByNode(child);

                if (childPair != null)
                {
                    // A dependent package missing from the first side, or outside SyncIdList, is
                    // only rebound, never dropped.
                    if (child.ItemType == SQLObject.PACKAGE)
                    {
                        if (childPair.NodeFirst == null ||
                            (m_iRootManager.SyncIdList != null &&
                                !m_iRootManager.SyncIdList.Contains(childPair.NodeFirst.RealFullID)))
                        {
                            childPair.WillRebind = true;
                            continue;
                        }
                    }

                    // UDB functions marked PLSQL are never dropped as dependents.
                    if (child is CNS2Function_UDB && ((CNS2Function_UDB)child).PLSQL)
                        continue;

                    if (pair is CNS2PairPackage)
                    {
                        if ((
                             !(child is CNS2Procedure_UDB) && !(child is CNS2Function_UDB)) ||
                             (pair.NodeFirst != null && pair.NodeFirst is CNS2Package_UDB &&
                             ((CNS2Package_UDB) pair.NodeFirst).CreatedBySystem) ||
                            (pair.NodeSecond == null || !(pair.NodeSecond is CNS2Package_UDB) ||
                             !((CNS2Package_UDB) pair.NodeSecond).CreatedBySystem))
                        {
                            continue;
                        }
                    }
                    else if (pair is CNS2PairTable && child is CNS2Tablespace && !DropTablespaceForTable(pair as CNS2PairTable, child as CNS2Tablespace))
                    {
                        // The table keeps this tablespace, so the tablespace is neither dropped
                        // nor recreated.
                        continue;
                    }
                    else if (withRecreate && pair is CNS2PairTable && child is CNS2Trigger) // recreate base table cause dependent trigger to be dropped / recreated
                    {
                        // Recreating a table drops and recreates every trigger on it, and those
                        // triggers never inherit hasDependencies.
                        SetDrop(childPair, true, false);
                    }
                    else if (withRecreate && m_iRootManager.ServerForExecute is CNS2Database &&
                        ((CNS2Database)m_iRootManager.ServerForExecute).HasAutoRevalidation && child is CNS2Node && ((CNS2Node)child).SupportsAutomaticRevalidation)
                    {
                        // object should revalidated automatically, so no actions needed
                        continue;
                    }
                    else
                    {
                        // A dependent is recreated when its parent is recreated or when it still
                        // exists on the first side; hasDependencies tells variable pairs to warn
                        // about parameter changes.
                        SetDrop(childPair, withRecreate || childPair.NodeFirst != null, true);
                    }
                }
            }

            // Recreation is skipped when OPT_UPDATEREFERENCESTARGETDB is on, a primary id list
            // exists, and this pair's first node is not in it.
            if (withRecreate)
            {
                if (!m_iRootManager.PLSettings.GetBoolean(PlOptionIdx.OPT_UPDATEREFERENCESTARGETDB)
                    || (primaryIdList == null || (pair.NodeFirst != null && primaryIdList.Contains(pair.NodeFirst.RealFullID))))
                {
                    // A drop-only pair (no first node) is recreated only if it lies outside a
                    // non-null SyncIdList; when SyncIdList is null it stays dropped.
                    if (pair.NodeFirst != null || (m_iRootManager.SyncIdList != null && !m_iRootManager.SyncIdList.Contains(pair.NodeSecond.RealFullID)))
                    {
                        // The warning is set only when this variable is being recreated as a
                        // dependent of another dropped object.
                        if (pair is CNS2PairVariable && hasDependencies)
                            ((CNS2PairVariable)pair).ShowParametersChangeWarning = true;
                        SetCreate(pair);
                    }
                }
            }
        }

        /// <summary>
        /// Asks the table on the second side whether this tablespace has to be dropped along with
        /// it. Pairs that are neither UDB nor z/OS tables, or that have no node at all, default to
        /// true.
        /// </summary>
        private bool DropTablespaceForTable(CNS2PairTable pairTable, CNS2Tablespace tspace)
        {
            // Only the presence of a node is checked here; both branches below read the second
            // node.
            var cnode = pairTable.NodeSecond ?? pairTable.NodeFirst;
            if (cnode != null)
            {
                if (pairTable is CNS2PairTable_UDB)
                {
                    var udbTbl = (CNS2Table_UDB)pairTable.NodeSecond;
                    return udbTbl.NeedDropTablespace(tspace);
                }
                if (pairTable is CNS2PairTable_ZOS)
                {
                    var zosTbl = (CNS2Table_ZOS)pairTable.NodeSecond;
                    return zosTbl.NeedDropTablespace(tspace);
                }
            }

            return true;
        }

        /// <summary>
        /// Marks a pair for creation and brings back dependents that were dropped along with it.
        /// The first node is used, or the second when there is no first.
        /// </summary>
        private void SetCreate(ICNSPair pair)
        {
            if (pair.WillCreated)
                return;
            pair.WillCreated = true;

            // At least one side must be non-null, since ReferencedBy is read from the chosen node.
            CNSNode cn = (CNSNode)pair.NodeFirst ?? (CNSNode)pair.NodeSecond;

            foreach (ICNSNode child in cn.ReferencedBy)
            {
                ICNSPair childPair = PairByNode(child);

                if (childPair != null)
                {
                    if (child.ItemType == SQLObject.PACKAGE)
                    {
                        // A dependent package missing from the first side, or outside SyncIdList,
                        // ends the walk with return, so any dependents after it in the list are
                        // not visited.
                        if (childPair.NodeFirst == null ||
                            (m_iRootManager.SyncIdList != null &&
                             !m_iRootManager.SyncIdList.Contains(childPair.NodeFirst.RealFullID)))
                        {
                            return;
                        }
                    }

                    // Only dependents already marked for drop are recreated; untouched dependents
                    // stay as they are.
                    if (childPair.WillDropped)
                    {
                        SetCreate(childPair);
                    }
                }
            }
        }

        /// <summary>
        /// Marks a pair for alter. For a UDB table pair whose second table has column ids the first
        /// table lacks, every trigger that references the first table is dropped and recreated
        /// through SetDrop.
        /// </summary>
        private void SetAlter(ICNSPair pair)
        {
            pair.WillAltered = true;

            if (pair is CNS2PairTable_UDB)
            {
                CNS2Table firstTable = (CNS2Table) pair.NodeFirst;
                CNS2Table secondTable = (CNS2Table) pair.NodeSecond;

                if (firstTable != null && secondTable != null)
                {
                    // For example, second columns {A,B,C} and first columns {A,B} give [C], which
                    // is enough to recreate the triggers.
                    List<NodeId> diff = (from x in secondTable.Columns select x.FullID).Except(from x in firstTable.Columns select x.FullID).ToList();
                    if(diff != null && diff.Count > 0)
                    {
                        foreach (ICNSNode child in firstTable.ReferencedBy)
                        {
                            if (child is CNS2Trigger)
                            {
                                ICNSPair childPair = PairByNode(child);
                                SetDrop(childPair, true);
                            }
                        }
                    }
                }
            }
        }

        #region Pair Handling and Script Assembly

        /// <summary>
        /// Builds the script in phases. It refreshes the pairs, picks the selected ones, and marks
        /// each for drop, create, recreate or alter. The marks become actions, sorted by
        /// reference-graph rank. Data, reorg, rebind, runstats, statistics and check-data actions
        /// are derived next. Blocks are appended in a fixed order, ending with a schema reset, a
        /// deferred Recovery block and an optional snapshot dump. GenerateRecoveryScript runs this
        /// again with _recoveryGenerating set.
        /// </summary>
        private CNSScript GenerateScript2(CNSPLProgress plProgress)
        {
            // These casts require a CNS2RootManager and a CNS2PairDatabase root pair.
            CNS2RootManager rm = (CNS2RootManager)m_iRootManager;

            CNS2PairDatabase dbPair = (CNS2PairDatabase)m_iRootManager.GetRootPair();

            // Every pair is refreshed before any flag is set in this run.
            foreach (ICNSPair pair in PairList)
            {
                pair.Refresh();
            }

            // TempData is created before marking, because SetDrop registers dropped types in it.
            TempData.Create(rm);

            List<ICNSPair> selectedPairs;
            // Without a sync list or filter, every pair is a candidate and primaryIdList is left
            // as it was.
            if (rm.SyncIdList == null && !rm.HasFilterComponent)
            {
                selectedPairs = PairList as List<ICNSPair> ?? PairList.ToList();
            }
            else
            {
                // Primary ids come from the filter preview items flagged MigrateStructure when a
                // filter exists, otherwise from SyncIdList.
                primaryIdList =
                    new HashSet<NodeId>(rm.HasFilterComponent
                                            ? rm.FilterComponent.GetIDsListPreview().Where(i => i.MigrateStructure).
                                            Cast<FilterNodeInfo>().Select(id => id.KeyObject)
                                            : rm.SyncIdList);

                bool allowDropTargetObjects = rm.PLSettings.GetBoolean(PlOptionIdx.OPT_UPDATEREFERENCESTARGETDB);

                // A pair is selected when target-side drops are allowed, or when its first-side id
                // (the second-side id if it has no first) is primary. During recovery a matching
                // second-side id also counts. In every case the pair must not be in IgnoreList.
                Func<ICNSPair, bool> isSelected =
                    p => (allowDropTargetObjects || primaryIdList.Contains((p.NodeFirst ?? p.NodeSecond).RealFullID) 
                      || _recoveryGenerating && p.NodeSecond != null && primaryIdList.Contains(p.NodeSecond.RealFullID))
                      && (rm.IgnoreList == null || !rm.IgnoreList.Contains(p.FullID));

                selectedPairs = PairList.Where(isSelected).ToList();

                // With OPT_DROPCONSTR, the constraints of selected tables are added even when
                // their own ids are not selected.
                if (rm.PLSettings.GetBoolean(PlOptionIdx.OPT_DROPCONSTR))
                {
                    selectedPairs.AddRange(selectedPairs.OfType<ICNS2PairWithConstraints>().SelectMany(p => p.Constraints)
                                               .Where(p => !isSelected(p)).ToList());
                }

                // Versioning pairs of selected tables are always included.
                selectedPairs.AddRange(selectedPairs.OfType<CNS2PairTable>().Where(t => t.Versioning != null).Select(t => t.Versioning).ToList());
            }


            // Each selected pair is classified once. With no second side it is created, and an
            // iSeries database is always created. With no first side it is dropped. A pair that
            // needs recreating is dropped and recreated. A pair that only differs is altered.
            // Anything else is left alone.
            foreach (ICNSPair dbPairS2 in selectedPairs)
            {
                if (dbPairS2.NodeSecond == null
                    || (dbPairS2.ItemType == SQLObject.DATABASE && dbPairS2.NodeSecond.Connection.Parameters.ConnectionType == ConnectionTypeInd.iSeries))
                {
                    SetCreate(dbPairS2);
                } // create only
                else if (dbPairS2.NodeFirst == null)
                {
                    SetDrop(dbPairS2, false);
                } // drop only
                else if (dbPairS2.NodeSecond.NeedRecreateTo(dbPairS2.NodeFirst))
                {
                    // The drop and recreate both go through SetDrop with withRecreate, which may
                    // skip the create under the filter rules.
                    SetDrop(dbPairS2, true);
                }
                else if (dbPairS2.NodeSecond.NeedAlterTo(dbPairS2.NodeFirst)) // alter
                {
                    SetAlter(dbPairS2);
                }
            }

            List<IScriptAction> DropActionList = new List<IScriptAction>();
            List<IScriptAction> CreateActionList = new List<IScriptAction>();

            // All pairs are scanned, not only the selected ones, because the cascades in SetDrop
            // and SetCreate flag pairs that were never selected.
            foreach (ICNSPair pair in PairList)
            {
                if (rm.IgnoreList != null && rm.IgnoreList.Contains(pair.FullID))
                    continue;

                if (pair.WillDropped)
                {
                    DropActionList.Add(new ScriptAction(pair, ScriptActionType.Drop));
                }

                if (pair.WillCreated)
                {
                    // A full Create is emitted only when the first node is selected for migration,
                    // or for versioning pairs. Otherwise recovery generation still creates it, and
                    // a pair listed in ResolveList (or a constraint whose table is listed) becomes
                    // CreateInsteadOfAlter.
                    if (pair.NodeFirst != null && (rm.IsItemSelectedForMigration(pair.NodeFirst, StateOfObjects.pairedTarget) ||
                        (pair.NodeFirst != null && pair is CNS2PairTable.PairVersioning)))
                    {
                        CreateActionList.Add(new ScriptAction(pair, ScriptActionType.Create));
                    }
                    else
                    {
                        // Outside recovery, and with no ResolveList, such a pair gets no create
                        // action, although its drop action stays.
                        if (_recoveryGenerating)
                            CreateActionList.Add(new ScriptAction(pair, ScriptActionType.Create));
                        else if (rm.ResolveList != null)
                        {
                            // This branch reads the second node, so it assumes the pair has one
                            // whenever its first node was not accepted above.
                            NodeId id = pair.NodeSecond.RealFullID;
                            if (rm.ResolveList.Contains(id) || pair.NodeSecond is CNS2Constraint && rm.ResolveList.Contains(id.Parent))
                                CreateActionList.Add(new ScriptAction(pair, ScriptActionType.CreateInsteadOfAlter));
                        }
                    }
                    // A pair marked for creation never also gets an Alter action.
                    continue;
                }

                if (pair.WillAltered)
                {
                    CreateActionList.Add(new ScriptAction(pair, ScriptActionType.Alter));
                }
            }

            // Ranks objects by position in each side's reference graph. When both sides share one
            // graph, the second side's ranking is reused. The first side of the database pair must
            // exist.
            IDictionary<NodeId, int> dictRG1 = null;
            IDictionary<NodeId, int> dictRG2 = null;
            if (dbPair.NodeSecond != null)
            {
                dictRG2 = ReferenceGraphSorter.GetSortedList(dbPair.NodeSecond.ReferenceGraph, dbPair.NodeSecond);
                if (dbPair.NodeFirst.ReferenceGraph == dbPair.NodeSecond.ReferenceGraph)
                {
                    dictRG1 = dictRG2;
                }
            }

            if(dictRG1 == null)
            {
                 dictRG1 = ReferenceGraphSorter.GetSortedList(dbPair.NodeFirst.ReferenceGraph, dbPair.NodeFirst);
            }

            // For first-graph ordering the first node's id is preferred, otherwise the second's;
            // this matters when the two sides have different ids.
            var getId = new Func<ICNSPair, bool, NodeId>((pair, useDictRG1) =>
            {               
                ICNSNode node = !useDictRG1? (pair.NodeSecond ?? pair.NodeFirst) : (pair.NodeFirst ?? pair.NodeSecond);
                return node.RealFullID;
            });

            // Sort weight: foreign keys 3, other constraints 2, objects ranked in the graph 1,
            // unranked objects 0. Creates sort ascending, so unranked objects come first, then
            // ranked objects by rank, then constraints, with foreign keys last.
            var power = new Func<NodeId, bool, int>((id, useDictRG1) =>
            {
                switch (id.Type)
                {
                    case SQLObject.RI:
                        return 3;
                    case SQLObject.PRIMARYKEY:
                    case SQLObject.UNIQUE:
                    case SQLObject.CHECK:
                    case SQLObject.CONSTRAINT:
                        return 2;
                    default:
                        IDictionary<NodeId, int> dic = useDictRG1? dictRG1 : dictRG2;
                        return (dic != null && dic.ContainsKey(id)) ? 1 : 0;

                }
            });

            // Triggers are ordered among themselves by creation time. Other actions are ordered by
            // weight, then by graph rank for weight 1 or by NodeId otherwise. Drops use the
            // negated result, so foreign keys are dropped first.
            var actionComparer = new Func<bool, Comparison<IScriptAction>>(toCreate => (o1, o2) =>
            {
                int result;
                if (o1.Pair.ItemType == SQLObject.TRIGGER && o2.Pair.ItemType == SQLObject.TRIGGER)
                {
                    var trg1 = (CNS2Trigger)o1.Pair.NodeFirst ?? (CNS2Trigger)o1.Pair.NodeSecond;
                    var trg2 = (CNS2Trigger)o2.Pair.NodeFirst ?? (CNS2Trigger)o2.Pair.NodeSecond;
                    result = trg1.CreateTime.CompareTo(trg2.CreateTime);
                }
                else
                {
                    // Only create ordering with no CreateInsteadOfAlter on either side uses the
                    // first graph; everything else uses the second graph.
                    bool useFirstDictionary = toCreate && o1.ActionType != ScriptActionType.CreateInsteadOfAlter &&
                                             o2.ActionType != ScriptActionType.CreateInsteadOfAlter;
                    NodeId id1 = getId(o1.Pair, useFirstDictionary);
                    NodeId id2 = getId(o2.Pair, useFirstDictionary);

                    int power1 = power(id1, useFirstDictionary);
                    int power2 = power(id2, useFirstDictionary);

                    if (power1 != power2)
                    {
                        result = power1.CompareTo(power2);
                    }
                    else
                    {
                        var dic = useFirstDictionary ? dictRG1 : dictRG2;
                        // Weight 1 guarantees both ids are keys in the chosen dictionary, so the
                        // indexers cannot throw.
                        result = (power1 == 1) ? dic[id1].CompareTo(dic[id2]) : id1.CompareTo(id2);
                    }
                }
                // Example for drops: an RI (weight 3) against a table (weight 1) gives 1 from
                // CompareTo, negated to -1, so the RI is dropped before the table.
                return toCreate ? result : -result;
            });

            // Sort is not stable, so actions that compare equal may end up in any relative order.
            DropActionList.Sort(actionComparer.Invoke(false));
            CreateActionList.Sort(actionComparer.Invoke(true));

            // Omission is decided after the marking is complete, since CanOmitDrop checks whether
            // related pairs are dropped.
            foreach (ICNSPair pair in DropActionList.Select(a => a.Pair))
            {
                pair.WillOmitDropped = CanOmitDrop(pair);
            }

            // Each create-type action asks its node whether the create can be skipped.
            foreach (ICNSPair pair in CreateActionList.Where(a => a.ActionType == ScriptActionType.Create || a.ActionType == ScriptActionType.CreateInsteadOfAlter).Select(a => a.Pair))
            {
                CNS2Node node = (pair.NodeFirst as CNS2Node) ?? (pair.NodeSecond as CNS2Node);
                pair.WillOmitCreated = node.CanOmitCreate(this, pair);
            }

            List<IScriptAction> DataActionListBefore = new List<IScriptAction>();
            List<IScriptAction> DataActionListAfter = new List<IScriptAction>();

            List<ICNSPair> DataImportList = null;
            // Data to preserve comes from dropped pairs that will be recreated, are IScriptData,
            // have data on the second side and can be scripted; the second node is cast to
            // CNS2Table.
            if (rm.PLSettings.GetBoolean(PlOptionIdx.OPT_CREATEDATA))
            {
                DataImportList = (DropActionList.Select(action => new { action, node = action.Pair.NodeSecond })
                    .Where(a => a.action.Pair is IScriptData && a.action.Pair.WillCreated && ((CNS2Table)a.node).HasData && ((IScriptData)a.action.Pair).CanScriptData)
                                  .Select(a => a.action.Pair)).ToList();

                foreach (ICNSPair pair in DataImportList)
                {
                    if (pair is CNS2PairTable)
                    {
                        ((CNS2PairTable)pair).SetRestartIdentity(false);
                    }
                    // With OPT_USEIEXPORTIMPORT, each pair gets its own Export (skipped during
                    // recovery) and Import actions; otherwise utility blocks are added further
                    // down.
                    if (m_iRootManager.PLSettings.GetBoolean(PlOptionIdx.OPT_USEIEXPORTIMPORT))
                    {
                        if (!_recoveryGenerating)
                        {
                            DataActionListBefore.Add(new ScriptAction(pair, ScriptActionType.Export));
                        }
                        DataActionListAfter.Add(new ScriptAction(pair, ScriptActionType.Import));
                    }
                }
            }

            // Omitted drops are removed only after the preserve list was built, so a table whose
            // drop is omitted can still have its data exported and imported.
            var nonDroppedObjectsToDrop = DropActionList.Where(a => a.Pair.WillOmitDropped).ToList();
            foreach (var action in nonDroppedObjectsToDrop)
            {
                DropActionList.Remove(action);
            }

            // Migration data comes from first-side tables that have data (or all tables when
            // OPT_DATATRANSFER_ALL is set), can be scripted, are selected for migration, and are
            // not auxiliary.
            List<ICNSPair> migrateDataList = (from pair in PairList
                                              let node = pair.NodeFirst
                                              where node != null && pair is IScriptData
                    && (((CNS2Table)node).HasData || rm.PLSettings.GetBoolean(PlOptionIdx.OPT_DATATRANSFER_ALL))
                    && ((IScriptData)pair).CanScriptData && rm.IsItemSelectedForMigration(node, StateOfObjects.pairedSymmetric)
                    && ((CNS2Table)node).Type != CNS2Table.TypeInd.Auxilary
                                              select pair).ToList();

            foreach (CNS2PairTable pair in migrateDataList.OfType<CNS2PairTable>())
            {
                pair.SetRestartIdentity(true);
            }

            // Created tables that need a script after data loading get an Import_TryIgnoreAndDrop
            // action, which runs in the subsequent sync block.
            var afterImport = PairList.Where(p => p.WillCreated && p is IScriptData && ((IScriptData)p).NeedScriptAfterData)
                                        .Select(p => (IScriptAction)new ScriptAction(p, ScriptActionType.Import_TryIgnoreAndDrop)).ToList();
            // Reorg applies only to altered pairs that report ReorgNeeded and are tablespaces or
            // indexes without an added column.
            List<IScriptAction> reorgActionList =
                PairList.Where(pair => pair.NodeFirst != null && pair is IScriptReorg && ((IScriptReorg)pair).ReorgNeeded
                    && pair.WillAltered && ((pair is CNS2PairIndex && !((CNS2PairIndex)pair).ColumnAdded) || pair is CNS2PairTablespace))
                    .Select(pair => (IScriptAction)new ScriptAction(pair, ScriptActionType.Reorg)).ToList();


            // Decides which create and alter actions wait until after the data is loaded:
            // triggers, procedures, constraints and usages always wait. Indexes wait too, except
            // an LUW index referenced by a refresh-immediate query table, or a z/OS index on an
            // auxiliary table or a partitioned index.
            Func<IScriptAction, bool> afterData;
            {
                var afterDroppedTypes = new[] { SQLObject.TRIGGER, SQLObject.PROCEDURE, SQLObject.CHECK, SQLObject.UNIQUE, SQLObject.PRIMARYKEY, SQLObject.RI, SQLObject.USAGE };
                afterData = action =>
                {
                    if (afterDroppedTypes.Contains(action.Pair.ItemType)) return true;

                    if (action.Pair.ItemType != SQLObject.INDEX) return false;

                    // A query table built on this index needs the index before its data is loaded,
                    // so such an index stays in the main sync.
                    if (rm.DBType != DBInd.ZOS)
                    {
                        var nn = action.Pair.NodeFirst ?? action.Pair.NodeSecond;
                        var index = (CNS2Index)nn;
                        if (index.ReferencedBy.OfType<CNS2Table_UDB>().Any(t => t.Type == CNS2Table.TypeInd.Query && t.RefreshImmediate))
                            return false;
                        return true;
                    }
                    else //zOS
                    {
                        // z/OS auxiliary and partitioned indexes are created in the main sync,
                        // before the data is loaded.
                        var nn = action.Pair.NodeFirst ?? action.Pair.NodeSecond;
                        var index = (CNS2Index_ZOS)nn;
                        return !index.OnAuxilaryTable && !(index.IndexType == CNS2Index_ZOS.IndexTypeInd.Partitioned);
                    }   
                };
            }

            // The main sync runs before the data import, and the subsequent list runs after it,
            // together with the afterImport actions.
            List<IScriptAction> syncActionList = CreateActionList
                .Where(action => !afterData(action)).ToList();

            List<IScriptAction> syncActionListSubsequent = CreateActionList
                .Where(afterData).Concat(afterImport).ToList();

            // Rebind applies only to pairs that are neither created nor dropped in this script.
            List<IScriptAction> rebindList = PairList.Where(p => p.WillRebind && !p.WillCreated && !p.WillDropped).Select(p => (IScriptAction)new ScriptAction(p, ScriptActionType.Rebind)).ToList();

            List<IScriptAction> listRunStats = null;

            // The runstats option is read per table on LUW and per tablespace on z/OS.
            bool runstats = rm.DBType != DBInd.ZOS 
                            ? rm.PLSettings.GetBoolean(PlOptionIdx.OPT_RUNSTAT_TABLE)
                            : rm.PLSettings.GetBoolean(PlOptionIdx.OPT_RUNSTAT_TABLESPACE);
            if (runstats)
            {
                // All pairs needing statistics are gathered into a single utility action.
                IList<ICNSPair> stats = PairList.Where(p =>
                    {
                        if (p is IScriptRunStats)
                        {
                            if (p.WillAltered || p.WillCreated)
                            {
                                return ((IScriptRunStats) p).RunStatsNeeded;
                            }
                        }
                        return false;
                    }).ToList();
                if (stats != null && stats.Count > 0)
                {
                    listRunStats = new List<IScriptAction>() {new UtilScriptAction(stats, ScriptActionType.RunStats)};
                }
            }

            List<IScriptAction> statisticsActionList = null;
            // The statistics migrator fills the list itself, using the configured statement
            // terminator.
            if (rm.StatisticsMigrator != null)
            {
                statisticsActionList = new List<IScriptAction>();
                rm.StatisticsMigrator.ScriptStatistics(statisticsActionList, rm.Mapper, false, (string)rm.PLSettings.GetOption(PlOptionIdx.OPT_STATEMENT_TERMINATOR), true);
            }

            // Check-data actions can exist on any platform here, but they are added to the script
            // only on z/OS, further down.
            List<IScriptAction> rowPermActionList = PairList.Where(p => p is ICheckData &&
                 ((ICheckData)p).NeedCheckData && IsCheckDataNeeded(p, rm.Direction)).Select(pair => (IScriptAction)new ScriptAction(pair, ScriptActionType.CheckData)).ToList();

            List<IScriptAction> rebuildList = null;

            // Rebuild is collected only on z/OS, again as a single utility action.
            if (m_iRootManager.DBType == DBInd.ZOS)
            {
                var rebuildPairss = PairList.Where(p => p is IScriptRebuild && ((IScriptRebuild) p).RebuildNeeded).ToList();
                if (rebuildPairss!= null && rebuildPairss.Count>0)
                    rebuildList =
                        new List<IScriptAction>()
                            {new UtilScriptAction(rebuildPairss, ScriptActionType.Rebuild)};
            }

            // Step comments appear only when more than two of these lists are non-empty.
            // migrateDataList and DataImportList each appear twice, so migration data alone counts
            // 2 and turns comments on together with any other list.
            bool useComments = new ICollection[] { DataActionListBefore, DropActionList, syncActionList, DataActionListAfter, reorgActionList, syncActionListSubsequent, rebindList, listRunStats, rebuildList, statisticsActionList, migrateDataList, migrateDataList, DataImportList, DataImportList }
                            .Count(l => l != null && l.Count > 0) > 2;

            int step = 1;

            // A commit follows the drops when some recreated pair is an index, an explicit
            // tablespace, or a z/OS query table.
            bool commitAfterDrop = PairList.Any(p => p.WillDropped && p.WillCreated && ((p is CNS2PairIndex) || (p.NodeFirst ?? p.NodeSecond) is CNS2Tablespace && !((p.NodeFirst ?? p.NodeSecond) as CNS2Tablespace).Implicit ||
                                                                ((p.NodeFirst ?? p.NodeSecond) is CNS2Table_ZOS && ((p.NodeFirst ?? p.NodeSecond) as CNS2Table_ZOS).Type == CNS2Table.TypeInd.Query)));

            // A commit follows the restore when some post-data work exists and there is at least
            // one drop or create action.
            bool commitAfterRestore = (new[] { DataActionListAfter, rebuildList, reorgActionList, listRunStats }.Any(l => l != null && l.Any())
                                || migrateDataList.Any())
                                && new[] { DropActionList, CreateActionList }.Any(l => l != null && l.Any());

            CNSScript tss = new CNSScript();

            // Any synchronisation errors go first, as a comment block.
            var errors = rm.GetErrors(ManageModeInd.Synchronize, false);
            if (errors != null)
            {
                tss.AddBlock(null, new ScriptActionComment(errors.Cast<object>().Select(o => o.ToString()).ToList(), true));
            }

            // Numbers headers in the order they are emitted, for example "-- Step 3. Drop".
            Func<string, string> wrapComment = comment => "-- Step " + step++ + ". " + comment + "\r\n";

            // Empty lists are skipped, and headers appear only when useComments is set. Any() is
            // called before the null test, so a null list would throw; that is why the optional
            // lists are checked for null before add is called.
            Action<string, string, List<IScriptAction>> add = (comment, stepName, actions) =>
            {
                if (actions.Any())
                {
                    if (useComments && comment != null)
                    {
                        tss.AddBlock(null, wrapComment(comment));
                    }
                    if (actions != null)
                    {
                        tss.AddBlock(stepName, actions);
                    }
                }
            };

            // Added first on z/OS but filled in later, because the schema of the first drop,
            // create or alter action is only known once all blocks exist.
            var resetRegisters = new ScriptActionResetRegisters(false, (ICNSRootManager) rm);
            if (rm.DBType == DBInd.ZOS)
            {
                tss.AddBlock("Set Register", resetRegisters);
            }

            add("Export of data for preserve", "PreserveExport", DataActionListBefore);

            // Utility-based export is used when per-pair import/export is off, and it is left out
            // while generating recovery.
            if (!_recoveryGenerating && !m_iRootManager.PLSettings.GetBoolean(PlOptionIdx.OPT_USEIEXPORTIMPORT)
                && DataImportList != null && DataImportList.Any())
            {
                if (useComments)
                {
                    tss.AddBlock(null, wrapComment("Export of data for preserve"));
                }
                tss.AddBlock("Export of data for preserve", new UtilScriptAction(DataImportList, ScriptActionType.Export));
            }

            add("Drop", "Drop", DropActionList);

            // The commit uses the database pair's statement delimiter.
            if (commitAfterDrop)
            {
                tss.AddBlock("Commit", "COMMIT" + dbPair.StatementDelimiter);
            }

            add("Sync", "Sync", syncActionList);

            add("Import of data for preserve", "PreserveImport", DataActionListAfter);

            if (!m_iRootManager.PLSettings.GetBoolean(PlOptionIdx.OPT_USEIEXPORTIMPORT)
                && DataImportList != null && DataImportList.Any())
            {
                if (useComments)
                {
                    tss.AddBlock(null, wrapComment("Import of data for preserve"));
                }
                tss.AddBlock("Import of data for preserve", new UtilScriptAction(DataImportList, ScriptActionType.Import));
            }


            // Migration data gets an export block, preceded by a comment saying it should run
            // earlier, and an import block, with no conditions beyond a non-empty list.
            if (migrateDataList.Any())
            {
                tss.AddBlock("MigrateExport", new List<IScriptAction>() { new ScriptActionComment("Export of data for migrate should be executed before", true) });
                tss.AddBlock("MigrateExport", new UtilScriptAction(migrateDataList, ScriptActionType.MigrateExport));
                if (useComments)
                {
                    tss.AddBlock(null, wrapComment("Import of data for migrate"));
                }
                tss.AddBlock("MigrateImport", new UtilScriptAction(migrateDataList, ScriptActionType.MigrateImport));
            }

            // ClearTemp is always emitted, whether or not TempData received any entries.
            tss.AddBlock("ClearTemp", TempData.Instance);

            add("Restoring constraints and indexes", "Sync", syncActionListSubsequent);

            // The commit goes after the restoring sync and before rebuild, reorg, runstats and
            // rebind.
            if (commitAfterRestore)
            {
                tss.AddBlock("Commit", "COMMIT" + dbPair.StatementDelimiter);
            }

            if (rebuildList != null)
            {
                add("Rebuild", "Rebuild", rebuildList);
            }

            add("Reorg", "Reorg", reorgActionList);

            if (listRunStats != null)
            {
                add("Runstats", "RunStats", listRunStats);
            }

            if (statisticsActionList != null)
            {
                add("Migarate statistic", "RunMigratestats", statisticsActionList);
            }

            add("Rebind", "Rebind", rebindList);

            if (rm.DBType == DBInd.ZOS)
            {
                ScriptAction firstReorSetSchema = tss.Blocks.SelectMany(b => b.Actions).OfType<ScriptAction>()
                        .FirstOrDefault(a => a.ActionType == ScriptActionType.Drop || a.ActionType == ScriptActionType.Create || a.ActionType == ScriptActionType.Alter);
                if (firstReorSetSchema != null)
                {
                    // Filled in here so that the z/OS register block added at the start uses the
                    // schema of the first DDL action.
                    resetRegisters.Schema = firstReorSetSchema.CurrentSchema;
                }
                if (rowPermActionList.Count > 0)
                {
                    add("CheckData", "CheckData", rowPermActionList);
                }
            }

            // Always closes the script with a register reset for the root manager.
            tss.AddBlock("ResetSchema", new ScriptActionResetRegisters((ICNSRootManager) rm));

            // The recovery script is wrapped in a delegate, so it is generated when RecoveryAction
            // invokes it rather than here. It is omitted while recovery is being generated, so
            // recovery generation cannot nest.
            if (!_recoveryGenerating)
            {
                tss.AddBlock("Recovery", new RecoveryAction(() => GenerateRecoveryScript(plProgress)));
            }

            // For a writable snapshot, every action is stored as its type, a pair-present flag,
            // the pair id and a flag byte, followed by the whole script text.
            if (rm.Snapshot != null && !rm.Snapshot.ForRead)
            {
                rm.Snapshot.Delete("/Actions");
                BinaryWriter bw = new BinaryWriter(rm.Snapshot["/Actions"], Encoding.UTF8);
                foreach (ICNSActionsBlock block in tss.Blocks)
                {
                    foreach (var action in block.Actions)
                    {
                        bw.Write(action.ActionType.ToString());
                        ICNSPair p = action.Pair;
                        bw.Write(p != null);
                        if (p != null)
                        {
                            bw.Write(p.FullID.ToString());
                            // Bits: 0 alter, 1 create, 2 drop, 3 omit create, 4 omit drop, 5
                            // rebind. For example, a pair that is dropped and recreated writes 6.
                            bw.Write((byte)((p.WillAltered ? 1 : 0) | (p.WillCreated ? 1 : 0) << 1 | (p.WillDropped ? 1 : 0) << 2
                                | (p.WillOmitCreated ? 1 : 0) << 3 | (p.WillOmitDropped ? 1 : 0) << 4 | (p.WillRebind ? 1 : 0) << 5));
                        }
                    }
                }
                // Both entries are deleted before they are written, so each run replaces the
                // previous snapshot data.
                rm.Snapshot.Delete("/MainScript");
                rm.Snapshot.Write("/MainScript", tss.Text);
            }

            return tss;
        }

        /// <summary>
        /// Clears every Will* flag and, when a second node exists, makes the first node that same
        /// object; column pairs are handled recursively. Pairs without a second node keep their
        /// first node.
        /// </summary>
        private void CopyFirstToSecond(ICNSPair pair)
        {
            pair.WillAltered = pair.WillCreated = pair.WillDropped = pair.WillOmitCreated = pair.WillOmitDropped = pair.WillRebind = false;
            if (pair.NodeSecond != null)
            {
                pair.NodeFirst = pair.NodeSecond;
            }
            if (pair is ICNS2PairWithColumns)
            {
                foreach (ICNSPair column in ((ICNS2PairWithColumns)pair).Columns)
                {
                    CopyFirstToSecond(column);
                }
            }
        }

        /// <summary>
        /// Clears every Will* flag and swaps the two nodes of the pair and of each column pair,
        /// recursively.
        /// </summary>
        private void SwitchNodes(ICNSPair pair)
        {
            pair.WillAltered = pair.WillCreated = pair.WillDropped = pair.WillOmitCreated = pair.WillOmitDropped = pair.WillRebind = false;
            ICNSNode node = pair.NodeFirst;
            pair.NodeFirst = pair.NodeSecond;
            pair.NodeSecond = node;
            if (pair is ICNS2PairWithColumns)
            {
                foreach (ICNSPair column in ((ICNS2PairWithColumns)pair).Columns)
                {
                    SwitchNodes(column);
                }
            }
            // After the swap, a HasData on the new first table is copied to the new second table,
            // so data preservation still sees the data.
            if (pair.NodeFirst is CNS2Table && pair.NodeSecond is CNS2Table && ((CNS2Table)pair.NodeFirst).HasData)
            {
                ((CNS2Table)pair.NodeSecond).HasData = true;
            }
        }

        /// <summary>
        /// Writes a recovery script and returns its path, or null when recovery is off, has no
        /// path, or no recreated pair is found. It decides on a direction, rewires every pair in
        /// place, forces OPT_DROPOBJECTSNOTINSOURCE on, and reruns GenerateScript2. The pairs are
        /// not restored afterwards, so they no longer describe the forward comparison.
        /// </summary>
        private string GenerateRecoveryScript(CNSPLProgress plProgress)
        {
            bool switchDbPairs = false;
            if (!m_iRootManager.PLSettings.GetBoolean(PlOptionIdx.OPT_CREATERECLOGFILE) || this.RecoveryPath == null)
            {
                return null;
            }

            // With no sync list, or no synced pair that is both dropped and created, the filter's
            // checked target items decide instead.
            if (m_iRootManager.SyncIdList == null || m_iRootManager.SyncIdList.Select(id => this.FindPair(id, true)).All(p => p == null || !p.WillDropped || !p.WillCreated))
            {
                // try to get selected items for target DB in order to identify the recovery is to go the other way around
                try
                {
                    // A filter with no selected items is cleared and recovery is skipped; any
                    // exception here, for example a missing filter, also skips recovery.
                    if (m_iRootManager.FilterComponent.SelectedItems == null)
                    {
                        m_iRootManager.FilterComponent = null;
                        return null;
                    }
                    else if (m_iRootManager.FilterComponent.GetCheckedIDsListTarget(false).Select(id => this.FindPair(id, true)).Any(p => p != null && p.WillDropped && p.WillCreated))
                    {
                        // Recreated items selected on the target side mean the recovery script
                        // runs the other way round, so the nodes are swapped instead of copied.
                        switchDbPairs = true;
                    }
                    else
                    {
                        return null;
                    }
                }
                catch (Exception)
                {
                    return null;
                }
            }

            // Every pair is rewired, not only the selected ones, before the rerun.
            foreach (ICNSPair pair in PairList)
            {
                if (switchDbPairs)
                {
                    this.SwitchNodes(pair);
                }
                else
                {
                    this.CopyFirstToSecond(pair);
                }
            }

            // The previous value is saved so the finally block can put it back whether or not the
            // rerun succeeds.
            bool oldValue = m_iRootManager.PLSettings.GetBoolean(PlOptionIdx.OPT_DROPOBJECTSNOTINSOURCE);
            m_iRootManager.PLSettings.SetOption(PlOptionIdx.OPT_DROPOBJECTSNOTINSOURCE, true);

            // Set before the rerun, so GenerateScript2 applies its recovery-specific rules and
            // does not add another Recovery block.
            _recoveryGenerating = true;
            try
            {
                CNSScript recScript = this.GenerateScript2(plProgress);

                if (recScript.Blocks.Count > 0)
                {
                    // The module setting must exist and be a bool, otherwise the unboxing throws.
                    bool generateSyncpoints = (bool)global::Quest.Toad.Settings.ModuleSettings.GetSetting("DB2", "GenerateSyncpoints");
                    string scriptText = recScript.Text;
                    if (generateSyncpoints && !string.IsNullOrEmpty(scriptText))
                    {
                        scriptText = SyncpointGenerator.RewriteScript(
                            scriptText,
                            m_iRootManager.ServerForExecute.DBType != DBInd.ZOS ? Language.SQLDB2 : Language.SQLZOS,
                            m_iRootManager.PLSettings.GetOption(PlOptionIdx.OPT_STATEMENT_TERMINATOR) as string ?? ";");
                    }
                    // Writes to the path cached by RecoveryPath, with a timestamp header line.
                    using (StreamWriter sw = new StreamWriter(m_RecoveryPath))
                    {
                        sw.WriteLine("-- Recovery script was created at {0}", DateTime.Now);
                        sw.WriteLine();
                        sw.Write(scriptText);
                    }
                }
            }
            finally
            {
                _recoveryGenerating = false;
                m_iRootManager.PLSettings.SetOption(PlOptionIdx.OPT_DROPOBJECTSNOTINSOURCE, oldValue);
            }
            // The path is returned even when the rerun produced no blocks and no file was written.
            return this.m_RecoveryPath;
        }

        /// <summary>
        /// Decides whether a pair needs a CHECK DATA action; this happens only on z/OS and only
        /// when OPT_INCLUDE_ROW_PERMISSIONS_VEW is on. For a table, it is needed when one of its
        /// constraints will be created and the target table generates DML, which is assumed when
        /// there is no target. For a constraint, it is needed when the constraint must be recreated
        /// and has a target.
        /// </summary>
        public static bool IsCheckDataNeeded(ICNSPair iPair, bool bDirection)
        {
            if (iPair == null)
            {
                throw new ArgumentNullException();
            }

            ICNSRootManager rootManager = ((IHasRootManager)iPair).RootManager;
            // Any other platform, or a pair with no root manager, never needs checking.
            if (rootManager == null || rootManager.DBType != DBInd.ZOS)
            {
                return false;
            }

            // The pair must implement IHasRootManager, or the cast above throws.
            bool noUseIEXPO = rootManager.PLSettings.GetBoolean(PlOptionIdx.OPT_INCLUDE_ROW_PERMISSIONS_VEW);
            if (!noUseIEXPO)
            {
                return noUseIEXPO;
            }

            bool result = false;
            bool isAuxTable = true;
            switch (iPair.ItemType)
            {
                case SQLObject.TABLE:
                    {
                        // A wrapper is unwrapped to its table pair so that the constraints can be
                        // read.
                        CNS2PairTable pair = iPair is PairWrapper
                                             ? (CNS2PairTable)((PairWrapper)iPair).PairNode
                                             : (CNS2PairTable)iPair;
                        CNS2Table_ZOS tblSrc = (CNS2Table_ZOS)pair.GetTarget(bDirection);
                        if (tblSrc != null)
                        {
                            // Without a target table this stays true, so created constraints alone
                            // are enough to require checking.
                            isAuxTable = tblSrc.ShouldGenerateDml;
                        }
                        bool bConstrCreated = false;
                        foreach (CNSPair pChild in pair.Constraints)
                        {
                            SQLObject type = pChild.ItemType;
                            switch (type)
                            {
                                case SQLObject.RI:
                                case SQLObject.UNIQUE:
                                case SQLObject.PRIMARYKEY:
                                case SQLObject.CHECK:
                                    if (pChild.WillCreated)
                                    {
                                        bConstrCreated = true;
                                        if (isAuxTable)
                                        {
                                            result = true;
                                        }
                                    }
                                    break;
                            }
                        }
                        if (iPair is PairWrapper)
                        {
                            if (((PairWrapper)iPair).RecreationNeeds(bDirection) && bConstrCreated && isAuxTable)
                            {
                                result = true;
                            }
                        }
                        break;
                    }
                case SQLObject.RI:
                case SQLObject.UNIQUE:
                case SQLObject.PRIMARYKEY:
                case SQLObject.CHECK:
                    // A constraint pair needs checking only when it will be recreated and exists
                    // on the target side.
                    if (iPair.RecreateNeedToAlter(bDirection) && iPair.GetTarget(bDirection) != null)
                    {
                        result = true;
                    }
                    break;
            }

            return result;
        }

        /// <summary>
        /// Builds a dependency parser over Depended's schema and table names, for trigger parsing,
        /// in z/OS SQL when the first server is z/OS and DB2 SQL otherwise. Its GetSQLScript method
        /// is returned as the converter.
        /// </summary>
        public override Converter<string, string> GetQP5Algo()
        {
            Language lang = Language.SQLDB2;
            if (m_iRootManager.ServerFirst.DBType != DBInd.ZOS)
                lang = Language.SQLDB2;
            else
                lang = Language.SQLZOS;

            // The parse version is fixed, whatever the version of the connected server.
            DependencesParser parser = new DependencesParser(this.Depended.SchemaNames, this.Depended.TableNames, string.Empty, this.Depended, SQLObject.TRIGGER, lang, ParseInfoVersion.LUW_97_FP5);
            return parser.GetSQLScript;

        }

        /// <summary>
        /// Appends a named block made from the given actions; null or empty inputs add nothing.
        /// </summary>
        internal void AddRegion(CNSScript tss, IList<IScriptAction> regionActions, string sHeader)
        {
            if (tss != null && regionActions != null && regionActions.Count > 0)
            {
                if (!this.m_iRootManager.PLSettings.GetBoolean(PlOptionIdx.OPT_REMOVEREGIONHDRS))
                {
                    // The header comment is inserted into the caller's list itself, unless
                    // OPT_REMOVEREGIONHDRS is on.
                    regionActions.Insert(0, new ScriptActionComment(CNSTextHelper.PrintRegionHeader(PLHelper.GetResString("Exec_Hdr_" + sHeader), 60)));
                }
                tss.AddBlock(PLHelper.GetResString("Exec_" + sHeader), regionActions);
            }
        }
        /// <summary>
        /// Returns true when a drop is implied by another drop and can be left out of the script.
        /// For example, an index whose table or tablespace is dropped, or a table whose tablespace
        /// or auxiliary base table is dropped. Pairs without a second node return true, and any
        /// exception returns false.
        /// </summary>
        protected override bool CanOmitDrop(ICNSPair pairWrapper)
        {
            try
            {
                CNS2Node secondNode = (CNS2Node)pairWrapper.NodeSecond;
                if (secondNode != null)
                {
                    switch (secondNode.ItemType)
                    {
                        case SQLObject.INDEX:
                            // Index ids are resolved through PairByFullId, so an index whose table
                            // or tablespace has no pair falls through to the checks below.
                            CNS2Index index = (CNS2Index)secondNode;
                            NodeId tableId = index.Table;
                            ICNSPair indexTablePair = PairByFullId(tableId);
                            if (indexTablePair != null && indexTablePair.WillDropped)
                                return true;
                            NodeId tablespaceId = index.TablespaceId;
                            ICNSPair indexTablespacePair = PairByFullId(tablespaceId);
                            if (indexTablespacePair != null && indexTablespacePair.WillDropped)
                                return true;
                            // Only from server major version 9, and only for z/OS indexes, does a
                            // dropped primary-key or unique constraint built on the index make its
                            // drop implicit.
                            if (m_iRootManager.ServerForExecute.Connection.ServerVersion.Major >= 9 && index is CNS2Index_ZOS)
                            {
                                // SingleOrDefault throws when two such constraints reference the
                                // index; the outer catch then returns false.
                                ICNSNode full = index.ReferencedBy.SingleOrDefault(n => n.ItemType == SQLObject.PRIMARYKEY || n.ItemType == SQLObject.UNIQUE);
                                if (full != null)
                                {
                                    ICNSPair indexTableConstrPair = PairByNode(full);
                                    if (indexTableConstrPair != null && indexTableConstrPair.WillDropped)
                                        return true;
                                }
                            }
                            return false;
                        case SQLObject.TABLE:
                            {
                                CNS2Table t = (CNS2Table)secondNode;

                                CNS2Table_UDB t_udb = t as CNS2Table_UDB;
                                // A UDB table whose index tablespace differs from its data
                                // tablespace is always dropped explicitly.
                                if (t_udb != null && t_udb.TablespaceIndex != null && t_udb.TablespaceIndex != t_udb.Tablespace)
                                {
                                    return false;
                                }

                                NodeId tableTablespaceId = t.TablespaceId;
                                ICNSPair tablespacePair = null;
                                if (tableTablespaceId != null)
                                {
                                    tablespacePair = PairByFullId(tableTablespaceId);
                                }
                                if (tablespacePair != null && tablespacePair.WillDropped)
                                    return true;

                                // Only auxiliary tables are cast to the z/OS type; the base
                                // table's drop also removes them.
                                if (t.Type == CNS2Table.TypeInd.Auxilary)
                                {
                                    NodeId baseTableId = ((CNS2Table_ZOS)t).AuxBaseTable;
                                    ICNSPair baseTablePair = PairByFullId(baseTableId);
                                    if (baseTablePair != null && baseTablePair.WillDropped)
                                        return true;
                                }
                                return false;
                            }
                        case SQLObject.PRIMARYKEY:
                        case SQLObject.UNIQUE:
                        case SQLObject.RI:
                        case SQLObject.CHECK:
                            {
                                CNS2Constraint constr = (CNS2Constraint)pairWrapper.NodeSecond;
                                NodeId refTableId = constr.RefTable;
                                ICNSPair refTablePair = PairByFullId(refTableId);
                                if (refTablePair != null && refTablePair.WillDropped)
                                    return true;
                                ICNSPair currentTablePair = PairByFullId(constr.FullID.Parent);
                                // A constraint is also implied when its own table is dropped, or
                                // when it is a system check on a table being altered.
                                if (currentTablePair != null && (currentTablePair.WillDropped || constr.IsSystemCheckType && currentTablePair.WillAltered))
                                    return true;
                                return false;
                            }
                        case SQLObject.PACKAGE:
                            {
                                // UDB packages that report IsSQL are always omitted from drops.
                                CNS2Package_UDB udb_package = pairWrapper.NodeSecond as CNS2Package_UDB;
                                if (udb_package != null && udb_package.IsSQL)
                                    return true;
                                return false;
                            }
                        case SQLObject.MASK:
                        case SQLObject.ROWPERMISSION:
                            {
                                // Implicit masks and row permissions are omitted.
                                CNS2MaskPermission mp = pairWrapper.NodeSecond as CNS2MaskPermission;
                                if (mp != null && mp.Implicit)
                                    return true;
                                return false;
                            }
                        case SQLObject.VARIABLE:
                        case SQLObject.VIEW:
                        case SQLObject.TRIGGER:
                        case SQLObject.PROCEDURE:
                        case SQLObject.FUNCTION:
                        case SQLObject.ALIAS:
                        case SQLObject.NICKNAME:
                        case SQLObject.MODULE:
                        case SQLObject.TABLEOFARRAYS:
                        case SQLObject.FUNCTIONA:
                        case SQLObject.ATTRIBUTE:
                        case SQLObject.SEQUENCE:
                            // Objects inside a module are always dropped explicitly.
                            if (secondNode.RealFullID.Parent.Type == SQLObject.MODULE)
                            {
                                return false;
                            }
                            // Omitted only when the object will be created again with CREATE OR
                            // REPLACE and none of the objects it references is being dropped.
                            CNSPair childPair = (CNSPair)PairByNode(secondNode);
                            return childPair.WillCreated && childPair.MeetsRequirementsForUsingCreateOrReplace(null)
                                   && !secondNode.References.Select(PairByNode).Any(p => p != null && p.WillDropped);
                        default:
                            return false;
                    }
                }

                // A pair with no second node has nothing to drop on that side.
                return true;
            }
            catch (Exception)
            {
                // Any failure during these checks keeps the drop in the script.
                return false;
            }

        }

        /// <summary>
        /// Maps the root manager's database type to a parser language; an unlisted type throws.
        /// </summary>
        private Language SetLang()
        {
            switch (m_iRootManager.DBType)
            {
                case DBInd.UDB:
                    return Language.SQLDB2;
                case DBInd.ZOS:
                    return Language.SQLZOS;
                case DBInd.ISeries:
                    return Language.ISERIES;
                case DBInd.SQL:
                    return Language.TSQL;
                default:
                    throw new Exception("Unknown DataBase!");
            }
        }

        /// <summary>
        /// Simple get/set over bZOS, with no checks.
        /// </summary>
        public Language ServerType
        {
            get
            {
                return bZOS;
            }
            set
            {
                bZOS = value;
            }
        }

        #endregion
    }
}
