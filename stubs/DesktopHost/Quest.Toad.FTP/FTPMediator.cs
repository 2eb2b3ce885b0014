// Stand-in for the desktop host's FTP connections: a connection description holding the FTP connection's XML
// (attributes ConnectionName and Save, the settings inside).
using System.Xml;
using Quest.Toad.ConnectionManager;

namespace Quest.Toad.FTP
{
    public class FTPMediator : ConnectMediator
    {
        public override string ProviderType { get { return "FTP"; } }

        /// <summary>The FTP connection element.</summary>
        public XmlNode XmlNode { get; private set; }

        protected override XmlDocument GenerateXmlDocument()
        {
            XmlDocument doc = new XmlDocument();
            if (XmlNode != null)
                doc.AppendChild(doc.ImportNode(XmlNode, true));
            return doc;
        }

        protected override void InitFromXmlDocument(XmlDocument doc)
        {
            XmlNode = doc.DocumentElement;
        }
    }
}
