/*
 * Builds PostgreSQL DDL text for a table editor form: a column list for a new table, or ALTER
 * TABLE statements for an existing one. AlterTable compares the current columns and constraints
 * with the originals held by the columns and constraints controls. It sorts them into added,
 * changed, deleted and renamed sets. It then writes up to three kinds of statement in order: one
 * ALTER TABLE for primary key and column changes, one per renamed column, and one for constraint
 * changes. All helpers append to the same NotificationInfo, and a firstColumn flag passed by
 * reference places the commas between clauses.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Quest.Toad.Doe;
using Quest.Toad.Odbc.Doe.Table;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Postgres.Doe.Table
{
    public partial class TableEditForm : Odbc.Doe.Table.TableEditForm
    {
        public TableEditForm() 
            : base()
        {
            // New columns start with precision 0, and CreateTypeAndModifier writes no precision
            // modifier for 0, so a column gets one only when the user enters a positive value.
            this.TableColumnsCtrl.DefaultPrecision = 0;
        }

        /// <summary>
        /// Returns the column name quoted only when the connection's scheme says it needs quoting
        /// in SQL; otherwise the name is returned unchanged.
        /// </summary>
        private string GetColumnName(ColumnProperties columnProperties)
        {
            var scheme = Connection.Scheme;
            if (scheme.NeedsQuoteInSql(Connection, columnProperties.ColumnName))
            {
                return scheme.Quote(Connection, columnProperties.ColumnName, true);
            }

            return columnProperties.ColumnName;
        }

        /// <summary>
        /// Appends the type name plus any length, precision or precision-and-scale modifier; which
        /// modifiers appear depends only on the Visible flags of the column. Examples: varchar with
        /// length 50 gives "varchar (50)"; numeric with precision 10 and scale 2 gives "numeric
        /// (10, 2)"; numeric with both at 0 gives plain "numeric".
        /// </summary>
        private void CreateTypeAndModifier(NotificationInfo ninfo, ColumnProperties columnProperties)
        {
            string dataType = columnProperties.DataType.Name;
            StringBuilder typeModifierSb = new StringBuilder(dataType);
            if (columnProperties.LengthVisible)
                typeModifierSb.Append(string.Format(" ({0})", columnProperties.Length));
            if (columnProperties.PrecisionVisible)
            {
                if (columnProperties.ScaleVisible)
                {
                    // When both values are 0, no modifier is written, leaving the type
                    // unconstrained.
                    if (columnProperties.Precision > 0 || columnProperties.Scale > 0)
                    {
                        typeModifierSb.Append(string.Format(" ({0}, {1})", columnProperties.Precision, columnProperties.Scale));
                    }                        
                }
                else
                {
                    if (columnProperties.Precision > 0)
                    {
                        // The trailing space in each prefix matches only the multi-word forms, so
                        // a bare "timestamp" takes the plain branch below.
                        if (dataType.StartsWith("time ") || dataType.StartsWith("timestamp "))
                        {
                            // Postgres does not understand precision modifier twice for some data types in the form of multi-word ("timestamp without time zone"); Must add the precision modifier to the first word 
                            typeModifierSb.Remove(typeModifierSb.Length - dataType.Length, dataType.Length);
                            // Splitting into at most two parts keeps the rest of the name intact.
                            // Example: "timestamp without time zone" with precision 3 becomes
                            // "timestamp (3)" followed by " without time zone".
                            var split = dataType.Split(new char[1] { ' ' }, 2);
                            typeModifierSb.AppendFormat("{0} ({1})", split[0], columnProperties.Precision);
                            if (split.Length > 1)
                                typeModifierSb.AppendFormat(" {0}", split[1]);
                        }
                        else
                        {
                            typeModifierSb.Append(string.Format(" ({0})", columnProperties.Precision));
                        }                        
                    }
                }
            }
            ninfo.Append(typeModifierSb.ToString());
        }

        /// <summary>
        /// Writes one column definition in the order name, type with modifiers, optional DEFAULT,
        /// optional NOT NULL. It is used both for CREATE column lists and for ADD COLUMN clauses.
        /// </summary>
        private void CreateColumn(NotificationInfo ninfo, ColumnProperties columnProperties)
        {
            ninfo.Append(GetColumnName(columnProperties));
            ninfo.Append(" ");
                        
            string dataType = columnProperties.DataType.Name;

            CreateTypeAndModifier(ninfo, columnProperties);

            // a serial column's default is its own new sequence (PostgreSQL refuses a second default)
            if (!string.IsNullOrEmpty(columnProperties.DefaultValue) && !dataType.EndsWith("serial", System.StringComparison.InvariantCultureIgnoreCase)) //Postgres says default need not be literal so no check
            {
                ninfo.Append(string.Format(" DEFAULT {0}", columnProperties.DefaultValue));
            }

            if (columnProperties.NotNull)
            {
                ninfo.Append(" NOT NULL ");
            }
        }

        /// <summary>
        /// A constraint counts as unnamed when its name is empty or equals the localized "Unnamed"
        /// text. Callers use this to decide whether to write the name and the CONSTRAINT keyword.
        /// </summary>
        private bool ConstraintIsNamed(ConstraintProperties constraintProperties)
        {
            return !string.IsNullOrEmpty(constraintProperties.ConstraintName) && constraintProperties.ConstraintName != Global.GetString("Unnamed");
        }

        /// <summary>
        /// Writes the constraint body after its optional name; callers write any leading ADD or
        /// CONSTRAINT keyword themselves. The kind of body is chosen by GetConstraintType, and a
        /// DEFERRABLE clause is added for unique and foreign key constraints only.
        /// </summary>
        private void CreateConstraint(NotificationInfo ninfo, ScriptInfo si, ConstraintProperties constraintProperties)
        {
            if (ConstraintIsNamed(constraintProperties))
            {
                ninfo.Append(string.Format("{0} ", constraintProperties.ConstraintName));
            }

            switch (GetConstraintType(constraintProperties))
            {
                case ConstraintType.UniqueConstraint:
                    {
                        // Each unique column is quoted only when the scheme says its name needs
                        // it, matching how GetColumnName treats column definitions.
                        var uniqueColumns = constraintProperties.Unique.Select(trl => Connection.Scheme.NeedsQuoteInSql(Connection, trl.Name) ? Connection.Scheme.Quote(Connection, trl.Name, true) : trl.Name);
                        ninfo.Append(string.Format("UNIQUE ({0})", string.Join(", ", uniqueColumns)));
                        break;
                    }
                case ConstraintType.CheckExpressionConstraint:
                    {
                        ninfo.Append(string.Format(" CHECK ({0})", constraintProperties.CheckExpression));
                        return; //do not add deferrable attribute
                    }
                case ConstraintType.ForeignKeyConstraint:
                    {
                        var foreignKeyColumns = GetForeignKeyColumnList(constraintProperties, si);                        
                        var referenceColumns = GetReferenceColumnList(constraintProperties, si);
                        // The parentheses are added only when there are reference columns, so an
                        // empty list leaves just the referenced table name.
                        if (!string.IsNullOrEmpty(referenceColumns))
                            referenceColumns = string.Format("({0})", referenceColumns);

                        ninfo.Append(string.Format(" FOREIGN KEY ({0}) REFERENCES {1} {2}", foreignKeyColumns, Connection.Scheme.GetObjectName(constraintProperties.ReferenceTable, Connection.Scheme), referenceColumns));

                        // OMIT stands for no clause, so MATCH, ON DELETE and ON UPDATE are each
                        // written only when set to something else.
                        if (constraintProperties.Match != MatchEnum.OMIT)
                        {
                            ninfo.Append(string.Format(" MATCH {0}", constraintProperties.Match.ToString().ToUpper()));
                        }

                        if (constraintProperties.OnDeleteAction != ConstraintActionEnum.OMIT)
                        {
                            ninfo.Append(string.Format(" ON DELETE {0}", constraintProperties.OnDeleteAction.GlobalizedName().ToUpper()));
                        }

                        if (constraintProperties.OnUpdateAction != ConstraintActionEnum.OMIT)
                        {
                            ninfo.Append(string.Format(" ON UPDATE {0}", constraintProperties.OnUpdateAction.GlobalizedName().ToUpper()));
                        }

                        break;
                    }
            }

            // Reached only for unique and foreign key constraints, because the check branch
            // returns before this point.
            if (constraintProperties.Deferrable)
            {
                ninfo.Append(string.Format(" DEFERRABLE INITIALLY {0}", constraintProperties.Initially.ToString().ToUpper()));
            }
        }

        /// <summary>
        /// Shared separator logic: the first call only clears the flag, and every later call writes
        /// a comma and a newline. Three clauses therefore come out as A, then ",\nB", then ",\nC",
        /// with no trailing comma.
        /// </summary>
        private void AppendCommaIfNotFirstColumn(NotificationInfo ninfo, ref bool firstColumn)
        {
            if (firstColumn)
                firstColumn = false;
            else
                ninfo.Append(string.Format(",{0}", System.Environment.NewLine));
        }

        /// <summary>
        /// Lists the current columns one per line, each tab-indented and separated by commas, for
        /// use inside a CREATE TABLE body.
        /// </summary>
        protected override void CreateColumns(NotificationInfo ninfo, ScriptInfo si)
        {
            bool firstColumn = true;
            foreach (var column in TableColumnsCtrl.Columns)
            {
                AppendCommaIfNotFirstColumn(ninfo, ref firstColumn);

                ninfo.Append("\t");

                CreateColumn(ninfo, column);
            }
        }

        /// <summary>
        /// Appends clauses in a fixed order: column drops, then column additions, then per-column
        /// changes. Each changed column can produce up to three separate ALTER COLUMN clauses:
        /// type, default and nullability. The caller may already have written primary key clauses,
        /// so the same firstColumn flag keeps the commas continuous.
        /// </summary>
        private void AlterColumns(NotificationInfo ninfo, List<ColumnProperties> addedColumns, List<System.Tuple<ColumnProperties, ColumnProperties, ColumnChangedProperty>> changedColumns, HashSet<ColumnProperties> deletedColumns, ref bool firstColumn)
        {
            if (deletedColumns != null)
            {
                foreach (var column in deletedColumns)
                {
                    AppendCommaIfNotFirstColumn(ninfo, ref firstColumn);
                    
                    ninfo.Append("DROP COLUMN ");
                    ninfo.Append(GetColumnName(column));
                }
            }

            if (addedColumns != null)
            {
                foreach (var column in addedColumns)
                {
                    AppendCommaIfNotFirstColumn(ninfo, ref firstColumn);
                    
                    ninfo.Append("ADD COLUMN ");
                    CreateColumn(ninfo, column);
                }
            }

            if (changedColumns != null)
            {
                foreach (var columnPropertyTuple in changedColumns)
                {
                    // Item1 is the edited column and Item2 the original. Clauses name the column
                    // by its original name, because renames are issued in later statements.
                    var newColumn = columnPropertyTuple.Item1;
                    var changedProperty = columnPropertyTuple.Item3;

                    // Length, precision and scale changes are all written as a full SET DATA TYPE
                    // with the new type and modifiers, since those modifiers are part of the type
                    // text.
                    if (changedProperty.HasFlag(ColumnChangedProperty.DataTypeChanged) || changedProperty.HasFlag(ColumnChangedProperty.LengthChanged) || changedProperty.HasFlag(ColumnChangedProperty.PrecisionChanged) || changedProperty.HasFlag(ColumnChangedProperty.ScaleChanged))
                    {
                        AppendCommaIfNotFirstColumn(ninfo, ref firstColumn);

                        ninfo.Append("ALTER COLUMN ");
                        ninfo.Append(GetColumnName(columnPropertyTuple.Item2));
                        ninfo.Append(" SET DATA TYPE ");
                        CreateTypeAndModifier(ninfo, newColumn);
                    }

                    if (changedProperty.HasFlag(ColumnChangedProperty.DefaultValChanged))
                    {
                        AppendCommaIfNotFirstColumn(ninfo, ref firstColumn);

                        ninfo.Append("ALTER COLUMN ");
                        ninfo.Append(GetColumnName(columnPropertyTuple.Item2));

                        // An emptied default turns into DROP DEFAULT rather than SET DEFAULT with
                        // an empty expression.
                        if (!string.IsNullOrEmpty(newColumn.DefaultValue))
                            ninfo.Append(string.Format(" SET DEFAULT {0}", newColumn.DefaultValue));
                        else
                            ninfo.Append(" DROP DEFAULT");
                    }

                    if (changedProperty.HasFlag(ColumnChangedProperty.NotNullChanged))
                    {
                        AppendCommaIfNotFirstColumn(ninfo, ref firstColumn);

                        ninfo.Append("ALTER COLUMN ");
                        ninfo.Append(GetColumnName(columnPropertyTuple.Item2));

                        if (newColumn.NotNull)
                            ninfo.Append(" SET NOT NULL");
                        else
                            ninfo.Append(" DROP NOT NULL");
                    }
                }
            }
        }

        /// <summary>
        /// Appends constraint clauses in the order drops, then additions, then changes. Deleted
        /// constraint names are always quoted.
        /// </summary>
        private void AlterConstraints(NotificationInfo ninfo, ScriptInfo si, List<ConstraintProperties> addedConstraints, List<ConstraintProperties> changedConstraints, HashSet<string> deletedConstraints, ref bool firstColumn)
        {
            if (deletedConstraints != null)
            {
                foreach (var constraintName in deletedConstraints)
                {
                    AppendCommaIfNotFirstColumn(ninfo, ref firstColumn);
                    
                    ninfo.Append("DROP CONSTRAINT IF EXISTS ");
                    var formattedConstraint = Connection.Scheme.Quote(Connection, constraintName, true);
                    ninfo.Append(formattedConstraint);
                }
            }

            if (addedConstraints != null)
            {
                foreach (var constraintProperties in addedConstraints)
                {
                    AppendCommaIfNotFirstColumn(ninfo, ref firstColumn);
                    ninfo.Append("ADD ");
                    if (ConstraintIsNamed(constraintProperties))
                        ninfo.Append("CONSTRAINT ");
                    CreateConstraint(ninfo, si, constraintProperties);
                }
            }

            if (changedConstraints != null)
            {
                // A changed constraint is handled as a drop followed by a re-add. The recursive
                // call passes the changed list as additions, null as changes and their names as
                // deletions. So a changed constraint "c1" yields DROP CONSTRAINT IF EXISTS c1 and
                // then ADD CONSTRAINT c1 with its new body.
                AlterConstraints(ninfo, si, changedConstraints, null, new HashSet<string>(changedConstraints.Select(x => x.ConstraintName)), ref firstColumn);
            }
        }

        /// <summary>
        /// Bit flags so that one column can report several changes at once. Callers test single
        /// bits with HasFlag.
        /// </summary>
        [System.Flags]
        private enum ColumnChangedProperty
        {
            NoChange = 0,
            DataTypeChanged = 1 << 0,
            PrimaryKeyChanged = 1 << 1,
            LengthChanged = 1 << 2,
            PrecisionChanged = 1 << 3,
            SecPrecisionChanged = 1 << 4,
            ScaleChanged = 1 << 5,
            DefaultValChanged = 1 << 6,
            NotNullChanged = 1 << 7,
        }

        /// <summary>
        /// Compares an original column with its edited copy and ORs in one flag per difference.
        /// Length, precision, secondary precision, scale and primary key are only compared when
        /// they were available or visible on the original column, so hidden values never count as
        /// changes. Example: a type change plus a new default gives DataTypeChanged |
        /// DefaultValChanged, which is 65.
        /// </summary>
        private ColumnChangedProperty ColumnWasChanged(ColumnProperties originalColumn, ColumnProperties newColumn)
        {
            var output = ColumnChangedProperty.NoChange;

            if (originalColumn.DataType.Name != newColumn.DataType.Name)
                output |= ColumnChangedProperty.DataTypeChanged;

            if (originalColumn.PrimaryKeyAvailable && originalColumn.PrimaryKey != newColumn.PrimaryKey)
                output |= ColumnChangedProperty.PrimaryKeyChanged;
            
            if (originalColumn.LengthVisible && originalColumn.Length != newColumn.Length)
                output |= ColumnChangedProperty.LengthChanged;
            
            if (originalColumn.PrecisionVisible && originalColumn.Precision != newColumn.Precision)
                output |= ColumnChangedProperty.PrecisionChanged;

            if (originalColumn.SecondaryPrecisionVisible && originalColumn.SecondaryPrecision != newColumn.SecondaryPrecision)
                output |= ColumnChangedProperty.SecPrecisionChanged;

            if (originalColumn.ScaleVisible && originalColumn.Scale != newColumn.Scale)
                output |= ColumnChangedProperty.ScaleChanged;
            
            if (originalColumn.DefaultValue != newColumn.DefaultValue)
                output |= ColumnChangedProperty.DefaultValChanged;
            
            // The NotNull flag is set in every case except one: a column marked in the key with
            // PrimaryKey == 1 whose edit clears NotNull. Only that edit produces no nullability
            // clause.
            if (originalColumn.NotNull != newColumn.NotNull)
                if (!newColumn.PrimaryKeyAvailable || newColumn.PrimaryKey != 1 /*dont alter if its in the PK*/ || newColumn.NotNull)
                    output |= ColumnChangedProperty.NotNullChanged;

            return output;
        }

        private enum ConstraintType
        {
            UniqueConstraint,
            CheckExpressionConstraint,
            ForeignKeyConstraint 
        }

        /// <summary>
        /// Classifies a constraint by precedence: any unique columns make it unique, then a
        /// non-blank check expression makes it a check. Everything else is treated as a foreign
        /// key.
        /// </summary>
        private ConstraintType GetConstraintType(ConstraintProperties constraint)
        {
            if (constraint.Unique != null && constraint.Unique.Count > 0)
            {
                return ConstraintType.UniqueConstraint;
            }

            if (!string.IsNullOrWhiteSpace(constraint.CheckExpression))
            {
                return ConstraintType.CheckExpressionConstraint;
            }

            return ConstraintType.ForeignKeyConstraint;
        }

        /// <summary>
        /// Reports a change when deferrability is turned on or off, or when it stays on but the
        /// INITIALLY mode differs. Example: deferrable on both sides with initially DEFERRED versus
        /// IMMEDIATE returns true.
        /// </summary>
        private bool DeferrableWasChanged(ConstraintProperties originalConstraint, ConstraintProperties newConstraint)
        {
            if(newConstraint.Deferrable)
            {
                if (!originalConstraint.Deferrable || newConstraint.Initially != originalConstraint.Initially)
                    return true;
            }
            else //deferrable removed
            {
                if (originalConstraint.Deferrable)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// The kind is taken from the original constraint. Column lists are compared by count and
        /// then by name membership, so reordering the same names, such as (a, b) to (b, a), is not
        /// a change.
        /// </summary>
        private bool ConstraintWasChanged(ConstraintProperties originalConstraint, ConstraintProperties newConstraint)
        {
            switch (GetConstraintType(originalConstraint))
            {
                case ConstraintType.UniqueConstraint:
                    {
                        if (newConstraint.Unique.Count != originalConstraint.Unique.Count)
                            return true;

                        if (newConstraint.Unique.Exists(newConst => !originalConstraint.Unique.Exists(oldConst => newConst.Name == oldConst.Name)))
                        {
                            // uniqueness column has changed
                            return true;
                        }

                        return DeferrableWasChanged(originalConstraint, newConstraint);
                    }
                case ConstraintType.CheckExpressionConstraint:
                    {
                        // Only the expression text is compared, which fits CreateConstraint never
                        // writing a deferrable clause for check constraints.
                        return newConstraint.CheckExpression != originalConstraint.CheckExpression;
                    }
                case ConstraintType.ForeignKeyConstraint:
                    {
                        // The referenced table is compared by object identity, not by name.
                        if (!ReferenceEquals(newConstraint.ReferenceTable, originalConstraint.ReferenceTable))
                        {
                            // foreign key reference has changed
                            return true;
                        }

                        if (newConstraint.ForeignKeyColumns.Count != originalConstraint.ForeignKeyColumns.Count)
                            return true;

                        if (newConstraint.ForeignKeyColumns.Exists(newCol => !originalConstraint.ForeignKeyColumns.Exists(oldCol => newCol.Name == oldCol.Name)))
                        {
                            // foreign key column has changed
                            return true;
                        }

                        if (newConstraint.ReferenceColumns.Count != originalConstraint.ReferenceColumns.Count)
                            return true;

                        if (newConstraint.ReferenceColumns.Exists(newCol => !originalConstraint.ReferenceColumns.Exists(oldCol => newCol.Name == oldCol.Name)))
                        {
                            // reference referenceColumns have changed
                            return true;
                        }

                        if (newConstraint.Match != originalConstraint.Match 
                            || newConstraint.OnDeleteAction != originalConstraint.OnDeleteAction 
                            || newConstraint.OnUpdateAction != originalConstraint.OnUpdateAction)
                        {
                            // rules changed
                            return true;
                        }

                        return DeferrableWasChanged(originalConstraint, newConstraint);
                    }
                default:
                    return false;
            }
        }

        /// <summary>
        /// Diffs the edited table against its original state and writes the resulting statements.
        /// The casts assume the controls were created by this form's CreateTableColumnsControl and
        /// CreateTableConstraintsControl overrides.
        /// </summary>
        protected override void AlterTable(NotificationInfo ninfo, ScriptInfo script)            
        {
            var columnsControl = (TableColumnsControl)TableColumnsCtrl;
            var constraintsControl = (TableConstraintsControl)TableConstraintsCtrl;

            List<ColumnProperties> addedColumns = new List<ColumnProperties>();
            List<System.Tuple<ColumnProperties, ColumnProperties, ColumnChangedProperty>> changedColumns = new List<System.Tuple<ColumnProperties, ColumnProperties, ColumnChangedProperty>>();
            // Starts with every original column as deleted. Each original matched by a current
            // column is removed in the loop, so whatever remains was dropped by the user.
            HashSet<ColumnProperties> deletedColumns = new HashSet<ColumnProperties>(columnsControl.NewOldColumnMapping.Values);

            List<System.Tuple<ColumnProperties, ColumnProperties>> renamedColumns = new List<System.Tuple<ColumnProperties, ColumnProperties>>();
            bool pkFieldsChanged = false;
            string primaryKeyConstraintName = null;
            // Key columns are collected by their original names, because the key clause is written
            // in the first ALTER TABLE, before any RENAME COLUMN statement runs.
            List<string> primaryKeyColumns = new List<string>();

            foreach (var column in TableColumnsCtrl.Columns)
            {
                ColumnProperties originalColumn;
                // The mapping goes from each current column object to its original. A current
                // column with no entry was added during this edit.
                if (columnsControl.NewOldColumnMapping.TryGetValue(column, out originalColumn))
                {
                    deletedColumns.Remove(originalColumn);

                    var changedProperty = ColumnWasChanged(originalColumn, column);
                    if (changedProperty != ColumnChangedProperty.NoChange)
                    {
                        changedColumns.Add(new System.Tuple<ColumnProperties, ColumnProperties, ColumnChangedProperty>(column, originalColumn, changedProperty));
                    }

                    // If several original columns carry a key constraint name, the last one seen
                    // wins.
                    if (originalColumn.PKName != null)
                        primaryKeyConstraintName = originalColumn.PKName;

                    // Setting pkFieldsChanged always means some column is in the changed, added or
                    // deleted set. So the key clauses below are always inside the column ALTER
                    // TABLE block.
                    pkFieldsChanged |= changedProperty.HasFlag(ColumnChangedProperty.PrimaryKeyChanged);
                    if (column.PrimaryKeyAvailable && column.PrimaryKey == 1)
                    {
                        primaryKeyColumns.Add(GetColumnName(originalColumn));
                    }

                    if (column.ColumnName != originalColumn.ColumnName)
                    {
                        renamedColumns.Add(new System.Tuple<ColumnProperties, ColumnProperties>(column, originalColumn));
                    }
                }
                else
                {
                    addedColumns.Add(column);
                    if (column.PrimaryKeyAvailable && column.PrimaryKey == 1)
                    {
                        //pk field new, always drop & recreate PK constraint
                        pkFieldsChanged = true;
                        primaryKeyColumns.Add(GetColumnName(column));
                    }
                }
            }

            // Dropping a key column drops the whole key, so the remaining key columns must be re-added.
            pkFieldsChanged |= deletedColumns.Any(col => col.PrimaryKeyAvailable && col.PrimaryKey == 1);

            //Constraints
            List<ConstraintProperties> addedConstraints = new List<ConstraintProperties>();
            List<ConstraintProperties> changedConstraints = new List<ConstraintProperties>();            

            // Works like deletedColumns: original constraint names left in this set after the loop
            // were removed by the user.
            HashSet<string> deletedConstraints = new HashSet<string>(constraintsControl.OriginalConstraints.Keys);

            //find added and changed constraints
            foreach (var constraint in TableConstraintsCtrl.Constraints)
            {
                ConstraintProperties originalConstraint;
                // Constraints are matched by name, so a renamed constraint is seen as one deletion
                // plus one addition.
                if (constraintsControl.OriginalConstraints.TryGetValue(constraint.ConstraintName, out originalConstraint))
                {
                    //this is an edit
                    deletedConstraints.Remove(constraint.ConstraintName);
                    if (ConstraintWasChanged(originalConstraint, constraint))
                    {
                        changedConstraints.Add(constraint);
                    }
                }
                else
                {
                    //this is an addition
                    addedConstraints.Add(constraint);
                }
            }

            // Writes nothing at all when no difference was found.
            if (addedColumns.Count > 0 || changedColumns.Count > 0 || deletedColumns.Count > 0 || 
                addedConstraints.Count > 0 || changedConstraints.Count > 0 || deletedConstraints.Count > 0 || renamedColumns.Count > 0)
            {
                var scheme = Connection.Scheme;
                TrlParser tableParser = new TrlParser(Connection.TypeTrl);
                tableParser.Type = "TABLE";
                tableParser.Schema = NameSchemaControl.ObjectSchema;
                string tableName = NameSchemaControl.ObjectName;
                // For a dotted name such as "a.b", the first part goes into Extra and the unquoted
                // second part becomes the object; only the first two parts are used. The resulting
                // TRL then gives the qualified name used in every statement below.
                string[] tableNameParts = tableName.Split(new char[] { '.' });
                if (tableNameParts.Length > 1)
                {
                    tableParser.Extra = new string[] { tableNameParts[0] };
                    tableParser.DatabaseObject = scheme.Unquote(Connection, tableNameParts[1], true);
                }
                else
                {
                    tableParser.DatabaseObject = scheme.Unquote(Connection, NameSchemaControl.ObjectName, true);
                }
                ITrl tableTrl = TrlScheme.CreateTrl(tableParser.Trl, Connection);

                string objectName = scheme.GetObjectName(tableTrl, scheme);

                // Renames or constraint changes alone do not open this statement; each has its own
                // statement below.
                if (addedColumns.Count > 0 || changedColumns.Count > 0 || deletedColumns.Count > 0)
                {
                    ninfo.Append("ALTER TABLE ");
                    ninfo.Append(objectName);
                    ninfo.Append(System.Environment.NewLine);

                    bool firstColumn = true;
                    if (pkFieldsChanged)
                    {
                        if (primaryKeyConstraintName != null)
                        {
                            //drop defining pk constraint if it is not changing
                            bool missingPkConstraint = deletedColumns.Any(col => col.PrimaryKeyAvailable && col.PrimaryKey == 1);
                            // When a key column is being dropped, the existing key is not dropped
                            // by name, because dropping its column removes it (see the comment
                            // above). Only the ADD PRIMARY KEY with the remaining columns is
                            // written.
                            if (!missingPkConstraint)
                            {
                                AppendCommaIfNotFirstColumn(ninfo, ref firstColumn);
                                ninfo.Append("DROP CONSTRAINT IF EXISTS ");
                                var formattedConstraint = Connection.Scheme.Quote(Connection, primaryKeyConstraintName, true);
                                ninfo.Append(formattedConstraint);
                            }
                        }

                        // If no column is left in the key, the old key is dropped and nothing is
                        // added back.
                        if (primaryKeyColumns.Count > 0)
                        {
                            AppendCommaIfNotFirstColumn(ninfo, ref firstColumn);
                            //add back potentially updated pk constraint
                            ninfo.Append("ADD PRIMARY KEY (");
                            var primaryKeyColumnsString = string.Join(", ", primaryKeyColumns);
                            ninfo.Append(primaryKeyColumnsString);
                            ninfo.Append(")");
                        }
                    }

                    AlterColumns(ninfo, addedColumns, changedColumns, deletedColumns, ref firstColumn);

                    ninfo.Append(";");
                    ninfo.Append(System.Environment.NewLine);

                    ninfo.Append(System.Environment.NewLine);
                }

                //column renames are not in the same alter statement
                if (renamedColumns.Count > 0)
                {
                    // Each rename gets its own ALTER TABLE statement, written after the column
                    // statement. That is why the clauses above use original names.
                    foreach (var renamedColumn in renamedColumns)
                    {
                        var newColumn = renamedColumn.Item1;
                        var originalColumn = renamedColumn.Item2;

                        ninfo.Append("ALTER TABLE ");
                        ninfo.Append(objectName);
                        ninfo.Append(System.Environment.NewLine);

                        ninfo.Append("RENAME COLUMN ");
                        ninfo.Append(GetColumnName(originalColumn));
                        ninfo.Append(" TO ");
                        ninfo.Append(GetColumnName(newColumn));

                        ninfo.Append(";");
                        ninfo.Append(System.Environment.NewLine);

                        ninfo.Append(System.Environment.NewLine);
                    }
                }

                //editConstraints
                if (addedConstraints.Count > 0 || changedConstraints.Count > 0 || deletedConstraints.Count > 0)
                {
                    // Constraint changes come last, after column additions and renames, in a
                    // statement with its own comma flag.
                    ninfo.Append("ALTER TABLE ");
                    ninfo.Append(objectName);
                    ninfo.Append(System.Environment.NewLine);

                    bool firstColumn = true;
                    AlterConstraints(ninfo, script, addedConstraints, changedConstraints, deletedConstraints, ref firstColumn);

                    ninfo.Append(";");
                    ninfo.Append(System.Environment.NewLine);

                    ninfo.Append(System.Environment.NewLine);
                }
            }
        }

        /// <summary>
        /// Supplies the Postgres columns control that AlterTable casts TableColumnsCtrl to for its
        /// NewOldColumnMapping.
        /// </summary>
        protected override Odbc.Doe.Table.TableColumnsControl CreateTableColumnsControl()
        {
            return new TableColumnsControl();
        }

        /// <summary>
        /// Supplies the Postgres constraints control that AlterTable casts TableConstraintsCtrl to
        /// for its OriginalConstraints.
        /// </summary>
        protected override Odbc.Doe.Table.TableConstraintsControl CreateTableConstraintsControl()
        {
            return new TableConstraintsControl();
        }

        protected override void Initialize()
        {
            base.Initialize();

            NameSchemaControl.SchemaLabel = Global.GetString("Schema:");
            // When altering an existing table, the name and schema fields are disabled. AlterTable
            // builds the target table name from these fields.
            if (IsAlter)
            {
                NameSchemaControl.Enabled = false;
            }
        }
    }
}
