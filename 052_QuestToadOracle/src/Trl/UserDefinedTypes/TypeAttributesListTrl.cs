/*
 * Returns the attributes of one object type in ATTR_NO order, with each attribute's type modifier,
 * type owner, type name, length, precision and scale. The schema and type name are parsed from the
 * location string and bound by position to the query that Init registers. The rows are wrapped in
 * a DBObjectLiveCache tied to this instance.
 */
using System;
using System.Collections.Generic;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Cache;

namespace Quest.Toad.Oracle.Trl.UserDefinedTypes
{
    public sealed class TypeAttributesListTrl : SqlTrl
    {
        private static readonly Sql sqlStatement = new Sql(typeof(TypeAttributesListTrl), "TypeAttributesListTrl", "Object Type Attributes List");

	    private static string queryTextDba =
            @"SELECT ATTR_NAME, ATTR_TYPE_MOD, ATTR_TYPE_OWNER, ATTR_TYPE_NAME, LENGTH, PRECISION, SCALE FROM DBA_TYPE_ATTRS WHERE OWNER = :f1 AND TYPE_NAME = :f2 ORDER BY ATTR_NO";

        private static string queryTextUser =
                @"SELECT ATTR_NAME, ATTR_TYPE_MOD, ATTR_TYPE_OWNER, ATTR_TYPE_NAME, LENGTH, PRECISION, SCALE FROM ALL_TYPE_ATTRS WHERE OWNER = :f1 AND TYPE_NAME = :f2 ORDER BY ATTR_NO";

        public TypeAttributesListTrl(string uri, IConnection conn) : base(uri, conn)
        {
            this.Sql = sqlStatement;
            TrlParser tp = new TrlParser(uri);
            // Order matters: Schema binds to :f1 (OWNER) and DatabaseObject binds to :f2
            // (TYPE_NAME).
            this.Parameters = new object[] { tp.Schema, tp.DatabaseObject };
        }

        public static void Init()
        {
            // The two variants differ only in their DBA or NONDBA key and in which dictionary view
            // they read.
            sqlStatement.Add(TypeAttributesListTrl.queryTextDba, "Oracle", "8.1", "DBA");
            sqlStatement.Add(TypeAttributesListTrl.queryTextUser, "Oracle", "8.1", "NONDBA");
            
        }

        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }
    }
}
