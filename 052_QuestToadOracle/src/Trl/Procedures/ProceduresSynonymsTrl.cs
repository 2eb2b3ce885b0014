/*
 * Lists the synonyms, by owner and name, that point at a procedure, function or package, and shows
 * them in a grid. The query matches table_owner and table_name of the synonym views against the
 * parsed schema and object name, bound as :f1 and :f2. Init registers a DBA_synonyms text and an
 * ALL_synonyms text for the two access levels. Query results are wrapped in a DBObjectLiveCache
 * tied to this node.
 */
namespace Quest.Toad.Oracle.Trl.Procedures
{
    using Quest.FastData;
    using Quest.Toad.Cache;
    using Quest.Toad.Db;
    using Quest.Toad.Dov;
    using Quest.Toad.Trl;
    using Quest.Toad.Util;
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Show the synonyms for a procedure, function or a package.
    /// </summary>
    public sealed class ProceduresSynonymsTrl : SqlTrl, ITrlShowExtended
    {
		private static readonly Sql listSynonyms = new Sql(typeof(ProceduresSynonymsTrl), "listSynonyms", "Show synonyms");
			private static string synonyms = "SELECT owner \"Owner\", synonym_name \"Name\" FROM sys.{0}_synonyms " +
            "WHERE table_owner = :f1 AND table_name = :f2";

        /// <summary>
        /// Initializes a new instance of the ProceduresSynonymsTrl class.
        /// </summary>
        public ProceduresSynonymsTrl(string uri, IConnection conn)
            : base(uri, conn)
        {
            TrlParser parser = new TrlParser(uri);

            this.Sql = listSynonyms;
            this.Name = Global.GetString("Synonyms");
            // The description joins ProcedureListTrl.ConvertTypeName of the parsed type with the
            // localized Synonyms name.
            this.Description = Global.GetString("{0} {1}", ProcedureListTrl.ConvertTypeName(parser.Type), this.Name);
            // Schema is the synonym's table_owner and the object name is its table_name, in that
            // order.
            this.Parameters = new object[] { parser.Schema, parser.DatabaseObject };
        }

        #region Static Methods

        /// <summary>
        /// Initializes the ProceduresSynonymsTrl class.
        /// </summary>
        public static void Init()
        {
            listSynonyms.Add(String.Format(synonyms, "DBA"), "Oracle", "8.1", "DBA");
            listSynonyms.Add(String.Format(synonyms, "ALL"), "Oracle", "8.1", "NONDBA");
        }

        #endregion Static Methods

        #region Trl

        protected override object EncapsulateData(object data)
        {
            // The raw query result is handed on inside a DBObjectLiveCache built with this node.
            return new DBObjectLiveCache(this, data);
        }

        #endregion Trl

        #region Display

        public Control Show(Control previous)
        {
            // A previous grid control is reused; anything else, including the null passed by
            // ITrlShow.Show, gives a new one.
            BaseGridViewControl control = previous as BaseGridViewControl;
            if (control == null)
                control = new BaseGridViewControl();

            control.Trl = this;

            return control;
        }

        Control ITrlShow.Show()
        {
            return this.Show(null);
        }

        #endregion Display
    }
}
