/*
 * Describes one materialized view column, its name, data type and upper bound, as string
 * properties. Their attributes order and label them in a property grid, and ToString yields the
 * column name so the object shows as that name.
 */
using System;

using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.Oracle.Doe.MaterializedView.Common
{
    public sealed class MaterializedViewColumnProperty
    {
        #region Fields (3)

        /// <summary>
        /// All three fields start as empty strings rather than null, so the getters return "" until
        /// a value is set.
        /// </summary>
        private string _columnName = String.Empty;
        private string _dataType = String.Empty;
        private string _upperBound = String.Empty;

        #endregion Fields

        #region Constructors (1)

        public MaterializedViewColumnProperty()
        {
        }

        #endregion Constructors

        #region Properties (3)

        [PropertyOrder(10), GlobalizedCategory("General"), GlobalizedName("Column name")]
        public string ColumnName
        {
            get { return _columnName; }
            set
            {
                // No change event is raised here, so the comparison only skips assigning the same
                // string again; the other two setters work the same way.
                if (value != _columnName)
                {
                    _columnName = value;
                }
            }
        }

        [PropertyOrder(20), GlobalizedCategory("General"), GlobalizedName("Data type")]
        public string DataType
        {
            get { return _dataType; }
            set
            {
                if (value != _dataType)
                {
                    _dataType = value;
                }
            }
        }

        [PropertyOrder(30), GlobalizedCategory("General"), GlobalizedName("UpperBound")]
        public string UpperBound
        {
            get { return _upperBound; }
            set
            {
                if (value != _upperBound)
                {
                    _upperBound = value;
                }
            }
        }

        #endregion Properties

        /// <summary>
        /// Controls that show items through ToString display the column name; an unnamed column
        /// shows as an empty string.
        /// </summary>
        public override string ToString()
        {
            return _columnName;
        }
    }
}
