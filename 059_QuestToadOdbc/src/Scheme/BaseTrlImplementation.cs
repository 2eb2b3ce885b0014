using System.Collections.Generic;
using System.Xml;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Odbc.Scheme
{
	/// <summary>
	/// What a facility of the ODBC browser scheme does: read its definition items, make their browser
	/// nodes and give the scheme editor's page for them. Object lists are registered under
	/// "Database:Odbc/Scheme:Odbc/ObjectList:*", tabs under "Database:Odbc/Scheme:Odbc/Tabs:*".
	/// </summary>
	public abstract class BaseTrlImplementation
	{
		public const string ObjectListFacilityPrefix = "Database:Odbc/Scheme:Odbc/ObjectList:";
		public const string TabFacilityPrefix = "Database:Odbc/Scheme:Odbc/Tabs:";

		public virtual SchemeConfigControl ConfigurationControl()
		{
			return new SchemeConfigControl();
		}

		public abstract ITrl CreateTrl(IConnection connection, string path, BaseTrlDefinition definition);

		public virtual BaseTrlDefinition CreateDefinition(Facility facility, XmlElement rootElement)
		{
			return new BaseTrlDefinition(facility, rootElement);
		}

		public static Facility[] ObjectListFacilities()
		{
			return new List<Facility>(FacilityFactory.GetFacilities(ObjectListFacilityPrefix)).ToArray();
		}

		public static Facility[] TabTypeFacilities()
		{
			return new List<Facility>(FacilityFactory.GetFacilities(TabFacilityPrefix)).ToArray();
		}
	}
}
