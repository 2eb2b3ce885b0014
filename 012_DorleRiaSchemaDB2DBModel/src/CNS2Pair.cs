/*
 * Generic base for DB2 compare pairs. It narrows the untyped first and second nodes, parent,
 * source and target of CNSPair to the DB2 node type TNode and the parent type TParent through
 * casts. It also adds helpers that derived pairs call while comparing and scripting. The
 * comparison helpers read both nodes and the root manager's settings. The scripting helpers write
 * into an IScriptBuilder that the caller passes in. A direction flag picks which node acts as
 * source and which as target through GetSource and GetTarget.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.DB2.DBModel.Properties;

using IBM.Data.DB2;

namespace DorleRia.Schema.DB2.DBModel
{
    /// <summary>
    /// The TNode and TParent constraints let the typed members below cast the base values. A base
    /// node or parent of another runtime type makes those casts throw InvalidCastException.
    /// </summary>
    public abstract class CNS2Pair<TNode,TParent> : CNSPair, ICNSPairsContainer, ICNSPair, IHasRootManager
        where TNode : CNS2Node 
        where TParent : ICNSPair
    {
        //These are compare dependend methods
        protected void AddSyncMsg(bool bDirection, DB2SyncMsgId MsgId, ref List<ICNSSyncMessage> lMessages)
        {
            // A null list means the caller wants no messages, so no check is run at all.
            if (null == lMessages)
            {
                return;
            }

            // The node the message describes is the target for the given direction. It may be null
            // when the object exists on one side only.
            CNS2Node nsTarget = (CNS2Node)GetTarget(bDirection);

            switch (MsgId)
            {
                case DB2SyncMsgId.RefToOtherSchema:
                    try
                    {
                        if (nsTarget != null)
                        {
                            _ = nsTarget.References;
                        }
                    }
                    catch (Exception)
                    {
                        //Suppress exceptions, if any
                    }
                    break;
                // Only an invalid target adds a message. The message carries the target's type
                // name, its schema name with trailing blanks trimmed, and its own name. Any
                // exception while reading these values is swallowed, so message collection goes
                // on.
                case DB2SyncMsgId.Object_Invalid:
                    try
                    {
                        ICNSValidable nsValidableTarget = nsTarget as ICNSValidable;
                        if (nsValidableTarget != null && nsValidableTarget.Invalid)
                        {
                            lMessages.Add(new CNS2SyncMessage(DB2SyncMsgId.Object_Invalid,
                                                              new[]
                                                                  {
                                                                      nsTarget.ItemType.GetTypeName(),
                                                                      nsTarget.ParentSchema.Name.TrimEnd(), 
                                                                      nsTarget.Name
                                                                  }));
                        }
                    }
                    catch (Exception)
                    {
                        //Suppress exceptions, if any
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns true when either side is missing, when the option counts differ, or when any
        /// option of the first node is absent from the second or has a different value there. Equal
        /// counts plus every first key found in the second mean the key sets match. Example: first
        /// {A=1,B=2} and second {A=1,C=2} have equal counts, but B is not found, so the result is
        /// true.
        /// </summary>
        protected bool NonEqualOptions()
        {
            if (NodeFirst == null || NodeSecond == null)
            {
                return true;
            }

            CNS2Node firstNode = (CNS2Node)NodeFirst;
            CNS2Node secondNode = (CNS2Node)NodeSecond;            

            if (firstNode.Options.Count != secondNode.Options.Count)
            {
                return true;
            }

            for (int i = 0; i < firstNode.Options.Count; i++)
            {
                string optionName = firstNode.Options.Keys[i];
                if (false == secondNode.Options.ContainsKey(optionName))
                {
                    return true;
                }
                if (firstNode.Options[optionName] != secondNode.Options[optionName])
                {
                    return true;
                }
            }

            return false;
        }

        protected bool NonEqualLabels()
        {
            // Labels only count when the first node is labeled and the ignore-labels setting is
            // off. In that case NodeSecond is cast to ILabeled without a check and read, so it has
            // to be present and labeled as well.
            if ((NodeFirst is ILabeled) &&
                (false == RootManager.PLSettings.GetBoolean(PlOptionIdx.RO_IgnoreiSeriesLabels)) &&
                (false == CNSTextHelper.StringsEqual(((ILabeled)NodeFirst).Label , ((ILabeled)NodeSecond).Label)))
            {
                return true;
            }

            return false;
        }
   
        protected void FillPermissions()
        {
        }

        /// <summary>
        /// Logs one formatted error naming the pair type, the pair name, the lowercased collection
        /// type, the lowercased item type and the friendly name, then logs the exception itself.
        /// </summary>
        protected void CatchAssemblingException(Exception exc, object oPairType, string sPairName,
                                                SQLObject indCollectionType)
        {
            RootManager.PLLogger.LogError(string.Format(Resources.LogExc_UnableToAssemblePair, oPairType, sPairName,
                                                        indCollectionType.ToString().ToLower(),
                                                        ItemType.ToString().ToLower(),
                                                        GetFriendlyName()));
            RootManager.PLLogger.LogException(exc);
        }

        protected override string GetTypeName(SQLObject indCollType)
        {
            return indCollType.GetTypeName();
        }

        /// <summary>
        /// Unchanged pairs never need recreation, and a pair with one side missing always does.
        /// Otherwise the source node's property comparison against the target decides, and only the
        /// NonEqual_RecreationNeeds status returns true.
        /// </summary>
        public override bool RecreateNeedToAlter(bool bDirection)
        {
            if (GetCompareStatus() == CompareStatus.NotChanged)
            {
                return false;
            }

            if (NodeFirst == null || NodeSecond == null)
            {
                return true;
            }

            return ((CNS2Node)GetSource(bDirection)).CompareProperties(GetTarget(bDirection)) == 
                CNSNode.InnerCompareStatusInd.NonEqual_RecreationNeeds;
        }

        protected override void ScriptAlterPermissions(IScriptBuilder iSB)
        {            
            //DB2-specific. List of granted privileges can be huge. To sort them to save computing resources and have a more readable script.
            IEnumerable<j<Grant, Grant>> privPairs = PairCollector.CollectPairs<Grant, NodeId, j<Grant, Grant>>(
                NodeFirst.GrantsOn, 
                NodeSecond.GrantsOn, 
                g => g.FullID, 
                (g1, g2) => new j<Grant, Grant>(g1, g2));
             
            foreach (j<Grant, Grant> privPair in privPairs)
            {
                //Only one of this elements can be equal to null at the same time.
                if (privPair.First == null)
                {
                    // A grant found only in the second node is scripted with false, and one found
                    // only in the first node with true. A grant in both nodes is scripted by the
                    // second node's grant against the first.
                    iSB.Append(privPair.Second.Script(false));
                    continue;
                }

                if (privPair.Second == null)
                {
                    iSB.Append(privPair.First.Script(true));
                    continue;
                }
                
                iSB.Append(privPair.Second.ScriptAlter(privPair.First));
            }
        }

        protected string GetQuotedRenamedColumnName(NodeId iTabID, string sColName, bool bDirection)
        {
            // FindPair locates the table pair. When it exists, a column name that the pair maps to
            // another name is replaced before quoting; otherwise the given name is quoted as is.
            ICNS2PairWithColumns pairTab = (ICNS2PairWithColumns)FindPair(iTabID);
            if (pairTab != null)
            {
                //Temporary changing column name if name mapper has specified alternate names for this column
                sColName = pairTab.GetColumnRenamedName(sColName, bDirection, true);
                pairTab.IsColumnUserDefined(sColName, bDirection, true);
                return Quote(sColName);
            }

            return Quote(sColName);
        }

        protected bool AreDatatypesEqual(CNS2Datatype oType1, CNS2Datatype oType2)
        {
            //Compares full data type description.
            return AreDatatypesEqual(oType1, oType2, true);            
        }

        /// <summary>
        /// Equality uses the mapper of the second node's parent database, so NodeSecond must be set
        /// whichever types are compared. bMapDirection is passed through to IsEquals unchanged.
        /// </summary>
        protected bool AreDatatypesEqual(CNS2Datatype oType1, CNS2Datatype oType2, bool bMapDirection)
        {
            //Compares full data type description.
            return oType1.IsEquals(oType2, ((CNS2Node)NodeSecond).ParentDatabase.Mapper, bMapDirection);
        }


        //To have propety of specific type ( additional functionality for CNS2Trigger).
        public new TNode NodeFirst
        {
            // Hides the base property with a typed one. A null base node gives null, and a node
            // that is not a TNode makes the cast throw.
            get { return (TNode)base.NodeFirst; }
            set { base.NodeFirst = value; }
        }

        public new TNode NodeSecond
        {
            get { return (TNode)base.NodeSecond; }
            set { base.NodeSecond = value; }
        }

        public new TParent Parent
        {
            // Same typed narrowing for the parent pair, cast to TParent.
            get { return (TParent)base.Parent; }
            set { base.Parent = value; }
        }

        public new TNode GetSource(bool direction)
        {
            return (TNode)base.GetSource(direction);
        }

        public new TNode GetTarget(bool direction)
        {
            return (TNode)base.GetTarget(direction);
        }

        protected string QuoteIfNotTargetUserDefined(Func<TNode, string> keySelector)
        {
            // Wraps the caller's TNode selector into the base's untyped selector by casting each
            // node it receives.
            return base.QuoteIfNotTargetUserDefined(n => keySelector((TNode) n));
        }

        public ICNSPair FindPairByRealId(NodeId iId)
        {
            //It is assumed junked ids are handled in ICNSPair.FindPair.
            //(iId is a function name for simple ids)
            
            //The only reasonable place to handle them is NodeSecond because the id composed from 
            //underlying data does not have brackets. 
            //Parent method will fail because of inability to find node in NodeDictionary
            //TargetNode's property FullID is not spec data related.
            //NodeFirst - source node might be newly created from database - 
            //so there might be no such id in NodeDictionary.
            ICNSContainer iContainer = NodeFirst as ICNSContainer;
            // Returns null when NodeFirst is not a container, since the id is resolved only
            // through NodeFirst's own node lookup.
            if (iContainer == null)
            {
                return null;
            }

            ICNSNode iNode = iContainer.FindNode(iId);
            if (null == iNode)
            {
                return null;
            }

            // Pairs are looked up by the found node's FullID, not by the id that was passed in.
            NodeId modId = iNode.FullID;

            return FindPair(modId);
        }
    }
}
