/*
 * Registers how the Primary Keys tab is built. One shared instance, found by the facility path,
 * supplies the basic tab configuration page, reads a PKTabDefinition from XML, and turns that
 * definition into a PKTabBackgroundData for a connection and path.
 */
using System.Xml;
using Quest.Toad.Db;
using Quest.Toad.Odbc.Scheme.BasicTab;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Odbc.Scheme.PrimaryKeysTab
{
	/// <summary>Makes the primary keys tab of an object from its definition.</summary>
	public sealed class PKTabImplementation : BaseTrlImplementation
	{
		private static PKTabImplementation instance;

		public static PKTabImplementation Instance
		{
			get
			{
				// Created on first access and reused afterwards.
				if (instance == null)
					instance = new PKTabImplementation();
				return instance;
			}
		}

		public static Facility Facility
		{
			get { return FacilityFactory.GetFacility("Database:Odbc/Scheme:Odbc/Tabs:PrimaryKeys"); }
		}

		public override SchemeConfigControl ConfigurationControl()
		{
			return new BasicTabConfigControl();
		}

		public override ITrl CreateTrl(IConnection connection, string path, BaseTrlDefinition definition)
		{
			// Requires a PKTabDefinition, because any other definition type makes the cast throw.
			// No callback is passed.
			return new PKTabBackgroundData((PKTabDefinition)definition, path, connection, null);
		}

		public override BaseTrlDefinition CreateDefinition(Facility facility, XmlElement rootElement)
		{
			return new PKTabDefinition(facility, rootElement);
		}
	}
}
