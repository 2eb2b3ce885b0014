/*
 * Serves as the entry point of the object-list scheme: it supplies the shared instance, the editor
 * control and definitions read from XML, and it decides which TRL a path gets. CreateTrl treats a
 * path as a single object or as a list, depending on the definition's in-schema flag. Lists are
 * read from ODBC schema collections or through SQL, according to the version the definition picks
 * for the connection.
 */
using System.Runtime.InteropServices;
using System.Xml;
using Quest.Toad.Db;
using Quest.Toad.Odbc.Scheme.ObjectSource;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Odbc.Scheme.ObjectList
{
    [ComVisible(false)]
    public class ObjectListImplementation : BaseTrlImplementation
    {
        private static ObjectListImplementation instance = null;

        /// <summary>
        /// The instance is created on first access and reused afterwards.
        /// </summary>
        public static ObjectListImplementation Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ObjectListImplementation();
                }
                return instance;
            }
        }

        public static Facility Facility
        {
            get
            {
                // Looked up from the factory on every access rather than cached.
                return FacilityFactory.GetFacility(@"Database:Odbc/Scheme:Odbc/ObjectList:ObjectList");
            }
        }

        public override SchemeConfigControl ConfigurationControl()
        {
            return new ObjectListConfigControl();
        }

        public override ITrl CreateTrl(IConnection connection, string path, BaseTrlDefinition definition)
        {
            ObjectListDefinition objectDefinition = (ObjectListDefinition)definition;
            // The version matters only on the list branch, where its DataType chooses the list
            // class.
            DataVersion version = objectDefinition.Definition.GetVersion(connection);
            TrlParser parser = new TrlParser(path);
            bool inSchema;
            // With InSchema set, list paths already carry a schema, so only a database-object part
            // marks a single object. Without InSchema, a schema part is enough. For example, with
            // InSchema set, a path with a schema but no object gives a list, and the same path
            // plus an object gives CreateObjectTrl.
            if (objectDefinition.InSchema)
            {
                inSchema = parser.DatabaseObject != null;
            }
            else
            {
                inSchema = parser.Schema != null;
            }
            if (inSchema)
            {
                return CreateObjectTrl(connection, path, objectDefinition);
            }
            else
            {
                // ODBC-connection versions are listed through GetSchema by ObjectListOdbcTrl.
                // Every other data type goes to ObjectListSqlTrl.
                if (version.DataType == DataTypeEnum.OdbcConnection)
                {
                    return new ObjectListOdbcTrl(objectDefinition, path, connection);
                }
                else
                {
                    return new ObjectListSqlTrl(objectDefinition, path, connection);
                }
            }
        }

        /// <summary>
        /// Virtual so that derived implementations can supply other ObjectTrl types.
        /// ObjectListOdbcTrl.CreateTrl also goes through this method for each row it lists.
        /// </summary>
        public virtual ObjectTrl CreateObjectTrl(IConnection connection, string path, ObjectListDefinition definition)
        {
            return new ObjectOdbcTrl(definition, path, connection);
        }

        public override BaseTrlDefinition CreateDefinition(Facility facility, XmlElement rootElement)
        {
            return new ObjectListDefinition(facility, rootElement);
        }
    }
}
