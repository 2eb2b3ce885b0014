/*
 * Builds SQL WHERE-clause templates that select catalog rows for a set of database objects, plus
 * helper types for reference queries and reference graphs. WhereClauseGenerator indexes NodeIds
 * into a type, owner, version, name tree. CreateWHEREClauses walks that tree per type into text
 * holding {leftNright} placeholders, and FormatClause later swaps each placeholder for a real
 * column. GenerateWHEREClauses splits large inputs into single-type batches so no clause lists
 * more than a given number of nodes. LimitationsPack carries per-query limitation strings, and
 * ReferenceGraph links Reference nodes both ways so ExtractToModel can pass related pairs from a
 * chosen id set to ExtractReference.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using System.Diagnostics;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using Win = System.Windows;
using WinForms = System.Windows.Forms;
using Gen = System.Collections.Generic;
using System.Text.RegularExpressions;
using DorleRia.General.SysInterfaces;
using Coll = System.Collections;
using DorleRia.General.Sys;
using System.Linq;

namespace DorleRia.Schema.DB2.DBModel
{
    using DT = Type;

    #region CNS2Loader
    /// <summary>
	/// Loads DB model.
	/// </summary>
	public sealed partial class CNS2Loader : CNSLoader
	{
	    public partial class LimitationsGenerator
	    {
	        public enum ScriptActionInd
	        {
	            Creation,
	            Dropping,
	            Altering
	        }

	        /// <summary>
	        /// Public and mutable, so any caller can change this default batch size at runtime;
	        /// GenerateWHEREClauses takes its own limit as a parameter.
	        /// </summary>
	        public static int MAX_OBJECTS_PER_CLAUSE = 300;

	        /// <summary>
	        /// Four null entries that GetReferencesFieldsAndClauses uses as the field pattern when
	        /// no query parameters pick one; the one array is shared by every call.
	        /// </summary>
	        static readonly string[] s_arNullFields = new string[4];

	        protected internal class WhereClauseGenerator : HashIndex
	        {
	            /// Types are sorted by is Content 
	            /// 0 - OBJECTS_OWNER(OBJECTS_SCHEMA), 1 - SCHEMA_VERSION, 2 - OBJECT_NAME, 3 - OBJECT_TYPE
	            public WhereClauseGenerator(IEnumerable<NodeId> arObjs)
	            {
	                Fill(arObjs);
	            }

	            /// <summary>
	            /// The key array is ordered type, owner, version, name, which is the nesting
	            /// CreateWHEREClauses walks. Null owner, version and name become empty strings, so
	            /// null and empty land on the same key. The single array is refilled for each node
	            /// before Add.
	            /// </summary>
	            void Fill(IEnumerable<NodeId> arObjs)
	            {
	                var arObj = new object[4];
	                foreach (var id in arObjs)
	                {
	                    arObj[0] = id.Type;
	                    arObj[1] = id.Owner ?? String.Empty;
	                    arObj[2] = id.Version ?? String.Empty;
	                    arObj[3] = id.Name ?? String.Empty;

	                    Add(arObj, id);
	                }
	            }

	            /// <summary>
	            /// These markers wrap a placeholder index, giving tokens such as {left2right};
	            /// s_regexReplace matches exactly that shape with a one- or two-digit index.
	            /// </summary>
	            const string c_sLeftFlag = "{left";
	            const string c_sRightFlag = "right}";
	            static readonly Regex s_regexReplace = new Regex("{left(\\d{1,2})right}");
	            /// <summary>
	            /// Holds the format array for the Match overload of FormatClause; it is only
	            /// written while s_lockFormat is held.
	            /// </summary>
	            static string[] m_arFormat;
	            static readonly object s_lockFormat = new object();
	            public WhereClauseGenerator(ICollection<NodeId> arObjs)
	            {
	                // Copies the collection into a list and fills the index from it, the same way
	                // the IEnumerable constructor does.
	                var aro = new List<NodeId>(arObjs);

	                Fill(aro);
	            }

	            /// <summary>
	            /// Kept for callers that pass no database kind; it always builds clauses for
	            /// DBInd.DB2.
	            /// </summary>
	            [Obsolete]
	            public Dictionary<SQLObject, Gen::IList<WhereClauseFormat>> CreateWHEREClauses(bool bForReferencesQueries)
	            {
                  return CreateWHEREClauses(bForReferencesQueries, DBInd.DB2);
	            }

                /// <summary>
                /// Produces one WhereClauseFormat per object type. Text nests an optional type
                /// filter, then owner groups joined by OR, each with its version conditions and
                /// name IN lists. TextNoMiddle keeps the type, owner and name parts but drops the
                /// version conditions. Example: one Table node with owner A, no version and name
                /// T1, on a type without module or version support, gives roughly ( {left3right} IN
                /// ('U') AND ({left0right} = 'A' AND {left2right} IN ( 'T1' )) ).
                /// </summary>
                public Dictionary<SQLObject, Gen::IList<WhereClauseFormat>> CreateWHEREClauses(bool bForReferencesQueries, DBInd indDB)
	            {
	                var result = new Dictionary<SQLObject, Gen::IList<WhereClauseFormat>>();
                    foreach (Coll::DictionaryEntry de in m_hdIndex)
                    {
                        var arDescr = new List<WhereClauseFormat>();
                        // Counts the names written into IN lists across all owners and versions of
                        // this type; it becomes NodesCount.
                        int n = 0;
                        var typeObject = (SQLObject) de.Key;
                        var sbWhereClause = new StringBuilder();
                        var sbWhereClauseNoMiddle = new StringBuilder();

                        string sSQLCharType = GetSQLCharTypes(typeObject, bForReferencesQueries, indDB,
                            (HybridDictionary)m_hdIndex[typeObject]);

                        // A null or empty code list from GetSQLCharTypes means no type filter is
                        // added for this type.
                        if (!string.IsNullOrEmpty(sSQLCharType))
                        {
                            sbWhereClause.AppendFormat(
" {0}3{1} IN ({2}) AND "
                                , c_sLeftFlag, c_sRightFlag
                                , sSQLCharType
                            );
                            sbWhereClauseNoMiddle.Append(sbWhereClause);
                        }

                        var hhdOwner = (HybridDictionary) m_hdIndex[typeObject];

                        var sbOwner = new StringBuilder();
                        var sbSchema = new StringBuilder();
                        bool bIsFirst = true;
                        // Owner groups are ORed: the first opens a parenthesis and later ones
                        // start with a newline and OR. That parenthesis is closed after the loop
                        // when at least one owner exists.
                        foreach (string strOwner in hhdOwner.Keys)
                        {
                            sbOwner.Remove(0, sbOwner.Length);
                            if (bIsFirst) { sbOwner.Append("("); bIsFirst = false; }
                            else { sbOwner.Append("\r\n       OR "); }
                            // Single quotes are doubled so the value can sit inside an SQL string
                            // literal; versions and object names below are escaped the same way.
                            if (strOwner != string.Empty)
                            {
                                sbOwner.AppendFormat("{0}0{1} = '{2}'"
                                    , c_sLeftFlag, c_sRightFlag
                                    , strOwner.Replace("'", "''")
                                );
                            }
                            else if (typeObject == SQLObject.IndSubProgram)
                            {
                                // For IndSubProgram an empty owner matches rows whose owner column
                                // is null or blank; for other types the 1=1 below leaves the owner
                                // unrestricted.
                                sbOwner.AppendFormat("({0}0{1} is null OR SYSIBM.RTRIM(ltrim({0}0{1}))='')"
                                    , c_sLeftFlag, c_sRightFlag
                                );
                            }
                            else
                            {
                                sbOwner.Append("1=1");
                            }

                            sbWhereClause.Append(sbOwner);
                            sbWhereClauseNoMiddle.Append(sbOwner);

                            // Reset per owner, sbSchema collects this owner's version conditions,
                            // each followed by its name list, inside one " AND ( ... )" group.
                            sbSchema.Remove(0, sbSchema.Length);

                            HybridDictionary hhdSchema = (HybridDictionary) hhdOwner[strOwner];
                            var sbSchemaObjects = new StringBuilder();
                            bool bIsFirstVersion = true;
                            var sbNoMiddleObjects = new StringBuilder();
                            bool bAllNames = false;
                            foreach (string strSchema in hhdSchema.Keys)
                            {
                                // An empty version yields a condition only when the type can sit
                                // inside a module or carry a version. Otherwise the names follow
                                // the owner with no version filter and no opening parenthesis.
                                if (!string.IsNullOrEmpty(strSchema)
                                    || typeObject.CanBeInsideModule(indDB)
                                    || typeObject.CanHaveVersion(indDB))
                                {
                                    // In reference queries a single-space version adds no version
                                    // condition, though its names are still listed.
                                    if (!(strSchema == " " && bForReferencesQueries))
                                    {
                                        if (bIsFirstVersion)
                                        {
                                            bIsFirstVersion = false;
                                            sbSchema.Append(" AND (");
                                        }
                                        else
                                        {
                                            sbSchema.Append(" OR ");
                                        }

                                        // Index 1 is the version placeholder that FormatClause
                                        // fills.
                                        int i = 1;
                                        if (string.IsNullOrEmpty(strSchema))
                                        {
                                            // for CodeViewer field is not nullable then need to check for '' too
                                            sbSchema.AppendFormat("NULLIF({0}{1}{2}, '') IS NULL", c_sLeftFlag, i, c_sRightFlag);
                                        }
                                        else
                                        {
                                            sbSchema.AppendFormat("{0}{1}{2} = '{3}'", c_sLeftFlag, i, c_sRightFlag, strSchema.Replace("'", "''"));
                                        }
                                    }
                                }

                                sbSchemaObjects.Remove(0, sbSchemaObjects.Length);
                                HybridDictionary hhdObj = (HybridDictionary) hhdSchema[strSchema];

                                int nObj = 0;
                                bool bIsFirstObj = true;
                                // The name list starts with " AND " so that ToString(5, ...) below
                                // can strip exactly those five characters for TextNoMiddle.
                                sbSchemaObjects.AppendFormat(" AND {0}2{1} IN ( ", c_sLeftFlag, c_sRightFlag);
                                foreach (string strObjName in hhdObj.Keys)
                                {
                                    // An empty name means every name under this version: the list
                                    // built so far is dropped and no name filter is written.
                                    if (strObjName == "")
                                    {
                                        sbSchemaObjects.Remove(0, sbSchemaObjects.Length);
                                        break;
                                    }

                                    if (bIsFirstObj) { bIsFirstObj = false; }
                                    else { sbSchemaObjects.Append(", "); }

                                    // Wraps long lists: a newline goes before the 6th, 12th, 18th
                                    // name and so on, after the comma separator.
                                    if (nObj++ == 5) { nObj = 0; sbSchemaObjects.Append("\r\n\t") ; }
                                    sbSchemaObjects.Append("'" + strObjName.Replace("'", "''") + "'");

                                    n++;
                                }

                                // The closing parenthesis is added only when the list survived, so
                                // a dropped list leaves nothing behind.
                                if (sbSchemaObjects.Length > 0) sbSchemaObjects.Append(" )");

                                sbSchema.Append(sbSchemaObjects);

                                // Once any version of this owner has no name filter, bAllNames
                                // stops TextNoMiddle from getting this owner's name lists, which
                                // leaves its names unrestricted there.
                                if (sbSchemaObjects.Length == 0) bAllNames = true;
                                else sbNoMiddleObjects.Append(sbNoMiddleObjects.Length == 0 ? " AND (" : " OR ").Append(sbSchemaObjects.ToString(5, sbSchemaObjects.Length - 5));
                            }

                            // For this owner TextNoMiddle gets " AND (" list1 " OR " list2 ... "
                            // )", built from the name lists without their " AND " prefix.
                            if (!bAllNames && sbNoMiddleObjects.Length > 0) sbWhereClauseNoMiddle.Append(sbNoMiddleObjects).Append(" )");

                            if (!bIsFirstVersion)
                            {
                                sbSchema.Append(" )");
                            }

                            sbWhereClause.Append(sbSchema);
                        }

                        if (hhdOwner.Count > 0)
                        {
                            sbWhereClause.Append(")");
                            sbWhereClauseNoMiddle.Append(")");
                        }

                        // The outer parentheses let the template be joined with other conditions
                        // without SQL precedence changing its meaning.
                        sbWhereClause.Insert(0, "( ");
                        sbWhereClauseNoMiddle.Insert(0, "( ");
                        sbWhereClause.Append(" )");
                        sbWhereClauseNoMiddle.Append(" )");
                        arDescr.Add(new WhereClauseFormat(sbWhereClause.ToString(), sbWhereClauseNoMiddle.ToString(), n));

                        result.Add(typeObject, arDescr);
                    }

	                return result;
	            }

	            /// <summary>
	            /// arFormat needs an entry for each placeholder index present, which is four for
	            /// templates from CreateWHEREClauses. A null array returns the template unchanged.
	            /// Example: FormatClause(t, "a", "b", "c", "d") turns {left0right} into a and
	            /// {left3right} into d.
	            /// </summary>
	            public static string FormatClause(string sClauseFormat, params string[] arFormat)
	            {
	                if (arFormat == null)
	                    return sClauseFormat;

	                // The format array is held in a static field so the match evaluator can reach
	                // it, and one shared lock guards that field.
	                lock (s_lockFormat)
	                {
	                    m_arFormat = arFormat;
	                    return s_regexReplace.Replace(sClauseFormat, FormatClause);
	                }
	            }

	            static string FormatClause(Match m)
	            {
	                // The index comes from the regex group; an index at or beyond the array length
	                // throws.
	                var sValue = m_arFormat[Convert.ToInt32(m.Groups[1].Value)];

	                // A null or empty entry becomes '' so the SQL compares against an empty
	                // literal rather than leaving a gap.
	                if (string.IsNullOrEmpty(sValue))
	                {
	                    return "''";
	                }

	                return sValue;
	            }

	            /// <summary>
	            /// With no positive limit, or with at most the limit of nodes, one generator
	            /// handles everything. Otherwise nodes are grouped by type and each group is cut
	            /// into batches of at most nMaxNodesPerClause, so one type may get several
	            /// WhereClauseFormat entries. Example: 650 tables and 20 views with a limit of 300
	            /// give table batches of 300, 300 and 50 and one view batch of 20.
	            /// </summary>
	            public static Dictionary<SQLObject, Gen::IList<WhereClauseFormat>> GenerateWHEREClauses(
	                ICollection<NodeId> icollObjs, bool bForReferencesQueries, DBInd indDB, int nMaxNodesPerClause)
	            {
	                if(icollObjs.Count > nMaxNodesPerClause && nMaxNodesPerClause > 0)
	                {
	                    var dict = new Dictionary<SQLObject, Gen::IList<WhereClauseFormat>>();
	                    var nodesByType = new Dictionary<SQLObject, Gen::List<NodeId>>(icollObjs.Count);
	                    foreach (var nodeId in icollObjs)
	                    {
	                        Gen::List<NodeId> typeNodes;
	                        if(nodesByType.ContainsKey(nodeId.Type))
	                        {
	                            typeNodes = nodesByType[nodeId.Type];
	                        }
	                        else
	                        {
	                            typeNodes = new List<NodeId>();
	                            nodesByType.Add(nodeId.Type, typeNodes);
	                        }
	                        typeNodes.Add(nodeId);
	                    }

	                    var sublist = new List<NodeId>(nMaxNodesPerClause);
	                    foreach (var typeNodes in nodesByType.Values)
	                    {
	                        // Walks each type list from the end, moving nodes into sublist. i == 0
	                        // flushes the last partial batch, so a batch never mixes types.
	                        for (int i = typeNodes.Count - 1; i >= 0; i--)
	                        {
	                            sublist.Add(typeNodes[i]);
	                            typeNodes.RemoveAt(i);
	                            if (sublist.Count >= nMaxNodesPerClause || i == 0)
	                            {
                                    // Each batch holds one type, so tmp has one key, and its
                                    // clauses are appended to that type's list in dict.
                                    var tmp = new WhereClauseGenerator(sublist).CreateWHEREClauses(bForReferencesQueries, indDB);
	                                sublist.Clear();
	                                foreach (var typeClauses in tmp)
	                                {
	                                    Gen::IList<WhereClauseFormat> inner;
	                                    if(dict.ContainsKey(typeClauses.Key))
	                                    {
	                                        inner = dict[typeClauses.Key];
	                                    }
	                                    else
	                                    {
	                                        inner = new List<WhereClauseFormat>();
	                                        dict.Add(typeClauses.Key, inner);
	                                    }
	                                    foreach (var whereClauseFormat in typeClauses.Value)
	                                    {
	                                        inner.Add(whereClauseFormat);
	                                    }
	                                }
	                            }
	                        }
	                    }

	                    return dict;
	                }
	                else
	                {
	                    return new WhereClauseGenerator(icollObjs).CreateWHEREClauses(bForReferencesQueries, indDB);
	                }
	            }
	        }

			/// <summary>
			/// Text holds the full template, TextNoMiddle the one without version conditions, and
			/// NodesCount the number of names listed in its IN lists.
			/// </summary>
			public class WhereClauseFormat
			{
				public readonly string Text, TextNoMiddle;
				public readonly int NodesCount;

				public WhereClauseFormat(string sText, string sTextNoMiddle, int nNodesCount)
				{
					Text = sText;
					TextNoMiddle = sTextNoMiddle;
					NodesCount = nNodesCount;
				}
			}

	        /// <summary>
	        /// Holds a list of field-name arrays plus an optional extra clause; the constructor
	        /// that takes fields puts them first in the list.
	        /// </summary>
	        public class ClausePattern
			{
				string m_sAdditionalClause;
	            List<string[]> m_listFileds = new List<string[]>();

				public ClausePattern() { }

				public ClausePattern(string[] arFields) : this()
				{
					m_listFileds.Add(arFields);
				}

				public ClausePattern(string[] arFields, string sAdditionalClause) : this(arFields)
				{
					m_sAdditionalClause = sAdditionalClause;
				}

				public List<string[]> Fields { get { return m_listFileds; } set { m_listFileds = value; } }
				public string AdditionalClause { get { return m_sAdditionalClause; } set { m_sAdditionalClause = value; } }
			}

            /// <summary>
            /// Fields[0] gets the dependent-object fields when bReferenced is set or the query is
            /// mutual. Fields[1] gets the referenced-object fields when bDependent is set or the
            /// query is mutual. Each falls back to the four-null array, which also happens when
            /// FindRefQuery returns null or the fields are null.
            /// </summary>
            public ClausePattern GetReferencesFieldsAndClauses(ICNSConnection iConnection, 
                QueryInd indQuery, bool bDependent, bool bReferenced)
			{
				_ = AssertConfig.SwitchOn;

			    var curPattern = s_arNullFields;
			    var refPattern = s_arNullFields;

			    var parms = CNS2Loader.FindRefQuery(iConnection, m_indDB, indQuery);

				if (parms != null)
				{
					if ((bReferenced || parms.Mutual) && parms.DepObjFields != null)
						curPattern = parms.DepObjFields;

					if ((bDependent || parms.Mutual) && parms.RefObjFields != null)
						refPattern = parms.RefObjFields;
				}

				var result = new ClausePattern(curPattern);
				if (refPattern != null)
					result.Fields.Add(refPattern);

				return result;
			}

			#region Func

            /// <summary>
            /// Returns the reference queries that apply to indType. A null type list on the query
            /// parameters accepts any type. Because &amp;&amp; binds tighter than ||, a mutual
            /// query also passes when the opposite side's list holds the type.
            /// </summary>
            internal List<QueryInd> GetQueriesForReferences(ICNSConnection iConnection,
                SQLObject indType, bool bDependent, bool bReferenced, bool needIdxTrig)
			{
                var al = new List<QueryInd>();
                foreach (var item in ReferenceQueries())
                {
                    var parms = FindRefQuery(iConnection, m_indDB, item);
                    if (parms != null)
                    {
                        if (bDependent && (parms.PossibleRefTypes == null || parms.PossibleRefTypes.Contains(indType))
                            || parms.Mutual && (parms.PossibleDepTypes == null || parms.PossibleDepTypes.Contains(indType)))
                            al.Add(item);
                        else if (bReferenced && (parms.PossibleDepTypes == null || parms.PossibleDepTypes.Contains(indType))
                            || parms.Mutual && (parms.PossibleRefTypes == null || parms.PossibleRefTypes.Contains(indType)))
                            al.Add(item);
                        else
                        {
                            // Checked only when both direction tests fail, and used only for
                            // IndSubProgram and Index when needIdxTrig is set. The query is kept
                            // if its referenced types allow indType and its dependent types
                            // include any program-unit type listed for indType. Example: an Index
                            // with a query whose dependent types include Package is kept.
                            var objDenier = new Dictionary<SQLObject, List<SQLObject>>()
                                {
                                    {SQLObject.IndSubProgram, new List<SQLObject>(){SQLObject.Procedure,SQLObject.Function,SQLObject.Package,SQLObject.PackageBody,SQLObject.TypeBody,SQLObject.Method} },
                                    {SQLObject.Index, new List<SQLObject>(){SQLObject.Package,SQLObject.PackageBody,SQLObject.TypeBody,SQLObject.Method} }
                                };

                            if (needIdxTrig && objDenier.ContainsKey(indType) &&
                                (parms.PossibleRefTypes == null || parms.PossibleRefTypes.Contains(indType)) &&
                                (parms.PossibleDepTypes == null || parms.PossibleDepTypes.Intersect(objDenier[indType]).Any()))
                            {
                                al.Add(item);
                            }
                        }
                    }
                }
			    return al;
			}

			/// <summary>
			/// Maps a type to the literal list used in the type IN ( ... ) filter; unlisted types
			/// return null, which adds no type filter. Some results depend on bForReferencesQueries
			/// or indDB.
			/// </summary>
			protected static string GetSQLCharTypes(SQLObject indType, bool bForReferencesQueries, DBInd indDB,
                HybridDictionary objectTypeTree)
			{
				switch (indType)
				{
					case SQLObject.Table:
						return "'U'";
                    case SQLObject.Trigger:
						return "'G'";
					case SQLObject.TableIndex:
						return bForReferencesQueries ? "'^'" : "'T'";
					case SQLObject.TableConstraint:
						return "'R'";
					// For ViewIndex the list is built from the version keys T, S and M found under
					// any owner, each added once, and the leading comma is then removed. Example:
					// keys T and M outside reference mode give 'T','M'; with none present the
					// empty result adds no filter.
					case SQLObject.ViewIndex:
					{
						bool bWasA = false;
						bool bWasC = false;
						bool bWasV = false;
						var sbOut = new StringBuilder();
                        foreach(Coll::DictionaryEntry de in objectTypeTree)
					    {
					        HybridDictionary hhd = (HybridDictionary)de.Value;
						    if (!bWasA && hhd.Contains("T"))
						    {
							    sbOut.Append(bForReferencesQueries ? ",'A'" : ",'T'");
							    bWasA = true;
						    }
						    if (!bWasC && hhd.Contains("S"))
						    {
							    sbOut.Append(bForReferencesQueries ? ",'q'" : ",'S'");
							    bWasC = true;
						    }
						    if (!bWasV && hhd.Contains("M"))
						    {
							    sbOut.Append(bForReferencesQueries ? ",'u'" : ",'M'");
							    bWasV = true;
						    }
						}
						if (sbOut.Length > 0)
						{
							sbOut.Remove(0,1);
						}
						return sbOut.ToString();
					}
					case SQLObject.Index:
						return "'N'";
                    case SQLObject.IndSubProgram:
                        // DB2LUW gets one more code than the other databases.
                        return indDB == DBInd.DB2LUW ? "'U','T','S','X','M','G','H'" : "'U','T','S','X','M','G'";
					case SQLObject.View:
						return "'V','W'";
					case SQLObject.Sequence:
						return "'F'";
					case SQLObject.Synonim:
                        return "'P','N'";
					case SQLObject.DBlink:
						return "'C'";
					case SQLObject.Procedure:
						return "'I'";
					case SQLObject.TypeObject:
                        return "'E','B'";
                    case SQLObject.DataType:
						return indDB == DBInd.DB2 ? "'*'" : "'*'";
					case SQLObject.Table_Partitioning:
						return "'!'";
					case SQLObject.Function:
						return "'B'";
					default:
						return null;
				}
			}
			#endregion
	    }

	    #region LimitationsGenerator

	    /// <summary>
	    /// Maps each query to its limitation strings and carries loading options; AllowedQueries
	    /// starts null.
	    /// </summary>
	    public class LimitationsPack
	    {
	        readonly Dictionary<QueryInd, Gen::IList<string>> m_idictContainer;

	        internal IEnumerable<NodeId> ListId { get; set; }
	        internal QueryParams QParams { get; set; }
	        internal string LoadingGoal { get; set; }
	        internal bool NoExtraction { get; set; }
	        internal HashSet<QueryInd> AllowedQueries { get; set; }

	        /// <summary>
	        /// A query without an entry gets the shared NullList&lt;string&gt;.Instance rather than
	        /// null.
	        /// </summary>
	        public Gen::IList<string> GetLimitations(QueryInd indQuery)
	        {
	            if (!m_idictContainer.ContainsKey(indQuery))
	            {
	                return NullList<string>.Instance;
	            }

	            return m_idictContainer[indQuery];
	        }

	        public LimitationsPack() : this(new Dictionary<QueryInd, Gen::IList<string>> ())
	        {
	        }


	        public LimitationsPack(Dictionary<QueryInd, Gen::IList<string>> dict)
	        {
	            m_idictContainer = dict;
	            AllowedQueries = null;
	        }

	        public int Count { get { return m_idictContainer.Count; } }

	        public bool ContainsKey(QueryInd key)
	        {
	            if (m_idictContainer == null) return false;
	            return m_idictContainer.ContainsKey(key);
	        }

	        /// <summary>
	        /// Dictionary.Add throws if the query already has an entry, so each query can be added
	        /// only once through this method.
	        /// </summary>
	        public void Add(QueryInd key, string value)
	        {
	            m_idictContainer.Add(key, new List<string> { value });
	        }

	        /// <summary>
	        /// False for an empty pack; true only when every query key passes IsReferenceQuery.
	        /// </summary>
	        public bool ContainsOnlyReferences
	        {
	            get
	            {
	                if (m_idictContainer.Count == 0) return false;
	                foreach (var queryInd in m_idictContainer.Keys)
	                {
	                    if (!IsReferenceQuery(queryInd))
	                        return false;
	                }
	                return true;
	            }
	        }

	        /// <summary>
	        /// Exposes the live dictionary, so changes made through it show in GetLimitations and
	        /// Count.
	        /// </summary>
	        public Dictionary<QueryInd, Gen::IList<string>> Container { get { return m_idictContainer; } }
	    }

	    #endregion

	    #region References & ReferenceGraph

        /// <summary>
        /// One graph node with outgoing links (References) and incoming links (ReferencedBy);
        /// ReferenceGraph.AddReference keeps the two lists in step.
        /// </summary>
        [Serializable]
        public class Reference : IReferenceGraphNode
        {
            private readonly List<IReferenceGraphNode> m_alReferences = new List<IReferenceGraphNode>();
            private readonly List<IReferenceGraphNode> m_alReferencedBy = new List<IReferenceGraphNode>();
            NodeId m_Id;
            IList<NodeId> m_ExcludeExtendedList;
            public Reference(NodeId id)
            {
                m_Id = id;
            }

            #region IReference members

            public IList<NodeId> ExcludeExtendedList
            {
                get { return m_ExcludeExtendedList; }
                set { m_ExcludeExtendedList = value; }
            }

            public NodeId Id
            {
                get { return m_Id; }
                set { m_Id = value; }
            }

            public List<IReferenceGraphNode> References
            {
                get { return m_alReferences; }
            }

            public List<IReferenceGraphNode> ReferencedBy
            {
                get { return m_alReferencedBy; }
            }

            public override string ToString()
            {
                return m_Id.ToString();
            }

            public System.Collections.Generic.IEnumerable<IReferenceGraphNode> GetPlaneReferences()
            {
                return GetPlain(true);
            }

            public System.Collections.Generic.IEnumerable<IReferenceGraphNode> GetPlaneReferencedBy()
            {
                return GetPlain(false);
            }

            /// <summary>
            /// Seeds the visited list with this node, so the start node is never returned, even
            /// when a cycle leads back to it.
            /// </summary>
            private IEnumerable<IReferenceGraphNode> GetPlain(bool needReferences)
            {
                return GetPlain(new List<IReferenceGraphNode> {this}, needReferences);
            }

            /// <summary>
            /// Lazy depth-first walk: each unvisited neighbour is marked, yielded, then expanded
            /// before its siblings, so every reachable node appears once. Example: with A→B, B→C
            /// and C→A, starting from A yields B then C. The loop casts each neighbour to
            /// Reference.
            /// </summary>
            private IEnumerable<IReferenceGraphNode> GetPlain(IList<IReferenceGraphNode> returnedIds, bool needReferences)
            {
                List<IReferenceGraphNode> place = needReferences ? References : ReferencedBy;
                foreach (Reference node in place)
                {
                    if (!returnedIds.Contains(node))
                    {
                        returnedIds.Add(node);
                        yield return node;
                        foreach (IReferenceGraphNode n in node.GetPlain(returnedIds, needReferences))
                            yield return n;
                    }
                }
            }

            #endregion
        }

        [Serializable]
        [DebuggerDisplay("ReferenceGraph. Count = {Nodes.Count}")]
        public partial class ReferenceGraph : IReferenceGraph
        {
            private IList<SQLObject> m_NessesaryTypes;

            #region IReferenceGraph Members

            public IDictionary<NodeId, IReferenceGraphNode> Nodes
            {
                get { return m_dictNodes; }
            }

            public IList<SQLObject> NessesaryTypes
            {
                get { return m_NessesaryTypes; }
                set { m_NessesaryTypes = value; }
            }

            /// <summary>
            /// Creates missing nodes on demand and links them both ways; repeating a call with the
            /// same pair adds no duplicate links.
            /// </summary>
            public void AddReference(NodeId idSource, NodeId idTarget)
            {
                IReferenceGraphNode node;
                if (m_dictNodes.ContainsKey(idSource))
                    node = m_dictNodes[idSource];
                else
                {
                    node = new Reference(idSource);
                    m_dictNodes.Add(idSource, node);
                }

                IReferenceGraphNode node1;
                if (m_dictNodes.ContainsKey(idTarget))
                    node1 = m_dictNodes[idTarget];
                else
                {
                    node1 = new Reference(idTarget);
                    m_dictNodes.Add(idTarget, node1);
                }
                if (!node.References.Contains(node1))
                    node.References.Add(node1);
                if (!node1.ReferencedBy.Contains(node))
                    node1.ReferencedBy.Add(node);
            }

            /// <summary>
            /// collIDs, where duplicates are allowed, forms the set of ids to connect. Each id in
            /// turn is marked processed, then every node reachable through its references or
            /// referrers that is in the set and not yet processed goes to ExtractReference, with
            /// the direction kept. Example: with A→B→C and collIDs [A, C], A yields
            /// ExtractReference(A, C); when C comes up, A is already marked, so the pair is not
            /// repeated.
            /// </summary>
            public void ExtractToModel(CNS2Database oDb, ICollection<NodeId> collIDs)
            {
                var dNeedExtraction = new Dictionary<NodeId, int>();
                foreach (NodeId id in collIDs)
                {
                    if (!dNeedExtraction.ContainsKey(id))
                        dNeedExtraction.Add(id, 0);
                }

                var dIsExtracted = new Dictionary<NodeId, int>();
                foreach (NodeId id in collIDs)
                {
                    if (!dIsExtracted.ContainsKey(id))
                    {
                        dIsExtracted.Add(id, 0);

                        // An id absent from the graph stays marked as processed but contributes no
                        // pairs.
                        if (!m_dictNodes.ContainsKey(id)) continue;
                        IReferenceGraphNode node = m_dictNodes[id];
                        foreach (Reference r in node.GetPlaneReferences())
                        {
                            if (!dIsExtracted.ContainsKey(r.Id) && dNeedExtraction.ContainsKey(r.Id))
                            {
                                CNS2Reference oRef;
                                ExtractReference(oDb, id, r.Id, out oRef, out oRef);
                            }
                        }
                        foreach (Reference r in node.GetPlaneReferencedBy())
                        {
                            if (!dIsExtracted.ContainsKey(r.Id) && dNeedExtraction.ContainsKey(r.Id))
                            {
                                CNS2Reference oRef;
                                ExtractReference(oDb, r.Id, id, out oRef, out oRef);
                            }
                        }
                    }
                }
            }

            #endregion
        }

	    #endregion

    }

    #endregion

}
