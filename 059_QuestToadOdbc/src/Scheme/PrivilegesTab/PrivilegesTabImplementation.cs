/*
 * Registers how the Privileges tab is built. One shared instance, reached through the facility
 * path, supplies the basic tab configuration page, reads a PrivilegesTabDefinition from XML, and
 * turns that definition into a PrivilegesTabBackgroundData for a connection and path.
 */
using System.Xml;
using Quest.Toad.Db;
using Quest.Toad.Odbc.Scheme.BasicTab;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Odbc.Scheme.PrivilegesTab
{
	/// <summary>Makes the privileges tab of an object from its definition.</summary>
	public sealed class PrivilegesTabImplementation : BaseTrlImplementation
	{
		private static PrivilegesTabImplementation instance;

		public static PrivilegesTabImplementation Instance
		{
			get
			{
				// Created on first access and reused afterwards.
				if (instance == null)
					instance = new PrivilegesTabImplementation();
				return instance;
			}
		}

		public static Facility Facility
		{
			get { return FacilityFactory.GetFacility("Database:Odbc/Scheme:Odbc/Tabs:Privileges"); }
		}

		public override SchemeConfigControl ConfigurationControl()
		{
			return new BasicTabConfigControl();
		}

		public override ITrl CreateTrl(IConnection connection, string path, BaseTrlDefinition definition)
		{
			// The definition must be a PrivilegesTabDefinition, because the cast throws for any
			// other type. No create-trl callback is passed.
			return new PrivilegesTabBackgroundData((PrivilegesTabDefinition)definition, path, connection, null);
		}

		public override BaseTrlDefinition CreateDefinition(Facility facility, XmlElement rootElement)
		{
			return new PrivilegesTabDefinition(facility, rootElement);
		}
	}
}
