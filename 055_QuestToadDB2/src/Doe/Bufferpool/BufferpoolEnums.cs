/*
 * Declares buffer-pool extended-storage and page-size choices tagged with GlobalizedName text.
 * NonExtendedStorage shares the value 1 with NotExtendedStorage, so ToString or Enum.GetName on 1
 * may return either name.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.Bufferpool
{
	public enum BufferpoolExtendedStorage
	{
		[GlobalizedName("")]
		NONE,

		[GlobalizedName("NOT EXTENDED STORAGE")]
		NotExtendedStorage,

		[GlobalizedName("EXTENDED STORAGE")]
		ExtendedStorage,
		// names the DB2 plug-in uses
		NonExtendedStorage = NotExtendedStorage,
	}

	/// <summary>
	/// Default is 0, so FourK is 1 and ThirtyTwoK is 4; the number is a position, not a size in K.
	/// </summary>
	public enum BufferpoolPageSize
	{
		[GlobalizedName("Default")]
		Default,

		[GlobalizedName("4 K")]
		FourK,

		[GlobalizedName("8 K")]
		EightK,

		[GlobalizedName("16 K")]
		SixteenK,

		[GlobalizedName("32 K")]
		ThirtyTwoK
	}
}
