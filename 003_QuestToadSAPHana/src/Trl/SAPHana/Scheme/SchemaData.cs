/*
 * Holds the name and owner of one schema, built by SchemaListTrl.CreateTrl.
 */
using Quest.Toad.SAPHana.Trl.Base;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Scheme
{
    public class SchemaData
    {
        public string Owner { set; get; }

        public string SchemaName { set; get; }
    }
}
