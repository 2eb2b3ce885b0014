/*
 * Tree node for a data sharing member that runs no query of its own and supplies only a fixed
 * image, reused when selected, with no state image.
 */
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl
{
	public sealed class DataShareMemberTrl : BaseTrl, ITrlImages
	{
		public DataShareMemberTrl( string trl, IConnection conn )
			: base( trl, conn )
		{
		}

		#region TrlImages Members

		public int ImageIndex
		{
			get
			{
				return 206;
			}
		}

		public int SelectedImageIndex
		{
			get
			{
				return this.ImageIndex;
			}
		}

		public int StateImageIndex
		{
			get
			{
				return -1;
			}
		}

		#endregion TrlImages Members

	}//end class
}
