/*
 * Builds the location strings (trls) that identify SAP HANA catalog objects and their lists. The
 * public CreateNewStringTrl matches the requested trl class against a fixed set of types and sends
 * the call to one private builder. Each builder starts from the connection's TypeTrlPath, adds an
 * object-kind keyword, and then adds slash-separated segments whose names go through
 * TrlParser.Encode. Some shapes can also end with a segment holding extraData serialized by
 * SAPHanaTrlParser.JSONSerializeObject. Segment positions depend on the builder, so a string
 * written here must keep the layout that the code reading it expects.
 */
using System;
using System.Text;
using Quest.Toad.Db;
using Quest.Toad.SAPHana.Trl.SAPHana;
using Quest.Toad.SAPHana.Trl.SAPHana.Adapter;
using Quest.Toad.SAPHana.Trl.SAPHana.Column;
using Quest.Toad.SAPHana.Trl.SAPHana.Constraints;
using Quest.Toad.SAPHana.Trl.SAPHana.ColumnView;
using Quest.Toad.SAPHana.Trl.SAPHana.Datatype;
using Quest.Toad.SAPHana.Trl.SAPHana.Function;
using Quest.Toad.SAPHana.Trl.SAPHana.FTIndex;
using Quest.Toad.SAPHana.Trl.SAPHana.Granted;
using Quest.Toad.SAPHana.Trl.SAPHana.Index;
using Quest.Toad.SAPHana.Trl.SAPHana.Language;
using Quest.Toad.SAPHana.Trl.SAPHana.Parameter;
using Quest.Toad.SAPHana.Trl.SAPHana.Privilege;
using Quest.Toad.SAPHana.Trl.SAPHana.Procedure;
using Quest.Toad.SAPHana.Trl.SAPHana.View;
using Quest.Toad.SAPHana.Trl.SAPHana.Role;
using Quest.Toad.SAPHana.Trl.SAPHana.RemoteSource;
using Quest.Toad.SAPHana.Trl.SAPHana.Sequence;
using Quest.Toad.SAPHana.Trl.SAPHana.Synonym;
using Quest.Toad.SAPHana.Trl.SAPHana.SamlProvider;
using Quest.Toad.SAPHana.Trl.SAPHana.Scheme;
using Quest.Toad.SAPHana.Trl.SAPHana.Statistic;
using Quest.Toad.SAPHana.Trl.SAPHana.Table;
using Quest.Toad.SAPHana.Trl.SAPHana.Trigger;
using Quest.Toad.SAPHana.Trl.SAPHana.User;
using Quest.Toad.SAPHana.Trl.SAPHana.VirtualColumn;
using Quest.Toad.SAPHana.Trl.SAPHana.ForeignKey;
using Quest.Toad.Trl;

namespace Quest.Toad.SAPHana.Trl
{
    /// <summary>
    /// Stateless string builders; nothing is cached, and each call builds a new StringBuilder, so
    /// calls do not depend on one another.
    /// </summary>
    public static class TrlStrings
    {
        /// <summary>
        /// Input must be unencoded
        /// </summary>
        public static string CreateNewStringTrl(Type type, string schema, string objectName, string objectOwner, string subObject, string columnType, object extraData, IConnection conn)
        {
            // The keyword is appended straight after this value with no separator added, so any
            // separator must already be at the end of TypeTrlPath; conn must not be null.
            string trlPath = conn.TypeTrlPath; // base path
            // schema
            if (type.Equals(typeof(SchemaTrl)))
                return CreateNewSchemaTrl(trlPath, schema, objectOwner, extraData);
            // Each test uses Type.Equals, so only the exact class matches; a subclass of a listed
            // trl type falls through to the empty-string result at the end.
            if (type.Equals(typeof(SchemaListTrl)))
                return CreateNewSchemaListTrl(trlPath);

            // Schema-scoped list and item pairs share one keyword: the list gets only the keyword
            // plus an optional schema, and the item gets schema, name, owner and extras.
            if (type.Equals(typeof(TableListTrl)))
                return CreateSchemaObjectListTrl(trlPath, "TABLE", schema);
            if (type.Equals(typeof(TableTrl)))
                return CreateSchemaObjectTrl(trlPath, "TABLE", schema, objectOwner, objectName, extraData);

            if (type.Equals(typeof(ViewListTrl)))
                return CreateSchemaObjectListTrl(trlPath, "VIEW", schema);
            if (type.Equals(typeof(ViewTrl)))
                return CreateSchemaObjectTrl(trlPath, "VIEW", schema, objectOwner, objectName, extraData);

            if (type.Equals(typeof(ColumnViewListTrl)))
                return CreateSchemaObjectListTrl(trlPath, "COLUMNVIEW", schema);
            if (type.Equals(typeof(ColumnViewTrl)))
                return CreateSchemaObjectTrl(trlPath, "COLUMNVIEW", schema, objectOwner, objectName, extraData);

            if (type.Equals(typeof(ProcedureListTrl)))
                return CreateSchemaObjectListTrl(trlPath, "STOREDPROC", schema);
            if (type.Equals(typeof(ProcedureTrl)))
                return CreateSchemaObjectTrl(trlPath, "STOREDPROC", schema, objectOwner, objectName, extraData);

            if (type.Equals(typeof(TriggerListTrl)))
                return CreateSchemaObjectListTrl(trlPath, "TRIGGER", schema);
            if (type.Equals(typeof(TriggerTrl)))
                return CreateSchemaObjectTrl(trlPath, "TRIGGER", schema, objectOwner, objectName, extraData);

            if (type.Equals(typeof(SynonymListTrl)))
                return CreateSchemaObjectListTrl(trlPath, "SYNONYM", schema);
            if (type.Equals(typeof(SynonymTrl)))
                return CreateSchemaObjectTrl(trlPath, "SYNONYM", schema, objectOwner, objectName, extraData);

            if (type.Equals(typeof(FunctionListTrl)))
                return CreateSchemaObjectListTrl(trlPath, "FUNCTION", schema);
            if (type.Equals(typeof(FunctionTrl)))
                return CreateSchemaObjectTrl(trlPath, "FUNCTION", schema, objectOwner, objectName, extraData);

            if (type.Equals(typeof(IndexListTrl)))
                return CreateSchemaObjectListTrl(trlPath, "INDEX", schema);
            if (type.Equals(typeof(IndexTrl)))
                return CreateSchemaObjectTrl(trlPath, "INDEX", schema, objectOwner, objectName, extraData);

            if (type.Equals(typeof(SequenceListTrl)))
                return CreateSchemaObjectListTrl(trlPath, "SEQUENCE", schema);
            if (type.Equals(typeof(SequenceTrl)))
                return CreateSchemaObjectTrl(trlPath, "SEQUENCE", schema, objectOwner, objectName, extraData);

            // Data types use the DEFAULT keyword, and the list and row-type list differ only in
            // their trailing DATATYPES or ROWDATATYPES segment.
            if (type.Equals(typeof(DataTypeListTrl)))
                return CreateNewDataTypeListTrl(trlPath, schema);
            if (type.Equals(typeof(RowDataTypeListTrl)))
                return CreateNewRowDataTypeListTrl(trlPath, schema);
            if (type.Equals(typeof(DataTypeTrl)))
                return CreateNewDataTypeTrl(trlPath, schema, objectName, extraData);

            // columnType is the parent object's kind; when it is null the column-list builder uses
            // TABLE.
            if (type.Equals(typeof(ColumnListTrl)))
                return CreateNewColumnListTrl(trlPath, schema, objectName, objectOwner, columnType);
            if (type.Equals(typeof(ColumnTrl)))
                return CreateNewColumnTrl(trlPath, schema, objectName, objectOwner, subObject, extraData);

            // Objects outside any schema (roles, users, languages, SAML providers, remote sources,
            // adapters) skip the schema segment entirely.
            if (type.Equals(typeof(RoleListTrl)))
                return CreateNonSchemaListTrl(trlPath, "ROLE");
            if (type.Equals(typeof(RoleTrl)))
                return CreateNonSchemaTrl(trlPath, "ROLE", objectName, extraData);

            if (type.Equals(typeof(AnalysisLanguageListTrl)))
                return CreateNonSchemaListTrl(trlPath, "ANALYSISLANGUAGE");
            if (type.Equals(typeof(AnalysisLanguageTrl)))
                return CreateNonSchemaTrl(trlPath, "ANALYSISLANGUAGE", objectName, extraData);

            if (type.Equals(typeof(UserListTrl)))
                return CreateNonSchemaListTrl(trlPath, "USER");
            if (type.Equals(typeof(UserTrl)))
                return CreateNonSchemaTrl(trlPath, "USER", objectName, extraData);

            if (type.Equals(typeof(SamlProviderListTrl)))
                return CreateNonSchemaListTrl(trlPath, "SAMLPROVIDER");
            if (type.Equals(typeof(SamlProviderTrl)))
                return CreateNonSchemaTrl(trlPath, "SAMLPROVIDER", objectName, extraData);

            if (type.Equals(typeof(TableTypeListTrl)))
                return CreateSchemaObjectListTrl(trlPath, "TABLETYPE", schema);
            if (type.Equals(typeof(TableTypeTrl)))
                return CreateSchemaObjectTrl(trlPath, "TABLETYPE", schema, objectOwner, objectName, extraData);

            if (type.Equals(typeof(FTIndexListTrl)))
                return CreateSchemaObjectListTrl(trlPath, "FULLTEXTINDEX", schema);
            if (type.Equals(typeof(FTIndexTrl)))
                return CreateSchemaObjectTrl(trlPath, "FULLTEXTINDEX", schema, objectOwner, objectName, extraData);

            if (type.Equals(typeof(StatisticListTrl)))
                return CreateSchemaObjectListTrl(trlPath, "STATISTICS", schema);
            if (type.Equals(typeof(StatisticTrl)))
                return CreateSchemaObjectTrl(trlPath, "STATISTICS", schema, objectOwner, objectName, extraData);

            // Security
            if (type.Equals(typeof(GranteeTrlList)))
                return CreateNonSchemaTrl(trlPath, "GRANTEE", objectName, extraData);
            if (type.Equals(typeof(GranteeTrl)))
                return CreateNonSchemaTrl(trlPath, "GRANTEE", objectName, extraData);
            if (type.Equals(typeof(PrivilegeListTrl)))
                return CreateNonSchemaTrl(trlPath, "PRIVILEGE", objectName, extraData);
            if (type.Equals(typeof(PrivilegeTrl)))
                return CreateNonSchemaTrl(trlPath, "PRIVILEGE", objectName, extraData);
            // Both granted-privilege types use this keyword exactly as spelled, so any parser
            // matching it must use the same spelling.
            if (type.Equals(typeof(GrantedPrivilegeListTrl)))
                return CreateNonSchemaTrl(trlPath, "GREANTEDPRIVILEGE", objectName, extraData);
            if (type.Equals(typeof(GrantedPrivilegeTrl)))
                return CreateNonSchemaTrl(trlPath, "GREANTEDPRIVILEGE", objectName, extraData);


            // extraData is not forwarded and null is passed, so the parameter trl always has an
            // empty extras segment; the builder also writes the COLUMN keyword, giving it the same
            // layout as a column trl.
            if (type.Equals(typeof(ParameterTrl)))
                return CreateNewParamererTrl(trlPath, schema, objectName, objectOwner, subObject, null);

            // Virtual columns have no owner segment, unlike ordinary columns.
            if (type.Equals(typeof(VirtualColumnListTrl)))
                return CreateNewVirtualColumnListTrl(trlPath, schema, objectName);
            if (type.Equals(typeof(VirtualColumnTrl)))
                return CreateNewVirtualColumnTrl(trlPath, schema, objectName, subObject, extraData);

            if (type.Equals(typeof(RemoteSourceListTrl)))
                return CreateNonSchemaListTrl(trlPath, "REMOTESOURCE");
            if (type.Equals(typeof(RemoteSourceTrl)))
                return CreateNonSchemaTrl(trlPath, "REMOTESOURCE", objectName, extraData);

            // Constraints and foreign keys use the schema-object layout, so objectName holds the
            // constraint or key name rather than its table.
            if (type.Equals(typeof(ConstraintTrl)))
                return CreateSchemaObjectTrl(trlPath, "CONSTRAINT", schema, objectOwner, objectName, extraData);
            if (type.Equals(typeof(ForeignKeyTrl)))
                return CreateSchemaObjectTrl(trlPath, "FOREIGNKEY", schema, objectOwner, objectName, extraData);

            if (type.Equals(typeof(AdapterListTrl)))
                return CreateNonSchemaListTrl(trlPath, "ADAPTER");
            // extraData is dropped here, so an adapter trl never ends with a JSON segment.
            if (type.Equals(typeof(AdapterTrl)))
                return CreateNonSchemaTrl(trlPath, "ADAPTER", objectName, null);

            // No type matched, so callers get an empty string rather than an exception and must
            // check for it.
            return string.Empty;
        }

        /// <summary>
        /// Passes null for subObject and columnType, so a ColumnTrl built this way has an empty
        /// column name and a ColumnListTrl falls back to TABLE.
        /// </summary>
        public static string CreateNewStringTrl(Type type, string schema, string objectName, string objectOwner, object extraData, IConnection conn)
        {
            return CreateNewStringTrl(type, schema, objectName, objectOwner, null, null, extraData, conn);
        }

        /// <summary>
        /// Shape is base + SCHEMA/enc(schema)//enc(owner), with the JSON segment added after one
        /// more slash only when extraData is non-null. The double slash leaves an empty segment
        /// between schema and owner.
        /// </summary>
        private static string CreateNewSchemaTrl(string baseTrl, string schema, string owner, object extraData)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(baseTrl);
            sb.Append("SCHEMA"); // object type
            sb.Append("/");
            // schema and owner are not null-checked here, unlike the column builders.
            sb.Append(TrlParser.Encode(schema));
            sb.Append("//");
            sb.Append(TrlParser.Encode(owner));

            if (extraData != null)
            {
                sb.Append("/"); // end owner section
                sb.Append(SAPHanaTrlParser.JSONSerializeObject(extraData));
            }

            return sb.ToString();

        }

        /// <summary>
        /// The schema list is just the base path plus SCHEMA, with no further segments.
        /// </summary>
        private static string CreateNewSchemaListTrl(string baseTrl)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(baseTrl);
            sb.Append("SCHEMA"); // object type
            return sb.ToString();
        }

        /// <summary>
        /// With schema "S" this gives base + TABLE/enc(S); with a null or empty schema it gives
        /// only base + TABLE, which reads as a list across all schemas.
        /// </summary>
        private static string CreateSchemaObjectListTrl(string baseTrl, string type, string schema)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(baseTrl);
            sb.Append(type);
            if (!string.IsNullOrEmpty(schema))
            {
                sb.Append("/");
                sb.Append(TrlParser.Encode(schema));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Layout is base + type/enc(schema)/enc(name)/enc(owner)/json. Both slashes after the name
        /// are always written, so a VIEW with no owner and no extras still reads base +
        /// VIEW/enc(S)/enc(V)// and keeps the same segment count.
        /// </summary>
        private static string CreateSchemaObjectTrl(string baseTrl, string type, string schema, string owner,
            string name, object extraData)
        {

            StringBuilder sb = new StringBuilder();
            sb.Append(baseTrl);
            sb.Append(type);
            sb.Append("/");
            sb.Append(TrlParser.Encode(schema));
            sb.Append("/");
            sb.Append(TrlParser.Encode(name));
            sb.Append("/"); // end name section
            // Only the owner text is skipped when it is empty; the slash around it stays so the
            // extras segment keeps its position.
            if (!string.IsNullOrEmpty(owner))
            {
                sb.Append(TrlParser.Encode(owner));
            }
            sb.Append("/"); // end owner / start extras
            // When extraData is null the string ends with the trailing slash and an empty extras
            // segment.
            if (extraData != null)
            {
                sb.Append(SAPHanaTrlParser.JSONSerializeObject(extraData));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Create a trl to represent all the columns for a given table
        /// </summary>
        private static string CreateNewColumnListTrl(string trlBase, string schema, string tableName, string owner, string columnType)
        {
            // Nulls become empty strings so Encode never receives null here. columnType defaults
            // to TABLE, the parent kind written as the leading keyword.
            if (trlBase == null)
                trlBase = string.Empty;
            if (schema == null)
                schema = string.Empty;
            if (tableName == null)
                tableName = string.Empty;
            if (owner == null)
                owner = string.Empty;
            if (columnType == null)
                columnType = "TABLE";

            // Example with schema S, table T, owner O and a null columnType: base +
            // TABLE/enc(S)/enc(T)/enc(O)//COLUMNS. The double slash leaves an empty segment before
            // the COLUMNS marker.
            StringBuilder sb = new StringBuilder();

            sb.Append(trlBase);
            sb.Append(columnType);
            sb.Append("/");
            sb.Append(TrlParser.Encode(schema));
            sb.Append("/");
            sb.Append(TrlParser.Encode(tableName));
            sb.Append("/");
            sb.Append(TrlParser.Encode(owner));
            sb.Append("//"); // end table owner, start column owner
            sb.Append("COLUMNS");

            return sb.ToString();

        }

        /// <summary>
        /// Create a trl to represent a column.
        /// </summary>
        private static string CreateNewColumnTrl(string trlBase, string schema, string tableName, string owner, string columnName, object extraData)
        {
            // Every input is normalized to empty, so a missing column name still produces a string
            // with the full segment layout.
            if (trlBase == null)
                trlBase = string.Empty;
            if (schema == null)
                schema = string.Empty;
            if (tableName == null)
                tableName = string.Empty;
            if (owner == null)
                owner = string.Empty;
            if (columnName == null)
                columnName = string.Empty;

            StringBuilder sb = new StringBuilder();

            // Layout is base + COLUMN/enc(schema)/enc(table)/enc(owner)/json/enc(column). The
            // extras segment sits before the column name, so it is empty, giving two adjacent
            // slashes, when extraData is null.
            sb.Append(trlBase);
            sb.Append("COLUMN");
            sb.Append("/");
            sb.Append(TrlParser.Encode(schema));
            sb.Append("/");
            sb.Append(TrlParser.Encode(tableName));
            sb.Append("/");
            sb.Append(TrlParser.Encode(owner));
            sb.Append("/"); // end - prior to column name
            if (extraData != null)
            {
                sb.Append(SAPHanaTrlParser.JSONSerializeObject(extraData));
            }
            sb.Append("/"); // end - prior to column name
            sb.Append(TrlParser.Encode(columnName));

            return sb.ToString();
        }

        /// <summary>
        /// Create a trl to represent all the virtual columns for a given table
        /// </summary>
        private static string CreateNewVirtualColumnListTrl(string trlBase, string schema, string tableName)
        {
            // No owner is taken for virtual column lists; only schema and table are normalized.
            if (trlBase == null)
                trlBase = string.Empty;
            if (schema == null)
                schema = string.Empty;
            if (tableName == null)
                tableName = string.Empty;

            StringBuilder sb = new StringBuilder();

            // Example: schema S and table T give base +
            // VIRTUALCOLUMN/enc(S)/enc(T)//VIRTUALCOLUMNS, with an empty segment before the
            // marker.
            sb.Append(trlBase);
            sb.Append("VIRTUALCOLUMN");
            sb.Append("/");
            sb.Append(TrlParser.Encode(schema));
            sb.Append("/");
            sb.Append(TrlParser.Encode(tableName));
            sb.Append("//"); // end table owner, start column owner
            sb.Append("VIRTUALCOLUMNS");

            return sb.ToString();

        }

        /// <summary>
        /// Create a trl to represent a column.
        /// </summary>
        private static string CreateNewVirtualColumnTrl(string trlBase, string schema, string tableName, string columnName, object extraData)
        {
            // Same normalization as the column builder, with no owner parameter.
            if (trlBase == null)
                trlBase = string.Empty;
            if (schema == null)
                schema = string.Empty;
            if (tableName == null)
                tableName = string.Empty;
            if (columnName == null)
                columnName = string.Empty;

            StringBuilder sb = new StringBuilder();

            // Layout is base + VIRTUALCOLUMN/enc(schema)/enc(table)/json/enc(column), one segment
            // shorter than a column trl because there is no owner.
            sb.Append(trlBase);
            sb.Append("VIRTUALCOLUMN");
            sb.Append("/");
            sb.Append(TrlParser.Encode(schema));
            sb.Append("/");
            sb.Append(TrlParser.Encode(tableName));
            sb.Append("/"); // end - prior to column name
            if (extraData != null)
            {
                sb.Append(SAPHanaTrlParser.JSONSerializeObject(extraData));
            }
            sb.Append("/"); // end - prior to column name
            sb.Append(TrlParser.Encode(columnName));

            return sb.ToString();
        }

        /// <summary>
        /// Create a trl to represent a parameter of a subroutine.
        /// </summary>
        private static string CreateNewParamererTrl(string baseTrl, string schema, string subroutineName, string owner, string parameterName, object extraData)
        {
            // Null inputs become empty strings; extraData is still checked because of the
            // parameter, although the dispatcher always passes null.
            if (baseTrl == null)
                baseTrl = string.Empty;
            if (schema == null)
                schema = string.Empty;
            if (subroutineName == null)
                subroutineName = string.Empty;
            if (owner == null)
                owner = string.Empty;
            if (parameterName == null)
                parameterName = string.Empty;
            StringBuilder sb = new StringBuilder();

            // The COLUMN keyword is written here, so a parameter trl for subroutine P with
            // parameter X has the same layout as a column trl for table P with column X: base +
            // COLUMN/enc(S)/enc(P)/enc(O)//enc(X).
            sb.Append(baseTrl);
            sb.Append("COLUMN");
            sb.Append("/");
            sb.Append(TrlParser.Encode(schema));
            sb.Append("/");
            sb.Append(TrlParser.Encode(subroutineName));
            sb.Append("/");
            sb.Append(TrlParser.Encode(owner));
            sb.Append("/"); // end - prior to column name
            if (extraData != null)
            {
                sb.Append(SAPHanaTrlParser.JSONSerializeObject(extraData));
            }
            sb.Append("/"); // end - prior to column name
            sb.Append(TrlParser.Encode(parameterName));
            return sb.ToString();
        }

        /// <summary>
        /// Create a trl to represent all the types for a given schema.
        /// </summary>
        private static string CreateNewDataTypeListTrl(string baseTrl, string schema)
        {
            // The schema segment is optional: a null or empty schema gives base +
            // DEFAULT/DATATYPES, and schema S gives base + DEFAULT/enc(S)/DATATYPES.
            StringBuilder sb = new StringBuilder();

            sb.Append(baseTrl);
            sb.Append("DEFAULT");
            if (!string.IsNullOrEmpty(schema))
            {
                sb.Append("/");
                sb.Append(TrlParser.Encode(schema));
            }
            sb.Append("/DATATYPES");
            return sb.ToString();
        }

        /// <summary>
        /// Create a trl to represent all the row types for a given schema.
        /// </summary>
        private static string CreateNewRowDataTypeListTrl(string baseTrl, string schema)
        {
            // Same as the data type list except for the ROWDATATYPES suffix, so both lists can
            // share a schema prefix.
            StringBuilder sb = new StringBuilder();

            sb.Append(baseTrl);
            sb.Append("DEFAULT");
            if (!string.IsNullOrEmpty(schema))
            {
                sb.Append("/");
                sb.Append(TrlParser.Encode(schema));
            }
            sb.Append("/ROWDATATYPES");
            return sb.ToString();
        }

        /// <summary>
        /// Create a trl to represent a types.
        /// </summary>
        private static string CreateNewDataTypeTrl(string baseTrl, string schema, string datatype, object extraData)
        {
            // schema and datatype are not null-checked or made optional here, unlike in the list
            // builders.
            StringBuilder sb = new StringBuilder();

            sb.Append(baseTrl);
            sb.Append("DEFAULT");
            sb.Append("/");
            sb.Append(TrlParser.Encode(schema));
            sb.Append("/");
            sb.Append(TrlParser.Encode(datatype));

            // Without extraData the string ends at the type name; with it, an empty segment and
            // then the JSON follow, as in base + DEFAULT/enc(S)/enc(D)//json.
            if (extraData != null)
            {
                sb.Append("//"); // end column owner.
                sb.Append(SAPHanaTrlParser.JSONSerializeObject(extraData));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Layout is base + type//enc(name), with //json added when extraData is non-null. The
        /// empty segment after the keyword holds the place where schema-scoped trls carry the
        /// schema.
        /// </summary>
        private static string CreateNonSchemaTrl(string baseTrl, string type, string name, object extraData)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(baseTrl);
            sb.Append(type);
            sb.Append("//");
            sb.Append(TrlParser.Encode(name));
            if (extraData != null)
            {
                sb.Append("//");
                sb.Append(SAPHanaTrlParser.JSONSerializeObject(extraData));
            }

            return sb.ToString();

        }

        /// <summary>
        /// Keyword only, so every non-schema list is base + type, for example base + ROLE.
        /// </summary>
        private static string CreateNonSchemaListTrl(string baseTrl, string type)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(baseTrl);
            sb.Append(type);

            return sb.ToString();
        }
    }
}
