/*
 * Fetches a package spec's text from the source dictionary view, ordered by line, and shows it as
 * a script. Init registers the query against DBA_SOURCE or ALL_SOURCE by privilege level. The
 * constructor binds the schema and name and hooks QueryDone so the first line gets a CREATE OR
 * REPLACE prefix. Source reads the finished text back through BasicScriptControl.
 */
using System;
using System.Windows.Forms;
using Quest.Toad.Oracle.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.FastData;
using Quest.Toad.Db;

namespace Quest.Toad.Oracle.Trl.Procedures
{
    public sealed class PackageSpecSourceTrl : ShowTrl, ITrlSource
    {
        private static readonly Sql listPackageSpecCode = new Sql(
            typeof (PackageSpecSourceTrl), "listPackageSpecCode", "Show package spec code");
        /// <summary>
        /// {0} takes a full view name, and TYPE is fixed to 'PACKAGE', so only spec lines are
        /// returned.
        /// </summary>
        private static string packageSpecCode = "SELECT   text \"Text\" FROM {0} WHERE OWNER = :f1 AND NAME = :f2 AND TYPE = 'PACKAGE' ORDER BY LINE";

        public static void Init()
        {
            listPackageSpecCode.Add(string.Format(packageSpecCode, "SYS.DBA_SOURCE"), "Oracle", "8.1", "DBA");
            listPackageSpecCode.Add(string.Format(packageSpecCode, "SYS.ALL_SOURCE"), "Oracle", "8.1", "NONDBA");
        }

        public PackageSpecSourceTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            TrlParser parser = new TrlParser(trl);
            Name = Quest.Toad.Util.Global.GetString("Spec");
            Description = Quest.Toad.Util.Global.GetString("Package Spec {0}", Name);
            Sql = listPackageSpecCode;

            // Schema and object name fill :f1 and :f2.
            Parameters = new object[]
                             {
                                 parser.Schema, parser.DatabaseObject, parser.Type
                             };
            QueryDone += CreateScriptTrlQueryDone;
            ShowCallback += BasicScriptControl.CreateControl;
            HelpFile = "TS90.chm";
            HelpTopic = "Script.htm";
        }

        /// <summary>
        /// Prefixes only the first row. For example, "PACKAGE pkg AS" becomes "CREATE OR REPLACE
        /// PACKAGE pkg AS". AcceptChanges then commits the edit in the table. An empty result, or a
        /// sender that is not a BaseSqlTrl, is left unchanged.
        /// </summary>
        void CreateScriptTrlQueryDone(object sender, EventArgs e)
        {
            //in the Done event we need to format the text returned from the query

            BaseSqlTrl query = sender as BaseSqlTrl;
            if (query != null)
            {
                if (query.FastTable.Rows.Count > 0)
                {
                    string text = string.Format("CREATE OR REPLACE {0}", query.FastTable.Rows[0]["Text"]);
                    query.FastTable.Rows[0]["Text"] = text;
                    query.FastTable.AcceptChanges();
                }
            }
        }

        protected override void Done(object sender, EventArgs args)
        {
            base.Done(sender, args);
        }

        #region ITrlSource Members

        /// <summary>
        /// The text is read through BasicScriptControl, so it includes the prefix added on
        /// QueryDone.
        /// </summary>
        public string Source
        {
            get { return BasicScriptControl.GetTextFromTrl(this); }
        }

        public string RecreateSource
        {
            get { return this.Source; }
        }

        #endregion
    }
}
