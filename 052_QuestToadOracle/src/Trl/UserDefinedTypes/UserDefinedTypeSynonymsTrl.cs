/*
 * Lists the synonyms whose target owner and name match this user-defined type, shown in a grid.
 * Init fills the shared entry with the same text twice: once against SYS.ALL_SYNONYMS for NONDBA
 * and once against SYS.DBA_SYNONYMS for DBA. The constructor binds the type's schema and name from
 * its URI.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Oracle.Trl.Tables;
using Quest.Toad.Processing;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.FastData;

namespace Quest.Toad.Oracle.Trl.UserDefinedTypes
{
    internal sealed class UserDefinedTypeSynonymsTrl : SqlTrl, ITrlShowExtended
    {
        private static Sql SynonymsTrlSql = new Sql(typeof(UserDefinedTypeSynonymsTrl), "UserDefinedTypeSynonymsTrl", "Get Synonums that use this User Data Type");

        /// <summary>
        /// {0} is the full view name. TABLE_OWNER and TABLE_NAME describe the synonym's target, so
        /// :f1 and :f2 match the type's schema and name.
        /// </summary>
        private static string GetSynonyms =
            @"SELECT OWNER ""Owner"", " +
            @"SYNONYM_NAME ""Name"" " +
            @"FROM {0} " +
            @"WHERE TABLE_OWNER = :f1 " +
            @"AND TABLE_NAME = :f2";

        public UserDefinedTypeSynonymsTrl(string uri, IConnection conn)
            : base(uri, conn)
        {
            Sql = SynonymsTrlSql;
            TrlParser trlParser = new TrlParser(uri);
            Parameters = new object[] { trlParser.Schema, trlParser.DatabaseObject };
            Name = Global.GetString("Synonyms");
        }

        public static void Init()
        {
            SynonymsTrlSql.Add(String.Format(GetSynonyms, "SYS.ALL_SYNONYMS"), "Oracle", "8.1", "NONDBA");
            SynonymsTrlSql.Add(String.Format(GetSynonyms, "SYS.DBA_SYNONYMS"), "Oracle", "8.1", "DBA");
        }

        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }

        /// <summary>
        /// Reuses the previous control when it is a grid view, otherwise creates one. The explicit
        /// ITrlShow.Show passes null, so it always creates one.
        /// </summary>
        public Control Show(Control previous)
        {
            Quest.Toad.Dov.BaseGridViewControl control = previous as Quest.Toad.Dov.BaseGridViewControl;
            if (control == null)
            {
                control = new Quest.Toad.Dov.BaseGridViewControl();
            }
            control.Trl = this;
            return control;
        }

        Control ITrlShow.Show()
        {
            return Show(null);
        }

    }
}
