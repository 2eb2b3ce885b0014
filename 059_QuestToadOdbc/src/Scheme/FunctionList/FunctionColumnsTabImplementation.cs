/*
 * Plugs the function-columns tab into the scheme framework. It supplies the definition type and
 * builds the background-data trl for a path. It also turns a selected result row into a child
 * function trl, using the definition's NameColumn to find the row's value.
 */
using System.Xml;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Odbc.Scheme.BasicTab;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Odbc.Scheme.FunctionList
{
    internal sealed class FunctionColumnsTabImplementation : BaseTrlImplementation
    {
        public static Facility Facility => FacilityFactory.GetFacility("Database:Odbc/Scheme:Odbc/Tabs:FunctionColumns");

        /// <summary>
        /// A single shared instance is created when the class is first used.
        /// </summary>
        public static FunctionColumnsTabImplementation Instance = new FunctionColumnsTabImplementation();

        public override SchemeConfigControl ConfigurationControl()
        {
            // Returning null means this tab offers no configuration control.
            return null;
        }
        public override ITrl CreateTrl(IConnection connection, string path, BaseTrlDefinition definition)
        {
            var _definition = (BasicTabDefinition) definition;
            return new FunctionColumnsBackgroundData(_definition, path, connection, CreateChildTrl);
        }

        /// <summary>
        /// Called back with the tab trl as parent. The parent's definition must be a
        /// FunctionColumnsTabDefinition, otherwise the cast throws.
        /// </summary>
        private static ITrl CreateChildTrl(ITrl parent, FastRow row)
        {
            var identity = (ITrlSchemeDefinition)parent;
            var definition = (FunctionColumnsTabDefinition) identity.Definition;
            // The value comes from the row column that NameColumn names and becomes the child
            // function's name, with an empty owner.
            string functionName = BaseTrlDefinition.FindColumnString(row, definition.NameColumn);
            return new FunctionTrl(parent.ToString(), functionName, "", parent.Connection);
        }

        public override BaseTrlDefinition CreateDefinition(Facility facility, XmlElement rootElement)
        {
            return new FunctionColumnsTabDefinition(facility, rootElement);
        }
    }
}
