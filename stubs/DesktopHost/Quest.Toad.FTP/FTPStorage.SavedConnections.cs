// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.IO;
using System.Xml;

namespace Quest.Toad.FTP
{
    public static partial class FTPStorage
    {
        /// <summary>The storage file.</summary>
        public static FileInfo path { get { return new FileInfo(StorageFile); } }

        /// <summary>The saved connections (a new document with an empty list when there is no file yet).</summary>
        public static XmlDocument FTPConnections()
        {
            XmlDocument doc = new XmlDocument();
            if (File.Exists(StorageFile))
            {
                doc.Load(StorageFile);
            }
            else
            {
                doc.LoadXml("<FTPStorage><FTPConnections/></FTPStorage>");
            }
            return doc;
        }
    }
}
