/*
 * Describes the data file behind an external table in a property grid: its name, fixed-width or
 * delimited layout, field and line delimiters, text field edging and date mask. Each setter stores
 * a new value only when it differs, then calls notifyAboutChanges, which raises the table's change
 * delegate and calls OnPropertiesUpdated. PropertyFilter works out visibility from the current
 * layout and delimiter through calculatePropertyVisible, so the properties on show depend on the
 * layout and delimiter values.
 */
using System;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Oracle.Doe.Table.Common;
using System.ComponentModel;
using Quest.Toad.Oracle.Doe.Table.External.Editors;
using Quest.Toad.Oracle.Doe.Table.Enums;



namespace Quest.Toad.Oracle.Doe.Table.External.AccessParametersWizard
{
    public sealed class AttrFileDescription : GlobalizedObject
    {
        #region Fileds
        /// <summary>
        /// Taken from the table attributes in the constructor, and every setter invokes it through
        /// notifyAboutChanges.
        /// </summary>
        private AttributesChangedEventHandler _attrChangedDelegate;
        private TableAttributes _tableAttributes;

        private string _fileName = "";
        private TableEnumFixedOrDelimeted _fixedOrDelimeted;
        /// <summary>
        /// Defaults are a comma between fields and CRLF between lines.
        /// </summary>
        private TableEnumSymbolDelimiter _fieldSymbolDelimiter = TableEnumSymbolDelimiter.Comma;

        
        /// <summary>
        /// Starts as null, so the first assignment of any string, even "", counts as a change and
        /// notifies.
        /// </summary>
        private string _fieldSymbolCustomDelimiter;
        private TableEnumNewLineSymbol _lineDelimiter = TableEnumNewLineSymbol.CRLF;
        private TableEnumTextFieldEdging _textFieldEdging;
        /// <summary>
        /// Oracle date format mask, which by default reads day/month/year with 24-hour time to the
        /// second.
        /// </summary>
        private string _dateMask = "dd/mm/yyyy hh24:mi:ss";
        #endregion

        #region Constructors
        public AttrFileDescription(TableAttributes tableAttributes)
        {
            _tableAttributes = tableAttributes;
            _attrChangedDelegate = _tableAttributes.AttributesChangedDelegate;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Carries no category and is edited with the standard Windows Forms file-name editor.
        /// </summary>
        [PropertyOrder(10)]
        [GlobalizedName("File Name")]
        [Editor(typeof(System.Windows.Forms.Design.FileNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string FileName
        {
            get
            {
                return _fileName;
            }
            set
            {
                if (_fileName != value)
                {
                    _fileName = value;
                    notifyAboutChanges();
                }
            }
        }

        [PropertyOrder(20)]
        [GlobalizedCategory("General")]
        [GlobalizedName("Fixed Or Delimeted")]
        public TableEnumFixedOrDelimeted FixedOrDelimeted
        {
            get
            {
                return _fixedOrDelimeted;
            }
            set
            {
                // Changing the layout changes which of the delimiter and edging properties
                // calculatePropertyVisible shows.
                if (_fixedOrDelimeted != value)
                {
                    _fixedOrDelimeted = value;                    
                    notifyAboutChanges();
                }
            }
        }


        [PropertyOrder(30)]
        [GlobalizedCategory("General")]
        [GlobalizedName("Field Symbol Delimiter")]
        public TableEnumSymbolDelimiter FieldSymbolDelimiter
        {
            get
            {
                return _fieldSymbolDelimiter;
            }
            set
            {
                if (_fieldSymbolDelimiter != value)
                {
                    _fieldSymbolDelimiter = value;
                    //force property grid to update changes after this change

                    notifyAboutChanges();
                }
            }
        }


        /// <summary>
        /// Shown only for a delimited layout with OtherSymbol chosen as the field delimiter.
        /// </summary>
        [PropertyOrder(40)]
        [GlobalizedCategory("General")]
        [GlobalizedName("Field Delimiter")]
        public string FieldSymbolCustomDelimiter
        {
            get
            {
                return _fieldSymbolCustomDelimiter;
            }
            set
            {
                if (_fieldSymbolCustomDelimiter != value)
                {
                    _fieldSymbolCustomDelimiter = value;
                    notifyAboutChanges();
                }
            }
        }


        [PropertyOrder(50)]
        [GlobalizedCategory("General")]
        [GlobalizedName("Line Delimiter")]
        public TableEnumNewLineSymbol LineDelimiter
        {
            get
            {
                return _lineDelimiter;
            }
            set
            {
                if (_lineDelimiter != value)
                {
                    _lineDelimiter = value;
                    notifyAboutChanges();
                }
            }
        }


        [PropertyOrder(60)]
        [GlobalizedCategory("General")]
        [GlobalizedName("Text Field Edging")]
        public TableEnumTextFieldEdging TextFieldEdging
        {
            get
            {
                return _textFieldEdging;
            }
            set
            {
                if (_textFieldEdging != value)
                {
                    _textFieldEdging = value;
                    notifyAboutChanges();
                }
            }
        }

        [PropertyOrder(70)]
        [GlobalizedCategory("General")]
        [GlobalizedName("Date Mask")]
        [Editor(typeof(DateTemplateEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string DateMask
        {
            get
            {
                return _dateMask;
            }
            set
            {
                if (_dateMask != value)
                {
                    _dateMask = value;
                    notifyAboutChanges();
                }
            }
        }
        #endregion
        #region Methods

        /// <summary>
        /// Visibility rules, traced case by case. FixedWidth hides FieldSymbolCustomDelimiter,
        /// FieldSymbolDelimiter and TextFieldEdging. Delimited with Comma hides only the custom
        /// delimiter, and Delimited with OtherSymbol shows all three. Any other property name, or
        /// any layout value other than these two, leaves the property visible.
        /// </summary>
        private bool calculatePropertyVisible(string propertyName)
        {
            bool bIsVisible = true;

            switch (propertyName)
            {
                case "FieldSymbolCustomDelimiter":
                    if (this.FixedOrDelimeted == TableEnumFixedOrDelimeted.FixedWidth)
                    {
                        bIsVisible = false;
                        // Leaves the switch at once, because the Delimited check below cannot hold
                        // for a FixedWidth layout.
                        break;
                    }
                    if (this.FixedOrDelimeted == TableEnumFixedOrDelimeted.Delimited &&
                        this.FieldSymbolDelimiter != TableEnumSymbolDelimiter.OtherSymbol)
                    {
                        bIsVisible = false;
                    }
                    break;
                case "FieldSymbolDelimiter":
                    if (this.FixedOrDelimeted == TableEnumFixedOrDelimeted.FixedWidth)
                    {
                        bIsVisible = false;
                    }
                    break;
                case "TextFieldEdging":
                    if (this.FixedOrDelimeted == TableEnumFixedOrDelimeted.FixedWidth)
                    {
                        bIsVisible = false;
                    }
                    break;
            }
            return bIsVisible;
        }

        /// <summary>
        /// Delegates to calculatePropertyVisible by property name, and no other state is consulted.
        /// </summary>
        protected override bool PropertyFilter(System.ComponentModel.PropertyDescriptor oProp)
        {
            return calculatePropertyVisible(oProp.Name);
        }

        /// <summary>
        /// The table's change delegate runs before OnPropertiesUpdated, which the
        /// FieldSymbolDelimiter setter relies on to update the grid after a change.
        /// </summary>
        private void notifyAboutChanges()
        {
            _attrChangedDelegate(this, new EventArgs());
            OnPropertiesUpdated(this, null);
        }
        #endregion
    }
}
