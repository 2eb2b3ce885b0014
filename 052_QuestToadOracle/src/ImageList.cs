namespace Quest.Toad.Oracle
{
	/// <summary>
	/// Indexes of the Oracle PL/SQL object icons in the application's shared image list.
	/// </summary>
	internal static class ImageList
	{
		public const int Procedure = 0;
		public const int Function = 1;
		public const int Package = 2;
	}
}
