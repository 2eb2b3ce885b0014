/*
 * Holds the language code of one text analysis language entry.
 */
namespace Quest.Toad.SAPHana.Trl.SAPHana.Language
{
    public class AnalysisLanguageData
    {
        /// <summary>
        /// LanguageCode
        /// </summary>
        public string LanguageCode { get; set; }
        public AnalysisLanguageData()
        { }
    }
}
