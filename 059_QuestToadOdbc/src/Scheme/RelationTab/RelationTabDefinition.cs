/*
 * Holds the settings for a relation tab. These are four DataDefinitions that fetch outgoing
 * references, incoming references, and a constraint's source and destination columns. There are
 * also ten result-column names that say which field of those results holds each value. The XML
 * constructor reads the four definitions from child elements and the names from attributes of the
 * same root. SaveDefinition writes them back under the same element and attribute names, so both
 * sides must stay matched. CanHandle tells whether a connection has the versions the tab needs,
 * and Clone goes through the copy constructor.
 */
using Quest.Toad.Util;
using System.Xml;
using Quest.Toad.Db;

namespace Quest.Toad.Odbc.Scheme.RelationTab
{
    public sealed class RelationTabDefinition : BaseTrlDefinition
    {
        /// <summary>
        /// Query definitions for the tab. Every constructor leaves all four non-null, and
        /// SaveDefinition and CanHandle rely on this because they call them without null checks.
        /// </summary>
        private DataDefinition referencesDefinition;
        private DataDefinition referencedByDefinition;
        private DataDefinition sourceColumnsDefinition;
        private DataDefinition destinationColumnsDefinition;

        /// <summary>
        /// Names of columns in the query results. Null means not configured, and SaveDefinition
        /// then writes no attribute. In RelationTabTrl, a null source or destination column name
        /// makes ResolveEntryColumns take every non-DBNull cell of a row instead of one named
        /// column.
        /// </summary>
        private string referencesContraintNameColumn;
        private string referencesTableNameColumn;
        private string referencesTableOwnerColumn;
        private string referencesTableSchemaColumn;
        private string referencedByContraintNameColumn;
        private string referencedByTableNameColumn;
        private string referencedByTableOwnerColumn;
        private string referencedByTableSchemaColumn;
        private string sourceColumnNameColumn;
        private string destinationColumnNameColumn;

        /// <summary>
        /// The whole definition is read or replaced at once. SaveDefinition and CanHandle expect a
        /// non-null value here.
        /// </summary>
        public DataDefinition ReferencesDefinition
        {
            get
            {
                return this.referencesDefinition;
            }
            set
            {
                this.referencesDefinition = value;
            }
        }

        public DataDefinition ReferencedByDefinition
        {
            get
            {
                return this.referencedByDefinition;
            }
            set
            {
                this.referencedByDefinition = value;
            }
        }

        public DataDefinition SourceColumnsDefinition
        {
            get
            {
                return this.sourceColumnsDefinition;
            }
            set
            {
                this.sourceColumnsDefinition = value;
            }
        }

        public DataDefinition DestinationColumnsDefinition
        {
            get
            {
                return this.destinationColumnsDefinition;
            }
            set
            {
                this.destinationColumnsDefinition = value;
            }
        }

        /// <summary>
        /// The member name and the XML attribute name differ: this value is loaded from and saved
        /// to the ReferencesConstraintName attribute.
        /// </summary>
        public string ReferencesContraintNameColumn
        {
            get
            {
                return this.referencesContraintNameColumn;
            }
            set
            {
                this.referencesContraintNameColumn = value;
            }
        }

        public string ReferencesTableNameColumn
        {
            get
            {
                return this.referencesTableNameColumn;
            }
            set
            {
                this.referencesTableNameColumn = value;
            }
        }

        public string ReferencesTableOwnerColumn
        {
            get
            {
                return this.referencesTableOwnerColumn;
            }
            set
            {
                this.referencesTableOwnerColumn = value;
            }
        }

        public string ReferencesTableSchemaColumn
        {
            get
            {
                return this.referencesTableSchemaColumn;
            }
            set
            {
                this.referencesTableSchemaColumn = value;
            }
        }

        /// <summary>
        /// Like the References counterpart, this value maps to the ReferencedByConstraintName
        /// attribute.
        /// </summary>
        public string ReferencedByContraintNameColumn
        {
            get
            {
                return this.referencedByContraintNameColumn;
            }
            set
            {
                this.referencedByContraintNameColumn = value;
            }
        }

        public string ReferencedByTableNameColumn
        {
            get
            {
                return this.referencedByTableNameColumn;
            }
            set
            {
                this.referencedByTableNameColumn = value;
            }
        }

        public string ReferencedByTableOwnerColumn
        {
            get
            {
                return this.referencedByTableOwnerColumn;
            }
            set
            {
                this.referencedByTableOwnerColumn = value;
            }
        }

        public string ReferencedByTableSchemaColumn
        {
            get
            {
                return this.referencedByTableSchemaColumn;
            }
            set
            {
                this.referencedByTableSchemaColumn = value;
            }
        }

        /// <summary>
        /// When null, ResolveEntryColumns collects every non-DBNull cell of each source-column row.
        /// </summary>
        public string SourceColumnNameColumn
        {
            get
            {
                return this.sourceColumnNameColumn;
            }
            set
            {
                this.sourceColumnNameColumn = value;
            }
        }

        /// <summary>
        /// When null, ResolveEntryColumns collects every non-DBNull cell of each destination-column
        /// row.
        /// </summary>
        public string DestinationColumnNameColumn
        {
            get
            {
                return this.destinationColumnNameColumn;
            }
            set
            {
                this.destinationColumnNameColumn = value;
            }
        }


        /// <summary>
        /// Creates a blank definition with four empty DataDefinitions and no column names set.
        /// </summary>
        public RelationTabDefinition(Facility facility)
            : base(facility)
        {
            this.referencesDefinition = new DataDefinition();
            this.referencedByDefinition = new DataDefinition();
            this.sourceColumnsDefinition = new DataDefinition();
            this.destinationColumnsDefinition = new DataDefinition();
        }

        /// <summary>
        /// Unknown child elements are skipped. A child name that appears twice keeps the last one
        /// parsed. Attributes absent from root leave their column names null.
        /// </summary>
        public RelationTabDefinition(Facility facility, XmlElement root)
            : base(facility, root)
        {
            // A null root leaves every field at its default. The null checks after this block then
            // create four blank DataDefinitions.
            if (root != null)
            {
                foreach (XmlNode node in root.ChildNodes)
                {
                    XmlElement element = node as XmlElement;
                    if (element != null)
                    {
                        // For example, a root with only References and SourceColumns children
                        // parses those two. The other two are filled with blank DataDefinitions
                        // further down.
                        switch (element.Name)
                        {
                            case "References":
                                this.referencesDefinition = new DataDefinition(element);
                                break;
                            case "ReferencedBy":
                                this.referencedByDefinition = new DataDefinition(element);
                                break;
                            case "SourceColumns":
                                this.sourceColumnsDefinition = new DataDefinition(element);
                                break;
                            case "DestinationColumns":
                                this.destinationColumnsDefinition = new DataDefinition(element);
                                break;
                        }
                    }
                }

                // HasAttribute is checked first because GetAttribute returns an empty string for a
                // missing attribute. Without the check, "not set" would become an empty column
                // name instead of null.
                if (root.HasAttribute("ReferencesConstraintName"))
                {
                    this.referencesContraintNameColumn = root.GetAttribute("ReferencesConstraintName");
                }

                if (root.HasAttribute("ReferencesTableName"))
                {
                    this.referencesTableNameColumn = root.GetAttribute("ReferencesTableName");
                }

                if (root.HasAttribute("ReferencesTableOwner"))
                {
                    this.referencesTableOwnerColumn = root.GetAttribute("ReferencesTableOwner");
                }

                if (root.HasAttribute("ReferencesTableSchema"))
                {
                    this.referencesTableSchemaColumn = root.GetAttribute("ReferencesTableSchema");
                }

                if (root.HasAttribute("ReferencedByConstraintName"))
                {
                    this.referencedByContraintNameColumn = root.GetAttribute("ReferencedByConstraintName");
                }

                if (root.HasAttribute("ReferencedByTableName"))
                {
                    this.referencedByTableNameColumn = root.GetAttribute("ReferencedByTableName");
                }

                if (root.HasAttribute("ReferencedByTableOwner"))
                {
                    this.referencedByTableOwnerColumn = root.GetAttribute("ReferencedByTableOwner");
                }

                if (root.HasAttribute("ReferencedByTableSchema"))
                {
                    this.referencedByTableSchemaColumn = root.GetAttribute("ReferencedByTableSchema");
                }

                if (root.HasAttribute("SourceColumnName"))
                {
                    this.sourceColumnNameColumn = root.GetAttribute("SourceColumnName");
                }

                if (root.HasAttribute("DestinationColumnName"))
                {
                    this.destinationColumnNameColumn = root.GetAttribute("DestinationColumnName");
                }
            }

            // A root may lack some of the four child elements. These checks guarantee that all
            // four definitions are non-null whatever the XML held.
            if (this.referencesDefinition == null)
            {
                this.referencesDefinition = new DataDefinition();
            }

            if (this.referencedByDefinition == null)
            {
                this.referencedByDefinition = new DataDefinition();
            }

            if (this.sourceColumnsDefinition == null)
            {
                this.sourceColumnsDefinition = new DataDefinition();
            }

            if (this.destinationColumnsDefinition == null)
            {
                this.destinationColumnsDefinition = new DataDefinition();
            }
        }

        /// <summary>
        /// Builds new DataDefinition objects from the source's four. The column-name strings are
        /// shared, which is harmless because strings are immutable.
        /// </summary>
        public RelationTabDefinition(RelationTabDefinition copy)
            : base(copy)
        {
            this.referencesDefinition = new DataDefinition(copy.referencesDefinition);
            this.referencedByDefinition = new DataDefinition(copy.referencedByDefinition);
            this.sourceColumnsDefinition = new DataDefinition(copy.sourceColumnsDefinition);
            this.destinationColumnsDefinition = new DataDefinition(copy.destinationColumnsDefinition);

            this.referencesContraintNameColumn = copy.referencesContraintNameColumn;
            this.referencesTableNameColumn = copy.referencesTableNameColumn;
            this.referencesTableOwnerColumn = copy.referencesTableOwnerColumn;
            this.referencesTableSchemaColumn = copy.referencesTableSchemaColumn;
            this.referencedByContraintNameColumn = copy.referencedByContraintNameColumn;
            this.referencedByTableNameColumn = copy.referencedByTableNameColumn;
            this.referencedByTableOwnerColumn = copy.referencedByTableOwnerColumn;
            this.referencedByTableSchemaColumn = copy.referencedByTableSchemaColumn;
            this.sourceColumnNameColumn = copy.sourceColumnNameColumn;
            this.destinationColumnNameColumn = copy.destinationColumnNameColumn;
        }

        /// <summary>
        /// The base data is written first, then the four child elements, then the non-null column
        /// attributes. The element and attribute names match those the XML constructor reads.
        /// </summary>
        public override void SaveDefinition(System.Xml.XmlElement rootElement)
        {
            base.SaveDefinition(rootElement);

            // All four child elements are always written, even for blank definitions. On reload
            // the constructor therefore parses each one instead of filling it with a default.
            XmlElement element = rootElement.OwnerDocument.CreateElement("References");
            this.referencesDefinition.Save(element);
            rootElement.AppendChild(element);

            element = rootElement.OwnerDocument.CreateElement("ReferencedBy");
            this.referencedByDefinition.Save(element);
            rootElement.AppendChild(element);

            element = rootElement.OwnerDocument.CreateElement("SourceColumns");
            this.sourceColumnsDefinition.Save(element);
            rootElement.AppendChild(element);

            element = rootElement.OwnerDocument.CreateElement("DestinationColumns");
            this.destinationColumnsDefinition.Save(element);
            rootElement.AppendChild(element);

            // Null names are left out. Reading back then leaves them null, since a missing
            // attribute is skipped, not read as empty.
            if (this.referencesContraintNameColumn != null)
            {
                rootElement.SetAttribute("ReferencesConstraintName", this.referencesContraintNameColumn);
            }

            if (this.referencesTableNameColumn != null)
            {
                rootElement.SetAttribute("ReferencesTableName", this.referencesTableNameColumn);
            }

            if (this.referencesTableOwnerColumn != null)
            {
                rootElement.SetAttribute("ReferencesTableOwner", this.referencesTableOwnerColumn);
            }

            if (this.referencesTableSchemaColumn != null)
            {
                rootElement.SetAttribute("ReferencesTableSchema", this.referencesTableSchemaColumn);
            }

            if (this.referencedByContraintNameColumn != null)
            {
                rootElement.SetAttribute("ReferencedByConstraintName", this.referencedByContraintNameColumn);
            }

            if (this.referencedByTableNameColumn != null)
            {
                rootElement.SetAttribute("ReferencedByTableName", this.referencedByTableNameColumn);
            }

            if (this.referencedByTableOwnerColumn != null)
            {
                rootElement.SetAttribute("ReferencedByTableOwner", this.referencedByTableOwnerColumn);
            }

            if (this.referencedByTableSchemaColumn != null)
            {
                rootElement.SetAttribute("ReferencedByTableSchema", this.referencedByTableSchemaColumn);
            }

            if (this.sourceColumnNameColumn != null)
            {
                rootElement.SetAttribute("SourceColumnName", this.sourceColumnNameColumn);
            }

            if (this.destinationColumnNameColumn != null)
            {
                rootElement.SetAttribute("DestinationColumnName", this.destinationColumnNameColumn);
            }
        }

        /// <summary>
        /// Requires both column queries, plus at least one of the two reference queries, for this
        /// connection. For example, if ReferencedBy has no version but References does, this still
        /// returns true, and RelationTabTrl then fills only its ReferedBy side.
        /// </summary>
        public override bool CanHandle(IConnection connection)
        {
            return this.sourceColumnsDefinition.GetVersion(connection) != null
                && this.destinationColumnsDefinition.GetVersion(connection) != null
                && (this.referencedByDefinition.GetVersion(connection) != null
                    || this.referencesDefinition.GetVersion(connection) != null);
        }

        /// <summary>
        /// Returns a new definition built by the copy constructor.
        /// </summary>
        public override object Clone()
        {
            return new RelationTabDefinition(this);
        }
    }
}
