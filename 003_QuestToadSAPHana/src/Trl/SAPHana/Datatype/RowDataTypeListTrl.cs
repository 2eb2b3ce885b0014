/*
 * Lists row datatypes by running InitSql.ListRowDataTypes and turning each result row into a
 * DataTypeTrl with its size facets, with the fetched data wrapped in a live cache.
 */
using System;
using System.Collections.Generic;
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.SAPHana.Trl.Base;
using System.Data;
namespace Quest.Toad.SAPHana.Trl.SAPHana.Datatype
{
	public sealed class RowDataTypeListTrl : SqlTrl
	{
		public RowDataTypeListTrl(string schema, IConnection conn)
			: base(TrlStrings.CreateNewStringTrl(typeof(RowDataTypeListTrl), schema, null, null, null, conn), conn)
		{
			Sql = InitSql.ListRowDataTypes;
		}

		/// <summary>
		/// Gets the trl name.
		/// </summary>
		public override string Name
		{
			get { return Global.GetString("RowDatatypes"); }
		}

		/// <summary>
		/// Gets the trl description.
		/// </summary>
		public override string Description
		{
			get { return Global.GetString("List of Row Datatypes"); }
		}

		/// <summary>
		/// Creates the datatype trl for the row.
		/// </summary>
		/// <param name="row">The row.</param>
		protected override ITrl CreateTrl(FastRow row)
		{
			bool isUserType = false;

			string rowdatatype = row["TYPE_NAME"].ToString();

			bool variableLength = false;
			// TryParse leaves variableLength false if the value is not a recognized boolean
			// string.
			if (row["variable"] != null)
			{
				Boolean.TryParse(row["variable"].ToString(), out variableLength);
			}

			int? precision = null;
			// Empty or missing values leave the facet null; a non-numeric value makes Int32.Parse
			// throw FormatException.
			if (row["INTERVAL_PRECISION"] != null && !string.IsNullOrEmpty(row["INTERVAL_PRECISION"].ToString()))
			{
				precision = Int32.Parse(row["INTERVAL_PRECISION"].ToString());
			}

			int? scale = null;
			if (row["FIXED_PREC_SCALE"] != null && !string.IsNullOrEmpty(row["FIXED_PREC_SCALE"].ToString()))
			{
				scale = Int32.Parse(row["FIXED_PREC_SCALE"].ToString());
			}

			int? length = null;
			if (row["COLUMN_SIZE"] != null && !string.IsNullOrEmpty(row["COLUMN_SIZE"].ToString()))
			{
				length = Int32.Parse(row["COLUMN_SIZE"].ToString());
			}

			// Renames "int" to "integer" so later checks such as CanSetIdentity, which list
			// "integer" but not "int", recognize it.
			if (rowdatatype.Equals("int", StringComparison.InvariantCultureIgnoreCase))
			{
				rowdatatype = "integer";
			}

			// Length is set through the initializer because the constructor has no length
			// parameter; isUserType is always false here.
			return new DataTypeTrl(Parser.Schema, rowdatatype, Connection, variableLength, precision, scale, isUserType) { Length = length };
		}

		/// <summary>
		/// Wraps the fetched data in a DBObjectLiveCache tied to this node.
		/// </summary>
		protected override object EncapsulateData(object data)
		{
			return new DBObjectLiveCache(this, data);
		}
	}
}
