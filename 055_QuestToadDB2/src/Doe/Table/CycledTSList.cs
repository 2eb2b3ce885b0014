/*
 * Declares a partition tablespace list subtype that adds nothing beyond its base.
 */
namespace Quest.Toad.DB2.Doe.Table
{
	class CycledTSList : PartitionTSList
	{
		#region Public Constructors

		public CycledTSList()
			: base()
		{
		}

		#endregion Public Constructors
	}
}
