/*
 * Supplies the table-list node implementation: one shared instance, its facility, a definition
 * with a default image when no XML configures it, and the choice of which TRL object serves a
 * given path. A path that names a database object gets a single TableTrl. Otherwise the
 * definition's data version decides between the code-built TableListTrl and ObjectListSqlTrl.
 */
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Odbc.Scheme.ObjectList;
using Quest.Toad.FastDataProviderPluginInterface;
using System.Xml;
using Quest.Toad.Util;

namespace Quest.Toad.Odbc.Scheme.TableList
{
    public sealed class TableListImplementation : ObjectListImplementation
    {
        private static TableListImplementation instance = null;
        public static TableListImplementation Instance
        {
            get
            {
                // Created on the first read and returned on every later read.
                if (instance == null)
                {
                    instance = new TableListImplementation();
                }

                return instance;
            }
        }

        public static Facility Facility
        {
            get
            {
                return FacilityFactory.GetFacility("Database:Odbc/Scheme:Odbc/ObjectList:TableList");
            }
        }

        public override BaseTrlDefinition CreateDefinition(Facility facility, XmlElement rootElement)
        {
            ObjectListDefinition objDef = (ObjectListDefinition)base.CreateDefinition(facility, rootElement);
            // Only a definition built without an XML root element gets this fixed image index; a
            // configured one keeps whatever the base assigned.
            if (rootElement == null)
            {
                objDef.ImageIndex = 111;
            }

            return objDef;
        }

        /// <summary>A table of the list is the plug-in's table node (its tabs and its script), as a path naming it gives.</summary>
        public override ObjectTrl CreateObjectTrl(IConnection connection, string path, ObjectListDefinition definition)
        {
            return new TableTrl(path, null, null, connection);
        }

        public override ITrl CreateTrl(IConnection connection, string path, BaseTrlDefinition definition)
        {
            ObjectListDefinition simpleDefinition = (ObjectListDefinition)definition;
            DataVersion version = simpleDefinition.Definition.GetVersion(connection);

            TrlParser trlParser = new TrlParser(path);
            // A path that names a specific table gets that table's TRL, whatever the definition's
            // data type.
            if (trlParser.DatabaseObject != null)
            {
                return new TableTrl(path, null, null, connection);
            }

            DataTypeEnum dataType = version.DataType;

            // DataTypeEnum.Trl means the list comes from TableListTrl's own GenerateData; any
            // other data type falls back to ObjectListSqlTrl built from the definition.
            if (dataType == DataTypeEnum.Trl)
            {
                return new TableListTrl(path, connection);
            }
            else
            {
                return new ObjectListSqlTrl(simpleDefinition, path, connection);
            }
        }
    }
}
