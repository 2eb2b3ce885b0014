using System;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.Odbc.Trl.DataTypes
{
	/// <summary>
	/// A data type of the ODBC source, from one row of the driver's type list (SQLGetTypeInfo: TYPE_NAME,
	/// DATA_TYPE, COLUMN_SIZE, CREATE_PARAMS...). CREATE_PARAMS says which modifiers a column of the
	/// type takes, e.g. "max length" or "precision,scale".
	/// </summary>
	public class DataTypeTrl : BaseTrl, ITrlImages
	{
		private readonly string typeName;
		private readonly string createParams;

		public DataTypeTrl(string trl, IConnection conn, FastRow row)
			: base(trl, conn)
		{
			Row = row;
			typeName = ValueOf(row, "TYPE_NAME") ?? Parser.Extra?[0] ?? Parser.DatabaseObject ?? string.Empty;
			createParams = (ValueOf(row, "CREATE_PARAMS") ?? string.Empty).ToLowerInvariant();
			short dataType;
			if (short.TryParse(ValueOf(row, "DATA_TYPE"), out dataType))
				SqlDataType = dataType;
		}

		public FastRow Row { get; private set; }

		/// <summary>The ODBC SQL type code of the type (SQL_VARCHAR = 12...).</summary>
		public short SqlDataType { get; private set; }

		public override string Name
		{
			get { return typeName; }
		}

		private static string ValueOf(FastRow row, string column)
		{
			if (row == null || row.Table == null || !row.Table.Columns.Contains(column))
				return null;
			object value = row[column];
			return value == null || value == DBNull.Value ? null : value.ToString().Trim();
		}

		private string[] CreateParameters
		{
			get { return createParams.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries); }
		}

		/// <summary>A length modifier, e.g. VARCHAR(n): CREATE_PARAMS names a length.</summary>
		public virtual bool RequiresLengthModifier()
		{
			return createParams.Contains("length");
		}

		/// <summary>A precision modifier, e.g. DECIMAL(p[, s]) or TIMESTAMP(p).</summary>
		public virtual bool RequiresPrecisionModifier()
		{
			return createParams.Contains("precision");
		}

		/// <summary>A second precision (interval types): two precisions in CREATE_PARAMS.</summary>
		public virtual bool RequiresSecondaryPrecisionModifier()
		{
			int count = 0;
			foreach (string p in CreateParameters)
				if (p.Contains("precision"))
					count++;
			return count > 1;
		}

		public virtual bool RequiresScaleModifier()
		{
			return createParams.Contains("scale");
		}

		/// <summary>Whether a column of the type may be in a primary key.</summary>
		public virtual bool PrimaryKeyAvailable
		{
			get { return true; }
		}

		public int ImageIndex
		{
			get { return 121; }
		}

		public int SelectedImageIndex
		{
			get { return ImageIndex; }
		}

		public int StateImageIndex
		{
			get { return -1; }
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
