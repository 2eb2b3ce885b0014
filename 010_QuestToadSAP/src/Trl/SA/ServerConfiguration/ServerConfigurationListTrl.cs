/*
 * Lists each SYSOPTION row of a SQL Anywhere or IQ database together with the user it is set for,
 * ordered by option and then user. Init registers the query, and CreateTrl turns each row into a
 * ServerConfigurationTrl that carries a ServerConfigurationData.
 */
namespace Quest.Toad.SAP.Trl.SA.ServerConfiguration
{
	using System.Text;
	using Quest.FastData;
	using Quest.Toad.Db;
	using Quest.Toad.SAP.Trl.Base;
	using Quest.Toad.Trl;

	/// <summary>
	/// Lists the options set for SQL Anywhere/IQ (SYSOPTION), one ServerConfigurationTrl per
	/// option and user.
	/// </summary>
	public sealed class ServerConfigurationListTrl : BaseSybaseSqlTrl
	{
		/// <summary>
		/// Private, and holds no text until Init registers it for SQLAnywhere and IQ.
		/// </summary>
		private static readonly Sql _listServerConfigurations = new Sql(
				typeof(ServerConfigurationListTrl),
				"Server Configurations",
				"List of server options");

		public ServerConfigurationListTrl(IConnection conn)
			: base(TrlStrings.CreateNewStringTrl(typeof(ServerConfigurationListTrl), null, null, null, null, conn), conn)
		{
			Sql = _listServerConfigurations;
		}

		public static void Init()
		{
			var sb = new StringBuilder();
			sb.Append("SELECT o.\"option\" AS name, o.setting AS value, u.user_name\r\n");
			sb.Append("FROM SYS.SYSOPTION o JOIN SYS.SYSUSER u ON u.user_id = o.user_id\r\n");
			sb.Append("ORDER BY name, u.user_name");
			_listServerConfigurations.Add(sb.ToString(), "SQLAnywhere", "9.0.0");
			_listServerConfigurations.Add(sb.ToString(), "IQ", "12.7.0");
		}

		protected override ITrl CreateTrl(FastRow row)
		{
			// Null columns become empty strings. The option name also becomes the node's name.
			var data = new ServerConfigurationData
			{
				Name = row["name"] == null ? string.Empty : row["name"].ToString(),
				Value = row["value"] == null ? string.Empty : row["value"].ToString(),
				UserName = row["user_name"] == null ? string.Empty : row["user_name"].ToString()
			};
			return new ServerConfigurationTrl(Connection, data.Name, data);
		}
	}
}
