/*
 * Turns a NodeId into a TRL locator string and passes it to TrlScheme.CreateTrl. ToTrl starts with
 * connection.TypeTrl and appends the type name from ObjectTypeToTrlType. It then adds schema,
 * name, parent, suffix and object-type segments, each written as "/value" and only when non-empty;
 * a switch on the object kind decides which segments are filled. The static DBType is shared
 * state: ToTrl stores the connection's Type in it before calling ObjectTypeToTrlType, and the
 * Database and BUFFERPOOL mappings read it. A direct call to ObjectTypeToTrlType therefore sees
 * whatever connection type the last ToTrl stored.
 */
using System.Text;
using DorleRia.Schema.Common.PlInterfaces;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2
{
	public static class TrlFactory
	{
		/// <summary>
		/// Holds the last connection type seen by ToTrl and keeps it across calls, for every caller
		/// of this static class; a null connection leaves the previous value in place.
		/// </summary>
		private static string DBType;

		/// <summary>
		/// A segment set to "/" is kept but written empty, while an empty string drops the segment.
		/// For example, procedure P in schema S with no Version and no module gets parent "/" and
		/// suffix "/", giving TypeTrl + "PROCEDURE/S/P//".
		/// </summary>
		public static ITrl ToTrl(this NodeId nodeId, IConnection connection)
		{
			if (connection != null)
			{
				DBType = connection.Type;
			}
			string nodeType = ObjectTypeToTrlType(nodeId.Type);
			string schemaName = string.IsNullOrEmpty(nodeId.SchemaName) ? "QUEST_SCHEMA_PLACE_HOLDER" : nodeId.SchemaName;
			string nodeName = nodeId.Name;
			// The parent's name fills the parent segment only for a non-schema parent; objects
			// directly under a schema leave it empty, so the schema name is written only once.
			string parent = nodeId.Parent != null && nodeId.Parent.Type != SQLObject.SCHEMA ? nodeId.Parent.Name : string.Empty;
			string suffix = string.Empty;
			string objectType = string.Empty;

			switch (nodeId.Type)
			{
				case SQLObject.ALIAS:
				{
					// Aliases put their Version in the parent slot instead of the parent's name;
					// an empty Version drops that segment.
					parent = nodeId.Version;
					break;
				}
				case SQLObject.Database:
				{
					// Only the LUW database locator has the INFO segment.
					if (DBType == "DB2ZOS")
						break;
					// On LUW the locator has no schema segment, so database D becomes TypeTrl +
					// "LUWDATABASE/D/INFO".
					schemaName = string.Empty;
					parent = "INFO";
					break;
				}
				case SQLObject.PrimaryKey:
				{
					suffix = "P";
					// All constraint kinds map to CONSTRAINT, so the suffix letter (P, F, U, K)
					// tells them apart, and the last segment is T for a table parent and N for any
					// other. Parent must be non-null here. Primary key PK1 on table T1 in schema S
					// gives "CONSTRAINT/S/PK1/T1/P/T".
					objectType = nodeId.Parent.Type == SQLObject.Table ? "T" : "N";
					break;
				}
				case SQLObject.ForeignKey:
				{
					suffix = "F";
					objectType = nodeId.Parent.Type == SQLObject.Table ? "T" : "N";
					break;
				}
				case SQLObject.UniqueConstraint:
				{
					suffix = "U";
					objectType = nodeId.Parent.Type == SQLObject.Table ? "T" : "N";
					break;
				}
				case SQLObject.CheckConstraint:
				{
					suffix = "K";
					objectType = nodeId.Parent.Type == SQLObject.Table ? "T" : "N";
					break;
				}
				case SQLObject.Function:
				case SQLObject.Procedure:
				{
					parent = nodeId.Version;
					// A function F in module M with no Version gets parent "/" and suffix "/M".
					// Each segment adds its own leading slash, so the tail is "F///M". Outside a
					// module the suffix becomes the "/" marker, giving "F//".
					suffix = nodeId.Parent != null && nodeId.Parent.Type == SQLObject.MODULE ? "/" + nodeId.Parent.Name : string.Empty;
					if (string.IsNullOrEmpty(parent))
						parent = "/";
					if (string.IsNullOrEmpty(suffix))
						suffix = "/";
					break;
				}
				case SQLObject.TABLESPACE:
				{
					// Table spaces use Owner in the schema segment and never have a parent
					// segment.
					schemaName = string.IsNullOrEmpty(nodeId.Owner) ? "QUEST_SCHEMA_PLACE_HOLDER" : nodeId.Owner;
					parent = string.Empty;
					break;
				}
				case SQLObject.SCHEMA:
				{
					// Schemas always use the fixed schema token here, and nodeId.Name supplies the
					// name segment.
					schemaName = "QUEST_SCHEMA_PLACE_HOLDER";
					break;
				}
				case SQLObject.PACKAGE:
				{
					// Packages take Owner when SchemaName is empty, always keep an empty parent
					// segment, and carry Version as the suffix. Package PK with version V1 ends
					// "PK//V1", and without a version it ends "PK//".
					schemaName = string.IsNullOrEmpty(nodeId.SchemaName) ? nodeId.Owner : nodeId.SchemaName;
					parent = "";
					suffix = nodeId.Version;
					if (string.IsNullOrEmpty(parent))
						parent = "/";
					if (string.IsNullOrEmpty(suffix))
						suffix = "/";
					break;
				}
				case SQLObject.DistinctType:
				{
					// A distinct type with no non-schema parent keeps an empty parent segment, so
					// its locator ends "NAME/".
					if (string.IsNullOrEmpty(parent))
						parent = "/";
					break;
				}
			}

			StringBuilder builder = new StringBuilder();
			// The prefix comes from connection.TypeTrl and is followed by the type name with no
			// separator, so a connection is required at this point.
			builder.Append(connection.TypeTrl.ToString());
			builder.Append(nodeType);

			if (!string.IsNullOrEmpty(schemaName))
				builder.AppendFormat("/{0}", schemaName);
			if (!string.IsNullOrEmpty(nodeName))
				builder.AppendFormat("/{0}", nodeName);
			if (!string.IsNullOrEmpty(parent))
				builder.AppendFormat("/{0}", parent == "/" ? string.Empty : parent);
			if (!string.IsNullOrEmpty(suffix))
				builder.AppendFormat("/{0}", suffix == "/" ? string.Empty : suffix);
			if (!string.IsNullOrEmpty(objectType))
				builder.AppendFormat("/{0}", objectType);

			return TrlScheme.CreateTrl(builder.ToString(), connection);
		}

		/// <summary>
		/// Most names are the kind spelled in upper case, but several differ, such as STOGROUP
		/// becoming STORAGEGROUP, PERMISSION becoming ROWPERMISSION and XSROBJECT becoming
		/// INDEXEXTENSION. All five constraint kinds share CONSTRAINT.
		/// </summary>
		public static string ObjectTypeToTrlType(SQLObject type)
		{
			switch (type)
			{
				case SQLObject.Database:
					// LUW and z/OS databases are one model kind; as for buffer pools, the static
					// DBType picks the locator type name.
					if (DBType == "DB2ZOS")
						return "DATABASE";
					return "LUWDATABASE";
				case SQLObject.Server:
					return "SERVER";
				case SQLObject.DistinctType:
					return "DISTINCTTYPE";
				case SQLObject.ArrayType:
					return "ARRAYTYPE";
				case SQLObject.TABLESPACE:
					return "TABLESPACE";
				case SQLObject.Table:
					return "TABLE";
				case SQLObject.Index:
					return "INDEX";
				case SQLObject.MODULE:
					return "MODULE";
				case SQLObject.BUFFERPOOL:
					// On z/OS connections buffer pools use the BUFFER type name; this relies on
					// the static DBType, which ToTrl sets from its connection first.
					if (DBType == "DB2ZOS")
						return "BUFFER";
					return "BUFFERPOOL";
				case SQLObject.StructuredType:
					return "STRUCTUREDTYPE";
				case SQLObject.SYNONYM:
					return "SYNONYM";
				case SQLObject.SCHEMA:
					return "SCHEMA";
				case SQLObject.PrimaryKey:
				case SQLObject.ForeignKey:
				case SQLObject.UniqueConstraint:
				case SQLObject.CheckConstraint:
				case SQLObject.Constraint:
					return "CONSTRAINT";
				case SQLObject.View:
					return "VIEW";
				case SQLObject.SEQUENCE:
					return "SEQUENCE";
				case SQLObject.NICKNAME:
					return "NICKNAME";
				case SQLObject.Function:
					return "FUNCTION";
				case SQLObject.Procedure:
					return "PROCEDURE";
				case SQLObject.ALIAS:
					return "ALIAS";
				case SQLObject.Triggers:
					return "TRIGGER";
				case SQLObject.USER:
					return "USER";
				case SQLObject.GROUP:
					return "GROUP";
				case SQLObject.ROLE:
					return "ROLE";
				case SQLObject.COLLECTION:
					return "COLLECTION";
				case SQLObject.WRAPPER:
					return "WRAPPER";
				case SQLObject.STOGROUP:
					return "STORAGEGROUP";
				case SQLObject.DBPARTITIONGROUP:
					return "DBPARTITIONGROUP";
				case SQLObject.PACKAGE:
					return "PACKAGE";
				case SQLObject.PLAN:
					return "PLAN";
				case SQLObject.EVENTMONITOR:
					return "EVENTMONITOR";
				case SQLObject.FUNCTIONMAPPING:
					return "FUNCTIONMAPPING";
				case SQLObject.TYPEMAPPING:
					return "TYPEMAPPING";
				case SQLObject.USERMAPPING:
					return "USERMAPPING";
				case SQLObject.THRESHOLD:
					return "THRESHOLD";
				case SQLObject.WORKLOAD:
					return "WORKLOAD";
				case SQLObject.HistogramTemplate:
					return "HISTOGRAM";
				case SQLObject.ServiceClass:
					return "SERVICECLASS";
				case SQLObject.WORKACTIONSET:
					return "WORKACTIONSET";
				case SQLObject.WORKCLASSSET:
					return "WORKCLASSSET";
				case SQLObject.CursorType:
					return "CURSORTYPE";
				case SQLObject.RowType:
					return "ROWTYPE";
				case SQLObject.SECURITYLABELCOMPONENT:
					return "SECURITYLABELCOMPONENT";
				case SQLObject.SECURITYPOLICY:
					return "SECURITYPOLICY";
				case SQLObject.SecurityLabel:
					return "SECURITYLABEL";
				case SQLObject.TRUSTEDCONTEXT:
					return "TRUSTEDCONTEXT";
				case SQLObject.AUDITPOLICY:
					return "AUDITPOLICY";
				case SQLObject.MASK:
					return "MASK";
				case SQLObject.PERMISSION:
					return "ROWPERMISSION";
				case SQLObject.TRANSFORM:
					return "TRANSFORM";
				case SQLObject.VARIABLE:
					return "VARIABLE";
				case SQLObject.XSROBJECT:
					return "INDEXEXTENSION";
				case SQLObject.PackageBody:
					return "PLSQLPACKAGE";
				case SQLObject.UsageList:
					return "USAGELIST";
			}
			// Kinds not listed fall back to the enum member name in upper case, so an SQLObject
			// member without a case still yields a name.
			return type.ToString().ToUpper();
		}
	}
}
