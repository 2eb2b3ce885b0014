/*
 * Supplies the ODBC scheme's query-list node through a lazily created single instance.
 * CreateDefinition reuses the base object-list definition. CreateTrl picks the Trl for a path and
 * connection: a single query, a QueryListTrl filled by native calls, or the generic SQL-driven
 * object list.
 */
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System.Xml;
using Quest.Toad.Db;
using Quest.Toad.Odbc.Scheme.Indexes;

namespace Quest.Toad.Odbc.Scheme.QueryList
{
    sealed class QueryListImplementation : Quest.Toad.Odbc.Scheme.ObjectList.ObjectListImplementation
    {
        public static QueryListImplementation Instance
        {
            get
            {
                // The instance is created on the first read and reused for every later read.
                if (instance == null)
                {
                    instance = new QueryListImplementation();
                }
                return instance;
            }
        }

        public static new Facility Facility
        {
            get
            {
                return FacilityFactory.GetFacility("Database:Odbc/Scheme:Odbc/ObjectList:QueryList");
            }
        }

        public override BaseTrlDefinition CreateDefinition(Facility facility, XmlElement rootElement)
        {
            var def = (Quest.Toad.Odbc.Scheme.ObjectList.ObjectListDefinition)base.CreateDefinition(facility, rootElement);

            // A null root means there is no stored XML. Only then is the fixed image index set, so
            // a loaded definition keeps its own.
            if (rootElement == null)
            {
                def.ImageIndex = 197;
            }
            return def;
        }

        public override ITrl CreateTrl(Quest.Toad.Db.IConnection connection, string path, BaseTrlDefinition definition)
        {
            var thisDef = (Quest.Toad.Odbc.Scheme.ObjectList.ObjectListDefinition)definition;
            DataVersion version = thisDef.Definition.GetVersion(connection);
            TrlParser parser = new TrlParser(path);
            // A path that already names a database object gets one view-type QueryTrl instead of a
            // list. The version is still read first, for every path.
            if (parser.DatabaseObject != null)
            {
                return new QueryTrl(path, null, QueryTrl.QueryTypeEnum.View, connection);
            }

            DataTypeEnum dataType = version.DataType;
            // When this connection's version is a command, QueryListTrl fills the list with native
            // ODBC catalogue calls instead of the definition's SQL.
            if (DataTypeEnum.Command == dataType)
            {
                return new QueryListTrl(path, connection);
            }

            return new Quest.Toad.Odbc.Scheme.ObjectList.ObjectListSqlTrl(thisDef, path, connection);
        }

        private static QueryListImplementation instance;
    }
}
