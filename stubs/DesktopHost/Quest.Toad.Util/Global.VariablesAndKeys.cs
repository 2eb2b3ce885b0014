// Stand-in for the desktop host's Global: the members the workflow engine calls (exit code, variables, keys, log folder).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Quest.Toad.Db;

namespace Quest.Toad.Util
{
    public static partial class Global
    {
        /// <summary>The exit code batch mode returns.</summary>
        public static int ExitCode { get; set; }

        /// <summary>True while workbooks run (their variables are then the shared ones).</summary>
        public static bool WorkflowMode { get; set; }

        /// <summary>Set when bind-variable values changed and parameters must be reread.</summary>
        public static bool UpdateVariables { get; set; }

        /// <summary>Gives the workbook variables; set by the workbook window.</summary>
        public static Func<IEnumerable<IToadDataParameter>> GetVariablesMethod { get; set; }

        /// <summary>Where workbook logs are written.</summary>
        public static string WorkbookLogDirectory
        {
            get
            {
                string dir = Path.Combine(ApplicationLocalData, "Workbook Logs");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        /// <summary>The application's file key; it is not part of this code base, so none is set here and files are written without one.</summary>
        public static string DecryptKey { get; set; }

        public static string GetDecryptKey()
        {
            return DecryptKey;
        }

        /// <summary>Symmetric: applying it twice with the same key gives the text back. Without a key the text is returned as it is.</summary>
        public static string EncryptOrDecrypt(string text, string key)
        {
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(key))
                return text;
            StringBuilder sb = new StringBuilder(text.Length);
            for (int i = 0; i < text.Length; i++)
                sb.Append((char)(text[i] ^ key[i % key.Length]));
            return sb.ToString();
        }

        private const string Base32Alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ234567";

        public static string Base32Encode(byte[] data)
        {
            StringBuilder sb = new StringBuilder();
            int buffer = 0, bits = 0;
            foreach (byte b in data)
            {
                buffer = (buffer << 8) | b;
                bits += 8;
                while (bits >= 5)
                {
                    sb.Append(Base32Alphabet[(buffer >> (bits - 5)) & 31]);
                    bits -= 5;
                }
            }
            if (bits > 0)
                sb.Append(Base32Alphabet[(buffer << (5 - bits)) & 31]);
            return sb.ToString();
        }

        public static byte[] Base32Decode(string text)
        {
            List<byte> bytes = new List<byte>();
            int buffer = 0, bits = 0;
            foreach (char c in text.TrimEnd('=').ToUpperInvariant())
            {
                int value = Base32Alphabet.IndexOf(c);
                if (value < 0)
                    throw new FormatException("Not a Base32 text.");
                buffer = (buffer << 5) | value;
                bits += 5;
                if (bits >= 8)
                {
                    bytes.Add((byte)((buffer >> (bits - 8)) & 255));
                    bits -= 8;
                }
            }
            return bytes.ToArray();
        }

        /// <summary>The statements of a script, one per chunk.</summary>
        public static IEnumerable<string> GetChunksText(IConnection connection, string sql)
        {
            return ScriptEngine.Split(sql ?? string.Empty);
        }

        /// <summary>Set by the open workbook: whether it is running all its workflows.</summary>
        public static Func<bool> IsWorkbookRunningAllMethod { get; set; }

        /// <summary>Whether values of the type are numbers (integral or floating/decimal).</summary>
        public static bool IsTypeNumericType(Type type)
        {
            if (type == null)
                return false;
            type = Nullable.GetUnderlyingType(type) ?? type;
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    return true;
                default:
                    return false;
            }
        }
    }
}
