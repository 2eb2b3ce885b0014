/*
 * Holds the identity and settings of one stored procedure as plain settable properties: its
 * numeric ID, name, schema, type, default schema and read-only flag.
 */
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.FastData;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Procedure
{
    public class ProcedureData
    {
        public int ProcedureID { get; set; }

        public string ProcedureName { get; set; }

        public string SchemaName { get; set; }

        public string ProcedureType { get; set; }

        public string DefaultSchemaName { get; set; }

        public bool ReadOnly { get; set; }
    }
}
