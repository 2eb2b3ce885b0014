// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Util.Extensions
{
    public static class StringExtensions
    {
        /// <summary>The index of the first character where the two texts differ (the shorter length when one starts the other).</summary>
        public static int GetFirstDiffIndex(this string text, string other)
        {
            text = text ?? string.Empty;
            other = other ?? string.Empty;
            int n = System.Math.Min(text.Length, other.Length);
            for (int i = 0; i < n; i++) if (text[i] != other[i]) return i;
            return n;
        }
    }
}
