using System.Xml;
using Quest.FastData;
using Quest.Toad.Odbc.Scheme.BasicTab;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Odbc.Scheme.ProcedureList
{
	/// <summary>
	/// This is sort of a singleton pattern. You have to be a bit careful using it because there
	/// will only ever be one throughout the entire Toad session. 
	/// </summary>
	internal sealed class ProcedureColumnsTabImplementation : BaseTrlImplementation
	{
		/// <summary>
		/// Implement globalized fetching of the Value resource.
		/// </summary>
		public static Facility Facility
		{
			get { return FacilityFactory.GetFacility("Database:Odbc/Scheme:Odbc/Tabs:ProcedureColumns"); }
		}

		public override SchemeConfigControl ConfigurationControl()
		{
			// This tab offers no configuration control.
			return (null);
		}

		/// <summary>
		/// Implement the creation of a tabbed control. This will be the leaves in the tree at the end! Note that this function
		/// will be called regardless.
		/// </summary>
		/// <param name="connection">A connection.</param>
		/// <param name="path">A path within the object tree to define where this object should exist.</param>
		/// <param name="definition">I the actual definition entry from the defined SQL- document.</param>
		/// <returns>A new, correctly formatted, ITrl instance.</returns>
		public override ITrl CreateTrl(Db.IConnection connection, string path, BaseTrlDefinition definition)
		{
			var def = (BasicTabDefinition) definition;
			// CreateChildTrl is passed as the callback so that rows resolve against this tab's
			// definition.
			return (new ProcedureColumnsBackgroundData(def, path, connection, CreateChildTrl));
		}

		/// <summary>
		/// Builds a ProcedureTrl for one result row, named from the NameColumn column. The parent
		/// must implement ITrlSchemeDefinition and carry a ProcedureColumnsTabDefinition, or the
		/// casts throw InvalidCastException.
		/// </summary>
		private static ITrl CreateChildTrl(ITrl parent, FastRow row)
		{
			var parentDef = ((ITrlSchemeDefinition) parent);
			var configuration = (ProcedureColumnsTabDefinition) parentDef.Definition;
			string objectName = BaseTrlDefinition.FindColumnString(row, configuration.NameColumn);

			return new ProcedureTrl(parent.ToString(), objectName, "", parent.Connection);
		}

		public override BaseTrlDefinition CreateDefinition(Facility facility, XmlElement rootElement)
		{
			return (new ProcedureColumnsTabDefinition(facility, rootElement));
		}

		/// <summary>
		/// Created once, when the type is first initialised.
		/// </summary>
		public static ProcedureColumnsTabImplementation Instance = new ProcedureColumnsTabImplementation();
	}
}
