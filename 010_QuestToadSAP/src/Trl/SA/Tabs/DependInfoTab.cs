/*
 * Builds a dependencies tab for any object node by running the dependency SQL through a
 * SybaseShowTrl. No QueryDone handler is attached, so the columns keep their query names.
 */
using Quest.Toad.Dov;
using Quest.Toad.SAP.SQL;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System.Windows.Forms;

namespace Quest.Toad.SAP.Trl.SA.Tabs
{
	public static class DependInfoTab
	{
		public static Control CreateControl(ShowTrl trl, Control oldControl)
		{
			BaseGridViewControl baseGridViewControl = BaseGridViewControl.CheckControl(trl, oldControl, null);
			baseGridViewControl.Trl = trl;
			return baseGridViewControl;
		}

		public static ITrl CreateTrl(ITrl objectTrl, Db.IConnection conn)
		{
			ShowTrl showTrl = new SybaseShowTrl(objectTrl.Location + "/DEPENDS", conn, CreateControl);
			showTrl.Name = Global.GetString("Dependencies");
			showTrl.Sql = InitSql.DependsInfoSql;
			// With Parser.Extra[0] "DBA" and Name "t1", the parameter becomes "DBA.t1". A null or
			// empty Extra falls back to the bare name.
			if ((objectTrl.Parser.Extra != null) && (objectTrl.Parser.Extra.Length > 0))
				showTrl.Parameters = new object[] {string.Format("{0}.{1}", objectTrl.Parser.Extra[0], objectTrl.Name)};
			else
				showTrl.Parameters = new object[] { objectTrl.Name};
			return showTrl;
		}
	}
}
