using System.Xml;
using Quest.Toad.Db;
using Quest.Toad.Odbc.Scheme.ObjectList;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Odbc.Scheme.ProjectionList
{
	/// <summary>
	/// This is sort of a singleton pattern. You have to be a bit careful using it because there
	/// will only ever be one throughout the entire Toad session. 
	/// 
	/// All major TrlImplementation types have this pattern.
	/// 
	/// This role is to create TRLs for Projections.
	/// </summary>
	internal sealed class ProjectionListImplementation : ObjectListImplementation
	{
		private static ProjectionListImplementation instance;
		public static ProjectionListImplementation Instance
		{
			get
			{
				// Created on first access and reused after that.
				if (instance == null)
				{
					instance = new ProjectionListImplementation();
				}
				return instance;
			}
		}

		public static Facility Facility
		{
			get { return FacilityFactory.GetFacility("Database:Odbc/Scheme:Odbc/ObjectList:ProjectionList"); }
		}

		public override BaseTrlDefinition CreateDefinition(Facility facility, XmlElement rootElement)
		{
			var def = (ObjectListDefinition) base.CreateDefinition(facility, rootElement);
			return (def);
		}

		public override ITrl CreateTrl(IConnection connection, string path, BaseTrlDefinition definition)
		{
			var def = (ObjectListDefinition) definition;
			// The version depends on the connection, so one definition can produce different node
			// kinds on different connections.
			DataVersion version = def.Definition.GetVersion(connection);

			var parser = new TrlParser(path);

			// Native reads projections through the driver call in ProjectionListTrl. Any other
			// data type runs the definition's SQL through ObjectListSqlTrl.
			switch (version.DataType)
			{
			case DataTypeEnum.Native:
				return new ProjectionListTrl(path, connection);
			default:
				return new ObjectListSqlTrl(def, path, connection);
			}
		}
	}
}
