/*
 * Represents one engine group and shows its properties. It receives its name and EngineGroupData
 * from EngineGroupListTrl. GetTrls builds a single "Properties" ShowTrl that runs the
 * EngineGroupsInformation query with the group name, and CreateControl lays out the property grid
 * for that query's columns. trl_QueryDone renames the result captions once the query completes.
 * Init must register the query text before GetTrls runs, and GetDropSql turns the name and engine
 * number into a drop statement.
 */
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.Trl;
using System;
using System.Linq;
using System.Text;
using Quest.Toad.Util;
using Quest.Toad.Db;
using Quest.Toad.SAP.SQL;
using Quest.Toad.Grid.Vertical;
using System.Data;
using Quest.Toad.Dov;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Trl.Row;

namespace Quest.Toad.SAP.Trl.ASE.EngineGroup
{
    public sealed class EngineGroupTrl : ObjectTrl, ICloneable, ITrlDrop
    {
        private EngineGroupData engineGroupData;
        private static readonly Sql EngineGroupsInformation = new Sql(
                typeof (EngineGroupTrl),
                 "EngineGroupsInformation",
                 "Information about given engine groups");

        public EngineGroupTrl(IConnection conn, string name, object engineGroupsData)
            : base(
                TrlStrings.CreateNewStringTrl(typeof(EngineGroupTrl), null, name, null, engineGroupsData,
                                              conn), conn)
        {
            // The cast throws InvalidCastException if another type is passed; a null argument is
            // stored as null.
            engineGroupData = (EngineGroupData)engineGroupsData;
            
        }

        public override string Name
        {
            // The name is read back from Parser.Schema rather than kept in a field; Clone passes
            // it to the constructor again.
            get { return Parser.Schema; }

        }

        public EngineGroupData EngineGroupData
        {
            get
            {
                return engineGroupData;
            }
        }

        public override TrlCollection GetTrls()
        {
            
            ShowTrl trl;
            TrlCollection trls;
            trl = new ShowTrl(Location + "/ENGINEGROUPSINFO", Connection, CreateControl);


            // The new ShowTrl's cache is invalidated before its handler, name, query and
            // parameters are set.
            trl.InvalidateCache();
            trl.QueryDone += new EventHandler(trl_QueryDone);
            trl.Name = Global.GetString("Properties");
            trl.Sql = EngineGroupsInformation;
            // The query has three {{StringQuote(?)}} placeholders: in order, the ANYENGINE test,
            // the LASTONLINE test and the object_cinfo filter. That is why the name is supplied
            // three times.
            trl.Parameters = new object[] { Name,Name,Name };
            trls = new TrlCollection { trl };

            return trls;
        }
        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            BasePropertyViewControl t;
            // Whatever control CheckControl returns has its categories and fields cleared before
            // they are rebuilt, so repeated calls do not stack duplicate entries.
            t = BasePropertyViewControl.CheckControl(trl, oldControl);

            t.Categories.Clear();
            t.Fields.Clear();

            VerticalGridCategory generalCategory = t.Categories.Add(Global.GetString("General"));

            t.DefaultCategory = generalCategory;


            // These keys match column names produced by the EngineGroupsInformation query.
            t.Fields.Add("enginename", generalCategory);
            t.Fields.Add("enginenumber", generalCategory);
            t.Fields.Add("text_value", generalCategory);
            t.Fields.Add("Attached Process", generalCategory);
            t.Trl = trl;
            return t;
        }

        public static void Init()
        {
            StringBuilder sb = new StringBuilder();

            // For ANYENGINE or LASTONLINE the query returns a literal row combined with engine 0
            // from sysengines. Otherwise it left-joins the group's sysattributes row to
            // sysengines, matching the engine number as varchar against the trimmed char_value
            // minus its last character. A group with no matching engine therefore still returns,
            // with null engine columns.
            sb.Append("if( {{StringQuote(?)}} = 'ANYENGINE') \r\n       (SELECT 'ANYENGINE' as enginename , '0' as enginenumber, '' as text_value\r\n,osprocid as [OS Process ID]\r\n,osprocname as [OS Name]\r\n,status as Status\r\n,affinitied as [Attached Process]\r\n,convert(VARCHAR, starttime, 100) as [Engine Start Time]\r\nFROM master.dbo.sysengines \r\nWHERE engine = 0) \r\nelse if( {{StringQuote(?)}} = 'LASTONLINE') \r\n       (SELECT 'LASTONLINE' as enginename, '0' as enginenumber, '' as text_value\r\n,osprocid as [OS Process ID]\r\n,osprocname as [OS Name]\r\n,status as Status\r\n,affinitied as [Attached Process]\r\n,convert(VARCHAR, starttime, 100) as [Engine Start Time]\r\nFROM master.dbo.sysengines \r\nWHERE engine = 0) \r\nelse \r\n      SELECT A.object_cinfo as enginename, \r\n      substring (A.char_value, 1, char_length (A.char_value) - 1) as enginenumber, \r\n      A.text_value,\r\n      E.osprocid as [OS Process ID],\r\n      E.osprocname as [OS Name],\r\n      E.status as Status,\r\n      E.affinitied as [Attached Process],\r\n      convert(VARCHAR, E.starttime, 100) as [Engine Start Time]\r\nFROM master.dbo.sysattributes A left join master.dbo.sysengines E \r\n          ON convert(varchar,E.engine) = ltrim(rtrim(substring(A.char_value, 1, char_length (A.char_value) - 1)))\r\nWHERE A.class = 6 AND A.attribute = 1 AND A.object_type = 'EG' and object_cinfo ={{StringQuote(?)}}");
            EngineGroupsInformation.Add(sb.ToString(), "ASE", "11.0.0");
            // The same text is registered under both version strings.
            EngineGroupsInformation.Add(sb.ToString(), "ASE", "15.0.0");

        }

        public override bool InSchema
        {
            get { return false; }
        }


        public override string ParentDescription
        {
            get { return null; }
        }

        public override string SubFolder
        {
            get { return null; }
        }

        public override int ImageIndex
        {
            get { return (int)EngineGroupImages.EgIcon; }
        }

        public override int SelectedImageIndex
        {
            get { return ImageIndex; }
        }

        public override int StateImageIndex
        {
            get { return -1; }
        }

        public object Clone()
        {
            EngineGroupTrl clone = new EngineGroupTrl(Connection, Name, EngineGroupData);
            return clone;
        }

        private static void trl_QueryDone(object sender, EventArgs e)
        {
            // Static handler; the sender is cast to ShowTrl, so it must only be attached to one.
            ShowTrl showTrl = (ShowTrl) sender;

            FastUtil.RenameCaption(showTrl.FastTable, "enginename", Global.GetString("Engine group name"));
            FastUtil.RenameCaption(showTrl.FastTable, "enginenumber", Global.GetString("Engine number"));
            FastUtil.RenameCaption(showTrl.FastTable, "text_value", Global.GetString("Text value"));
            // This caption is renamed to the localized form of its own text.
            FastUtil.RenameCaption(showTrl.FastTable, "Attached Process", Global.GetString("Attached Process"));
        }

        ///<summary>
        /// Return a string with the sql to drop the engine group.
        ///</summary>
        public string GetDropSql(object options)
        {
            AseSqlBuilder sb = new AseSqlBuilder(Connection) { Batch = false };
            // engineGroupData must be non-null here, because the drop uses both the group name and
            // its stored engine number.
            sb.DropEngineGroup(Name, engineGroupData.EngineNumber);
            return sb.ToString();
        }

        ///<summary>
        /// Additional objects that needs to be dropped along with the engine group.
        ///</summary>
        public ITrl[] GetDropExtraTrls(object options)
        {
            return null;
        }
    }
}
