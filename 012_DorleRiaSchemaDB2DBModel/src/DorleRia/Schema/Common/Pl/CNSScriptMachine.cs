/*
 * Collects paired schema nodes into per-step buckets and turns each pair into script actions for a
 * release. A derived machine supplies the step order, maps an SQLObject type to a step key and
 * decides when a drop may be omitted. GatherSelectedObjectsFromTree and AddToList fill the
 * ListManager, whose StepPairs buckets index each PairWrapper by wrapped pair and by first and
 * second node id. GetDependentObjectsList sets the direction state and then reads the buckets in
 * step order, while ProcessStep turns each wrapper into drop, create or sync actions through
 * AddAction. AddAction keeps only actions that produce script and merges builder messages into one
 * de-duplicated list.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using System.Linq;

namespace DorleRia.Schema.Common.Pl
{
	/// <summary>
	/// Holds the state shared by gathering and scripting: the root manager, the step buckets, the
	/// accumulated messages and the direction-dependent added and removed statuses. m_iRootManager
	/// is not assigned in this class, so it must be set before any method that reads it runs.
	/// </summary>
	public abstract class CNSScriptMachine
	{
        /// <summary>
        /// Source of the root pair, the PL settings, the manage mode and the filter selection used
        /// throughout gathering and header printing.
        /// </summary>
        protected ICNSRootManager m_iRootManager;
        /// <summary>
        /// List of Step objects.
        /// </summary>
        protected ListManager m_listMngr;

        /// <summary>
        /// The m_lMessages is list of strings, containing all messages, evolved during the build of PL
        /// </summary>
        protected List<string> m_lMessages = new List<string>();

        /// <summary>
        /// Release script direction
        /// </summary>
        protected bool m_bDirection;

        /// <summary>
        /// Status appropriate to ReverseCompare option
        /// </summary>
        protected CompareStatus m_csAdded, m_csRemoved;

		/// <summary>
		/// Constructor
		/// </summary>
		public CNSScriptMachine()
		{
            // The ListManager keeps a reference back to this machine so its AddToList can build
            // wrappers through the overridable CreatePairWrapper.
            m_listMngr = new ListManager(this);
		}
        /// <summary>
        /// Formats every message collected by AddAction, in the order each was first seen.
        /// </summary>
        protected string Messages { get { return ScriptBuilder.FormatMessageList(m_lMessages); } }


        #region Abstracts
        /// <summary>
        /// Needs to be overrided.
        /// Get steps (collection of <see cref="object"/>)
        /// </summary>
        protected abstract object[] StepsToGetDependentObjectsList { get; }

        /// <summary>
        /// Return step number that relates to disposed SQLObject type
        /// </summary>
        /// <param name="objType"></param>
        protected abstract object SwitchSQLObjectToStepNum(SQLObject objType, bool bForRecreate);

        /// <summary>
        /// Protected method that checks if passed paired node has predefined reorg recreation-check-profile
        /// </summary>
        /// <param name="pairWrapper">Paired node that being checked</param>
        protected abstract bool CanOmitDrop(ICNSPair pairWrapper);

        #endregion

        /// <summary>
        /// Wrappers made in GatherSelectedObjectsFromTree and in ListManager.AddToList both come
        /// from here, so an override changes the wrapper type for every bucket.
        /// </summary>
        protected virtual PairWrapper CreatePairWrapper(ICNSPair iPair)
        { return new PairWrapper(iPair); }

        protected virtual void InitVariables(bool Direction)
		{
			m_bDirection = Direction;
            // With Direction true, added is OnlyInSource and removed is OnlyInTarget; with false
            // the two statuses swap.
            m_csAdded = m_bDirection ? CompareStatus.OnlyInSource : CompareStatus.OnlyInTarget;
            m_csRemoved = m_bDirection ? CompareStatus.OnlyInTarget : CompareStatus.OnlyInSource;

		}


		#region public methods

        /// <summary>
        /// returns the list of steps to retreive the list of actions as result of a release
        /// </summary>
        /// <param name="Direction"></param>
        /// <returns></returns>
        public virtual IEnumerable<ICNSPair> GetDependentObjectsList(bool Direction)
        {
            // The method is an iterator, so InitVariables and FillDependentObjectsList only run
            // once enumeration starts, and they run again on each new enumeration.
            InitVariables(Direction);

            // The base FillDependentObjectsList only sets PairList; putting pairs into the step
            // buckets is left to overrides.
            FillDependentObjectsList(Direction);

            // Steps are read in the order StepsToGetDependentObjectsList gives. The indexer
            // creates an empty bucket for a step that has none, so such a step yields nothing.
            // Within a step, pairs come out in the bucket's dictionary order.
            foreach (object oStep in StepsToGetDependentObjectsList)
                foreach (PairWrapper v in m_listMngr[oStep])
                    yield return (v);
        }

        /// <summary>
        /// Pairs in CNS structure
        /// </summary>
        public IList<ICNSPair> PairList { get; private set; }

        /// <summary>
        /// Find <see cref="ICNSPair" /> node by passed <see cref="ICNSNode" />.
        /// </summary>
        /// <param name="node">node to which <see cref="ICNSPair" /> is requested. Cannot be empty!</param>
        /// <returns>Pair of passed node</returns>
        public ICNSPair PairByNode(ICNSNode node)
        {
            // The root pair must be a CNS2PairDatabase, or the cast throws; a null node throws
            // when FullID is read.
            var rootPair = (CNS2PairDatabase)m_iRootManager.GetRootPair();
            return rootPair.FindPair(node.FullID);
        }

        /// <summary>
        /// Same lookup as PairByNode, taking the node id directly instead of reading it from a
        /// node.
        /// </summary>
        public ICNSPair PairByFullId(NodeId id)
        {
            var rootPair = (CNS2PairDatabase)m_iRootManager.GetRootPair();
            return rootPair.FindPair(id);
        }

        /// <summary>
        /// Loads the pairs of the CNS structure.
        /// </summary>
        /// <param name="bDirection">Migration direction.</param>
        protected virtual void FillDependentObjectsList(bool bDirection)
        {
            // Both casts require the concrete CNS2 types. PairList is then set to whatever the
            // root pair's PairCollection returns.
            var manager = (CNS2RootManager)m_iRootManager;
            var rootPair = (CNS2PairDatabase)manager.GetRootPair();

            PairList = rootPair.PairCollection;
        }

        #region Gathering methods

		protected virtual bool IsGatheredItem(ICNSPair iPair, bool bDirection)
		{
            // The base accepts every pair; an override can filter pairs out before the selection
            // checks in GatherSelectedObjectsFromTree.
            return true;
		}

        /// <summary>
        /// Build list of paired nodes that user wants to migrate directly from CNS tree
        /// </summary>
        /// <param name="bDirection"></param>
        protected virtual void GatherSelectedObjectsFromTree(bool bDirection)
        {
            // For each checkable pair, in order: apply IsGatheredItem, apply the
            // synchronize-schemas filter, find the target node for the direction, apply the
            // data-mode skip, and then wrap the pair. In data modes the wrapper also records
            // migration flags. It is then added to the bucket for its ItemType, using the
            // non-recreate step mapping.
            foreach (ICNSPair pairWrapper in ((CNSRootManager)m_iRootManager).IterateThroughCheckableObjects())
            {
                if (!IsGatheredItem(pairWrapper, bDirection))
                    continue;

                // Holds the pair's target node for the given direction; it is read in the
                // data-mode checks below.
                ICNSNode isExcludedNodeBySources;
                //in case of synchronize schemas mode, only the items selected in the filter are taken
                if (m_iRootManager.ManageMode == ManageModeInd.SynchronizeSchemas &&
                    (pairWrapper.NodeFirst == null ||
                    !m_iRootManager.FilterComponent.SelectedItems.Contains(pairWrapper.NodeFirst.FullID)))
                    continue;

                isExcludedNodeBySources = pairWrapper.GetTarget(bDirection);
                // Only SynchronizeData and MigrateData count as data modes; every other mode skips
                // the checks and flags below.
                bool bDataMode = m_iRootManager.ManageMode == ManageModeInd.SynchronizeData ||
                                 m_iRootManager.ManageMode == ManageModeInd.MigrateData;
                if (bDataMode)
                {
                    // In a data mode, a pair is skipped when it has no target node or when its
                    // target is selected for StateOfObjects.All; only the remaining pairs go on to
                    // be wrapped.
                    if (isExcludedNodeBySources == null || m_iRootManager.IsItemSelectedForMigration(isExcludedNodeBySources, StateOfObjects.All))
                        continue;

                }
                var pair = CreatePairWrapper(pairWrapper);

                // The four checks are independent and SetState only turns flags on, so they add
                // up: a target selected for DDL and Data ends with DDL and Data true and
                // Statistics and RunStatistics false.
                if (isExcludedNodeBySources != null && bDataMode)
                {
                    //first we need to check if we have state options for migration passed
                    //and if row node is in collection - we need to save this state to scripter options
                    if (m_iRootManager.IsItemSelectedForMigration(isExcludedNodeBySources, StateOfObjects.DDL))
                    {
                        pair.SetState(StateOfObjects.DDL);
                    }
                    if (m_iRootManager.IsItemSelectedForMigration(isExcludedNodeBySources, StateOfObjects.Data))
                    {
                        pair.SetState(StateOfObjects.Data);
                    }
                    if (m_iRootManager.IsItemSelectedForMigration(isExcludedNodeBySources, StateOfObjects.Statistics))
                    {
                        pair.SetState(StateOfObjects.Statistics);
                    }
                    if (m_iRootManager.IsItemSelectedForMigration(isExcludedNodeBySources, StateOfObjects.RunStatistics))
                    {
                        pair.SetState(StateOfObjects.RunStatistics);
                    }
                }

                // StepPairs.Add calls Dictionary.Add keyed by the wrapped pair, so adding the same
                // pair to the same bucket twice throws ArgumentException.
                m_listMngr[SwitchSQLObjectToStepNum(pairWrapper.ItemType)].Add(pair);

            }
        }


        protected object SwitchSQLObjectToStepNum(SQLObject objType)
        {
            // Passes bForRecreate as false, so the step is the one for normal scripting rather
            // than recreation.
            return SwitchSQLObjectToStepNum(objType, false);
        }

        protected virtual bool GatherReferencesAndDependencies(bool bAllowNewItemsAdding)
        {
            // The base gathers nothing extra and reports success; overrides supply reference and
            // dependency collection.
            bool Result = true;
            return Result;
        }

        protected virtual bool AddToList(object oStep, ICNSPair iPairNode, bool bRecreateNeedsToAlterReferences, bool bAllowNewItemsAdding)
        {
            // Returns true only when a new wrapper was added or an existing one was newly flagged
            // for reference recreation, which lets callers repeat gathering until nothing changes.
            return m_listMngr.AddToList(oStep, iPairNode, bRecreateNeedsToAlterReferences, bAllowNewItemsAdding);
        }

        protected virtual bool IsInList(object oStep, PairWrapper pairWrapper)
        {
            // Returns false for a step with no bucket, without creating one, unlike the
            // ListManager indexer.
            return m_listMngr.Contains(oStep, pairWrapper);
        }

        #endregion
        [Obsolete("Use overloaded methot with generic collections.")]
		protected virtual void ProcessStep(ICollection<PairWrapper> iColl, ArrayList alDrop, ArrayList alCreate, ArrayList alSync, CNSPLProgress plProgress, ICNSPLLogger iLogger, IScriptBuilder iSB)
		{
			// A null collection returns at once and does not advance the progress.
			if (iColl == null)
				return;

			foreach (PairWrapper v in iColl)
			{
				try
				{
					// Each non-null list triggers its own scripting pass in the order drop,
					// create, sync, and iSB.BuiltScriptList is read right after each pass and
					// appended under a header.
					if (alDrop != null)
					{
						v.ScriptDrop(iSB);
						AddScript(alDrop, v, iSB.BuiltScriptList);
					}
					
					if (alCreate != null)
					{
						v.ScriptCreate(iSB);
						AddScript(alCreate, v, iSB.BuiltScriptList);
					}

					if (alSync != null)
					{
						v.Script(iSB);
						AddScript(alSync, v, iSB.BuiltScriptList);
					}
				}
				catch (Exception e)
				{
					// A failure is logged with the pair's friendly name and then the exception,
					// and the loop goes on with the next pair.
					iLogger.LogError(String.Format(DB2.DBModel.Properties.Resources.Log__ScriptingError, v.GetFriendlyName()));
					iLogger.LogException(e);
				}
				// Placed outside the try block, so progress advances once per pair even when
				// scripting that pair failed.
				plProgress.DoStep();
			}
		}

        protected virtual void ProcessStep(ICollection<PairWrapper> icollPairs, IList<IScriptAction> ilistDrop, IList<IScriptAction> ilistCreate, IList<IScriptAction> ilistSync, CNSPLProgress plProgress, ICNSPLLogger iLogger, IScriptBuilder iSB)
        { ProcessStep(icollPairs, ilistDrop, ilistCreate, ilistSync, plProgress, iLogger, iSB, false); }

        /// <summary>
        /// When set to a non-null value, ProcessStep gives each stored procedure the converter
        /// returned by GetQP5Algo before its create action is built.
        /// </summary>
        public DependencesColumnsList Depended
        {
            get
            {
                return depList;
            }
            set
            {
                depList = value;
            }
        }
        private DependencesColumnsList depList;

        /// <summary>
        /// Process step - build script for each paired node
        /// </summary>
        /// <param name="icollPairs"></param>
        /// <param name="ilistDrop"></param>
        /// <param name="ilistCreate"></param>
        /// <param name="ilistSync"></param>
        /// <param name="plProgress"></param>
        /// <param name="iLogger"></param>
        /// <param name="iSB"></param>
        /// <param name="bCheckRecreationStatus">
        /// Should process method automaticly check recreation status?
        /// Default: False.
        /// </param>
        protected virtual void ProcessStep(ICollection<PairWrapper> icollPairs, IList<IScriptAction> ilistDrop, IList<IScriptAction> ilistCreate, IList<IScriptAction> ilistSync, CNSPLProgress plProgress, ICNSPLLogger iLogger, IScriptBuilder iSB, bool bCheckRecreationStatus)
        {
            // A null collection returns without progress steps; every other pair advances the
            // progress once, whatever happens to it.
            if (icollPairs == null)
                return;

            foreach (PairWrapper pairWrapper in icollPairs)
            {
                try
                {
                    // With the recreation check on, a pair that needs recreation and is not a
                    // trigger gets a drop action in ilistDrop and its create action in ilistSync,
                    // not ilistCreate. Any other pair, and every trigger, gets only a sync action.
                    if (bCheckRecreationStatus)
                    {
                        if (pairWrapper.RecreationNeeds(iSB.Direction) &&
                            pairWrapper.ItemType != SQLObject.Trigger)
                        {
                            AddAction(ScriptActionType.DropObject, ilistDrop, pairWrapper, iSB);

                            if (depList != null && pairWrapper.ItemType == SQLObject.StoredProcedure)
                            {
                                // ChangeBody writes through to the wrapped pair, so the converter
                                // is in place before the create action below is built.
                                pairWrapper.ChangeBody = GetQP5Algo();
                            }

                            AddAction(ScriptActionType.CreateObject, ilistSync, pairWrapper, iSB);
                        }
                        else
                        {
                            AddAction(ScriptActionType.SyncObject, ilistSync, pairWrapper, iSB);
                        }
                    }
                    else
                    {
                        // Without the recreation check, all three actions are attempted for every
                        // pair. AddAction ignores null lists and empty scripts, so a caller leaves
                        // out a kind of action by passing null for its list.
                        if (depList != null && pairWrapper.ItemType == SQLObject.StoredProcedure)
                        {
                            pairWrapper.ChangeBody = GetQP5Algo();
                        }

                        AddAction(ScriptActionType.DropObject, ilistDrop, pairWrapper, iSB);
                        AddAction(ScriptActionType.CreateObject, ilistCreate, pairWrapper, iSB);
                        AddAction(ScriptActionType.SyncObject, ilistSync, pairWrapper, iSB);
                    }
                }
                catch (Exception e)
                {
                    // Logs the friendly name and exception and continues, so one failing pair does
                    // not stop the rest of the step.
                    iLogger.LogError(String.Format(DB2.DBModel.Properties.Resources.Log__ScriptingError, pairWrapper.GetFriendlyName()));
                    iLogger.LogException(e);
                }
                plProgress.DoStep();
            }
        }

        /// <summary>
        /// Get custom expression for SP sync.
        /// </summary>
        /// <returns> the lambda expression to replace text in stored procedure code during a sync </returns>
        public virtual Converter<string ,string> GetQP5Algo()
        {
            // The base returns null, so stored procedures get a null ChangeBody unless an override
            // supplies a converter.
            return null;
        }

        /// <summary>
        /// Add script to existing script lists (collections)
        /// </summary>
        /// <param name="iList"></param>
        /// <param name="pairWrapper"></param>
        /// <param name="arScript"></param>
        [Obsolete("Use overloaded method AddScript(IList, PairWrapper, IList<String>)")]
        protected virtual void AddScript(IList iList, PairWrapper pairWrapper, string[] arScript)
        {
            // A null array becomes an empty list, which AddScript then ignores.
            AddScript(iList, pairWrapper, arScript != null ? arScript.ToList() : new List<String>(), null);
        }

        /// <summary>
        /// Add script to existing script lists (collections)
        /// </summary>
        /// <param name="iList"></param>
        /// <param name="pairWrapper"></param>
        /// <param name="ilistScript"></param>
        protected virtual void AddScript(IList iList, PairWrapper pairWrapper, IList<String> ilistScript)
        {
            AddScript(iList, pairWrapper, ilistScript, null);
        }

        /// <summary>
        /// Returns without change for a null list or a null or empty script.
        /// </summary>
        protected virtual void AddScript(IList iList, PairWrapper pairWrapper, IList<string> ilistScript, string sCustomHeader)
        {
            if (iList == null || ilistScript == null || ilistScript.Count == 0)
                return;

            // Remembers where this pair's block starts so that the header can be inserted in front
            // of it once it is known that some line was added. For example, with 3 items already
            // present and script ["A", "", "B"], A and B land at 3 and 4, and the header is then
            // inserted at 3.
            int iHeaderInsert = iList.Count;
            bool bWasAdded = false;
            for (int i = 0; i < ilistScript.Count; i++)
            {
                if (!string.IsNullOrEmpty(ilistScript[i]))
                {
                    iList.Add(ilistScript[i]);
                    bWasAdded = true;
                }
            }
            // If every line was null or empty, no header is written, so pairs without script leave
            // no trace.
            if (bWasAdded)
            {
                // The default header plus warnings is used only when there is a pair and no custom
                // header. Otherwise sCustomHeader is inserted as it is, null included when both
                // arguments are null.
                if (pairWrapper != null && sCustomHeader == null) // Set default header
                    iList.Insert(iHeaderInsert, PrintHeader(pairWrapper) + PrintWarnings(pairWrapper));
                else
                {
                    iList.Insert(iHeaderInsert, sCustomHeader);
                }
            }
        }

        protected void AddScript(IList iList, PairWrapper pairWrapper, string sScript)
        {
            // Wraps a single script; a null or empty string adds nothing and no header.
            List<string> l = new List<string>(1);
            l.Add(sScript);
            AddScript(iList, pairWrapper, l);
        }

        /// <summary>
        /// Add action to action list
        /// </summary>
        /// <param name="indCmdType"></param>
        /// <param name="iList"></param>
        /// <param name="pairWrapper"></param>
        /// <param name="iSB"></param>
        protected void AddAction(ScriptActionType indCmdType, IList<IScriptAction> iList, PairWrapper pairWrapper, IScriptBuilder iSB)
        {
            // Forwards with a null header.
            AddAction(indCmdType, iList, pairWrapper, iSB, null);
        }


        protected virtual void AddAction(ScriptActionType indCmdType, IList<IScriptAction> iList, PairWrapper pairWrapper, IScriptBuilder iSB, string sHeader)
        {
            // Returns silently when the list, the wrapper or the builder is null, so callers pass
            // null lists to leave out a kind of action.
            if (iList == null || pairWrapper == null || iSB == null) return;

            IScriptAction oAction;

            switch (indCmdType)
            {
                case ScriptActionType.CreateObject:
                    oAction = new ScriptActionCreate(pairWrapper, iSB, sHeader);
                    break;
                case ScriptActionType.AlterObject:
                    oAction = new ScriptActionAlter(pairWrapper, iSB, sHeader);
                    break;
                case ScriptActionType.SyncObject:
                    oAction = new ScriptActionSync(pairWrapper, iSB, sHeader);
                    break;
                case ScriptActionType.RefreshObject:
                    oAction = new ScriptActionRefresh(pairWrapper, iSB, sHeader);
                    break;
                case ScriptActionType.RestoreSourceSchema:
                    oAction = new ScriptActionRestoreSource(pairWrapper, iSB, sHeader);
                    break;
                case ScriptActionType.RecreateSourceColumn:
                    // Both recreate-source and drop actions are left out when CanOmitDrop is true
                    // for the pair; action types not listed here produce nothing.
                    if (CanOmitDrop(pairWrapper))
                        return;
                    oAction = new ScriptActionRecreateSource(pairWrapper, iSB, sHeader);
                    break;
                case ScriptActionType.DropObject:
                    if (CanOmitDrop(pairWrapper))
                        return;
                    oAction = new ScriptActionDrop(pairWrapper, iSB, sHeader);
                    break;
                default:
                    return;
            }

            // GetScript is called here to test the action, and only an action that yields at least
            // one entry is kept. Builder messages are merged only for kept actions.
            if (oAction.GetScript().Count > 0)
            {
                iList.Add(oAction);

                foreach (string sMessage in iSB.MessagesList)
                {
                    // Messages are compared as strings, so a message repeated by later actions is
                    // stored once, at the place where it first appeared.
                    if (!m_lMessages.Contains(sMessage))
                    {
                        m_lMessages.Add(sMessage);
                    }
                }
            }
        }


        /// <summary>
        /// Add sync messages to sql script as warnings
        /// </summary>
        /// <param name="iPairNode"></param>
        /// <returns></returns>
        protected virtual string PrintWarnings(ICNSPair iPairNode)
        {
            // When DropSourceObjects is on, no warnings are printed. Otherwise only ObjectWarning
            // and ObjectError messages for m_bDirection are kept, and m_bDirection is only set by
            // InitVariables.
            if (m_iRootManager.PLSettings.GetBoolean(PlOptionIdx.DropSourceObjects))
                return String.Empty;

            string sRes = String.Empty;

            List<ICNSSyncMessage> lMessages = iPairNode.GetSyncMessages(m_bDirection);

            if (lMessages == null || lMessages.Count == 0)
                return String.Empty;

            foreach (ICNSSyncMessage message in lMessages)
            {
                if (message.Type == SyncMessageType.ObjectWarning || message.Type == SyncMessageType.ObjectError)
                {
                    // The resource key is built from the type name: an ObjectWarning message reads
                    // key "SyncMessageType_ObjectWarning", followed by ": " and the message, and
                    // PrintSQL then turns it into a comment line.
                    sRes += PrintSQL(String.Format("{0}: {1}", CommonPLHelper.ResHelper.GetResString("SyncMessageType_" + message.Type), message.Message));
                }
            }

            return sRes;
        }

        /// <summary>
        /// Add line for ObjectShortName header to sql script
        /// </summary>
        /// <param name="iPairNode"></param>
        /// <returns></returns>
        protected string PrintHeader(ICNSPair iPairNode)
        {
            // Uses this machine's root manager for the ExecuteScript setting.
            return PrintHeader(iPairNode, m_iRootManager);
        }

        /// <summary>
        /// Static Method
        /// Add line for ObjectShortName header to sql script
        /// </summary>
        /// <param name="iPairNode"></param>
        /// <returns></returns>
        public static string PrintHeader(ICNSPair iPairNode, ICNSRootManager iRootManager)
        {
            // Returns empty for a null pair, when ExecuteScript is on, or when the short friendly
            // name is empty. Otherwise it fills resource "PrintSQL_Header_Line" with the trimmed
            // name as {0} and the current local time as {1}.
            if (iPairNode == null) return String.Empty;

            if (iRootManager.PLSettings.GetBoolean(PlOptionIdx.ExecuteScript))
                return String.Empty;

            string sFriendlyName = iPairNode.GetFriendlyName(true);
            return String.IsNullOrEmpty(sFriendlyName)
                       ? String.Empty
                       : String.Format(CommonPLHelper.ResHelper.GetResString("PrintSQL_Header_Line"),
                                       iPairNode.GetFriendlyName(true).TrimEnd(),
                                       DateTime.Now);
        }


        protected virtual string PrintSQL(string sText)
        {
            // Returns empty for empty text or when ExecuteScript is on. Otherwise it doubles
            // apostrophes and turns CR and LF into spaces, so the text stays on one "--" line
            // ending in CRLF. For example, "it's\nbad" becomes "-- it''s bad\r\n".
            if (String.IsNullOrEmpty(sText) || m_iRootManager.PLSettings.GetBoolean(PlOptionIdx.ExecuteScript))
                return String.Empty;
            else
                return String.Format("-- {0}\r\n", sText.Replace("'", "''").Replace('\r', ' ').Replace('\n', ' '));
        }

        #endregion

        #region class Step

        /// <summary>
        /// Wrapper for ability of setting additional param - RecreationNeedsReferences
        /// </summary>
        public class PairWrapper : ICNSPair, IHasRootManager
        {
            /// <summary>
            /// The four flags start false and change only through SetState, which never turns one
            /// back off.
            /// </summary>
            public bool DDL { get { return m_bDDL; } }
            public bool Data { get { return m_bData; } }
            public bool Statistics { get { return m_bStatistics; } }
            public bool RunStatistics { get { return m_bRunStatistics; } }

            /// <summary>
            /// The wrapped pair; the constructor ensures it is non-null, so every forwarding member
            /// can use it directly.
            /// </summary>
            protected ICNSPair m_iPair;

            /// <summary>
            /// Per-direction cache for RecreateReferencesNeedToAlter: null means not yet computed
            /// for that direction.
            /// </summary>
            private CNSValuesPair<bool?>
                m_bRecreateReferencesNeedToAlterCache = new CNSValuesPair<bool?>(null);

            public PairWrapper(ICNSPair iPairNode)
            {
                // Rejecting null here is what lets the forwarding members use m_iPair without
                // checks.
                if (iPairNode == null)
                    throw new ArgumentNullException("iPairNode");

                m_iPair = iPairNode;
            }

            public ICNSPair PairNode
            {

                [System.Diagnostics.DebuggerStepThrough]
                get { return m_iPair; }
            }

            private bool m_bProcessed = false;
            /// <summary>
            /// ListManager.AddToList sets this back to false when it newly flags the wrapper for
            /// reference recreation.
            /// </summary>
            public bool Processed { set { m_bProcessed = value; } get { return m_bProcessed; } }

            private bool m_bRecreateNeedToAlterReferences = false;
            /// <summary>
            /// Set by ListManager.AddToList; RecreationNeeds treats true as requiring recreation,
            /// unless the pair is mapped by the user.
            /// </summary>
            public bool RecreateNeedToAlterReferences
            {
                set { m_bRecreateNeedToAlterReferences = value; }
                get { return m_bRecreateNeedToAlterReferences; }
            }

            private bool m_bNodeFirstScriptingRestricted;
            /// <summary>
            /// The two restriction flags are only ever set, by RestrictScriptDrop, and are read by
            /// the scripting methods according to direction.
            /// </summary>
            public bool NodeFirstScriptingRestricted
            {
                get { return m_bNodeFirstScriptingRestricted; }
                set { m_bNodeFirstScriptingRestricted = value; }
            }

            private bool m_bNodeSecondScriptingRestricted;
            public bool NodeSecondScriptingRestricted
            {
                get { return m_bNodeSecondScriptingRestricted; }
                set { m_bNodeSecondScriptingRestricted = value; }
            }

            /// <summary>
            /// Per-direction cache for RecreateNeedToAlter, filled on first use by that method.
            /// </summary>
            private CNSValuesPair<bool?>
                m_bRecreateNeedToAlterCache = new CNSValuesPair<bool?>(null);

            private bool m_bDDL = false;
            private bool m_bData = false;
            private bool m_bStatistics = false;
            private bool m_bRunStatistics = false;

            #region Extension methods

            public void SetState(StateOfObjects state)
            {
                // The state is tested bit by bit, so a combined value such as DDL with Data sets
                // both flags in one call; bits that are absent leave their flags unchanged.
                if ((state & StateOfObjects.DDL) > 0)
                    m_bDDL = true;

                if ((state & StateOfObjects.Data) > 0)
                    m_bData = true;

                if ((state & StateOfObjects.Statistics) > 0)
                    m_bStatistics = true;

                if ((state & StateOfObjects.RunStatistics) > 0)
                    m_bRunStatistics = true;
            }

            public bool RecreationNeeds(bool bDirection)
            {
                // Checked in order: a user-mapped pair never needs recreation, even with
                // RecreateAll on. Next, RecreateAll forces true. Otherwise the result is the
                // reference flag or the wrapped pair's own RecreateNeedToAlter, called directly
                // rather than through this wrapper's cache.
                if (IsMappedByUser()) return false;

                if (RootManager.PLSettings.GetBoolean(PlOptionIdx.RecreateAll))
                    return true;

                return m_bRecreateNeedToAlterReferences || m_iPair.RecreateNeedToAlter(bDirection);
            }

            #endregion Extension methods

            public override string ToString()
            {
                return m_iPair.GetFriendlyName();
            }

            #region Restrict scripting

            public virtual bool ScriptCreateRestricted(bool Direction)
            {
                // With Direction true, create is restricted by the second-node flag and drop by
                // the first-node flag; with false the roles swap.
                return Direction ? m_bNodeSecondScriptingRestricted : m_bNodeFirstScriptingRestricted;
            }

            public virtual bool ScriptDropRestricted(bool Direction)
            {
                return Direction ? m_bNodeFirstScriptingRestricted : m_bNodeSecondScriptingRestricted;
            }

            public void RestrictScriptCreate(bool direction)
            {
                // Restricting create in one direction sets the same flag as restricting drop in
                // the other. With direction true it sets the second-node flag, which is the one
                // ScriptCreateRestricted(true) reads.
                RestrictScriptDrop(!direction);
            }

            public virtual void RestrictScriptDrop(bool direction)
            {
                // Direction true sets the first-node flag, which is the one
                // ScriptDropRestricted(true) reads.
                if (direction)
                    m_bNodeFirstScriptingRestricted = true;
                else
                    m_bNodeSecondScriptingRestricted = true;
            }

            #endregion

            //Necessary for saving a wrapped object property
            public virtual Converter<string, string> ChangeBody
            {
                // The converter is stored on the wrapped pair, not on the wrapper, so it stays on
                // the pair itself.
                get { return m_iPair.ChangeBody; }
                set { m_iPair.ChangeBody = value; }
            }


            /// <summary>
            /// See RecreateReferencesNeedToAlter
            /// </summary>
            public bool RecreateReferencesNeedToAlter(bool bDirection)
            {

                // Computed once per direction through a cast to DB2.DBModel.CNSPair, which throws
                // if the wrapped pair is another type, and then served from the cache.
                if (!m_bRecreateReferencesNeedToAlterCache.GetSourceValue(bDirection).HasValue)
                    m_bRecreateReferencesNeedToAlterCache.SetSourceValue(bDirection,
                        ((DB2.DBModel.CNSPair)PairNode)
                        .RecreateReferencesNeedToAlter(bDirection));

                return m_bRecreateReferencesNeedToAlterCache.GetSourceValue(bDirection).GetValueOrDefault();
            }

            public bool SpecificRecreationNeedsToAlter(bool bDirection)
            {
                // Not cached: every call goes to the wrapped pair through the same cast.
                return ((DB2.DBModel.CNSPair)PairNode).SpecificRecreationNeedsToAlter(bDirection);
            }

                #region ICNSPair
            /// <summary>
            /// Key and FullID throw NotSupportedException, so code holding a wrapper as an ICNSPair
            /// must not read them; StepPairs indexes by PairNode and node ids instead.
            /// </summary>
            public string Key
            {
                get { throw new NotSupportedException(); }
            }

            public NodeId FullID
            {
                get { throw new NotSupportedException(); }
            }

            /// <summary>
            /// WillDropped, WillCreated and WillAltered are kept on the wrapper itself and are not
            /// forwarded to the wrapped pair.
            /// </summary>
            public bool WillDropped
            {
                get;
                set;
            }

            public bool WillOmitDropped
            {
                get { throw new NotSupportedException(); }
                set { throw new NotSupportedException(); }
            }

            public bool WillOmitCreated
            {
                get { throw new NotSupportedException(); }
                set { throw new NotSupportedException(); }
            }

            public bool WillCreated
            {
                get;
                set;
            }

            public bool WillAltered
            {
                get;
                set;
            }

            public bool WillRebind
            {
                get { throw new NotSupportedException(); }
                set { throw new NotSupportedException(); }
            }

            public void Refresh()
            {
                throw new NotSupportedException();
            }

            public bool CanCheck()
            {
                return m_iPair.CanCheck();
            }

            /// <summary>
            /// Forwarded both ways, so a check status set through the wrapper is set on the wrapped
            /// pair.
            /// </summary>
            public CheckStatus CheckStatus
            {
                get { return m_iPair.CheckStatus; }
                set { m_iPair.CheckStatus = value; }
            }
            /// <summary>
            /// Readable through the wrapper, but the setter throws; the same holds for NodeSecond.
            /// </summary>
            public ICNSNode NodeFirst
            {
                [System.Diagnostics.DebuggerStepThrough]
                get { return m_iPair.NodeFirst; }
                set { throw new NotSupportedException(); }
            }

            [System.Diagnostics.DebuggerStepThrough]
            public ICNSNode GetSource(bool Direction)
            {
                return m_iPair.GetSource(Direction);
            }

            public ICNSNode NodeSecond
            {
                [System.Diagnostics.DebuggerStepThrough]
                get { return m_iPair.NodeSecond; }
                set { throw new NotSupportedException(); }
            }

            [System.Diagnostics.DebuggerStepThrough]
            public ICNSNode GetTarget(bool Direction)
            {
                return m_iPair.GetTarget(Direction);
            }

            public ICNSVersion GetSourceServerVersion(bool Direction)
            {
                return m_iPair.GetSourceServerVersion(Direction);
            }

            public ICNSVersion GetTargetServerVersion(bool Direction)
            {
                return m_iPair.GetTargetServerVersion(Direction);
            }

            public ICNSNode GetSourceSchema(bool Direction)
            {
                return m_iPair.GetSourceSchema(Direction);
            }

            public ICNSNode GetTargetSchema(bool Direction)
            {
                return m_iPair.GetTargetSchema(Direction);
            }

            public bool IsMappedByUser()
            {
                return m_iPair.IsMappedByUser();
            }

            public ICNSPair Parent
            {

                [System.Diagnostics.DebuggerStepThrough]
                get
                {
                    return
                        m_iPair.Parent;
                }
            }

            public ICNSItemsList GetItems()
            {
                return m_iPair.GetItems();
            }

            public List<ICNSSyncMessage> GetSyncMessages(bool Direction)
            {
                return m_iPair.GetSyncMessages(Direction);
            }

            public string GetFriendlyName()
            {
                return m_iPair.GetFriendlyName();
            }

            public string GetFriendlyName(bool bNoExtensions)
            {
                return m_iPair.GetFriendlyName(bNoExtensions);
            }

            public void Fill()
            {
                throw new NotSupportedException();
            }

            public ICNSRootManager RootManager
            {
                // Requires the wrapped pair to implement IHasRootManager, or the cast throws; the
                // setter throws in every case.
                get { return ((IHasRootManager)m_iPair).RootManager; }
                set { throw new NotSupportedException(); }
            }

            public bool RecreateNeedToAlter(bool bDirection)
            {
                // Computed once per direction from the wrapped pair and then served from the
                // cache.
                if (!m_bRecreateNeedToAlterCache.GetSourceValue(bDirection).HasValue)
                    m_bRecreateNeedToAlterCache.SetSourceValue(bDirection,
                                                               m_iPair.RecreateNeedToAlter(bDirection));

                return m_bRecreateNeedToAlterCache.GetSourceValue(bDirection).GetValueOrDefault();
            }

            public void ScriptDDLSynch(IScriptBuilder iSB)
            {
                m_iPair.ScriptDDLSynch(iSB);
            }

            public string Script(IScriptBuilder iSB)
            {
                // Either restriction flag, whatever the direction, sends sync scripting through
                // ScriptAlter, which picks drop, create or nothing.
                if (m_bNodeFirstScriptingRestricted || m_bNodeSecondScriptingRestricted)
                    return ScriptAlter(iSB);

                return m_iPair.Script(iSB);
            }

            public string ScriptCreate(IScriptBuilder iSB)
            {
                // Returns empty when create is restricted for the builder's direction.
                return ScriptCreateRestricted(iSB.Direction) ? String.Empty : m_iPair.ScriptCreate(iSB);
            }

            public string ScriptCreate(IScriptBuilder iSB, bool full)
            {
                throw new NotSupportedException();
            }

            public string ScriptRefresh(IScriptBuilder iSB)
            {
                return m_iPair.ScriptRefresh(iSB);;
            }

            public string ScriptRebind(IScriptBuilder iSB)
            {
                throw new NotSupportedException();
            }

            public string ScriptDrop(IScriptBuilder iSB)
            {
                return ScriptDropRestricted(iSB.Direction) ? String.Empty : m_iPair.ScriptDrop(iSB);
            }

            public string ScriptAlter(IScriptBuilder iSB)
            {
                // When create is restricted, ScriptAlter only drops, or returns empty if drop is
                // restricted too. When only drop is restricted, it creates. With neither
                // restriction, it alters. For example, with both flags set and Direction true,
                // both checks are true and the result is an empty string.
                if (ScriptCreateRestricted(iSB.Direction))
                    return ScriptDropRestricted(iSB.Direction) ? String.Empty : m_iPair.ScriptDrop(iSB);

                if (ScriptDropRestricted(iSB.Direction))
                    return m_iPair.ScriptCreate(iSB);

                return m_iPair.ScriptAlter(iSB);
            }


            public void ScriptRestoreSource(IScriptBuilder iSB)
            {
                m_iPair.ScriptRestoreSource(iSB);
            }

            public void ScriptRecreateSource(IScriptBuilder iSB)
            {
                m_iPair.ScriptRecreateSource(iSB);
            }

            public string ScriptMigrate(IScriptBuilder iSB)
            {
                return m_iPair.ScriptMigrate(iSB);
            }

            public string ScriptReorg()
            {
                throw new NotSupportedException();
            }

            public string ScriptRunStats()
            {
                throw new NotSupportedException();
            }

            public CompareStatus GetCompareStatus()
            {
                return m_iPair.GetCompareStatus();
            }

            public void ClearCompareStatus()
            {
                m_iPair.ClearCompareStatus();
            }

            public CompareStatus GetCompareStatusCurrentOnly()
            {
                return m_iPair.GetCompareStatusCurrentOnly();
            }

            public ICNSPairsCollectionPack CollectionPack
            {
                get { return m_iPair.CollectionPack; }
            }

            public SQLObject ItemType
            {
                [System.Diagnostics.DebuggerStepThrough]
                get { return m_iPair.ItemType; }
            }

            /// <summary>
            /// Unwraps to the concrete DB2.DBModel.CNSPair; this throws if the wrapped pair is
            /// another type.
            /// </summary>
            public static explicit operator DB2.DBModel.CNSPair(PairWrapper arg)
            {
                return (DB2.DBModel.CNSPair)arg.m_iPair;
            }

            public ICNSPair NewPairNode(Type Type, ICNSNode oNodeFirst, ICNSNode oNodeSecond)
            {
                return m_iPair.NewPairNode(Type, oNodeFirst, oNodeSecond);
            }

            #endregion
        }

        #endregion

        #region class ListManager

        /// <summary>
        /// Maps each step key to its StepPairs bucket and creates buckets on demand. Enumerating it
        /// gives buckets in dictionary order, not step order, which is why GetDependentObjectsList
        /// walks StepsToGetDependentObjectsList instead.
        /// </summary>
        protected class ListManager : IEnumerable<ListManager.StepPairs>
        {
            /// <summary>
            /// Parent scriptMachine
            /// </summary>
            private readonly CNSScriptMachine m_oSMachine;

        	public ListManager(CNSScriptMachine oSMachine)
            {
            	m_oSMachine = oSMachine;
            }

            /// <summary>
            /// Step keys are plain objects compared by Equals and GetHashCode, so boxed values that
            /// are equal share one bucket.
            /// </summary>
            protected Dictionary<object, StepPairs> m_slSteps = new Dictionary<object, StepPairs>();

            private StepPairs GetOrCreateIndexer(object oStep)
            {
                // A missing step gets a new empty bucket, stored so that later calls return the
                // same instance.
                if (m_slSteps.ContainsKey(oStep))
                    return m_slSteps[oStep];

                StepPairs sp = new StepPairs();
                m_slSteps.Add(oStep, sp);
                return sp;
            }

            public StepPairs this[object oStep]
            {
                get
                {
                    // Reading a step through the indexer creates its bucket, unlike Contains.
                    return GetOrCreateIndexer(oStep);
                }
            }

            public void Clear()
            {
                m_slSteps.Clear();
            }

            public int Count
            {
                get { return m_slSteps.Count; }
            }

            public virtual bool AddToList(object oStep, ICNSPair iPairNode, bool bRecreateNeedsToAlterReferences, bool bAllowNewItemsAdding)
            {
                PairWrapper pairWrapper;
                StepPairs stepPairs = GetOrCreateIndexer(oStep);
                // For a pair already in the bucket, the method only reports a change when it newly
                // sets the reference flag, which also clears Processed. A repeated request, or one
                // without the flag, returns false.
                if (stepPairs.Contains(iPairNode))
                {
                    if (bRecreateNeedsToAlterReferences)
                    {
                        pairWrapper = stepPairs[iPairNode];
                        if (!pairWrapper.RecreateNeedToAlterReferences)
                        {
                            pairWrapper.RecreateNeedToAlterReferences = true;
                            pairWrapper.Processed = false;
                            return true;
                        }
                    }
                    return false;
                }
                else
                {
                    // A new pair is added only when bAllowNewItemsAdding is true; its wrapper
                    // comes from CreatePairWrapper and takes the requested flag. For example, a
                    // call with the flag false and adding allowed adds an unflagged wrapper and
                    // returns true.
                    if (bAllowNewItemsAdding)
                    {
                        pairWrapper = m_oSMachine.CreatePairWrapper(iPairNode);
                        pairWrapper.RecreateNeedToAlterReferences = bRecreateNeedsToAlterReferences;
                        stepPairs.Add(pairWrapper);
                        return true;
                    }
                    return false;
                }
            }

            public virtual bool Contains(object oStep, PairWrapper pairWrapper)
            {
                // Returns false for an unknown step without creating its bucket; the overload
                // below does the same.
                if (!m_slSteps.ContainsKey(oStep))
                    return false;
                StepPairs stepPairs = m_slSteps[oStep];
                return stepPairs.Contains(pairWrapper);
            }

            public virtual bool Contains(object oStep, ICNSPair iPair)
            {
                if (!m_slSteps.ContainsKey(oStep))
                    return false;
                StepPairs stepPairs = m_slSteps[oStep];
                return stepPairs.Contains(iPair);
            }

            #region IEnumerable<StepPairs> Members

            public IEnumerator<StepPairs> GetEnumerator()
            {
                // Yields buckets in the dictionary's order, not in step order.
                return m_slSteps.Values.GetEnumerator();
            }

            #endregion

            #region IEnumerable Members

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                throw new Exception("The method or operation is not implemented.");
            }

            #endregion

            #region StepPairs

            /// <summary>
            /// List of PairWrapper objects of certain step
            /// </summary>
            [System.Diagnostics.DebuggerDisplay("StepPairs. Count = {Count}")]
            public class StepPairs : IEnumerable<PairWrapper>
            {
                /// <summary>
                /// Primary index keyed by the wrapped pair. Count and enumeration use it, and
                /// lookup by a wrapper goes through its PairNode.
                /// </summary>
                protected Dictionary<ICNSPair, PairWrapper> m_listByPair = new Dictionary<ICNSPair, PairWrapper>();

                /// <summary>
                /// Secondary indexes keyed by the FullID of the first and the second node, used for
                /// lookup by node id in either direction.
                /// </summary>
                protected SortedList<NodeId, PairWrapper>
                    m_listByFirstID = new SortedList<NodeId, PairWrapper>(),
                    m_listBySecondID = new SortedList<NodeId, PairWrapper>();

                public bool Contains(PairWrapper pairWrapper)
                {
                    // A null wrapper throws. Wrappers are matched by their wrapped pair, so two
                    // wrappers of the same pair count as one entry.
                    if (pairWrapper == null)
                        throw new ArgumentNullException();
                    return Contains(pairWrapper.PairNode);
                }

                public bool Contains(ICNSPair iPair)
                {
                    if (iPair == null)
                        throw new ArgumentNullException();
                    return m_listByPair.ContainsKey(iPair);
                }

                public bool ContainsBySource(NodeId iID, bool bDirection)
                {
                    // Direction true looks the id up among first nodes and false among second
                    // nodes; ContainsByTarget flips the direction to look at the other side.
                    SortedList<NodeId, PairWrapper> list = GetSourceList(bDirection);
                    return list.ContainsKey(iID);
                }

                public bool ContainsByTarget(NodeId iID, bool bDirection)
                {
                    return ContainsBySource(iID, !bDirection);
                }

                public PairWrapper this[ICNSPair iPairNode]
                {
                    [System.Diagnostics.DebuggerStepThrough]
                    get
                    {
                        // Returns null rather than throwing when the pair is absent.
                        return m_listByPair.ContainsKey(iPairNode) ? m_listByPair[iPairNode] : null;
                    }
                }

                private SortedList<NodeId, PairWrapper> GetSourceList(bool bDirection)
                {
                    return bDirection ? m_listByFirstID : m_listBySecondID;
                }

                public PairWrapper GetBySource(NodeId iID, bool bDirection)
                {
                    SortedList<NodeId, PairWrapper> list = GetSourceList(bDirection);
                    return list.ContainsKey(iID) ? list[iID] : null;
                }

                public PairWrapper GetByPair(ICNSPair iPair)
                {
                    return Contains(iPair) ? m_listByPair[iPair] : null;
                }

                public IList<PairWrapper> Values
                {
                    [System.Diagnostics.DebuggerStepThrough]
                    get
                    {
                        // Returns a new list, so changes to it do not reach the bucket.
                        return new List<PairWrapper>(m_listByPair.Values);
                    }
                }

                public void Add(PairWrapper pairWrapper)
                {
                    // Dictionary.Add throws on a pair that is already present, before either id
                    // index is touched.
                    m_listByPair.Add(pairWrapper.PairNode, pairWrapper);
                
                    if (pairWrapper.NodeFirst != null)
                    {
                        // Each non-null node's id is indexed only if it is free. When another
                        // wrapper already holds that id, the first stays indexed and a
                        // SyncMessage_WrnSchemaEqual error is recorded for the node, while the new
                        // wrapper still stays in the pair index.
                        if (!m_listByFirstID.ContainsKey(pairWrapper.NodeFirst.FullID))
                            m_listByFirstID.Add(pairWrapper.NodeFirst.FullID, pairWrapper);
                        else
                        {
                            pairWrapper.RootManager.InsertError(pairWrapper.RootManager.ManageMode, DB2.DBModel.Properties.Resources.SyncMessage_WrnSchemaEqual, pairWrapper.NodeFirst, pairWrapper.ItemType);
                        }
                    }

                    if (pairWrapper.NodeSecond != null)
                    {
                        if (!m_listBySecondID.ContainsKey(pairWrapper.NodeSecond.FullID))
                            m_listBySecondID.Add(pairWrapper.NodeSecond.FullID, pairWrapper);
                        else
                        {
                            pairWrapper.RootManager.InsertError(pairWrapper.RootManager.ManageMode, DB2.DBModel.Properties.Resources.SyncMessage_WrnSchemaEqual, pairWrapper.NodeSecond, pairWrapper.ItemType);
                        }
                    }
                }

                public void Clear()
                {
                    // Clears all three indexes together so that they stay consistent.
                    m_listByPair.Clear();
                    m_listByFirstID.Clear();
                    m_listBySecondID.Clear();
                }

                public int Count
                {
                    get
                    {
                        // Counts wrapped pairs, which can be more than the id indexes hold when
                        // duplicate node ids were reported during Add.
                        return m_listByPair.Count;
                    }
                }

                #region IEnumerable<PairWrapper> Members

                public IEnumerator<PairWrapper> GetEnumerator()
                {
                    // Yields wrappers in pair-dictionary order, not sorted by node id.
                    return m_listByPair.Values.GetEnumerator();
                }

                #endregion

                #region IEnumerable Members

                System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
                {
                    return m_listByPair.Values.GetEnumerator();
                }

                #endregion
            }

            #endregion
        }
        #endregion
	}
}
