/*
 * Numbers the nodes of a reference graph in depth-first post-order, so each node gets a higher
 * number than the nodes it references, and returns the numbers keyed by node id. IsAuth tests
 * whether a loader query index falls in the authorization range.
 */
using DorleRia.Schema.Common.PlInterfaces;
using System.Collections.Generic;
using DorleRia.Schema.Common.Pl;
using DorleRia.General.Sys;
using System;
using System.Linq;

namespace DorleRia.Schema.DB2.DBModel
{
	public static class ReferenceGraphSorter
	{
		/// <summary>
		/// Shared counter: GetSortedList resets it to 0, and AddRef hands out its value once a
		/// node's references are numbered.
		/// </summary>
		private static int n;
		public static IDictionary<NodeId, int> GetSortedList(this IReferenceGraph rg, ICNSContainer db)
		{
			if (rg == null)
				return null;

			var dicSortedGraph = new Dictionary<NodeId, int>(rg.Nodes.Count);
			n = 0;
			foreach (IReferenceGraphNode graphNode in rg.Nodes.Values)
			{
				AddRef(graphNode, db, dicSortedGraph);
			}
			return dicSortedGraph;
		}

		private static void AddRef(IReferenceGraphNode gn, ICNSContainer db, IDictionary<NodeId, int> sortedGraph)
		{
			if (!sortedGraph.ContainsKey(gn.Id))
			{
				// A -1 placeholder marks the node as in progress, so a cycle that leads back here
				// stops instead of recursing forever.
				sortedGraph.Add(gn.Id, -1);

				foreach (var reference in GetReferences(gn, db, false))
				{
					AddRef(reference, db, sortedGraph);
				}
				sortedGraph[gn.Id] = n++;
			}
		}

		/// <summary>
		/// Yields direct references, and at the top level also each reference's own references. A
		/// two-way edge counts only when IsReference on the referenced node returns true. If either
		/// node is missing from db, that reference and its children are skipped.
		/// </summary>
		static IEnumerable<IReferenceGraphNode> GetReferences(IReferenceGraphNode graphNode, ICNSContainer db, bool mutual)
		{
			foreach (IReferenceGraphNode reference in graphNode.References)
			{
				if (graphNode.ReferencedBy.Contains(reference))
				{
					ICNSNode node = db.FindNode(graphNode.Id);
					ICNSNode refNode = db.FindNode(reference.Id);

					if (node == null || refNode == null)
						continue;

					if (refNode.IsReference(node))
						yield return reference;
				}
				else
				{
					yield return reference;
				}
				if (!mutual)
				{
					foreach (IReferenceGraphNode gn in GetReferences(reference, db, true))
					{
						yield return gn;
					}
				}
			}
		}
	}

	public static class QueryIndExt
	{
		public static bool IsAuth(this CNS2Loader.QueryInd queryInd)
		{
			// True for 109 (UserAuth) through 127 (RemoteServerAuth); 128 starts the options
			// range.
			return queryInd >= CNS2Loader.QueryInd.UserAuth && queryInd < CNS2Loader.QueryInd.UserOptions;
		}
	}

}
