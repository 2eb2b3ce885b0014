/*
 * Connects the relation tab to the scheme framework through a lazily created single instance. It
 * supplies the configuration control, reads definitions from XML, and turns a definition into a
 * RelationTabTrl for a given path and connection.
 */
using Quest.Toad.Trl;
using System.Xml;
using Quest.Toad.Util;
using Quest.Toad.Db;

namespace Quest.Toad.Odbc.Scheme.RelationTab
{
    public sealed class RelationTabImplementation : BaseTrlImplementation
    {
        public static RelationTabImplementation Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new RelationTabImplementation();
                }
                return instance;
            }
        }

        private static RelationTabImplementation instance = null;

        public override SchemeConfigControl ConfigurationControl()
        {
            return new RelationTabConfigControl();
        }

        public override ITrl CreateTrl(IConnection connection, string path, BaseTrlDefinition definition)
        {
            // The definition is expected to come from CreateDefinition, since a definition of any
            // other type makes this cast throw.
            RelationTabDefinition d = (RelationTabDefinition)definition;
            return new RelationTabTrl(d, path, connection);
        }

        public override BaseTrlDefinition CreateDefinition(Facility facility, System.Xml.XmlElement rootElement)
        {
            return new RelationTabDefinition(facility, rootElement);
        }
    }
}
