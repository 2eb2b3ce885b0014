/*
 * Turns a statement's table references into TableMapping objects that pair local table and column
 * names with remote object names, remote field names, data types, sizes and default filters. One
 * path, CreateBITableMapping, reads metadata from the source connection's auxiliary table data and
 * handles OBIEE queries, Mongo, Hive2, SSAS columns, sub-tables and the date-bound columns that
 * GetBounds can supply. The other path first calls RemoteObjectName, which probes the target
 * connection for the remote object and fills a case-insensitive dictionary of supported columns.
 * That dictionary is then passed to the second CreateTableMapping overload. Both paths throw
 * DatabaseException when a column the statement names explicitly cannot be mapped.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Quest.Toad.Db;
using Quest.Toad.Exceptions;
using Quest.Toad.LocalStorage;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.SupportBundle;
using Quest.Toad.CloudDB.Trl;
using Quest.Toad.CloudDB.DatabaseProviders;
using Quest.Toad.CloudDB.DatabaseProviders.OBIEE;
using Quest.Toad.CloudDB.Utils;
using Quest.Toad.CloudDB.Trl.Mongo;
using Quest.Toad.CloudDB.Trl.SSAS;
using Quest.Toad.ConnectionManager;
using Quest.FastData;

namespace Quest.Toad.CloudDB.Mapping
{
    /// <summary>
    /// GetBounds, both CreateTableMapping overloads, CreateBITableMapping and RemoteObjectName are
    /// virtual so subclasses can replace them. SourceConnection and TargetConnection come from the
    /// base constructor.
    /// </summary>
    public class CloudQueryMapping : CrossQueryMapping
    {
        /// <summary>
        /// Returns the replacements and the lower and upper bound strings for a Google Analytics
        /// source. For any other connection the result and both bounds are null, and null bounds
        /// make CreateBITableMapping skip its start and end date columns when they are passed on to
        /// it.
        /// </summary>
        protected virtual List<Replacement> GetBounds(ITrl trl, StatementTableReference reference,
                                                       out string lowerBounds, out string upperBounds)
        {
            // The pattern match checks the type and also yields the CloudDBConnection that
            // CloudUtils.IsItGA takes. A connection of another type goes to the else branch
            // instead of failing on a cast.
            if (trl.Connection is CloudDBConnection cdbc && CloudUtils.IsItGA(cdbc))
            {
                return GoogleAnalyticsBoundsExtractor.CalculateBounds(trl.Connection, reference.ColumnIdentifiers, out lowerBounds, out upperBounds);
            }
            else
            {
                // Out parameters must be assigned on every path, so both are nulled here.
                upperBounds = lowerBounds = null;
                return null;
            }
        }

        /// <summary>
        /// Factory hook for the empty TableMapping that CreateBITableMapping fills. A subclass can
        /// override it to return a derived mapping type, using context if it needs to.
        /// </summary>
        protected virtual TableMapping CreateTableMapping(object context)
        {
            var tableMapping = new TableMapping();
            return tableMapping;
        }

        /// <summary>
        /// Resolves the remote object through a VIEW TRL, or through a compiled QUERY TRL when the
        /// view has no columns. It then checks parameters and mapping state, adds synthetic id
        /// columns when the table has a sub-table, maps each referenced column and appends the
        /// date-bound columns. tableName is ref because a sub-table changes it for the caller.
        /// </summary>
        protected virtual TableMapping CreateBITableMapping(StatementTableReference reference, object context, ref string tableName, string databaseName,
                                                   string lowerBound, string upperBound)
        {
            var trl = reference.GetObjectTrl(this, context);
            var remoteConnection = reference.GetConnection(this, context);
            // Builds a VIEW TRL under the remote connection's TRL root, reusing the source TRL's
            // schema. Its Trl string is read once for the table TRL and again after Type is
            // switched to QUERY.
            var staticTrlParser = new TrlParser(remoteConnection.TypeTrlPath);
            staticTrlParser.Type = "VIEW";
            staticTrlParser.Schema = trl.Parser.Schema;
            // Hive2 object names are unquoted with the remote connection's own scheme; other
            // sources use the TRL's generic unquoted object name.
            if (CloudUtils.IsItHIVE2(remoteConnection))
            {
                staticTrlParser.DatabaseObject = remoteConnection.Scheme.Unquote(remoteConnection, trl.Parser.DatabaseObject, true);
            }
            else
            {
                staticTrlParser.DatabaseObject = TrlScheme.ObjectNameUnquoted(trl);
            }
            // Mongo sources get their own table TRL class and every other remote kind uses
            // AuxTableTrl. Below this point, only GetColumnTrls and Connection are used from
            // either one.
            var remoteObjects = CloudUtils.IsItMongo(remoteConnection) ? new MongoTableTrl(staticTrlParser.Trl, remoteConnection) : new AuxTableTrl(staticTrlParser.Trl, remoteConnection);
            var tableListData = AuxTableListData.GetData(trl);
            var data = AuxTableData.GetData(trl, trl.Name, false);
            // A source that supports parameters cannot be mapped while any parameterized column is
            // still unset, so mapping stops before any columns are read. The cast requires the
            // remote connection to be a CloudDBConnection.
            if (((CloudDBConnection)remoteObjects.Connection).SupportParameters && data.MissingParameters)
            {
                throw new DatabaseException(Global.GetString("The table {0} has parameterized columns that are not yet specified.", TrlScheme.ObjectName(trl)), TargetConnection);
            }
            string name;
            // The external name is looked up by schema.object for Hive2 and by the TRL name
            // otherwise. A null result means no external name is registered for the table.
            if (CloudUtils.IsItHIVE2(remoteConnection))
            {
                name = tableListData.GetExternalName(trl.Connection, trl.Parser.Schema + "." + trl.Parser.DatabaseObject);
            }
            else
            {
                name = tableListData.GetExternalName(trl.Connection, trl.Name);
            }
            TrlCollection remoteColumnTrls = remoteObjects.GetColumnTrls();

            AuxOBIEEQueryTrl obieeQueryTrl = null;
            // Columns exist but no external name is registered, so the caller gets
            // UnmappedTableException instead of a generic error. The exception carries the object
            // name, plus the schema for Hive2.
            if ((name == null) && (remoteColumnTrls != null) && (remoteColumnTrls.Count > 0))
            {
                var exc = new UnmappedTableException();
                if (CloudUtils.IsItHIVE2(remoteConnection))
                {
                    exc.Schema = trl.Parser.Schema;
                }
                exc.ObjectName = trl.Parser.DatabaseObject;
                throw exc;
            }
            // Selecting all columns from a view is refused for Google Analytics and OBIEE sources;
            // other sources let the wildcard through.
            if (reference.Wildcard &&
                trl.Parser.Type == "VIEW")
            {
                if (CloudUtils.IsItGA(trl.Connection)
                     || CloudUtils.IsItOBIEE(trl.Connection))
                {
                    throw new DatabaseException(Global.GetString("You can not select all columns from an OBIEE or Google Analytics connection"), SourceConnection);
                }
            }
            // With no view columns, the object is retried as a compiled OBIEE query, and if that
            // also yields nothing the table is reported as not found. From here on, a non-null
            // obieeQueryTrl marks query mode for the rest of the method.
            if (remoteColumnTrls.Count == 0)
            {
                //It's actually a compiled query.
                staticTrlParser.Type = "QUERY";
                obieeQueryTrl = new AuxOBIEEQueryTrl(staticTrlParser.Trl, remoteConnection);
                remoteColumnTrls = obieeQueryTrl.GetColumnTrls();
                if (remoteColumnTrls.Count == 0)
                {
                    throw new DatabaseException(Global.GetString("The table {0} was not found.", TrlScheme.ObjectName(trl)), TargetConnection);
                }
            }

            var tableMapping = CreateTableMapping(context);
            SubTableMapping subTableMapping = null;
            tableMapping.DatabaseName = databaseName;
            // A view is addressed by its external name and a compiled query by its source text;
            // this method sets exactly one of the two.
            if (obieeQueryTrl == null)
            {
                tableMapping.RemoteObjectName = name;
            }
            else
            {
                tableMapping.DataQuery = obieeQueryTrl.Source;
            }

            TrlCollection columnTrls = reference.GetColumnTrls(this, context);
            int colIndex = 0;
            string mappedTableName;
            // With a sub-table, the main mapping keeps the original name cut to 62 characters, and
            // the caller's tableName gains an _s suffix, so it stays within 64 characters. For
            // example, a 70-character name becomes its first 62 characters here, and those 62 plus
            // _s for the caller.
            if (data.SubTable != null)
            {
                if (tableName.Length > 62)
                {
                    tableName = tableName.Substring(0, 62);
                }
                mappedTableName = tableName;
                tableName += "_s";
                string subTableName = trl.Location + "/COLUMNS";
                // Each field that has no local name and is not itself a sub-table column gets a
                // synthetic id column inserted at the front of columnTrls, named id, id1, id2 and
                // so on. For example, two such fields give id at index 0 and id1 at index 1,
                // leaving colIndex at 2.
                foreach (var column in data.Fields)
                {
                    if (string.IsNullOrEmpty(column.LocalFieldName) && !column.SubTable)
                    {
                        var colName = "id";
                        if (colIndex > 0)
                        {
                            colName += colIndex.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        }
                        columnTrls.Insert(colIndex, new AuxColumnTrl(subTableName + "/" + TrlParser.Encode(column.LocalDataObject) + "/" + TrlParser.Encode(colName), column, trl.Connection));
                        colIndex++;
                    }
                }
            }
            else
            {
                mappedTableName = tableName;
            }
            tableMapping.TableName = mappedTableName;

            // Decimal types are turned into real only for a TeamServer target that reports no
            // decimal support; every other target keeps decimals.
            bool decimalAllowed = true;
            if (TargetConnection.ConnectOptions.SubProviderType == "TeamServer")
            {
                decimalAllowed = CloudDBConnection.DoesRALLEREXSupportDecimal(TargetConnection);
            }
            for (int i = 0; i < columnTrls.Count; i++)
            {
                var fieldTrl = columnTrls[i];
                var fieldName = fieldTrl.Name;
                var auxColumnTrl = fieldTrl as AuxColumnTrl;
                if (auxColumnTrl != null)
                {
                    // Indexes below colIndex are the synthetic id columns inserted above, so they
                    // are mapped even when the statement does not reference them.
                    if (reference.ContainsColumn(fieldTrl) ||
                        colIndex > i)
                    {
                        var remoteDatatype = auxColumnTrl.ColumnData.DataType;
                        if (!decimalAllowed &&
                            remoteDatatype.ToLower().Contains("decimal"))
                        {
                            remoteDatatype = "real";
                        }
                        int size = auxColumnTrl.ColumnData.Size;
                        int scale = auxColumnTrl.ColumnData.Scale;
                        string remoteFieldName;
                        // Dimensional OBIEE fields are addressed by their quoted category path
                        // followed by the field name. For example, categories Sales and Region
                        // with field Amount give "Sales"."Region"."Amount". RemoteCategories must
                        // hold at least one entry, since index 0 is read unconditionally.
                        if (remoteConnection.Capabilities.Dimensional && CloudUtils.IsItOBIEE(remoteConnection))
                        {
                            StringBuilder stringBuilder = new StringBuilder();
                            stringBuilder.Append("\"" + auxColumnTrl.ColumnData.RemoteCategories[0] + "\"");
                            for (int index = 1; index < auxColumnTrl.ColumnData.RemoteCategories.Length; ++index)
                                stringBuilder.Append(".\"" + auxColumnTrl.ColumnData.RemoteCategories[index] + "\"");
                            stringBuilder.Append(".\"" + auxColumnTrl.ColumnData.RemoteFieldName + "\"");
                            remoteFieldName = stringBuilder.ToString();
                        }
                        else
                        {
                            remoteFieldName = auxColumnTrl.ColumnData.RemoteFieldName;
                        }

                        // If it's a SSAS column, remove any trailing object name
                        if (auxColumnTrl is SSASColumnTrl)
                        {
                          // Everything after the last closing bracket is dropped, so
                          // [Measures].[Sales]X becomes [Measures].[Sales]. A name with no bracket
                          // is left as it is.
                          int trailingBracketIndex = remoteFieldName.LastIndexOf(']');
                          if (trailingBracketIndex >= 0)
                            remoteFieldName = remoteFieldName.Substring(0, trailingBracketIndex + 1);
                        }

                        // For a mediator connection whose sub-provider is FORCE, the column keeps
                        // its TRL name unchanged. Otherwise the reference derives the local name
                        // from the name and its categories.
                        var mediator = trl.Connection.ConnectOptions as ConnectMediator;
                        var isForce = mediator != null && mediator.SubProviderType.Equals("FORCE");
                        var columnName = isForce
                          ? auxColumnTrl.Name
                          : reference.GetColumnName(auxColumnTrl.Name, auxColumnTrl.Categories, this);

                        var column = new ColumnMapping()
                        {
                            ColumnName = columnName,
                            RemoteFieldName = remoteFieldName,
                            DataType = remoteDatatype,
                            NotNull = !auxColumnTrl.AllowNulls,
                            Size = size,
                            Scale = scale,
                            DefaultFilter = auxColumnTrl.ColumnData.Parameter
                        };
                        // Sub-table columns all go into a single SubTableMapping named s, created
                        // for the first such column and bound to the sub-table's external name.
                        // All other columns go into the main mapping.
                        if (auxColumnTrl.SubTable)
                        {
                            if (subTableMapping == null)
                            {
                                subTableMapping = new SubTableMapping()
                                {
                                    RemoteObjectName = data.SubTable.ExternalName,
                                    TableName = "s"
                                };
                                tableMapping.SubTables.Add(subTableMapping);
                            }
                            subTableMapping.Cols.Add(column);
                        }
                        else
                        {
                            tableMapping.Cols.Add(column);
                        }
                        // Skips the not-available check at the end of the loop body, so only
                        // columns that were not mapped reach it.
                        continue;
                    }
                }
                else
                {
                    // Non-aux columns are mapped only in compiled-query mode. The cast expects
                    // such a referenced column to be an OBIEEQueryColumnTrl and throws
                    // InvalidCastException otherwise.
                    if (obieeQueryTrl != null &&
                        reference.ContainsColumn(fieldTrl))
                    {
                        var ctrl = (OBIEEQueryColumnTrl)fieldTrl;
                        string datatype = ctrl.Datatype;
                        if (!decimalAllowed &&
                            datatype.ToLower().Contains("decimal"))
                        {
                            datatype = "real";
                        }
                        //In passthrough mode we can use the originally defined comment/alias/label or use the
                        //fieldName as a fallback
                        var column = new ColumnMapping()
                        {
                            ColumnName = !string.IsNullOrEmpty(ctrl.Comment) ? ctrl.Comment : ctrl.FieldName,
                            RemoteFieldName = ctrl.FieldName,
                            DataType = datatype,
                            NotNull = !ctrl.AllowNulls,
                            Size = 0,
                            DefaultFilter = string.Empty
                        };
                        tableMapping.Cols.Add(column);
                        continue;
                    }
                }
                // A column that was not mapped is an error only if the statement names it
                // explicitly; otherwise it is left out without notice.
                if (reference.SpecifiedColumn(fieldName, this))
                {
                    throw new DatabaseException(Global.GetString("The column {0} in {1} is not available",
                        fieldName, remoteConnection.Scheme.GetObjectName(trl, remoteConnection.Scheme)), TargetConnection);
                }
            }
            // Bounds become two extra varchar columns mapped to the remote @start-date and
            // @end-date fields, whose default filters carry the lower and upper bound. Both bounds
            // must be non-null, because a single one adds nothing. The local names keep their
            // leading space as written.
            if (lowerBound != null && upperBound != null)
            {
                tableMapping.Cols.Add(new ColumnMapping()
                {
                    ColumnName = " start_date",
                    RemoteFieldName = "@start-date",
                    DataType = "varchar",
                    NotNull = false,
                    DefaultFilter = lowerBound
                });
                tableMapping.Cols.Add(new ColumnMapping()
                {
                    ColumnName = " end_date",
                    RemoteFieldName = "@end-date",
                    DataType = "varchar",
                    NotNull = false,
                    DefaultFilter = upperBound
                });
            }
            return tableMapping;
        }

        /// <summary>
        /// Builds a mapping from the supported-column dictionary that RemoteObjectName produces.
        /// With allColumns, every column of the object is considered; otherwise only the ones the
        /// reference contains. Columns missing from the dictionary throw if the statement names
        /// them and are skipped otherwise. Local names are made unique, and data types pass through
        /// the connection's hub type transform.
        /// </summary>
        protected virtual TableMapping CreateTableMapping(StatementTableReference reference, object context,
                                                          Dictionary<string, CloudObjectFieldTrl> supportedColumnNames, string remoteObjectName, string schema, string tableName, bool allColumns)
        {
            var trl = reference.GetObjectTrl(this, context);
            var tableMapping = new TableMapping();
            tableMapping.DatabaseName = schema;
            tableMapping.RemoteObjectName = remoteObjectName;
            tableMapping.TableName = tableName;

            // keys holds the local names already used in this mapping. List.Contains compares
            // case-sensitively, so A and a count as different names.
            List<string> keys = new List<string>();
            var colTrls = allColumns ? trl.GetColumnTrls() : reference.GetColumnTrls(this, context);
            foreach (var fieldTrl in colTrls)
            {
                var name = fieldTrl.Name;
                if (!allColumns && !reference.ContainsColumn(fieldTrl)) continue;
                CloudObjectFieldTrl objectFieldTrl;
                // When the dictionary comes from RemoteObjectName, this lookup ignores case
                // because that dictionary uses InvariantCultureIgnoreCase.
                if (!supportedColumnNames.TryGetValue(name, out objectFieldTrl))
                {
                    if (reference.SpecifiedColumn(name, this))
                    {
                        throw new DatabaseException(Global.GetString("The column {0} in {1} is not supported.",
                                name, TargetConnection.Scheme.GetObjectName(trl, TargetConnection.Scheme)), TargetConnection);
                    }
                    continue;
                }
                var remoteDatatype = objectFieldTrl.RemoteDataType;
                string localName = reference.ModifyName(fieldTrl.Name, true);
                // Handle the situation where the new column name maps to the same column name
                // in the remote connection, add numeral to the end of it.
                if (keys.Contains(localName))
                {
                    // Suffixes are added on top of each other, starting at 2. If a is taken it
                    // becomes a_2, and if a_2 is also taken it becomes a_2_3.
                    var iter = 1;
                    while (keys.Contains(localName))
                    {
                        iter ++;
                        localName = string.Format("{0}_{1}", localName, iter);
                    }
                }
                if (!keys.Contains(localName))
                {
                    keys.Add(localName);
                }
                var size = objectFieldTrl.Size;
                var scale = objectFieldTrl.Scale;
                // TransformHubDatatype may change the type, and through ref also the size and
                // scale. The cast requires the field's connection to be a Db.Connection.
                remoteDatatype = ((Connection)fieldTrl.Connection).TransformHubDatatype(fieldTrl, remoteDatatype, ref size, ref scale);

                // The "not null" for identifier column is necessary for adding table
                if (scale > 0)
                {
                  // Scale is set only when it is positive; otherwise the mapping keeps
                  // ColumnMapping's default scale.
                  tableMapping.Cols.Add(new ColumnMapping()
                  {
                    ColumnName = localName,
                    RemoteFieldName = objectFieldTrl.Name,
                    DataType = remoteDatatype,
                    NotNull = remoteDatatype == "identifier",                     
                    Size = size,
                    Scale = scale
                  });
                }
                else
                {
                  tableMapping.Cols.Add(new ColumnMapping()
                  {
                    ColumnName = localName,
                    RemoteFieldName = objectFieldTrl.Name,
                    DataType = remoteDatatype,
                    NotNull = remoteDatatype == "identifier",
                    Size = size
                  });
                }
            }
            return tableMapping;
        }

        /// <summary>
        /// Finds the remote object for a table on the target connection and returns its name as
        /// found. Through supportedColumnNames it also returns the columns it supports, keyed by
        /// unquoted name and compared ignoring case. The quoted lookup runs first, and the unquoted
        /// lookup runs only when that finds no columns. If both find none, it throws
        /// DatabaseException.
        /// </summary>
        protected virtual string RemoteObjectName(StatementTableReference reference, object context, string databaseName, ITrl trl, out Dictionary<string, CloudObjectFieldTrl> supportedColumnNames)
        {
            string foundRemoteObject;
            CloudObjectFieldListTrl fieldTrl;
            var remoteConnection = reference.GetConnection(this, context);
            
            // try to get quoted names for more deterministic match
            // e.g. connection A has "C:" and "c:" as databases, 
            // case insensitive connection B only finds either or,
            // but case sensitive connection B can find both
            var remoteTrlCols =  GetRemoteTrlCols(reference, remoteConnection, context, databaseName, trl, true, 
                out foundRemoteObject, out fieldTrl);
            // unquoted
            if (remoteTrlCols.Count == 0)
                remoteTrlCols = GetRemoteTrlCols(reference, remoteConnection, context, databaseName, trl, false,
                    out foundRemoteObject, out fieldTrl);
            
            if (remoteTrlCols.Count == 0)
            {
                throw new DatabaseException(Global.GetString("The table {0} can not be mapped.",Toad.Trl.TrlScheme.ObjectName(trl)), TargetConnection);
            }

            //If there is a name collision, then we have to actually read the data.
            FastTable data = null;
            // Columns reported as identifier get their type estimated from a fetched copy of the
            // object's data. When the driver metadata is not accurate, every listed column is
            // estimated this way. Fields whose estimate is null are left out.
            supportedColumnNames = new Dictionary<string, CloudObjectFieldTrl>(StringComparer.InvariantCultureIgnoreCase);
            if (remoteConnection.OdbcAccurateColumnInformation())
            {
                foreach (CloudObjectFieldTrl remoteFieldTrl in remoteTrlCols)
                {
                    // Remote names that unquote to the same key, ignoring case, keep only the
                    // first entry. Later ones are skipped rather than added, so Dictionary.Add
                    // cannot throw on a duplicate here.
                    if (!supportedColumnNames.ContainsKey(remoteConnection.Scheme.Unquote(remoteConnection, remoteFieldTrl.Name, true)))
                    {
                        if (remoteFieldTrl.RemoteDataType == "identifier")
                        {
                            // The data is fetched at most once, for the first identifier column,
                            // and reused for the ones after it.
                            if (data == null)
                            {
                                data = DataTabShowTrl.FetchObjectdata(trl, 0, null, false);
                            }
                            // The fieldTrl from the lookup that succeeded becomes the parent
                            // location of the estimated field TRL.
                            var emptyTrl = EstimateDatatype(trl.Connection, fieldTrl, remoteFieldTrl.Name, data);
                            if (emptyTrl != null)
                            {
                                supportedColumnNames.Add(remoteConnection.Scheme.Unquote(remoteConnection, remoteFieldTrl.Name, true), emptyTrl);
                            }
                        }
                        else
                        {
                            supportedColumnNames.Add(remoteConnection.Scheme.Unquote(remoteConnection, remoteFieldTrl.Name, true), remoteFieldTrl);
                        }
                    }
                }
            }
            else
            {
                // Without accurate metadata, the remote column list is not used for types. The
                // data is fetched up front, and each column the reference lists is typed from it
                // by name.
                DebugLogging.Warning("CROSSQUERYMAPPING", "ODBC driver does not give accurate column information. Will not not use.", databaseName);
                data = DataTabShowTrl.FetchObjectdata(trl, 0, null, false);
                foreach (var column in reference.GetColumnTrls(this, context))
                {
                    if (!supportedColumnNames.ContainsKey(column.Name))
                    {
                        var emptyTrl = EstimateDatatype(trl.Connection, fieldTrl, column.Name, data);
                        if (emptyTrl != null)
                        {
                            supportedColumnNames.Add(column.Name, emptyTrl);
                        }
                    }
                }
            }
            // The name comes from whichever of the two lookups produced columns.
            return foundRemoteObject;
        }
        
        /// <summary>
        /// Looks up the remote object's columns on the target connection through a CLOUDDB REMOTE
        /// OBJECTS TRL whose schema is databaseName. It tries up to three object names: the full
        /// object name, the name without its schema prefix when the source has owners, and the bare
        /// TRL name. remoteObjectName and fieldTrl reflect the last attempt, so on an empty result
        /// they describe the final failed one.
        /// </summary>
        private TrlCollection GetRemoteTrlCols(StatementTableReference reference, Db.Connection remoteConnection, 
                                               object context, string databaseName, ITrl trl, 
                                               bool isQuoted, out string remoteObjectName, out CloudObjectFieldListTrl fieldTrl)
        {
            var staticTrlParser = new TrlParser(TargetConnection.TypeTrlPath);
            staticTrlParser.Type = "CLOUDDB REMOTE OBJECTS";			
            staticTrlParser.Schema = databaseName;
            // With isQuoted, names are quoted through HubQuotingScheme, which forces double quotes
            // on object names for SQL Server, Sybase and SA style schemes.
            var hubQuotingScheme = new HubQuotingScheme(trl.Connection.Scheme);
            if (isQuoted)
            {
                remoteObjectName = trl.Connection.Scheme.GetObjectName(trl, hubQuotingScheme);
                staticTrlParser.DatabaseObject = trl.Connection.Scheme.GetObjectName(trl, hubQuotingScheme);
            }
            else
            {
                remoteObjectName = TrlScheme.ObjectName(trl);
                staticTrlParser.DatabaseObject = TrlScheme.ObjectName(trl);
            }
            fieldTrl = new CloudObjectFieldListTrl(staticTrlParser.Trl, TargetConnection);
            fieldTrl.InvalidateCache();
            var remoteColumnTrls = fieldTrl.GetColumnTrls();
            if (remoteColumnTrls.Count == 0)
            {
                //We didn't find the table.
                //Try it without the schema.  Hybrid Cloud lets you use the schema.
                if (trl.Connection.Capabilities.HasOwner)
                {
                    // The schema is quoted the same way as the object name so the prefix test can
                    // match. For example, if the quoted name is "dbo"."Orders" and the quoted
                    // schema is "dbo" (5 characters), 6 characters are removed, leaving "Orders".
                    var quotedSchema = trl.Parser.Schema;
                    if (isQuoted)
                    {
                        quotedSchema = hubQuotingScheme.Quote(trl.Connection, quotedSchema, true);
                    }
                    else
                    {
                        if (trl.Connection.Scheme.NeedsQuoteInSql(trl.Connection, quotedSchema))
                        {
                            quotedSchema = trl.Connection.Scheme.Quote(trl.Connection, quotedSchema, true);
                        }
                    }
                    if (remoteObjectName.StartsWith(quotedSchema + "."))
                    {
                        remoteObjectName = remoteObjectName.Remove(0, quotedSchema.Length + 1);
                        staticTrlParser.DatabaseObject = staticTrlParser.DatabaseObject.Remove(0, quotedSchema.Length + 1);

                        fieldTrl = new CloudObjectFieldListTrl(staticTrlParser.Trl, TargetConnection);
                        fieldTrl.InvalidateCache();
                        remoteColumnTrls = fieldTrl.GetColumnTrls();
                    }
                }
                // The last attempt uses the bare TRL name. In unquoted mode the returned name is
                // quoted with the target scheme, while the lookup itself uses the plain name.
                if (remoteColumnTrls.Count == 0)
                {
                    //OK, maybe we aren't running upon HCP.
                    if (isQuoted)
                    {
                        remoteObjectName = hubQuotingScheme.Quote(trl.Connection, trl.Name, true);
                        staticTrlParser.DatabaseObject = remoteObjectName;
                    }
                    else
                    {
                        remoteObjectName = TargetConnection.Scheme.Quote(remoteConnection, trl.Name, true);
                        staticTrlParser.DatabaseObject = trl.Name;
                    }
                    fieldTrl = new CloudObjectFieldListTrl(staticTrlParser.Trl, TargetConnection);
                    fieldTrl.InvalidateCache();
                    remoteColumnTrls = fieldTrl.GetColumnTrls();
                }
            }
            return remoteColumnTrls;
        }

        /// <summary>
        /// Estimates a remote type from a fetched table, using the first column whose name equals
        /// the unquoted columnName, ignoring case. Checks run in the order integer, decimal, other
        /// numeric, date/time, so a decimal becomes real when decimals are unsupported. A type
        /// whose full name contains Byte and matched none of the earlier checks returns null.
        /// Anything else, including an unconvertible column, is varchar, and the method returns
        /// null when no column matches.
        /// </summary>
        protected static CloudObjectFieldTrl EstimateDatatype(Db.IConnection source, ITrl fieldTrl, string columnName, FastTable table)
        {
            bool decimalAllowed = CloudDBConnection.DoesRALLEREXSupportDecimal(fieldTrl.Connection);
            foreach (FastColumn column in table.Columns)
            {
                if (string.Compare(column.ColumnName, source.Scheme.Unquote(source, columnName, true), true) == 0)
                {
                    string remoteType = "varchar";
                    var convertedColumn = SystemDatatypeConversion.ConvertColumn(column);
                    if (convertedColumn != null)
                    {
                        if (Db.Connection.IsIntegerType(convertedColumn.DataType, null))
                        {
                            remoteType = "integer";
                        }
                        else if (decimalAllowed && (convertedColumn.DataType == typeof(decimal)))
                        {
                            remoteType = "decimal";
                        }
                        else if (Db.Connection.IsNumericType(convertedColumn.DataType, null))
                        {
                            remoteType = "real";
                        }
                        else if (Db.Connection.IsDateTime(convertedColumn.DataType, null))
                        {
                            remoteType = "date";
                        }
						else if (convertedColumn.DataType.FullName.Contains("Byte"))
						{
							return null;
						}
                    }
                    // The new field TRL sits under fieldTrl's location with the encoded column
                    // name and carries only the estimated type.
                    return new CloudObjectFieldTrl(fieldTrl.Location + "/" + TrlParser.Encode(columnName), fieldTrl.Connection)
                    {
                        RemoteDataType = remoteType
                    };
                }
            }
            return null;
        }

        /// <summary>
        /// Passes both connections to CrossQueryMapping, which supplies the SourceConnection and
        /// TargetConnection used throughout this class.
        /// </summary>
        public CloudQueryMapping(Db.Connection sourceConnection, Db.Connection targetConnection)
            : base(sourceConnection, targetConnection)
        {
        }

        /// <summary>
        /// Wraps another scheme for hub lookups. Quote forces plain double quotes on object names
        /// when the wrapped scheme's type is named SqlServerScheme, SybaseScheme or SAScheme, and
        /// defers to the wrapped scheme otherwise. Matching is by exact type name, so a subclass of
        /// those schemes falls through to delegation. NeedsQuoteInSql returns true for every name;
        /// ImplementTrl, Unquote and both Resolve methods throw NotImplementedException.
        /// </summary>
        private class HubQuotingScheme : TrlScheme
        {
            private ITrlScheme originalScheme;
            public HubQuotingScheme(ITrlScheme originalScheme)
            {
                this.originalScheme = originalScheme;
            }

            public override ITrl ImplementTrl(string trl, Db.IConnection conn)
            {
                throw new NotImplementedException();
            }

            public override string Quote(Toad.Db.IConnection conn, string name, bool objectName)
            {
                if (objectName &&
                    ((originalScheme.GetType().Name == "SqlServerScheme") ||
                      (originalScheme.GetType().Name == "SybaseScheme") ||
                      (originalScheme.GetType().Name == "SAScheme")))
                {
                    // For example, Orders becomes "Orders", whatever quoting the wrapped scheme
                    // would have used.
                    return string.Format("\"{0}\"", name);
                }
                else
                {
                    return originalScheme.Quote(conn, name, objectName);
                }
            }

            public override string Unquote(Toad.Db.IConnection conn, string name, bool objectName)
            {
                throw new NotImplementedException();
            }

            public override bool NeedsQuoteInSql(Toad.Db.IConnection conn, string name)
            {
                return true;
            }

            public override string ResolveDisplayName(Toad.Db.IConnection conn, string type)
            {
                throw new NotImplementedException();
            }

            public override string ResolveTrlName(Toad.Db.IConnection conn, Toad.Db.ToadObjectType type)
            {
                throw new NotImplementedException();
            }
        }
    }
}
