namespace Quest.Toad.Odbc.Scheme.BasicTab
{
	/// <summary>
	/// A browser node built from a scheme definition; its definition says which columns hold names, types and so on.
	/// </summary>
	public interface ITrlSchemeDefinition
	{
		BaseTrlDefinition Definition { get; }
	}
}
