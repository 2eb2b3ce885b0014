/*
 * Bit flags for table loading that may be combined; None equals zero.
 */
using System;
namespace Quest.Toad.SAPHana.Doe.SAPHana.Table
{
	public sealed class TableProperties
	{
		[Flags]
		public enum EnumInitialOptions
		{
			None = 0,
			SaveOriginalData = 1,
			ReplaceUniqueNames = 2,
			DoNotLoadData = 4
		}
	}
}
