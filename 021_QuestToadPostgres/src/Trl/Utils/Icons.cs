namespace Quest.Toad.Postgres.Trl.Utils
{
	/// <summary>Indexes in the application's shared image list of the icons this plug-in's nodes show.</summary>
	public enum Icons
	{
		Index = 115,
		MaterializedView = 405
	}
}
