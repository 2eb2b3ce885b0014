/*
 * Lists the synonyms that point at one sequence, matching the synonym's table owner and table name
 * against the sequence's schema and name from the TRL. Init fills the shared query template twice,
 * once with ALL_SYNONYMS for NONDBA and once with DBA_SYNONYMS for DBA; it must run before any
 * instance queries. Show shows the result in a grid control and reuses the previous one when it is
 * already a grid.
 */
using System;
using Quest.Toad.Util;
using Quest.Toad.Dov;
using Quest.Toad.Trl;

using Quest.Toad.Db;
using Quest.Toad.Cache;

namespace Quest.Toad.Oracle.Trl.Sequences
{

    public sealed class SequenceSynonymsTrl : SqlTrl, ITrlShowExtended, ITrlShow
    {
        #region SQL
        private static Sql SequenceSynonyms = new Sql(typeof(SequenceSynonymsTrl), "SequenceSynonyms",
            "Get synonyms for a Sequence");
        #endregion

        #region SQL Text
        /// <summary>
        /// {0} is replaced with the synonym view name in Init. :f1 and :f2 receive the schema and
        /// the sequence name.
        /// </summary>
        private static String GetSequenceSynonyms =
            "select OWNER \"Owner\", SYNONYM_NAME \"Namespace\"\n" +
            "  from  {0}\n" +
            "  where  table_owner = :f1\n" +
            "  and    table_name = :f2\n";
        #endregion

        public SequenceSynonymsTrl(string uri, IConnection conn)
            : base(uri, conn)
        {
            Sql = SequenceSynonyms;
            TrlParser trlp = new TrlParser(uri);
            Parameters = new object[] { trlp.Schema, trlp.DatabaseObject };
            this.Name = Global.GetString( "Synonyms");
        }
        public static void Init()
        {
            SequenceSynonyms.Add(string.Format(GetSequenceSynonyms, "SYS.ALL_SYNONYMS"), "Oracle", "8.1", "NONDBA");
            SequenceSynonyms.Add(string.Format(GetSequenceSynonyms, "SYS.DBA_SYNONYMS"), "Oracle", "8.1", "DBA");
        }
        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }
        public System.Windows.Forms.Control Show(System.Windows.Forms.Control previous)
        {
           // A previous control of any other type is dropped, and a new grid is created.
           BaseGridViewControl result = previous as BaseGridViewControl;

           if (result == null)
           {
               result = new BaseGridViewControl();
           }
           result.Trl = this;

           return result;
        }
        /// <summary>
        /// The plain ITrlShow entry has no previous control, so it always builds a new grid.
        /// </summary>
        System.Windows.Forms.Control ITrlShow.Show()
        {
            return Show(null);
        }
    }
}
