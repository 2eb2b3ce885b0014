/*
 * Small static helpers for quoting an artifact key, formatting the local standard UTC offset,
 * classifying artifact types by name, writing a UTF-8 mark, SHA-256 hashing and buffering a stream
 * into memory.
 */
using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace RALLEREX.Web.Common
{
    public class Utils
    {
        /// <summary>
        /// Wraps each part in backticks: ("sales", "orders") gives "`sales`.`orders`".
        /// </summary>
        public static string ConcatArtifactKey(string database_name, string object_name)
        {
            return "`" + database_name + "`.`" + object_name + "`";
        }

        /// <summary>
        /// Uses the standard-time offset, so daylight saving is ignored, and keeps the hours and
        /// minutes of its TimeSpan text: -05:00:00 gives "-05:00", 05:30:00 gives "+05:30", and
        /// zero gives "+00:00".
        /// </summary>
        public static string GetLocalTimeBaseUtcOffsett()
        {
            var localTimeBaseUtcOffset = TimeZoneInfo.Local.BaseUtcOffset.ToString();
            var localTimefields = localTimeBaseUtcOffset.Split(':');
            localTimeBaseUtcOffset = localTimefields[0] + ":" + localTimefields[1];
            if (!localTimeBaseUtcOffset.Contains("-"))
            {
                localTimeBaseUtcOffset = "+" + localTimeBaseUtcOffset;
            }

            return localTimeBaseUtcOffset;
        }

        public static bool IsSnapshot(string type)
        {
            if (type == null)
                return false;
            return "SNAPSHOT".Equals(type, StringComparison.OrdinalIgnoreCase);
        }

        public static bool IsAutomationScript(string type)
        {
            if (type == null)
                return false;
            return "SCRIPT".Equals(type, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Writes at the stream's current position, so it must come before any text for a file to
        /// begin with the mark.
        /// </summary>
        public static void WriteUTF8OrderMarkByte(FileStream fs)
        {
            // 0xEF,0xBB,0xBF is the byte order mark for UTF8 Encoding.
            fs.WriteByte(0xEF);
            fs.WriteByte(0xBB);
            fs.WriteByte(0xBF);
        }
        /// <summary>
        /// Returns 64 lowercase hex characters, two per hash byte.
        /// </summary>
        public static string Hash(byte[] b)
        {
            using (SHA256 sha256Hash = SHA256.Create())
            {
                // ComputeHash - returns byte array
                byte[] bytes = sha256Hash.ComputeHash(b);

                // Convert byte array to a string
                StringBuilder builder = new StringBuilder();
                for (int i = 0; i < bytes.Length; i++)
                {
                    builder.Append(bytes[i].ToString("x2", CultureInfo.InvariantCulture));
                }
                return builder.ToString();
            }
        }

        /// <summary>
        /// Copies from the source's current position to its end and leaves the source there; the
        /// copy is rewound to 0 so readers start at its beginning, and the whole content is held in
        /// memory.
        /// </summary>
        public static Stream CopyStream(Stream sourceStream)
        {
            if (sourceStream == null)
            {
                return null;
            }
            Stream destStream = new MemoryStream();
            sourceStream.CopyTo(destStream);
            destStream.Position = 0;
            return destStream;
        }

        /// <summary>
        /// The pattern accepts any text without an inner line break, the empty string included.
        /// </summary>
        public static string PathValidRegex
        {
            get { return "^.*$"; }
        }
    }
}
