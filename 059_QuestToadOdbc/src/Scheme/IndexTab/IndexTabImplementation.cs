/*
 * Registers how the Indexes tab is built. A single lazily created instance, found by the facility
 * path, supplies the basic tab configuration page, reads an IndexTabDefinition from XML, and turns
 * that definition into an IndexTabBackgroundData for a connection and path.
 */
using System.Xml;
using Quest.Toad.Db;
using Quest.Toad.Odbc.Scheme.BasicTab;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Odbc.Scheme.IndexTab
{
	/// <summary>Makes the indexes tab of an object from its definition.</summary>
	public sealed class IndexTabImplementation : BaseTrlImplementation
	{
		private static IndexTabImplementation instance;

		public static IndexTabImplementation Instance
		{
			get
			{
				// Created on first access and reused afterwards.
				if (instance == null)
					instance = new IndexTabImplementation();
				return instance;
			}
		}

		public static Facility Facility
		{
			get { return FacilityFactory.GetFacility("Database:Odbc/Scheme:Odbc/Tabs:Index"); }
		}

		public override SchemeConfigControl ConfigurationControl()
		{
			return new BasicTabConfigControl();
		}

		public override ITrl CreateTrl(IConnection connection, string path, BaseTrlDefinition definition)
		{
			// Requires an IndexTabDefinition, because the cast throws for any other definition
			// type. No callback is passed.
			return new IndexTabBackgroundData((IndexTabDefinition)definition, path, connection, null);
		}

		public override BaseTrlDefinition CreateDefinition(Facility facility, XmlElement rootElement)
		{
			return new IndexTabDefinition(facility, rootElement);
		}
	}
}
