/*
 * Registers how the Foreign Keys tab is built. One shared instance, reached through the facility
 * path, supplies the basic tab configuration page, reads an FKTabDefinition from XML, and turns
 * that definition into an FKTabBackgroundData for a connection and path.
 */
using System.Xml;
using Quest.Toad.Db;
using Quest.Toad.Odbc.Scheme.BasicTab;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Odbc.Scheme.ForeignKeysTab
{
	/// <summary>Makes the foreign keys tab of an object from its definition.</summary>
	public sealed class FKTabImplementation : BaseTrlImplementation
	{
		private static FKTabImplementation instance;

		public static FKTabImplementation Instance
		{
			get
			{
				// Created on first access and reused afterwards.
				if (instance == null)
					instance = new FKTabImplementation();
				return instance;
			}
		}

		public static Facility Facility
		{
			get { return FacilityFactory.GetFacility("Database:Odbc/Scheme:Odbc/Tabs:ForeignKeys"); }
		}

		public override SchemeConfigControl ConfigurationControl()
		{
			return new BasicTabConfigControl();
		}

		public override ITrl CreateTrl(IConnection connection, string path, BaseTrlDefinition definition)
		{
			// The definition must be an FKTabDefinition, because any other type makes the cast
			// throw. No create-trl callback is passed.
			return new FKTabBackgroundData((FKTabDefinition)definition, path, connection, null);
		}

		public override BaseTrlDefinition CreateDefinition(Facility facility, XmlElement rootElement)
		{
			return new FKTabDefinition(facility, rootElement);
		}
	}
}
