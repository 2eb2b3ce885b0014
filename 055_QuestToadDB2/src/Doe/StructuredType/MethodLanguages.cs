/*
 * Method languages without labels, numbered C 0 through SQL 3.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.StructuredType
{
	public enum MethodLanguages : int
	{
		C,

		Java,

		OLE,

		SQL
	}
}
