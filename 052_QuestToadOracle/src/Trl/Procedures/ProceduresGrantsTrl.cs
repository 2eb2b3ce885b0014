/*
 * Lists the grants on a procedure, function or package in a grid. The constructor binds schema and
 * object name to :f1 and :f2, and labels the node with the converted type name plus Grants. Init
 * registers a DBA text on sys.DBA_tab_privs and a NONDBA text on sys.USER_tab_privs. Query results
 * are wrapped in a DBObjectLiveCache tied to this node.
 */
namespace Quest.Toad.Oracle.Trl.Procedures
{
	using Quest.FastData;
	using Quest.Toad.Cache;
	using Quest.Toad.Db;
	using Quest.Toad.Dov;
	using Quest.Toad.Trl;
	using Quest.Toad.Util;
	using System;
	using System.Windows.Forms;

	/// <summary>
	/// Grants for a procedure, function or a package
	/// </summary>
	public sealed class ProceduresGrantsTrl : SqlTrl, ITrlShowExtended
	{
		private static readonly Sql listGrants = new Sql(typeof(ProceduresGrantsTrl), "listGrants", "Show grants");
		private static string grants = "SELECT   grantee \"Granted to\", PRIVILEGE \"Privilege\", " +
			"grantable \"Grantable\", grantor \"Grantor\" FROM sys.{0}_tab_privs WHERE owner = :f1 AND table_name = :f2 " +
			"ORDER BY grantee";

		/// <summary>
		/// Initializes a new instance of the ProceduresGrantsTrl class.
		/// </summary>
		public ProceduresGrantsTrl(string uri, Connection conn) : base(uri, conn)
		{
			TrlParser parser = new TrlParser(uri);
			this.Sql = listGrants;
			this.Name = Global.GetString("Grants");
			this.Description = Global.GetString("{0} {1}", ProcedureListTrl.ConvertTypeName(parser.Type), this.Name);
			// Schema first, then object name, to match owner = :f1 and table_name = :f2.
			this.Parameters = new object[] { parser.Schema, parser.DatabaseObject};
		}

		#region Static Methods

		/// <summary>
		/// Initializes the ProceduresGrantsTrl class.
		/// </summary>
		public static void Init()
		{
			listGrants.Add(String.Format(grants, "DBA"), "Oracle", "8.1", "DBA");
			listGrants.Add(String.Format(grants, "USER"), "Oracle", "8.1", "NONDBA");
		}

		#endregion Static Methods

		#region Trl

		protected override object EncapsulateData(object data)
		{
			return new DBObjectLiveCache(this, data);
		}

		#endregion Trl

		#region Display

		public Control Show(Control previous)
		{
			// The previous control is reused when it is already a grid control; any other control,
			// or null, gives a new grid.
			BaseGridViewControl control = previous as BaseGridViewControl;
			if(control == null)
				control = new BaseGridViewControl();

			control.Trl = this;

			return control;
		}

		Control ITrlShow.Show()
		{
			return this.Show(null);
		}

		#endregion Display
	}
}
