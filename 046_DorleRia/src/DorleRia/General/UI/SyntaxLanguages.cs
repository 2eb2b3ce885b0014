/*
 * Builds and caches syntax-highlighting languages for the editor control. The constructor seeds
 * the collection with plain text. GetLanguage turns an id into a key through LanguageToKey; on a
 * cache miss it loads the matching XML definition embedded in this assembly through
 * DynamicSyntaxLanguage.LoadFromXml and stores it, so later calls for the same id return the
 * stored instance. TOAD_LANG is the exception: it is read from a stream the caller supplies,
 * remembered across calls, and reparsed on every request without being cached. KeyToLanguage maps
 * the key strings back to ids.
 */
namespace DorleRia.General.UI
{
    using System;
    using ActiproSoftware.SyntaxEditor;
    using ActiproSoftware.ComponentModel;
    using ActiproSoftware.SyntaxEditor.Addons.Dynamic;

    /// <summary>
    /// Provide work with syntax languages which will in syntax editor controls.
    /// Creates dictionary of language in memory - adds them to <see cref="SyntaxLanguages.Languages"/>.
    /// </summary>
    public class SyntaxLanguages
    {
        /// <summary>
        /// Each member is a single distinct bit, but every switch below maps only single members,
        /// so a combined value such as SQL | XML reaches the default case of LanguageToKey and
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        [Flags]
        /// <summary>
        /// Definition language identification constant.
        /// </summary>
        public enum Language : uint
        {
            Plain   = 0x0001,
            SQL     = 0x0002,
            XML     = 0x0004,
            VBScript= 0x0008,
            JScript = 0x0010,
            CSharp  = 0x0020,
            SQL_MS  = 0x0040,
            SQL_My  = 0x0080,
            SQL_DB2 = 0x0100,
            SQL_ORACLE = 0x0200,
            CSharp_General = 0x0400,
            SQL_MS_General = 0x0800,
            SQL_My_General = 0x1000,
            SQL_DB2_General= 0x2000,
            SQL_ORACLE_General = 0x4000,
            /// <summary>
            /// TOAD_LANG has no embedded resource; it can be produced only by the stream overload
            /// of GetLanguage.
            /// </summary>
            TOAD_LANG= 0x8000,
        };

        #region class fields

        /// <summary>
        /// SyntaxLanguage storage.
        /// </summary>
        private SyntaxLanguageCollectionAdv m_synlangcol;
        /// <summary>
        /// Currently TOAD_LANG instance. Saved for reuse when is needed GetLanguage().
        /// </summary>
        private System.IO.Stream m_ToadLangStream;

        #endregion class fields

        /// <summary>
        /// Constructor of SyntaxLanguages class instance. 
        /// </summary>
        public SyntaxLanguages()
        {
            // Seeding the cache with the library's plain-text language lets Plain requests be
            // answered by lookup, since Plain is never loaded from a resource.
            m_synlangcol = new SyntaxLanguageCollectionAdv();
            m_synlangcol.Add(SyntaxLanguage.PlainText);
        }

        /// <summary>
        /// This is the live cache: every language loaded by the two-argument GetLanguage stays here
        /// for the life of the instance.
        /// </summary>
        public SyntaxLanguageCollectionAdv Languages { get { return m_synlangcol; } }

        /// <summary>
        /// Adds new sytax language to Languages collection or does't find it in collection
        /// </summary>
        /// <param name="language">Identificator of desired language</param>
        /// <param name="bSemanticParsing">Indicatior for build IL from source file or it does't use at all.</param>
        /// <returns></returns>
        public SyntaxLanguage GetLanguage(SyntaxLanguages.Language language, Boolean bSemanticParsing)
        {
            SyntaxLanguage synlang = null;
            // Key conversion runs first, so an unmapped or combined id throws from LanguageToKey
            // before the cache or any resource is touched.
            string strkey = this.LanguageToKey(language);

            // Only a miss loads a definition. A later hit depends on the collection finding the
            // loaded language under the string returned by LanguageToKey.
            if (!this.Languages.Contains(strkey))
            {
                string strDynLangDef = string.Empty;

                // Each case names a resource embedded in this assembly. TOAD_LANG is not listed,
                // so asking this overload for it on a miss throws; callers must use the stream
                // overload instead.
                switch (language)
                {
                    case Language.SQL: strDynLangDef = "DorleRia.General.UI.SyntaxEditor.Languages.Language.SQL.xml"; break;
                    case Language.XML: strDynLangDef = "DorleRia.General.UI.SyntaxEditor.Languages.Language.XML.xml"; break;
					case Language.VBScript: strDynLangDef = "DorleRia.General.UI.SyntaxEditor.Languages.Language.VBScript.xml"; break;
					case Language.JScript: strDynLangDef = "DorleRia.General.UI.SyntaxEditor.Languages.Language.JScript.xml"; break;
					case Language.CSharp_General: strDynLangDef = "DorleRia.General.UI.SyntaxEditor.Languages.Language.CSharp.General.xml"; break;
                    case Language.CSharp: strDynLangDef = "DorleRia.General.UI.SyntaxEditor.Languages.Language.CSharp.xml"; break;
                    case Language.SQL_MS_General: strDynLangDef= "DorleRia.General.UI.SyntaxEditor.Languages.Language.SQL.SqlServer.General.xml"; break;
                    case Language.SQL_MS: strDynLangDef = "DorleRia.General.UI.SyntaxEditor.Languages.Language.SQL.SqlServer.xml"; break;
                    case Language.SQL_My_General: strDynLangDef = "DorleRia.General.UI.SyntaxEditor.Languages.Language.SQL.MySQL.General.xml"; break;
                    case Language.SQL_My: strDynLangDef = "DorleRia.General.UI.SyntaxEditor.Languages.Language.SQL.MySQL.xml"; break;
                    case Language.SQL_DB2_General: strDynLangDef = "DorleRia.General.UI.SyntaxEditor.Languages.Language.SQL.DB2.General.xml"; break;
                    case Language.SQL_DB2: strDynLangDef = "DorleRia.General.UI.SyntaxEditor.Languages.Language.SQL.DB2.xml"; break;
                    case Language.SQL_ORACLE_General: strDynLangDef = "DorleRia.General.UI.SyntaxEditor.Languages.Language.SQL.Oracle.General.xml"; break;
                    case Language.SQL_ORACLE: strDynLangDef = "DorleRia.General.UI.SyntaxEditor.Languages.Language.SQL.Oracle.xml"; break;
                    default:
                        throw new System.ArgumentOutOfRangeException("language", "DorleRia.General.UI.SyntaxLanguages.GetLanguage() Unknown syntax language key string.");

                    // Plain only breaks, leaving the resource name empty; the check below then
                    // skips loading for it.
                    case Language.Plain:
                        break;
                }

                // For Plain nothing is loaded, and the result comes from the indexer lookup below,
                // relying on the entry added by the constructor.
                if (language != Language.Plain)
                {
                    // GetManifestResourceStream returns null when no resource has exactly this
                    // case-sensitive name, so the strings above must match the embedded resource
                    // names exactly.
                    System.IO.Stream strm = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(strDynLangDef);
                    synlang = DynamicSyntaxLanguage.LoadFromXml(strm, 0);
                    // Example: SQL_MS gives the key "SQL (SQLServer)"; on the first call it
                    // misses, SqlServer.xml is loaded, added here and returned directly; a second
                    // call hits and returns that same stored object.
                    this.Languages.Add(synlang);
                }
            }

            // synlang is still null on a cache hit or for Plain, so the stored instance is fetched
            // by key and repeated calls share one object.
            if (synlang == null)
                synlang = this.Languages[strkey];

            return synlang;
        }

        /// <summary>
        /// Adds new sytax language to Languages collection or does't find it in collection
        /// </summary>
        /// <param name="language"></param>
        /// <param name="bSemanticParsing"></param>
        /// <param name="ToadLanguageStream"></param>
        /// <returns></returns>
        public SyntaxLanguage GetLanguage(SyntaxLanguages.Language language, Boolean bSemanticParsing, 
                                          System.IO.Stream ToadLanguageStream)
        {
            // Only TOAD_LANG uses the stream; any other id delegates to the cached path and
            // ignores the stream argument.
            if (language == SyntaxLanguages.Language.TOAD_LANG)
            {
                // A null argument keeps the stream remembered from an earlier call, so a caller
                // can supply it once and pass null later. The stream is held but never disposed
                // here, so it must stay open and readable.
                if (ToadLanguageStream != null)
                    this.m_ToadLangStream = ToadLanguageStream;

                if (m_ToadLangStream != null)
                {
                    // Rewinding is needed because an earlier LoadFromXml leaves the position past
                    // the data; this requires a seekable stream, otherwise Seek throws
                    // NotSupportedException.
                    m_ToadLangStream.Seek(0, System.IO.SeekOrigin.Begin);
                    // The result is not added to Languages, so each call reparses the stream and
                    // returns a new instance.
                    SyntaxLanguage synlang = DynamicSyntaxLanguage.LoadFromXml(this.m_ToadLangStream, 0);
                    return synlang;
                }
                else  {
                    // With no stream ever supplied, the request falls back to plain text instead
                    // of throwing.
                    return GetLanguage(Language.Plain, bSemanticParsing);
                }
            }
            else
                return GetLanguage(language, bSemanticParsing);
        }
        /// <summary>
        /// Adds new sytax language to Languages collection or does't find it in collection
        /// </summary>
        /// <param name="language"></param>
        /// <param name="ToadLanguageStream"></param>
        /// <returns></returns>
        public SyntaxLanguage GetLanguage(SyntaxLanguages.Language language, System.IO.Stream ToadLanguageStream)
        {
            // Same as the three-argument overload with semantic parsing off.
            return GetLanguage(language, false, ToadLanguageStream);
        }
        /// <summary>
        /// Adds new sytax language to Languages collection or does't find it in collection
        /// </summary>
        /// <param name="language">Identificator of desired language</param>
        /// <returns></returns>
        public SyntaxLanguage GetLanguage(SyntaxLanguages.Language language)
        {
            // Cached path only; for TOAD_LANG this throws on a miss, because no resource is mapped
            // for it.
            return GetLanguage(language, false);
        }

        /// <summary>
        /// Gets sytax language key string to use in collections.
        /// </summary>
        /// <param name="language">language for converion</param>
        /// <returns>Corresponding language key string</returns>
        public string LanguageToKey(SyntaxLanguages.Language language)
        {
            string strkey;

            // These strings are the cache keys and must stay in step with the cases of
            // KeyToLanguage, or a round trip through both methods fails.
            switch(language)
            {
                case Language.Plain: strkey = "Plain Text"; break;
                case Language.SQL: strkey = "SQL (General)"; break;
                case Language.XML: strkey = "XML (General)"; break;
                case Language.VBScript: strkey = "VBScript (General)"; break;
                case Language.JScript: strkey = "JScript (General)"; break;
                case Language.CSharp_General: strkey = "C# Common"; break;
                case Language.CSharp: strkey =  "C# (General)"; break;
                case Language.SQL_MS_General: strkey =  "SQL Common (SQLServer)"; break;
                case Language.SQL_MS: strkey =  "SQL (SQLServer)"; break;
                case Language.SQL_My_General: strkey =  "SQL Common (MySQL)"; break;
                case Language.SQL_My: strkey =  "SQL (MySQL)"; break;
                case Language.SQL_DB2_General: strkey =  "SQL Common (DB2)"; break;
                case Language.SQL_DB2: strkey =  "SQL (DB2)"; break;
                case Language.SQL_ORACLE_General: strkey =  "SQL Common (Oracle)"; break;
                case Language.SQL_ORACLE: strkey =  "SQL (ORACLE)"; break;
                case Language.TOAD_LANG: strkey = "TOAD_LANG"; break;

                default:
                    // Reached by combined flag values or any number not declared in the enum.
                    throw new System.ArgumentOutOfRangeException("language", "DorleRia.General.UI.SyntaxLanguages.LanguageToKey() Unknown syntax language identificator.");
            }

            return strkey;
        }

        /// <summary>
        /// Converter of SyntaxLanguages.Language
        /// </summary>
        /// <param name="key">implicit key</param>
        /// <returns>Correponding SyntaxLanguages.Language value</returns>
        static public SyntaxLanguages.Language KeyToLanguage(string key)
        {
            SyntaxLanguages.Language language;

            // Matching is exact and case-sensitive, and a null key reaches the default case and
            // throws. Both "SQL" and "SQL (General)" map to SQL, so KeyToLanguage("SQL") followed
            // by LanguageToKey gives "SQL (General)", not the original string.
            switch (key)
            {
                case "Plain Text" : language = Language.Plain; break;
                case "SQL" : language =  Language.SQL; break;
                case "SQL (General)" : language =  Language.SQL; break;
                case "XML (General)" : language = Language.XML; break;
                case "VBScript (General)" : language = Language.VBScript; break;
                case "JScript (General)" : language = Language.JScript; break;
                case "C# Common" : language = Language.CSharp_General; break;
                case "C# (General)" : language = Language.CSharp; break;
                case "SQL Common (SQLServer)" : language = Language.SQL_MS_General; break;
                case "SQL (SQLServer)" : language = Language.SQL_MS; break;
                case "SQL Common (MySQL)" : language = Language.SQL_My_General; break;
                case "SQL (MySQL)" : language = Language.SQL_My; break;
                case "SQL Common (DB2)" : language = Language.SQL_DB2_General; break;
                case "SQL (DB2)" : language = Language.SQL_DB2; break;
                case "SQL Common (Oracle)" : language = Language.SQL_ORACLE_General; break;
                case "SQL (ORACLE)" : language = Language.SQL_ORACLE; break;
                // TOAD_LANG maps back to its id, but turning that id into a language still needs
                // the stream overload of GetLanguage.
                case "TOAD_LANG" : language = Language.TOAD_LANG; break;

                default :
                    throw new System.ArgumentOutOfRangeException("key", "DorleRia.General.UI.SyntaxLanguages.KeyToLanguage() Unknown syntax key identificator.");
            }

            return language;
        }
    }
}
