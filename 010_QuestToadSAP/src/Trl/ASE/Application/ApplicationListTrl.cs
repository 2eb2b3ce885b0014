/*
 * Lists client application names seen in the server's process table, one ApplicationTrl per
 * distinct name. Init registers the same query under two version tags on the public static
 * SqlApplications, and the constructor selects it. CreateTrl turns column 0 of each row into a
 * leaf node. The list sits under the Server Security parent and uses the live object cache.
 */
using System.Text;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Trl.ASE.Application
{
    public sealed class ApplicationListTrl : BaseSybaseSqlTrl, ITrlType, ITrlImages
    {

        /// <summary>
        /// Public, so other code can run or extend the same statement.
        /// </summary>
        public static readonly Sql SqlApplications = new Sql(typeof(ApplicationListTrl), "Applications", "List of application binding objects");

        public ApplicationListTrl(IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(ApplicationListTrl), null, null, null, null, conn), conn)
        {
            Sql = SqlApplications;
        }

        protected override ITrl CreateTrl(FastRow row)
        {
            string applicationName = string.Empty;
            if(row[0] != null) applicationName = row[0].ToString();
            // Only the name is used. No login data is passed, so the child gets null.
            ApplicationTrl trl = new ApplicationTrl(Connection, applicationName, null);
            return trl;
        }

        public static void Init()
        {
            StringBuilder sql = new StringBuilder();
            // Names are trimmed on both sides before DISTINCT, so "isql " and "isql" collapse into
            // one row. CreateTrl does not read the constant 'sp' type column.
            sql.AppendLine("select distinct rtrim(ltrim(program_name)) as name, " +
                                                "\r\n'sp' as type " +
                                                "\r\nfrom master.dbo.sysprocesses " +
                                                "\r\nwhere program_name NOT IN (NULL, ' ') ");

            SqlApplications.Add(sql.ToString(), "ASE", "11.0.0");
            // Registers identical text under the second tag.
            SqlApplications.Add(sql.ToString(), "ASE", "15.0.0");
        }

        public override string Description
        {
            get 
            {
                return Global.GetString("List of Applications"); 
            }
        }

        public override string Name
        {
            get 
            {
                return Global.GetString("Applications");
            }
        }

        public bool InSchema
        {
            get { return false; }
        }

        protected override object EncapsulateData(object data)
        {
            return new global::Quest.Toad.Cache.DBObjectLiveCache(this, data);
        }

        #region ITrlParent Members

        public string ParentDescription
        {
            get { return global::Quest.Toad.Util.Global.GetString("Server Security"); }
        }

        #endregion

        #region BackgroundObject Members

        public string SubFolder
        {
            get { return null; }
        }

        #endregion

        #region ITrlImages Members

        public int ImageIndex
        {
            // The folder uses 429, while each ApplicationTrl uses 428.
            get { return 429; }
        }

        public int SelectedImageIndex
        {
            get { return ImageIndex; }
        }

        public int StateImageIndex
        {
            get { return -1; }
        }
        #endregion
    }
}
