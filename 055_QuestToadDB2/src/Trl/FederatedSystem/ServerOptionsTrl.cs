/*
 * Shows the options set on one federated server as rows from SYSCAT.SERVEROPTIONS in a grid. Init
 * must set the shared static Sql before construction. The constructor binds the server name, and
 * SetColumnCaptions labels the five selected columns.
 */
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.DB2.Dov;
using Quest.Toad.DB2.DB;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.FederatedSystem
{
	internal sealed class ServerOptionsTrl : DB2BaseSqlTrl, ITrlHelpTopic
	{
		private static Sql sqlServerOption;
		private readonly string m_HelpId;

		public static void Init()
		{
			sqlServerOption = new Sql(typeof(ServerOptionsTrl), "ServerOptions", "Server Options"
				, strServerOptions, "DB2", "8.1");
		}

		public ServerOptionsTrl(string trl, IConnection conn)
			: base(trl, conn)
		{
			Sql = sqlServerOption;
			Name = DB2Captions.Options;
			m_HelpId = string.Empty;

			TrlParser tp = new TrlParser(trl);
			// Extra[1] is bound as the server name when the location has two or more extra
			// segments, otherwise DatabaseObject is bound.
			if (tp.Extra.Length > 1)
				Parameters = new object[] { tp.Extra[1] };
			else
				Parameters = new object[] { tp.DatabaseObject };
		}

		protected override Control GetControl(Control previous)
		{
			// Reuses the previous control when it is already a BaseGridViewControl, otherwise
			// creates a new one.
			BaseGridViewControl bsvc = (previous as BaseGridViewControl) ?? new BaseGridViewControl();
			bsvc.Trl = this;
			return bsvc;
		}

		private static string strServerOptions = @"select 
				SERVEROPTIONKEY,
				CREATE_TIME, 
				OPTION, 
				SETTING, 
				REMARKS 
			from SYSCAT.SERVEROPTIONS 
			where SERVERNAME = ?
			for fetch only WITH UR";

		/// <summary>
		/// Captions go straight onto the table's columns rather than through
		/// TrlUtil.SetColumnCaption.
		/// </summary>
		protected override void SetColumnCaptions(FastTable table)
		{
			table.Columns["SERVEROPTIONKEY"].Caption = DB2Captions.UniqueIdentifier;
			table.Columns["CREATE_TIME"].Caption = DB2Captions.Created;
			table.Columns["OPTION"].Caption = DB2Captions.OptionName;
			table.Columns["SETTING"].Caption = DB2Captions.Value;
			table.Columns["REMARKS"].Caption = DB2Captions.Comment;
		}

		#region ITrlHelpTopic Members

		public string HelpTopic => "1003";

        public string HelpFile => "Toad.chm";

        #endregion
	}
}
