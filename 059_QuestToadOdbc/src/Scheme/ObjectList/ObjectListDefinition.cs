/*
 * Holds the settings of an object list: the data definition that picks a version per connection,
 * references to the source, column and relation tabs, and the names of result columns carrying
 * object name, owner, comment and system flag. The XML constructor reads each setting from an
 * attribute of the same name only when that attribute is present. SaveDefinition writes each one
 * back only when it is non-null, so an unset value stays null across a save and load. Clone uses
 * the copy constructor. SetSystemObject turns a loosely typed column value into the system-object
 * flag of an object TRL.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Odbc.Scheme.ObjectList
{
    [ComVisible(false)]
    public sealed class ObjectListDefinition : TypeTrlDefinition
    {
        /// <summary>
        /// Every constructor assigns a new DataDefinition here, so this field starts non-null.
        /// </summary>
        private DataDefinition _definition;
        private BaseTrlDefinition _sourceTab;
        private BaseTrlDefinition _columnTab;
        private BaseTrlDefinition _relationTab;
        private string _commentColumn;
        private string _systemObjectColumn;
        private string _nameColumn;
        private string _ownerColumn;
        private string _objectDescription;

        /// <summary>
        /// Because of the as-cast, this is null when the base implementation is not an
        /// ObjectListImplementation.
        /// </summary>
        public ObjectListImplementation ListImplementation
        {
            get
            {
                return BaseTrlImplementation as ObjectListImplementation;
            }
        }

        public string ObjectDescription
        {
            get
            {
                // Falls back to Description while no explicit object description is set. Assigning
                // null restores the fallback, and SaveDefinition then leaves out the attribute.
                if (_objectDescription != null)
                    return _objectDescription;
                return Description;
            }
            set
            {
                _objectDescription = value;
            }
        }
        public DataDefinition Definition
        {
            get
            {
                return _definition;
            }
            set
            {
                _definition = value;
            }
        }

        public BaseTrlDefinition SourceTab
        {
            get
            {
                return _sourceTab;
            }
            set
            {
                _sourceTab = value;
            }
        }

        public BaseTrlDefinition ColumnTab
        {
            get
            {
                return _columnTab;
            }
            set
            {
                _columnTab = value;
            }
        }

        public BaseTrlDefinition RelationTab
        {
            get
            {
                return _relationTab;
            }
            set
            {
                _relationTab = value;
            }
        }

        public string CommentColumn
        {
            get
            {
                return _commentColumn;
            }
            set
            {
                _commentColumn = value;
            }
        }

        public string SystemObjectColumn
        {
            get
            {
                return _systemObjectColumn;
            }
            set
            {
                _systemObjectColumn = value;
            }
        }

        public string NameColumn
        {
            get
            {
                return _nameColumn;
            }
            set
            {
                _nameColumn = value;
            }
        }

        public string OwnerColumn
        {
            get
            {
                return _ownerColumn;
            }
            set
            {
                _ownerColumn = value;
            }
        }

        public ObjectListDefinition(Facility facility)
            : base(facility)
        {
            // A new definition starts with an empty DataDefinition, and all tabs and column names
            // are null.
            _definition = new DataDefinition();
        }

        public ObjectListDefinition(Facility facility, XmlElement root)
            : base(facility, root)
        {
            // The DataDefinition is built from root before the null check below, so it receives
            // root even when root is null.
            _definition = new DataDefinition(root);
            if (root != null)
            {
                // Tab attributes hold tab Ids, which GetTab turns into definitions. The
                // column-name attributes below are kept as raw strings.
                if (root.HasAttribute("ColumnTab"))
                {
                    _columnTab = GetTab(root.GetAttribute("ColumnTab"));
                }
                if (root.HasAttribute("RelationTab"))
                {
                    _relationTab = GetTab(root.GetAttribute("RelationTab"));
                }
                if (root.HasAttribute("SourceTab"))
                {
                    _sourceTab = GetTab(root.GetAttribute("SourceTab"));
                }
                if (root.HasAttribute("NameColumn"))
                {
                    _nameColumn = root.GetAttribute("NameColumn");
                }
                if (root.HasAttribute("OwnerColumn"))
                {
                    _ownerColumn = root.GetAttribute("OwnerColumn");
                }
                if (root.HasAttribute("SystemObjectColumn"))
                {
                    _systemObjectColumn = root.GetAttribute("SystemObjectColumn");
                }
                if (root.HasAttribute("CommentColumn"))
                {
                    _commentColumn = root.GetAttribute("CommentColumn");
                }
                if (root.HasAttribute("ObjectDescription"))
                {
                    _objectDescription = root.GetAttribute("ObjectDescription");
                }
            }
        }

        public ObjectListDefinition(ObjectListDefinition copy)
            : base(copy)
        {
            // The data definition is copied through its copy constructor. Each tab is looked up
            // again through GetTab by the copy's Id instead of reusing the copy's tab objects.
            // Strings are assigned directly.
            _definition = new DataDefinition(copy._definition);
            if (copy._columnTab != null)
            {
                _columnTab = GetTab(copy._columnTab.Id);
            }
            if (copy._relationTab != null)
            {
                _relationTab = GetTab(copy._relationTab.Id);
            }
            if (copy._sourceTab != null)
            {
                _sourceTab = GetTab(copy._sourceTab.Id);
            }
            _nameColumn = copy._nameColumn;
            _ownerColumn = copy._ownerColumn;
            _systemObjectColumn = copy._systemObjectColumn;
            _commentColumn = copy._commentColumn;
            _objectDescription = copy._objectDescription;
        }

        public override void SaveDefinition(XmlElement rootElement)
        {
            base.SaveDefinition(rootElement);
            // After the base attributes and the data definition are written, each optional setting
            // is emitted only when non-null. Tabs are stored by Id, so the XML constructor can
            // resolve them again with GetTab.
            _definition.Save(rootElement);
            if (_columnTab != null)
            {
                rootElement.SetAttribute("ColumnTab", _columnTab.Id);
            }
            if (_relationTab != null)
            {
                rootElement.SetAttribute("RelationTab", _relationTab.Id);
            }
            if (_sourceTab != null)
            {
                rootElement.SetAttribute("SourceTab", _sourceTab.Id);
            }
            if (_nameColumn != null)
            {
                rootElement.SetAttribute("NameColumn", _nameColumn);
            }
            if (_ownerColumn != null)
            {
                rootElement.SetAttribute("OwnerColumn", _ownerColumn);
            }
            if (_commentColumn != null)
            {
                rootElement.SetAttribute("CommentColumn", _commentColumn);
            }
            if (_systemObjectColumn != null)
            {
                rootElement.SetAttribute("SystemObjectColumn", _systemObjectColumn);
            }
            if (_objectDescription != null)
            {
                rootElement.SetAttribute("ObjectDescription", _objectDescription);
            }
        }

        public override bool CanHandle(IConnection connection)
        {
            // A connection counts as handled exactly when the data definition can pick a version
            // for it.
            return _definition.GetVersion(connection) != null;
        }

        public override object Clone()
        {
            return new ObjectListDefinition(this);
        }

        public static void SetSystemObject(Quest.Toad.Trl.ObjectTrl ret, object system)
        {
            // Null and DBNull both mean the object is not a system object.
            if (system == null || system is DBNull)
            {
                ret.SystemObject = false;
            }
            else if (system is bool)
            {
                // A boxed bool is used as it is.
                ret.SystemObject = (bool)system;
            }
            else
            {
                // Any other value is judged by its text. A whole number counts as true when
                // non-zero, so "1" gives true and "0" gives false. Otherwise "true", "yes" and
                // "SYSTEM TABLE", compared without regard to case, give true, and any other text,
                // such as "TABLE", gives false.
                string s = system.ToString();
                int i;
                if (Int32.TryParse(s, out i))
                {
                    ret.SystemObject = (i != 0);
                }
                else
                {
                    if (String.Compare(s, "true", true) == 0)
                    {
                        ret.SystemObject = true;
                    }
                    else
                    {
                        if (String.Compare(s, "yes", true) == 0)
                        {
                            ret.SystemObject = true;
                        }
                        else
                        {
                            if (String.Compare(s, "SYSTEM TABLE", true) == 0)
                            {
                                ret.SystemObject = true;
                            }
                            else
                            {
                                ret.SystemObject = false;
                            }
                        }
                    }
                }
            }
        }
    }
}
