// Stand-in for ActiproSoftware SyntaxEditor (not served): a pattern language read from its XML definition
// (its key from the root element's Key attribute).
using System.IO;
using System.Xml;

namespace ActiproSoftware.SyntaxEditor.Addons.Dynamic
{
    public partial class DynamicSyntaxLanguage
    {
        public string Definition { get; private set; }

        public static DynamicSyntaxLanguage LoadFromXml(Stream stream, int encryptionKey)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(stream);
            XmlElement root = doc.DocumentElement;
            string key = root == null ? null : root.GetAttribute("Key");
            return new DynamicSyntaxLanguage(string.IsNullOrEmpty(key) ? (root == null ? "Unknown" : root.LocalName) : key, false) { Definition = doc.OuterXml };
        }
    }
}
