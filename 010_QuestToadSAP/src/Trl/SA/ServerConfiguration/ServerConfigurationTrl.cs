namespace Quest.Toad.SAP.Trl.SA.ServerConfiguration
{
	using Quest.Toad.Db;
	using Quest.Toad.Trl;

	/// <summary>
	/// Trl that wraps one SQL Anywhere/IQ server option.
	/// </summary>
	public sealed class ServerConfigurationTrl : ObjectTrl
	{
		public ServerConfigurationTrl(IConnection conn, string name, object scData)
			: base(TrlStrings.CreateNewStringTrl(typeof(ServerConfigurationTrl), name, null, null, scData, conn), conn)
		{
		}

		public override TrlCollection GetTrls()
		{
			return new TrlCollection();
		}

		public override string Name
		{
			// The option name was passed in the first string slot, which the parser exposes as
			// Schema.
			get { return Parser.Schema; }
			set { }
		}

		protected override object GenerateData
		{
			get
			{
				if (Parser.Extra.Length > 1)
				{
					return SybaseTrlParser.JSONDeSerializeObject<ServerConfigurationData>(Parser.Extra[1]);
				}
				return null;
			}
		}
	}
}
