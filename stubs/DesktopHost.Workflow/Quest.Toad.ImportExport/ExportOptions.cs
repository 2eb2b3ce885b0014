// Stand-in for the desktop host's export options XML: <ExportList><Quest.Toad.ImportExport.ExportEngine Format=".."><FileConfiguration FileDirectory FileName FileExtension Overwrite/></...></ExportList>.
using System;
using System.IO;
using System.Xml;

namespace Quest.Toad.ImportExport
{
    public class ExportOptions
    {
        private const string EngineNode = "Quest.Toad.ImportExport.ExportEngine";

        public ExportFormat Format { get; set; }
        public string FileDirectory { get; set; }
        public string FileName { get; set; }
        public string FileExtension { get; set; }
        public bool Overwrite { get; set; }

        public string FullPath
        {
            get
            {
                string dir = (FileDirectory ?? string.Empty).Replace('\\', Path.DirectorySeparatorChar);
                string name = FileName ?? "export";
                if (!string.IsNullOrEmpty(FileExtension) && !name.EndsWith("." + FileExtension, StringComparison.OrdinalIgnoreCase))
                    name += "." + FileExtension;
                return Path.Combine(dir, name);
            }
        }

        public static ExportOptions FromXml(string xml)
        {
            ExportOptions options = new ExportOptions { Format = ExportFormat.Excel, FileExtension = "xlsx" };
            if (string.IsNullOrEmpty(xml))
                return options;
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            XmlElement engine = doc.DocumentElement.SelectSingleNode(EngineNode) as XmlElement;
            if (engine != null && engine.HasAttribute("Format"))
                options.Format = (ExportFormat)Enum.Parse(typeof(ExportFormat), engine.GetAttribute("Format"));
            XmlElement file = doc.DocumentElement.SelectSingleNode(EngineNode + "/FileConfiguration") as XmlElement;
            if (file != null)
            {
                options.FileDirectory = file.GetAttribute("FileDirectory");
                options.FileName = file.GetAttribute("FileName");
                options.FileExtension = file.GetAttribute("FileExtension");
                options.Overwrite = file.GetAttribute("Overwrite") == "true";
            }
            return options;
        }

        public string ToXml()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement list = doc.CreateElement("ExportList");
            doc.AppendChild(list);
            XmlElement engine = doc.CreateElement(EngineNode);
            engine.SetAttribute("Format", Format.ToString());
            list.AppendChild(engine);
            XmlElement file = doc.CreateElement("FileConfiguration");
            file.SetAttribute("FileDirectory", FileDirectory ?? string.Empty);
            file.SetAttribute("FileName", FileName ?? string.Empty);
            file.SetAttribute("FileExtension", FileExtension ?? string.Empty);
            file.SetAttribute("Overwrite", Overwrite ? "true" : "false");
            engine.AppendChild(file);
            return doc.OuterXml;
        }
    }
}
