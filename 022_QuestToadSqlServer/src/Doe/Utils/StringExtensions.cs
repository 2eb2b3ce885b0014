namespace Quest.Toad.SqlServer.Doe.Utils
{
    /// <summary>Helpers for writing values into T-SQL literals.</summary>
    public static class StringExtensions
    {
        /// <summary>The text with each single quote doubled, for use inside N'...'.</summary>
        public static string DuplicateQuotas(this string text)
        {
            return text == null ? null : text.Replace("'", "''");
        }
    }
}
