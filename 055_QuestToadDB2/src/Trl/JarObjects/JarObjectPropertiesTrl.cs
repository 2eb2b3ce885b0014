/*
 * Shows the properties of one JAR object. The schema and JAR id parsed from the trl location are
 * the two query parameters. Init registers a default query and a DB2ZOS 9.1 text that aliases
 * OWNER and OWNERTYPE as DEFINER and DEFINERTYPE, so both return the same column names. Done
 * renames those columns' captions before base completion runs. CreateJarObjectsPropertiesTrl
 * builds a ShowListTrl with the same query and parameters but an ObjectInfoViewControl.
 */
using System;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Dov;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.JarObjects
{
    public class JarObjectPropertiesTrl : DB2BaseSqlTrl, ITrlShowExtended
    {
        #region SQL
        /// <summary>
        /// The constructor copies this reference, so Init must run before any instance is built.
        /// </summary>
        private static Sql sqlJarObjectProperty;
        #endregion

        #region Constructor
        public JarObjectPropertiesTrl(string trl, IConnection conn) : base(trl, conn)
        {
            Sql = sqlJarObjectProperty;
            Name = GlobalString.Properties;
            // Order matters: the schema binds to JARSCHEMA and the object name to JAR_ID, matching
            // the two ? markers.
            Parameters = new object[] { Parser.Schema, Parser.DatabaseObject };
        }
        #endregion

        #region Init
        public static new void Init()
        {
            // SQL...
            sqlJarObjectProperty = new Sql(typeof(JarObjectPropertiesTrl), "ShowJarObjectsProperties",
               "Show JarObjects Properties",
               @"SELECT S.JAR_ID, S.JARSCHEMA, S.DEFINER, S.ALTEREDTS, S.CREATEDTS, S.DEFINERTYPE
    FROM SYSIBM.SYSJAROBJECTS S LEFT JOIN SYSIBM.SYSJARCONTENTS C ON 
     S.JARSCHEMA = C.JARSCHEMA AND S.JAR_ID = C.JAR_ID
     WHERE S.JARSCHEMA = ? AND S.JAR_ID = ?
     FOR FETCH ONLY WITH UR", "DB2", "8.1");
            // A second text is registered under DB2ZOS 9.1. Its aliases keep DEFINER and
            // DEFINERTYPE as column names, so SetCustomColumnCaptions works on both texts.
            sqlJarObjectProperty.Add(
                @"SELECT S.JAR_ID, S.JARSCHEMA, S.OWNER AS ""DEFINER"", S.ALTEREDTS, S.CREATEDTS, S.OWNERTYPE AS ""DEFINERTYPE""
    FROM SYSIBM.SYSJAROBJECTS S LEFT JOIN SYSIBM.SYSJARCONTENTS C ON 
     S.JARSCHEMA = C.JARSCHEMA AND S.JAR_ID = C.JAR_ID
     WHERE S.JARSCHEMA = ? AND S.JAR_ID = ?
     FOR FETCH ONLY WITH UR", "DB2ZOS", "9.1");
        }
        #endregion

        #region Trl

        /// <summary>
        /// Produces a generic list trl instead of this class, so the caption renaming in Done does
        /// not apply to it.
        /// </summary>
        public static ITrl CreateJarObjectsPropertiesTrl(string uri, IConnection conn, string description)
        {
            ShowListTrl ret = new ShowListTrl(uri, conn, ObjectInfoViewControl.CreateControl, null);

            TrlParser Parser = new TrlParser(uri);

            ret.Sql = sqlJarObjectProperty;
            ret.Name = GlobalString.Properties;
            ret.Parameters = new object[] { Parser.Schema, Parser.DatabaseObject };
            return ret;
        }
        #endregion

        #region ITrlShow Members

        /// <summary>
        /// Gets a property view from CheckControl, using the previous control if given, and binds
        /// this trl to it.
        /// </summary>
        public override Control Show(Control previous)
        {
            BasePropertyViewControl c = BasePropertyViewControl.CheckControl(this, previous);
            c.Trl = this;
            return c;
        }

        /// <summary>
        /// Passing null gives CheckControl no earlier control to consider.
        /// </summary>
        Control ITrlShow.Show()
        {
            return Show(null);
        }

        #endregion

        /// <summary>
        /// Captions are renamed first, so they are already set when the base completion logic runs.
        /// </summary>
        protected override void Done(object sender, EventArgs args)
        {
            this.SetCustomColumnCaptions(FastTable);
            base.Done(sender, args);
        }

        /// <summary>
        /// Renames the internal column names to display captions; only JAR_ID gets a literal
        /// caption.
        /// </summary>
        private void SetCustomColumnCaptions(FastTable table)
        {
            FastUtil.RenameCaption(table, "JAR_ID", "Jar package ID");
            FastUtil.RenameCaption(table, "JARSCHEMA", DB2Captions.Schema);
            FastUtil.RenameCaption(table, "DEFINER", DB2Captions.Definer);
            FastUtil.RenameCaption(table, "ALTEREDTS", DB2Captions.Altered);
            FastUtil.RenameCaption(table, "CREATEDTS", DB2Captions.Created);
            FastUtil.RenameCaption(table, "DEFINERTYPE", DB2Captions.DefinerType);
        }
    }
}
