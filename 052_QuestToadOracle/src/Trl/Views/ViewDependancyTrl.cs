/*
 * Lists the objects a view depends on, following references through more than one level, and shows
 * them in a grid whose rows open as child nodes. The constructor binds owner and view name. Init
 * registers one query per privilege level. Show hands this node to a grid control, and
 * CreateChildTrl turns a picked row into a table node.
 */
using System;

using Quest.Toad.Dov;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.FastData;
using Quest.Toad.Oracle.Common;
using System.Windows.Forms;


namespace Quest.Toad.Oracle.Trl.Views
{
	public sealed class ViewDependancyTrl : SqlTrl, ITrlShowExtended
	{
		public ViewDependancyTrl(string uri, IConnection conn)
			: base(uri, conn)
		{
			this.Sql = ListViewDepends;
			TrlParser parser = new TrlParser(uri);
			this.Parameters = new object[] { parser.Schema, parser.DatabaseObject };
			this.Name = GlobalString.Uses;
		}

		private static readonly Sql ListViewDepends = new Sql(typeof(ViewDependancyTrl), "ListViewDepends", "Show dependancies for this View");

		/// <summary>
		/// Starts at the view's own object_id and walks PUBLIC_DEPENDENCY with CONNECT BY, so
		/// indirect references are returned too. {0} is the objects dictionary view that Init fills
		/// in. Objects owned by SYS or SYSTEM, or named DUAL, are dropped on both sides of each
		/// reference.
		/// </summary>
		private static string GetViewDepends =
@"Select b.owner ""Owner"",b.object_type ""Type"", b.object_name ""Name"", 
  b.status ""Status""
   from  {0} a, 
   {0} b, 
   (Select object_id, referenced_object_id 
     FROM PUBLIC_DEPENDENCY 
     start with object_id = (Select object_id 
     from {0} 
     WHERE owner        = :f1
     AND   object_name  = :f2
     AND   object_type  = 'VIEW') 
      connect by prior referenced_object_id = object_id) c 
   where a.object_id = c.object_id 
   and   b.object_id = c.referenced_object_id 
    and a.owner not in ('SYS', 'SYSTEM') 
    and b.owner not in ('SYS', 'SYSTEM') 
    and a.object_name <> 'DUAL' 
    and b.object_name <> 'DUAL'";

		#region public static void Init()

		public static void Init()
		{
			ListViewDepends.Add(string.Format(GetViewDepends, "SYS.DBA_OBJECTS"), "Oracle", "8.1", "DBA");
			ListViewDepends.Add(string.Format(GetViewDepends, "SYS.ALL_OBJECTS"), "Oracle", "8.1", "NONDBA");
		}
		#endregion
		/// <summary>
		/// Reads Owner from column 0 and Name from column 2 of the query above, clears Extra and
		/// sets the type to TABLE; the Type column of the row is not read.
		/// </summary>
		static ITrl CreateChildTrl(ITrl parent, FastRow row)
		{
			TrlParser parser = new TrlParser(parent);
			parser.Type = "TABLE";
			parser.Schema = (string)row[0];
			parser.DatabaseObject = (string)row[2];
			parser.Extra = null;
			return new Quest.Toad.Oracle.Trl.Tables.TableTrl(parser.Trl, parent.Connection, string.Empty);
		}

		protected override object EncapsulateData(object data)
		{
			return new Quest.Toad.Cache.DBObjectLiveCache(this, data);
		}

		#region ITrlShow Members

		public Control Show(Control previous)
		{
			// Passes CreateChildTrl so the grid can build child nodes from its rows; when no
			// reusable control comes back, a new grid is made.
			BaseGridViewControl ctrl = BaseGridViewControl.CheckControl(this, previous, new CreateTrlCallback(CreateChildTrl));
			if (ctrl == null)
			{
				ctrl = new BaseGridViewControl();
			}
			ctrl.Trl = this;
			return ctrl;
		}
		Control ITrlShow.Show()
		{
			return Show(null);
		}

		#endregion

	}
}
