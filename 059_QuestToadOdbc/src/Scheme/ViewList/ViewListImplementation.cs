/*
 * Creates definitions and TRLs for the view-list node of the ODBC scheme, as one shared instance.
 */
using System.Xml;
using Quest.Toad.Util;

namespace Quest.Toad.Odbc.Scheme.ViewList
{
    internal sealed class ViewListImplementation : Scheme.ObjectList.ObjectListImplementation
    {
        private static ViewListImplementation instance;
        public static ViewListImplementation Instance
        {
            get
            {
                // The instance is created on first access and reused after that.
                if (instance == null)
                {
                    instance = new ViewListImplementation();
                }
                return instance;
            }
        }

        public static Facility Facility => FacilityFactory.GetFacility("Database:Odbc/Scheme:Odbc/ObjectList:ViewList");

        public override BaseTrlDefinition CreateDefinition(Facility facility, XmlElement rootElement)
        {
            Scheme.ObjectList.ObjectListDefinition definition = (Scheme.ObjectList.ObjectListDefinition)base.CreateDefinition(facility, rootElement);
            // Only a definition that was not loaded from XML gets image index 115.
            if (rootElement == null)
                definition.ImageIndex = 115;
            return definition;
        }

        public override Quest.Toad.Trl.ITrl CreateTrl(Db.IConnection connection, string path, BaseTrlDefinition definition)
        {
            Scheme.ObjectList.ObjectListDefinition def = (Scheme.ObjectList.ObjectListDefinition)definition;
            DataVersion dv = def.Definition.GetVersion(connection);
            Quest.Toad.Trl.TrlParser parser = new Quest.Toad.Trl.TrlParser(path);
            // A path that names a database object gives a single ViewTrl, even though the version
            // was already looked up.
            if (parser.DatabaseObject != null)
            {
                return new ViewTrl(path, null, null, connection);
            }
            DataTypeEnum dt = dv.DataType;
            // An Odbc data type uses ViewListTrl, and any other type uses the SQL-based object
            // list.
            switch (dt)
            {
                case DataTypeEnum.Odbc:
                    return new ViewListTrl(path, connection);
                default:
                    return new Scheme.ObjectList.ObjectListSqlTrl(def, path, connection);
            }
        }
    }
}
