// Replacement for the SQL parser library QP5 (not served): only the members the parts call.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Quest.QP5
{
    /// <summary>
    /// One item of a statement's parse tree (an element or attribute), queried with XPath.
    /// An item that was not found has a null Name and an empty Value.
    /// </summary>
    public class PiItem
    {
        private readonly XObject _obj;
        private readonly string _sql;
        private readonly string _value;

        internal PiItem(XObject obj, string sql) { _obj = obj; _sql = sql; }
        internal PiItem(string value) { _value = value; }
        internal static readonly PiItem Empty = new PiItem((XObject)null, null);

        public string Name
        {
            get
            {
                var e = _obj as XElement; if (e != null) return e.Name.LocalName;
                var a = _obj as XAttribute; if (a != null) return a.Name.LocalName;
                return _value != null && _value != "false" ? "value" : null;
            }
        }

        /// <summary>
        /// An attribute's value; an element's value attribute; the result of an XPath expression.
        /// Never null: an item that was not found, or an element without a value, reads as ""
        /// (the DDL loader calls string methods on it directly).
        /// </summary>
        public string Value
        {
            get
            {
                var a = _obj as XAttribute; if (a != null) return a.Value;
                var e = _obj as XElement; if (e != null) return (string)e.Attribute("value") ?? string.Empty;
                return _value ?? string.Empty;
            }
        }

        /// <summary>What the item is: a node, a string, a number, a truth value, or nothing (Null).</summary>
        public PiItemValueType Type
        {
            get
            {
                if (_obj is XElement) return PiItemValueType.Node;
                if (_obj is XAttribute) return PiItemValueType.String;
                if (_value == null) return PiItemValueType.Null;
                if (_value == "true" || _value == "false") return PiItemValueType.Bool;
                double d;
                return double.TryParse(_value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d) ? PiItemValueType.Number : PiItemValueType.String;
            }
        }

        /// <summary>Length of the item's text in the statement.</summary>
        public int Size { get { var e = Element; if (e == null) return 0; int s = (int?)e.Attribute("_s") ?? 0; int end = (int?)e.Attribute("_e") ?? s; return end - s; } }
        /// <summary>The element's place in the tree (/PARSEINFO/CHUNK/...), null for values and missing items.</summary>
        public string ContextPath
        {
            get
            {
                var e = _obj as XElement;
                if (e == null) return null;
                var path = (string)e.Attribute("path");
                if (path != null) return path;
                var parts = new List<string>();
                for (var x = e; x != null && x.Name.LocalName != "ROOT"; x = x.Parent) parts.Insert(0, x.Name.LocalName);
                return "/" + string.Join("/", parts);
            }
        }
        public int Offset { get { var e = Element; return e == null ? 0 : (int?)e.Attribute("_s") ?? 0; } }

        /// <summary>The SQL text the item was parsed from.</summary>
        public string SqlText
        {
            get
            {
                var e = Element;
                if (e == null || _sql == null) return _value;
                int s = (int?)e.Attribute("_s") ?? 0, end = (int?)e.Attribute("_e") ?? _sql.Length;
                return _sql.Substring(s, end - s).Trim();
            }
        }

        public XElement Element { get { return _obj as XElement ?? (_obj is XAttribute ? ((XAttribute)_obj).Parent : null); } }

        public string GetAttributeValue(string name) { var e = _obj as XElement; return e == null ? null : (string)e.Attribute(name); }
        public XAttribute Attribute(string name) { var e = _obj as XElement; return e == null ? null : e.Attribute(name); }
        public IEnumerable<PiItem> Children() { var e = _obj as XElement; return e == null ? Enumerable.Empty<PiItem>() : e.Elements().Select(c => new PiItem(c, _sql)); }
        public IEnumerable<XElement> XPathSelectElements(string xpath) { var e = Element; return e == null ? Enumerable.Empty<XElement>() : e.XPathSelectElements(xpath); }

        public PiItem SelectSingleItem(string xpath) { return SelectItems(xpath).FirstOrDefault() ?? Empty; }

        public PiItemList SelectItems(string xpath)
        {
            XNode node = _obj as XElement;
            if (node == null) return new PiItemList();
            object result = node.XPathEvaluate(xpath);
            if (result is bool) return (bool)result ? new PiItemList { new PiItem("true") } : new PiItemList();
            if (result is string) return new PiItemList { new PiItem((string)result) };
            if (result is double) return new PiItemList { new PiItem(((double)result).ToString(System.Globalization.CultureInfo.InvariantCulture)) };
            return new PiItemList(((IEnumerable<object>)result).Cast<XObject>().Select(o => new PiItem(o, _sql)));
        }

        public override string ToString() { return string.IsNullOrEmpty(Value) ? Name : Value; }
    }
}
