using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Grids;
using Quest.Toad.Util;
using Quest.Toad.Dov;
using Quest.FastData;
using System.Windows.Forms;

namespace Quest.Toad.DB2.Trl
{
	/// <summary>
	/// Used if the specific Grid view is being used here.
	/// </summary>
	public abstract class DB2BaseGridViewTrl : DB2BaseSqlTrl, ITrlShowCopy, ITrlShowExtended, ITrlShow, ITrlHelpTopic
	{
		/// <summary>
		/// if Grid view is being used here.
		/// </summary>		
		protected DB2BaseGridViewTrl( string trl, IConnection conn )
			: base( trl, conn )
		{

		}
		
		/// <summary>
		/// Show query results in a grid view 
		/// </summary>		
		public override Control Show( Control previous )
		{
			// The plain Show binds the view to this node rather than to a copy.
			return this.Show( previous, false );
		}

		/// <summary>
		/// Show query results in a grid view 
		/// </summary>
		public virtual Control Show( Control previous, bool copy )
		{
			// An existing grid view is reused; any other control is replaced with a new one.
			BaseGridViewControl view = previous as BaseGridViewControl ?? new BaseGridViewControl();
			if( copy )
			{
				// A copy shows a snapshot of the data and is not bound to this node, so later
				// refreshes do not change it.
				view.Grid.DataSource = this.FastTable.Copy();
			}
			else
			{
				view.Trl = this;// do not copy this
			}
			return view;
		}

		/// <summary>
		/// shows the control
		/// </summary>
		public Control Show()
		{
			return this.Show( null );
		}

		public virtual string HelpTopic
		{
			get { return "1003"; }
		}

		public string HelpFile
		{
			get { return "Toad.chm";  }
		}

	}//end class

}
