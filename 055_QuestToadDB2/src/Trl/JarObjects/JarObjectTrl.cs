/*
 * Represents one JAR object in the tree. CreateTlrCollection gives it three children, in order:
 * properties, dependencies, and a class list built by JavaCodeTrl. The static factories build
 * ShowListTrls over the SQL registered in Init. Each takes the schema and JAR id parsed from the
 * uri as its two parameters. Some attach JarDataTrlQueryDone, which relabels and hides columns
 * once the query ends. The dependency methods delegate to a new JarObjectDependencyTrl at Location
 * + "/DEPENDENCY".
 */
using System;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Dov;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.JarObjects
{
    public sealed class JarObjectTrl : DB2ObjectTrl, ITrlDependencies, ITrlSource
	{
		#region SQL
		private static Sql sqlJarFiles;
		private static Sql sqlJarClasses;
		private static Sql sqlJavaSourceCode;

		#endregion

		#region Constructor
		public JarObjectTrl(string trl, IConnection conn) : base(trl, conn)
		{
			ImageIndex = 89;
		}

		#endregion

		#region TrlCollection

		/// <summary>
		/// Child locations are this object's Location plus a fixed suffix, and the description is
		/// passed on to the class list.
		/// </summary>
		protected internal override TrlCollection CreateTlrCollection()
		{
			TrlCollection res = new TrlCollection();
			res.Add(new JarObjectPropertiesTrl(Location + "/PROPERTIES", Connection));
			res.Add(new JarObjectDependencyTrl(Location + "/DEPENDENCY", Connection));
			res.Add(JavaCodeTrl(Location + "/JAROBJECTSCRIPT", Connection, Description));
			return res;
		}

		/// <summary>
		/// Uses the jar files query with a table column view and BackgroundProcessing turned off.
		/// It attaches no QueryDone handler, so its columns keep their raw names.
		/// </summary>
		public static ITrl CreateJarObjectScriptTrl(string uri, IConnection conn, string description)
		{
			ShowListTrl ret = new ShowListTrl(uri, conn, TableColumnViewControl.CreateControl, TableColumnViewControl.CreateChildTrl);
			TrlParser Parser = new TrlParser(uri);

			ret.Sql = sqlJarFiles;
			ret.Name = GlobalString.Script;
			ret.Description = description;
			ret.HelpFile = "Toad.chm";
			ret.HelpTopic = "1010";
			ret.Parameters = new object[] { Parser.Schema, Parser.DatabaseObject };
			ret.BackgroundProcessing = false;
			return ret;
		}

		/// <summary>
		/// Uses the classes query, which returns no JAR_ID or JAR_DATA. The QueryDone handler
		/// relabels the remaining columns.
		/// </summary>
		public static ITrl JarDataTrl(string uri, IConnection conn, string description)
		{
			ShowListTrl ret = new ShowListTrl(uri, conn, TableColumnViewControl.CreateControl, TableColumnViewControl.CreateChildTrl);
			TrlParser Parser = new TrlParser(uri);

			ret.Sql = sqlJarClasses;
			ret.Name = "Classes";
			ret.Description = description;
			ret.HelpFile = "Toad.chm";
			ret.HelpTopic = "1003";
			ret.QueryDone += new EventHandler(JarDataTrlQueryDone);
			ret.Parameters = new object[] { Parser.Schema, Parser.DatabaseObject };
			return ret;
		}

		/// <summary>
		/// Looks up the finished table from the sender and returns with no changes when there is
		/// none. JAR_ID, the binary JAR_DATA and CLASS_SOURCE stay in the table but are hidden from
		/// view.
		/// </summary>
		public static void JarDataTrlQueryDone(object sender, EventArgs e)
		{
            FastTable ft = TrlUtil.GetDataTable(sender);
			if (ft == null)
				return;
            TrlUtil.SetColumnCaption(ft, "JARSCHEMA", DB.DB2Captions.Schema);
            TrlUtil.SetColumnCaption(ft, "DEFINER", DB.DB2Captions.Definer);
            TrlUtil.SetColumnCaption(ft, "ALTEREDTS", DB.DB2Captions.Altered);
            TrlUtil.SetColumnCaption(ft, "CREATEDTS", DB.DB2Captions.Created);
            TrlUtil.SetColumnCaption(ft, "DEFINERTYPE", DB.DB2Captions.DefinerType);
            TrlUtil.SetColumnCaption(ft, "CLASS", "Class");
			TrlUtil.HideColumn(ft, "JAR_ID");
			TrlUtil.HideColumn(ft, "JAR_DATA");
			TrlUtil.HideColumn(ft, "CLASS_SOURCE");
		}
		#endregion
        /// <summary>
        /// Like JarDataTrl, but runs the jar files query and shows it in a JarClassesViewControl.
        /// Its JAR_DATA and CLASS_SOURCE columns are hidden by the same handler.
        /// </summary>
        public static ITrl JavaCodeTrl(string uri, IConnection conn, string description)
		{
			ShowListTrl ret = new ShowListTrl(uri, conn, JarClassesViewControl.CreateControl, JarClassesViewControl.CreateJarClassesViewTrl);
			ret.Sql = sqlJarFiles;
			ret.Name = "Classes";
			ret.Description = description;
			ret.HelpFile = "Toad.chm";
			ret.HelpTopic = "1003";
			ret.QueryDone += new EventHandler(JarDataTrlQueryDone);
			TrlParser Parser = new TrlParser(uri);
			ret.Parameters = new object[] { Parser.Schema, Parser.DatabaseObject };
			return ret;
		}
        /// <summary>
        /// Each query LEFT JOINs the contents, so a JAR with no classes still returns one row with
        /// null CLASS and CLASS_SOURCE. A JAR with three classes returns three rows.
        /// </summary>
        public static new void Init()
		{
			// SQL...
			sqlJarFiles = new Sql(typeof(JarObjectTrl), "ShowAllJarFiles", "Show All Jar Files", @"SELECT S.JAR_ID, S.JARSCHEMA, S.DEFINER, S.JAR_DATA, S.ALTEREDTS, S.CREATEDTS, S.DEFINERTYPE,
      C.CLASS, C.CLASS_SOURCE
    FROM SYSIBM.SYSJAROBJECTS S LEFT JOIN SYSIBM.SYSJARCONTENTS C ON 
     S.JARSCHEMA = C.JARSCHEMA AND S.JAR_ID = C.JAR_ID
     WHERE S.JARSCHEMA = ? AND S.JAR_ID = ?
     FOR FETCH ONLY WITH UR", "DB2", "8.1");

			sqlJarClasses = new Sql(typeof(JarObjectTrl), "ShowJarClasses", "Show Jar Classes", @"SELECT S.JARSCHEMA, S.DEFINER, S.ALTEREDTS, S.CREATEDTS, S.DEFINERTYPE,
    C.CLASS, C.CLASS_SOURCE
  FROM SYSIBM.SYSJAROBJECTS S LEFT JOIN SYSIBM.SYSJARCONTENTS C ON 
    S.JARSCHEMA = C.JARSCHEMA AND S.JAR_ID = C.JAR_ID
    WHERE S.JARSCHEMA = ? AND S.JAR_ID = ?
    FOR FETCH ONLY WITH UR", "DB2", "8.1");

			sqlJavaSourceCode = new Sql(typeof(JarObjectTrl), "ShowJavaSourceCode", "Show Java Source Code", @"SELECT C.CLASS_SOURCE
        FROM SYSIBM.SYSJAROBJECTS S LEFT JOIN SYSIBM.SYSJARCONTENTS C ON 
        S.JARSCHEMA = C.JARSCHEMA AND S.JAR_ID = C.JAR_ID
        WHERE S.JARSCHEMA = ? AND S.JAR_ID = ?
        FOR FETCH ONLY WITH UR", "DB2", "8.1");

			// The DB2ZOS 9.1 text of the jar files query selects no DEFINER or DEFINERTYPE column.
			sqlJarFiles.Add(@"SELECT S.JAR_ID, S.JARSCHEMA, S.JAR_DATA, S.ALTEREDTS, S.CREATEDTS,
      C.CLASS, C.CLASS_SOURCE
    FROM SYSIBM.SYSJAROBJECTS S LEFT JOIN SYSIBM.SYSJARCONTENTS C ON 
     S.JARSCHEMA = C.JARSCHEMA AND S.JAR_ID = C.JAR_ID
     WHERE S.JARSCHEMA = ? AND S.JAR_ID = ?
     FOR FETCH ONLY WITH UR", "DB2ZOS", "9.1");
		}

		/// <summary>
		/// Each call builds a new dependency trl; nothing is cached between calls.
		/// </summary>
		public TrlCollection GetDependUses()
		{
			JarObjectDependencyTrl depTrl = new JarObjectDependencyTrl(Location + "/DEPENDENCY", Connection);
			return depTrl.GetDependUses();
		}
		public TrlCollection GetDependUsedBy()
		{
			JarObjectDependencyTrl depTrl = new JarObjectDependencyTrl(Location + "/DEPENDENCY", Connection);
			return depTrl.GetDependUsedBy();
		}
	}
}
