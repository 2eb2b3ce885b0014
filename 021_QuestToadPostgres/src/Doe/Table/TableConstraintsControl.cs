/*
 * Loads a PostgreSQL table's existing unique, check and foreign key constraints into the editor's
 * Constraints list and keeps a snapshot of each one as loaded, keyed by constraint name.
 * AddExistingConstraints runs the three loaders in that order. Each loader invalidates its list's
 * cache, then turns result rows into ConstraintProperties that share the control's Columns list.
 * Foreign keys arrive as one row per column pair and are merged by constraint name. In create-like
 * mode every loaded name is replaced by a localized placeholder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.FastData;
using Quest.Toad.Postgres.Trl;
using Quest.Toad.Postgres.Trl.Constraints;
using Quest.Toad.Db;
using Quest.Toad.Odbc.Doe.Table;
using Quest.Toad.Postgres.Trl.Tables;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Postgres.Doe.Table
{
    public class TableConstraintsControl : Quest.Toad.Odbc.Doe.Table.TableConstraintsControl
    {
        /// <summary>
        /// Filled only by AddExistingConstraints with copies of the constraints as loaded, so later
        /// code can tell what a named constraint looked like before editing.
        /// </summary>
        private Dictionary<string, ConstraintProperties> originalConstraints = new Dictionary<string, ConstraintProperties>();

        protected override void AddExistingConstraints()
        {
            AddUniqueConstraints();
            AddCheckConstraints();
            AddFkConstraints();
            // The snapshot pass runs after all three loaders, so it covers unique, check and
            // foreign key constraints alike.
            foreach (ConstraintProperties originalCr in Constraints)
            {
                ConstraintProperties clonedCr = (ConstraintProperties)originalCr.Clone();
                if (originalCr.Unique != null)
                {
                    // The copied constraint gets new collections holding the same items, so adding
                    // or removing items on the live constraint's lists leaves the snapshot's lists
                    // unchanged; the items themselves are still shared.
                    clonedCr.Unique = new TrlCollection(originalCr.Unique.ToArray());
                }
                if (originalCr.ForeignKeyColumns != null)
                {
                    clonedCr.ForeignKeyColumns = new TrlCollection(originalCr.ForeignKeyColumns.ToArray());
                }
                if (originalCr.ReferenceColumns != null)
                {
                    clonedCr.ReferenceColumns = new TrlCollection(originalCr.ReferenceColumns.ToArray());
                }
                if (originalCr.Columns != null)
                {
                    // A new list is needed because every loaded constraint points at the control's
                    // one shared Columns list.
                    clonedCr.Columns = new List<ColumnProperties>(originalCr.Columns);
                }
                originalConstraints[originalCr.ConstraintName] = clonedCr;
            }
        }

        /// <summary>
        /// Sets constraint name to be empty, if the constraint is being created from scratch
        /// </summary>
        /// <param name="constraint"> Constraint to "unname" </param>
        private void UnnameConstraint(ConstraintProperties constraint)
        {
            // Outside create-like mode the name read from the database is kept as is.
            if (IsCreateLike)
            {
                constraint.ConstraintName = Global.GetString("Unnamed");
            }
        }

        private void AddUniqueConstraints()
        {
            UniqueConstraintsListTrl tableUniqueConstraints = UniqueConstraintsListTrl.GetTableUniqueConstraints((TableTrl)Trl);
            // Clearing the cache before reading Data makes the list reflect the table's current
            // constraints instead of an earlier read.
            tableUniqueConstraints.InvalidateCache();
            FastTable uniqueConstraints = tableUniqueConstraints.Data as FastTable;
            // uniqueConstraints can be null, if there are no unique constraints on this column
            if (uniqueConstraints != null)
            {
                foreach (FastRow uniqueConstraint in uniqueConstraints.Rows)
                {
                    ConstraintProperties prop = new ConstraintProperties(Trl);
                    // Every constraint is given the same Columns list object as the control, not a
                    // copy.
                    prop.Columns = Columns;
                    prop.ConstraintName = uniqueConstraint["constraint_name"].ToString();
                    UnnameConstraint(prop);
                    // Only the exact string "1" counts as true; any other value gives a
                    // non-deferrable constraint, and likewise an IMMEDIATE one below.
                    prop.Deferrable = uniqueConstraint["is_deferrable"].ToString().Equals("1");
                    prop.Initially = uniqueConstraint["is_deferred"].ToString().Equals("1") ? InitiallyEnum.DEFERRED : InitiallyEnum.IMMEDIATE;
                    prop.Unique = new TrlCollection();
                    // The dictionary lets each listed name be resolved to its column object by
                    // name; a duplicate name in CurrentColumns would make ToDictionary throw.
                    Dictionary<string, ITrl> currentColumns = prop.CurrentColumns.ToDictionary(col => col.Name);
                    // Column names arrive joined by "; ", e.g. "id; code" gives ["id", "code"];
                    // names with no match among the current columns are skipped without error.
                    string[] colNames = uniqueConstraint["column_name"].ToString().Split(new string[] { "; " }, StringSplitOptions.RemoveEmptyEntries);
                    //Adding constraint's columns
                    foreach (string colName in colNames)
                    {
                        ITrl columnTrl;
                        if (currentColumns.TryGetValue(colName, out columnTrl))
                        {
                            prop.Unique.Add(columnTrl);
                        }
                    }
                    Constraints.Add(prop);
                }
            }

        }

        /// <summary>
        /// Follows the same steps as AddUniqueConstraints, but stores a check expression instead of
        /// a column list.
        /// </summary>
        private void AddCheckConstraints()
        {
            CheckConstraintsListTrl tableCheckConstraints = CheckConstraintsListTrl.GetTableCheckConstraints((TableTrl)Trl);
            tableCheckConstraints.InvalidateCache();
            FastTable checkConstraints = tableCheckConstraints.Data as FastTable;
            // checkConstraints can be null, if there are no check constraints on this column
            if (checkConstraints != null)
            {
                foreach (FastRow checkConstraint in checkConstraints.Rows)
                {
                    ConstraintProperties prop = new ConstraintProperties(Trl);
                    prop.Columns = Columns;
                    prop.ConstraintName = checkConstraint["constraint_name"].ToString();
                    UnnameConstraint(prop);
                    prop.Deferrable = checkConstraint["is_deferrable"].ToString().Equals("1");
                    prop.Initially = checkConstraint["is_deferred"].ToString().Equals("1") ? InitiallyEnum.DEFERRED : InitiallyEnum.IMMEDIATE;
                    prop.CheckExpression = checkConstraint["expression"].ToString();
                    // One pair of enclosing parentheses is removed, e.g. "(price > 0)" becomes
                    // "price > 0"; an expression without both outer characters is kept unchanged.
                    if (prop.CheckExpression.StartsWith("(") && prop.CheckExpression.EndsWith(")"))
                    {
                        prop.CheckExpression = prop.CheckExpression.Substring(1, prop.CheckExpression.Length - 2);
                    }
                    Constraints.Add(prop);
                }
            }
        }

        /// <summary>
        /// Maps the single-letter PostgreSQL pg_constraint action codes: a no action, r restrict, c
        /// cascade, n set null, d set default.
        /// </summary>
        private ConstraintActionEnum PgConstUpdActionToConstraintAction(string updateAction)
        {
            switch (updateAction)
            {
                case "a":
                    return ConstraintActionEnum.NO_ACTION;
                case "r":
                    return ConstraintActionEnum.RESTRICT;
                case "c":
                    return ConstraintActionEnum.CASCADE;
                case "n":
                    return ConstraintActionEnum.SET_NULL;
                case "d":
                    return ConstraintActionEnum.SET_DEFAULT;
            }
            // Any other code, including an empty string, falls back to NO_ACTION.
            return ConstraintActionEnum.NO_ACTION;
        }

        /// <summary>
        /// Maps single-letter match type codes; f is FULL, p is PARTIAL, u is UNMATCHED.
        /// </summary>
        private MatchEnum PgConstMatchTypeToMatchEnum(string matchType)
        {
            switch (matchType)
            {
                case "f":
                    return MatchEnum.FULL;
                case "p":
                    return MatchEnum.PARTIAL;
                case "u":
                    return MatchEnum.UNMATCHED;
            }
            // Any code not listed, including an empty string, falls back to UNMATCHED.
            return MatchEnum.UNMATCHED;
        }

        /// <summary>
        /// Builds foreign key constraints from rows that each pair one referencing column with one
        /// referenced column, merging rows that share a constraint name.
        /// </summary>
        private void AddFkConstraints()
        {
            FkConstraintsListTrl tableFkConstraints = FkConstraintsListTrl.GetTableFkConstraints((TableTrl)Trl);
            tableFkConstraints.InvalidateCache();
            FastTable fkConstraints = tableFkConstraints.Data as FastTable;
            // fkConstraints can be null, if there are no foreign key constraints on this column
            if (fkConstraints != null)
            {
                IConnection connection = Trl.Connection;
                TrlScheme scheme = connection.Scheme as TrlScheme;
                // If the connection's scheme is not a TrlScheme, no foreign key constraints are
                // added.
                if (scheme != null)
                {
                    HashSet<string> pkColumns = new HashSet<string>();
                    HashSet<string> fkColumns = new HashSet<string>();
                    // These collections live for one call, so merging and de-duplication apply
                    // only within a single load.
                    Dictionary<string, ConstraintProperties> fkConstraintsDict = new Dictionary<string, ConstraintProperties>();

                    foreach (FastRow fkConstraint in fkConstraints.Rows)
                    {
                        ConstraintProperties prop;
                        // Constraints in pg_constraint are for columns
                        // This means that multiple columns in one constraint in Toad means multiple rows in pg_constraint with the same constraint_name
                        // To handle it, dictionary is used
                        string cName = fkConstraint["constraint_name"].ToString();
                        string pkColumn = fkConstraint["pk_column"].ToString();
                        string fkColumn = fkConstraint["fk_column"].ToString();
                        // The first row for a name creates and registers the constraint; later
                        // rows for that name only add columns to it.
                        if (!fkConstraintsDict.TryGetValue(cName, out prop))
                        {
                            string pkNamespace = fkConstraint["pk_namespace"].ToString();
                            string pkName = fkConstraint["pk_name"].ToString();
                            prop = new ConstraintProperties(Trl);
                            prop.Columns = Columns;
                            prop.ConstraintName = cName;
                            UnnameConstraint(prop);
                            prop.Deferrable = fkConstraint["is_deferrable"].ToString().Equals("1");
                            prop.Initially = fkConstraint["is_deferred"].ToString().Equals("1") ? InitiallyEnum.DEFERRED : InitiallyEnum.IMMEDIATE;
                            // The referenced schema and table are built as objects through the
                            // scheme from the referenced namespace and table name in the row.
                            prop.ReferenceSchema = scheme.ImplementTrl("DATABASE", pkNamespace, pkNamespace, null, null, connection);
                            prop.ReferenceTable = scheme.ImplementTrl("TABLE", pkNamespace, pkName, null, null, connection);
                            prop.ReferenceColumns = new TrlCollection();
                            prop.ForeignKeyColumns = new TrlCollection();
                            prop.OnUpdateAction = PgConstUpdActionToConstraintAction(fkConstraint["update_action"].ToString());
                            prop.OnDeleteAction = PgConstUpdActionToConstraintAction(fkConstraint["delete_action"].ToString());
                            prop.Match = PgConstMatchTypeToMatchEnum(fkConstraint["match_type"].ToString());
                            fkConstraintsDict.Add(cName, prop);
                            Constraints.Add(prop);
                        }

                        // The key joins constraint name and column name with a newline, so the
                        // same column name under two constraints is tracked separately. When rows
                        // repeat a column, e.g. two pk columns times two fk columns giving four
                        // rows, each column is still added once per constraint, in first-seen
                        // order.
                        if (!pkColumns.Contains(cName + "\n" + pkColumn))
                        {
                            // The referenced column is looked up by name in ForeignKeyColumnList;
                            // First throws InvalidOperationException if no column has that name.
                            prop.ReferenceColumns.Add(prop.ForeignKeyColumnList.First(col => col.Name == pkColumn));
                            pkColumns.Add(cName + "\n" + pkColumn);
                        }
                        if (!fkColumns.Contains(cName + "\n" + fkColumn))
                        {
                            // The referencing column must exist among the table's current columns,
                            // or First throws.
                            prop.ForeignKeyColumns.Add(prop.CurrentColumns.First(col => col.Name == fkColumn));
                            fkColumns.Add(cName + "\n" + fkColumn);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mapping of constraint names to originally loaded constraints
        /// </summary>
        public Dictionary<string, ConstraintProperties> OriginalConstraints
        {
            // Returns the live dictionary, not a copy, so callers see later reloads and any
            // changes made through it.
            get { return originalConstraints; }
        }
    }
}
