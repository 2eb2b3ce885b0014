/*
 * Shows one external login's properties as a vertical property grid. CreateTrl needs both the
 * login name and its server, so it re-parses the node's parser text to read the server from typed
 * extra data. It then binds both values to the external-login info SQL. CreateControl lays out six
 * rows under General, and trl_QueryDone relabels the columns after the query.
 */
using Quest.FastData;
using Quest.Toad.Dov;
using Quest.Toad.Grid;
using Quest.Toad.Grid.Vertical;
using Quest.Toad.SAP.Trl.SA.ExternalLogin;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System.Windows.Forms;

namespace Quest.Toad.SAP.Trl.SA.Tabs
{
	public sealed class ExternalLoginInfoTab
	{
		public static Control CreateControl(ShowTrl trl, Control oldControl)
		{
			BasePropertyViewControl basePropertyViewControl = BasePropertyViewControl.CheckControl(trl, oldControl);
			// Both collections are emptied first, so a reused control gets exactly these six rows.
			basePropertyViewControl.Categories.Clear();
			basePropertyViewControl.Fields.Clear();
			VerticalGridCategory verticalGridCategory = basePropertyViewControl.Categories.Add(Global.GetString("General"));
			basePropertyViewControl.DefaultCategory = verticalGridCategory;
			basePropertyViewControl.Fields.Add("user_id", verticalGridCategory, new string[0]);
			basePropertyViewControl.Fields.Add("user_name", verticalGridCategory, new string[0]);
			basePropertyViewControl.Fields.Add("srvid", verticalGridCategory, new string[0]);
			basePropertyViewControl.Fields.Add("srvname", verticalGridCategory, new string[0]);
			basePropertyViewControl.Fields.Add("srvclass", verticalGridCategory, new string[0]);
			basePropertyViewControl.Fields.Add("remote_login", verticalGridCategory, new string[0]);
			basePropertyViewControl.Trl = trl;
			return basePropertyViewControl;
		}

		public static ITrl CreateTrl(ExternalLoginTrl elTrl, Db.IConnection conn)
		{
			ShowTrl showTrl = new ShowTrl(elTrl.Location + "/EXTERNALLOGININFO", conn, CreateControl);
			showTrl.QueryDone += trl_QueryDone;
			showTrl.Name = Global.GetString("Properties");
			showTrl.Sql = ExternalLoginListTrl._externalLoginInfoTrl;
			// elTrl.Parser is turned back into text and parsed again as a SybaseTrlParser, whose
			// ExtraData returns the ExternalLoginData that carries ServerName.
			SybaseTrlParser par = new SybaseTrlParser(elTrl.Parser.ToString());
			ExternalLoginData data = par.ExtraData<ExternalLoginData>();
			// The login name is passed first and the server name second.
			showTrl.Parameters = new object[] { elTrl.Name, data.ServerName };
			return showTrl;
		}

		static void trl_QueryDone(object sender, System.EventArgs e)
		{
			ShowTrl showTrl = (ShowTrl)sender;
			// srvid and srvclass are relabelled too, so all six fields that CreateControl added
			// get captions.
			FastUtil.RenameCaption(showTrl.FastTable, "user_id", Global.GetString("User ID"));
			FastUtil.RenameCaption(showTrl.FastTable, "user_name", Global.GetString("User name"));
			FastUtil.RenameCaption(showTrl.FastTable, "srvid", Global.GetString("Server ID"));
			FastUtil.RenameCaption(showTrl.FastTable, "srvname", Global.GetString("Server Name"));
			FastUtil.RenameCaption(showTrl.FastTable, "srvclass", Global.GetString("Server class"));
			FastUtil.RenameCaption(showTrl.FastTable, "remote_login", Global.GetString("Server login"));

		}
	}
}
