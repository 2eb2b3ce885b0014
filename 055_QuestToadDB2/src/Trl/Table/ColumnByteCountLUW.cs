using System;
using Quest.FastData;
using Quest.Toad.Db;

namespace Quest.Toad.DB2.Trl.Table
{
    /// <summary>
    /// The byte counts of LUW table columns in a standard row (no value compression), as the
    /// catalog describes the columns: a nullable column takes one byte more.
    /// </summary>
    public static class ColumnByteCountLUW
    {
        private const string sqlColumns = @"select COALESCE(d.SourceName, c.TypeName) as TypeName, c.Length, c.Scale, c.Nulls
  from SysCat.Columns c
  left outer join SysCat.DataTypes d on d.TypeSchema = c.TypeSchema and d.TypeName = c.TypeName and d.MetaType = 'T'
 where c.TabSchema = ? and c.TabName = ?
   for fetch only with UR";

        /// <summary>The largest row of the table in bytes: the sum of its columns' byte counts.</summary>
        public static long CalculateTableCount(IConnection connection, string schema, string table)
        {
            FastTable columns = connection.ExecuteQuery(sqlColumns, schema, table);
            long total = 0;
            foreach (FastRow row in columns.Rows)
            {
                total += CalculateColumnCount(row["TYPENAME"].ToString().Trim(),
                    Convert.ToInt64(row["LENGTH"]), Convert.ToInt32(row["SCALE"]),
                    row["NULLS"].ToString().Trim() == "Y");
            }
            return total;
        }

        private const string sqlSourceType = @"select SourceName from SysCat.DataTypes where TypeSchema = ? and TypeName = ? and MetaType = 'T'";

        /// <summary>
        /// The bytes a column takes in a row, for a column of a built-in type or of a distinct type
        /// (counted as its source type). System default compression does not lower the largest
        /// size a row can take, so compress does not change the count.
        /// </summary>
        public static int CalculateCount(IConnection connection, string typeSchema, string typeName, long length, bool compress, bool nullable)
        {
            string builtInName = typeName;
            if (!string.IsNullOrEmpty(typeSchema) && typeSchema.Trim() != "SYSIBM")
            {
                FastTable source = connection.ExecuteQuery(sqlSourceType, typeSchema.Trim(), typeName.Trim());
                if (source.Rows.Count > 0 && source.Rows[0]["SOURCENAME"] != null && source.Rows[0]["SOURCENAME"] != DBNull.Value)
                    builtInName = source.Rows[0]["SOURCENAME"].ToString().Trim();
            }
            return (int)CalculateColumnCount(builtInName.Trim(), length, 0, nullable);
        }

        /// <summary>The bytes a column of the built-in type takes in a row.</summary>
        public static long CalculateColumnCount(string typeName, long length, int scale, bool nullable)
        {
            long count;
            switch (typeName.ToUpperInvariant())
            {
                case "SMALLINT": count = 2; break;
                case "INTEGER": count = 4; break;
                case "BIGINT": count = 8; break;
                case "REAL": count = 4; break;
                case "DOUBLE":
                case "FLOAT": count = 8; break;
                case "DECFLOAT": count = length == 16 ? 8 : 16; break;
                case "DECIMAL": count = length / 2 + 1; break;
                case "BOOLEAN": count = 1; break;
                case "CHARACTER":
                case "CHAR":
                case "BINARY": count = length; break;
                case "VARCHAR":
                case "VARBINARY": count = length + 4; break;
                case "LONG VARCHAR":
                case "LONG VARGRAPHIC": count = 24; break;
                case "GRAPHIC": count = length * 2; break;
                case "VARGRAPHIC": count = length * 2 + 4; break;
                case "DATE": count = 4; break;
                case "TIME": count = 3; break;
                case "TIMESTAMP": count = 7 + (scale + 1) / 2; break;
                case "XML": count = 84; break;
                case "BLOB":
                case "CLOB":
                case "DBCLOB": count = LobDescriptorCount(typeName == "DBCLOB" ? length * 2 : length); break;
                default: count = length; break;
            }
            return nullable ? count + 1 : count;
        }

        /// <summary>The size of the LOB descriptor kept in the row, by the LOB's largest length in bytes.</summary>
        private static long LobDescriptorCount(long length)
        {
            if (length <= 1024) return 72;
            if (length <= 8192) return 96;
            if (length <= 65536) return 120;
            if (length <= 524000) return 144;
            if (length <= 4190000) return 168;
            if (length <= 134000000) return 200;
            if (length <= 536000000) return 224;
            if (length <= 1073741823) return 256;
            return 280;
        }
    }
}
