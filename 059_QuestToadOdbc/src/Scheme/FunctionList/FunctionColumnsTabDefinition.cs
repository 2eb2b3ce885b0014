/*
 * Adds one optional setting, the name of a result column, to the basic tab definition. The setting
 * is read from an XML attribute when present and written back on save. It is carried across the
 * copy constructor, which Clone uses.
 */
using System.Xml;
using Quest.Toad.Odbc.Scheme.BasicTab;
using Quest.Toad.Util;

namespace Quest.Toad.Odbc.Scheme.FunctionList
{
    internal sealed class FunctionColumnsTabDefinition : BasicTabDefinition
    {
        private const string NameColTitle = "NameColumn";
        /// <summary>
        /// Stays null when the XML has no NameColumn attribute, and in that case saving writes no
        /// attribute.
        /// </summary>
        private string _nameColumn;

        public FunctionColumnsTabDefinition(Facility facility) : base(facility)
        {
        }

        public FunctionColumnsTabDefinition(FunctionColumnsTabDefinition copy) : base(copy)
        {
            _nameColumn = copy._nameColumn;
        }

        public FunctionColumnsTabDefinition(Facility facility, XmlElement root) : base(facility, root)
        {
            // A null root is allowed, for a definition with defaults, and leaves the name column
            // unset.
            if (root != null && root.HasAttribute(NameColTitle))
            {
                _nameColumn = root.GetAttribute(NameColTitle);
            }
        }

        public string NameColumn { get => _nameColumn;
            set => _nameColumn = value; }
        public override void SaveDefinition(XmlElement rootElement)
        {
            base.SaveDefinition(rootElement);
            // Writing the attribute only when set keeps a definition loaded without it from
            // gaining an empty attribute on save.
            if (_nameColumn != null)
            {
                rootElement.SetAttribute(NameColTitle, _nameColumn);
            }
        }
        public override object Clone()
        {
            return new FunctionColumnsTabDefinition(this);
        }
    }
}
