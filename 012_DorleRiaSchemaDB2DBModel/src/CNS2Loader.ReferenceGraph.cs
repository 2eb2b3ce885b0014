/*
 * Keeps a graph of schema objects keyed by NodeId, saves and restores it with binary
 * serialization, and answers which objects a given set references or is depended on by. The
 * GetLinkedObjectList overloads turn boolean flags into a ReferencesKindInd mask and pass it to
 * GetDetailedLinkedObjectList. That method grows a result dictionary outward from the input set
 * along References and ReferencedBy edges, repeating passes while new entries appear and multiple
 * is set. TextsParser reflows single-line object source by breaking lines before keywords, and
 * splits source text into its body and the comments around it.
 */
using System;
using System.IO;
using System.Text;
using System.Linq;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Reflection;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;
using System.Xml.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Quest.QP5;
using System.Text.RegularExpressions;

namespace DorleRia.Schema.DB2.DBModel
{
	public sealed partial class CNS2Loader : CNSLoader
	{	
		#region --------------- Classes and  Interfaces ---------
		#region class ReferenceGraph

		public partial class ReferenceGraph : IReferenceGraph
		{
			/// <summary>
			/// Backs the indexer, which returns null for an unknown id instead of throwing.
			/// </summary>
			readonly Dictionary<NodeId, IReferenceGraphNode> m_dictNodes = new Dictionary<NodeId, IReferenceGraphNode>();

			#region Serialization helper methods

			public void Serialize(Stream stream)
			{
				BinaryFormatter formatter = new BinaryFormatter();
				formatter.Serialize(stream, this);
			}           

            public static ReferenceGraph Deserialize(Stream stream)
			{
				BinaryFormatter formatter = new BinaryFormatter();
				// The binder is set before Deserialize so that type resolution for the stream goes
				// through it; a stream whose root is not a ReferenceGraph fails at the cast.
				formatter.Binder = CNS2ModelDeserializationBinder.Instance;
               
				ReferenceGraph oRefGraph = (ReferenceGraph)formatter.Deserialize(stream);
				return oRefGraph;
            }

            #endregion

            #region LinkedObjectList methods
            /// <summary>
            /// Provides Dependend or Referenced to this collection list
            /// </summary>
            /// <param name="icollObjs"></param>
            /// <param name="bRefsTo">if TRUE - provides 'referenced' (References); if FALSE - 'depended' (ReferenceBy); if NULL Both.</param>
            /// <returns></returns>
            public IList<NodeId> GetLinkedObjectList(ICollection<NodeId> icollObjs, bool? bRefsTo, bool bIncludeInputCollection)
            {
				// true maps to IsStronglyReferenceTo only, false to IsStronglyDependedUpon only,
				// and null sets both flags.
				ReferencesKindInd indRefsType = ReferencesKindInd.None;
				if (bRefsTo == null || (bool)bRefsTo == true)
					indRefsType = ReferencesKindInd.IsStronglyReferenceTo;
				if (bRefsTo == null || (bool)bRefsTo == false)
					indRefsType |= ReferencesKindInd.IsStronglyDependedUpon;

                // This overload always walks repeatedly (multiple is true), never adds the index
                // and trigger pass, and tags results as DB2.
                return GetDetailedLinkedObjectList(icollObjs, indRefsType, bIncludeInputCollection, true, false, DBInd.DB2).Keys.ToList();
            }

            /// <summary>
            /// </summary>
            /// <param name="icollObjs"></param>
            /// <param name="indRefsType">kinds of links to follow</param>
            /// <returns></returns>
            public Dictionary<NodeId, INodeMigrationInfo> GetDetailedLinkedObjectList(IEnumerable<NodeId> icollObjs, ReferencesKindInd indRefsType, bool bIncludeInputCollection, bool multiple, bool needIdxTrig, DBInd dbInd)
			{
				// Inputs are seeded with kind None, whose priority of 3 is never exceeded, so
				// seeds are never overwritten; duplicate ids in the input make ToDictionary throw.
				Dictionary<NodeId, INodeMigrationInfo> ret = icollObjs.ToDictionary(id => id, id => (INodeMigrationInfo)new FilterNodeInfo(dbInd, id) { DependencyKind = ReferencesKindInd.None });
                Dictionary<ReferencesKindInd, int> priority = new Dictionary<ReferencesKindInd, int>(4)
                        {
                            {ReferencesKindInd.IsStronglyDependedUpon, 1},
                            {ReferencesKindInd.IsStronglyReferenceTo, 0},
                            {ReferencesKindInd.IsStronglyDeferredTo, 2},
                            {ReferencesKindInd.None, 3}
                        };
                Action<FilterNodeInfo> AddToDict = (newId) =>
                {
					if (ret.ContainsKey(newId.KeyObject))
					{
						// A higher priority number wins, so DeferredTo beats DependedUpon, which
						// beats ReferenceTo; for example, an object first reached as ReferenceTo
						// (0) and later as DependedUpon (1) is replaced, and its RefObject changes
						// with it.
						if (ret[newId.KeyObject] == null || (priority[newId.DependencyKind] > priority[ret[newId.KeyObject].DependencyKind]))
							ret[newId.KeyObject] = newId;
					}
					else
                        ret.Add(newId.KeyObject, newId);
                };

				// find objects that are dependent on current objects
				// tables
				if ((indRefsType & ReferencesKindInd.IsStronglyDeferredTo) > 0)
				{
					foreach (NodeId id in icollObjs)
					{
						if (this.Nodes.ContainsKey(id))
						{
							//find references
							foreach (IReferenceGraphNode elem in Nodes[id].ReferencedBy)
							{
								// An element that both references and is referenced by the input
								// object forms a two-way link. This check runs only for the
								// inputs, in a single pass.
								if (Nodes[id].References.Contains(elem))
								{
                                    AddToDict(new FilterNodeInfo(dbInd, elem.Id) { DependencyKind = ReferencesKindInd.IsStronglyDeferredTo, RefObject = id });
								}
							}
						}
					}
				}
				// Ensures each id is expanded at most once across all passes.
				List<NodeId> lstProcessed = new List<NodeId>();
				bool first = true;
				bool doRef = ((indRefsType & ReferencesKindInd.IsStronglyDependedUpon) > 0);
				bool doDep = ((indRefsType & ReferencesKindInd.IsStronglyReferenceTo) > 0);

                // Only seeds, and objects reached through ReferencedBy, may be expanded along
                // ReferencedBy, so something reached only through References never pulls in its
                // own dependents.
                List<NodeId> allThatHaveRefRefBy = new List<NodeId>(ret.Keys);
				int prevCount;
				do
				{
					// Keys are snapshotted with ToArray, so entries added during a pass are
					// expanded only in the next pass. With multiple false, only direct neighbours
					// of the seeds are found.
					prevCount = ret.Count;
					// Make 2 iteration, first - for tables; and for the next if multiple is true
                    foreach (var id in ret.Keys.ToArray())
                    {
                        if (lstProcessed.Contains(id)) continue;
                        lstProcessed.Add(id);

                        // && binds tighter than ||, so tables and MQTs are expanded whenever
                        // needIdxTrig is set, even when the general dependents walk is off.
                        if (doRef && (first || multiple) || needIdxTrig && (id.Type == SQLObject.MQT || id.Type == SQLObject.Table))
                        {
                            if (this.Nodes.ContainsKey(id) && allThatHaveRefRefBy.Contains(id))
                            {
                                var objsOfInterest = new List<SQLObject>() {SQLObject.Index, SQLObject.Trigger, SQLObject.Constraint, SQLObject.PrimaryKey, SQLObject.ForeignKey, SQLObject.Alias};
                                foreach (var elem in Nodes[id].ReferencedBy)
                                {
                                    // In the needIdxTrig-only case, only indexes, triggers,
                                    // constraints, keys and aliases are taken from ReferencedBy.
                                    if (doRef && (first || multiple) || objsOfInterest.Contains(elem.Id.Type))
                                    {
                                        // A null NessesaryTypes means no type filter.
                                        if (NessesaryTypes == null || NessesaryTypes.Contains(elem.Id.Type))
                                        {
                                            var info = new FilterNodeInfo(dbInd, elem.Id) {DependencyKind = ReferencesKindInd.IsStronglyDependedUpon, RefObject = id};
                                            AddToDict(info);
                                            allThatHaveRefRefBy.Add(elem.Id);
                                        }
                                    }
                                }
                            }
                        }
                        // Example with A references B and B references C, seeded with A: pass one
                        // adds B, pass two adds C, and pass three adds nothing, so the loop stops.
                        if (doDep)
                        {
                            if (this.Nodes.ContainsKey(id))
                            {
                                foreach (var elem in this.Nodes[id].References)
                                {
                                    if (NessesaryTypes == null || NessesaryTypes.Contains(elem.Id.Type))
                                    {
                                        AddToDict(new FilterNodeInfo(dbInd, elem.Id) {DependencyKind = ReferencesKindInd.IsStronglyReferenceTo, RefObject = id});
                                    }
                                }
                            }
                        }
                    }
					first = false;
				}
				while (prevCount != ret.Count && multiple);

				// Removal runs after the walk, so a seed that another seed reached is dropped as
				// well.
				if(!bIncludeInputCollection)
				{
					foreach (NodeId id in icollObjs)
					{
						ret.Remove(id);
					}
				}

				return ret;
			}


			/// <summary>
            /// Returns Dependend or Referenced to this item list
            /// </summary>
            /// <param name="icollObjs"></param>
            /// <param name="bDependent"></param>
            /// <param name="bReferenced"></param>
            /// <returns></returns>
            public IList<NodeId> GetLinkedObjectList(ICollection<NodeId> icollObjs, bool bDependent, bool bReferenced, bool bIncludeInputCollection)
            {
                ICollection<NodeId> coll = icollObjs;
                bool? brefs = null;
                // Both true gives null, meaning both directions; only bReferenced gives true; only
                // bDependent gives false. Both false also gives false, which means dependents
                // only.
                if ((bReferenced && bDependent) == false)
                    brefs = bReferenced;

                return GetLinkedObjectList(coll, brefs, bIncludeInputCollection);
            }
            #endregion
			public IReferenceGraphNode this[NodeId id]
			{
				get
				{
                    if (!m_dictNodes.ContainsKey(id))
						return null;
					return m_dictNodes[id];
				}
			}			
		}
		#endregion
		#endregion

		#region --------------- Public methods ------------
		#region TextsParser
		/// <summary>
		/// Class for Objects' source parsing
		/// </summary>
		public static partial class TextsParser
		{
			/// <summary>
			/// Flattens the jagged array in order, sizing the result first so that only one array
			/// is allocated.
			/// </summary>
			static private string[] Concat(string[][] arr)
			{
				int len = 0;
				foreach (string[] arri in arr)
				{
					len += arri.Length;
				}

				string[] ret = new string[len];
				int ind = 0;
				foreach (string[] arri in arr)
				{
					arri.CopyTo(ret, ind);
					ind += arri.Length;
				}

				return ret;
			}

			public static string FixText(string sText, SQLObject sqlobjTyp)
			{
				// Null or empty text is returned as given.
				if (String.IsNullOrEmpty(sText))
					return sText;
				try
				{
				    // Only single-line text gets keyword line breaks; text that already has line
				    // feeds just has each bare LF turned into CRLF.
				    if (sText.IndexOf('\n') < 0)
				    {
				        var sb = new StringBuilder(sText);
				        string[] keys;
				        switch (sqlobjTyp)
				        {
				            case SQLObject.Routine:
				            case SQLObject.Procedure:
				            case SQLObject.Function:
				                keys = s_arRoutineKeys;
				                break;
				            case SQLObject.MQT:
				                keys = s_arMqtKeys;
				                break;
				            case SQLObject.Trigger:
				                keys = s_arTriggerKeys;
				                break;
				            case SQLObject.View:
				                keys = s_arViewKeys;
				                break;
                            case SQLObject.IndexExt:
                                keys = s_arIndExtKeys;
				                break;
				            default:
				                // This throw is caught by the handler below, so an unsupported
				                // type returns the text unchanged.
				                throw new ArgumentException("Wrong object type in CNS2Schema.TextsParser.FixText()");
				        }
				        // The positions are kept in a SortedList, so the keys are in ascending
				        // offset order.
				        SortedList<int, string> lstKeysPos = CNSTextHelper.FindNonCommented(sText, keys, CNSTextHelper.GetQuotesList(DBInd.DB2), true, false);
				        // Inserting from the last position backwards keeps earlier offsets valid.
				        // With keywords at 10 and 30, inserting at 10 first would move the second
				        // keyword to 34, because each insertion adds four characters.
				        for (int i = lstKeysPos.Count - 1; i >= 0; i--)
				        {
				            sb.Insert(lstKeysPos.Keys[i], "\r\n  ");
				        }
				        sText = sb.ToString();
				    }
				    else
				        sText = Regex.Replace(sText, @"(?<=[^\r])\n", "\r\n", RegexOptions.Compiled);
				} catch (Exception)
				{}
				return sText;
			}

			/// <summary>
			/// Returns spaces of the same length as the match, so offsets in the text after a
			/// replacement stay the same.
			/// </summary>
			static string BlankComments(Match m)
			{
			    return new string(' ', m.Length);
			}

			public static void ParseText(SQLObject indObjType, DBInd indDB, ref string sText, out string sBody, ICNSNode iNode)
			{
				int nIndex, nLength;
				// The core overload locates the body as an offset and length in sText, without
				// native mode.
				ParseText(indObjType, indDB, ref sText, out nIndex, out nLength, iNode, false);
                // ZOS text is parsed as SqlIds; every other database is parsed as SqlDb2.
                var langId = indDB != DBInd.ZOS ? Language.SqlDb2 : Language.SqlIds;
                using (Shell shell = new Shell(langId))
			    {
			        // Only comments lying wholly before or from the end of the body range are
			        // kept; comments inside the body stay within the body substring.
			        var outerComments = shell.Chunks(sText, ParseInfoVersion.Version2, ParseInfoFlag.COMMENTS)
			            .SelectMany(ch => ch.SelectItems("//COMMENT"))
			            .Where(pi => pi.Offset < nIndex || pi.Offset >= nIndex + nLength)
			            .Select(pi => new { Offset = pi.Offset, Value = pi.Value });
			        // The body is merged in as one part at its own offset, and everything is
			        // ordered by offset, so leading comments come before the body and trailing
			        // ones after it, joined with CRLF.
			        string[] parts = PlEnumerable.Concat(outerComments, new { Offset = nIndex, Value = sText.Substring(nIndex, nLength) })
			            .OrderBy(part => part.Offset)
			            .Select(part => part.Value)
			            .ToArray();
			        sBody = string.Join("\r\n", parts);
			    }
			}

			public static void ParseText(SQLObject indObjType, DBInd indDB, ref string sText, out string sBody, ICNSNode iNode, bool bNative)
			{
				int nIndex, nLength;
				ParseText(indObjType, indDB, ref sText, out nIndex, out nLength, iNode, bNative);
				// Unlike the other overload, this one returns only the trimmed body and drops the
				// surrounding comments.
				sBody = sText.Substring(nIndex, nLength).Trim();
			}
			#endregion
		}
		#endregion
    }
}
