/*
 * Shows the transform groups of one user-defined type as a grid, read from SYSCAT.TRANSFORMS. The
 * constructor binds the type name and schema from the parsed location as the query's two
 * parameters. GenerateSql supplies the query, and Done relabels the result columns before handing
 * over to the base handler.
 */
using System.Collections.Generic;

using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Common;

namespace Quest.Toad.DB2.Trl.Transform
{
	public sealed class TransformGroupTrl : DB2BaseGridViewTrl
    {
		#region Sql
		protected internal override Sql GenerateSql()
		{
			// The query is registered only for the DTYPE_DB2 connection type at VERSION_8. The two
			// placeholders are filled from Parameters in the order TYPENAME, then TYPESCHEMA.
			return new Sql(GetType(), "TransformGroups", "Transform Groups", @"
SELECT
    TYPESCHEMA, TYPENAME, GROUPNAME, FUNCSCHEMA, FUNCNAME, SPECIFICNAME, TRANSFORMTYPE, FORMAT, MAXLENGTH, ORIGIN, REMARKS
    FROM SYSCAT.TRANSFORMS
    WHERE TYPENAME = ? AND  TYPESCHEMA = ?
FOR FETCH ONLY WITH UR
", DB2Constants.DTYPE_DB2, DB2Constants.VERSION_8);
		}

		protected override void Done(object sender, System.EventArgs args)
		{
			// Keys are the result-column identifiers and values the display labels. Some labels
			// are localized through Util.Global and others come from DB2Captions.
			SetColumnCaptions(
				new Dictionary<string, string>
				{
					{ Columns.Types.SchemaName, Util.Global.GetString("Schema") },
					{ Columns.Types.Name, Util.Global.GetString("Name") },
					{ Columns.TransformGroupName, Util.Global.GetString("Group name") },
					{ Columns.FunctionSchema, DB2Captions.FunctionSchema },
					{ Columns.FunctionName, DB2Captions.FunctionName },
					{ Columns.SpecificName, DB2Captions.SpecificName },
					{ Columns.TransformType, Util.Global.GetString("Transform type") },
					{ Columns.Format, Util.Global.GetString("Format") },
					{ Columns.MaximumLength, DB2Captions.MaximumLength },
					{ Columns.Origin, DB2Captions.Origin },
					{ Columns.Remarks, DB2Captions.Remarks }
				});
			base.Done (sender, args);
		}

		#endregion

		#region Constructor
		public TransformGroupTrl(string trl, IConnection conn) : base(trl, conn)
		{
			Name = Util.Global.GetString("Groups");
            // The order must match the query's placeholders: the type name first, then the schema.
            // Swapping them would bind each value to the other column.
            Parameters = new object[] { Parser.DatabaseObject, Parser.Schema };
		}
		#endregion
		public override string HelpTopic
		{
			get
			{
				return "1003";
			}
		}
    }
}
