/*
 * Describes one column of a load mapping: the target name, source column, type, position, start
 * and end offsets and the null indicator. An Include flag sits beside them. Unlike the other load
 * property classes, it is internal and does not derive from GlobalizedObject or DB2BaseUtilObject.
 * It has no filter, and none of its values are cross-checked.
 */
using System;

using Quest.Toad.GlobalizedProperties;
using Quest.Toad.DB2.Common;

namespace Quest.Toad.DB2.Utilities.Load {

    #region LoadColumnsPropertiesLUW


    class LoadColumnsPropertiesLUW {
        /// <summary>
        /// Starts true, so each new column is included until a caller clears it.
        /// </summary>
        bool include = true;

        public bool Include {
            get { return include; }
            set { include = value; }
        }

        #region Column properties

        [GlobalizedCategory("Column properties")]
        [GlobalizedName("Name")]
        [PropertyOrder(1)]
        public string ColumnName { get; set; }

        [GlobalizedCategory("Column properties")]
        [GlobalizedName("Source Column")]
        [PropertyOrder(2)]
        public string SourceColumn { get; set; }

        [GlobalizedCategory("Column properties")]
        [GlobalizedName("Data Type")]
        [PropertyOrder(3)]
        public string DataType { get; set; }

        /// <summary>
        /// Position, Start, End and NullPos all start at 0. Nothing relates Start to End, so an End
        /// smaller than Start is stored as given.
        /// </summary>
        [GlobalizedCategory("Column properties")]
        [GlobalizedName("Position")]
        [PropertyOrder(4)]
        public int Position { get; set; }

        [GlobalizedCategory("Column properties")]
        [GlobalizedName("Start")]
        [PropertyOrder(5)]
        public int Start { get; set; }

        [GlobalizedCategory("Column properties")]
        [GlobalizedName("End")]
        [PropertyOrder(6)]
        public int End { get; set; }

        [GlobalizedCategory("Column properties")]
        [GlobalizedName("Null Indicator")]
        [PropertyOrder(7)]
        public int NullPos { get; set; }
        #endregion
    }

    #endregion
}
