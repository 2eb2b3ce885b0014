/*
 * Lists the text analysis languages known to the database under the fixed SYS location. Init
 * registers a query with no parameters on the shared statement. The base machinery passes each row
 * to CreateTrl, which makes the language name the node name and stores the language code in an
 * AnalysisLanguageData. Captions and images are fixed, and no extra display columns are offered.
 */
using System.Collections.Generic;
using System.Text;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Language
{
    using System;
    using Quest.FastData;
    using Quest.Toad.Db;
    using Quest.Toad.SAPHana.Trl.Base;
    using Quest.Toad.SAPHana.Util;
    using Quest.Toad.Trl;

    public sealed class AnalysisLanguageListTrl : BaseSAPHanaSqlTrl, ITrlImages, ITrlType, ITrlExtraColumnsAvailable
    {
        public static readonly Sql ListAnalysisLanguages = new Sql(typeof(AnalysisLanguageListTrl), "ListAnalysisLanguages", "List analysis languages in a schema or database.");


        /// <summary>
        /// The location schema is fixed to SYS whatever the connection, and no Parameters are set
        /// because the query has no placeholders.
        /// </summary>
        public AnalysisLanguageListTrl(IConnection conn) : base(TrlStrings.CreateNewStringTrl(typeof(AnalysisLanguageListTrl), "SYS", null, null, null, conn), conn)
        {
            this.Sql = ListAnalysisLanguages;
        }

        public static void Init()
        {
            var sb = new StringBuilder();
            // SELECT * returns every view column, but CreateTrl reads only LANGUAGE_NAME and
            // LANGUAGE_CODE.
            sb.Append("SELECT * FROM M_TEXT_ANALYSIS_LANGUAGES");
            ListAnalysisLanguages.Add(sb.ToString(), "SAP Hana", "1.0.0");
        }
        #region BaseSqlTrl overrides

        protected override ITrl CreateTrl(FastRow row)
        {
            AnalysisLanguageTrl langTrl = null;
            string rowLanguageName = string.Empty;
            string rowLanguageCode = string.Empty;

            // Null columns leave empty strings, so a row without a name yields a node with an
            // empty name.
            if (row["LANGUAGE_NAME"] != null)
                rowLanguageName = row["LANGUAGE_NAME"].ToString();

            if (row["LANGUAGE_CODE"] != null)
                rowLanguageCode = row["LANGUAGE_CODE"].ToString();
            
            AnalysisLanguageData dataLang = new AnalysisLanguageData() { LanguageCode = rowLanguageCode };
            langTrl = new AnalysisLanguageTrl(rowLanguageName, dataLang, this.Connection);

            return langTrl;
        }

        public override String Description
        {
            get { return "List of Languages"; }
        }

        public override string Name
        {
            get { return "Languages"; }
        }
        #endregion

        #region ITrlContainer Members

        public bool InSchema
        {
            get { return true; }
        }
        #endregion


        #region ITrlImages Members

        public string ParentDescription
        {
            get { return null; }
        }
        #endregion

        #region ITrlType Members

        public string SubFolder
        {
            get { return null; }
        }
        #endregion

        #region ITrlImages Members

        public int ImageIndex
        {
            get
            {
                return (int)ToadImages.CloudDictionaries;
            }
        }

        public int SelectedImageIndex
        {
            get
            {
                return (int)ToadImages.CloudDictionaries;
            }
        }

        public int StateImageIndex
        {
            get
            {
                return -1;
            }
        }
        #endregion


        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                // A fresh empty list on each read means no optional columns are offered for
                // languages.
                List<TrlExtraColumn> list = new List<TrlExtraColumn>();
                return list;
            }
        }
    }
}
