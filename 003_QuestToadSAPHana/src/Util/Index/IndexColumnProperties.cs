using System;
using Quest.Toad.SAPHana.Doe.Utils;
using Quest.Common.Attributes;
using Quest.Toad.SAPHana.Doe.Common.Enums;

namespace Quest.Toad.SAPHana.Util.Index {
    /// <summary>
    /// Handles the properties of a SAP HANA Index column
    /// </summary>
    public sealed class IndexColumnProperties {


        /// <summary>
        /// Settings for one column of an index. Equality and hashing use only the column name.
        /// </summary>
        private string _columnName;
        private string _dataType;
        private int _size;
        private EnumColumnsSortingDirection _columnSortDir;
        private string _columnSortDirString;
        private bool _notNulls;
        private EnumIndexColumnType _columnType;
        private bool _computed;
        private bool _toAdd;

        /// <summary>
        /// Default constructor
        /// </summary>
        public IndexColumnProperties() {
            _columnName = string.Empty;
            _dataType = string.Empty;
            _size = 0;
            // The enum starts as Default while the display string starts as the Ascending name, so
            // the two do not match until one of the setters runs.
            _columnSortDir = EnumColumnsSortingDirection.Default;
            _columnSortDirString = DoeUtils.GetGlobalizedName(EnumColumnsSortingDirection.Ascending);
            _columnType = EnumIndexColumnType.Original;
            _toAdd = false;
        }
        
        /// <summary>
        /// Constructor for creating a column with support for to-add functionality for UI purposes.
        /// </summary>
        /// <param name="columnType"></param>
        public IndexColumnProperties(EnumIndexColumnType columnType) : this() {
            // Runs after the default constructor, so only the column type differs from the
            // defaults.
            _columnType = columnType;
        }

        /// <summary>
        /// IndexColumnProperties copy constructor
        /// </summary>
        /// <param name="columnProps"> Column to copy from </param>
        public IndexColumnProperties(IndexColumnProperties columnProps) {
            // Copies every field, so changing the copy does not affect the source.
            _columnName = columnProps._columnName;
            _dataType = columnProps._dataType;
            _size = columnProps._size;
            _columnSortDir = columnProps._columnSortDir;
            _columnSortDirString = columnProps._columnSortDirString;
            _notNulls = columnProps._notNulls;
            _columnType = columnProps._columnType;
            _toAdd = columnProps._toAdd;
            _computed = columnProps.Computed;
        }
        /// <summary>
        /// IndexColumnProperties copy constructor with support for to-add functionality for UI Purposes
        /// </summary>
        /// <param name="columnProps"> Column to copy from </param>
        /// <param name="columnType"> Type to set the column to </param>
        public IndexColumnProperties(IndexColumnProperties columnProps, EnumIndexColumnType columnType) : this(columnProps) {
            // Runs after the full copy and overrides only the column type.
            _columnType = columnType;
        }
        /// <summary>
        /// Whether or not the column is computed
        /// </summary>
        public bool Computed {
            get { return _computed; }
            set { _computed = value; }
        }
        /// <summary>
        /// Column Name
        /// </summary>
        public string ColumnName {
            get { return _columnName; }
            set {
                if (value != _columnName) {
                    _columnName = value;
                }
            }
        }
        /// <summary>
        /// Data Type
        /// </summary>
        public string DataType {
            get { return _dataType; }
            set {
                if (value != _dataType) {
                    _dataType = value;
                }
            }
        }
        /// <summary>
        /// Data type size
        /// </summary>
        public int Size {
            get { return _size; }
            set {
                if (value != _size) {
                    _size = value;
                }
            }
        }
        /// <summary>
        /// Nullability boolean, whether or not the column disallows nulls
        /// </summary>
        public bool NotNull {
            get { return _notNulls; }
            set {
                if (value != _notNulls) {
                    _notNulls = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="EnumColumnsSortingDirection"/> for the index
        /// </summary>
        public EnumColumnsSortingDirection ColumnSortDirection {
            get { return _columnSortDir; }
            set {
                if (value != _columnSortDir) {
                    _columnSortDir = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the sorting direction for the index in a string format.
        /// <para>The string is matched against the globalized names of <see cref="EnumColumnsSortingDirection"/></para>
        /// </summary>
        public string ColumnSortDirString {
            get { return _columnSortDirString; }
            set {
                // Only a change of text updates the enum, so setting the same text again never
                // resets ColumnSortDirection.
                if (value != _columnSortDirString) {
                    _columnSortDirString = value;
                    // Text that matches neither the Ascending nor the Descending globalized name,
                    // including text from another language, sets the direction to Default.
                    if (_columnSortDirString.Equals(DoeUtils.GetGlobalizedName(EnumColumnsSortingDirection.Ascending))) {
                        // This goes through the property setter, and setting ColumnSortDirection
                        // directly never updates the string, so the two can drift apart.
                        ColumnSortDirection = EnumColumnsSortingDirection.Ascending;
                    }
                    else if (_columnSortDirString.Equals(DoeUtils.GetGlobalizedName(EnumColumnsSortingDirection.Descending))) {
                        ColumnSortDirection = EnumColumnsSortingDirection.Descending;
                    }
                    else {
                        ColumnSortDirection = EnumColumnsSortingDirection.Default;
                    }
                }
            }
        }
        /// <summary>
        /// Type of the Column 
        /// </summary>
        public EnumIndexColumnType ColumnType {
            get { return _columnType; }
            set {
                if (value != _columnType) {
                    _columnType = value;
                }
            }
        }
        /// <summary>
        /// With the to-add functionality, this flag refers to whether or not the column has to be addded on script generation
        /// </summary>
        public bool ToAdd {
            get { return _toAdd; }
            set {
                if (value != _toAdd) {
                    _toAdd = value;
                }
            }
        }
        /// <summary>
        /// Equals based on the IndexColumnProperties ColumnName
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj) {
            // A derived type never equals this type, which keeps Equals symmetric.
            if (obj == null || GetType() != obj.GetType())
                return false;

            IndexColumnProperties c = (IndexColumnProperties) obj;

            // Two columns with the same name are equal even if their type, sort direction or flags
            // differ, so sets and Contains treat them as the same column.
            return _columnName == c._columnName;
        }
        /// <summary>
        /// Hashcode based on the IndexColumnProperties ColumnName
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode() {
            // Formatting turns a null name into an empty string, so this never throws and stays
            // consistent with Equals.
            return string.Format("{0}", _columnName).GetHashCode();
        }

        /// <summary>
        /// Creates a new columnn withthe provided column type. Used for to-add UI purposes
        /// </summary>
        /// <param name="columnType"></param>
        /// <returns></returns>
        public static IndexColumnProperties CreateColumn(EnumIndexColumnType columnType) {
            return new IndexColumnProperties(columnType);
        }
        /// <summary>
        /// This method helps in script generation to create the property col with all of its options as a string to help the code builder
        /// </summary>
        /// <returns></returns>
        public string GetScript() {
            // Only key columns carry a sort direction in the script. All other column types give
            // just the bracketed name.
            if (_columnType == EnumIndexColumnType.KeyColumn) {
                return string.Format("{0} {1}", DoeUtils.EncloseInSquareBrackets(ColumnName), ColumnSortDirection.GetScriptString());
            }
            return DoeUtils.EncloseInSquareBrackets(ColumnName);
        }
    }
}
