/*
 * Lists the EXECUTE privileges a given grantee holds on modules, for DB2 LUW only. Init registers
 * a single query keyed "DB2" with no z/OS variant, so ModuleColumns is the only result shape. Done
 * formats the fetched table before the base handler runs. Show either binds a grid to this object
 * or fills it with an empty formatted table or a copy of the results.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.DB2.DB;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Grid;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.Security.Auth
{
	public sealed class UserModuleAuthTrl : BaseAuthTrl,ITrlShowCopy, ITrlHelpTopic
	{

		/// <summary>
		/// The first marker is bound as grantee type and the second as grantee name; rows come back
		/// ordered by module and then grantor.
		/// </summary>
		private const string StrModuleAuth = @"
SELECT
    ModuleSchema as Schema,
    ModuleName as Name,
    GRANTOR,
    EXECUTEAUTH
FROM syscat.ModuleAuth
WHERE GRANTEETYPE = ? AND GRANTEE = ?
ORDER BY ModuleSchema, ModuleName, GRANTOR
FOR FETCH ONLY with UR";


		private static Sql _sqlModuleAuth;

		public static void Init()
		{
			_sqlModuleAuth = new Sql(typeof(UserModuleAuthTrl), "ShowPrivilegesOnModule", "Show Privileges", StrModuleAuth, "DB2", "9.7");
		}

		public UserModuleAuthTrl(string trl, IConnection conn): base(trl, conn)
		{
			Sql = _sqlModuleAuth;
			Name = Global.GetString("Modules");
		}

		protected override void Done(object sender, EventArgs args)
		{
			ProcessDone(FastTable);
			base.Done(sender, args);
		}

		private static readonly FastColumn[] ModuleColumns = new FastColumn[]
			                                                     {
				                                                     new FastColumn("SCHEMA", typeof (string)),
				                                                     new FastColumn("NAME", typeof (string)),
				                                                     new FastColumn("GRANTOR", typeof (string)),
				                                                     new FastColumn("EXECUTEAUTH", typeof (string))
			                                                     };
		
		/// <summary>
		/// Captions go through the base SetColumnCaptions helper, which is not handed the table.
		/// ReplaceGrant then rewrites EXECUTEAUTH in the table passed in.
		/// </summary>
		private void ProcessDone(FastTable table)
		{
			SetColumnCaptions(new Dictionary<string, string>
			{
				{"GRANTOR", DB2Captions.Grantor},
				{"SCHEMA", DB2Captions.Schema},
				{"NAME", DB2Captions.Name},
				{"EXECUTEAUTH", DB2Captions.Execute}
			});
			DBUtil.ReplaceGrant(table,"EXECUTEAUTH");
		}

		public override Control Show(Control previous)
		{
			return Show(previous, false);
		}

		public Control Show(Control previous, bool copy)
		{
			BaseGridViewControl dovGrid = previous as BaseGridViewControl ?? new BaseGridViewControl();

			dovGrid.Grid.AllowOpenInReportDesigner = false;
			dovGrid.Grid.AllowOpenInTableBrowser = false;
			dovGrid.Grid.ShowNavigatorPanel = SettingOverride.Off;
			dovGrid.Grid.ColumnAutoWidth = false;

			// Copying before any fetch (IsNew) gives an empty ModuleColumns table run through
			// ProcessDone; copying after a fetch gives FastTable.Copy().
			if (!copy)
				dovGrid.Trl = this;
			else if (IsNew)
			{
				var table = new FastTable();
				table.Columns.AddRange(ModuleColumns);
				ProcessDone(table);
				dovGrid.Grid.DataSource = table;
			}
			else
				dovGrid.Grid.DataSource = FastTable.Copy();

			return dovGrid;
		}

		Control ITrlShow.Show()
		{
			return Show(null);
		}

		public string HelpTopic
		{
			get { return "1003"; }
		}

		public string HelpFile
		{
			get { return "Toad.chm"; }
		}
	}
}
