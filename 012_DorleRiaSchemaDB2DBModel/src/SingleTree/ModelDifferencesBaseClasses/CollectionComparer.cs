/*
 * Compares two collections as unordered sets and builds a DifferenceTree. The tree's root holds
 * the header name and the two element counts, with one child node for each element found on only
 * one side. The generic path pairs items with CompareTo through GetPairsUnOrdered, and the string
 * path pairs them by equality in a SortedList through GetStringPairs. Each tree builder then walks
 * its pairs and skips the matched ones. A source-only item gets the item as both left and right
 * name with an empty diff, while a target-only item gets the item as left name and diff with an
 * empty right name.
 */
using System;
using System.Collections.Generic;

namespace DorleRia.Schema.DB2.DBModel.SingleTree.ModelDifferencesBaseClasses
{
	internal class CollectionComparer
	{
		/// <summary>
		/// Builds the tree from the tuples that GetPairsUnOrdered returns; a pair with both sides
		/// present adds no node, so only unmatched elements appear under the root.
		/// </summary>
		internal static DifferenceTree CreateTreeForUnOrderedCollections<T>(ICollection<T> pSourceList, ICollection<T> pTargetList, string collectionHeaderName) where T : IComparable
		{
			List<Tuple<T, T>> tupleList = GetPairsUnOrdered(pSourceList, pTargetList);
			DifferenceTreeNode rootNode = null;
			DifferenceTree graphTree = new DifferenceTree();
			string leftName;
			string rightName;
			string diff;
			// The root's left and right names are the raw counts, so a source of 3 items and a
			// target of 2 give "3" and "2".
			leftName = pSourceList.Count.ToString();
			rightName = pTargetList.Count.ToString();
			rootNode = graphTree.AddRootNode(collectionHeaderName, leftName, rightName, null, null);

			foreach (Tuple<T, T> tuple in tupleList)
			{
				// For reference types the missing side is null; the else branch covers value
				// types, where the missing side is default(T), so a value equal to default(T) is
				// read as absent.
				if ((tuple.Item1 == null) || (tuple.Item2 == null))
				{
					if ((tuple.Item1 != null) && (tuple.Item2 == null))
					{
						leftName = tuple.Item1.ToString();
						rightName = tuple.Item1.ToString();
						diff = string.Empty;
						graphTree.AddNode(leftName, rightName, diff, rootNode);
					}

					if ((tuple.Item1 == null) && (tuple.Item2 != null))
					{
						leftName = tuple.Item2.ToString();
						rightName = string.Empty;
						diff = tuple.Item2.ToString();
						graphTree.AddNode(leftName, rightName, diff, rootNode);
					}
				}
				else
				{
					if (!tuple.Item1.Equals(default(T)) && tuple.Item2.Equals(default(T)))
					{
						leftName = tuple.Item1.ToString();
						rightName = tuple.Item1.ToString();
						diff = string.Empty;
						graphTree.AddNode(leftName, rightName, diff, rootNode);
					}
					if (tuple.Item1.Equals(default(T)) && !tuple.Item2.Equals(default(T)))
					{
						leftName = tuple.Item2.ToString();
						rightName = string.Empty;
						diff = tuple.Item2.ToString();
						graphTree.AddNode(leftName, rightName, diff, rootNode);
					}
					// Other option is that both t1 and t2 are not null is this code.
				}
			}
			return graphTree;
		}

		/// <summary>
		/// Pairs items by CompareTo with nested scans over both collections. For example, source
		/// {A,B} and target {B,C} give (A,default), (B,B), (default,C). A source item that matches
		/// several target items adds one pair per match.
		/// </summary>
		private static List<Tuple<T, T>> GetPairsUnOrdered<T>(ICollection<T> pSourceList, ICollection<T> pTargetList) where T : IComparable
		{
			List<Tuple<T, T>> tupleList = new List<Tuple<T, T>>();
            foreach (T s in pSourceList)
            {
                bool found = false;

				foreach (T t in pTargetList)
				{
					if (s.CompareTo(t) == 0)
					{
						tupleList.Add(new Tuple<T, T>(s, t));
						found = true;
					}
				}

				if (!found)
				{
					tupleList.Add(new Tuple<T, T>(s, default(T)));
				}
			}

			// This second pass adds each target item that no existing pair holds as Item2, and
			// pairs it with default(T) on the source side.
			foreach (T t in pTargetList)
			{
				bool found = false;
				foreach (Tuple<T, T> tuple in tupleList)
				{
					if (t.CompareTo(tuple.Item2) == 0)
					{
						found = true;
					}
				}
				if (!found)
				{
					tupleList.Add(new Tuple<T, T>(default(T),t));
				}
			}

			return tupleList;
		}

        /// <summary>
        /// Builds the same tree shape as the generic builder, but nodes come out in the
        /// SortedList's key order rather than in source order, and the empty string marks the
        /// missing side.
        /// </summary>
        public static DifferenceTree CreateTreeFromStringLists(List<string> pSourceList, List <string> pTargetList, string pRootNodeName)
		{
			// Get string pairs for them ( or string to empty string pairs, or empty string to string pairs).
			SortedList<string, string> stringPairs = GetStringPairs(pSourceList, pTargetList);
			DifferenceTreeNode rootNode = null;
			DifferenceTree graphTree = new DifferenceTree(); 
			string leftName;
            string rightName;
            string diff;

			leftName = pSourceList.Count.ToString();
			rightName = pTargetList.Count.ToString();
			rootNode = graphTree.AddRootNode(pRootNodeName, leftName, rightName, null, null);

			foreach( KeyValuePair<string, string> item in stringPairs)
			{
				// A key with an empty value is a source-only string; a pair with both sides filled
				// adds no node.
				if ( item.Key != string.Empty && item.Value == string.Empty)
				{
					leftName = item.Key;
					rightName = item.Key;
					diff = string.Empty;
					graphTree.AddNode(leftName, rightName, diff, rootNode);
				}
				if (item.Key == string.Empty && item.Value != string.Empty)
				{
					leftName = item.Value;
					rightName = string.Empty;
					diff = item.Value;
					graphTree.AddNode(leftName, rightName, diff, rootNode);
				}
			}
			return graphTree;
		}

		/// <summary>
		/// Keys are source strings and values are their matching target string, or empty when
		/// unmatched; target-only strings are stored under the empty key.
		/// </summary>
		public static SortedList<string, string> GetStringPairs(List<string> pSourceList, List<string> pTargetList)
		{
			SortedList<string, string> stringPairs = new SortedList<string, string>();
			
			foreach ( string s in pSourceList)
			{
				bool found = false;
				foreach (string t in pTargetList)
				{
					if (s == t)
					{
						// The indexer replaces an existing key, so a string repeated in the
						// source list, or matched twice in the target, keeps a single pair.
						stringPairs[s] = t;
						found = true;
					}
				}
				if (!found)
				{
					stringPairs[s] = string.Empty;
				}
			}

			// A target string counts as matched if any stored value equals it, which after the
			// first pass means it equalled some source string.
			foreach (string t in pTargetList)
			{
				bool found = false;
				foreach (KeyValuePair<string,string> pair in stringPairs)
				{
					if (t == pair.Value)
					{
						found = true;
					}
				}
				if (!found)
				{
					stringPairs.Add(string.Empty ,t);
				}
			}

			return stringPairs;
		}
	}
}
