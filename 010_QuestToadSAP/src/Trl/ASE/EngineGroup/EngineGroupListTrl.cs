/*
 * Lists the server's engine groups for an ASE connection and turns each result row into an
 * EngineGroupTrl. Init must register the list query texts before the list runs. The constructor
 * then attaches that shared Sql, and CreateTrl reads the enginename, enginenumber and text_value
 * columns of each row into an EngineGroupData that it hands to the child. The remaining members
 * give the list's folder, icons, captions and optional extra columns.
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
using Quest.Toad.Cache;
using System.Windows.Forms;
using Quest.Toad.Trl.Row;

namespace Quest.Toad.SAP.Trl.ASE.EngineGroup
{
    public sealed class EngineGroupListTrl : BaseSybaseSqlTrl, ITrlType, ITrlImages,
                                               ITrlExtraColumnsAvailable, ICloneable
    {
        /// <summary>
        /// Static and shared by every instance; it holds no query text until Init adds the
        /// per-version texts.
        /// </summary>
        private static readonly Sql EngineGroupsListSql = new Sql(
            typeof(EngineGroupListTrl),
            "EngineGroupsList",
            "List of all engine groups on the server");
        public EngineGroupListTrl(IConnection conn)
            : base(
                TrlStrings.CreateNewStringTrl(typeof(EngineGroupListTrl), null, null, null, null,
                                              conn), conn)
        {
            Sql = EngineGroupsListSql;
        }

        /// <summary>
        /// Missing columns fall back to an empty name, number 0 and an empty text value.
        /// </summary>
        protected override ITrl CreateTrl(FastRow row)
        {
            string engineName = string.Empty;
            int engineNumber = 0;
            string textValue = string.Empty;
            if (row["enginename"] != null)
            {
                engineName = row["enginename"].ToString();
            }
            if (row["enginenumber"] != null)
            {
                // A value that does not parse leaves engineNumber at 0, since TryParse sets its
                // out argument to 0 on failure.
                Int32.TryParse(row["enginenumber"].ToString(), out engineNumber);
            }
            // Negative numbers are clamped, so "-3" ends up as 0, the same number the ANYENGINE
            // and LASTONLINE rows carry.
            if (engineNumber < 0)
            {
                engineNumber = 0;
            }
            if (row["text_value"] != null)
            {
                textValue = row["text_value"].ToString();
            }
            
            EngineGroupData executionClassData = new EngineGroupData { TextValue = textValue, EngineNumber = engineNumber};

            EngineGroupTrl executionClassTrl = new EngineGroupTrl(Connection, engineName, executionClassData);
            return executionClassTrl;
        }

        public static void Init()
        {
            StringBuilder sb = new StringBuilder();

            // The two UNIONed literal rows add ANYENGINE and LASTONLINE with number '0' alongside
            // real groups from sysattributes. enginenumber drops the final character of
            // char_value, so 'ABC' would give 'AB'. This text wraps the union in a derived table
            // so it can sort by enginename.
            sb.AppendLine("select * from (SELECT 'ANYENGINE' as enginename , '0' as enginenumber, '' as text_value\r\n      UNION \r\n      SELECT 'LASTONLINE' as enginename, '0' as enginenumber, '' as text_value\r\n      UNION \r\n      SELECT object_cinfo as enginename, \r\n      substring (char_value, 1, char_length (char_value) - 1) as enginenumber, \r\n      convert(varchar(2000),text_value) as text_value \r\n       FROM master.dbo.sysattributes \r\n      WHERE class = 6 AND attribute = 1 AND object_type = 'EG') a order by a.enginename asc");

            EngineGroupsListSql.Add(sb.ToString(), "ASE", "15.0.0");

            sb = new StringBuilder();
            // Same union without the outer sort, registered under the "11.0.0" version string.
            sb.AppendLine("SELECT 'ANYENGINE' as enginename , '0' as enginenumber, '' as text_value\r\n      UNION \r\n      SELECT 'LASTONLINE' as enginename, '0' as enginenumber, '' as text_value\r\n      UNION \r\n      SELECT object_cinfo as enginename, \r\n      substring (char_value, 1, char_length (char_value) - 1) as enginenumber, \r\n      convert(varchar(2000),text_value) as text_value \r\n       FROM master.dbo.sysattributes \r\n      WHERE class = 6 AND attribute = 1 AND object_type = 'EG'");

            EngineGroupsListSql.Add(sb.ToString(), "ASE", "11.0.0");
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

        public int ImageIndex
        {
            get { return (int)EngineGroupImages.EgIcon; }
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
            get { return Global.GetString("List of engine groups"); }
        }

        public override string Name
        {
            get { return Global.GetString("Engine Groups"); }
        }

        /// <summary>
        /// Wraps the fetched data together with this list in a DBObjectLiveCache.
        /// </summary>
        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }

        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                List<TrlExtraColumn> trlExtraColumns;

                // A new list is built on every get, so a caller that changes it does not affect
                // later reads. Only the engine number column passes true as the third argument.
                trlExtraColumns = new List<TrlExtraColumn>()
                                      {
                                          new SimpleExtraColumn(Global.GetString("Engine number"),"1",true),
                                          new SimpleExtraColumn(Global.GetString("Text value"),"2")
                                      };
                return trlExtraColumns;
            }
        }

        /// <summary>
        /// Only the connection is copied; the constructor reattaches the shared Sql.
        /// </summary>
        public object Clone()
        {
            EngineGroupListTrl clone = new EngineGroupListTrl(Connection);
            return clone;
        }
    }
}
