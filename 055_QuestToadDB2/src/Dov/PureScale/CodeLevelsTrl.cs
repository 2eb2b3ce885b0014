/*
 * Reads instance code levels. The shared Sql query returns one row per record, highest ID first,
 * and GetList passes the loaded table to Read(FastTable), which converts each row in order with
 * Read(IFastRow). A null ID or a null packed level column becomes null, while a packed byte array
 * is unpacked into a Version by ParseVersionLevel.
 */
using Quest.Toad.Db;
using Quest.Toad.Trl;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quest.Toad.DB2.Dov.PureScale
{
    public class CodeLevelsTrl : SqlTrl
    {
        public CodeLevelsTrl(IConnection connection)
            : base(connection.TypeTrl.Location + @"INSTANCE/CODELEVELS", connection)
        {
            Sql = CodeLevelsTrl._sql;
        }

        /// <summary>
        /// Each packed column is checked with Convert.IsDBNull before the byte[] cast, so a missing
        /// level stays null instead of being parsed.
        /// </summary>
        public static CodeLevels Read(Quest.FastData.IFastRow row)
        {
            return new CodeLevels
            {
                Id = Convert.IsDBNull(row["ID"]) ? (int?)null : Convert.ToInt32(row["ID"]),
                RecordType = Convert.ToString(row["RECORD_TYPE"]).ConvertToCodeLevelRecorType(),
                State = Convert.ToString(row["STATE"]),
                LastUpdated = Convert.ToDateTime(row["LAST_UPDATED"]),
                ArchitectureLevelDisk = Convert.IsDBNull(row["ARCHITECTURE_LEVEL_DISK_PACKED"]) ? null : ((byte[])row["ARCHITECTURE_LEVEL_DISK_PACKED"]).ParseVersionLevel(),
                ArchitectureLevelMemory = Convert.IsDBNull(row["ARCHITECTURE_LEVEL_MEMORY_PACKED"]) ? null : ((byte[])row["ARCHITECTURE_LEVEL_MEMORY_PACKED"]).ParseVersionLevel(),
                CodeLevelDisk = Convert.IsDBNull(row["CODE_LEVEL_DISK_PACKED"]) ? null : ((byte[])row["CODE_LEVEL_DISK_PACKED"]).ParseVersionLevel(),
                CodeLevelMemory = Convert.IsDBNull(row["CODE_LEVEL_MEMORY_PACKED"]) ? null : ((byte[])row["CODE_LEVEL_MEMORY_PACKED"]).ParseVersionLevel(),
                SectionLevelDisk = Convert.IsDBNull(row["SECTION_LEVEL_DISK_PACKED"]) ? null : ((byte[])row["SECTION_LEVEL_DISK_PACKED"]).ParseVersionLevel(),
                SectionLevelMemory = Convert.IsDBNull(row["SECTION_LEVEL_MEMORY_PACKED"]) ? null : ((byte[])row["SECTION_LEVEL_MEMORY_PACKED"]).ParseVersionLevel()
            };
        }

        /// <summary>
        /// Keeps the table's row order, so the list follows the query's ORDER BY ID DESC; an empty
        /// table gives an empty list.
        /// </summary>
        public static List<CodeLevels> Read(Quest.FastData.FastTable table)
        {
            List<CodeLevels> list = new List<CodeLevels>();
            foreach (Quest.FastData.FastRow row in table)
            {
                list.Add(CodeLevelsTrl.Read((Quest.FastData.IFastRow)row));
            }
            return list;
        }

        /// <summary>
        /// Converts the FastTable exposed by the base query object, building a new list on every
        /// call.
        /// </summary>
        public List<CodeLevels> GetList()
        {
            return CodeLevelsTrl.Read(this.FastTable);
        }
        
        /// <summary>
        /// One Sql instance is shared by every CodeLevelsTrl; the table function supplies the rows
        /// and ORDER BY ID DESC fixes their order.
        /// </summary>
        private static Sql _sql = new Sql(
            typeof(CodeLevelsTrl),
            "CodeLevels",
            "Code Levels",
            @"select RECORD_TYPE, ID, STATE, LAST_UPDATED, ARCHITECTURE_LEVEL_DISK_PACKED, ARCHITECTURE_LEVEL_MEMORY_PACKED, CODE_LEVEL_DISK_PACKED, CODE_LEVEL_MEMORY_PACKED, SECTION_LEVEL_DISK_PACKED, SECTION_LEVEL_MEMORY_PACKED
from table(ENV_GET_INSTANCE_CODE_LEVELS()) ORDER BY ID DESC",
            "DB2",
            "10.0"
            );

    }
}
