/*
 * Leaf node for one configuration item: it has no children, its name comes from Parser.Schema, and
 * its data is rebuilt from JSON in Parser.Extra[1].
 */
namespace Quest.Toad.SAP.Trl.ASE.ServerConfiguration
{
	using Quest.Toad.Db;
	using Quest.Toad.Trl;

	/// <summary>
	/// Trl that wraps a server configuration item.
	/// </summary>
	public sealed class ServerConfigurationTrl : ObjectTrl
	{
		public ServerConfigurationTrl(IConnection conn, string name, object scData)
			: base(TrlStrings.CreateNewStringTrl(typeof(ServerConfigurationTrl), name, null, null, scData, conn), conn)
		{
		}

		public override TrlCollection GetTrls()
		{
			TrlCollection trls = new TrlCollection();
			return trls;
		}

		public override string Name
		{
			get { return Parser.Schema; }
			set { }
		}

		protected override object GenerateData
		{
			get
			{
				// With one or no extra entries there is no stored data, and null is returned.
				if (Parser.Extra.Length > 1)
				{
					return SybaseTrlParser.JSONDeSerializeObject<ServerConfigurationData>(Parser.Extra[1]);
				}
				return null;
			}
		}
	}
}
