/*
 * Holds the definition of one table column as settable properties: datatype and size facets,
 * identity, nullability, primary-key membership, default value and its kind, check constraint and
 * comment; it carries no logic of its own.
 */
using System.Data.Common;
using Quest.Common.Util.Extensions;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Column
{
    public sealed class ColumnData
	{
		#region Properties
		public string Datatype { get; set; }
		public bool Variable { get; set; }
		public int? Precision { get; set; }
		public int Length { get; set; }
		public int? Scale { get; set; }
		public bool Identity { get; set; }
		public int ColumnID { get; set; }
		public bool AllowNull { get; set; }
		public bool PartOfPK { get; set; }
		public object DefaultValue { get; set; }
		public string BindDefaultName { get; set; }
		public DefaultValueTypes DefaultValueType { get; set; }
		public bool IsUserDataype { get; set; }
		public object CheckConstraint { get; set; }
		public string Comment { get; set; }

		#endregion
	}
}
