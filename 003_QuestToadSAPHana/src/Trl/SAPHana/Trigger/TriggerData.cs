using Quest.Toad.Trl;
using Quest.FastData;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Trigger
{
    /// <summary>
    /// Trigger fields read from a row of the triggers query; a column that is absent comes back
    /// empty through GetStringFromFastRow.
    /// </summary>
    public sealed class TriggerData : TrlEntityData
    {
        public TriggerData()
        {
        }

        /// <summary>
        /// The column names are lower case, so the lookup must match case-insensitively against the
        /// catalog's column names.
        /// </summary>
        public TriggerData(FastRow row)
        {
            Name = GetStringFromFastRow(row, "trigger_name");
            TableName = GetStringFromFastRow(row, "subject_table_name");
            TableSchema = GetStringFromFastRow(row, "subject_table_schema");
            Owner = GetStringFromFastRow(row, "owner_name");
        }

        /// <summary>
        /// trigger name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// name of the table that the trigger is defined on 
        /// </summary>
        public string TableName { get; set; }

        /// <summary>
        /// schema to which the table belongs
        /// </summary>
        public string TableSchema { get; set; }

        /// <summary>
        /// schema in which the trigger is defined
        /// </summary>
        public string Owner { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
