/*
 * Holds the editable settings of one table constraint, such as a primary key, unique, check or
 * foreign key, for property-grid editing. The chosen ConstraintType decides through PropertyFilter
 * which of the other properties are offered. Column choices come from two lists: CurrentColumns
 * turns the Columns list into temporary paths, and ForeignKeyColumnList lists the columns of the
 * referenced table. The constructor seeds ReferenceSchema from the given path, and Source and
 * Destination render the two ends of a foreign key as text. Clone, Equals and GetHashCode work
 * field by field.
 */
namespace Quest.Toad.SAP.Doe.ASE.Table {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Configuration;
    using System.Drawing.Design;
    using Quest.Toad.Db;
    using Quest.Toad.GlobalizedProperties;
    using Quest.Toad.Trl;
    using Quest.Toad.Util;

    public sealed class ConstraintProperties : GlobalizedObject, ICloneable {
        /// <summary>
        /// Taken from the constructor's trl; it supplies SchemaList and the type location used to
        /// build CurrentColumns paths.
        /// </summary>
        private readonly IConnection connection;

        private readonly ITrl trl;

        /// <summary>
        /// Starts as the DATABASE path derived in the constructor; PropertyFilter offers
        /// ReferenceTable only while this is set.
        /// </summary>
        private ITrl referenceSchema;

        /// <summary>
        /// Null until a table is chosen; ForeignKeyColumnList, the foreign key column properties
        /// and Destination all depend on it.
        /// </summary>
        private ITrl referenceTable;

        private string checkExpression;

        private string constraintName;

        /// <summary>
        /// Only stored, and copied by Clone; it takes no part in Equals or GetHashCode.
        /// </summary>
        private bool readOnly;

        private TrlCollection unique;

        private TrlCollection primaryKey;

        private TrlCollection foreignKeyColumns;

        private TrlCollection referenceColumns;

        /// <summary>
        /// Holds the list it is given rather than a copy, and CurrentColumns walks it on every
        /// read, so it must be set before that property is used.
        /// </summary>
        private List<ColumnProperties> columns;

        private MatchEnum match;

        private ConstraintTypeEnum constraintType;

        /// <summary>
        /// Builds a parser over the given path and, with its type switched to DATABASE, creates a
        /// new path from it as the default ReferenceSchema, so a foreign key starts out pointing at
        /// a database. trl must not be null, since its Connection is read first.
        /// </summary>
        public ConstraintProperties(ITrl trl) {
            this.trl = trl;
            connection = trl.Connection;

            TrlParser parser = new TrlParser(trl);
            parser.Type = "DATABASE";
            ReferenceSchema = parser.CreateTrl(connection);
        }

        [GlobalizedName("Constraint Type")]
        [GlobalizedCategory("Constraint")]
        [PropertyOrder(1)]
        [GlobalizedDescription("Type of constraint.")]
        [PropertyChange(true)]
        public ConstraintTypeEnum ConstraintType {
            get {
                return constraintType;
            }

            set {
                constraintType = value;
            }
        }

        [GlobalizedName("Constraint Name")]
        [GlobalizedCategory("Constraint")]
        [PropertyOrder(2)]
        [GlobalizedDescription("The constraint name of the column.")]
        public string ConstraintName {
            // Never returns null or empty: a missing name reads as the localized Unnamed text,
            // which CreateTableScriptGenerator compares against so that no constraint name clause
            // is written.
            get {
                if (string.IsNullOrEmpty(constraintName)) {
                    return Global.GetString("Unnamed");
                }
                return constraintName;
            }

            set {
                constraintName = value;
            }
        }

        [Browsable(false)]
        public string Source {
            // Renders the source columns as a parenthesized comma list; for example, columns id
            // and code give (id,code). An unset or empty list gives an empty string.
            get {
                if (foreignKeyColumns != null) {
                    CommaDelimitedStringCollection collection = new CommaDelimitedStringCollection();
                    foreach (ITrl trl in foreignKeyColumns) {
                        collection.Add(trl.Name);
                    }

                    if (collection.Count > 0) {
                        return string.Format("({0})", collection);
                    }
                }

                return string.Empty;
            }
        }

        [Browsable(false)]
        public bool ReadOnly {
            get {
                return readOnly;
            }

            set {
                readOnly = value;
            }
        }

        [Browsable(false)]
        public string Destination {
            // Renders the referenced end as schema.table(columns), for example sales.orders(id),
            // skipping null entries. It gives an empty string when referenceColumns is null or
            // holds no non-null entry; once a column is listed, referenceSchema and referenceTable
            // are read for their names.
            get {
                if (referenceColumns != null) {
                    CommaDelimitedStringCollection collection = new CommaDelimitedStringCollection();
                    foreach (ITrl trl in referenceColumns) {
                        if (trl != null) {
                            collection.Add(trl.Name);
                        }
                    }

                    if (collection.Count > 0) {
                        return string.Format("{0}.{1}({2})", referenceSchema.Name, referenceTable.Name, collection);
                    }
                }

                return string.Empty;
            }
        }

        [TrlCollectionEditor(true, "CurrentColumns", TrlDisplayType.Free)]
        [Editor(typeof(TrlCollectionEditor), typeof(UITypeEditor))]
        [GlobalizedName("Primary Key")]
        [GlobalizedCategory("Constraint")]
        [PropertyChange(true)]
        [PropertyOrder(3)]
        [GlobalizedDescription("Columns in the primary key.")]
        public TrlCollection PrimaryKey {
            get {
                return primaryKey;
            }

            set {
                primaryKey = value;
            }
        }

        [TrlCollectionEditor(true, "CurrentColumns", TrlDisplayType.Free)]
        [Editor(typeof(TrlCollectionEditor), typeof(UITypeEditor))]
        [GlobalizedName("Unique")]
        [GlobalizedCategory("Constraint")]
        [PropertyChange(true)]
        [PropertyOrder(4)]
        [GlobalizedDescription("Columns that must be unique.")]
        public TrlCollection Unique {
            get {
                return unique;
            }

            set {
                unique = value;
            }
        }

        [GlobalizedName("Check Expression")]
        [GlobalizedCategory("Constraint")]
        [PropertyOrder(5)]
        [GlobalizedDescription("The check expression of the table.")]
        public string CheckExpression {
            get {
                return checkExpression;
            }

            set {
                checkExpression = value;
            }
        }

        /// <summary>
        /// Choice source for the ReferenceSchema editor, which names this property in its TrlEditor
        /// attribute.
        /// </summary>
        [Browsable(false)]
        public ITrl SchemaList {
            get {
                return connection.SchemaTrl;
            }
        }

        [TrlEditor("SchemaList", TrlDisplayType.Free)]
        [Editor(typeof(TrlEditor), typeof(UITypeEditor))]
        [GlobalizedName("References Database")]
        [GlobalizedCategory("Foreign Key")]
        [PropertyChange(true)]
        [PropertyOrder(1)]
        [GlobalizedDescription("Database of referenced table.")]
        public ITrl ReferenceSchema {
            get {
                return referenceSchema;
            }

            set {
                referenceSchema = value;
            }
        }

        /// <summary>
        /// Its editor lists TABLE objects under the current ReferenceSchema, so changing the schema
        /// changes which tables are offered.
        /// </summary>
        [TrlEditor("ReferenceSchema", TrlDisplayType.TrlOnly, "TABLE", null, true)]
        [Editor(typeof(TrlEditor), typeof(UITypeEditor))]
        [GlobalizedName("References Table")]
        [GlobalizedCategory("Foreign Key")]
        [PropertyChange(true)]
        [PropertyOrder(2)]
        [GlobalizedDescription("Table referenced.")]
        public ITrl ReferenceTable {
            get {
                return referenceTable;
            }

            set {
                referenceTable = value;
            }
        }

        [Browsable(false)]
        public TrlCollection ForeignKeyColumnList {
            // Choice source for ReferenceColumns; it asks TrlScheme for the referenced table's
            // columns on every read and is null until a table is chosen.
            get {
                if (referenceTable != null) {
                    return TrlScheme.ListColumns(referenceTable);
                }

                return null;
            }
        }

        [TrlCollectionEditor(true, "CurrentColumns", TrlDisplayType.Free)]
        [Editor(typeof(TrlCollectionEditor), typeof(UITypeEditor))]
        [GlobalizedName("Source Columns")]
        [GlobalizedCategory("Foreign Key")]
        [PropertyChange(true)]
        [PropertyOrder(3)]
        [GlobalizedDescription("Columns in source table that reference the foreign key table.")]
        public TrlCollection ForeignKeyColumns {
            get {
                return foreignKeyColumns;
            }

            set {
                foreignKeyColumns = value;
            }
        }

        [TrlCollectionEditor(true, "ForeignKeyColumnList", TrlDisplayType.Free)]
        [Editor(typeof(TrlCollectionEditor), typeof(UITypeEditor))]
        [GlobalizedName("Reference Columns")]
        [GlobalizedCategory("Foreign Key")]
        [PropertyChange(true)]
        [PropertyOrder(4)]
        [GlobalizedDescription("Columns referenced in the foreign key table.")]
        public TrlCollection ReferenceColumns {
            get {
                return referenceColumns;
            }

            set {
                referenceColumns = value;
            }
        }

        [Browsable(false)]
        public TrlCollection CurrentColumns {
            // Rebuilds the choice list for PrimaryKey, Unique and ForeignKeyColumns on every read.
            // Each named column becomes a path made of the connection's type location, then TEMP/,
            // then the encoded column name. Columns with an empty name are left out, so the list
            // follows the Columns list as it is edited.
            get {
                TrlCollection collection = new TrlCollection();
                foreach (ColumnProperties column in columns) {
                    if (!string.IsNullOrEmpty(column.ColumnName)) {
                        collection.Add(new BaseSqlTrl(connection.TypeTrl.Location + "TEMP/" + TrlParser.Encode(column.ColumnName)));
                    }
                }

                return collection;
            }
        }

        [Browsable(false)]
        public List<ColumnProperties> Columns {
            get {
                return columns;
            }

            set {
                columns = value;
            }
        }

        [GlobalizedName("Match")]
        [GlobalizedCategory("Foreign Key")]
        [PropertyOrder(5)]
        [GlobalizedDescription("Match foreign key columns if null.")]
        public MatchEnum Match {
            get {
                return match;
            }

            set {
                match = value;
            }
        }

        /// <summary>
        /// Decides per property name whether it is offered, so the foreign key properties unfold
        /// step by step: ReferenceSchema needs type FOREIGNKEY, ReferenceTable also needs a schema,
        /// and the column lists and Match also need a table. For example, a FOREIGNKEY constraint
        /// with a schema but no table offers ReferenceTable but not ForeignKeyColumns.
        /// OnDeleteAction and OnUpdateAction ignore the type, and any name not listed is always
        /// kept.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor oProp) {
            switch (oProp.Name) {
                case "ReferenceTable":
                    return referenceSchema != null && constraintType == ConstraintTypeEnum.FOREIGNKEY;
                case "ForeignKeyColumns":
                case "ReferenceColumns":
                case "Source":
                case "Match":
                    return referenceSchema != null && referenceTable != null && constraintType == ConstraintTypeEnum.FOREIGNKEY;
                case "OnDeleteAction":
                case "OnUpdateAction":
                    return referenceSchema != null && referenceTable != null;
                case "CheckExpression":
                    return constraintType == ConstraintTypeEnum.CHECK;
                case "PrimaryKey":
                    return constraintType == ConstraintTypeEnum.PRIMARYKEY;
                case "Unique":
                    return constraintType == ConstraintTypeEnum.UNIQUE;
                case "ReferenceSchema":
                    return constraintType == ConstraintTypeEnum.FOREIGNKEY;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Requires the exact runtime type before passing to the typed Equals below; null or any
        /// other type gives false.
        /// </summary>
        public override bool Equals(object obj) {
            if (obj == null) {
                return false;
            }

            if (ReferenceEquals(this, obj)) {
                return true;
            }

            if (obj.GetType() != typeof(ConstraintProperties)) {
                return false;
            }

            return Equals((ConstraintProperties)obj);
        }

        /// <summary>
        /// Used only by Clone; it takes every field except match, constraintType and readOnly,
        /// which Clone sets on the copy afterwards.
        /// </summary>
        private ConstraintProperties(IConnection connection, ITrl trl, ITrl referenceSchema, ITrl referenceTable, string checkExpression, string constraintName, TrlCollection unique, TrlCollection primaryKey, TrlCollection foreignKeyColumns, TrlCollection referenceColumns, List<ColumnProperties> columns) {
            this.connection = connection;
            this.trl = trl;
            this.referenceSchema = referenceSchema;
            this.referenceTable = referenceTable;
            this.checkExpression = checkExpression;
            this.constraintName = constraintName;
            this.unique = unique;
            this.primaryKey = primaryKey;
            this.foreignKeyColumns = foreignKeyColumns;
            this.referenceColumns = referenceColumns;
            this.columns = columns;
        }

        /// <summary>
        /// Because every reference field is carried over as is, the copy shares the columns list
        /// and ITrl paths with its source. A fresh clone therefore compares equal to its source,
        /// since each field pair is the same object.
        /// </summary>
        public object Clone() {
            ConstraintProperties copy = new ConstraintProperties(connection, trl, referenceSchema, referenceTable, checkExpression, constraintName, unique, primaryKey, foreignKeyColumns, referenceColumns, columns);
            copy.match = match;
            copy.constraintType = constraintType;
            copy.readOnly = readOnly;
            return copy;
        }

        /// <summary>
        /// Compares the editable fields with object.Equals, which checks reference identity first
        /// and then the field's own Equals; connection, trl and readOnly are not compared. The
        /// columns lists match only when both hold the same List instance, since List&lt;T&gt;
        /// keeps reference equality.
        /// </summary>
        public bool Equals(ConstraintProperties obj) {
            if (obj == null) {
                return false;
            }

            if (ReferenceEquals(this, obj)) {
                return true;
            }

            return Equals(obj.referenceSchema, referenceSchema) &&
                   Equals(obj.referenceTable, referenceTable) &&
                   Equals(obj.checkExpression, checkExpression) &&
                   Equals(obj.constraintName, constraintName) &&
                   Equals(obj.unique, unique) &&
                   Equals(obj.primaryKey, primaryKey) &&
                   Equals(obj.foreignKeyColumns, foreignKeyColumns) &&
                   Equals(obj.referenceColumns, referenceColumns) &&
                   Equals(obj.columns, columns) &&
                   Equals(obj.match, match) &&
                   Equals(obj.constraintType, constraintType);
        }

        public override int GetHashCode() {
            // Folds in each field by multiplying the running value by 397 and XOR-ing in the next
            // hash. Null counts as 0, and overflow wraps in the default unchecked context. With
            // every reference field null, the result is just match's hash; for example, an
            // int-based match value of 2 gives 2.
            int result = connection != null ? connection.GetHashCode() : 0;
            result = (result * 397) ^ (trl != null ? trl.GetHashCode() : 0);
            result = (result * 397) ^ (referenceSchema != null ? referenceSchema.GetHashCode() : 0);
            result = (result * 397) ^ (referenceTable != null ? referenceTable.GetHashCode() : 0);
            result = (result * 397) ^ (checkExpression != null ? checkExpression.GetHashCode() : 0);
            result = (result * 397) ^ (constraintName != null ? constraintName.GetHashCode() : 0);
            result = (result * 397) ^ (unique != null ? unique.GetHashCode() : 0);
            result = (result * 397) ^ (primaryKey != null ? primaryKey.GetHashCode() : 0);
            result = (result * 397) ^ (foreignKeyColumns != null ? foreignKeyColumns.GetHashCode() : 0);
            result = (result * 397) ^ (referenceColumns != null ? referenceColumns.GetHashCode() : 0);
            result = (result * 397) ^ (columns != null ? columns.GetHashCode() : 0);
            result = (result * 397) ^ match.GetHashCode();
            return result;
        }
    }
}
