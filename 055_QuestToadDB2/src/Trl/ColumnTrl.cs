using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Session;
using Quest.Toad.DB2.Common;
using Quest.Toad.Util.VDT;

using DorleRia.Schema.Common.PlInterfaces;

namespace Quest.Toad.DB2.Trl
{
    /// <summary>
    /// Represents a single table column
    /// </summary>
	
	public sealed class ColumnTrl : BaseTrl, ITrlColumn, ITrlDatatype, ITrlImages, ITrlComment, ITrlDatatypeTemplatable
	{
        /// <summary>
        /// Comment of the column
        /// </summary>
		private readonly string comment;

        /// <summary>
        /// Datatype of the column
        /// </summary>
		private readonly string _datatype;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="conn">The connection used to create this object</param>
        /// <param name="trl">Path to the trl</param>
        /// <param name="comment">Comment of the column</param>
        /// <param name="description">Description of the column</param>
        /// <param name="datatype">Datatype of the column</param>
        /// <param name="primaryKey">Flag signalling if the column is primary key or not</param>
		public ColumnTrl(string trl, string comment, string datatype, IConnection conn, string description, bool primaryKey) : base(trl, conn)
		{
			// Only this constructor sets comment and datatype; the two-argument constructor leaves
			// them null, so Datatype is null there and QuoteInSql then returns false.
			this.comment = comment;
			this._datatype = datatype;
            this.Description = description;
            this.PrimaryKey = primaryKey;
			// by default no value - it allows generation a default value
			bIdentity = false;
			bGenerated = false;
		}


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="trl">Path to the trl</param>
        /// <param name="conn">The connection used to create this object</param>
        public ColumnTrl(string trl, IConnection conn) : base(trl, conn)
        {
        }

        #region ITrlColumn Members

        /// <summary>
        /// Comment of the column
        /// </summary>
		public string Comment
		{
			get { return comment; }
		}

        /// <summary>
        /// Datatype of the column
        /// </summary>
		public string Datatype
		{
			get { return _datatype; }
		}

        public bool QuoteInSql
        {
            get
            {
                return QuoteInSqlDataType(Datatype);
            }
        }
        /// <summary>
        /// A null datatype is treated as unquoted rather than throwing, since BaseDatatype would
        /// fail on a null string.
        /// </summary>
        private bool QuoteInSqlDataType(string dataType)
        {
            if (dataType == null)
            {
                return false;
            }

            // Resolving through BaseDatatype first means a distinct type is judged by its source
            // type, e.g. a distinct type over varchar is quoted like varchar.
            string baseType = BaseDatatype(dataType);

            // Get rid of any user defined datatype params like (#, #)
            int position = baseType.IndexOf("(");
            if (position != -1)
            {
                baseType = baseType.Substring(0, position);
            }

            // Get rid of any qualifier (schema name)
            position = baseType.IndexOf(".");
            if (position != -1)
            {
                baseType = baseType.Substring(position + 1);
            }

            // The names are compared in lower case because BaseDatatype lowercases its input;
            // TrimEnd drops trailing blanks left over from fixed-width catalog names.
            switch (baseType.TrimEnd())
            {
                case "char":
                case "character":
                case "varchar":
                case "long varchar":
                    // Date and time literals need quotes in DB2 SQL just like character strings.
                    return true;
                case "time":
                case "timestamp":
                case "date":
                    return true;
                default:
                    return false;
            }
        }

        public string ValueTemplate
        {
            get
            {
                return GetValueTemplate(Datatype, Name);
            }
        }

        /// <summary>
        /// Builds a placeholder literal for one value, e.g. a varchar column named id gives
        /// 'ID_VALUE' and an integer column gives ID_VALUE without quotes.
        /// </summary>
        private string GetValueTemplate(string dataType, string attributeName)
        {
            // Name must not be null here, or ToUpperInvariant throws.
            attributeName = attributeName.ToUpperInvariant();

            // DataType Schema
            string dataTypeSchema;

            // base datatype used to get schema, get rid of any #, #
            string baseDataType;
            int position = dataType.IndexOf(".");
            if (position != -1)
            {
                // Only the first dot is used to split the type; quotes and backslashes are trimmed
                // so the names match the catalog values passed to the lookup.
                dataTypeSchema = dataType.Substring(0, dataType.IndexOf('.')).Trim(new char[] { '\\', '"' });
                baseDataType = dataType.Substring(dataType.IndexOf('.') + 1, dataType.Length - dataType.IndexOf('.') - 1).Trim(new char[] { '\\', '"' });
            }
            else
            {
                baseDataType = dataType;

                // The precision is stripped only when there is no schema; a qualified type keeps
                // any "(...)" suffix in baseDataType.
                position = dataType.IndexOf("(");
                if (position != -1)
                {
                    baseDataType = dataType.Substring(0, position);
                }

                // An unqualified type is assumed to be built in, so it is looked up under the
                // SYSIBM schema.
                dataTypeSchema = "SYSIBM";
            }

            // This runs one catalog query per call, and one more for each nested attribute of a
            // structured type.
            DataTypeInd typeInd = this.GetDataTypeMetaType(dataTypeSchema, baseDataType);

            System.Text.StringBuilder template = new System.Text.StringBuilder();
            if (typeInd == DataTypeInd.Structured)
            {
                template.Append(this.GetStructuredTypeValueTemplate(dataTypeSchema, baseDataType));
            }
            else
            {
                // detect if value needs to be quoted.
                template.Append((QuoteInSqlDataType(baseDataType) ? "'" : "") + attributeName + "_VALUE" + (QuoteInSqlDataType(baseDataType) ? "'" : ""));
            }

            return template.ToString();

        }

        /// <summary>
        /// Produces a constructor chain such as S.T()..A(A_VALUE)..B('B_VALUE'), recursing for each
        /// attribute so that nested structured types expand in turn.
        /// </summary>
        private string GetStructuredTypeValueTemplate(string dataTypeSchema, string dataTypeName)
        {
            Quest.Toad.Trl.TrlParser trlParser = new Quest.Toad.Trl.TrlParser(this.Location);
            System.Text.StringBuilder template = new System.Text.StringBuilder();
            Quest.Toad.DB2.Trl.StructuredType.StructuredTypeAttributeTrl attrTrl = new Quest.Toad.DB2.Trl.StructuredType.StructuredTypeAttributeTrl(trlParser.BaseTrl + "/STRUCTUREDTYPE/" + dataTypeSchema + "/" + dataTypeName + "/ATTRIBUTE",
                    this.Connection);

            template.Append(dataTypeSchema + "." + dataTypeName + "()");

            // The columns are read by position: 0 is the attribute name, 1 the type schema and 2
            // the type name.
            Quest.FastData.FastTable datatypeAttrs = (Quest.FastData.FastTable)attrTrl.Data;
            foreach (Quest.FastData.FastRow datatypeAttr in datatypeAttrs)
            {
                template.Append(".." + datatypeAttr[0] + "(");
                template.Append(this.GetValueTemplate(datatypeAttr[1] + "." + datatypeAttr[2], datatypeAttr[0].ToString()));
                template.Append(")");
            }

            return template.ToString();
        }

        private DataTypeInd GetDataTypeMetaType(string dataTypeSchema, string dataTypeName)
        {
            ScriptEngine engine = new ScriptEngine(this.Connection);
            CommandResult result = engine.ExecuteStatement(@"
                    SELECT dt.TYPENAME, dt.TYPESCHEMA, dt.METATYPE
                    FROM SYSCAT.DATATYPES dt
                    WHERE (dt.TYPESCHEMA,dt.TYPENAME)= ( ? , ? )
                    for fetch only with ur",
                dataTypeSchema, dataTypeName);

            // A missing or non-table result, an unknown type, or any metatype other than "R" all
            // fall back to BuiltinType, so the caller emits a plain value template.
            if (result != null && (result.Result is Quest.FastData.FastTable))
            {
                Quest.FastData.FastTable datatypes = result.Result as Quest.FastData.FastTable;

                if (datatypes.Rows.Count == 0)
                {
                    return DataTypeInd.SYSTYPE;
                }

                // METATYPE "R" marks a user-defined structured type in SYSCAT.DATATYPES.
                string metaType = datatypes.Rows[0][2].ToString();
                if (metaType == "R")
                {
                    return DataTypeInd.Structured;
                }
                else
                {
                    return DataTypeInd.SYSTYPE;
                }
            }

            return DataTypeInd.SYSTYPE;
        }

        /// <summary>
        /// Direction of the column - always ReturnValue
        /// </summary>
		public ParameterDirection Direction
		{
			get { return ParameterDirection.ReturnValue; }
		}

        /// <summary>
        /// Return the base datatype
        /// </summary>
        /// <param name="datatype">The datatype</param>
        /// <returns>Base datatype exposed</returns>
        private string BaseDatatype(string datatype)
        {
            // The result is lower case on every path, which QuoteInSqlDataType relies on for its
            // switch.
            datatype = datatype.ToLowerInvariant();

            TrlParser trl = new TrlParser(this.Location);

            // If datatype name starts with the schema name, get rid of schema name
            if (datatype.StartsWith(trl.Schema.ToLowerInvariant()))
            {
                datatype = datatype.Remove(0, datatype.IndexOf(".") + 1);
            }
		
            // search for distinct type
            TrlScheme schema = TrlScheme.SchemeHandler(TrlParser.GetScheme(this.Location));
            // The cast assumes the scheme handler returns a DistinctTypeListTrl for this location;
            // anything else throws InvalidCastException.
            DistinctType.DistinctTypeListTrl distinctTypeList =
                (DistinctType.DistinctTypeListTrl)schema.ImplementTrl(trl.BaseTrl + "/DISTINCTTYPE/" + TrlParser.Encode(trl.Schema), Connection);

            TrlCollection listTrl = distinctTypeList.GetTrls();

			foreach (DistinctType.DistinctTypeTrl distinct in listTrl)
			{
				trl = new TrlParser(distinct.Location);

                // Only the first matching distinct type is used, and the loop returns its resolved
                // source type at once.
                if (String.Compare(datatype, trl.DatabaseObject, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
				{
					object sqlDataType = ((CachedTrl)((BaseSqlTrl)distinct.GetTrls()[0])).Data;

					if (sqlDataType is Quest.FastData.FastTable)
					{
                        // The source-type column is SOURCENAME on DB2 for LUW and SOURCETYPE on
                        // z/OS; any other connection type keeps the unresolved name.
                        if (distinct.Connection.Type == "DB2")
                        {
                            datatype = ((Quest.FastData.FastTable)sqlDataType).Rows[0]["SOURCENAME"].ToString();
                        }
                        else if (distinct.Connection.Type == "DB2ZOS")
                        {
                            datatype = ((Quest.FastData.FastTable)sqlDataType).Rows[0]["SOURCETYPE"].ToString();
                        }
					}
					else
					{
						// A result that is not a FastTable must be a DataTable with the source
						// type in its fourth column, or the cast fails.
						DataTable sqlDataTable = (DataTable)sqlDataType;
						datatype = (string)sqlDataTable.Rows[0][3];
					}


                    return datatype.ToLowerInvariant();
				}
			}

			return datatype;
        }

        /// <summary>
        /// Gets the index of the image
        /// </summary>
		public int ImageIndex
		{
			get { return 157; }
		}

        /// <summary>
        /// Gets the index of the selected image
        /// </summary>
		public int SelectedImageIndex
		{
			get { return ImageIndex; }	// no difference
		}

        /// <summary>
        /// Gets the index of the state image
        /// </summary>
		public int StateImageIndex
		{
			get { return -1; }	// no state
		}

        #endregion

        /// <summary>
        /// Sets the column as NOT allowing nulls - USED BY PLUGIN
        /// </summary>
		public void SetNotAllowNulls()
		{
			allowNulls = false;
		}
		
        /// <summary>
        /// Sets the column as containing an identity value - USED BY PLUGIN
        /// </summary>
		public void SetIdentity()
		{
			bIdentity = true;
		}

        /// <summary>
        /// Gets if allowing nulls
        /// </summary>
		public bool AllowNulls
		{
			get { return allowNulls; }
		}

        /// <summary>
        /// Flag signalling if the column is primary key or not
        /// </summary>
		public bool PrimaryKey
		{
			get; set;
		}

        /// <summary>
        /// Gets the default value of the column
        /// </summary>
        public object DefaultValue
        {
            get
            {
                // An identity column supplies a value object fetched after insert rather than a
                // literal default.
                if (bIdentity)
                {
                    return new IdentityGenerated();
                }

                return null;
            }
        }

        /// <summary>
        /// Flag set if data cannot be entered
        /// </summary>
        public bool ReadOnly
        {
            // Identity and generated columns are both read only, because the server supplies their
            // values.
            get { return bIdentity || bGenerated; }
        }

        /// <summary>
        /// Gets the categories this column belongs to
        /// </summary>
        public string[] Categories
        {
            get { return null; }
        }

        /// <summary>
        /// Gets the name of the column
        /// </summary>
        public override string Name
		{
			get
			{
                // An explicitly set name takes precedence; next comes the decoded second extra
                // segment of the TRL, and only then the base name.
                if (name != null)
                {
                    return name;
                }

                if (Parser.Extra != null && Parser.Extra.Length > 1 && !string.IsNullOrEmpty(Parser.Extra[1]))
                {
                    return TrlParser.Decode(Parser.Extra[1]);
                }

                return base.Name;
			}
            set
            {
                // The name is stored locally as well, because the getter reads the local field
                // first.
                name = value;
                base.Name = value;
            }
		}

        /// <summary>
        /// Gets the value generated by the server
        /// </summary>
		public bool Generated
		{
			get { return bGenerated; }
			set { bGenerated = value; }
		}

		private bool bIdentity;
		// whether the column is always generated by the server: identity, computed, row-change-timestamp, row-begin, row-end
		private bool bGenerated;
		private string name;
		private bool allowNulls = true;

        /// <summary>
        /// Class used to generate a the value of a identitity
        /// </summary>
        private class IdentityGenerated : IGeneratedValue
        {
            /// <summary>
            /// Generates the value of a identitity
            /// </summary>
            /// <param name="connection">The connection that created this value</param>
            /// <param name="dbConnection">The database connection that created this value</param>
            /// <param name="postedRow">The row for which the value is generated</param>
            /// <returns>Value of the identitity</returns>
			public object ActualValue(IConnection connection, IDbConnection dbConnection, Quest.FastData.IFastRow postedRow)
            {
                try
                {
                    // IDENTITY_VAL_LOCAL returns the last identity value assigned on this
                    // connection, so this must run on the same dbConnection that did the insert,
                    // and before any other insert.
                    using (IDataReader reader = connection.Query(dbConnection, "SELECT IDENTITY_VAL_LOCAL() FROM SYSIBM.SYSDUMMY1"))
                    {
                        if (reader.Read())
                        {
                            return reader.GetValue(0);
                        }
                    }
                }
                catch
                {
                }

                return null;
            }
        }
    }
}
