/*
 * Shows the compile errors of a stored object in a grid docked at the bottom. The constructor
 * binds owner, name and a type pattern. Init must register the DBA and ALL variants of the query
 * before use.
 */
using System;
using System.Windows.Forms;
using Quest.Toad.ActionManagement;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Trl.Procedures 
{
	public sealed class ProceduresErrorsTrl : SqlTrl, ITrlShowExtended,  ITrlObjectDock {

		public ProceduresErrorsTrl (string uri, IConnection conn) : base(uri, conn) {
			TrlParser trlParser = new TrlParser(uri);
			
			Sql = listErrors;
			Name = Global.GetString("Errors");
			Description = Global.GetString("{0} {1}", ProcedureListTrl.ConvertTypeName(trlParser.Type), Name);

			// The "%" suffix makes the LIKE filter match any type that starts with this one; for
			// example, PACKAGE also matches PACKAGE BODY errors.
			Parameters = new object[] { trlParser.Schema, trlParser.DatabaseObject, trlParser.Type + "%" };
		}


		#region sqlProcedures
		private static readonly Sql listErrors = new Sql(typeof(ProceduresErrorsTrl), "listErrors", "Show errors");
		/// <summary>
		/// {0} selects the DBA_ or ALL_ errors view; rows come back in the order the errors were
		/// recorded.
		/// </summary>
		private static string errors = @"Select type ""Object Type"", text ""Error"", Line ""Line"", Position ""Column"" From sys.{0}_Errors where OWNER=:f1 and name=:f2 and type like :f3 order by sequence";
		#endregion

		public static void Init ( ) {
			listErrors.Add(string.Format(errors, "DBA"), "Oracle", "8.1", "DBA");
			listErrors.Add(string.Format(errors, "ALL"), "Oracle", "8.1", "NONDBA");
		}

		protected override object EncapsulateData (object data) {
			return new DBObjectLiveCache(this, data);
		}

		#region ITrlShow Members

		public Control Show (Control previous) {
			BaseGridViewControl ctrl = previous as BaseGridViewControl;
			if (ctrl == null) { ctrl = new BaseGridViewControl(); }
			ctrl.Trl = this;
			return ctrl;
		}

		Control ITrlShow.Show ( ) {
			return Show(null);
		}
		#endregion

		#region ITrlObjectDock Members

		public ActionDockLocation DockSide {
			get {
				return ActionDockLocation.Bottom;
			}
		}

		#endregion
	}
}
