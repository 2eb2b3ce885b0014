/*
 * Describes one column of a materialized view for the object browser. The column's details come
 * from an optional ColumnProperties bag supplied at construction. Every getter checks for that bag
 * and falls back to a fixed default when it is absent. The data type is the exception: it falls
 * back to the third entry of the parser's Extra segments. Clone uses a private copy constructor,
 * so the clone gets its own properties object.
 */
using System;
using System.Data;

using Quest.Toad.Db;

namespace Quest.Toad.Postgres.Trl.MaterializedViews
{
    public class ColumnTrl : Toad.Trl.BaseTrl, Toad.Trl.ITrlColumn, Toad.Trl.ITrlDatatype, Toad.Trl.ITrlComment, Toad.Trl.ITrlImages, ICloneable
    {
        #region ColumnProperties class

        /// <summary>
        /// Plain value holder filled in by whoever creates the column node. The getters below read
        /// it, and a null bag switches them to their defaults.
        /// </summary>
        public sealed class ColumnProperties
        {
            public string Comment;
            public string DataType;
            public bool AllowNull;
            public bool Key;
            public bool UniqueKey;
            public bool ForeignKey;
            public object DefaultValue;
            public ParameterDirection Direction;
        }

        #endregion

        private ColumnProperties properties;
        public ColumnTrl(string trl, IConnection conn, ColumnProperties properties)
            : this(trl, conn)
        {
            this.properties = properties;
        }


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="trl"></param>
        /// <param name="conn"></param> 
        public ColumnTrl(string trl, IConnection conn) : base(trl, conn)
        {}

        /// <summary>
        /// The clone gets a new ColumnProperties holding only AllowNull, Comment and DataType. Key,
        /// UniqueKey, ForeignKey, DefaultValue and Direction keep their default field values in the
        /// clone. When the source has no properties, the clone has none either.
        /// </summary>
        private ColumnTrl(ColumnTrl trl) : base(trl.Parser, trl.Connection)
        {
            if(trl.properties != null)
            {
                properties = new ColumnProperties();
                properties.AllowNull = trl.properties.AllowNull;
                properties.Comment = trl.properties.Comment;
                properties.DataType = trl.properties.DataType;
            }
        }

        #region ITrlColumn Members

        public bool AllowNulls
        {
            // With no properties bag the column is reported as nullable.
            get { return properties == null || properties.AllowNull; }
        }

        public bool PrimaryKey
        {
            get { return properties != null && properties.Key; }
        }

        public object DefaultValue
        {
            get
            {
                // Without properties this yields an empty string rather than null. With properties
                // it yields whatever DefaultValue holds, which may be null.
                if (properties != null)
                    return properties.DefaultValue;
                else
                    return string.Empty;
            }
        }

        public bool ReadOnly
        {
            get { return false; }
        }

        public string[] Categories
        {
            get
            {
                return null;
            }
        }
        #endregion

        #region ITrlDatatype Members

        public string Datatype
        {
            get
            {
                // We only want to return the datatype not the full type and length.
                if (properties != null) 
                    return properties.DataType;
                // When no properties were given, the type name is read from the location's Extra
                // segments and needs at least three of them. With fewer, the result is empty.
                if (Parser.Extra.Length >= 3)
                    return Parser.Extra[2];
                return string.Empty;
            }
        }

        public bool QuoteInSql
        {
            get
            {
                // The prefix match is case-insensitive. "varchar(20)" and "character varying" both
                // return true because each starts with "char", while "text" and "integer" return
                // false.
                return Datatype.StartsWith("CHAR", StringComparison.InvariantCultureIgnoreCase) ||
                       Datatype.StartsWith("VARCHAR", StringComparison.InvariantCultureIgnoreCase);
            }
        }

        public ParameterDirection Direction
        {
            get
            {
                if (properties != null)
                    return properties.Direction;
                // ReturnValue is the direction reported when no properties bag was supplied.
                return ParameterDirection.ReturnValue;
            }
        }

        #endregion

        #region ITrlComment Members

        public string Comment
        {
            get
            {
                if (properties != null)
                    return properties.Comment;
                return string.Empty;
            }
        }

        #endregion

        public int ImageIndex
        {
            // This is a fixed image list index shared by every instance, and SelectedImageIndex
            // returns the same value.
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


        #region ICloneable Members

        public object Clone()
        {
            return new ColumnTrl(this);
        }

        #endregion
    }
}
