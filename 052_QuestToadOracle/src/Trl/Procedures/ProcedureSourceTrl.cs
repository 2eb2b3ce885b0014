/*
 * Fetches the stored source of a procedure or other code object line by line and shows it as a
 * script. Schema, object name and type are bound to :f1, :f2 and :f3, and the query orders by LINE
 * so the rows read in source order. When the query finishes, the QueryDone handler prefixes the
 * first line with CREATE OR REPLACE. Display and the Source text both go through
 * BasicScriptControl.
 */
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Oracle.Dov;
using Quest.Toad.Trl;
using System;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Trl.Procedures
{
	/// <summary>
	/// Show the source of a procedure.
	/// </summary>
	public sealed class ProcedureSourceTrl : ShowTrl, ITrlSource
	{
		private static readonly Sql listProcedureCode = new Sql(typeof(ProcedureSourceTrl), "listProcedureCode", "Show procedure code");
		private static string procedureCode = "SELECT   text \"Text\" FROM {0} " +
			"WHERE OWNER = :f1 AND NAME = :f2 AND TYPE = :f3 ORDER BY LINE";

		#region Static Methods

		/// <summary>
		/// Initializes the ProcedureSourceTrl class.
		/// </summary>
		public static void Init()
		{
			listProcedureCode.Add(String.Format(procedureCode, "SYS.DBA_SOURCE"), "Oracle", "8.1", "DBA");
			listProcedureCode.Add(String.Format(procedureCode, "SYS.ALL_SOURCE"), "Oracle", "8.1", "NONDBA");
		}
		#endregion Static Methods

		#region Constructor

		public ProcedureSourceTrl(string trl, IConnection conn) : base(trl, conn)
		{
			TrlParser parser = new TrlParser(trl);

			this.Name = Global.GetString("Script");
			this.Description = Global.GetString("Procedure {0}", this.Name);

			this.Sql = listProcedureCode;

			// The order matters: it must match :f1 owner, :f2 name and :f3 type in both registered
			// texts.
			this.Parameters = new object[] { parser.Schema, parser.DatabaseObject, parser.Type };
			QueryDone += new EventHandler(CreateScriptTrlQueryDone);
			ShowCallback += new ShowTrlCallback(BasicScriptControl.CreateControl);
			this.HelpFile = "TS90.chm";
			this.HelpTopic = "Script.htm";
		}

		#endregion // Constructor

		#region Events

		/// <summary>
		/// Only the first row changes; a first line PROCEDURE P AS becomes CREATE OR REPLACE
		/// PROCEDURE P AS. An empty result is left untouched, and AcceptChanges stops the edit from
		/// counting as a pending change.
		/// </summary>
		private void CreateScriptTrlQueryDone(object sender, EventArgs e)
		{
			BaseSqlTrl baseTrl = sender as BaseSqlTrl;
			if(baseTrl != null && baseTrl.FastTable.Rows.Count > 0)
			{
				string createSql = String.Format("CREATE OR REPLACE {0}", baseTrl.FastTable.Rows[0]["Text"]);
				baseTrl.FastTable.Rows[0]["Text"] = createSql;
				baseTrl.FastTable.AcceptChanges();
			}
		}

		protected override void Done(object sender, EventArgs args)
		{
			base.Done(sender, args);
		}
		#endregion Events

		#region ITrlSource Members

		public string Source
		{
			get
			{
				return BasicScriptControl.GetTextFromTrl(this);
			}
		}

		/// <summary>
		/// Not supported.
		/// </summary>
		public string RecreateSource
		{
			// Always throws NotSupportedException, unlike ProcedureTrl.RecreateSource, which
			// returns its Source.
			get
			{
				throw new NotSupportedException();
			}
		}

		#endregion
	}
}
