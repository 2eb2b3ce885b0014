/*
 * Lists every method of one object type together with its return type, sorted by method name. The
 * schema and type name come from the location string and bind to :f1 and :f2 of the query that
 * Init registers. The rows are wrapped in a DBObjectLiveCache.
 */
using System;
using System.Collections.Generic;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Cache;

namespace Quest.Toad.Oracle.Trl.UserDefinedTypes
{
    public sealed class TypeMethodsListTrl : SqlTrl
    {
        private static readonly Sql sqlStatement = new Sql(typeof(TypeMethodsListTrl), "TypeMethodsListTrl", "Object Type Method List");
	    
        /// <summary>
        /// The (+) marks make METHOD_RESULTS the outer-joined side, so a method with no result row
        /// still appears, with null RESULT_TYPE columns. The join also matches on METHOD_NO, which
        /// keeps each overload of a method name paired with its own result.
        /// </summary>
        private static string queryTextDba =
            @"SELECT m.METHOD_NAME, m.METHOD_TYPE, r.RESULT_TYPE_MOD, r.RESULT_TYPE_OWNER, r.RESULT_TYPE_NAME FROM DBA_TYPE_METHODS m, DBA_METHOD_RESULTS r WHERE (m.OWNER = :f1) AND (m.TYPE_NAME = :f2) AND (r.TYPE_NAME(+) = m.TYPE_NAME) AND (r.METHOD_NAME(+) = m.METHOD_NAME) AND (r.METHOD_NO(+) = m.METHOD_NO) AND (r.OWNER(+) = m.OWNER) ORDER BY m.METHOD_NAME";

        private static string queryTextUser =
                @"SELECT m.METHOD_NAME, m.METHOD_TYPE, r.RESULT_TYPE_MOD, r.RESULT_TYPE_OWNER, r.RESULT_TYPE_NAME FROM ALL_TYPE_METHODS m, ALL_METHOD_RESULTS r WHERE (m.OWNER = :f1) AND (m.TYPE_NAME = :f2) AND (r.TYPE_NAME(+) = m.TYPE_NAME) AND (r.METHOD_NAME(+) = m.METHOD_NAME) AND (r.METHOD_NO(+) = m.METHOD_NO) AND (r.OWNER(+) = m.OWNER) ORDER BY m.METHOD_NAME";

        public TypeMethodsListTrl(string uri, IConnection conn) : base(uri, conn)
        {
            this.Sql = sqlStatement;
            TrlParser tp = new TrlParser(uri);
            this.Parameters = new object[] { tp.Schema, tp.DatabaseObject };
        }

        public static void Init()
        {
            sqlStatement.Add(TypeMethodsListTrl.queryTextDba, "Oracle", "8.1", "DBA");
            sqlStatement.Add(TypeMethodsListTrl.queryTextUser, "Oracle", "8.1", "NONDBA");
        }

        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }
    }
}
