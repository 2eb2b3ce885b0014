/*
 * Holds the editable settings of one table constraint for a property grid: its kind, its name, its
 * primary key or unique columns, its check expression, and its foreign-key target and options.
 * System.ComponentModel attributes pick the editors and hide helper properties. PropertyFilter
 * offers only the properties that fit the chosen ConstraintType, and the foreign-key details
 * appear only after a reference schema and then a reference table are chosen. Most column pickers
 * draw their choices from CurrentColumns, which is built from the Columns list, so Columns must be
 * set before those editors open. Clone, Equals and GetHashCode let callers copy and compare
 * instances, and a clone shares its collections with its source.
 */
using System;
using System.Collections.Generic;
using System.Configuration;

using Quest.Toad.Db;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe.SA.Table
{
    public sealed class ConstraintProperties : GlobalizedObject, ICloneable
    {
        /// <summary>
        /// Taken from the trl given to the public constructor. It supplies the schema list behind
        /// SchemaList and the type location that CurrentColumns builds its paths from.
        /// </summary>
        private readonly IConnection connection;
        private readonly ITrl trl;

        /// <summary>
        /// Starts the reference schema at the object that a TrlParser with Type DATABASE builds
        /// from the given trl, so a new foreign key already has a schema before the user picks one.
        /// The trl must not be null, because its Connection is read at once.
        /// </summary>
        public ConstraintProperties(ITrl trl)
        {
            this.trl = trl;
            connection = trl.Connection;
            var schemaParser = new TrlParser(trl) { Type = "DATABASE" };
            ReferenceSchema = schemaParser.CreateTrl(connection);
        }

        /// <summary>
        /// Drives PropertyFilter: changing it swaps which of the primary key, unique, check and
        /// foreign-key properties the grid offers.
        /// </summary>
        [GlobalizedName("Constraint Type")]
        [GlobalizedCategory("Constraint")]
        [PropertyOrder(1)]
        [GlobalizedDescription("Type of constraint.")]
        [PropertyChange(true)]
        public ConstraintTypeEnum ConstraintType
        {
            get { return constraintType; }
            set { constraintType = value; }
        }

        /// <summary>
        /// The column collections stay null until a user or caller sets them. Source, Destination
        /// and the script generator test them for null before use.
        /// </summary>
        private ITrl referenceSchema;
        private ITrl referenceTable;
        private string checkExpression;
        private string constraintName;
        private bool readOnly;
        private TrlCollection unique;
        private TrlCollection primaryKey;
        private TrlCollection foreignKeyColumns;
        private TrlCollection referenceColumns;
        private List<ColumnProperties> columns;
        private MatchEnum match;
        private ConstraintTypeEnum constraintType;
        /// <summary>
        /// Both actions default to the literal No Action. The script generator compares against
        /// that text, case-sensitively, to decide whether to emit an on delete or on update clause.
        /// </summary>
        private string _onDeleteAction = "No Action";
        private string _onUpdateAction = "No Action";

        [GlobalizedName("Constraint Name")]
        [GlobalizedCategory("Constraint")]
        [PropertyOrder(2)]
        [GlobalizedDescription("The constraint name of the column.")]
        public string ConstraintName
        {
            // Never returns null or empty, because an unset name reads as the localized Unnamed
            // text. The script generator treats that exact text as no name, so a constraint
            // deliberately named with that text is also written without a name.
            get
            {
                if (string.IsNullOrEmpty(constraintName))
                {
                    return Global.GetString("Unnamed");
                }
                else
                {
                    return constraintName;
                }                
            }
            set { constraintName = value; }
        }

        /// <summary>
        /// Builds the source-column text for a foreign key: with columns a and b it yields (a,b). A
        /// null or empty foreignKeyColumns yields an empty string.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string Source
        {
            get
            {
                if (foreignKeyColumns != null)
                {
                    CommaDelimitedStringCollection collection = new CommaDelimitedStringCollection();
                    foreach (ITrl col in foreignKeyColumns)
                    {
                        collection.Add(col.Name);
                    }
                    if (collection.Count > 0)
                    {
                        return string.Format("({0})", collection);
                    }
                }
                return string.Empty;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public bool ReadOnly
        {
            get { return this.readOnly; }
            set { this.readOnly = value; }
        }
        /// <summary>
        /// Formats schema.table(columns), so one reference column id in table orders of schema dbo
        /// gives dbo.orders(id). It reads referenceSchema.Name and referenceTable.Name, so both
        /// must be set whenever referenceColumns holds items. A null or empty referenceColumns
        /// yields an empty string.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string Destination
        {
            get
            {
                if (referenceColumns != null)
                {
                    CommaDelimitedStringCollection collection = new CommaDelimitedStringCollection();
                    foreach (ITrl col in referenceColumns)
                    {
                        collection.Add(col.Name);
                    }
                    if (collection.Count > 0)
                    {
                        return string.Format("{0}.{1}({2})", referenceSchema.Name, referenceTable.Name, collection);
                    }
                }
                return string.Empty;
            }
        }
        /// <summary>
        /// The editor attribute names CurrentColumns, the columns currently defined for this table,
        /// as the source of choices; Unique and ForeignKeyColumns use the same source.
        /// </summary>
        [TrlCollectionEditor(true, "CurrentColumns")]
        [System.ComponentModel.Editor(typeof(TrlCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [GlobalizedName("Primary Key")]
        [GlobalizedCategory("Constraint")]
        [PropertyChange(true)]
        [PropertyOrder(3)]
        [GlobalizedDescription("Columns in the primary key.")]
        public TrlCollection PrimaryKey
        {
            get { return primaryKey; }
            set { primaryKey = value; }
        }

        [TrlCollectionEditor(true, "CurrentColumns")]
        [System.ComponentModel.Editor(typeof(TrlCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [GlobalizedName("Unique")]
        [GlobalizedCategory("Constraint")]
        [PropertyChange(true)]
        [PropertyOrder(4)]
        [GlobalizedDescription("Columns that must be unique.")]
        public TrlCollection Unique
        {
            get { return unique; }
            set { unique = value; }
        }

        [GlobalizedName("Check Expression")]
        [GlobalizedCategory("Constraint")]
        [PropertyOrder(5)]
        [GlobalizedDescription("The check expression of the table.")]
        public string CheckExpression
        {
            get { return checkExpression; }
            set { checkExpression = value; }
        }

        /// <summary>
        /// Hidden from the grid. The TrlEditor on ReferenceSchema names it as its list of choices,
        /// and it is read live from the connection on each access.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public ITrl SchemaList
        {
            get { return connection.SchemaTrl; }
        }

        [TrlEditor("SchemaList")]
        [System.ComponentModel.Editor(typeof(TrlEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [GlobalizedName("References Database")]
        [GlobalizedCategory("Foreign Key")]
        [PropertyChange(true)]
        [PropertyOrder(1)]
        [GlobalizedDescription("Database of referenced table.")]
        public ITrl ReferenceSchema
        {
            get { return referenceSchema; }
            set
            {
                referenceSchema = value;
            }
        }

        /// <summary>
        /// Its editor is keyed to ReferenceSchema with TABLE as the object type. PropertyFilter
        /// hides it until a schema is set and the type is FOREIGNKEY.
        /// </summary>
        [TrlEditor("ReferenceSchema", TrlDisplayType.Name, "TABLE")]
        [System.ComponentModel.Editor(typeof(TrlEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [GlobalizedName("References Table")]
        [GlobalizedCategory("Foreign Key")]
        [PropertyChange(true)]
        [PropertyOrder(2)]
        [GlobalizedDescription("Table referenced.")]
        public ITrl ReferenceTable
        {
            get { return referenceTable; }
            set
            {
                referenceTable = value;
            }
        }

        /// <summary>
        /// Gets the foreign key column list.
        /// </summary>
        /// <value>The foreign key column list.</value>
        [System.ComponentModel.Browsable(false)]
        public TrlCollection ForeignKeyColumnList
        {
            // Feeds the ReferenceColumns editor by listing the referenced table's columns through
            // TrlScheme.ListColumns on each read. It yields null while no table is chosen.
            get
            {
                if (referenceTable != null)
                {
                    return TrlScheme.ListColumns(referenceTable);
                }
                return null;
            }
        }

        [TrlCollectionEditor(true, "CurrentColumns")]
        [System.ComponentModel.Editor(typeof(TrlCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [GlobalizedName("Source Columns")]
        [GlobalizedCategory("Foreign Key")]
        [PropertyChange(true)]
        [PropertyOrder(3)]
        [GlobalizedDescription("Columns in source table that reference the foreign key table.")]
        public TrlCollection ForeignKeyColumns
        {
            get { return foreignKeyColumns; }
            set { foreignKeyColumns = value; }
        }

        /// <summary>
        /// Unlike the other column pickers, this one takes its choices from ForeignKeyColumnList,
        /// meaning the referenced table's columns rather than this table's.
        /// </summary>
        [TrlCollectionEditor(true, "ForeignKeyColumnList")]
        [System.ComponentModel.Editor(typeof(TrlCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [GlobalizedName("Reference Columns")]
        [GlobalizedCategory("Foreign Key")]
        [PropertyChange(true)]
        [PropertyOrder(4)]
        [GlobalizedDescription("Columns referenced in the foreign key table.")]
        public TrlCollection ReferenceColumns
        {
            get { return referenceColumns; }
            set { referenceColumns = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public TrlCollection CurrentColumns
        {
            // Rebuilt on every read, so it reflects the latest grid edits. The columns list must
            // not be null, and rows with a null or empty ColumnName are skipped. Each item is a
            // BaseSqlTrl whose path is the connection's TypeTrl.Location, then TEMP/, then the
            // encoded column name.
            get
            {
                TrlCollection columnCollection = new TrlCollection();
                foreach (ColumnProperties c in columns)
                {
                    if (!string.IsNullOrEmpty(c.ColumnName))
                    {
                        columnCollection.Add(new BaseSqlTrl(connection.TypeTrl.Location + "TEMP/" + TrlParser.Encode(c.ColumnName)));
                    }
                }
                return columnCollection;
            }
        }

        /// <summary>
        /// The owner sets this to the table's column rows. CurrentColumns reads it, and Clone hands
        /// the very same list to the copy.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public List<ColumnProperties> Columns
        {
            get { return columns; }
            set { columns = value; }
        }

        [GlobalizedName("Match")]
        [GlobalizedCategory("Foreign Key")]
        [PropertyOrder(5)]
        [GlobalizedDescription("Match foreign key columns if null.")]
        public MatchEnum Match
        {
            get { return match; }
            set { match = value; }
        }

        /// <summary>
        /// Stored as text, with the choices supplied by the type converter. Any value other than
        /// exactly No Action is written uppercased into the generated script.
        /// </summary>
        [GlobalizedName("On Delete Action")]
        [GlobalizedCategory("Foreign Key")]
        [PropertyOrder(6)]
        [GlobalizedDescription("Action to fire when data in referenced columns are deleted.")]
        [System.ComponentModel.TypeConverter(typeof(ConstraintActionTypeConverter))]
        public string OnDeleteAction
        {
            get { return _onDeleteAction; }
            set { _onDeleteAction = value; }
        }

        [GlobalizedName("On Update Action")]
        [GlobalizedCategory("Foreign Key")]
        [PropertyOrder(7)]
        [GlobalizedDescription("Action to fire when data in referenced columns are updated.")]
        [System.ComponentModel.TypeConverter(typeof(ConstraintActionTypeConverter))]
        public string OnUpdateAction
        {
            get { return _onUpdateAction; }
            set { _onUpdateAction = value; }
        }

        /// <summary>
        /// Returns true to keep a property. ReferenceTable needs a FOREIGNKEY constraint with a
        /// schema chosen. The source and reference columns, Source, Match and both actions also
        /// need a table. CheckExpression, PrimaryKey and Unique each need their own constraint
        /// type, and all other properties, such as ConstraintType and ConstraintName, always pass.
        /// For example, a FOREIGNKEY constraint with a schema but no table shows ReferenceSchema
        /// and ReferenceTable but none of the column or action properties.
        /// </summary>
        protected override bool PropertyFilter(System.ComponentModel.PropertyDescriptor oProp)
        {
            switch (oProp.Name)
            {
                case "ReferenceTable":
                    return referenceSchema != null && constraintType == ConstraintTypeEnum.FOREIGNKEY;
                case "ForeignKeyColumns":
                case "ReferenceColumns":
                case "Source":
                case "Match":
                    return referenceSchema != null && referenceTable != null && constraintType == ConstraintTypeEnum.FOREIGNKEY;
                case "OnDeleteAction":
                case "OnUpdateAction":
                    return referenceSchema != null && referenceTable != null && constraintType == ConstraintTypeEnum.FOREIGNKEY;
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
        /// Null gives false and the same reference gives true without comparing fields. Otherwise
        /// the runtime type must be exactly ConstraintProperties before the typed overload does the
        /// field comparison.
        /// </summary>
        public override bool Equals(System.Object obj)
        {
            // If parameter is null return false.
            if (obj == null)
            {
                return false;
            }

            if ((object)this == obj)
            {
                return true;
            }
            if (obj.GetType() != typeof(ConstraintProperties))
            {
                return false;
            }

            return Equals((ConstraintProperties)obj);
        }

        private ConstraintProperties(IConnection connection, ITrl trl, ITrl referenceSchema, ITrl referenceTable, string checkExpression, string constraintName, TrlCollection unique, TrlCollection primaryKey, TrlCollection foreignKeyColumns, TrlCollection referenceColumns, List<ColumnProperties> columns)
        {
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
            // match, constraintType, readOnly and the delete and update actions are not passed;
            // Clone copies these after construction.
            this.columns = columns;
        }

        /// <summary>
        /// Makes a shallow copy: the new instance shares the connection, trl, reference objects,
        /// column collections and Columns list with this one, so editing a shared collection in
        /// place affects both. The five fields the private constructor leaves out are then copied
        /// one by one.
        /// </summary>
        public object Clone()
        {
            ConstraintProperties clone = new ConstraintProperties(connection, trl, referenceSchema, referenceTable, checkExpression, constraintName, unique, primaryKey, foreignKeyColumns, referenceColumns, columns);
            clone.match = match;
            clone.constraintType = constraintType;
            clone.readOnly = readOnly;
            clone._onDeleteAction = _onDeleteAction;
            clone._onUpdateAction = _onUpdateAction;
            return clone;
        }

        /// <summary>
        /// Compares thirteen fields with object.Equals, so collections and ITrl values match only
        /// as far as their own Equals methods say. The raw constraintName is compared, so a null
        /// name and an empty name differ even though both read as Unnamed. The connection, trl and
        /// readOnly fields are not compared.
        /// </summary>
        public bool Equals(ConstraintProperties obj)
        {
            // If parameter is null return false.
            if ((object)obj == null)
            {
                return false;
            }

            if ((object)this == (object)obj)
            {
                return true;
            }

            // Return true if the fields match:
            return ((object.Equals(obj.referenceSchema, referenceSchema))
                && (object.Equals(obj.referenceTable, referenceTable))
                && (object.Equals(obj.checkExpression, checkExpression))
                && (object.Equals(obj.constraintName, constraintName))
                && (object.Equals(obj.unique, unique))
                && (object.Equals(obj.primaryKey, primaryKey))
                && (object.Equals(obj.foreignKeyColumns, foreignKeyColumns))
                && (object.Equals(obj.referenceColumns, referenceColumns))
                && (object.Equals(obj.columns, columns))
                && (object.Equals(obj.match, match))
                && (object.Equals(obj.constraintType, constraintType))
                && (object.Equals(obj._onDeleteAction, _onDeleteAction))
                && (object.Equals(obj._onUpdateAction, _onUpdateAction)));
        }

        /// <summary>
        /// Folds twelve fields in order: the running value is multiplied by 397 and then XOR-ed
        /// with each field's hash, with null counting as 0. The unchecked block lets the
        /// multiplication wrap on overflow. constraintType, readOnly and the two action strings are
        /// not included.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = connection != null ? connection.GetHashCode() : 0;
                hashCode = (hashCode * 397) ^ (trl != null ? trl.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (referenceSchema != null ? referenceSchema.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (referenceTable != null ? referenceTable.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (checkExpression != null ? checkExpression.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (constraintName != null ? constraintName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (unique != null ? unique.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (primaryKey != null ? primaryKey.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (foreignKeyColumns != null ? foreignKeyColumns.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (referenceColumns != null ? referenceColumns.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (columns != null ? columns.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ match.GetHashCode();
                return hashCode;
            }
        }
    }
}
