/*
 * Holds one catalog query read from XML and turns it into SQL token sequences for a given
 * QueryParams. Parse fills the object from a reader inside a query element: oType elements record
 * which SQLObject kinds the query returns on the base and child sides, text elements become nested
 * QueryBuilder nodes under QBuilder, and all where elements share one WhereBuilder placed where
 * the first one appears. The GetQuery overloads use the load flags and ExpectedTypes to decide
 * whether the query applies and filter node ids through ProcessId. They then take WHERE fragments
 * from WBuilder and let QBuilder render one token sequence per fragment, so Parse must run before
 * any GetQuery call.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;
using System;
// ReSharper disable once CheckNamespace

namespace DorleRia.Schema.DB2.DBModel
{
    // query just parameterized with minver, maxver, specific
    // whereparts evaluate composite clause and if true pass types to query builder evaluates composite query against parameters and pass querytext+parameters to list
    internal class Query
    {
        #region Fields
        private readonly CNS2Loader.QueryInd _name;
        private readonly string _qType;
        /// <summary>
        /// Child-side object types; stays null until an oType adds one, and ExpectedTypes treats
        /// null as no types.
        /// </summary>
        private List<SQLObject> _types;
        /// <summary>
        /// Base-side object types, filled the same lazy way as _types.
        /// </summary>
        private List<SQLObject> _baseTypes;
        /// <summary>
        /// Read only by the three-argument GetQuery: for a References query loaded without
        /// LoadBaseRefs, it lets the base ids also be matched as child ids.
        /// </summary>
        internal bool Mutual { get; set; }
        #endregion

        #region Construct and Parse
        internal Query(CNS2Loader.QueryInd name, string type)
        {
            _name = name;
            // A missing type becomes General, which matches neither the References nor the Auth
            // special cases.
            _qType = type ?? "General";
        }
        #endregion

        #region properties
        internal string QType => _qType;
        internal CNS2Loader.QueryInd Name => _name;
        internal List<SQLObject> Types => _types;
        internal List<SQLObject> BaseTypes => _baseTypes;

        //declare types of all involved SQlObjects
        internal void AddType(SQLObject type)
        {
            // The one-argument form always targets the base list.
            AddType(type, true);
        }
        /// <summary>
        /// Each list is created on first use; duplicate types are kept.
        /// </summary>
        internal void AddType(SQLObject type, bool forBase)
        {
            if (forBase)
            {
                if (_baseTypes == null)
                    _baseTypes = new List<SQLObject>();
                _baseTypes.Add(type);
            }
            else
            {
                if (_types == null)
                    _types = new List<SQLObject>();
                _types.Add(type);
            }
        }

        /// <summary>
        /// Root of the text tree: Parse hangs each text block and the WhereBuilder beneath it, and
        /// GetQuery renders from here.
        /// </summary>
        private readonly QueryBuilder _qBuilder = new QueryBuilder();
        internal QueryBuilder QBuilder => _qBuilder;

        /// <summary>
        /// Created by the first where element; while null, ProcessId accepts only Schema ids and
        /// the GetQuery overloads emit no WHERE clause.
        /// </summary>
        internal WhereBuilder WBuilder { get; set; }

        internal WhereBuilder SysAccTables { get; set; }

        /// <summary>
        /// Maps a type to the Specific attribute of its oType; such a type counts only when
        /// qp.Specific accepts that value.
        /// </summary>
        private readonly Dictionary<SQLObject, string> _specType = new Dictionary<SQLObject, string>();
        #endregion

        #region internal methods
        /// <summary>
        /// Gives the types this query yields on one side for qp, after dropping types whose
        /// Specific value qp rejects and, when asked, keeping only those also in qp.TypeList.
        /// </summary>
        internal IEnumerable<SQLObject> ExpectedTypes(QueryParams qp, bool forBase, bool useTypeList)
        {
            // For Auth queries with PermissionsUnderUsers, the declared lists are ignored and
            // users and groups are the only types on either side.
            if (qp.PermissionsUnderUsers && string.Equals(QType, "Auth", StringComparison.OrdinalIgnoreCase))
                return new SQLObject[] {SQLObject.User, SQLObject.Group};

            IEnumerable<SQLObject> e = forBase ? BaseTypes : Types;
            if (e == null)
                return new SQLObject[0];

            e = e.Where(t => !_specType.ContainsKey(t) || qp.Specific(_specType[t]));
            // A null TypeList means no restriction; Intersect also removes duplicates.
            if (useTypeList && qp.TypeList != null)
                e = e.Intersect(qp.TypeList);

            return e;
        }

        /// <summary>
        /// Decides whether id is relevant to this query on one side: a directly declared type
        /// passes at once, otherwise the types of the ids it enumerates must appear in order among
        /// the WhereBuilder's field types.
        /// </summary>
        internal bool ProcessId(NodeId id, QueryParams qp, bool forBase)
        {
            // A References query needs at least one requested type on the opposite side, or no id
            // qualifies; this comparison ignores case, unlike the == checks in GetQuery.
            if (string.Equals(QType, "References", StringComparison.OrdinalIgnoreCase))
            {
                if (!ExpectedTypes(qp, !forBase, true).Any())
                    return false;
            }
            // TypeList is not applied here, so an id of any declared type passes.
            if (ExpectedTypes(qp, forBase, false).Contains(id.Type))
                return true;

            // In strong mode only Field ids get past this point without a direct type match.
            if (qp.Strong && id.Type != SQLObject.Field)
                return false;

            if (qp.PermissionsUnderUsers && string.Equals(QType, "Auth", StringComparison.OrdinalIgnoreCase))
            {
                if (id.Type == SQLObject.User || id.Type == SQLObject.Group)
                    return true;
            }

            if (WBuilder == null)
                return id.Type == SQLObject.Schema;

            // try to match id with WBuilder.Fields
            using (IEnumerator<NodeId> enumIds = id.GetEnumerator())
            using (var enumFields = WBuilder.GetFieldTypes(qp, forBase).Where(f => f != SQLObject.Null).GetEnumerator())
            {
                // Subsequence match with Null fields skipped: ids typed Schema, Table against
                // fields Schema, Null, Table, Column succeed; Table, Schema fail because Table
                // uses up Schema and Table, and Schema then finds only Column before the fields
                // run out.
                while (enumIds.MoveNext())
                {
                    do
                    {
                        if (!enumFields.MoveNext())
                            return false;
                    } while (enumIds.Current.Type != enumFields.Current);
                }
            }
            return true;
        }

        public override string ToString()
        {
            return Name.ToString();
        }
        #endregion

        #region public methods
        /// <summary>
        /// Whole-database form: yields at most one token sequence, using the unfiltered WHERE
        /// fragment from WBuilder.
        /// </summary>
        internal IEnumerable<IEnumerable<string>> GetQuery(QueryParams qp)
        {
            // exit if type is not supposed to be collected
            if (QType != "References" && !qp.LoadNodes || QType == "References" && !qp.LoadChildrenRefs && !qp.LoadBaseRefs)
                yield break;
            // Because && binds tighter than ||, the base side is skipped when neither LoadBaseRefs
            // nor LoadNodes is set or it has no expected types; the query then survives only
            // through LoadChildrenRefs and child types.
            if (!qp.LoadBaseRefs && !qp.LoadNodes || !ExpectedTypes(qp, true, true).Any())
            {
                if (!qp.LoadChildrenRefs || !ExpectedTypes(qp, false, true).Any())
                    yield break;
            }

            // With no WBuilder, where stays null and Process leaves out the WHERE clause.
            string[] @where = WBuilder?.GetWhere(qp).ToArray();
            yield return QBuilder.Process(@where, qp);
        }

        internal IEnumerable<IEnumerable<string>> GetQuery(List<NodeId> ids, QueryParams qp)
        {
            // Base ids are checked only for non-References queries with LoadNodes or References
            // queries with LoadChildrenRefs; ToList runs ProcessId once per id.
            IEnumerable<NodeId> idBase = (QType == "References" || !qp.LoadNodes) && (QType != "References" || !qp.LoadChildrenRefs) ? Enumerable.Empty<NodeId>() : ids.Where(id => ProcessId(id, qp, true)).ToList();
            // Child ids are checked only when LoadBaseRefs is set, whatever the query type.
            IEnumerable<NodeId> idChild = !qp.LoadBaseRefs ? Enumerable.Empty<NodeId>() : ids.Where(id => ProcessId(id, qp, false)).ToList();
            if (!idBase.Any() && !idChild.Any())
                yield break;
            // Without a WhereBuilder the query cannot filter by id, so it is emitted once
            // unfiltered.
            if (WBuilder == null)
                yield return QBuilder.Process(null, qp);
            else
            {
                // One rendered query per WHERE fragment; ToArray runs GetWhere once, before
                // anything is yielded.
                IEnumerable<string[]> list = WBuilder.GetWhere(idBase, idChild, qp, true).Select(w => w.ToArray()).ToArray();
                foreach (string[] @where in list)
                {
                    yield return QBuilder.Process(@where, qp);
                }
            }
        }

        /// <summary>
        /// Variant with separate child and base id lists; unlike the two-argument form, it yields
        /// nothing when there is no WhereBuilder.
        /// </summary>
        internal IEnumerable<IEnumerable<string>> GetQuery(List<NodeId> idChild, List<NodeId> idBase, QueryParams qp)
        {
            // exit if type is not supposed to be collected
            IEnumerable<NodeId> idBaseFiltered = (QType == "References" || !qp.LoadNodes) && (QType != "References" || !qp.LoadChildrenRefs) ? Enumerable.Empty<NodeId>() : idBase.Where(id => ProcessId(id, qp, true)).ToList();
            IEnumerable<NodeId> idChildFiltered = (QType != "References" || !qp.LoadBaseRefs) ? Enumerable.Empty<NodeId>() : idChild.Where(id => ProcessId(id, qp, false)).ToList();

            // For References queries the child side comes from idChild when LoadBaseRefs is set,
            // from idBase when Mutual, and is empty otherwise; other query types never get child
            // ids here.
            if (QType == "References")
            {
                if (qp.LoadBaseRefs)
                    idChildFiltered = idChild.Where(id => ProcessId(id, qp, false)).ToList();
                else if (Mutual)
                    idChildFiltered = idBase.Where(id => ProcessId(id, qp, false)).ToList();
                else
                    idChildFiltered = Enumerable.Empty<NodeId>();
            }
            if (!idBaseFiltered.Any() && !idChildFiltered.Any())
                yield break;
            if (WBuilder == null)
                yield break;
            IEnumerable<string[]> list = WBuilder.GetWhere(idBaseFiltered, idChildFiltered, qp, true).Select(w => w.ToArray()).ToArray();
            foreach (string[] @where in list)
            {
                yield return QBuilder.Process(@where, qp);
            }
        }
        #endregion

        #region xml parsing
        /// <summary>
        /// Reads the body of one query element, keeping the open text builders on a stack so nested
        /// text elements become nested QueryBuilder nodes.
        /// </summary>
        internal void Parse(XmlReader reader)
        {
            Stack<QueryBuilder> stack = new Stack<QueryBuilder>();
            QueryBuilder pb = QBuilder;
            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        {
                            switch (reader.Name)
                            {
                                case "oType":
                                    {
                                        // if forbase then for child too
                                        string s = reader.GetAttribute("Base");
                                        SQLObject type = reader.GetAttribute("SqlObject").ToEnum<SQLObject>();
                                        // Non-References queries record types only on the base
                                        // side; a References oType without Base goes on both
                                        // sides.
                                        if (QType != "References")
                                        {
                                            AddType(type, true);
                                        }
                                        else if (s == null)
                                        {
                                            AddType(type, false);
                                            AddType(type, true);
                                        }
                                        else
                                        {
                                            // An unparseable Base value falls back to the base
                                            // side.
                                            if (!bool.TryParse(s, out var forBase))
                                                forBase = true;
                                            AddType(type, forBase);
                                        }
                                        s = reader.GetAttribute("Specific");
                                        // Dictionary.Add throws if one type gets two Specific
                                        // values.
                                        if (s != null)
                                            _specType.Add(type, s);
                                        break;
                                    }
                                case "text":
                                    {
                                        // The current builder is saved so the matching end tag can
                                        // restore it.
                                        stack.Push(pb);
                                        pb.Add(pb = new QueryBuilder());

                                        pb.MaxVersion = Queries.GetVersion(reader, "MaxVersion");
                                        pb.MinVersion = Queries.GetVersion(reader, "MinVersion");
                                        pb.Specific = reader.GetAttribute("Specific");
                                        pb.SysAccTables = reader.GetAttribute("SysAccTables");
                                        break;
                                    }
                                // The first where creates WBuilder and adds it to the builder
                                // current at that point, which fixes where WHERE is emitted; later
                                // where elements only add parts to it.
                                case "where":
                                    {
                                        // contained in text
                                        if (WBuilder == null)
                                            pb.Add(WBuilder = new WhereBuilder());

                                        WherePart wp = new WherePart(reader.GetAttribute("field"));
                                        WBuilder.Add(wp);

                                        string s = reader.GetAttribute("Base");
                                        // A missing or unparseable Base makes the part apply to
                                        // the base side.
                                        wp.ForBase = !bool.TryParse(s, out var forBase) || forBase;

                                        s = reader.GetAttribute("wType");
                                        if (s != null)
                                            wp.WhereType = s;

                                        s = reader.GetAttribute("SqlObject");
                                        // Enum.Parse throws on a name that is not an SQLObject
                                        // member.
                                        if (s != null)
                                            wp.SqlObject = (SQLObject)Enum.Parse(typeof(SQLObject), s);

                                        s = reader.GetAttribute("ExcludeObject");
                                        if (s != null)
                                            wp.ExcludeObject = (SQLObject)Enum.Parse(typeof(SQLObject), s);

                                        s = reader.GetAttribute("MinVersion");
                                        if (Queries.TryParseVersion(s, out var version))
                                            wp.MinVersion = version;
                                        s = reader.GetAttribute("MaxVersion");
                                        if (Queries.TryParseVersion(s, out version))
                                            wp.MaxVersion = version;

                                        s = reader.GetAttribute("Specific");
                                        if (s != null)
                                            wp.Specific = s;

                                        break;
                                    }
                            }
                        }
                        break;
                    case XmlNodeType.Text:
                        // Trims spaces and line breaks at both ends; Process puts its own CRLF in
                        // front of each text token.
                        pb.Add(reader.Value.Trim(" \r\n".ToCharArray()));
                        break;
                    case XmlNodeType.EndElement:
                        // contained in query
                        switch (reader.Name)
                        {
                            case "text":
                                pb = stack.Pop();
                                break;
                            case "query":
                                // Stops at the closing query tag, leaving the reader on it.
                                return;
                        }
                        break;
                    case XmlNodeType.Whitespace:
                        break;
                }
            }
        }
        #endregion
    }
}
