/*
 * Parameter styles without labels; DB2GENERAL is 0 and SQL is 1.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.StructuredType
{
	public enum ParameterStyles : int
	{
		DB2GENERAL,

		SQL
	}
}
