// Stand-in for the desktop host's Toad Views: one view, kept as an XML file (name, query, database, connection name).
using System.IO;
using System.Xml;
using Quest.Toad.VirtualViews.ToadView;

namespace Quest.Toad.VirtualViews
{
    public class VirtualViewItem
    {
        public string Name { get; set; }
        public string FileName { get; set; }
        public ToadViewTrl ViewTrl { get; set; }

        public void SaveXML()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("ToadView");
            doc.AppendChild(root);
            root.SetAttribute("Name", Name ?? string.Empty);
            if (ViewTrl != null)
            {
                root.SetAttribute("Location", ViewTrl.Location ?? string.Empty);
                root.SetAttribute("DefaultSchema", ViewTrl.DefaultSchema ?? string.Empty);
                root.SetAttribute("Connection", ViewTrl.OriginalConnectionName ?? string.Empty);
                root.AppendChild(doc.CreateElement("Statement")).InnerText = ViewTrl.Statement ?? string.Empty;
            }
            string dir = Path.GetDirectoryName(FileName);
            if (!string.IsNullOrEmpty(dir))
                Directory.CreateDirectory(dir);
            doc.Save(FileName);
        }

        /// <summary>The view saved in the file, or null when there is no such file.</summary>
        public static VirtualViewItem LoadFromXml(string fileName)
        {
            string path = VirtualViewsContents.LocalPath(fileName);
            if (!File.Exists(path))
                return null;
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            XmlElement root = doc.DocumentElement;
            XmlNode statement = root.SelectSingleNode("Statement");
            return new VirtualViewItem
            {
                Name = root.GetAttribute("Name"),
                FileName = path,
                ViewTrl = new ToadViewTrl(root.GetAttribute("Location"), statement == null ? string.Empty : statement.InnerText,
                    root.GetAttribute("DefaultSchema"), root.GetAttribute("Connection"), null)
            };
        }
    }
}
