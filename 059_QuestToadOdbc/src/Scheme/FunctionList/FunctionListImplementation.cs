/*
 * Decides which trl serves a function-list path. A path that already names an object gets a single
 * function trl. Otherwise the definition's version data for the connection chooses either the
 * catalog-driven function list or a SQL-driven object list.
 */
using System.Xml;
using Quest.Toad.Db;
using Quest.Toad.Odbc.Scheme.ObjectList;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Odbc.Scheme.FunctionList
{
    internal sealed class FunctionListImplementation : ObjectListImplementation
    {
        private static FunctionListImplementation instance;
        /// <summary>
        /// Created on first access and reused after that.
        /// </summary>
        public static FunctionListImplementation Instance => instance ?? ( instance = new FunctionListImplementation());

        public static Facility Facility => FacilityFactory.GetFacility("Database:Odbc/Scheme:Odbc/ObjectList:FunctionList");

        public override BaseTrlDefinition CreateDefinition( Facility facility, XmlElement rootElement )
        {
            var @base = (ObjectListDefinition)base.CreateDefinition( facility, rootElement );

            // Only a definition made without XML gets the function image by default; one loaded
            // from XML keeps whatever the base class read.
            if (rootElement == null)
            {
                @base.ImageIndex = 87;
            }

            return @base;
        }

        public override ITrl CreateTrl(IConnection connection, string path, BaseTrlDefinition definition)
        {
            var theDefinition = (ObjectListDefinition)definition;
            var states = theDefinition.Definition.GetVersion(connection);
            var parser = new TrlParser(path);

            // A path that carries an object name means one function was selected, so no list is
            // built.
            if (parser.DatabaseObject != null)
                return new FunctionTrl(path, null, null, connection);

            // ObjectList data type uses the ODBC function catalog; any other type falls back to
            // the list defined by the definition's SQL.
            switch (states.DataType)
            {
                case DataTypeEnum.ObjectList:
                    return new FunctionListTrl(path, connection);
                default:
                    return new ObjectListSqlTrl(theDefinition, path, connection);
            }
        }
    }
}
