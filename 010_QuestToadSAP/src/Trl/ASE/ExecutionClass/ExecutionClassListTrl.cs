/*
 * Lists execution classes for an ASE connection and builds an ExecutionClassTrl for each result
 * row. Init registers the list query texts into the shared Sql, which the constructor attaches.
 * CreateTrl copies the name, priority, timeSlice and engineGroup columns into an
 * ExecutionClassData for the child. The other members supply the folder, icons, captions and
 * optional extra columns.
 */
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.Trl;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Quest.Toad.Util;
using Quest.Toad.Db;
using System.Data;
using Quest.FastData;
using System.Windows.Forms;
using Quest.Toad.Trl.Row;

namespace Quest.Toad.SAP.Trl.ASE.ExecutionClass
{
    public sealed class ExecutionClassListTrl : BaseSybaseSqlTrl, ITrlType, ITrlImages,
                                               ITrlExtraColumnsAvailable, ICloneable
    {
        /// <summary>
        /// Static and shared by all instances; it holds no query text until Init adds the version
        /// texts.
        /// </summary>
        private static readonly Sql ExecutionClassesListSql = new Sql(
            typeof(ExecutionClassListTrl),
            "ExecutionClassesList",
            "List of all execution classes on the server");
        public ExecutionClassListTrl(IConnection conn)
            : base(
                TrlStrings.CreateNewStringTrl(typeof(ExecutionClassListTrl), null, null, null, null,
                                              conn), conn)
        {
            Sql = ExecutionClassesListSql;
        }

        /// <summary>
        /// Missing columns leave an empty name, priority or engine group and a time slice of 0.
        /// </summary>
        protected override ITrl CreateTrl(FastRow row)
        {
            string name = string.Empty;
            string p = string.Empty;
            Int32 t = 0;
            string e = string.Empty;
            if (row["name"] != null)
            {
                name = row["name"].ToString();
            }
            if (row["priority"] != null)
            {
                p = row["priority"].ToString();
            }
            if (row["timeSlice"] != null)
            {
                // The query returns timeSlice as text, which Convert.ToInt32 parses; a non-numeric
                // value throws FormatException instead of defaulting to 0.
                t = row["timeSlice"] == null ? 0 : Convert.ToInt32(row["timeSlice"]);
            }
            if (row["engineGroup"] != null)
            {
                e = row["engineGroup"].ToString();
            }

            ExecutionClassData executionClassData = new ExecutionClassData { Priority = p, TimeSlice = t, EngineGroup = e };

            ExecutionClassTrl executionClassTrl = new ExecutionClassTrl(Connection, name, executionClassData);
            return executionClassTrl;
        }

        public static void Init()
        {
            StringBuilder sb = new StringBuilder();

            // EC1, EC2 and EC3 are literal rows with fixed priorities and engine groups, unioned
            // with rows of object_type 'UC'. From char_value, priority is the text before the
            // first ':', timeSlice is the next ten characters trimmed, and engineGroup is the text
            // after the last ':', found by reversing. For example, 'HIGH:100:G1' reversed is
            // '1G:001:HGIH'; its first ':' is at 3, so characters 1–2, '1G', reversed give 'G1'.
            // This variant sorts by name.
            sb.AppendLine("select * from (SELECT 'EC1' as name , 'HIGH' as priority, 'ANYENGINE' as engineGroup, '0' as timeSlice\r\n      UNION \r\n      SELECT 'EC2' as name, 'MEDIUM' as priority, 'ANYENGINE' as engineGroup,'0' as timeSlice\r\n      UNION \r\n      SELECT 'EC3' as name, 'LOW' as priority, 'LASTONLINE' as engineGroup, '0' as timeSlice \r\n      UNION \r\n      SELECT object_cinfo as name, \r\n      priority = substring (char_value, 1, charindex (':', char_value) - 1), \r\n      engineGroup = \r\n      reverse ( \r\n      substring (reverse (char_value), \r\n      1, \r\n      charindex (':', reverse (char_value)) - 1)), \r\n      rtrim(ltrim(substring(char_value,charindex(':',char_value)+1,10))) as timeSlice \r\n      FROM master.dbo.sysattributes \r\n      WHERE class = 6 AND object_type = 'UC') a order by a.name asc");
            ExecutionClassesListSql.Add(sb.ToString(), "ASE", "15.0.0");

            sb = new StringBuilder();
            // Same union without the outer sort, registered under "11.0.0".
            sb.AppendLine("SELECT 'EC1' as name , 'HIGH' as priority, 'ANYENGINE' as engineGroup, '0' as timeSlice\r\n      UNION \r\n      SELECT 'EC2' as name, 'MEDIUM' as priority, 'ANYENGINE' as engineGroup,'0' as timeSlice\r\n      UNION \r\n      SELECT 'EC3' as name, 'LOW' as priority, 'LASTONLINE' as engineGroup, '0' as timeSlice \r\n      UNION \r\n      SELECT object_cinfo as name, \r\n      priority = substring (char_value, 1, charindex (':', char_value) - 1), \r\n      engineGroup = \r\n      reverse ( \r\n      substring (reverse (char_value), \r\n      1, \r\n      charindex (':', reverse (char_value)) - 1)), \r\n      rtrim(ltrim(substring(char_value,charindex(':',char_value)+1,10))) as timeSlice \r\n      FROM master.dbo.sysattributes \r\n      WHERE class = 6 AND object_type = 'UC'");
            ExecutionClassesListSql.Add(sb.ToString(), "ASE", "11.0.0");
        }

        public bool InSchema
        {
            get { return false; }
        }


        public string ParentDescription
        {
            get { return Global.GetString("Server Objects"); }
        }

        public string SubFolder
        {
            get { return null; }
        }

        /// <summary>
        /// The list and each ExecutionClassTrl use the same icon index.
        /// </summary>
        public int ImageIndex
        {
            get { return (int)ExecutionClassImages.MainExecutionClassIcon; }
        }

        public int SelectedImageIndex
        {
            get { return ImageIndex; }
        }

        public int StateImageIndex
        {
            get { return -1; }
        }

        public override string Description
        {
            get { return Global.GetString("List of execution classes"); }
        }

        public override string Name
        {
            get { return Global.GetString("Execution Classes"); }
        }

        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                List<TrlExtraColumn> trlExtraColumns;

                // Built fresh on each get. Only the engine group column passes true as its third
                // argument, and the time slice entry uses "3" while engine group uses "2".
                trlExtraColumns = new List<TrlExtraColumn>()
                                      {
                                          new SimpleExtraColumn(Global.GetString("Priority"),"1"),
                                          new SimpleExtraColumn(Global.GetString("Time slice"),"3"),
                                          new SimpleExtraColumn(Global.GetString("Engine Group"),"2",true)
                                      };
                return trlExtraColumns;
            }
        }
        public object Clone()
        {
            // Only the connection is copied; the constructor reattaches the shared Sql.
            ExecutionClassListTrl clone = new ExecutionClassListTrl(Connection);
            return clone;
        }
    }
}
