/*
 * Loads the foreign-key relations of one database object and shows them in an ER diagram control.
 * BackgroundData runs the definition's two reference queries with parameters taken from this Trl's
 * path. For each constraint returned, FetchReferences builds a path for each end, and
 * ResolveEntryColumns fills that end's column list. The result is cached as RelationData, whose
 * two arrays GetReferedTo and GetReferedBy later turn into TrlRelation objects with column Trls
 * from CreateColumnTrls.
 */
using System;
using System.Collections.Generic;
using Quest.Toad.Trl;
using Quest.Toad.Cache;
using Quest.Toad.Util;
using Quest.FastData;
using Quest.Toad.Diagramming;
using System.Data;
using Quest.Toad.Db;
using System.Collections.Specialized;
using Quest.Toad.Exceptions;

namespace Quest.Toad.Odbc.Scheme.RelationTab
{
    public sealed class RelationTabTrl : BackgroundCachedTrl, Quest.Toad.Trl.ITrlShowExtended, BasicTab.ITrlSchemeDefinition, Quest.Toad.Trl.ITrlRelation
    {
        /// <summary>
        /// Cached result. Either array stays null when its query has no version for the connection,
        /// and the getters then return empty arrays.
        /// </summary>
        [Serializable]
        private sealed class RelationData
        {
            public SimpleObjectCache.RelationEntry[] ReferedBy;
            public SimpleObjectCache.RelationEntry[] ReferedTo;
        }

        private readonly RelationTabDefinition definition;

        public RelationTabTrl(RelationTabDefinition definition, String location, IConnection connection)
            : base(location, connection)
        {
            this.definition = definition;
            Name = this.definition.Name;
        }

        protected override object BackgroundData
        {
            get
            {
                var result = new RelationData();

                DataVersion version = definition.ReferencedByDefinition.GetVersion(Connection);
                var pars = new Dictionary<string, object>();
                // Parameters are taken from this Trl's own path. The first Parser.Extra element,
                // when there is one, is used as the owner.
                pars["Schema"] = Parser.Schema;
                pars["Object"] = Parser.DatabaseObject;
                pars["Owner"] = Parser.Extra != null && Parser.Extra.Length > 0 ? Parser.Extra[0] : null;

                // The ReferencedBy query fills ReferedTo with referedTo true, and the References
                // query fills ReferedBy with false. A side without a version is left null.
                if (version != null)
                {
                    result.ReferedTo = FetchReferences(version, definition.ReferencedByTableNameColumn,
                                                               definition.ReferencedByTableSchemaColumn,
                                                               definition.ReferencedByTableOwnerColumn,
                                                               definition.ReferencedByContraintNameColumn, pars, true);
                }

                version = definition.ReferencesDefinition.GetVersion(Connection);
                if (version != null)
                {
                    result.ReferedBy = FetchReferences(version, definition.ReferencesTableNameColumn,
                                                                definition.ReferencesTableSchemaColumn,
                                                                definition.ReferencesTableOwnerColumn,
                                                                definition.ReferencesContraintNameColumn, pars, false);
                }

                return result;
            }
        }

        private SimpleObjectCache.RelationEntry[] FetchReferences(DataVersion version, string tableColumn,
            string schemaColumn, string ownerColumn, string constraintColumn, Dictionary<string, object> availableParameters, bool referedTo)
        {
            // Background runs take a dedicated connection and foreground runs the shared one.
            // Either way, the connection is released in finally, including on failure.
            IDbConnection connection = Connection.Db(BackgroundProcessing ? ConnectionType.Dedicated : ConnectionType.Shared);
            try
            {
                // When the version asks for it, the session schema is set to this Trl's schema
                // before the query runs.
                if (version.SetSchemaFirst)
                {
                    Connection.ChangeSchema(connection, Parser.Schema);
                }

                IFastDataAdapter adapter = Connection.Adapter(connection, version.SqlOrSchema, version.GetParameters(availableParameters));

                var resultTable = new FastTable();
                adapter.Fill(resultTable);

                var result = new System.Collections.Generic.List<SimpleObjectCache.RelationEntry>();
                foreach (FastRow row in resultTable.Rows)
                {
                    var entry = new SimpleObjectCache.RelationEntry();

                    var itemTable = FindColumnString(row, tableColumn);
                    var owner = FindColumnString(row, ownerColumn);
                    var schema = FindColumnString(row, schemaColumn);
                    var constraintName = FindColumnString(row, constraintColumn);
                    entry.Name = constraintName;

                    // resolve references
                    var rparser = new TrlParser(this);
                    // The parser starts from this Trl's path with Extra cut to exactly one slot,
                    // null if there was none. ResolveEntryColumns can then read Extra[0], and the
                    // later owner assignment has a slot to write into.
                    rparser.Extra = new String[] { rparser.Extra != null && rparser.Extra.Length > 0 ? rparser.Extra[0] : null };
                    // This is this object's own end. Its columns go to the source list when
                    // referedTo is false and to the destination list when referedTo is true.
                    ResolveEntryColumns(connection, rparser, entry, !referedTo);
                    var sourceTrl = rparser.Trl;

                    // The same parser is then pointed at the table named in the row, reusing the
                    // single Extra slot for its owner. sourceTrl was taken before this change, so
                    // it still names this object.
                    rparser.DatabaseObject = itemTable;
                    rparser.Schema = schema;
                    rparser.Extra[0] = owner;
                    ResolveEntryColumns(connection, rparser, entry, referedTo);
                    var destTrl = rparser.Trl;

                    // Example: with referedTo true, the row's table becomes ReferedFrom and this
                    // object becomes ReferedTo. With false, the two are swapped.
                    if (referedTo)
                    {
                        entry.ReferedFrom = destTrl; ;
                        entry.ReferedTo = sourceTrl;
                    }
                    else
                    {
                        entry.ReferedFrom = sourceTrl;
                        entry.ReferedTo = destTrl;
                    }

                    result.Add(entry);
                }

                return result.ToArray();
            }
            finally
            {
                Connection.Release(connection);
            }
        }

        private void ResolveEntryColumns(IDbConnection conn, TrlParser parser, SimpleObjectCache.RelationEntry entry, bool sourceColumns)
        {
            var pars = new Dictionary<string, object>();
            pars["Schema"] = parser.Schema;
            pars["Object"] = parser.DatabaseObject;
            pars["Owner"] = parser.Extra[0];
            // The constraint is entry.Name, which was set from the row before this call, so the
            // column query can select that constraint's columns.
            pars["Constraint"] = entry.Name;

            var version = sourceColumns ? definition.SourceColumnsDefinition.GetVersion(Connection) : definition.DestinationColumnsDefinition.GetVersion(Connection);
            // With no column query for this connection, the entry's list is left unchanged.
            if(version == null)
            {
                return;
            }

            if (version.SetSchemaFirst)
            {
                Connection.ChangeSchema(conn, parser.Schema);
            }

            IFastDataAdapter adapter = Connection.Adapter(conn, version.SqlOrSchema, version.GetParameters(pars));

            var resultTable = new FastTable();
            adapter.Fill(resultTable);

            var column = sourceColumns ? definition.SourceColumnNameColumn : definition.DestinationColumnNameColumn;

            // The flag selects both the query and the target list: true uses
            // SourceColumnsDefinition and ReferedFromItems, false uses
            // DestinationColumnsDefinition and ReferedToItems.
            StringCollection target = sourceColumns ? entry.ReferedFromItems : entry.ReferedToItems;
            foreach (FastRow row in resultTable.Rows)
            {
                // With no configured column name, every non-null, non-DBNull cell is added in
                // column order. For example, a row of cells "A", DBNull, "B" adds "A" and then
                // "B".
                if (column == null)
                {
                    foreach (FastColumn col in resultTable.Columns)
                    {
                        var item = row[col];
                        if (item != null && !typeof(System.DBNull).Equals(item.GetType()))
                        {
                            target.Add(item.ToString());
                        }
                    }
                }
                else
                {
                    target.Add(FindColumnString(row, column));
                }
            }
        }

        public System.Windows.Forms.Control Show(System.Windows.Forms.Control previous)
        {
            // An existing ErDiagramDovControl is reused by assigning this Trl to it. A null
            // control or a control of any other type is replaced by a new one.
            var erPrevious = previous as ErDiagramDovControl;
            if (erPrevious == null)
            {
                erPrevious = new ErDiagramDovControl();
            }

            erPrevious.Trl = this;
            return erPrevious;
        }

        public System.Windows.Forms.Control Show()
        {
            return Show(null);
        }

        public BaseTrlDefinition Definition
        {
            get
            {
                return definition;
            }
        }

        public Quest.Toad.Trl.TrlRelation[] GetReferedTo()
        {
            var data = (Data as RelationData);
            // Missing data or a null ReferedTo array yields an empty array, not null.
            if (data != null && data.ReferedTo != null)
            {
                var result = new Quest.Toad.Trl.TrlRelation[data.ReferedTo.Length];
                var i = 0;
                foreach (var item in data.ReferedTo)
                {
                    // itemTrl is built from ReferedTo and srcTrl from ReferedFrom. Each column
                    // list is paired with its own end, so ReferedToItems goes with itemTrl and
                    // ReferedFromItems with srcTrl.
                    var itemTrl = Quest.Toad.Trl.TrlScheme.CreateTrl(item.ReferedTo, Connection);
                    var srcTrl = Quest.Toad.Trl.TrlScheme.CreateTrl(item.ReferedFrom, Connection);
                    var srcCols = CreateColumnTrls(item.ReferedToItems, itemTrl);
                    var dstCols = CreateColumnTrls(item.ReferedFromItems, srcTrl);

                    result[i++] = new Quest.Toad.Trl.TrlRelation(item.Name, itemTrl, srcCols, srcTrl, dstCols);
                }

                return result;
            }

            return new Quest.Toad.Trl.TrlRelation[0];
        }

        /// <summary>
        /// Built the same way as GetReferedTo, but over the ReferedBy array. It also returns an
        /// empty array when there is no data.
        /// </summary>
        public Quest.Toad.Trl.TrlRelation[] GetReferedBy()
        {
            var data = (Data as RelationData);
            if (data != null && data.ReferedBy != null)
            {
                var result = new Quest.Toad.Trl.TrlRelation[data.ReferedBy.Length];
                var i = 0;
                foreach (var item in data.ReferedBy)
                {
                    var itemTrl = Quest.Toad.Trl.TrlScheme.CreateTrl(item.ReferedTo, Connection);
                    var srcTrl = Quest.Toad.Trl.TrlScheme.CreateTrl(item.ReferedFrom, Connection);
                    var srcCols = CreateColumnTrls(item.ReferedToItems, itemTrl);
                    var dstCols = CreateColumnTrls(item.ReferedFromItems, srcTrl);

                    result[i++] = new Quest.Toad.Trl.TrlRelation(item.Name, itemTrl, srcCols, srcTrl, dstCols);
                }

                return result;
            }

            return new Quest.Toad.Trl.TrlRelation[0];
        }

        private Quest.Toad.Trl.ITrl[] CreateColumnTrls(StringCollection items, Quest.Toad.Trl.ITrl trl)
        {
            // Returns null unless items is non-null and the Trl carries an ObjectListDefinition
            // with a ColumnTab.
            var paramTrl = trl as BasicTab.ITrlSchemeDefinition;
            if (paramTrl != null && items != null)
            {
                var objectListDef = paramTrl.Definition as ObjectList.ObjectListDefinition;
                if (objectListDef != null && objectListDef.ColumnTab != null)
                {
                    var columnParser = new Quest.Toad.Trl.TrlParser(trl);
                    // Extra becomes [owner from the table path, column tab id, column name]. Slot
                    // 2 is overwritten for each item before that item's BaseTrl is built.
                    columnParser.Extra = new String[] { columnParser.Extra[0], objectListDef.ColumnTab.Id, null };

                    var trls = new Quest.Toad.Trl.ITrl[items.Count];
                    for (int i = 0; i < items.Count; i++)
                    {
                        columnParser.Extra[2] = items[i];
                        trls[i] = new BaseTrl(columnParser, Connection);
                    }

                    return trls;
                }
            }

            return null;
        }
    }
}
