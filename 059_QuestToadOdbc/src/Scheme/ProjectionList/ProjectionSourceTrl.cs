/*
 * Provides the Script tab of a projection. It runs the CommonSQLEvents projection-source query
 * with the schema-qualified name as its one parameter and tidies the result when the query
 * finishes. The result is shown through BaseScriptControl, which also supplies the Source text.
 */
using System;
using Quest.Toad.Odbc.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Odbc.Scheme.ProjectionList
{
	internal sealed class ProjectionSourceTrl : ShowTrl, ITrlSource
	{
		/// <summary>
		/// Create a new ProjectionSourceTrl object.
		/// </summary>
		/// <param name="projectionTrl"></param>
		public ProjectionSourceTrl(ProjectionTrl projectionTrl)
			: base(projectionTrl.Location + "/SCRIPT", projectionTrl.Connection)
		{
			_projectionTrl = projectionTrl;
			var parser = new TrlParser(projectionTrl.Location);

			Name = Global.GetString("Script");
			Description = Global.GetString("Projection {0}", Name);
			Sql = CommonSQLEvents.GetProjectionSource;
			// The single parameter is "schema.object"; for example, schema S and projection P give
			// "S.P".
			Parameters = new object[] { parser.Schema + "." + parser.DatabaseObject };
			QueryDone += new EventHandler(CreateScriptTrlQueryDone);
			ShowCallback += new ShowTrlCallback(BaseScriptControl.CreateControl);

			HelpFile = "TS90.chm";
			HelpTopic = "Script.htm";
		}

		private void CreateScriptTrlQueryDone(object sender, EventArgs e)
		{
			var trl = sender as BaseSqlTrl;
			if (trl != null)
			{
				if (trl.FastTable.Rows.Count > 0)
				{
					// Only the first cell of the first row is trimmed, and the first column is
					// renamed "Text"; an empty result is left untouched.
					string definition = trl.FastTable.Rows[0][0].ToString();
					definition = definition.Trim();
					trl.FastTable.Rows[0][0] = definition;
					trl.FastTable.Columns[0].ColumnName = "Text";
					trl.FastTable.AcceptChanges();
				}
			}
		}

		#region ITrlSource Members

		public string Source
		{
			get { return (BaseScriptControl.GetTextFromTrl(this)); }
		}

		public string RecreateSource
		{
			get { throw new NotSupportedException(); }
		}

		#endregion

		private ProjectionTrl _projectionTrl;
	}
}
