/*
 * Builds the synonym list node of an ODBC scheme tree through one shared implementation object.
 * CreateDefinition sets up the list's definition, and CreateTrl picks the node for a given path. A
 * path that already names a database object becomes a single SynonymTrl. Otherwise the data
 * version that the definition reports for the connection decides between a catalog-driven
 * SynonymListTrl and an SQL-driven ObjectListSqlTrl.
 */
using System.Xml;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Exceptions;

using Quest.Toad.NativeOdbc;
using Quest.Toad.Odbc.Scheme.CatalogList;
using Quest.Toad.Odbc.Scheme.ColumnList;
using Quest.Toad.Odbc.Scheme.ObjectList;
using Quest.Toad.Odbc.Scheme.SchemaList;
using Quest.Toad.Odbc.Scheme.ScriptTab;
using Quest.Toad.Odbc.Scheme.TableList;
using Quest.Toad.Odbc.Trl;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Odbc.Scheme.SynonymList
{
    public sealed class SynonymListImplementation : ObjectListImplementation
    {
        /// <summary>
        /// Created on the first read of Instance and returned by every later read.
        /// </summary>
        private static SynonymListImplementation instance;
        public static SynonymListImplementation Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SynonymListImplementation();
                }
                return instance;
            }
        }

        public static Facility Facility
        {
            get
            {
                // The facility is looked up again on each read rather than stored.
                return FacilityFactory.GetFacility("Database:Odbc/Scheme:Odbc/ObjectList:SynonymList");
            }
        } // Facility

        public override BaseTrlDefinition CreateDefinition(Facility facility, XmlElement rootElement)
        {
            ObjectListDefinition result =
                (ObjectListDefinition)base.CreateDefinition(facility, rootElement);
            // The image index is set here only when no XML element was given; with an element, the
            // definition keeps whatever the base produced.
            if (rootElement == null)
                result.ImageIndex = 111;
            return result;
        } // CreateDefinition

        public override ITrl CreateTrl(IConnection connection, string path,
            BaseTrlDefinition definition)
        {
            ObjectListDefinition objectListDef = (ObjectListDefinition)definition;
            DataVersion dataVersion = objectListDef.Definition.GetVersion(connection);
            TrlParser parser = new TrlParser(path);
            // A path that carries an object name refers to one synonym, so the node is built on
            // that path with null name and owner.
            if (parser.DatabaseObject != null)
                return new SynonymTrl(path, null, null, connection);
            switch (dataVersion.DataType)
            {
                // An unsupported data version falls back to the ODBC table listing in
                // SynonymListTrl; every other data type uses the definition's own SQL.
                case DataTypeEnum.Unsupported:
                    return new SynonymListTrl(path, connection);
                default:
                    return new ObjectListSqlTrl(objectListDef, path, connection);
            }
        } // CreateTrl
    } // class SynonymListImplementation
} // namespace Quest.Toad.Odbc.Scheme.SynonymList
