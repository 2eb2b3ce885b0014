using Xunit;

namespace DorleRia.General.UI.Tests
{
    public class SyntaxLanguagesTests
    {
        /// <summary>The key a language is stored under turns back into that language.</summary>
        [Theory]
        [InlineData("SQL (General)", SyntaxLanguages.Language.SQL)]
        [InlineData("SQL Common (DB2)", SyntaxLanguages.Language.SQL_DB2_General)]
        public void KeyToLanguage_KnowsTheStoredKeys(string key, SyntaxLanguages.Language language)
        {
            Assert.Equal(language, SyntaxLanguages.KeyToLanguage(key));
        }
    }
}
