using System.Text;

namespace RALLEREXService.Common
{
    /// <summary>
    /// Conversions between binary values and their text forms.
    /// </summary>
    public static class ConvertUtil
    {
        /// <summary>
        /// Writes the bytes as upper-case hex, two characters a byte, as MySQL's HEX() does.
        /// </summary>
        public static string BytesToHexString(this byte[] bytes)
        {
            var sb = new StringBuilder(bytes.Length * 2);
            foreach (var b in bytes)
            {
                sb.Append(b.ToString("X2"));
            }
            return sb.ToString();
        }
    }
}
