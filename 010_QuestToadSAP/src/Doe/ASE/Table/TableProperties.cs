/*
 * Holds the settings for a table constraint or foreign key while a user edits them in a property
 * grid, keeping the source table descriptor and its connection for lookups. The column pickers
 * draw their choices from the lookup properties they name. Unique, primary key and foreign key
 * columns list the source table's columns. References columns list the columns of whichever table
 * is chosen as ReferenceTable, so that table must be set before its column list has any entries.
 * Clone gives a second instance with the same field values for separate editing.
 */
using System;
using System.ComponentModel;
using Quest.Toad.Db;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;

namespace Quest.Toad.SAP.Doe.ASE.Table
{
    public sealed class TableProperties : FilteredObject, ICloneable
    {
        /// <summary>
        /// Cast once from the descriptor's connection in the constructor; the cast throws if the
        /// connection is not this type, so construction fails before any property is read.
        /// </summary>
        private readonly Connection connection;
        private readonly ITrl trl;

        /// <summary>
        /// Target of the foreign key; stays null until the user picks a table, and
        /// ForeignKeyColumnList depends on it.
        /// </summary>
        private ITrl referenceTable;

        private string constraintName;
        private string checkExpression;
        private TrlCollection unique;
        private TrlCollection primaryKey;
        private TrlCollection foreignKeyColumns;
        private TrlCollection referencesColumns;

        /// <summary>
        /// Only the descriptor and connection are set here; every constraint field starts null
        /// until the grid or a caller assigns it.
        /// </summary>
        public TableProperties(ITrl trl)
        {
            this.trl = trl;
            connection = (Connection)trl.Connection;
        }

        [GlobalizedName("Constraint Name"), GlobalizedCategory("Constraint"), PropertyOrder(1),
         GlobalizedDescription("The constraint name of the column.")]
        public string ConstraintName
        {
            get { return constraintName; }
            set { constraintName = value; }
        }

        /// <summary>
        /// Hidden from the grid and read by the collection editors by name; it asks TrlScheme for
        /// the columns again on each read rather than caching them.
        /// </summary>
        [Browsable(false)]
        public TrlCollection ColumnList => TrlScheme.ListColumns(trl);

        [TrlCollectionEditor(true, "ColumnList", TrlDisplayType.Full)]
        [Editor(typeof(TrlCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [GlobalizedName("Unique"), GlobalizedCategory("Constraint"), PropertyChange(true),
         PropertyOrder(2), GlobalizedDescription("Columns that must be unique.")]
        public TrlCollection Unique
        {
            get { return unique; }
            set { unique = value; }
        }

        [TrlCollectionEditor(true, "ColumnList", TrlDisplayType.Full)]
        [Editor(typeof(TrlCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [GlobalizedName("Primary Key"), GlobalizedCategory("Constraint"), PropertyChange(true),
         PropertyOrder(2), GlobalizedDescription("Columns in the primary key.")]
        public TrlCollection PrimaryKey
        {
            get { return primaryKey; }
            set { primaryKey = value; }
        }

        [GlobalizedName("Check Expression"), GlobalizedCategory("Constraint"), PropertyOrder(4),
         GlobalizedDescription("The check expression of the table.")]
        public string CheckExpression
        {
            get { return checkExpression; }
            set { checkExpression = value; }
        }

        /// <summary>
        /// Builds a new table list for the descriptor's location on every read, so the picker sees
        /// the tables as they stand at that moment.
        /// </summary>
        [Browsable(false)]
        public ITrl TableList => new Trl.ASE.Table.TableListTrl(trl.Location, connection);

        [TrlEditor("TableList", TrlDisplayType.Full)]
        [Required(typeof(TrlEditor))]
        [Editor(typeof(RequiredEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [GlobalizedName("References Table"), GlobalizedCategory("Foreign Key"), PropertyChange(true),
         PropertyOrder(1), GlobalizedDescription(".")]
        public ITrl ReferenceTable
        {
            get { return referenceTable; }
            set { referenceTable = value; }
        }

        /// <summary>
        /// Returns null while no reference table is chosen; for example, picking a table makes the
        /// next read list that table's columns.
        /// </summary>
        [Browsable(false)]
        public TrlCollection ForeignKeyColumnList => referenceTable == null
            ? null
            : TrlScheme.ListColumns(referenceTable);

        /// <summary>
        /// Its editor points at ColumnList, so the local side of the foreign key is chosen from the
        /// source table's own columns.
        /// </summary>
        [TrlCollectionEditor(true, "ColumnList", TrlDisplayType.Full)]
        [Editor(typeof(TrlCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [GlobalizedName("Columns"), GlobalizedCategory("Foreign Key"), PropertyChange(true),
         PropertyOrder(2), GlobalizedDescription("Columns referenced to the foreign key table.")]
        public TrlCollection ForeignKeyColumns
        {
            get { return foreignKeyColumns; }
            set { foreignKeyColumns = value; }
        }

        /// <summary>
        /// Its editor points at ForeignKeyColumnList, so these choices come from the referenced
        /// table and change when ReferenceTable changes.
        /// </summary>
        [TrlCollectionEditor(true, "ForeignKeyColumnList", TrlDisplayType.Full)]
        [Editor(typeof(TrlCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [GlobalizedName("References Columns"), GlobalizedCategory("Foreign Key"), PropertyChange(true),
         PropertyOrder(2), GlobalizedDescription("Columns referenced to the foreign key table.")]
        public TrlCollection ReferencesColumns
        {
            get { return referencesColumns; }
            set { referencesColumns = value; }
        }

        public object Clone()
        {
            // Object initialiser sets the private fields directly, bypassing the setters; each
            // collection and descriptor is handed over as is, and no collection is duplicated
            // here.
            return new TableProperties(trl)
            {
                referenceTable = referenceTable,
                constraintName = constraintName,
                checkExpression = checkExpression,
                unique = unique,
                primaryKey = primaryKey,
                foreignKeyColumns = foreignKeyColumns,
                referencesColumns = referencesColumns
            };
        }
    }
}
