/*
 * Holds one column's name and data type, both fixed by the constructor, and an upper bound that
 * callers may assign later; all three are stored as strings.
 */
namespace Quest.Toad.Oracle.Doe.Partitions
{
    #region AttrParedDownColumn Class

    public sealed class AttrParedDownColumn
    {
        public AttrParedDownColumn(string columnName, string dataType)
        {
            _columnName = columnName;
            _dataType   = dataType;
            return;
        }

        public string ColumnName
        {
            get
            {
                return _columnName;
            }
        }
        public string DataType
        {
            get
            {
                return _dataType;
            }
        }
        /// <summary>
        /// The constructor never sets this value, so it stays an empty string until a caller
        /// assigns it; the bound is kept as text and is not checked or parsed.
        /// </summary>
        public string UpperBound
        {
            get
            {
                return _upperBound;
            }
            set
            {
                _upperBound = value;
            }
        }
        private string _columnName = "";
        private string _dataType   = "";
        private string _upperBound = "";
    }

    #endregion
}
