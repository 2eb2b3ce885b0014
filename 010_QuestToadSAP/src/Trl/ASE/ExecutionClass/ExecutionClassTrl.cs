/*
 * Represents one execution class and supplies its detail tab, property query and drop statement.
 * The name and ExecutionClassData come from ExecutionClassListTrl. GetTrls returns the single tab
 * built by ExecutionClassTab, and Init registers the ExecutionClassesInformation query that looks
 * the class up by name.
 */
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.Trl;
using System;
using System.Linq;
using System.Text;
using Quest.Toad.Util;
using Quest.Toad.Db;
using Quest.Toad.SAP.SQL;

namespace Quest.Toad.SAP.Trl.ASE.ExecutionClass
{
    public sealed class ExecutionClassTrl : ObjectTrl, ICloneable, ITrlDrop
    {
        /// <summary>
        /// Public and static; it holds no texts until Init runs.
        /// </summary>
        public static readonly Sql ExecutionClassesInformation = new Sql(
            typeof(ExecutionClassTrl),
            "ExecutionClassesInformation",
            "Information about given execution classes");

        private ExecutionClassData _executionClassData;
        public ExecutionClassTrl(IConnection conn, string name, object executionClassData)
            : base(
                TrlStrings.CreateNewStringTrl(typeof(ExecutionClassTrl), null, name, null, executionClassData,
                                              conn), conn)
        {
            // The cast throws InvalidCastException for any other type; null is kept as null.
            _executionClassData = (ExecutionClassData)executionClassData;

        }

        public override string Name
        {
            get { return Parser.Schema; }
            // Assignments are ignored, so the name always comes from Parser.Schema.
            set { /*do not allown renameing with this trl*/ }
        }

        public ExecutionClassData ExecutionClassData
        {
            get
            {
                return _executionClassData;
            }
        }


        public override TrlCollection GetTrls()
        {
            TrlCollection trls = new TrlCollection();
            trls.Add(Tabs.ExecutionClassTab.CreateTrl(this, Connection));
            return trls;
        }

        public static void Init()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("select\n ");
            sb.Append("object_cinfo as name,\n ");
            // Priority is the trimmed text before the first ':', and timeSlice is the ten
            // characters after it. engineGroup takes thirty characters starting twelve past the
            // colon, skipping the colon, the ten time-slice characters and one separator. With the
            // colon at position 5, timeSlice spans 6–15 and engineGroup starts at 17.
            sb.Append("rtrim(ltrim(substring(char_value,1,charindex(\":\",char_value)-1))) as priority,\n ");
            sb.Append("rtrim(ltrim(substring(char_value,charindex(\":\",char_value)+1,10))) as timeSlice,\n ");
            sb.Append("rtrim(ltrim(substring(char_value,charindex(\":\",char_value)+12,30))) as engineGroup\n ");
            sb.Append("from\n ");
            sb.Append("master..sysattributes\n ");
            // Matches object types SC and UC, whereas the list query reads only UC.
            sb.Append(
                "where class = 6 and (object_type=\"SC\" or object_type = \"UC\") and object_cinfo = {{StringQuote(?)}}\n ");
            ExecutionClassesInformation.Add(sb.ToString(),"ASE","12.5.1");

            // Replace edits the same builder, turning every double quote into a single quote for
            // the "11.0.0" text; the "12.5.1" text was already captured by ToString.
            sb = sb.Replace("\"", "'");
            ExecutionClassesInformation.Add(sb.ToString(),"ASE","11.0.0");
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
            get { return (int)ExecutionClassImages.MainExecutionClassIcon; }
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
            ExecutionClassTrl clone = new ExecutionClassTrl(Connection, Name, ExecutionClassData);
            return clone;
        }

        ///<summary>
        /// Return a string with the sql to drop the object.
        ///</summary>
        public string GetDropSql(object options)
        {
            // Built against Global.CurrentConnection rather than this object's Connection.
            AseSqlBuilder sb = new AseSqlBuilder(Global.CurrentConnection) { Batch = false };
            sb.DropExecutionClasses(Name);
            return sb.ToString();
        }

        ///<summary>
        /// Additional objects that needs to be dropped along with the execution class.
        ///</summary>
        public ITrl[] GetDropExtraTrls(object options)
        {

            return null;
        }

    }

}
