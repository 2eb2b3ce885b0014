/*
 * Holds one routine parameter's catalog details, which SubroutineParamsTrl.CreateTrl fills from a
 * result row. From these it derives a DDL-style type string, whether literal values need quotes in
 * SQL, and an ADO.NET ParameterDirection. Length and scale only shape the text for SYSIBM built-in
 * types; any other type is printed as a qualified schema.name.
 */
using System;
using System.Data;

using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.Subroutine
{
	public sealed class SubroutineParameterTrl : BaseTrl, ITrlDatatype, ITrlComment
	{
		public SubroutineParameterTrl(string trl, IConnection conn) : base(trl, conn)
		{
		}

		private int length;
		private short scale;
		private string parmType = string.Empty; // DB2ZOS: paramter type B, P or O
		private string dtSchema = string.Empty;
		private string dtName = string.Empty;
		private string sourceType = string.Empty;
		private string parmDefault = string.Empty;
		private string comment = string.Empty;
		public string ParmType
		{
			get { return parmType; }
			set { parmType = value; }
		}
		public string DTSchema
		{
			get { return dtSchema; }
			// Only trailing whitespace is removed, and a null value throws at TrimEnd.
			set
			{
				// A parameter could be columnName from TableName by DB2 V8 NFM, e.g. INSERT_RTS_IN.ITEM_0001 FROM T1
				// We do not want to cut off trailing dots, or we'll break this functionality.
				dtSchema = value.TrimEnd();
			}
		}

		public string DTName
		{
			get { return dtName; }
			set { dtName = value; }
		}

		public string SourceType
		{
			get { return sourceType; }
			set { sourceType = value; }
		}

		public int Length
		{
			get { return length; }
			set { length = value; }
		}

		public short Scale
		{
			get { return scale; }
			set { scale = value; }
		}

		public string Default
		{
			get { return parmDefault; }
			set { parmDefault = value; }
		}
		#region ITrlDatatype members
		public string Comment
		{
			get { return comment; }
			set { comment = value; }
		}

		/// <summary>
		/// Examples for SYSIBM types: VARCHAR with length 30 gives "VARCHAR(30)", and DECIMAL 9,2
		/// gives "DECIMAL(9, 2)". TIMESTAMP with scale 12 gives "TIMESTAMP(12)", while scale 0 or 6
		/// gives plain "TIMESTAMP". DECFLOAT with length 8 gives "DECFLOAT(16)" and with length 16
		/// gives "DECFLOAT(34)".
		/// </summary>
		public string Datatype
		{
			get
			{
				if (dtSchema == "SYSIBM")
				{
					if (dtName.StartsWith("VAR")
						|| dtName.StartsWith("LONG")
						|| dtName.StartsWith("CHAR")
						|| dtName.StartsWith("BIN")
						|| dtName.EndsWith("LOB"))
						return dtName + "(" + length + ")";
					else if (dtName == "DECIMAL")
						return dtName + "(" + length + ", " + scale + ")";
					else if (dtName == "TIMESTAMP" && scale.ToString() != "0" && scale.ToString() != "6")
						return dtName + "(" + scale + ")";
					else if (dtName == "DECFLOAT")
					{
						// length is already an int, so the TryParse of its text always succeeds
						// and gives back length.
						int storedLength = 0;
						int.TryParse(length.ToString(), out storedLength);
						if (storedLength <= 8)
							return dtName + "(16)";
						else
							return dtName + "(34)";
					}
					else
						return dtName;
				}
				else
				{
					// Each part is double-quoted on its own, only when the connection scheme says
					// that part needs quoting.
					string s = (Connection.Scheme.NeedsQuoteInSql(Connection, this.dtSchema) ? DB2TrlParser.DoubleQuote(this.dtSchema) : this.dtSchema) + "."
						+ (Connection.Scheme.NeedsQuoteInSql(Connection, this.dtName) ? DB2TrlParser.DoubleQuote(this.dtName) : this.dtName);
					return s;
				}
			}
		}

		/// <summary>
		/// For built-in types the type name decides; for user types the stored SourceType decides.
		/// An empty type, such as a user type with no SourceType set, gives false, the listed
		/// numeric types give false, and every other type gives true.
		/// </summary>
		public bool QuoteInSql
		{
			get
			{
				string type;
				if (dtSchema == "SYSIBM")
				{
					type = dtName;
				}
				else
				{
					type = sourceType;
				}

				if (string.IsNullOrEmpty(type))
					return false;

				switch (type)
				{
					case "BIGINT":
					case "DECIMAL":
					case "DECFLOAT":
					case "DOUBLE":
					case "FLOAT":
					case "INTEGER":
					case "NUMERIC":
					case "REAL":
					case "SMALLINT":
						return false;
					default:
						return true;
				}
			}
		}
		#endregion

		/// <summary>
		/// The stored ParmType is compared with the three DB2Captions values; any other value,
		/// including the empty default, maps to ReturnValue.
		/// </summary>
		public ParameterDirection Direction
		{
			get
			{
				if (parmType == DB2.DB.DB2Captions.InputOutput)
					return ParameterDirection.InputOutput;
				else if (parmType == DB2.DB.DB2Captions.Input)
					return ParameterDirection.Input;
				else if (parmType == DB2.DB.DB2Captions.Output)
					return ParameterDirection.Output;
				else
					return ParameterDirection.ReturnValue;
			}
		}
	}
}
