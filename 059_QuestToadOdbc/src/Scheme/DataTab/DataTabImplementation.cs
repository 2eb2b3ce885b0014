/*
 * Serves as the single shared entry point for the data tab. It hands out a plain base
 * configuration control, creates a DataTabShowTrl at the given path with /DATA appended, and
 * builds BaseTrlDefinition objects from XML.
 */
using System.Xml;

using Quest.Toad;
using Quest.Toad.Db;
using Quest.Toad.Odbc.Scheme;
using Quest.Toad.Odbc.Scheme.BasicTab;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Odbc.Scheme.DataTab
{
    public sealed class DataTabImplementation : BaseTrlImplementation
    {
        /// <summary>
        /// Created lazily on the first read of Instance and reused for every later read.
        /// </summary>
        private static DataTabImplementation instance = null;
        public static DataTabImplementation Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new DataTabImplementation();
                }

                return instance;
            }
        }

        public static Facility Facility
        {
            // Looks the facility up by its fixed key on every read instead of caching it.
            get { return FacilityFactory.GetFacility("Database:Odbc/Scheme:Odbc/Tabs:Data"); }
        }


        /***********************************************************************
        * ITrlImplementation interface methods                                 *
        ***********************************************************************/

        public override SchemeConfigControl ConfigurationControl()
        {
            return new BaseConfigControl();
        }

        public override ITrl CreateTrl(IConnection connection, string path, BaseTrlDefinition definition)
        {
            // The definition argument is not used. For example, path a/b gives a trl located at
            // a/b/DATA with the fixed help file and topic.
            return new DataTabShowTrl(path + "/DATA", connection, "Toad.chm", "Database_Browser\\Data.htm");
        }
        
        public override BaseTrlDefinition CreateDefinition(Facility facility, XmlElement rootElement)
        {
            return new BaseTrlDefinition(facility, rootElement);
        }
    }
}
