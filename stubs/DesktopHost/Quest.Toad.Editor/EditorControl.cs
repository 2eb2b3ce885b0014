// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;

namespace Quest.Toad.Editor
{
    /// <summary>The SQL editor; plug-ins use its file helpers.</summary>
    public partial class EditorControl : System.Windows.Forms.UserControl
    {
        /// <summary>The encoding of a text file from its byte-order mark (UTF-8 without one).</summary>
        public static Encoding FileEncoding(string fileName)
        {
            using (var reader = new StreamReader(fileName, new UTF8Encoding(false), true))
            {
                reader.Peek();
                return reader.CurrentEncoding;
            }
        }
    }
}
