/*
 * Represents one Java jar in a database as a browsable node: it shows a single info tab and can
 * produce the SQL that drops the jar.
 */
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Util;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE.Tabs;
using Quest.Toad.SAP.Trl.Base;

namespace Quest.Toad.SAP.Trl.ASE.Java
{
    public sealed class JavaJarTrl : BaseDatabaseObjectTrl, ITrlDrop
    {
        #region Constructor

        public JavaJarTrl(string database, string jarName, IConnection conn) : base(TrlStrings.CreateNewStringTrl(typeof(JavaJarTrl), database, jarName, null, null, conn), conn)
        {
        }

        #endregion


        public override TrlCollection GetTrls()
        {
            TrlCollection retTrls = new TrlCollection();

            // Inserting at position 0 of an empty collection makes the info tab the first and only
            // child.
            retTrls.Insert(0, JavaJarInfoTab.CreateTrl(this, Connection));

            return retTrls;
        }

        public override int ImageIndex
        {
            get { return (int)MainIcons.Folder; }
        }

        public override string Description
        {
            get { return Global.GetString("Java Jar - ") + Parser.DatabaseObject; }
        }


        #region ITrlDrop Members


        /// <summary>
        /// Builds the drop statement from Name with a fresh builder and ignores options;
        /// GetDropExtraTrls returns null, so no further trls are offered for dropping.
        /// </summary>
        public string GetDropSql(object options)
        {
            AseSqlBuilder sql = new AseSqlBuilder(Connection);
            sql.Batch = false;
            sql.DropJavaJar(Name);
            return sql.ToString();
        }

        public ITrl[] GetDropExtraTrls(object options)
        {
            return null;
        }

        #endregion
    }
}
