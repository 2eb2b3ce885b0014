using System.Windows.Forms;

using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Common;
using Quest.Toad.Util.VDT;

namespace Quest.Toad.DB2.Trl
{
	/// <summary>
	/// ConnectionProperty Node Trl Class
	/// </summary>
	public sealed class ConnectionPropertyTrl : BaseTrl, ITrlShowExtended, ITrlHelpTopic
	{
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="trl">The TRL string</param>
        /// <param name="conn">The connection object attached to this node</param>
        public ConnectionPropertyTrl(string trl, IConnection conn)
			: base(trl, conn)
		{
            Name = GlobalString.Connection;
		}

        #endregion Constructors

        #region ITRLShowExtended Implementations
        /// <summary>
        /// Create a new connection properties control
        /// </summary>
        /// <returns>The connection properties contrl</returns>
		public System.Windows.Forms.Control Show()
		{
			return Show(null);
		}

        /// <summary>
        /// Get the connection properties control
        /// </summary>
        /// <param name="previous">The control to reuse</param>
        /// <returns>The connection properties control</returns>
		public System.Windows.Forms.Control Show(System.Windows.Forms.Control previous)
		{
			// The previous control is reused only when it is already a connection properties
			// control; otherwise a new one is created.
			ConnectionManager.ConnectionPropertiesControl cp = previous as ConnectionManager.ConnectionPropertiesControl;

			if(cp == null)
			{
				cp = new ConnectionManager.ConnectionPropertiesControl();
			}

			// The cast requires ConnectOptions to be a ConnectMediator; the form is shown in
			// view-only mode, so the properties cannot be edited here.
			cp.AssignConnectOptions((ConnectionManager.ConnectMediator)Connection.ConnectOptions, ConnectionManager.ConnectionFormStyle.ViewOnly);
				
			return cp;
		}

        #endregion ITRLShowExtended Implementations

        #region ITRLHelpTopic Implementations

        /// <summary>
        /// Get the help topic of the object
        /// </summary>
        public string HelpTopic
        {
            get { return "14"; }
        }

        /// <summary>
        /// Get the help file of the object
        /// </summary>
        public string HelpFile
        {
            get { return "TS90.chm"; }
        }

        #endregion ITRLHelpTopic Implementations
    }
}
