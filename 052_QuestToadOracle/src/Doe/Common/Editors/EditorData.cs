/*
 * Mutable holder passed as a property value to the drop-down editors. ValuesList carries the
 * choices, ObjectValue the current or picked value, and ToStringValue the text that ToString
 * returns and a list box therefore shows. The data table, BanEdit, the titles and the temp table
 * and schema names are plain storage that the editors here do not read.
 */
namespace Quest.Toad.Oracle.Doe.Common.Editors
{
    public sealed class EditorData
    {
        /// <summary>
        /// Null by default; DropDownEditor treats a null list the same as an empty one.
        /// </summary>
        private System.Collections.ArrayList _valuesList;
        private System.Data.DataTable _dt;
        private bool _banEdit;
        // ObjectValue allows to have enum type value or Oracle.DataAccess.Types.OracleTimeStampTZ
        private object _objectValue = "";
        private string _toStringValue = "";
        private string _title1 = "";
        private string _title2 = "";
        private string _commonTitle = "";

        private string _tempValueTableName = "";
        private string _tempValueSchemaName = "";


        public EditorData() { }
        /// <summary>
        /// Sets only the display text; ObjectValue keeps its default of "".
        /// </summary>
        public EditorData(string toStringValue)
        {
            _toStringValue = toStringValue;
        }

        public System.Collections.ArrayList ValuesList
        {
            get
            {
                return _valuesList;
            }
            set
            {
                _valuesList = value;
            }
        }

        /// <summary>
        /// Starts as "" rather than null. DropDownEditor treats a blank value as nothing to show
        /// unless choices are given.
        /// </summary>
        public object ObjectValue
        {
            get
            {
                return _objectValue;
            }
            set
            {
                _objectValue = value;
            }
        }

        public System.Data.DataTable DataSource
        {
            get
            {
                return _dt;
            }
            set
            {
                _dt = value;
            }
        }

        public string ToStringValue
        {
            get
            {
                return _toStringValue;
            }
            set
            {
                _toStringValue = value;
            }
        }

        public bool BanEdit
        {
            get
            {
                return _banEdit;
            }
            set
            {
                _banEdit = value;
            }
        }

        public string Title1
        {
            get
            {
                return _title1;
            }
            set
            {
                _title1 = value;
            }
        }

        public string Title2
        {
            get
            {
                return _title2;
            }
            set
            {
                _title2 = value;
            }
        }

        public string CommonTitle
        {
            get
            {
                return _commonTitle;
            }
            set
            {
                _commonTitle = value;
            }
        }

        public string TempValueTableName
        {
            get
            {
                return _tempValueTableName;
            }
            set
            {
                _tempValueTableName = value;
            }
        }

        public string TempValueSchemaName
        {
            get
            {
                return _tempValueSchemaName;
            }
            set
            {
                _tempValueSchemaName = value;
            }
        }

        /// <summary>
        /// Returns "" when no display text was set, so the item shows blank in a list box.
        /// </summary>
        public override string ToString()
        {
            return _toStringValue;
        }

    }
}
