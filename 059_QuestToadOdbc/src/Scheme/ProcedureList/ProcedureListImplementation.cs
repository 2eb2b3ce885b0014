using System.Xml;
using Quest.Toad.Db;
using Quest.Toad.Odbc.Scheme.ObjectList;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Odbc.Scheme.ProcedureList
{
	/// <summary>
	/// This is sort of a singleton pattern. You have to be a bit careful using it because there
	/// will only ever be one throughout the entire Toad session. 
	/// 
	/// All major TrlImplementation types have this pattern.
	/// 
	/// This role is to create TRLs for Procedures.
	/// </summary>
	internal sealed class ProcedureListImplementation : ObjectListImplementation
	{
		private static ProcedureListImplementation instance;
		public static ProcedureListImplementation Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new ProcedureListImplementation();
				}
				return instance;
			}
		}

		public static Facility Facility
		{
			get { return FacilityFactory.GetFacility("Database:Odbc/Scheme:Odbc/ObjectList:ProcedureList"); }
		}

		public override BaseTrlDefinition CreateDefinition(Facility facility, XmlElement rootElement)
		{
			var def = (ObjectListDefinition) base.CreateDefinition(facility, rootElement);
			// Only a new definition with no XML gets the default image 96. A loaded definition
			// keeps the value it read.
			if (rootElement == null)
			{
				def.ImageIndex = 96;
			}
			return (def);
		}

		public override ITrl CreateTrl(IConnection connection, string path, BaseTrlDefinition definition)
		{
			var def = (ObjectListDefinition) definition;
			DataVersion version = def.Definition.GetVersion(connection);

			var parser = new TrlParser(path);
			// A path that already names an object yields one ProcedureTrl for that object instead
			// of a list, and the version is then ignored.
			if (parser.DatabaseObject != null)
			{
				return (new ProcedureTrl(path, null, null, connection));
			}


			// Native uses the driver call in ProcedureListTrl. Any other data type runs the
			// definition's SQL.
			switch (version.DataType)
			{
			case DataTypeEnum.Native:
				return new ProcedureListTrl(path, connection);
			default:
				return new ObjectListSqlTrl(def, path, connection);
			}
		}
	}
}
