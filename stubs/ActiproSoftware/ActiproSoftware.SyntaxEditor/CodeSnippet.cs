// Stand-in for ActiproSoftware UIStudio/SyntaxEditor (not served): only the members the parts call.
using System.Collections.Generic;
using System.Xml;

namespace ActiproSoftware.SyntaxEditor
{
    /// <summary>A code snippet read from the Visual Studio snippet XML format (CodeSnippets/CodeSnippet).</summary>
    public partial class CodeSnippet
    {
        public string Title { get; set; }
        public string Shortcut { get; set; }
        public string Description { get; set; }
        public string CodeText { get; set; }

        /// <summary>Reads every CodeSnippet element of the document (its Header and Snippet/Code text).</summary>
        public static CodeSnippet[] LoadFromXml(XmlDocument document, bool throwOnError)
        {
            var result = new List<CodeSnippet>();
            foreach (XmlNode node in document.GetElementsByTagName("CodeSnippet"))
            {
                var s = new CodeSnippet();
                foreach (XmlNode child in node.ChildNodes)
                {
                    if (child.LocalName == "Header")
                    {
                        foreach (XmlNode h in child.ChildNodes)
                        {
                            if (h.LocalName == "Title") s.Title = h.InnerText;
                            else if (h.LocalName == "Shortcut") s.Shortcut = h.InnerText;
                            else if (h.LocalName == "Description") s.Description = h.InnerText;
                        }
                    }
                    else if (child.LocalName == "Snippet")
                    {
                        foreach (XmlNode c in child.ChildNodes)
                            if (c.LocalName == "Code") s.CodeText = c.InnerText;
                    }
                }
                result.Add(s);
            }
            return result.ToArray();
        }
    }
}
