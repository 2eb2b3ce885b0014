/*
 * Renders query definitions into SQL text. The static GetQueries overloads pick the LUW or z/OS
 * query list by qp.IsLuw, collect every token sequence each Query's GetQuery yields and wrap it in
 * a TypedQuery. Each instance is a tree node holding literal text, nested builders and a
 * WhereBuilder marker in order; Process walks it lazily, so the version, SysAccTables and Specific
 * checks run only when TypedQuery.Text is first read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    internal class QueryBuilder
    {


        public static IList<TypedQuery> GetQueries(QueryParams qp)
        {
            var lq = qp.IsLuw
                ? Queries.LuwQueries
                : Queries.ZosQueries;

            // SkipWhile drops the CRLF that Process puts before the first text token, so the query
            // does not start with a blank line.
            var queries = lq.SelectMany(q => q.GetQuery(qp), (q, list) => new TypedQuery(q.Name, list.SkipWhile(s => s == "\r\n"))).ToList();
            return queries;
        }

        public static IList<TypedQuery> GetQueries(IEnumerable<NodeId> ids, QueryParams qp, HashSet<CNS2Loader.QueryInd> queriesFilter = null)
        {
            // A full-database request ignores ids and queriesFilter.
            if (qp.FullDb)
                return GetQueries(qp);

            var lq = qp.IsLuw ? Queries.LuwQueries : Queries.ZosQueries;
            if (queriesFilter != null)
                lq = lq.Where(q => queriesFilter.Contains(q.Name)).ToList();

            // A non-List ids sequence is copied again for every query in the list.
            var queries = lq
                .SelectMany(q => q.GetQuery(ids is List<NodeId> list ? list : ids.ToList(), qp),
                    (q, list) => new TypedQuery(q.Name, list.SkipWhile(s => s == "\r\n"))).ToList();

            return queries;
        }

        public static IList<TypedQuery> GetQueries(IEnumerable<NodeId> idChild, IEnumerable<NodeId> idBase, QueryParams qp)
        {
            var idChildList = idChild is List<NodeId> ? (List<NodeId>)idChild : idChild.ToList();
            var idBaseList = idBase is List<NodeId> ? (List<NodeId>)idBase : idBase.ToList();
            var lq = qp.IsLuw ? Queries.LuwQueries : Queries.ZosQueries;
            var queries = lq
                .SelectMany(q => q.GetQuery(idChildList, idBaseList, qp),
                    (q, list) => new TypedQuery(q.Name, list.SkipWhile(s => s == "\r\n"))).ToList();

            return queries;
        }

        /// <summary>
        /// Ordered mix of strings, child QueryBuilders and the WhereBuilder marker, rendered in
        /// insertion order.
        /// </summary>
        private readonly List<object> _list = new List<object>();
        public Version MinVersion { get; set; }
        public Version MaxVersion { get; set; }
        public string Specific { get; set; }
        public string SysAccTables { get; set; }
        public void Add(string text)
        {
            _list.Add(text);
        }

        public void Add(QueryBuilder queryBuilder)
        {
            _list.Add(queryBuilder);
        }

        public void Add(WhereBuilder whereBuilder)
        {
            _list.Add(whereBuilder);
        }

        /// <summary>
        /// Yields nothing unless qp matches this node: MinVersion is inclusive and MaxVersion
        /// exclusive, so with 10.5 and 11.1 a DbVersion of 10.5 renders and 11.1 does not.
        /// </summary>
        public IEnumerable<string> Process(string[] where, QueryParams qp)
        {
            // version check
            if (MinVersion != null && MinVersion > qp.DbVersion)
                yield break;

            // version check
            if (MaxVersion != null && MaxVersion <= qp.DbVersion)
                yield break;

            // acc tables check
            if (SysAccTables != null && SysAccTables != qp.SysAccTables)
                yield break;

            // specifics check
            if (Specific != null && !qp.Specific(Specific))
                yield break;

            foreach (var item in _list)
            {
                switch (item)
                {
                    case string s:
                        // A text equal to a key of qp.InsertInQuery is replaced by calling its
                        // delegate.
                        yield return "\r\n";
                        if (qp.InsertInQuery.ContainsKey(s))
                            yield return qp.InsertInQuery[s]();
                        else
                            yield return s;
                        break;
                    case QueryBuilder pb:
                        foreach (var s in pb.Process(where, qp))
                            yield return s;
                        break;
                    // Null or empty fragments mean no WHERE keyword at all.
                    case WhereBuilder _ when where == null || where.Length == 0:
                        break;
                    case WhereBuilder _: // build where clause
                        yield return "\r\nWHERE ";
                        foreach (string s in where)
                            yield return s;
                        break;
                }
            }
        }
    }
}
