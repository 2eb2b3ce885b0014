/*
 * Models one field of an external table's access parameters as a property-grid object and turns it
 * into a script fragment. The setters store position and null/default options. SetPropertyVisible,
 * reached through the PropertyFilter override, keeps only the inputs that match the chosen
 * position mode and null/default mode. GetBaseScript joins four parts in order: the column name,
 * the POSITION clause from GetSpecifyPositionScript, the type name, and the NULLIF/DEFAULTIF
 * clause from GetWhenNullOfDefaultScript. Instances come from CreatAttributeField, which picks a
 * derived class by data type and records that type; its second overload also copies the options of
 * an existing field.
 */
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Oracle.Doe.Table.Enums;
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;

namespace Quest.Toad.Oracle.Doe.Table.External.AccessParameters.FieldAttributes
{
    internal class BaseAttrField : GlobalizedObject
    {
        #region Constructor

        public BaseAttrField(Columns.AttrColumn columnAttr)
        {
            // The column is stored as given. GetBaseScript later reads its ColumnName, so a null
            // column fails only when the script is built.
            _columnAttr = columnAttr;
        }

        #endregion Constructor

        #region Options

        /// <summary>
        /// Gets the field data type
        /// </summary>
        [Browsable(false)]
        public string FieldDataTypeName
        {
            get { return _typeName; }
        }

        /// <summary>
        /// Gets the field data type
        /// </summary>
        [Browsable(false)]
        public TableEnumExternalFieldDatatype FieldDataTypeEnum
        {
            // Stays at the enum's default value unless CreatAttributeField assigns it after
            // construction.
            get { return _fieldDataType; }
        }

        /// <summary>
        /// Get the column information
        /// </summary>
        [Browsable(false)]
        public Columns.AttrColumn ColumnAttributes
        {
            get { return _columnAttr; }
        }

        /// <summary>
        ///  Table Field Position
        /// </summary>
        [PropertyOrder(1), GlobalizedCategoryAttribute("Position"), GlobalizedNameAttribute("Table field position")]
        public ExternalTableFieldPositionEnum TableFieldPositionOption
        {
            get { return _fieldPosition; }
            set
            {
                if (value != _fieldPosition)
                {
                    _fieldPosition = value;

                    // Only this setter and DefaultOrNullFieldValueOption raise
                    // OnPropertiesUpdated. They hold the two values SetPropertyVisible tests, so a
                    // change here alters which position inputs are visible.
                    OnPropertiesUpdated(this, null);
                }
            }
        }

        /// <summary>
        ///  Null or default condition
        /// </summary>
        [PropertyOrder(100), GlobalizedCategoryAttribute("Null/Default condition"), GlobalizedNameAttribute("Specify null/default value.")]
        public ExternalTableDefaultFieldValueEnum DefaultOrNullFieldValueOption
        {
            get { return _fieldDefOrNullValue; }
            set
            {
                if (value != _fieldDefOrNullValue)
                {
                    _fieldDefOrNullValue = value;

                    // Changing this option decides whether ValueWhenNullOrDefaultToSet is visible,
                    // so the update is raised here too.
                    OnPropertiesUpdated(this, null);
                }
            }
        }

        /// <summary>
        /// Field position start
        /// </summary>
        [PropertyOrder(2), GlobalizedCategoryAttribute("Position"), GlobalizedNameAttribute("Start")]
        public int FieldPositionStart
        {
            get { return _fieldPositionStart; }
            set
            {
                if (value != _fieldPositionStart)
                {
                    // Plain store with no notification. The value reaches the script only when the
                    // position option is AbsolutePosition.
                    _fieldPositionStart = value;
                }
            }
        }

        /// <summary>
        /// Field position end
        /// </summary>
        [PropertyOrder(3), GlobalizedCategoryAttribute("Position"), GlobalizedNameAttribute("End")]
        public int FieldPositionEnd
        {
            get { return _fieldPositionEnd; }
            set
            {
                if (value != _fieldPositionEnd)
                {
                    _fieldPositionEnd = value;
                }
            }
        }

        /// <summary>
        ///  After previous end field
        /// </summary>
        [PropertyOrder(2), GlobalizedCategoryAttribute("Position"), GlobalizedNameAttribute("Start after previous field")]
        public int StartAfterPreviousField
        {
            // Shares PropertyOrder 2 with FieldPositionStart, just as FieldLength shares 3 with
            // FieldPositionEnd. SetPropertyVisible shows only one of the two pairs at a time, so
            // they fill the same slots.
            get { return _startAfterPrevField; }
            set
            {
                if (value != _startAfterPrevField)
                {
                    _startAfterPrevField = value;
                }
            }
        }

        /// <summary>
        ///  Field length
        /// </summary>
        [PropertyOrder(3), GlobalizedCategoryAttribute("Position"), GlobalizedNameAttribute("Length")]
        public int FieldLength
        {
            get { return _fieldLength; }
            set
            {
                if (value != _fieldLength)
                {
                    _fieldLength = value;
                }
            }
        }

        /// <summary>
        /// When null or default value
        /// </summary>
        [PropertyOrder(110), GlobalizedCategoryAttribute("Null/Default condition"), GlobalizedNameAttribute("Value")]
        public string ValueWhenNullOrDefaultToSet
        {
            get { return _ifFieldValue; }
            set
            {
                if (value != _ifFieldValue)
                {
                    // The text is inserted verbatim after NULLIF or DEFAULTIF, with no quoting or
                    // checking here, so the caller supplies the condition exactly as it should
                    // appear.
                    _ifFieldValue = value;
                }
            }
        }

        #endregion Options

        #region Methods

        #region Helpers

        /// <summary>
        /// Get the position script
        /// </summary>
        public string GetSpecifyPositionScript()
        {
            // With AbsolutePosition, start 1 and end 10, the result is "POSITION (1:10)". With
            // RelativePosition, start-after 2 and length 5, it is "POSITION (*2:5)". Any other
            // option returns an empty string, and GetBaseScript then leaves the clause out.
            string retVal = "POSITION";

            if (ExternalTableFieldPositionEnum.AbsolutePosition == _fieldPosition)
            {
                retVal = retVal + string.Format(" ({0}:{1})", _fieldPositionStart, _fieldPositionEnd);

                return retVal;
            }

            if (ExternalTableFieldPositionEnum.RelativePosition == _fieldPosition)
            {
                retVal = retVal + string.Format(" (*{0}:{1})", _startAfterPrevField, _fieldLength);

                return retVal;
            }

            return string.Empty;
        }

        public string GetWhenNullOfDefaultScript()
        {
            // NullIf with value x=0 gives "NULLIF x=0" and DefaultIf gives "DEFAULTIF x=0".
            // NotSpecifiedDefOrNullIf, or any other option, gives an empty string.
            if (ExternalTableDefaultFieldValueEnum.NullIf == _fieldDefOrNullValue)
            {
                return string.Format("NULLIF {0}", _ifFieldValue);
            }
            else if (ExternalTableDefaultFieldValueEnum.DefaultIf == _fieldDefOrNullValue)
            {
                return string.Format("DEFAULTIF {0}", _ifFieldValue);
            }

            return string.Empty;
        }

        /// <summary>
        /// Set the property visibility
        /// </summary>
        protected virtual bool SetPropertyVisible(string propertyName)
        {
            // Property names not listed here stay visible. CommonAttrField overrides this method
            // and falls back here for the position and null/default properties.
            bool retVal = true;

            switch (propertyName)
            {
                case "FieldPositionStart":
                case "FieldPositionEnd":
                    retVal = ExternalTableFieldPositionEnum.AbsolutePosition == _fieldPosition;

                    break;
                case "StartAfterPreviousField":
                case "FieldLength":
                    retVal = ExternalTableFieldPositionEnum.RelativePosition == _fieldPosition;
                    break;

                case "ValueWhenNullOrDefaultToSet":
                    retVal = ExternalTableDefaultFieldValueEnum.NotSpecifiedDefOrNullIf != _fieldDefOrNullValue;
                    break;
            }

            return retVal;
        }

        #endregion Helpers

        #region Base getter

        public virtual string GetScript()
        {
            // The base class produces no script of its own; CommonAttrField overrides this method.
            string retVal = string.Empty;

            return retVal;
        }

        protected virtual string GetBaseScript()
        {
            // Example: column ID, absolute 1:10, type name CHAR and NULLIF with x=0 produce "ID
            // POSITION (1:10) CHAR NULLIF x=0". The type name is appended with its leading space
            // even when it is empty.
            StringBuilder sb = new StringBuilder(_columnAttr.ColumnName);
            string posScript = GetSpecifyPositionScript();
            string nullDefScript = GetWhenNullOfDefaultScript();

            if (!string.IsNullOrEmpty(posScript))
            {
                sb.Append(" ").Append(posScript);
            }

            sb.Append(" ").Append(_typeName);

            if (!string.IsNullOrEmpty(nullDefScript))
            {
                sb.Append(" ").Append(nullDefScript);
            }

            return sb.ToString();
        }

        #endregion Base getter

        #endregion Methods

        #region Overrides

        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
            // Returns the SetPropertyVisible answer for the property's name, so each filter call
            // reflects the option values current at that moment.
            return SetPropertyVisible(oProp.Name);
        }

        #endregion Overrides

        #region Factory

        public static BaseAttrField CreatAttributeField(Columns.AttrColumn colAttr, TableEnumExternalFieldDatatype dataType)
        {
            // dataType must match one of the cases below. Any other value leaves attField null,
            // and the assignment after the switch then throws NullReferenceException.
            BaseAttrField attField = null;

            switch (dataType)
            {
                case TableEnumExternalFieldDatatype.Char:
                    attField = new AttrFieldChar(colAttr);
                    break;

                case TableEnumExternalFieldDatatype.Decimal:
                    attField = new AttrFieldDecimal(colAttr);
                    break;

                case TableEnumExternalFieldDatatype.Double:
                    attField = new AttrFieldDouble(colAttr);
                    break;

                case TableEnumExternalFieldDatatype.Float:
                    attField = new AttrFieldFloat(colAttr);
                    break;

                case TableEnumExternalFieldDatatype.Integer:
                    attField = new AttrFieldInteger(colAttr);
                    break;

                case TableEnumExternalFieldDatatype.OracleDate:
                    attField = new AttrFieldOracleDate(colAttr);
                    break;

                case TableEnumExternalFieldDatatype.OracleNumber:
                    attField = new AttrFieldOracleNumber(colAttr);
                    break;

                case TableEnumExternalFieldDatatype.Raw:
                    attField = new AttrFieldRaw(colAttr);
                    break;

                case TableEnumExternalFieldDatatype.UnsignedInteger:
                    attField = new AttrFieldUnsignedInteger(colAttr);
                    break;

                case TableEnumExternalFieldDatatype.Varchar:
                    attField = new AttrFieldVarchar(colAttr);
                    break;

                case TableEnumExternalFieldDatatype.VarcharC:
                    attField = new AttrFieldVarcharC(colAttr);
                    break;

                case TableEnumExternalFieldDatatype.VarRaw:
                    attField = new AttrFieldVarRaw(colAttr);
                    break;

                case TableEnumExternalFieldDatatype.VarRawC:
                    attField = new AttrFieldVarRawC(colAttr);
                    break;

                case TableEnumExternalFieldDatatype.Zoned:
                    attField = new AttrFieldZoned(colAttr);
                    break;
            }

            // Assigned here because no constructor takes the data type.
            attField._fieldDataType = dataType;

            return attField;
        }

        public static BaseAttrField CreatAttributeField(Columns.AttrColumn colAttr, TableEnumExternalFieldDatatype dataType, BaseAttrField baseAttrField)
        {
            // Builds a fresh field of the new type, then copies the position and null/default
            // options of baseAttrField. The column and type name are not taken from baseAttrField,
            // and a null baseAttrField throws on the first copy.
            BaseAttrField attField = CreatAttributeField(colAttr, dataType);

            attField.DefaultOrNullFieldValueOption = baseAttrField.DefaultOrNullFieldValueOption;
            attField.FieldLength = baseAttrField.FieldLength;
            attField.FieldPositionStart = baseAttrField.FieldPositionStart;
            attField.FieldPositionEnd = baseAttrField.FieldPositionEnd;
            attField.StartAfterPreviousField = baseAttrField.StartAfterPreviousField;
            // This option setter, like DefaultOrNullFieldValueOption above, raises
            // OnPropertiesUpdated when the copied value differs from the new instance's default,
            // so copying can fire update notifications.
            attField.TableFieldPositionOption = baseAttrField.TableFieldPositionOption;
            attField.ValueWhenNullOrDefaultToSet = baseAttrField.ValueWhenNullOrDefaultToSet;

            return attField;
        }

        #endregion Factory

        #region Class members

        protected Columns.AttrColumn _columnAttr;

        protected TableEnumExternalFieldDatatype _fieldDataType;

        /// <summary>
        /// Starts empty and is not assigned anywhere in this class. GetBaseScript writes whatever
        /// value it holds between the position clause and the null/default clause.
        /// </summary>
        protected string _typeName = string.Empty;

        /// <summary>
        /// These two options decide which of the values below reach the script and which inputs are
        /// shown.
        /// </summary>
        protected ExternalTableFieldPositionEnum _fieldPosition;
        protected ExternalTableDefaultFieldValueEnum _fieldDefOrNullValue;

        /// <summary>
        /// The start/end pair is used with AbsolutePosition and the start-after/length pair with
        /// RelativePosition. None of them is range-checked, so negative or reversed values are
        /// written as given.
        /// </summary>
        protected int _fieldPositionStart;
        protected int _fieldPositionEnd;
        protected int _startAfterPrevField;
        protected int _fieldLength;
        protected string _ifFieldValue = string.Empty;

        #endregion Class members
    }
}
