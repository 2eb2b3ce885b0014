using System;
using System.Data;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.SAPHana.Trl.SAPHana.Datatype;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Column
{
    /// <summary>
    /// Trl for SAP HANA Table or View Column
    /// </summary>
    public sealed class ColumnTrl : BaseTrl, ITrlColumn, ITrlDatatype, ITrlImages, ITrlComment
    {
        ParameterDirection _direction;
        private ColumnData _columnData;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="schema"></param>
        /// <param name="tableName"></param>
        /// <param name="owner"></param>
        /// <param name="columnName"></param>
        /// <param name="columnData"></param>
        /// <param name="conn"></param>
        public ColumnTrl(string schema, string tableName, string owner, string columnName, object columnData, IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(ColumnTrl), schema, tableName, owner, columnName, null, columnData, conn), conn)
        {
            // The description is fixed English text and is not passed through Global.GetString.
            Description = string.Format("Column {0}", columnName);
            _direction = ParameterDirection.Input;

            if (columnData != null)
            {
                // A non-null columnData must be a ColumnData, or the cast throws. When it is null,
                // most members below throw on access.
                _columnData = (ColumnData)columnData;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parentObject"></param>
        /// <param name="schema"></param>
        /// <param name="tableName"></param>
        /// <param name="owner"></param>
        /// <param name="columnName"></param>
        /// <param name="columnData"></param>
        /// <param name="conn"></param>
        public ColumnTrl(ITrl parentObject, string schema, string tableName, string owner, string columnName, object columnData, IConnection conn) :
            this(schema, tableName, owner, columnName, columnData, conn)
        {
            ParentObject = parentObject;
        }

        public string RawDatatype
        {
            get { return _columnData.Datatype; }
        }

        /// <summary>
        /// Property telling which datatype the column has.
        /// </summary>
        public string Datatype
        {
            // Gives Type(p, s) only when both precision and scale exist, else Type(length) for
            // variable-length types, else the bare type. For example, NVARCHAR of length 50 gives
            // NVARCHAR(50).
            get
            {
                if (_columnData.Precision.HasValue)
                {
                    if (_columnData.Scale.HasValue)
                    {
                        return _columnData.Datatype + "(" + _columnData.Precision + ", " + _columnData.Scale + ")";
                    }
                }

                if (_columnData.Variable)
                {
                    return _columnData.Datatype + "(" + _columnData.Length + ")";
                }

                return _columnData.Datatype;
            }
        }

        /// <summary>
        /// Property telling wether the column is identity or not.
        /// </summary>
        public bool Identity
        {
            get { return _columnData.Identity; }
        }

        /// <summary>
        /// Length of column
        /// </summary>
        public int Length
        {
            get { return _columnData.Length; }
        }

        public int? Precision
        {
            get { return _columnData.Precision; }
        }

        public int? Scale
	    {
            get { return _columnData.Scale; }
	    }

        public int ColumnID 
        { 
            get {return _columnData.ColumnID;} 
        }

        public bool IsUserType { get; set; }

        public bool QuoteInSql
        {
            get { return DataTypeTrl.TypeNeedsToBeQuoted(_columnData.Datatype); }
        }
        
        /// <summary>
        /// Determines the direction of the param
        /// </summary>
        public ParameterDirection Direction
        {
            get { return _direction; }
            set { _direction = value; }
        }

        public int ImageIndex
        {
            get { return 157; }
        }

        public int SelectedImageIndex
        {
            get { return ImageIndex; }
        }

        public int StateImageIndex
        {
            get { return -1; }
        }

        /// <summary>
        /// Whether the column can be null
        /// </summary>
        public bool AllowNulls
        {
            get { return _columnData.AllowNull; }
        }

        public bool PrimaryKey
        {
            get { return _columnData.PartOfPK; }
        }

        public ITrl ParentObject { get; private set; }

        public object DefaultValue
        {
            get
            {
                // If column type starts with the word date, 
                // then default value needs to be formatted 
                // according english culture settings MM/dd/yyyy hh:mm:ss for columns
                // such as date, datetime, smalldatetime, etc.
                if (Datatype.StartsWith("date"))
                {
                    if (_columnData.DefaultValue != null && !string.IsNullOrEmpty(_columnData.DefaultValue.ToString()))
                    {
                        var defStrVal = _columnData.DefaultValue.ToString();
                        // Takes the first quoted run of digits, colons, slashes, dashes or spaces.
                        // For example, '2001-02-03 04:05:06' parses and is reformatted with a
                        // 12-hour hh.
                        var reg = new System.Text.RegularExpressions.Regex("'((\\d|:|/|-| )+)'");
                        var matches = reg.Matches(defStrVal);

                        if (matches.Count >= 1)
                            defStrVal = matches[0].Value;

                        try
                        {
                            var defDateVal = Convert.ToDateTime(defStrVal.Replace("'", ""));
                            return defDateVal.ToString("MM/dd/yyyy hh:mm:ss");
                        }
                        catch
                        {
                            // If the value cannot be parsed, the stored default is returned
                            // unchanged.
                            return _columnData.DefaultValue;
                        }
                    }
                    return string.Empty;
                }

                // If column type doesn't start with the word date, 
                // then the default value is returned without quotes.
                var defaultVal = null as string;
                // Strips every single quote, including quotes inside the value. A null default
                // stays null.
                if (_columnData.DefaultValue != null) defaultVal = _columnData.DefaultValue.ToString().Replace("'", "");
                return defaultVal;                
            }
        }

        public DefaultValueTypes DefaultValueType
        {
            get { return _columnData.DefaultValueType; }
        }

        /// <summary>
        /// The unaltered default, unlike DefaultValue, which reformats or strips quotes.
        /// </summary>
        public object DefaultValueForGetScript
        {
            get { return _columnData.DefaultValue; }
        }

        public string BindDefaultName
        {
            get { return _columnData.BindDefaultName; }
        }

        public object Check
        {
            get { return _columnData.CheckConstraint; }
        }

        public bool ReadOnly
        {
            get { return false; }
        }

        public string[] Categories
        {
            get { return null; }
        }

        public string Comment
        {
            get { return _columnData.Comment; }
        }
    }
}
