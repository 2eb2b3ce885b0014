/*
 * Models one attribute of an Oracle object type for editing in a property grid, as either a
 * built-in data type with length, precision and scale, or a schema-qualified nested object. Each
 * property setter stores a new value only when it differs and then raises the inherited update
 * event. DataTypeBrowsable wraps the DataType enum for a sorted drop-down editor, and the Schema
 * and NestedType getters load static editor fields before returning. DataTypeWithLength composes
 * the type text with its size suffix. The PropertyFilter override sends each property name through
 * calculatePropertyVisible, so which rows appear depends on AttributeType and DataType.
 */
using System;
using System.ComponentModel;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Oracle.Doe.Table.Common.Editors;
using Quest.Toad.Oracle.Doe.Table.Columns;
using Quest.Toad.Oracle.Doe.Common.Enums;
using Quest.Toad.Oracle.Doe.Common.Editors;
using Quest.Toad.Oracle.Doe.UserDefinedTypes.Enums;
using Quest.Toad.Oracle.Doe.UserDefinedTypes.Editors;

namespace Quest.Toad.Oracle.Doe.UserDefinedTypes
{
    public sealed class AttributeProperties : GlobalizedObject
    {
        /// <summary>
        /// Supplied by the constructor and never null-checked; MainAttributes, Trl, Schema and
        /// NestedType all dereference it, so a null record makes those getters throw.
        /// </summary>
        private TypeRecordAttributes _typeRecordAttr;
        /// <summary>
        /// Not set by the constructor, so it starts at the enum's default value until the grid or
        /// caller assigns it.
        /// </summary>
        private EnumObjectTypeAttributeType _attributeType;


        public AttributeProperties(TypeRecordAttributes typeRecordAttr)
        {
            // The record is stored as given; nothing is notified during construction.
            this._typeRecordAttr = typeRecordAttr;
        }

        //Main Attributes of Oracle TYPE with this Column.
        [Browsable(false)]
        public MainTypeAttributes MainAttributes { get { return _typeRecordAttr.MainTypeAttributes; } }

        [Browsable(false)]
        public TypeRecordAttributes TypeRecordAttr { get { return this._typeRecordAttr; } }

        [Browsable(false)]
        public Toad.Trl.ITrl Trl { get { return MainAttributes.Trl; } }


        #region GENERAL
        /// <summary>
        /// New attributes start as VARCHAR2 with length "1"; length, precision and scale are kept
        /// as unvalidated strings, and empty means "not given" throughout DataTypeWithLength.
        /// </summary>
        EnumBuiltInDatatype _dataType = EnumBuiltInDatatype.VARCHAR2;
        string _length = "1";
        string _precision = "";
        string _scale = "";
        string _nestedSchema = "";
        string _nestedType = "";

        [PropertyOrder(10), GlobalizedCategory("General"), GlobalizedName("Attribute Type")]
        public EnumObjectTypeAttributeType AttributeType
        {
            get { return _attributeType; }
            // Assigning the current value is a no-op and raises no update; only a real change
            // calls notifyAboutChanges.
            set { if (value != _attributeType) { _attributeType = value; notifyAboutChanges(); } }
        }

        // Hidden; the type is edited through DataTypeBrowsable.
        [Browsable(false)]
        [PropertyOrder(20), GlobalizedCategory("General"), GlobalizedName("Type")]
        public EnumBuiltInDatatype DataType
        {
            get { return _dataType; }
            set { if (value != _dataType) { _dataType = value; notifyAboutChanges(); } }
        }

        [PropertyOrder(21), GlobalizedCategory("General"), GlobalizedName("Type")]
        [Editor(typeof (SortedDropDownEditor), typeof (System.Drawing.Design.UITypeEditor))]
        public EditorData DataTypeBrowsable
        {
            get
            {
                // A fresh EditorData is built on every read, so edits to the returned object have
                // no effect unless it is assigned back through the setter.
                EditorData eDS = new EditorData();
                ColumnDataType cDT = new ColumnDataType(DataType);
                eDS.ToStringValue = cDT.ToString();
                eDS.ObjectValue = cDT;
                eDS.ValuesList = ColumnDataType.DataTypesObjectListForUDT;
                return eDS;
            }
            set
            {
                // Only a ColumnDataType payload changes DataType, and it goes through the DataType
                // setter so the update event fires; any other payload is ignored, but value itself
                // must not be null.
                ColumnDataType cDT = value.ObjectValue as ColumnDataType;
                if (cDT != null)
                {
                    DataType = cDT.DataTypeEnum;
                }
            }
        }

        [PropertyOrder(30), GlobalizedCategory("General"), GlobalizedName("Length")]
        public string Length { get { return _length; } set { if (_length != value) { _length = value; notifyAboutChanges(); } } }

        [PropertyOrder(40), GlobalizedCategory("General"), GlobalizedName("Precision")]
        public string Precision { get { return _precision; } set { if (_precision != value) { _precision = value; notifyAboutChanges(); } } }

        [PropertyOrder(50), GlobalizedCategory("General"), GlobalizedName("Scale")]
        public string Scale { get { return _scale; } set { if (_scale != value) { _scale = value; notifyAboutChanges(); } } }

        [PropertyOrder(60), GlobalizedCategory("General"), GlobalizedName("Schema")]
        [Editor(typeof(SchemaListEditor),typeof(System.Drawing.Design.UITypeEditor))]
        public string Schema
        {
            get
            {
                // SchemaListEditor.Trl is static, so every read overwrites it with this
                // attribute's Trl, and the object read most recently decides what the editor uses.
                SchemaListEditor.Trl = MainAttributes.Trl;
                return _nestedSchema;
            }
            set { if (_nestedSchema != value) { _nestedSchema = value; notifyAboutChanges(); } }
        }

        [PropertyOrder(70), GlobalizedCategory("General"), GlobalizedName("Object")]
        [Editor(typeof (NestedObjectsEditor), typeof (System.Drawing.Design.UITypeEditor))]
        public string NestedType
        {
            get
            {
                NestedObjectsEditor.Trl = MainAttributes.Trl;
                // Reading Schema here also refreshes SchemaListEditor.Trl, and the chosen schema
                // becomes the owner whose objects the nested-object editor works with.
                NestedObjectsEditor.Owner = Schema;
                return _nestedType;
            }
            set { if (_nestedType != value) { _nestedType = value; notifyAboutChanges(); } }
        }


        [Browsable(false)]
        public string DataTypeWithLength
        {
            get
            {
                // Stays empty unless a branch below sets it, in which case the result is the bare
                // type text.
                string strLength = "";
                ColumnDataType cDT = new ColumnDataType(DataType);
                if (cDT.WithMandatoryLength)
                {
                    // For a type flagged with mandatory length, Length is always wrapped, e.g.
                    // Length "20" gives the type followed by "(20)".
                    strLength = "(" + Length + ")";
                }
                else
                {
                    // Interval and timestamp types never get a suffix here, whatever Length,
                    // Precision or Scale hold.
                    bool whateverYear_2 = (cDT.DataTypeEnum == EnumBuiltInDatatype.INTERVAL__DAY__TO__SECOND ||
                                           cDT.DataTypeEnum == EnumBuiltInDatatype.INTERVAL__YEAR__TO__MONTH ||
                                           cDT.DataTypeEnum == EnumBuiltInDatatype.TIMESTAMP ||
                                           cDT.DataTypeEnum == EnumBuiltInDatatype.TIMESTAMP__WITH__TIME__ZONE ||
                                           cDT.DataTypeEnum == EnumBuiltInDatatype.TIMESTAMP__WITH__LOCAL__TIME__ZONE);
                    if (!whateverYear_2)
                    {
                        string lengthText = "";
                        string precisionText = "";
                        string scaleText = "";
                        string totalCustomText = "";
                        // A part counts only when the type supports it and its text is non-empty,
                        // so leftover values from a previous type are ignored.
                        if (cDT.WithOptionalLength && !string.IsNullOrEmpty(Length))
                        {
                            lengthText = Length;
                        }
                        if (cDT.WithPrecision && !string.IsNullOrEmpty(Precision))
                        {
                            precisionText = Precision;
                        }
                        if (cDT.WithScale && !string.IsNullOrEmpty(Scale))
                        {
                            scaleText = Scale;
                        }
                        // Precision takes priority over length: with Precision "10" and Length "5"
                        // the base text is "10", while with Precision empty it falls back to "5".
                        if (!string.IsNullOrEmpty(precisionText))
                        {
                            totalCustomText = precisionText;
                        }
                        if (string.IsNullOrEmpty(totalCustomText))
                        {
                            totalCustomText = lengthText;
                        }
                        if (!string.IsNullOrEmpty(scaleText))
                        {
                            if (!string.IsNullOrEmpty(totalCustomText))
                            {
                                strLength = "(" + totalCustomText + ", " + scaleText + ")";
                            }
                            else
                            {
                                // A scale without precision or length is written with a leading *,
                                // e.g. Scale "2" alone gives "(*, 2)", while Precision "10" with
                                // Scale "2" gives "(10, 2)".
                                strLength = "(*, " + scaleText + ")";
                            }
                        }
                        else
                        {
                            // Without a scale the suffix is the single base value, e.g. "(10)", or
                            // nothing when both precision and length are unused.
                            if (!string.IsNullOrEmpty(totalCustomText))
                            {
                                strLength = "(" + totalCustomText + ")";
                            }
                        }
                    }
                }
                // Concatenation uses ColumnDataType's ToString for the type name, so the output is
                // that name plus the suffix built above.
                return cDT + strLength;
            }
        }
        #endregion GENERAL


        /// <summary>
        /// Notify about changes.
        /// </summary>
        private void notifyAboutChanges()
        {
            // Passes this object as sender and null event data, so listeners cannot tell which
            // property changed.
            OnPropertiesUpdated(this, null);
        }
        /// <summary>
        /// Determine is property visible.
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        private bool calculatePropertyVisible(string propertyName)
        {
            ColumnDataType colDT;
            // Starts true so any property not matched in the switch, such as DataTypeWithLength or
            // hidden ones, is reported visible.
            bool isVisible = true;

            // Properties not listed below fall through with isVisible left true and are always
            // shown.
            switch (propertyName)
            {
                case "AttributeType":
                    {
                        isVisible = true;
                        break;
                    }
                case "DataType":
                case "DataTypeBrowsable":
                    {
                        // The type picker is shown only for built-in attributes; the raw DataType
                        // row is also marked Browsable(false).
                        isVisible = AttributeType == EnumObjectTypeAttributeType.OracleBuiltInDatatype;
                        break;
                    }
                case "Length":
                    {
                        // Length, Precision and Scale are hidden for non-built-in attributes
                        // before the type flags are even consulted.
                        if (AttributeType != EnumObjectTypeAttributeType.OracleBuiltInDatatype)
                        {
                            isVisible = false;
                            break;
                        }

                        colDT = new ColumnDataType(DataType);
                        // Either length flag makes Length visible, matching how DataTypeWithLength
                        // reads Length for mandatory and optional cases.
                        isVisible = colDT.WithMandatoryLength || colDT.WithOptionalLength;
                        break;
                    }
                case "Precision":
                    {
                        if (AttributeType != EnumObjectTypeAttributeType.OracleBuiltInDatatype)
                        {
                            isVisible = false;
                            break;
                        }

                        colDT = new ColumnDataType(DataType);
                        isVisible = colDT.WithPrecision;
                        break;
                    }
                case "Scale":
                    {
                        if (AttributeType != EnumObjectTypeAttributeType.OracleBuiltInDatatype)
                        {
                            isVisible = false;
                            break;
                        }

                        colDT = new ColumnDataType(DataType);
                        isVisible = colDT.WithScale;
                        break;
                    }
                case "Schema":
                    {
                        // Schema and NestedType are the exact inverse of the built-in type rows,
                        // so only one group shows at a time.
                        isVisible = AttributeType != EnumObjectTypeAttributeType.OracleBuiltInDatatype;
                        break;
                    }
                case "NestedType":
                    {
                        isVisible = AttributeType != EnumObjectTypeAttributeType.OracleBuiltInDatatype;
                        break;
                    }
            }
            return isVisible;
        }
        /// <summary>
        /// Overrides GlobalizedObject's hook and decides visibility by property name alone,
        /// evaluated against the current AttributeType and DataType.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
            bool isVisible = calculatePropertyVisible(oProp.Name);
            return isVisible;
        }
    }
}
