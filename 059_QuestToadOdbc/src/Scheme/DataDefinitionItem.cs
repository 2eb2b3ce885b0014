namespace Quest.Toad.Odbc.Scheme
{
	/// <summary>A data definition shown in the scheme editor under an id and a display name.</summary>
	public sealed class DataDefinitionItem
	{
		public DataDefinitionItem(DataDefinition definition, string id, string name)
		{
			Definition = definition;
			Id = id;
			Name = name;
		}

		public DataDefinition Definition { get; set; }
		public string Id { get; private set; }
		public string Name { get; private set; }

		public override string ToString()
		{
			return Name;
		}
	}
}
