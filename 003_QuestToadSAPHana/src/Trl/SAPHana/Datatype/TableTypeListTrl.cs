using System.Collections.Generic;
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.SAPHana.Trl.Base;
using Quest.Toad.Trl;
using Quest.Toad.Util;
namespace Quest.Toad.SAPHana.Trl.SAPHana.Datatype
{
	/// <summary>
	/// Lists the user defined table types of a schema.
	/// </summary>
	public sealed class TableTypeListTrl : BaseSAPHanaSqlTrl, ITrlImages, ITrlType
	{
		/// <summary>
		/// The sql text for this key is added by Init, so Init must run before the list is read.
		/// </summary>
		public static readonly Sql ListTableTypesBySchema =
								new Sql(typeof(TableTypeListTrl), "ListTableTypesBySchema", "List table types.");

		/// <summary>
		/// Initializes a new instance listing the table types of the schema.
		/// </summary>
		public TableTypeListTrl(string schema, IConnection conn) : base(TrlStrings.CreateNewStringTrl(typeof(TableTypeListTrl), schema, null, null, null, conn), conn)
		{
			// The schema is the single value bound to the placeholder in the sql.
			Parameters = new object[] { schema };
			Sql = ListTableTypesBySchema;
		}

		/// <summary>
		/// Initializes a new instance with the given sql and parameters.
		/// </summary>
		public TableTypeListTrl(string schema, IConnection conn, Sql sql, params object[] parameters)
			: base(TrlStrings.CreateNewStringTrl(typeof(TableTypeListTrl), schema, null, null, null, conn), conn)
		{
			Sql = sql;
			Parameters = parameters;
		}

		/// <summary>Registers the sql that lists the table types.</summary>
		public static void Init()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append(@"SELECT 
                    SCHEMA_NAME,TABLE_NAME AS TYPE_NAME
                    FROM SYS.TABLES
                    WHERE IS_USER_DEFINED_TYPE='TRUE'
                    AND IS_SYSTEM_TABLE='FALSE'");
			// The schema name is quoted by the placeholder expression, not pasted in directly.
			sb.AppendLine(" and SCHEMA_NAME =  {{StringQuote(?)}}");
			sb.AppendLine(" ORDER BY TYPE_NAME ASC");
			// Registered for SAP Hana from version 1.0.0 onward.
			TableTypeListTrl.ListTableTypesBySchema.Add(sb.ToString(), "SAP Hana", "1.0.0");
		}

		/// <summary>
		/// Gets the trl name.
		/// </summary>
		public override string Name
		{
			get { return Global.GetString("Table Types"); }
		}

		/// <summary>
		/// Gets the trl description.
		/// </summary>
		public override string Description
		{
			get { return Global.GetString("List of Table types"); }
		}

		/// <summary>
		/// Creates the Table Datatype trl row.
		/// </summary>
		/// <param name="row">The row.</param>
		protected override ITrl CreateTrl(FastRow row)
		{
			string schema = string.Empty;
			string type = row["TYPE_NAME"].ToString();

			// A missing schema name leaves the schema as an empty string.
			if (row["SCHEMA_NAME"] != null)
			{
				schema = row["SCHEMA_NAME"].ToString();
			}

			return new TableTypeTrl(schema, type, Connection);
		}

		protected override object EncapsulateData(object data)
		{
			return new DBObjectLiveCache(this, data);
		}

		#region ITrlImages Members

		public int ImageIndex
		{
			get { return 810; }
		}

		public int SelectedImageIndex
		{
			get { return 810; }
		}

		/// <summary>
		/// -1 means the node shows no state image.
		/// </summary>
		public int StateImageIndex
		{
			get { return -1; }
		}

		#endregion

		#region ITrlType Members

		/// <summary>
		/// Table types belong to a schema, and no parent description or subfolder is given.
		/// </summary>
		public bool InSchema
		{
			get { return true; }
		}

		public string ParentDescription
		{
			get
			{
				return null;
			}
		}

		public string SubFolder
		{
			get { return null; }
		}
		#endregion
	}
}
