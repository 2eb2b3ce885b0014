namespace Quest.Toad.SAPHana.Doe.SAPHana.Table {
    using System.ComponentModel;
    using System.Configuration;
    using Quest.Toad.Db;
    using Quest.Toad.GlobalizedProperties;
    using Quest.Toad.SAPHana.Trl.SAPHana.Table;
    using Quest.Toad.Trl;
    using Quest.Toad.Util;
    using System;
    using System.Collections.Generic;
    using System.Drawing.Design;
    using System.Linq;

    /// <summary>
    ///     Properties of a constraint
    /// </summary>
    public sealed class ConstraintProperties : GlobalizedObject, ICloneable {
        private bool _isCreate; // is create
        private readonly IConnection connection; // connection on which the information is presented
        private readonly ITrl trl; // trl associated with the constraint properties 
        private ITrl referenceSchema; // reference schema
        private ITrl referenceTable; // reference table
        private string constraintName; // constraint name
        private bool readOnly; // constraint properties are editable or not
        private TrlCollection unique; // unique columns
        private TrlCollection primaryKey; // columns in the primary key
        private TrlCollection foreignKeyColumns; // columns in the foreign key
        private TrlCollection referenceColumns; // referenced columns
        private List<ColumnProperties> columns; // column properties
        private Update_Action updateAction; // update action
        private Delete_Action deleteAction; // delete action
        private ConstraintTypeEnum constraintType; // constraint type

        /// <summary>
        ///     Constructor for the ConstraintProperties class
        /// </summary>
        /// <param name="trl"></param>
        /// <param name="isCreate"></param>
        public ConstraintProperties(ITrl trl, bool isCreate) {
            _isCreate = isCreate;
            this.trl = trl;
            connection = trl.Connection;

            // The default referenced schema comes from parsing this constraint's own trl and
            // changing its type to SCHEMA. With no other choice made, the foreign key points into
            // the same schema as the table being edited.
            var temp = new TrlParser(trl);
            temp.Type = "SCHEMA";
            // Setting the schema through the property rather than the field also clears
            // ReferenceTable, so a new instance starts with no referenced table.
            ReferenceSchema = temp.CreateTrl(connection);
        }

        /// <summary>
        ///     The constraint type.
        /// </summary>
        [GlobalizedName("Constraint Type")]
        [GlobalizedCategory("Constraint")]
        [PropertyOrder(1)]
        [GlobalizedDescription("Type of constraint.")]
        [PropertyChange(true)]
        public ConstraintTypeEnum ConstraintType {
            get { return constraintType; }
            set { constraintType = value; }
        }

        /// <summary>
        ///     The constraint name.
        /// </summary>
        [GlobalizedName("Constraint Name")]
        [GlobalizedCategory("Constraint")]
        [PropertyOrder(2)]
        [GlobalizedDescription("The constraint name of the column.")]
        public string ConstraintName {
            get {
                // A null or empty name reads back as the localized default. The setter still
                // stores the raw value, so clearing the name shows the default again.
                if (string.IsNullOrEmpty(constraintName))
                    return Global.GetString("DefaultName");
                return constraintName;
            }
            set { constraintName = value; }
        }

        /// <summary>
        ///     Is the constraint being created
        /// </summary>
        [Browsable(false)]
        public bool IsCreate {
            get { return _isCreate; }
        }

        /// <summary>
        ///     Column(s) the constraint refers to, e.g. the source
        /// </summary>
        [Browsable(false)]
        public string Source {
            get {
                if (foreignKeyColumns != null) {
                    var collection = new CommaDelimitedStringCollection();
                    foreach (var trl in foreignKeyColumns)
                        collection.Add(trl.Name);

                    // An empty foreign key column list gives an empty string rather than "()". Two
                    // columns A and B give "(A,B)".
                    if (collection.Count > 0)
                        return string.Format("({0})", collection);
                }
                return string.Empty;
            }
        }

        /// <summary>
        ///     Is this a read only constraint
        /// </summary>
        [Browsable(false)]
        public bool ReadOnly {
            get { return readOnly; }
            set { readOnly = value; }
        }

        /// <summary>
        ///     Schema.Table(Columns) referenced
        /// </summary>
        [Browsable(false)]
        public string Destination {
            get {
                if (referenceColumns != null) {
                    var collection = new CommaDelimitedStringCollection();
                    // Null entries are skipped so they add no empty names to the list.
                    foreach (ITrl trl in referenceColumns)
                        if (trl != null)
                            collection.Add(trl.Name);

                    // For schema S, table T and columns A and B, this gives "S.T(A,B)". It needs
                    // both referenceSchema and referenceTable to be set whenever a named reference
                    // column exists.
                    if (collection.Count > 0)
                        return string.Format("{0}.{1}({2})", referenceSchema.Name, referenceTable.Name, collection);
                }
                return string.Empty;
            }
        }

        /// <summary>
        ///     The columns in the primary key.
        /// </summary>
        [TrlCollectionEditor(true, "CurrentColumns", TrlDisplayType.NameOnly)]
        [Editor(typeof(TrlCollectionEditor), typeof(UITypeEditor))]
        [GlobalizedName("Primary Key")]
        [GlobalizedCategory("Constraint")]
        [PropertyChange(true)]
        [PropertyOrder(3)]
        [GlobalizedDescription("Columns in the primary key.")]
        public TrlCollection PrimaryKey {
            get { return primaryKey; }
            set { primaryKey = value; }
        }

        /// <summary>
        ///     Unique columns
        /// </summary>
        [TrlCollectionEditor(true, "CurrentColumns", TrlDisplayType.NameOnly)]
        [Editor(typeof(TrlCollectionEditor), typeof(UITypeEditor))]
        [GlobalizedName("Unique")]
        [GlobalizedCategory("Constraint")]
        [PropertyChange(true)]
        [PropertyOrder(4)]
        [GlobalizedDescription("Columns that must be unique.")]
        public TrlCollection Unique {
            get { return unique; }
            set { unique = value; }
        }

        /// <summary>
        ///     The schema and user list
        /// </summary>
        [Browsable(false)]
        public ITrl SchemaList {
            get { return connection.SchemaTrl; }
        }

        /// <summary>
        ///     Schema that holds the referenced table.
        /// </summary>
        [TrlEditor("SchemaList", TrlDisplayType.NameOnly)]
        [Editor(typeof(TrlEditor), typeof(UITypeEditor))]
        [GlobalizedName("References Schema")]
        [GlobalizedCategory("Foreign Key")]
        [PropertyChange(true)]
        [PropertyOrder(1)]
        [GlobalizedDescription("Schema of referenced table.")]
        public ITrl ReferenceSchema {
            get { return referenceSchema; }
            set {
                referenceSchema = value;
                // A table picked under the old schema is not valid under the new one. Clearing it
                // also hides the foreign key column and action fields in PropertyFilter until a
                // table is chosen again. Reference columns picked under the old table are cleared too.
                ReferenceTable = null;
                referenceColumns = null;
            }
        }

        /// <summary>
        ///     The list of foreign tables
        /// </summary>
        [Browsable(false)]
        public ITrl ForeignTables {
            get {
                // The table list is the single TableListTrl child of the referenced schema. The
                // result is null when there is none, and SingleOrDefault throws if there is more
                // than one.
                return referenceSchema.GetTrls().Where(x => x is TableListTrl).SingleOrDefault();
            }
        }

        /// <summary>
        ///     The referenced table
        /// </summary>
        [TrlEditor("ForeignTables", TrlDisplayType.NameOnly)]
        [Editor(typeof(TrlEditor), typeof(UITypeEditor))]
        [GlobalizedName("References Table")]
        [GlobalizedCategory("Foreign Key")]
        [PropertyChange(true)]
        [PropertyOrder(2)]
        [GlobalizedDescription("Table referenced.")]
        public ITrl ReferenceTable {
            get { return referenceTable; }
            set { referenceTable = value; }
        }

        /// <summary>
        ///     The list of foreign key columns.
        /// </summary>
        [Browsable(false)]
        public TrlCollection ForeignKeyColumnList {
            // With no referenced table there is nothing to list, so the reference column editor
            // gets null instead of a collection.
            get { return referenceTable == null ? null : TrlScheme.ListColumns(referenceTable); }
        }

        /// <summary>
        ///     Columns in the source table that reference the foreign key table.
        /// </summary>
        [TrlCollectionEditor(true, "CurrentColumns", TrlDisplayType.NameOnly)]
        [Editor(typeof(TrlCollectionEditor), typeof(UITypeEditor))]
        [GlobalizedName("Source Columns")]
        [GlobalizedCategory("Foreign Key")]
        [PropertyChange(true)]
        [PropertyOrder(3)]
        [GlobalizedDescription("Columns in source table that reference the foreign key table.")]
        public TrlCollection ForeignKeyColumns {
            get { return foreignKeyColumns; }
            set { foreignKeyColumns = value; }
        }

        /// <summary>
        ///     Columns in the reference table.
        /// </summary>
        [TrlCollectionEditor(true, "ForeignKeyColumnList", TrlDisplayType.NameOnly)]
        [Editor(typeof(TrlCollectionEditor), typeof(UITypeEditor))]
        [GlobalizedName("Reference Columns")]
        [GlobalizedCategory("Foreign Key")]
        [PropertyChange(true)]
        [PropertyOrder(4)]
        [GlobalizedDescription("Columns referenced in the foreign key table.")]
        public TrlCollection ReferenceColumns {
            get { return referenceColumns; }
            set { referenceColumns = value; }
        }

        /// <summary>
        ///     List of columns being created
        /// </summary>
        [Browsable(false)]
        public TrlCollection CurrentColumns {
            get {
                var trls = new TrlCollection();
                // Columns must be assigned before this is read, or the loop throws on null.
                foreach (var col in columns)
                    if (!string.IsNullOrEmpty(col.ColumnName))
                        trls.Add(new BaseSqlTrl(connection.TypeTrl.Location + "TEMP/" + TrlParser.Encode(col.ColumnName)));
                return trls;
            }
        }

        /// <summary>
        ///     List of columns that the table will have
        /// </summary>
        [Browsable(false)]
        public List<ColumnProperties> Columns {
            get { return columns; }
            set { columns = value; }
        }

        /// <summary>
        ///     The UPDATE referential actions.
        /// </summary>
        [GlobalizedName("Update Action")]
        [GlobalizedCategory("Foreign Key")]
        [PropertyOrder(6)]
        [GlobalizedDescription("The UPDATE referential actions")]
        public Update_Action Update_Action {
            get { return updateAction; }
            set { updateAction = value; }
        }

        /// <summary>
        ///     The DELETE referential actions.
        /// </summary>
        [GlobalizedName("Delete Action")]
        [GlobalizedCategory("Foreign Key")]
        [PropertyOrder(7)]
        [GlobalizedDescription("The DELETE referential actions")]
        public Delete_Action Delete_Action {
            get { return deleteAction; }
            set { deleteAction = value; }
        }

        /// <summary>
        ///     Filters which properties being shown.
        /// </summary>
        /// <param name="oProp"></param>
        /// <returns></returns>
        protected override bool PropertyFilter(PropertyDescriptor oProp) {
            // These names must match the property names exactly. A name with no case here falls
            // through and is always shown.
            switch (oProp.Name) {
                case "ReferenceTable":
                    // The foreign key fields appear step by step: first the schema, then the table
                    // once a schema is set, then the columns and actions once a table is set.
                    return referenceSchema != null && constraintType == ConstraintTypeEnum.FOREIGNKEY;
                case "ForeignKeyColumns":
                case "ReferenceColumns":
                case "Source":
                case "Constraint Rule":
                    return referenceSchema != null && referenceTable != null && constraintType == ConstraintTypeEnum.FOREIGNKEY;
                case "Update_Action":
                    return referenceSchema != null && referenceTable != null && constraintType == ConstraintTypeEnum.FOREIGNKEY;
                case "Delete_Action":
                    return referenceSchema != null && referenceTable != null && constraintType == ConstraintTypeEnum.FOREIGNKEY;
                case "PrimaryKey":
                    // The primary key and unique column editors are shown only for their own
                    // constraint type, so at most one of them is visible at a time.
                    return constraintType == ConstraintTypeEnum.PRIMARYKEY;
                case "Unique":
                    return constraintType == ConstraintTypeEnum.UNIQUE;
                case "ReferenceSchema":
                    return constraintType == ConstraintTypeEnum.FOREIGNKEY;
            }
            // Properties not listed, such as the type and name, show for every constraint type.
            return true;
        }

        /// <summary>
        ///     Determines whether this instance and a specified object, which must also be a object,
        ///     have the same value.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns>true if obj is a ConstraintProperties and its value is the same as this instance; otherwise, false.</returns>
        public override bool Equals(object obj) {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Only the exact type is accepted. The typed Equals below does the field comparison.
            if (obj.GetType() != typeof(ConstraintProperties))
                return false;
            return Equals((ConstraintProperties)obj);
        }

        /// <summary>
        ///     Copy constructor
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="trl"></param>
        /// <param name="ReferenceSchema"></param>
        /// <param name="ReferenceTable"></param>
        /// <param name="constraintName"></param>
        /// <param name="Unique"></param>
        /// <param name="PrimaryKey"></param>
        /// <param name="ForeignKeys"></param>
        /// <param name="ReferencesColumns"></param>
        /// <param name="columns"></param>
        private ConstraintProperties(
            IConnection connection,
            ITrl trl,
            ITrl ReferenceSchema,
            ITrl ReferenceTable,
            string constraintName,
            TrlCollection Unique,
            TrlCollection PrimaryKey,
            TrlCollection ForeignKeys,
            TrlCollection ReferencesColumns,
            List<ColumnProperties> columns) {
            this.connection = connection;
            this.trl = trl;
            this.referenceSchema = ReferenceSchema;
            this.referenceTable = ReferenceTable;
            this.constraintName = constraintName;
            unique = Unique;
            this.primaryKey = PrimaryKey;
            this.foreignKeyColumns = ForeignKeys;
            this.referenceColumns = ReferencesColumns;
            this.columns = columns;
        }

        /// <summary>
        ///     Creates a copy of the constraint properties.
        /// </summary>
        /// <returns></returns>
        public object Clone() {
            // The collections and column list are passed by reference, so the copy and this
            // instance share them. Changing the contents of one shows up in the other.
            var copy = new ConstraintProperties(connection, trl, referenceSchema, referenceTable, constraintName, unique, primaryKey, foreignKeyColumns, referenceColumns, columns);
            copy.constraintType = constraintType;
            copy.updateAction = updateAction;
            copy.deleteAction = deleteAction;
            copy._isCreate = _isCreate;
            copy.readOnly = readOnly;
            return copy;
        }

        /// <summary>
        ///     Determines whether this instance and another specified ConstraintProperties object have the same value.
        /// </summary>
        /// <param name="obj">The ConstraintProperties.</param>
        /// <returns>true if the value of the obj parameter is the same as this instance; otherwise, false.</returns>
        public bool Equals(ConstraintProperties obj) {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Collections and the column list are compared with their own Equals, which for
            // collection types not overriding it means the same instance. The connection and trl
            // are not compared here.
            return Equals(obj.referenceSchema, referenceSchema) && Equals(obj.referenceTable, referenceTable) &&
                   Equals(obj.constraintName, constraintName) && Equals(obj.unique, unique) &&
                   Equals(obj.primaryKey, primaryKey) && Equals(obj.foreignKeyColumns, foreignKeyColumns) &&
                   Equals(obj.referenceColumns, referenceColumns) && Equals(obj.columns, columns) &&
                   Equals(obj.updateAction, updateAction) && Equals(obj.deleteAction, deleteAction) &&
                   Equals(obj.constraintType, constraintType);
        }

        /// <summary>
        ///     used to generate a hashcode based on the values of the class.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode() {
            // unchecked lets the repeated multiply by 397 wrap on overflow instead of throwing.
            // Each null field adds 0.
            unchecked {
                int hashCode = (connection != null ? connection.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (trl != null ? trl.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (referenceSchema != null ? referenceSchema.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (referenceTable != null ? referenceTable.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (constraintName != null ? constraintName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (unique != null ? unique.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (primaryKey != null ? primaryKey.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (foreignKeyColumns != null ? foreignKeyColumns.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (referenceColumns != null ? referenceColumns.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (columns != null ? columns.GetHashCode() : 0);
                // The enum fields are never null, so their hash codes are taken directly.
                hashCode = (hashCode * 397) ^ updateAction.GetHashCode();
                hashCode = (hashCode * 397) ^ deleteAction.GetHashCode();
                return hashCode;
            }
        }
    }
}
