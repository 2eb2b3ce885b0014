/*
 * Entry point for the basic tab facility. It supplies a shared instance, the configuration control
 * and definitions read from XML. CreateTrl picks the tab class from the data type of the
 * definition's version that suits the connection.
 */
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System.Xml;

namespace Quest.Toad.Odbc.Scheme.BasicTab
{
	public sealed class BasicTabImplementation : BaseTrlImplementation
	{
		private static BasicTabImplementation instance;

		/// <summary>
		/// The Instance of BasicTabImplementation.
		/// </summary>
		public static BasicTabImplementation Instance
		{
			get
			{
				// The instance is created on first access.
				if (instance == null)
				{
					instance = new BasicTabImplementation();
				}
				return instance;
			}
		}

		public static Facility Facility
		{
			get
			{
				// The facility is looked up again on every read; it is not stored.
				Facility facility = FacilityFactory.GetFacility("Database:Odbc/Scheme:Odbc/Tabs:Basic");
				return facility;
			}
		}

		public override SchemeConfigControl ConfigurationControl()
		{
			return new BasicTabConfigControl();
		}

		public override ITrl CreateTrl(IConnection connection, string path, BaseTrlDefinition definition)
		{
			BasicTabDefinition basicDefinition = (BasicTabDefinition)definition;
			DataVersion version = basicDefinition.Definition.GetVersion(connection);

			// Odbc data gets a BasicOdbcTabTrl; every other data type gets a BasicSqlTabTrl.
			switch (version.DataType)
			{
				case DataTypeEnum.Odbc:
					return new BasicOdbcTabTrl(basicDefinition, path, connection);
				default:
					return new BasicSqlTabTrl(basicDefinition, path, connection);
			}
		}

		public override BaseTrlDefinition CreateDefinition(Facility facility, XmlElement rootElement)
		{
			return new BasicTabDefinition(facility, rootElement);
		}

	}
}
