/*
 * Fetches the parameters of one method of an object type in PARAM_NO order, with their mode and
 * type details. The type comes from the location string and the method name comes from the caller.
 * All three values bind to the query that Init registers, and the rows are wrapped in a
 * DBObjectLiveCache.
 */
using System;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Cache;

namespace Quest.Toad.Oracle.Trl.UserDefinedTypes
{
    public sealed class TypeMethodParametersTrl :SqlTrl
    {
        private static readonly Sql sqlStatement = new Sql(typeof(TypeMethodParametersTrl), "TypeMethodParametersTrl", "Object Type Method Parameters");
	    
        /// <summary>
        /// The PARAM_NAME != 'SELF' condition drops the SELF parameter of member methods from the
        /// list.
        /// </summary>
        private static string queryTextDba =
            @"SELECT PARAM_NAME, PARAM_NO, PARAM_MODE, PARAM_TYPE_MOD, PARAM_TYPE_OWNER, PARAM_TYPE_NAME FROM DBA_METHOD_PARAMS WHERE OWNER = :f1 AND TYPE_NAME = :f2 AND METHOD_NAME = :f3 AND PARAM_NAME != 'SELF' ORDER BY PARAM_NO";

        private static string queryTextUser =
                    @"SELECT PARAM_NAME, PARAM_NO, PARAM_MODE, PARAM_TYPE_MOD, PARAM_TYPE_OWNER, PARAM_TYPE_NAME FROM ALL_METHOD_PARAMS WHERE OWNER = :f1 AND TYPE_NAME = :f2 AND METHOD_NAME = :f3 AND PARAM_NAME != 'SELF' ORDER BY PARAM_NO";

        public TypeMethodParametersTrl(string uri, IConnection conn, string methodName) : base(uri, conn)
        {
            this.Sql = sqlStatement;
            TrlParser tp = new TrlParser(uri);
            // The positions map to :f1 owner, :f2 type name and :f3 method name.
            this.Parameters = new object[] { tp.Schema, tp.DatabaseObject,
                methodName };
        }

        public static void Init()
        {
            sqlStatement.Add(TypeMethodParametersTrl.queryTextDba, "Oracle", "8.1", "DBA");
            sqlStatement.Add(TypeMethodParametersTrl.queryTextUser, "Oracle", "8.1", "NONDBA");
        }

        protected override  object  EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }
    }
}
