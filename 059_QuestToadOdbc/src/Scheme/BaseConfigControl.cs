namespace Quest.Toad.Odbc.Scheme
{
	/// <summary>The settings page of a scheme item that has no settings of its own beyond the base page.</summary>
	public class BaseConfigControl : SchemeConfigControl
	{
	}
}
