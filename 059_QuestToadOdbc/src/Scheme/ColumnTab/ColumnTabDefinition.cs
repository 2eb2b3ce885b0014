/*
 * Extends the basic tab definition with the names of the result columns that hold a column's name,
 * data type, size, comment, nullability and primary-key flag. The values come from same-named
 * attributes on the XML definition element and are written back by SaveDefinition after the base
 * attributes. The copy constructor, which Clone uses, duplicates them. An absent attribute leaves
 * its field null, and null fields are not written, so a load-then-save round trip keeps absent
 * attributes absent.
 */
using System;
using System.Xml;

using RegistryPersister = Quest.Toad.Util.RegistryPersister;
using Facility = Quest.Toad.Util.Facility;
using FacilityFactory = Quest.Toad.Util.FacilityFactory;

using ITrl = Quest.Toad.Trl.ITrl;
using CreateTrlCallback = Quest.Toad.Trl.CreateTrlCallback;
using FastRow = Quest.FastData.FastRow;
using BasicTabDefinition = Quest.Toad.Odbc.Scheme.BasicTab.BasicTabDefinition;

namespace Quest.Toad.Odbc.Scheme.ColumnTab
{

    public sealed class ColumnTabDefinition : BasicTabDefinition
    {

        string nameColumn; // defines what column holds the name of a table/index
        string datatypeColumn; // defines what column holds the datatypeColumn
        string commentColumn;
        string allowNullColumn;
        string primaryKeyColumn;
        string columnSizeColumn;

        public string NameColumn
        {
            get { return nameColumn; }
            set { nameColumn = value; }
        }

        public string DatatypeColumn
        {
            get { return datatypeColumn; }
            set { datatypeColumn = value; }
        }

        public string ColumnSizeColumn
        {
            get { return columnSizeColumn; }
            set { columnSizeColumn = value; }
        }

        public string CommentColumn
        {
            get { return commentColumn; }
            set { commentColumn = value; }
        }

        public string AllowNullColumn
        {
            get { return allowNullColumn; }
            set { allowNullColumn = value; }
        }

        public string PrimaryKeyColumn
        {
            get { return primaryKeyColumn; }
            set { primaryKeyColumn = value; }
        }


        public ColumnTabDefinition(ColumnTabDefinition copy)
            : base(copy)
        {
            commentColumn = copy.commentColumn;
            datatypeColumn = copy.datatypeColumn;
            columnSizeColumn = copy.columnSizeColumn;
            nameColumn = copy.nameColumn;
            allowNullColumn = copy.allowNullColumn;
            primaryKeyColumn = copy.primaryKeyColumn;
        }

        public ColumnTabDefinition(Facility facility, XmlElement root)
            : base(facility, root)
        {
            // A null root leaves every mapping null, just as the facility-only constructor does.
            if (null != root)
            {
                if (root.HasAttribute("NameColumn"))
                {
                    nameColumn = root.GetAttribute("NameColumn");
                }

                // The XML attribute is spelled DataTypeColumn while the property is
                // DatatypeColumn; SaveDefinition writes the same attribute spelling back.
                if (root.HasAttribute("DataTypeColumn"))
                {
                    datatypeColumn = root.GetAttribute("DataTypeColumn");
                }

                if (root.HasAttribute("ColumnSizeColumn"))
                {
                    columnSizeColumn = root.GetAttribute("ColumnSizeColumn");
                }

                if (root.HasAttribute("CommentColumn"))
                {
                    commentColumn = root.GetAttribute("CommentColumn");
                }

                if (root.HasAttribute("AllowNullColumn"))
                {
                    allowNullColumn = root.GetAttribute("AllowNullColumn");
                }

                if (root.HasAttribute("PrimaryKeyColumn"))
                {
                    primaryKeyColumn = root.GetAttribute("PrimaryKeyColumn");
                }
            }
        }

        public ColumnTabDefinition(Facility facility)
            : base(facility)
        {
        }

        public override void SaveDefinition(XmlElement rootElement)
        {
            // Base attributes are written first. Only null mappings are skipped, so an empty
            // string is still written as an empty attribute.
            base.SaveDefinition(rootElement);

            if (null != nameColumn)
            {
                rootElement.SetAttribute("NameColumn", nameColumn);
            }

            if (null != datatypeColumn)
            {
                rootElement.SetAttribute("DataTypeColumn", datatypeColumn);
            }

            if (null != columnSizeColumn)
            {
                rootElement.SetAttribute("ColumnSizeColumn", columnSizeColumn);
            }

            if (null != commentColumn)
            {
                rootElement.SetAttribute("CommentColumn", commentColumn);
            }

            if (null != allowNullColumn)
            {
                rootElement.SetAttribute("AllowNullColumn", allowNullColumn);
            }

            if (null != primaryKeyColumn)
            {
                rootElement.SetAttribute("PrimaryKeyColumn", primaryKeyColumn);
            }

        }

        public override Object Clone()
        {
            // Clone goes through the copy constructor, so both the base fields and these mappings
            // reach the new instance.
            return new ColumnTabDefinition(this);
        }
    }
}
