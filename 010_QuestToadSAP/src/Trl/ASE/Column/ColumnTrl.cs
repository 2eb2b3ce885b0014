/*
 * Wraps one ColumnData built by ColumnListTrl.CreateColumnTrl and exposes its fields as column
 * properties. A few properties compute their results. Datatype adds "(precision, scale)" or
 * "(length)", and DefaultValue strips quotes or reformats date defaults. QuoteInSql decides from
 * the base type whether values need quoting. The user-defined type lookups build a fresh
 * UserDefinedDatatypeListTrl on every read. Most properties read _columnData, so they need a
 * ColumnData passed to the constructor.
 */
using System;
using System.Data;
using Quest.Toad;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.SAP.Trl.ASE.UDDT;
using Quest.Toad.SAP.Doe.ASE.Table;


namespace Quest.Toad.SAP.Trl.ASE.Column
{
  public sealed class ColumnTrl : BaseTrl, ITrlColumn, ITrlDatatype, ITrlImages
  {
    private ParameterDirection _direction;
    private ColumnData _columnData;

    /// <summary>
    /// columnData is cast to ColumnData, so another type throws here. Direction starts as Input.
    /// </summary>
    public ColumnTrl(string database, string tableName, string owner, string columnName, object columnData, IConnection conn):
      base(TrlStrings.CreateNewStringTrl(typeof(ColumnTrl), database, tableName, owner, columnName, null, columnData, conn), conn)
    {
      this.Description = string.Format("Column {0}", columnName);
      this._direction = ParameterDirection.Input;
      if(columnData != null)
      {
        _columnData = (ColumnData)columnData;
      }
    }

    public string RawDatatype
    {
      get { return this._columnData.Datatype; }
    }

    /// <summary>
    /// Matches user-defined types in the schema by name only, and builds the list and calls GetTrls
    /// on every read.
    /// </summary>
    public bool IsUserDefindedtype
    {
      get
      {
        UserDefinedDatatypeListTrl trl = new UserDefinedDatatypeListTrl(base.Parser.Schema, Connection);
        ITrl dt = trl.GetTrls().Find(param => param.Name == RawDatatype);
        if(dt != null)
        {
          return true;
        }
        return false;
      }      
    }

    public string UserDefindedDatatype
    {
      get
      {
        UserDefinedDatatypeListTrl trl = new UserDefinedDatatypeListTrl(base.Parser.Schema, Connection);
        // Unlike IsUserDefindedtype, this also requires the type's Extra[0] to equal this column's
        // Extra[0]. It returns that type's BaseType, or an empty string when none matches.
        ITrl dt = trl.GetTrls().Find(param => param.Name == RawDatatype && param.Parser.Extra[0] == base.Parser.Extra[0]);
        if (dt != null)
        {
          return ((UserDefinedDatatypeTrl)dt).BaseType;
        }
        return string.Empty;
      }            
    }

    public string Datatype
    {
      get
      {
        
        // With both precision and scale set, "numeric" becomes "numeric(10, 2)". With only
        // precision, the Variable check follows, so "varchar" with length 30 gives "varchar(30)".
        // Otherwise the bare type name is returned.
        if(this._columnData.Precision != null)
        {
          if (this._columnData.Scale != null)
          {
            return this._columnData.Datatype + "(" + this._columnData.Precision + ", " + this._columnData.Scale + ")";
          }
        }
        if (this._columnData.Variable)
        {
          return this._columnData.Datatype + "(" + this._columnData.Length + ")";
        }
        return this._columnData.Datatype;
      }
    }

    public bool Identity
    {
      get { return this._columnData.Identity; }
    }

    public int Length
    {
      get { return this._columnData.Length; }
    }

    public int? Precision
    {
      get { return this._columnData.Precision; }
    }

    public int? Scale
    {
      get { return this._columnData.Scale; }
    }

    public int ColumnID
    {
      get { return this._columnData.ColumnID; }
    }

    public bool IseEncrypted
    {
      get { return _columnData.isEncrypted; }
    }

    public string EncryptDB
    {
      get { return _columnData.EncryptDB; }
    }

    public bool IsEncryptedOrCompressed
    {
      get { return _columnData.IsEncryptedOrCompressed; }
      set
      {
        _columnData.IsEncryptedOrCompressed = value;
      }
    }

    public string EncryptionKey
    {
      get { return _columnData.EncryptionKey; }
      set
      {
        _columnData.EncryptionKey = value;
      }
    }

    public string EKUser
    {
      get { return _columnData.EKUser; }
      set
      {
        _columnData.EKUser = value;
      }
    }

    /// <summary>
    /// Not backed by ColumnData; it is false unless a caller sets it.
    /// </summary>
    public bool IsUserType
    {
      get;
      set;
    }

    public bool Compressed
    {
      get
      {
        return _columnData.Compressed;
      }
    }

    public LOBCompressionColumnEnum LobCompressionLevel
    {
      get
      {
        return _columnData.LobCompressionLevel;
      }
    }

		public bool IsLOBDatatype
		{
			get
			{
				return _columnData.IsLOBDatatype;
			}
		}

		/// <summary>
		/// User-defined types are judged by their base type. The name is lowercased and cut at "(",
		/// so "varchar(20)" gives "varchar" and true, while "int" gives false. A user type with no
		/// match gives "" and false.
		/// </summary>
		public bool QuoteInSql
    {
      get
      {
				string dataytpe = string.Empty;
				if (_columnData.IsUserDataype)
				{
					dataytpe = UserDefindedDatatype.ToLower();
				}
				else
				{
					dataytpe = _columnData.Datatype.ToLower();
				}

				int startIndex = dataytpe.IndexOf("(");
				if(startIndex != -1)
				{
					dataytpe = dataytpe.Substring(0, startIndex);
				}
				switch (dataytpe)
				{
					case "char":
					case "varchar":
					case "unichar":
					case "univarchar":
					case "nchar":
					case "nvarchar":
					case "string":
					case "text":
					case "unitext":
					case "longsysname":
					case "sysname":
					case "timestamp":
					case "date":
					case "time":
					case "datetime":
					case "smalldatetime":
					case "bigdatetime":
					case "bigtime":
					case "enum":
						return true;
				}
        return false;
      }
    }

    public ParameterDirection Direction
    {
      get { return this._direction; }
      set { this._direction = value; }
    }

    /// <summary>
    /// Fixed image index 157 for both normal and selected states, and -1 for the state image.
    /// </summary>
    public int ImageIndex
    {
      get { return 157; }
    }

    public int SelectedImageIndex
    {
      get { return this.ImageIndex; }
    }

    public int StateImageIndex
    {
      get { return -1; }
    }

    public bool AllowNulls
    {
      get
      {
        return this._columnData.AllowNull;
      }
    }

    public bool PrimaryKey
    {
      get
      {
        return this._columnData.PartOfPK;
      }
    }

    public object DefaultValue
    {
      get 
      {
        // The test is case-sensitive on the composed type name. "date" and "datetime" take the
        // date path, but "smalldatetime" and "time" do not. Other types have every single quote
        // removed, so "'abc'" becomes "abc" and null stays null.
        if (this.Datatype.StartsWith("date") == false)
        {
          string bakup = null;
          if (this._columnData.DefaultValue != null)
          {
            bakup = this._columnData.DefaultValue.ToString().Replace("'", "");
          }
          return bakup;
        }
        else
        {
          if (this._columnData.DefaultValue != null && !string.IsNullOrEmpty(this._columnData.DefaultValue.ToString()))
          {
            string bakup = this._columnData.DefaultValue.ToString();
            // Keeps the first quoted run of digits, ':', '/', '-' and spaces. "'2020-01-31
            // 13:45:00'" becomes "01/31/2020 13:45:00", on a 24-hour clock.
            System.Text.RegularExpressions.Regex chk_ = new System.Text.RegularExpressions.Regex("'((\\d|:|/|-| )+)'");
            System.Text.RegularExpressions.MatchCollection matches_ = chk_.Matches(bakup);
            // The first match keeps its quotes, and they are stripped before parsing.
            // Convert.ToDateTime uses the current culture. If parsing fails, the stored default
            // comes back unchanged, and an empty default gives string.Empty.
            if (matches_.Count >= 1)
            {
              bakup = matches_[0].Value;
            }
            DateTime dt;
            try
            {
              dt = Convert.ToDateTime(bakup.Replace("'", ""));
              return dt.ToString("MM/dd/yyyy HH:mm:ss");
            }
            catch
            {
              return this._columnData.DefaultValue;
            }
          }
          else
          {
            return string.Empty;
          }
        }
      }
    }

    public DefaultValueTypes DefaultValueType
    {
      get { return this._columnData.DefaultValueType; }
    }

    /// <summary>
    /// Returns the stored default as it is, without removing quotes or reformatting dates.
    /// </summary>
    public object DefaultValueForGetScript
    {
      get
      {
        return this._columnData.DefaultValue;
      }
    }

    public string BindDefaultName
    {
      get { return this._columnData.BindDefaultName; }
    }

    public object Check
    {
      get { return this._columnData.CheckConstraint; }
    }
    
    /// <summary>
    /// Columns are never read-only here, and Categories is always null.
    /// </summary>
    public bool ReadOnly
		{
			get { return false; }
		}

		public string[] Categories
		{
			get { return null; }
		}
  }
}
