/*
 * Parameter CCSID choices with explicit values 0, 1 and 2; Default is 0.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.StructuredType
{
	public enum ParameterCCSIDs : int
	{
		Default = 0,

		ASCII = 1,

		UNICODE = 2
	}
}
