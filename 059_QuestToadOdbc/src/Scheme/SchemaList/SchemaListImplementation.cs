/*
 * Plugs the database (schema) list into the ODBC object-list scheme. A lazily created shared
 * instance hands out the list's configuration control and builds ObjectListDefinition objects from
 * XML. CreateTrl uses a definition's version for the live connection to pick which list node to
 * build. CreateObjectTrl turns each row path into a SchemaTrl.
 */
using System.Xml;

namespace Quest.Toad.Odbc.Scheme.SchemaList
{
	public sealed class SchemaListImplementation : ObjectList.ObjectListImplementation
	{
		#region Singleton
		static SchemaListImplementation instance;
		public static SchemaListImplementation Instance
		{
			// Created on first access and kept for the life of the process.
			get { return instance ?? (instance = new SchemaListImplementation()); }
		}
		#endregion

		#region Definition
		public static Quest.Toad.Util.Facility Facility
		{
			// The facility is looked up again on every read rather than stored.
			get {return Quest.Toad.Util.FacilityFactory.GetFacility("Database:Odbc/Scheme:Odbc/ObjectList:SchemaList");}
		}
		#endregion

		public override SchemeConfigControl ConfigurationControl()
		{
			return new SchemaListConfigControl();
		}

		public override Quest.Toad.Trl.ITrl CreateTrl(Quest.Toad.Db.IConnection connection, string path, BaseTrlDefinition definition)
		{
			var schemeTrl = (ObjectList.ObjectListDefinition)definition;
			var data = schemeTrl.Definition.GetVersion(connection);
			// An xml data type sends the list to SchemaListTrl, which asks the driver for its
			// schemas; every other type runs the definition's SQL through ObjectListSqlTrl.
			switch (data.DataType)
			{
				case DataTypeEnum.xml:
					return new SchemaListTrl(path, connection);
				default:
					return new ObjectList.ObjectListSqlTrl(schemeTrl, path, connection);
			}
		}

		/// <summary>A row of the Databases list is the database's node, which lists its tables, views and procedures.</summary>
		public override Quest.Toad.Trl.ObjectTrl CreateObjectTrl(Quest.Toad.Db.IConnection connection, string path, ObjectList.ObjectListDefinition definition)
		{
			// The database object name parsed from the row path becomes the schema name of the new
			// node.
			return new SchemaTrl(path, new Quest.Toad.Trl.TrlParser(path).DatabaseObject, connection);
		}

		public override BaseTrlDefinition CreateDefinition(Quest.Toad.Util.Facility facility, XmlElement rootElement)
		{
			return new ObjectList.ObjectListDefinition(facility, rootElement);
		}
	}
}
