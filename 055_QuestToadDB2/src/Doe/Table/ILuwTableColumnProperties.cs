/*
 * Internal, having no access modifier: a column-property contract that adds type schema, inline
 * length, structured and referenced type names, scope and several flags to IBaseColumnProperties.
 */
using Quest.Toad.Trl;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Doe.Base;

namespace Quest.Toad.DB2.Doe.Table
{
	interface ILuwTableColumnProperties : IBaseColumnProperties
	{
		string TypeSchema { get; set; }

		int InlineLength { get; set; }

		/// <summary>
		/// Type names from here on are ITrl values, unlike TypeSchema, which is a string.
		/// </summary>
		ITrl StructuredTypeSchema { get; set; }

		ITrl StructuredTypeName { get; set; }

		ITrl ReferencedTypeSchema { get; set; }

		ITrl ReferencedTypeName { get; set; }

		bool Hidden { get; set; }

		bool IsCompact { get; set; }

		bool IsLogged { get; set; }

		/// <summary>
		/// This is a BoolOptionValues rather than a bool, unlike the flags around it.
		/// </summary>
		BoolOptionValues IsReferenced { get; set; }

		string RowChangeTimestamp { get; set; }

		string GeneratedAlwaysAs { get; set; }

		string ScopeSchema { get; set; }

		string ScopeTable { get; set; }

		bool DefaultCompression { get; set; }

	}
}
