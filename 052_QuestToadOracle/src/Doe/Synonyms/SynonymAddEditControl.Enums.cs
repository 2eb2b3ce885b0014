/*
 * Lists the object types a synonym can target, each with an upper-case display name.
 */
namespace Quest.Toad.Oracle.Doe.Synonyms
{
	using Quest.Toad.GlobalizedProperties;

	public enum ObjectsForSynonymsEnum
	{
		/// <summary>
		/// All is declared first, so it is the enum's zero default value.
		/// </summary>
		[GlobalizedName("ALL TYPES")]
		All,

		[GlobalizedName("TABLE")]
		Table,

		[GlobalizedName("TYPE")]
		Type,

		[GlobalizedName("FUNCTION")]
		Function,

		[GlobalizedName("JAVA CLASS")]
		JavaClass,

		[GlobalizedName("PACKAGE")]
		Package,

		[GlobalizedName("PROCEDURE")]
		Procedure,

		[GlobalizedName("SEQUENCE")]
		Sequence,

		[GlobalizedName("MATERIALIZED VIEW")]
		MaterializedView,

		[GlobalizedName("SYNONYM")]
		Synonym,

		[GlobalizedName("VIEW")]
		View
	}
}
