// Stand-in for DevExpress Utils (not served): the cultures known to the runtime (the spreadsheet's currency list is built from them).
using System.Collections.Generic;
using System.Globalization;

namespace DevExpress.Utils
{
    public static class LanguageIdToCultureConverter
    {
        public static IEnumerable<CultureInfo> GetAllLanguages()
        {
            return CultureInfo.GetCultures(CultureTypes.SpecificCultures);
        }
    }
}
