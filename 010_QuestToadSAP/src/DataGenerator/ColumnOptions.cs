/*
 * Holds one column's generation settings: an action name, a value range, a constant and its
 * datatype.
 */
namespace Quest.Toad.SAP.DataGenerator
{
	public sealed class ColumnOptions
	{
		public ColumnOptions(string datatype)
		{
			Datatype = datatype;
			Action = "Random generate";
			MinValue = 0;
			// Only the exact string "bit" narrows the range to 0..1.
			MaxValue = Datatype == "bit" ? 1 : 100;
			Constant = "0";
		}

		public string Action { get; set; }

		public int MinValue { get; set; }

		public int MaxValue { get; set; }

		public string Constant { get; set; }

		public string Datatype { get; set; }
	}
}
