/*
 * Lists the built-in DB2 data types for a connection and represents each one as a tree node.
 * SysDatatypeListTrl hands the base list class one query per platform. On LUW the query reads
 * SYSCAT.DATATYPES, and on z/OS it reads SYSIBM.SQLTYPEINFO. SysDatatypeTrl is the item node, and
 * it marks types that live in a system schema.
 */
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Trl.Schema;
using Quest.Toad.Db;
using Quest.Toad.Parsing.Cds;
using Quest.Toad.Trl;
using System;
using System.Linq;
using Quest.Toad.DB2.Trl.DistinctType;

namespace Quest.Toad.DB2.Trl.SystemDataTypes
{
    public class SysDatatypeListTrl : DB2BaseSubSchemaObjectListTrl
    {
        public SysDatatypeListTrl(string trl, IConnection connection)
            : base(GlobalString.SystemDataTypes, 93, "", trl, connection)
        {
        }

        /// <summary>
        /// Returns the distinct-type list's folder text, so system data types are grouped under the
        /// same datatype folder as distinct types.
        /// </summary>
        public override string ParentDescription
        {
            get
            {
                return DistinctTypeListTrl.DatatypeFolder;
            }
        }

        #region protected methods

        // Sql
        static string sysDatatypesLUW105 = @"
SELECT {{Count(Start)}} TypeName, TypeSchema,  MetaType,
    sourceSchema, sourceName, length, remarks, SOURCETYPEID {{Count(End)}}

FROM SYSCAT.DATATYPES
WHERE Metatype in ('S') and TYPESCHEMA = 'SYSIBM'
 {{Filter}}
{{Count(Start)}} ORDER BY TYPESCHEMA, TYPENAME {{Count(End)}}
FOR FETCH ONLY with UR
";
        static string sysDatatypesZOS11 = @"
select {{Count(Start)}} TYPE_NAME as TypeName, 'SYSIBM' as TypeSchema, DATA_TYPE {{Count(End)}}
FROM SYSIBM.SQLTYPEINFO
{{Count(Start)}} ORDER BY TYPESCHEMA, TYPENAME {{Count(End)}}
FOR FETCH ONLY with UR
";

        /// <summary>
        /// Registers each query against a platform key and a version. The LUW query keeps only rows
        /// with metatype 'S' in schema SYSIBM. The z/OS query returns every SQLTYPEINFO row and
        /// reports the constant 'SYSIBM' as its schema.
        /// </summary>
        protected internal override Sql GenerateSql()
        {
            Sql result = new Sql(this.GetType(), this.GetType().FullName, "System datatypes list");
            result.Add(sysDatatypesLUW105, "DB2", "10.5");
            result.Add(sysDatatypesZOS11, "DB2ZOS", "11.1");
            return result;
        }
        #endregion
    }

    public class SysDatatypeTrl : DB2ObjectTrl, ITrlImages, ITrlNoObjectDetails
    {
        public SysDatatypeTrl(string trl, IConnection connection) : base(trl, connection)
        {
            ImageIndex = 93;
            // The node counts as a system object only when its parsed schema appears in
            // SchemaTrl.SystemSchemas.
            if (SchemaTrl.SystemSchemas.Contains(Parser.Schema))
                this.SystemObject = true;
        }

    }
}
