/*
 * Represents one Oracle sequence in the TRL tree. GetTrls supplies five children (properties,
 * synonyms, used-by, grants and DDL script), each at the sequence's location plus its own suffix.
 * Source and RecreateSource both build a fresh DDLScriptTrl at "/SCRIPT" and return its script.
 * GetDropSql builds a DROP SEQUENCE statement. A static factory also creates a script TRL whose
 * query result is rewritten once the query finishes.
 */
using System;
using System.Text;
using Quest.Toad.Util;
using Quest.Toad.Dov;
using Quest.Toad.Trl;

using Quest.Toad.Db;
using Quest.Toad.Oracle.Dov;
using Quest.Toad.Oracle.Trl.DDLScript;
using Quest.Toad.Oracle.Trl.Privileges;


namespace Quest.Toad.Oracle.Trl.Sequences
{
    public sealed class SequenceTrl : ObjectTrl, ITrlDrop, ITrlSource
    {
        #region SQL
        private static Sql SequenceScript = new Sql(typeof(SequenceTrl), "SequenceScript",
            "Get script for a Sequence");
        #endregion

        #region SQL Text
        private static String GetScriptText =
            "Select '' \"Text\" from dual";
        #endregion

        public SequenceTrl(string location,IConnection conn) : base(location,conn)
        {
            Global.GetString("Sequence {0}", this.Name);
        }

        public static void Init() 
        {
            // GetScriptText has no {0} placeholder, so both variants register the same text; only
            // the DBA and NONDBA keys differ.
            SequenceScript.Add(string.Format(GetScriptText, "SYS.ALL_OBJECTS"), "Oracle", "8.1", "NONDBA");
            SequenceScript.Add(string.Format(GetScriptText, "SYS.DBA_OBJECTS"), "Oracle", "8.1", "DBA");
        }

        public override int ImageIndex
        {
            get
            {
                return (int)ImageIndexes.Sequence;
            }
        }

        public static ITrl CreateSequenceScriptTrl(string uri, Connection conn, string description)
        {
            // The ShowTrl builds its view through BasicScriptControl.CreateControl. Its bind
            // values are the schema and sequence name parsed from the uri.
            ShowTrl trl = new ShowTrl(uri, conn, new ShowTrlCallback(BasicScriptControl.CreateControl));
            TrlParser trlp = new TrlParser(uri);

            trl.Sql = SequenceScript;
            trl.Name = Global.GetString("Script");
            trl.Description = description;

            trl.HelpFile = "TS90.chm";
            trl.HelpTopic = "Sequences\\Create_Script.htm";
            trl.Parameters = new object[] { trlp.Schema, trlp.DatabaseObject };
            // The handler is a static method, so one subscription serves any number of script
            // TRLs; it finds its TRL through the sender.
            trl.QueryDone += CreateSequenceScriptTrlQueryDone;

            return trl;
        }
        private static void CreateSequenceScriptTrlQueryDone(object sender, EventArgs e)
        {
            BaseSqlTrl self = sender as BaseSqlTrl;

            if (self != null)
            {

                // Overwrites the Text column of the first row and then accepts the change, so the
                // edit is not left pending in the table. It expects the query to have returned at
                // least one row.
                self.FastTable.Rows[0]["Text"] = "CREATE OR REPLACE SEQUENCE ";
                self.FastTable.AcceptChanges();

            }
        }

        #region ObjectTrl Members

        public override TrlCollection GetTrls()
        {
            return new TrlCollection(new ITrl[]{
                new SequencesInfoTrl(Location+"/PROPERTIES", Connection),
                new SequenceSynonymsTrl(Location+"/SEQUENCESYNONYMS", Connection),
                new SequenceUsedByTrl(Location+"/SEQUENCEUSEDBY", Connection),
                new GrantsListTrl(Location+"/GRANTS", Connection),
                new DDLScriptTrl(Location+"/SCRIPT",Connection)
            });
        }
        #endregion

        #region ITrlSource Members

        /// <summary>
        /// Each read constructs a new DDLScriptTrl, so nothing is cached between reads.
        /// </summary>
        public string Source
        {
            get
            {
                DDLScriptTrl trl = new DDLScriptTrl(this.Location + "/SCRIPT", this.Connection);
                return trl.DDLScript;
            }
        }

        #endregion

        #region ITrlSource Members


        public string RecreateSource
        {
            get { return Source; }
        }

        #endregion

        #region ITrlDrop Members

        public string GetDropSql(object options)
        {
            TrlParser trlp = new TrlParser(this);
            StringBuilder sb = new StringBuilder();
            // Both parts are wrapped in double quotes. For example, schema S and object N give
            // DROP SEQUENCE "S"."N".
            sb.Append("DROP SEQUENCE \"");
            sb.Append(trlp.Schema);
            sb.Append("\".\"");
            sb.Append(trlp.DatabaseObject);
            sb.Append("\"");
            return sb.ToString();
        }

        public ITrl[] GetDropExtraTrls(object options)
        {

            return null;
        }

        #endregion
    }
}
