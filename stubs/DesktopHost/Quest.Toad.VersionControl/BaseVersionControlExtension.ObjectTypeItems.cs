// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections;
using System.Xml;
using Quest.Toad.Trl;

namespace Quest.Toad.VersionControl
{
    public abstract partial class BaseVersionControlExtension
    {
        public TrlScheme Scheme { get { return Connection == null ? null : Connection.Scheme as TrlScheme; } }

        /// <summary>Adds an object type kept as one item.</summary>
        protected void AppendSingleItem(string type, ArrayList list) { list.Add(type); }

        /// <summary>Adds an object type whose create script and later changes are both kept.</summary>
        protected void AppendChangeAndCreateItems(string type, ArrayList list)
        {
            list.Add(type);
            list.Add(type + " (CREATE)");
        }

        /// <summary>Adds to a file-naming format the item every provider offers (the object type).</summary>
        protected void AppendVCFileFormatGlobalItems(XmlDocument doc)
        {
            XmlNode item = doc.DocumentElement.AppendChild(doc.CreateElement("item"));
            item.Attributes.Append(doc.CreateAttribute("id")).Value = doc.DocumentElement.ChildNodes.Count.ToString();
            item.Attributes.Append(doc.CreateAttribute("display")).Value = "Object Type";
            item.Attributes.Append(doc.CreateAttribute("property")).Value = "Type";
        }
    }
}
