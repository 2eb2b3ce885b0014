/*
 * Wraps one external-table column as a row in a property grid. Each row pairs the column name with
 * a chosen external field data type and an attribute-field object built for that type. The
 * constructor borrows the change delegate from the column's shared TableAttributes and takes a
 * fresh column attribute ID from it. That ID is how the row later finds its own position in the
 * parent ArrayList, which it shows as a 1-based field number. Changing the data type, either as an
 * enum or as its display text, rebuilds the attribute field and notifies both the shared delegate
 * and the grid.
 */
using System;
using System.ComponentModel;
using System.Collections;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Oracle.Doe.Table.Columns;
using Quest.Toad.Oracle.Doe.Table.External.AccessParameters.FieldAttributes;
using Quest.Toad.Oracle.Doe.Table.Enums;
using Quest.Toad.Oracle.Doe.Table.Common;

namespace Quest.Toad.Oracle.Doe.Table.External.AccessParameters
{
    /// <summary>
    /// This class define field attributes in External Organization.
    /// The class will be shown in GRID of Oracle organization External properties.
    /// </summary>
    public sealed class AttrFieldForGrid : GlobalizedObject
    {
        private AttributesChangedEventHandler _attrChangedDelegate;
        private ArrayList _parentArrayList;

        private readonly AttrColumn _attrColumn;

        private object _attrField;
        private TableEnumExternalFieldDatatype _fieldDataType;

        private TableAttributes _tableAttributes;
        /// <summary>
        /// Identity that ArrayListRecordID uses to find this row in the parent list; it is assigned
        /// once, from GetNewColumnAttrID.
        /// </summary>
        private int _columnAttrID;

        private int _order;

        public AttrFieldForGrid(AttrColumn attrColumn, ArrayList parentArrayList)
        {
            // When the column carries no table attributes, nothing is assigned: the column, list,
            // delegate and ID all keep their defaults.
            if (attrColumn.CommonTableAttributes != null)
            {
                // _fieldDataType still holds its enum default at this point, so the first
                // attribute field is built for that default type.
                this._attrField = BaseAttrField.CreatAttributeField(attrColumn, _fieldDataType);

                this._attrColumn = attrColumn;
                this._parentArrayList = parentArrayList;

                this._tableAttributes = _attrColumn.CommonTableAttributes;
                this._attrChangedDelegate = _tableAttributes.AttributesChangedDelegate;
                _columnAttrID = _tableAttributes.GetNewColumnAttrID();
            }

        }

        [PropertyOrder(0),
        GlobalizedCategory("General"),
         GlobalizedName("Field No")]
        public int ArrayListRecordID
        {
            // Returns the 1-based position of the list entry whose _columnAttrID equals this one;
            // for example, a match at index 2 gives 3. With no list or no match, count stays -2
            // and the result is -1. Every list element must be an AttrFieldForGrid, or the cast
            // throws.
            get
            {
                int count = -2;

                if (_parentArrayList != null)
                {
                    for (int i = 0; i < _parentArrayList.Count; i++)
                    {
                        AttrFieldForGrid tempAttrField = (AttrFieldForGrid)_parentArrayList[i];
                        if (tempAttrField._columnAttrID == this._columnAttrID)
                        {
                            count = i;
                            break;
                        }
                    }
                }

                return count + 1;
            }
        }

        [PropertyOrder(1),
        GlobalizedCategory("General"),
         GlobalizedName("Column Name")]
        public string ColumnName
        {
            get
            {
                return _attrColumn.ColumnName;
            }
        }


        [Browsable(false)]
        public TableEnumExternalFieldDatatype ExternalFieldDatatype
        {
            get
            {
                return _fieldDataType;
            }
            set
            {

                if (_fieldDataType != value)
                {
                    _fieldDataType = value;

                    // A new field is built only when none exists; otherwise the existing field is
                    // passed to CreatAttributeField along with the new type, and the result
                    // replaces it.
                    if (_attrField == null)
                    {
                        _attrField = (BaseAttrField)BaseAttrField.CreatAttributeField(_attrColumn, _fieldDataType);
                    }
                    else
                    {
                        BaseAttrField tempAttrField = (BaseAttrField)_attrField;
                        _attrField = (BaseAttrField)BaseAttrField.CreatAttributeField(_attrColumn, _fieldDataType, tempAttrField);
                    }
                    this.notifyAboutChanges();
                }
            }
        }

        [PropertyOrder(2),
        GlobalizedCategory("General"),
         GlobalizedName("Data Type")]
        public string ExternalFieldDatatypeString
        {
            get
            {
                return ExternalFieldDataType.ToString(ExternalFieldDatatype);
            }
            set
            {
                // The comparison ignores case and surrounding spaces and is made against the
                // display text from ExternalFieldDataType.ToString.
                if (value.Trim().ToUpper() != ExternalFieldDataType.ToString(this.ExternalFieldDatatype).Trim().ToUpper())
                {

                    // Reverse lookup: the first enum value whose display text matches wins.
                    // Assigning it runs the enum setter, which rebuilds the attribute field and
                    // notifies on its own.
                    foreach (object element in Enum.GetValues(typeof(TableEnumExternalFieldDatatype)))
                    {
                        TableEnumExternalFieldDatatype tempElement = (TableEnumExternalFieldDatatype)element;
                        if (ExternalFieldDataType.ToString(tempElement).Trim().ToUpper() == value.Trim().ToUpper())
                        {
                            ExternalFieldDatatype = tempElement;
                            break;
                        }
                    }

                    // This runs whenever the text differed. A matched value therefore notifies
                    // twice, and text that matches no type notifies once while the type stays
                    // unchanged.
                    this.notifyAboutChanges();
                }
            }
        }


        [Browsable(false)]
        public object AttrField
        {
            get
            {
                return _attrField;
            }
        }

        [Browsable(false)]
        public int Order
        {
            get
            {
                return _order;
            }
            set
            {
                _order = value;
            }
        }

        [Browsable(false)]
        public ArrayList ParentArrayList
        {
            get
            {
                return _parentArrayList;
            }
            set
            {
                _parentArrayList = value;
            }
        }

        /// <summary>
        /// Calls the shared table-attributes delegate first, then raises this object's own property
        /// update for the grid.
        /// </summary>
        private void notifyAboutChanges()
        {
            _attrChangedDelegate(this, new EventArgs());
            this.OnPropertiesUpdated(this, null);
        }

    }

}
