// Stand-in for the desktop host's saved FTP connections: FTP connection elements kept in one XML file of the user's settings.
using System;
using System.IO;
using System.Xml;

namespace Quest.Toad.FTP
{
    public static partial class FTPStorage
    {
        /// <summary>The file of saved FTP connections (a root element holding one element per connection).</summary>
        public static string StorageFile
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "FTPConnections.xml"); }
        }

        /// <summary>The saved connection with the ConnectionName, or null.</summary>
        public static XmlElement GetConnectionData(string connectionName)
        {
            if (string.IsNullOrEmpty(connectionName) || !File.Exists(StorageFile))
                return null;
            XmlDocument doc = new XmlDocument();
            doc.Load(StorageFile);
            if (doc.DocumentElement == null)
                return null;
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                XmlElement element = node as XmlElement;
                if (element != null && element.GetAttribute("ConnectionName") == connectionName)
                    return element;
            }
            return null;
        }
    }
}
