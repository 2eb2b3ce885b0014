/*
 * Carries the schema and name of one sequence. The row constructor reads them from the schema_name
 * and sequence_name columns, and the empty constructor leaves both null.
 */
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.SAPHana.Trl.Base;
using Quest.Toad.Trl;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Sequence
{
    public sealed class SequenceData : TrlEntityData
    {
        public SequenceData() { }

        public SequenceData(FastRow row)
        {
            SchemaName = GetStringFromFastRow(row, "schema_name");
            Name = GetStringFromFastRow(row, "sequence_name");
        }
        #region Properties
        public string SchemaName { set; get; }
        public string Name { set; get; }
        #endregion

    }
}
