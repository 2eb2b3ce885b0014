/*
 * Builds WHERE clauses for catalog queries from an ordered list of WherePart fields. Fixed
 * conditions are chosen by WhereType and version. Ids of requested nodes become rows of field
 * values, which are sorted and packed into WhereNode trees that share common prefixes. Each tree
 * is capped at QueryParams.CountConditionInWhere conditions, so large requests yield several WHERE
 * texts. Base and child fields are kept apart by WherePart.ForBase.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
	class WhereBuilder
	{
		readonly List<WherePart> _fields = new List<WherePart>();
		
		internal string ExcludeSystem { get; set; }

		/// <summary>Adds the field that holds names of the given object kind.</summary>
		internal void Add(string sqlObject, string field)
		{
			// An unknown kind name throws from Enum.Parse.
			Add(new WherePart(field) { SqlObject = (SQLObject)Enum.Parse(typeof(SQLObject), sqlObject, true) });
		}

		internal void Add(WherePart part)
		{
			_fields.Add(part);
		}

		internal IEnumerable<SQLObject> GetFieldTypes(QueryParams qp, bool forBase)
		{
			return GetFields(qp, forBase).Select(f => f.SqlObject);
		}

		private IEnumerable<WherePart> GetFields(QueryParams qp, bool forBase)
		{
			return _fields.Where(f =>
					f.ForBase == forBase &&
					qp.ProcessField(f));
		}

		/// <summary>
		/// Walks the id's parts and the filtered fields together. Each part consumes fields until
		/// one of its type, or of type None, takes its name, and a skipped field yields null.
		/// TableTypeCode fields yield the type code, and Version fields yield the part's version.
		/// For example, fields (Table, TableTypeCode) with a one-part Table id T yield T, then "T".
		/// </summary>
		private IEnumerable<string> IdToWherePart(NodeId id2, QueryParams qp, bool forBase)
		{
			var fields = _fields.Where(f => f.ForBase == forBase && qp.ProcessField(f));
			var fieldEn = fields.GetEnumerator();
			
			var idEn = id2.GetEnumerator();
			while (idEn.MoveNext())
			{	
				var cId = idEn.Current;
				// A part that carries a version matches by the Version kind instead of its own
				// type.
				var typeId = cId.Version == null ? cId.Type : SQLObject.Version;
				while (fieldEn.MoveNext())
				{
					if (fieldEn.Current.SqlObject == SQLObject.TableTypeCode)
					{
						yield return qp[id2.Type];
					}
					else if (fieldEn.Current.SqlObject == SQLObject.Version)
					{
						yield return cId.Version;
					}
					else
					{
						if (fieldEn.Current.SqlObject == SQLObject.None || fieldEn.Current.SqlObject == typeId)
						{
							yield return cId.Name;
							break;
						}
						yield return null;
					}
				}
			}
			// Fields left after the id runs out: only the type code and version can still be
			// given; other fields get null. A field excluded for this id type gets no value, but
			// keeps its place with null when a later field follows, so values stay in field order.
			var skipped = 0;
			while (fieldEn.MoveNext())
			{
				if (
					fieldEn.Current.ExcludeObject != id2.Type)
				{
					for (; skipped > 0; skipped--)
					{
						yield return null;
					}
					if (fieldEn.Current.SqlObject == SQLObject.TableTypeCode && qp[id2.Type] != null)
					{
						yield return qp[id2.Type];
					}
					else if (fieldEn.Current.SqlObject == SQLObject.Version)
					{
						yield return id2.Version;
					}
					else
					{
						yield return null;
					}
				}
				else
				{
					skipped++;
				}
			}

		}

		/// <summary>
		/// Keeps parts valid for DbVersion whose WhereType is Always, or is ExcludeSystem or
		/// ExcludeSystemGrantors with the matching flag set. The kept parts are joined with AND,
		/// and WhereType names compare case-insensitively.
		/// </summary>
		public IEnumerable<string> GetWhere(QueryParams qp)
		{
			return _fields
				.Where(qp.ProcessVersion)
				.Where(f => string.Equals(f.WhereType, "Always", StringComparison.OrdinalIgnoreCase) || (qp.ExcludeSystem && string.Equals(f.WhereType, "ExcludeSystem", StringComparison.OrdinalIgnoreCase)) || (qp.ExcludeSystemGrantors && string.Equals(f.WhereType, "ExcludeSystemGrantors", StringComparison.OrdinalIgnoreCase)))
				.Select(f => f.Field)
				.JoinEnum<string>(" AND ");
		}

		internal IEnumerable<IEnumerable<string>> GetWhere(IEnumerable<NodeId> baseIds, IEnumerable<NodeId> childIds, QueryParams qp, bool needBarckets)
		{
			var whereGenerated = false;

			var generalWhereParts = new List<IEnumerable<string>>();
			generalWhereParts.AddRange(
				_fields.Where(f =>
					qp.ProcessVersion(f) &&
					(string.Equals(f.WhereType, "Always", StringComparison.OrdinalIgnoreCase) || (qp.ExcludeSystem && string.Equals(f.WhereType, "ExcludeSystem", StringComparison.OrdinalIgnoreCase)) || (qp.ExcludeSystemGrantors && string.Equals(f.WhereType, "ExcludeSystemGrantors", StringComparison.OrdinalIgnoreCase)))).Select(f => Enumerable.Repeat(f.Field, 1)));
			// The fixed conditions are combined with each id batch; when there are no ids, they
			// are returned once on their own.
			foreach (var general in GetWhereGeneral(baseIds, childIds, qp, needBarckets))
			{
				whereGenerated = true;
				yield return (generalWhereParts).Wrap(null, general).JoinEnum("\r\n AND ");
			}
			if (!whereGenerated)
			{
				yield return (generalWhereParts).JoinEnum(" AND ");
			}
		}

		internal IEnumerable<IEnumerable<string>> GetWhereGeneral(IEnumerable<NodeId> baseIds, IEnumerable<NodeId> childIds, QueryParams qp, bool needBarckets)
		{
				
				// Rows are sorted so that rows with common leading values are adjacent, which lets
				// FillWhereNode reuse tree prefixes.
				List<string[]> baseWParts = baseIds.Select(id => IdToWherePart(id, qp, true).ToArray()).OrderBy(en => en, new ListStringComparer()).ToList();
				List<string[]> childWParts = childIds.Select(id => IdToWherePart(id, qp, false).ToArray()).OrderBy(en => en, new ListStringComparer()).ToList();
				if (!(baseWParts.Any() || childWParts.Any()))
				{
					yield break;
				}

				IEnumerator<string[]> baseWPartsEnumerator = baseWParts.GetEnumerator();

				var count = qp.CountConditionInWhere;
				IEnumerable<string> retBase = null;
				int ic;
				// A result of -1 means a row did not fit. That row stays current and starts the
				// next tree. A result equal to count means nothing was added, and any other value
				// is the room left, which is passed on to the child rows.
				do
				{
					var ndBase = new WhereNode();
					ic = FillWhereNode(ndBase, baseWPartsEnumerator, count, qp.Strong);
					if (ic == count) break;

					retBase = ndBase.Generate(GetFields(qp, true).Select(f => f.Field).ToArray(), qp.Strong).ToArray();

					if (ic < 0)
					{
						if (needBarckets)
						{
							retBase = retBase.Wrap("(", ")");
						}
						yield return retBase;
					}
				} while (ic < 0 && ic != count);

				IEnumerator<string[]> childWPartsEnumerator = childWParts.GetEnumerator();
				if (retBase != null)
				{
					WhereNode ndChild = new WhereNode();
					// Child rows fill the last base tree's remaining room; if none are added, the
					// base tree is emitted alone.
					var n = FillWhereNode(ndChild, childWPartsEnumerator, ic, qp.Strong);
					if (ic == n)
					{
						if (needBarckets)
						{
							retBase = retBase.Wrap("(", ")");
						}
						yield return retBase;
						yield break;
					}

					var retChild = ndChild.Generate(GetFields(qp, false).Select(f => f.Field).ToArray(), qp.Strong).ToArray();
					// When the first child row did not fit, the base batch goes alone and the
					// child ids get their own batches below.
					var wherePart = retChild.Any() ? new[] { retBase, retChild }.JoinEnum(" OR ") : retBase;
					if (needBarckets)
					{
						wherePart = wherePart.Wrap("(", ")");
					}
						
					yield return wherePart;
					
				}

				// Remaining child rows, including one that did not fit above, get their own trees
				// with the full limit.
				ic = -1;
				while (ic < 0)
				{
					var ndChild = new WhereNode();
					ic = FillWhereNode(ndChild, childWPartsEnumerator, count, qp.Strong);
					if (ic == count)
						break;
					retBase = ndChild.Generate(GetFields(qp, false).Select(f => f.Field).ToArray(), qp.Strong);
					if (needBarckets)
					{
						retBase = (retBase.Wrap("(", ")"));
					}
					yield return retBase.ToArray();
				} 
			
		}



		/// <summary>
		/// Adds rows as paths under root, reusing the prefix each row shares with the previous one,
		/// and subtracts conditions from count (null values count only when strong). Returns the
		/// room left, -1 when a row does not fit (that row stays current), or count unchanged when
		/// the enumerator is exhausted.
		/// </summary>
		static int FillWhereNode(WhereNode root, IEnumerator<string[]> baseWParts, int count, bool strong)
		{
			if (baseWParts.Current == null)
			{
				if (!baseWParts.MoveNext())
				{
					return count;
				}
			}
			
			var stack = new Stack<WhereNode>();
			stack.Push(root);

			var baseWPart = baseWParts.Current.ToArray();
			var cPart = baseWPart.Length;

			Func<string, WhereNode> addNodeToLast = name =>
			{
				if (strong || name != null)
				{
					count--;
				}
				WhereNode newNode;
				stack.Peek().Add(newNode = new WhereNode(name));
				stack.Push(newNode);
				return newNode;
			};
				
			// count of nodes create check
			if (baseWPart.Where(s => strong || s != null).Count() > count)
			{
				return -1;
			}

			// create root (first variant)
			foreach (var part in baseWPart)
			{
				addNodeToLast(part);
			}

			// other variant
			while (baseWParts.MoveNext())
			{
				// nDel is used as the shared prefix length. For example, rows (S, T1) then (S, T2)
				// give 1, so one node is popped and only T2 is added.
				var nDel = baseWPart.CountEquals(baseWParts.Current);
				if (count < cPart - nDel)
				{
					return -1;
				}

				baseWPart = baseWParts.Current.ToArray();
				for (int i = cPart; i > nDel; i--)
				{
					stack.Pop();
				}
				for (int i = nDel; i < baseWPart.Length; i++)
				{
					addNodeToLast(baseWPart.ElementAt(i));
				}
			}

			return count;
		}
	}
}
