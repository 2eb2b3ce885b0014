/*
 * Lists the compile errors recorded for one view in the order of their sequence column, each
 * message cut to its first 200 characters and shown with its line and column. The location
 * supplies owner and view name for :f1 and :f2, and Show puts the rows in a grid.
 */
using Quest.Toad.Dov;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.Oracle.Trl.Views
{
	public sealed class ViewErrorsTrl : SqlTrl, ITrlShowExtended
	{
		public ViewErrorsTrl(string uri, IConnection conn)
			: base(uri, conn)
		{
			this.Sql = ListViewErrors;
			TrlParser parser = new TrlParser(uri);
			this.Parameters = new object[] { parser.Schema, parser.DatabaseObject };
			this.Name = Util.Global.GetString("Errors");
		}

		private static readonly Sql ListViewErrors = new Sql(typeof(ViewTrl), "ListViewErrors", "Show errors in this view");

		private static string GetViewErrors =
			 @"Select substr(text,1,200) ""Error"", Line ""Line"", Position ""Column""
  From {0}
  where owner=:f1
  and   name=:f2
  and   type='VIEW'
  order by sequence";


		#region public static void Init()

		public static void Init()
		{
			ListViewErrors.Add(string.Format(GetViewErrors, "SYS.DBA_ERRORS"), "Oracle", "8.1", "DBA");
			ListViewErrors.Add(string.Format(GetViewErrors, "SYS.ALL_ERRORS"), "Oracle", "8.1", "NONDBA");
		}
		#endregion

		protected override object EncapsulateData(object data)
		{
			return new Quest.Toad.Cache.DBObjectLiveCache(this, data);
		}

		#region ITrlShow Members

		public System.Windows.Forms.Control Show(System.Windows.Forms.Control previous)
		{

			// A previous control is reused only when it is already a grid; any other kind, or the
			// null passed by the interface call, gets a new grid.
			BaseGridViewControl ctrl = previous as BaseGridViewControl;
			if (ctrl == null)
			{
				ctrl = new BaseGridViewControl();
			}
			ctrl.Trl = this;

			return ctrl;
		}
		System.Windows.Forms.Control ITrlShow.Show()
		{
			return Show(null);
		}

		#endregion

	}
}
