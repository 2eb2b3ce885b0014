using Quest.Toad.VersionControl;

namespace Quest.Toad.Oracle
{
	/// <summary>
	/// Version control of Oracle objects: the host's rules (objects with source are supported).
	/// </summary>
	internal sealed class OracleVersionControlExtension : BaseVersionControlExtension
	{
		public OracleVersionControlExtension(OracleToadConnection connection) : base(connection)
		{
		}
	}
}
