/*
 * Holds the values for one column, parsed from a result row by ColumnListTrl.CreateColumnTrl.
 * ColumnTrl reads them to build its data type text, default value and quoting rule. Precision and
 * Scale are nullable, and DefaultValue may be null, a string or another object.
 */
namespace Quest.Toad.SAP.Trl.SA.Column
{
	public sealed class ColumnData
	{
        public string Datatype { get; set; }
        public bool Variable { get; set; }
        public int? Precision { get; set; }
        public int Length { get; set; }
        public int? Scale { get; set; }
        public bool Identity { get; set; }
        public int ColumnID { get; set; }
        public bool AllowNull { get; set; }
        public bool PartOfPK { get; set; }
        public bool IsEncryptedOrCompressed { get; set; }
        public bool IsUserDataype { get; set; }
        public object DefaultValue { get; set; }
        public string Check { get; set; }
        public string Comments { get; set; }
        public string BaseType { get; set; }
	}
}
