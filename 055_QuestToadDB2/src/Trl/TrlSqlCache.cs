/*
 * Caches one generated Sql per runtime TRL type, for both base TRL families, so that each type's
 * query is built once per process.
 */
using System;
using System.Collections.Generic;

namespace Quest.Toad.DB2.Trl
{
    public static class TrlSqlCache
    {
        public static Toad.Db.Sql GetSql(DB2BaseSqlTrl trl)
        {
            return GetSql(trl.GetType(), trl.GenerateSql);
        }

        public static Toad.Db.Sql GetSql(DB2BaseObjectListTrl trl)
        {
            return GetSql(trl.GetType(), trl.GenerateSql);
        }

        /// <summary>
        /// The key is the runtime type, not the instance. The first instance's GenerateSql result
        /// is reused for every later instance of that type, so generated SQL must not depend on
        /// per-instance state.
        /// </summary>
        private static Toad.Db.Sql GetSql(Type type, Func<Toad.Db.Sql> generateSql)
        {
            Toad.Db.Sql sql;
            // Access to the dictionary is locked, so concurrent first calls for a type
            // generate once.
            lock (SqlByType)
            {
                if (!SqlByType.TryGetValue(type, out sql))
                {
                    sql = generateSql();
                    SqlByType[type] = sql;
                }
            }

            return sql;
        }

        private static readonly Dictionary<Type, Toad.Db.Sql> SqlByType = new Dictionary<Type, Toad.Db.Sql>();
    }
}
