/*
 * Shows a domain's properties as a vertical property grid with one category. CreateTrl creates a
 * ShowTrl that runs DomainListTrl.DomainTrlInfo with the domain name, subscribes trl_QueryDone and
 * supplies CreateControl as the control factory. Once the query completes, the handler gives each
 * result column a localized caption.
 */
using Quest.FastData;
using Quest.Toad.Dov;
using Quest.Toad.Grid;
using Quest.Toad.Grid.Vertical;
using Quest.Toad.SAP.Trl.SA.Domain;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System.Windows.Forms;

namespace Quest.Toad.SAP.Trl.SA.Tabs
{
	public sealed class DomainInfoTab
	{
		public static Control CreateControl(ShowTrl trl, Control oldControl)
		{
			BasePropertyViewControl basePropertyViewControl = BasePropertyViewControl.CheckControl(trl, oldControl);
			// Both collections are emptied before any rows are added, so a control that comes back
			// from oldControl is rebuilt with exactly these eight rows instead of piling them up.
			basePropertyViewControl.Categories.Clear();
			basePropertyViewControl.Fields.Clear();
			VerticalGridCategory verticalGridCategory = basePropertyViewControl.Categories.Add(Global.GetString("General"));
			basePropertyViewControl.DefaultCategory = verticalGridCategory;
			// These field names are the same column keys that trl_QueryDone relabels, so renaming
			// a column in the SQL means changing both lists.
			basePropertyViewControl.Fields.Add("type_name", verticalGridCategory, new string[0]);
			basePropertyViewControl.Fields.Add("user_name", verticalGridCategory, new string[0]);
			basePropertyViewControl.Fields.Add("domain_name", verticalGridCategory, new string[0]);
			basePropertyViewControl.Fields.Add("width", verticalGridCategory, new string[0]);
			basePropertyViewControl.Fields.Add("scale", verticalGridCategory, new string[0]);
			basePropertyViewControl.Fields.Add("allowNulls", verticalGridCategory, new string[0]);
			basePropertyViewControl.Fields.Add("default", verticalGridCategory, new string[0]);
			basePropertyViewControl.Fields.Add("check", verticalGridCategory, new string[0]);
			basePropertyViewControl.Trl = trl;
			return basePropertyViewControl;
		}

		public static ITrl CreateTrl(DomainTrl domainTrl, Db.IConnection conn)
		{
			ShowTrl showTrl = new ShowTrl(domainTrl.Location + "/DOMAININFO", conn, CreateControl);
			showTrl.QueryDone += trl_QueryDone;
			showTrl.Name = Global.GetString("Properties");
			showTrl.Sql = DomainListTrl.DomainTrlInfo;
			showTrl.Parameters = new object[] { domainTrl.Name };
			return showTrl;
		}

		static void trl_QueryDone(object sender, System.EventArgs e)
		{
			ShowTrl showTrl = (ShowTrl)sender;
			// The labels do not mirror the column names: type_name is shown as Name, while
			// domain_name is shown as Base type.
			FastUtil.RenameCaption(showTrl.FastTable, "type_name", Global.GetString("Name"));
			FastUtil.RenameCaption(showTrl.FastTable, "user_name", Global.GetString("Creator"));
			FastUtil.RenameCaption(showTrl.FastTable, "domain_name", Global.GetString("Base type"));
			FastUtil.RenameCaption(showTrl.FastTable, "width", Global.GetString("Size"));
			FastUtil.RenameCaption(showTrl.FastTable, "scale", Global.GetString("Scale"));
			FastUtil.RenameCaption(showTrl.FastTable, "allowNulls", Global.GetString("Allow null"));
			FastUtil.RenameCaption(showTrl.FastTable, "default", Global.GetString("Default value"));
			FastUtil.RenameCaption(showTrl.FastTable, "check", Global.GetString("Check constraint"));

		}
	}
}
