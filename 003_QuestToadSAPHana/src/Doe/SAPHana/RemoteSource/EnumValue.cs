/*
 * Pairs a key name with a caption; ToString returns the caption, which combo boxes display.
 */
namespace Quest.Toad.SAPHana.Doe.SAPHana.RemoteSource
{
	public class EnumValue
	{
		public string Name { get; set; }
		public string DisplayName { get; set; }

		public EnumValue(string name, string displayName)
		{
			Name = name;
			DisplayName = displayName;
		}

		public override string ToString()
		{
			return DisplayName;
		}
	}
}
