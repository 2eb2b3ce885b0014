/*
 * Property set for defining a synonym from a context menu, built on ObjectSearchParameters with a
 * public flag, a synonym name and an owner. SynonymName also records its value as the remembered
 * public name. Toggling IsPublic restores or clears the synonym name only when that remembered
 * name equals the current object name. The base grid's read-only and visibility rules are narrowed
 * so that the target object fields stay fixed and the owner is locked while the synonym is public.
 */
using System.ComponentModel;
using System.Drawing.Design;
using Quest.Toad.Db;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Oracle.Doe.Utils;
using Quest.Toad.Trl;

namespace Quest.Toad.Oracle.Doe.Synonyms {
    public sealed class SynonymPropertiesForContextMenu : ObjectSearchParameters {
        private ITrl _synonymSchema;
        private string _synonymName = string.Empty;
        private string _publicSynName = string.Empty;
        private bool _isPublic = true;

        public SynonymPropertiesForContextMenu(IConnection connection) : base(connection) {}

        #region Properties
        [GlobalizedCategory("Parameters"),
        GlobalizedName("Public"),
        PropertyOrder(3)]
        public bool IsPublic {
            get {
                return _isPublic;
            }
            set {
                if (value != _isPublic) {
                    _isPublic = value;
                    // Example: with SynonymName and the object name both "EMP", clearing IsPublic
                    // sets the name to "" but keeps the remembered "EMP", so setting IsPublic
                    // again restores "EMP".
                    if (_isPublic & _publicSynName == _currObjectName) {
                        _synonymName = _publicSynName;
                    }
                    else if(!_isPublic && _publicSynName == _currObjectName) {
                        _synonymName = string.Empty;
                    }
                    OnPropertiesUpdated(this, null);
                }
            }
        }
        
        [GlobalizedCategory("Parameters"),
        GlobalizedName("Synonym Name"),
        PropertyOrder(2)]
        public string SynonymName {
            get {
                return _synonymName;
            }
            set {
                if (value != _synonymName) {
                    // Editing the name by hand also resets the remembered public name.
                    _publicSynName = _synonymName = value;
                    OnPropertiesUpdated(this, null);
                }
            }
        }
        
        [Browsable(false)]
        public string PublicSynonymName {
            get {
                return _publicSynName;
            }
            set {
                // This is written without raising OnPropertiesUpdated.
                _publicSynName = value;
            }
        }

        [TrlEditorAttribute("SchemaList", TrlDisplayType.Normal),
        Required(typeof(TrlEditor)),
        Editor(typeof(RequiredEditor), typeof(UITypeEditor)),
        GlobalizedCategory("Parameters"),
        GlobalizedName("Synonym Owner"),
        PropertyOrder(3),
        GlobalizedDescription("The schema that will own the synonym.")]
        public ITrl SynonymSchema {
            get {
                return _synonymSchema;
            }
            set {
                _synonymSchema = value;
            }
        }
        #endregion

        #region Protected
        /// <summary>
        /// The target object fields are always read-only here, and the owner is editable only for
        /// non-public synonyms.
        /// </summary>
        protected override bool ForceReadOnly(PropertyDescriptor oProp) {
            bool result = false;
            switch (oProp.Name) {
                case "ObjectSchema":
                case "ObjectType":
                case "CurrentObjectName":
                    result = true;
                    break;
                case "SynonymSchema":
                    result = _isPublic;
                    break;
            }
            return result;
        }

        protected override bool PropertyFilter(PropertyDescriptor oProp) {
            // Returning false hides these two search properties from the grid.
            if (oProp.Name == "ObjectNameLike" || oProp.Name == "IncludeGrantableObjects") {
                return false;
            }
            return true;
        }
        #endregion
    }
}
