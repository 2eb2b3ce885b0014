/*
 * Lists the user-defined types that have transforms, optionally limited to one schema, and
 * registers the transform object type with the object browser. Init hands DB2ObjectTypeInfo two
 * factories under the "TRANSFORM" key: one builds this list for a connection and an optional
 * schema, the other builds a TransformTrl for a location. The query template carries marked
 * regions for counting, the schema condition and extra filters. Done applies the default columns
 * and the two captions before the base handler runs.
 */
using System;
using System.Collections.Generic;
using Quest.Toad.Db;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.Transform
{
	/// <summary>
	/// TransformListTrl class
	/// </summary>
	[DB2InitStep(Loading.InitPriority.Low)]
	public sealed class TransformListTrl : DB2BaseSubSchemaObjectListTrl, ITrlExtraColumnsAvailable
	{
		#region Fields
		/// <summary>
		/// Serves both as the registration key in Init and as the path segment the public
		/// constructor combines into the list's location.
		/// </summary>
		private const string ConstTypePrefix = "TRANSFORM";
		#endregion

		#region Constructors
		/// <summary>
		/// TransformListTrl constructor
		/// </summary>
		/// <param name="conn">DataConnection</param>
		/// <param name="schemaName">Schema</param>
		public TransformListTrl(IConnection conn, string schemaName = null) :
			this(CombineLocation(conn.TypeTrlPath, ConstTypePrefix, schemaName), conn)
		{
			CheckStringIsNotTrl(schemaName);
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="trl">TRL object</param>
		/// <param name="conn">Data connection</param>
		private TransformListTrl(string trl, IConnection conn)
			: base(GlobalString.Transforms, 750,
				"46", trl, conn)
		{
		}
		#endregion

		#region Properties
		public override string ParentDescription
		{
			get { return GlobalString.AdditionalObjects; }
		}
		#endregion

		#region BaseSqlTrl Members

		/// <summary>
		/// Generates Sql
		/// </summary>
		/// <returns>Sql</returns>
		protected internal override Sql GenerateSql()
		{
			// "WHERE 1=1" lets each following condition, such as the schema clause or the filter
			// text, begin with AND whether or not any of them is present. The GROUP BY turns the
			// several transform rows of a type into one row per schema and type name.
			return new Sql(typeof(TransformListTrl), "TransformList", "Transform List", @"
SELECT
{{Count(Start)}}
    TYPENAME, TYPESCHEMA
{{Count(End)}}
FROM SYSCAT.TRANSFORMS
WHERE 1=1 {{Schema(Start)}} and TYPESCHEMA = ? {{Schema(End)}}
{{Filter}}
{{Count(Start)}}
GROUP BY TYPESCHEMA, TYPENAME
ORDER BY TYPENAME
{{Count(End)}}
FOR FETCH ONLY WITH UR", DB2Constants.DTYPE_DB2, DB2Constants.VERSION_8);
		}
		#endregion

		#region DB2 Object List Trl

		/// <summary>
		/// Initializes Trl object. Must be called from its DB2Provider 
		/// </summary>
		public static void Init()
		{
			// The first delegate is used to build schema-level lists and the second to build the
			// node for a single transform type.
			DB2ObjectTypeInfo.Register(ConstTypePrefix, GlobalString.Transform, GlobalString.Transforms, delegate(IConnection conn, string schema)
			{
				return new TransformListTrl(conn, schema);
			},
			delegate(string trl, IConnection conn)
			{
				return new TransformTrl(trl, conn);
			});
		}
		#endregion

		protected override void Done(object sender, EventArgs args)
		{
			TrlUtil.ProcessDefaultColumns(this);
			TrlUtil.SetColumnCaptions(FastTable, new Dictionary<string, string> {
				{ Columns.Types.SchemaName, Util.Global.GetString("Schema") },
				{ Columns.Types.Name, Util.Global.GetString("Name") },				
			});
			base.Done(sender, args);
		}

		#region ITrlExtraColumnsAvailable Members

		/// <summary>
		/// A new, empty list is built on every read, so no extra columns are ever offered for
		/// transforms.
		/// </summary>
		List<TrlExtraColumn> ITrlExtraColumnsAvailable.ExtraColumnsAvailable
		{
			get
			{
				List<TrlExtraColumn> list = new List<TrlExtraColumn>();

				return list;
			}
		}		

		#endregion
	}
}
