/*
 * Maps DB2 object paths (TRLs) to concrete TRL objects and supplies the DB2 naming rules that the
 * surrounding scheme code relies on. The string-based ImplementTrl parses a path and switches on
 * its type segment. It then looks at the connection type, whether an object name is present and
 * how many extra segments follow, and returns a list TRL, an object TRL, a sub-TRL, or a BaseTrl
 * fallback. The other two ImplementTrl overloads assemble such a path from separate names and hand
 * it to the string overload. Quoting, unquoting and name formatting share a static reserved-word
 * list that is built on first use. Code insight caches its XML documents per instance, and the
 * remaining members resolve display names and prepare external launcher arguments.
 */
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Xml;
using System;
using System.Linq;
using Quest.Toad.Trl;
using Quest.Toad.DB2.Trl;
using Quest.Toad.DB2.Common;
using Quest.Toad.Util;
using Quest.Toad.DB2.Trl.Synonym;
using Quest.Toad.DB2.Trl.WLMAdmin.ServiceClass;
using Quest.Toad.DB2.Trl.WLMAdmin.WorkClassSet;
using Quest.Toad.DB2.Trl.WLMAdmin.WorkActionSet;
using Quest.Toad.DB2.Trl.WLMAdmin.Workload;
using Quest.Toad.DB2.Trl.WLMAdmin.Threshold;
using Quest.Toad.DB2.Trl.WLMAdmin.Histogram;
using Quest.Toad.DB2.Trl.SystemDataTypes;
using Quest.Toad.DB2.Trl.QMFQueries;
using Quest.Toad.DB2.Trl.Trigger;
using Quest.Toad.DB2.Trl.Tablespace;
using Quest.Toad.DB2.Trl.Security;
using Quest.Toad.DB2.Trl.RowType;
using Quest.Toad.DB2.Trl.RowPermission;
using Quest.Toad.DB2.Trl.Table;
using Quest.Toad.DB2.Trl.Subsystem;
using Quest.Toad.DB2.Trl.Subroutine;
using Quest.Toad.DB2.Trl.StructuredType;
using Quest.Toad.DB2.Trl.StorageGroup;
using Quest.Toad.DB2.Trl.Schema;
using Quest.Toad.DB2.Trl.Sequence;
using Quest.Toad.DB2.Trl.SpecialRegisters;
using Quest.Toad.DB2.Trl.Plan;
using Quest.Toad.DB2.Trl.Variable;
using Quest.Toad.DB2.Trl.ArrayType;
using Quest.Toad.DB2.Trl.View;
using Quest.Toad.DB2.Trl.WLMAdmin;
using Quest.Toad.DB2.Trl.Package;
using Quest.Toad.DB2.Trl.Nickname;
using Quest.Toad.DB2.Trl.LUWDatabase;
using Quest.Toad.DB2.Trl.Jar;
using Quest.Toad.DB2.Trl.JarObjects;
using Quest.Toad.DB2.Trl.GlobalVariable;
using Quest.Toad.DB2.Trl.ExtTable;
using Quest.Toad.DB2.Trl.Events;
using Quest.Toad.DB2.Trl.DistinctType;
using Quest.Toad.DB2.Trl.DatasetTemplate;
using Quest.Toad.DB2.Trl.DBPartitionGroups;
using Quest.Toad.DB2.Trl.CursorType;
using Quest.Toad.DB2.Trl.Constraint;
using Quest.Toad.DB2.Trl.CloneTable;
using Quest.Toad.DB2.Trl.Alias;
using Quest.Toad.DB2.Trl.AssociativeArrayType;
using Quest.Toad.DB2.Trl.AuxTable;
using Quest.Toad.DB2.Trl.CGTTable;
using Quest.Toad.DB2.Trl.Collection;
using Quest.Toad.DB2.Trl.FederatedSystem;
using Quest.Toad.DB2.Trl.MQTable;
using Quest.Toad.DB2.Trl.Mask;
using Quest.Toad.DB2Wrapper;

namespace Quest.Toad.DB2
{
	/// <summary>
	/// Scheme for DB2 connections. Every case in the string-based ImplementTrl either returns a TRL
	/// directly or breaks to the BaseTrl at its end.
	/// </summary>
	public sealed class DB2Scheme: TrlScheme
	{
		/// <summary>
		/// Lines read from the launcher's list file. The list is filled on the first
		/// IsSpotlightOldInstalled call, shared by every instance and never reloaded once set.
		/// </summary>
		private static List<string> installedSpotlights;
		
		/// <summary>
		/// Reserved words for the first connection that asked, loaded on demand by NeedsQuoteInSql.
		/// They are kept sorted case-insensitively so BinarySearch can be used, shared by all
		/// instances and never refreshed.
		/// </summary>
		private static List<string> reservedWords;
		/// <summary>
		/// Default code-insight template, cached per instance by CodeInsight.
		/// </summary>
		XmlDocument doc;
		/// <summary>
		/// Optional DB2 code-insight template. It stays null when the custom file was absent at
		/// load time.
		/// </summary>
		XmlDocument docDB2;

		/// <summary>
		/// Builds a column sub-TRL. Callers reach this only when Extra has at least two segments
		/// and Extra[0] is the columns marker. Extra[0] becomes the fifth argument, and Extra[2],
		/// present only with three or more segments, fills the third argument; with exactly two
		/// segments that argument is an empty string.
		/// </summary>
		private static ColumnTrl NewColumnTrl(string trl, TrlParser parser,
		                                           Quest.Toad.Db.IConnection conn)
		{
			return parser.Extra.Length >= 3 ?
				new ColumnTrl(trl, "", parser.Extra[2], conn, parser.Extra[0], false) :
				new ColumnTrl(trl, "", "", conn, parser.Extra[0], false);
		}

		/// <summary>
		/// Turns a TRL path into its implementing object. Each case follows much the same ladder:
		/// no object name gives the type's list TRL, an object name with no extra segments gives
		/// the object TRL, and recognised extra segments give sub-TRLs such as columns. Whatever
		/// matches nothing breaks out to the BaseTrl at the end. Some types are offered for only
		/// one connection type, and some list TRLs get a suffix appended to the path.
		/// </summary>
		public override ITrl ImplementTrl(string trl,
		                                  Quest.Toad.Db.IConnection conn)
		{
			var parser = new TrlParser(trl);

            // Suffix for some list TRLs. It stays empty when the path already names a schema;
            // otherwise it becomes a slash plus the placeholder, so a bare TYPE path gains a
            // schema segment. The LuwDatabase and Subsystem cases overwrite it with the encoded
            // database name.
            string schema = String.Empty;
            if (String.IsNullOrEmpty(parser.Schema))
            {
                schema = "/" + Constants.PlaceHolder;
            }

			// A path with no type segment stands for the list of object types itself.
			if (parser.Type == null)
				return new TypeListTrl(trl, conn);

			switch (parser.Type)
			{
				case DB2ObjectTypeInfo.Server:
					// The else below binds to the inner if. On any other connection type neither
					// branch runs and the case breaks to the BaseTrl fallback; a named server path
					// with extra segments also falls back.
					if (conn.Type == DB2ObjectTypeInfo.DB2)
						if (parser.DatabaseObject == null)
					        return new ServerListTrl(trl + schema, conn);
						else if (!parser.HasExtra())
					        return new ServerTrl(trl, conn);
					break;
				case DB2ObjectTypeInfo.Table:
					// Table branches by extra-segment count. None gives the table; one gives
					// either all columns or the archive variant; two or more give a single column
					// or the \RAC form. Any other marker breaks to BaseTrl.
					if (parser.DatabaseObject == null)
						return new TableListTrl(trl, parser, conn);
					else if (!parser.HasExtra())
					{
						TableTrl atrl = new TableTrl(trl, conn);
						return atrl;
					}
					else if (parser.Extra != null && parser.Extra.Length == 1)
					{
						if (parser.Extra[0] == DB2ObjectTypeInfo.Columns)
							return TableTrl.TableColumnsTrl(trl, conn, "");
						else if (parser.Extra[0] == DB2ObjectTypeInfo.Archive)
						{
							TableTrl atrl = new TableTrl(trl, conn);
							// The ARCHIVE marker is carried as Type R on an ordinary TableTrl. The
							// second ImplementTrl builds this path from the ArchiveTable type
							// name.
							atrl.Type = "R";
							return atrl;
						}
					}
					else if (parser.Extra != null && parser.Extra.Length > 1)
					{
						if (parser.Extra[0] == DB2ObjectTypeInfo.Columns)
							return NewColumnTrl(trl, parser, conn);
						else if (parser.Extra[0].StartsWith("\\RAC"))
						{
							// Cuts the path back to just before the first /\RAC, so the TableTrl
							// sees a plain table path while the two extra segments are passed
							// separately. For a path ending TABLE/S/T/\RACx/y, trl becomes the
							// path ending TABLE/S/T, and \RACx and y are passed as the extras.
							trl = trl.Substring(0, trl.IndexOf("/\\RAC"));
					        return new TableTrl(trl,
				                parser.Extra[0], parser.Extra[1], conn);
						}
					}
					break;
				case DB2ObjectTypeInfo.MQTable:
					// Unlike Table, there is no one-extra branch here. The final else catches a
					// path whose Extra is null or has at most one segment and returns the MQ table
					// itself, so a lone columns segment yields the table, not a columns TRL.
					if (parser.DatabaseObject == null)
						return new Quest.Toad.DB2.Trl.MQTable.MQTableListTrl(trl, parser, conn);
					else if (parser.Extra != null && parser.Extra.Length > 1)
					{
						if (parser.Extra[0] == DB2ObjectTypeInfo.Columns)
							return NewColumnTrl(trl, parser, conn);
						else if (parser.Extra[0].StartsWith("\\RAC"))
						{
							trl = trl.Substring(0, trl.IndexOf("/\\RAC"));
					        return new Quest.Toad.DB2.Trl.MQTable.MQTableTrl(trl,
				                parser.Extra[0], parser.Extra[1], conn);
						}
					}
					else
					    return new Quest.Toad.DB2.Trl.MQTable.MQTableTrl(trl, conn);
					break;
				case DB2ObjectTypeInfo.ExtTable:
					// Same shape as MQTable but without the \RAC form. With two or more extras, a
					// column TRL is returned only when Extra[0] is the columns marker; anything
					// else with that many extras falls back to BaseTrl.
					if (parser.DatabaseObject == null)
						return new Quest.Toad.DB2.Trl.ExtTable.ExtTableListTrl(trl, parser, conn);
					else if (parser.Extra != null && parser.Extra.Length > 1)
					{
						if (parser.Extra[0] == DB2ObjectTypeInfo.Columns)
							return NewColumnTrl(trl, parser, conn);
					}
					else
					    return new Quest.Toad.DB2.Trl.ExtTable.ExtTableTrl(trl, conn);
					break;
				case DB2ObjectTypeInfo.CloneTable:
					// A single extra segment gives the columns TRL whatever its value, and this is
					// tested before the two-or-more branch. The last branch covers paths for which
					// HasExtra is false.
					if (parser.DatabaseObject == null)
						return new Quest.Toad.DB2.Trl.CloneTable.CloneTableListTrl(trl, parser, conn);
					else if (parser.Extra != null && parser.Extra.Length == 1)
						return TableTrl.TableColumnsTrl(trl, conn, "");
					else if (parser.Extra != null && parser.Extra.Length > 1)
					{
						if (parser.Extra[0] == DB2ObjectTypeInfo.Columns)
							return NewColumnTrl(trl, parser, conn);
						else if (parser.Extra[0].StartsWith("\\RAC"))
						{
							trl = trl.Substring(0, trl.IndexOf("/\\RAC"));
        					return new Quest.Toad.DB2.Trl.CloneTable.CloneTableTrl(trl,
		        				parser.Extra[0], parser.Extra[1], conn);
						}
					}
					else if (!parser.HasExtra())
                		return new Quest.Toad.DB2.Trl.CloneTable.CloneTableTrl(trl, conn);
					break;
				case DB2ObjectTypeInfo.View:
					// Views accept only the column sub-TRL. Every path with fewer than two extras,
					// including one extra, becomes the view itself with its Type set to the view
					// string.
					if (parser.DatabaseObject == null)
						return new Quest.Toad.DB2.Trl.View.ViewListTrl(trl, parser, conn);
					else if (parser.Extra != null && parser.Extra.Length > 1)
					{
						if (parser.Extra[0] == DB2ObjectTypeInfo.Columns)
							return NewColumnTrl(trl, parser, conn);
					}
					else
					{
						ViewTrl vtrl = new ViewTrl(trl, conn);
						vtrl.Type = GlobalString.View;
                    	return vtrl;
					}
					break;
				case DB2ObjectTypeInfo.Constraint:
					// Constraint and the key and check types below ignore extra segments, so any
					// named constraint path becomes a ConstraintTrl. The second ImplementTrl
					// relies on this, since its constraint paths always carry specific name, kind
					// letter and version segments.
					if (parser.DatabaseObject == null)
						return new ConstraintListTrl(trl, parser, conn);
					return new ConstraintTrl(trl, conn);
				case "KEYFOREIGN":
				case "KEYPRIMARY":
				case "KEYUNIQUE":
				case DB2ObjectTypeInfo.Check:
					if (parser.DatabaseObject == null)
						return new ConstraintListTrl(trl, parser, conn);
					return new ConstraintTrl(trl, conn);
				case DB2ObjectTypeInfo.Alias:
					// Here the object TRL needs extra segments to be present. The second
					// ImplementTrl always appends a one-letter T, S or M segment for its three
					// alias type names, and a named alias with no extras falls back to BaseTrl.
					if (parser.DatabaseObject == null)
						return new Quest.Toad.DB2.Trl.Alias.AliasListTrl(trl, parser, conn);
					else if (parser.HasExtra())
						return new Quest.Toad.DB2.Trl.Alias.AliasTrl(trl, conn);
					break;
				// The workload management types from here down to Histogram share the list /
				// no-extras ladder. ServiceClass alone returns its object TRL for any named path.
				case DB2ObjectTypeInfo.WorkActionSet:
					if (parser.DatabaseObject == null)
						return new Quest.Toad.DB2.Trl.WLMAdmin.WorkActionSet.WorkActionSetListTrl(trl, parser, conn);
					else if (!parser.HasExtra())
						return new Quest.Toad.DB2.Trl.WLMAdmin.WorkActionSet.WorkActionSetTrl(trl, conn);
					break;
				case DB2ObjectTypeInfo.Workload:
					if (parser.DatabaseObject == null)
						return new Quest.Toad.DB2.Trl.WLMAdmin.Workload.WorkloadListTrl(trl, parser, conn);
					else if (!parser.HasExtra())
						return new Quest.Toad.DB2.Trl.WLMAdmin.Workload.WorkloadTrl(trl, conn);
					break;
				case DB2ObjectTypeInfo.Threshold:
					if (parser.DatabaseObject == null)
						return new Quest.Toad.DB2.Trl.WLMAdmin.Threshold.ThresholdListTrl(trl, parser, conn);
					else if (!parser.HasExtra())
						return new Quest.Toad.DB2.Trl.WLMAdmin.Threshold.ThresholdTrl(trl, conn);
					break;
				case DB2ObjectTypeInfo.WorkClassSet:
					if (parser.DatabaseObject == null)
						return new Quest.Toad.DB2.Trl.WLMAdmin.WorkClassSet.WorkClassSetListTrl(trl, parser, conn);
					else if (!parser.HasExtra())
						return new Quest.Toad.DB2.Trl.WLMAdmin.WorkClassSet.WorkClassSetTrl(trl, conn);
					break;
				case DB2ObjectTypeInfo.ServiceClass:
					if (parser.DatabaseObject == null)
						return new Quest.Toad.DB2.Trl.WLMAdmin.ServiceClass.ServiceClassListTrl(trl, parser, conn);
					return new ServiceClassTrl(trl, conn);
				case DB2ObjectTypeInfo.Histogram:
					if (parser.DatabaseObject == null)
						return new Quest.Toad.DB2.Trl.WLMAdmin.Histogram.HistogramListTrl(trl, parser, conn);
					else if (!parser.HasExtra())
						return new Quest.Toad.DB2.Trl.WLMAdmin.Histogram.HistogramTrl(trl, conn);
					break;
				case DB2ObjectTypeInfo.AuxTable:
					// Auxiliary tables are offered only on DB2ZOS connections; other connection
					// types fall back to BaseTrl.
					if ((conn.Type == DB2ObjectTypeInfo.DB2ZOS))
					{
						if (parser.DatabaseObject == null)
							return new Quest.Toad.DB2.Trl.AuxTable.AuxTableListTrl(trl, parser, conn);
						else if (!parser.HasExtra())
							return new Quest.Toad.DB2.Trl.AuxTable.AuxTableTrl(trl, conn);
					}
					break;
				case DB2ObjectTypeInfo.Sequence:
					if (parser.DatabaseObject == null)
						return new Quest.Toad.DB2.Trl.Sequence.SequenceListTrl(trl, parser, conn);
					else
						if (!parser.HasExtra())
						return new Quest.Toad.DB2.Trl.Sequence.SequenceTrl(trl, conn);
					break;
				case DB2ObjectTypeInfo.Tablespace:
				case DB2ObjectTypeInfo.IndexTablespace:
                case DB2ObjectTypeInfo.LongTablespace:
					// The tablespace list is built from the parsed parser rather than the raw
					// path. All three tablespace kinds share these two classes.
					if (parser.DatabaseObject == null)
						return new TablespaceListSQLTrl(parser, conn);
					else
						if (!parser.HasExtra())
						return new TablespaceTrl(trl, conn);
					break;
				case DB2ObjectTypeInfo.Schema:
					// Only the list receives the suffix, so a bare SCHEMA path gains the
					// placeholder segment.
					if (parser.DatabaseObject == null)
						return new SchemaListTrl(trl + schema, conn);
					else
						if (!parser.HasExtra())
						return new SchemaTrl(trl, conn);
					break;
				case DB2ObjectTypeInfo.Procedure:
				case DB2ObjectTypeInfo.Function:
				case DB2ObjectTypeInfo.Method:
					// Procedures, functions and methods ignore extra segments, so any named path
					// becomes a SubroutineTrl.
					if (parser.DatabaseObject == null)
						return new SubroutineListTrl(trl, parser, conn);
					else
						return new SubroutineTrl(trl, conn);
				case DB2ObjectTypeInfo.EventMonitor:
					// Same nested-if shape as Server: only connections of type DB2 get event
					// monitor TRLs, and other types fall back.
					if (conn.Type == DB2ObjectTypeInfo.DB2)
						if (parser.DatabaseObject == null)
					        return new EventListTrl(trl + schema, conn);
						else
						    if (!parser.HasExtra())
						    return new EventTrl(trl, conn);
					break;
				case DB2ObjectTypeInfo.Buffer:
				case DB2ObjectTypeInfo.IndexBuffer:
					// Buffer and index-buffer lists always get the suffix appended, which is empty
					// when the path already had a schema.
					if (parser.DatabaseObject == null)
						return new Quest.Toad.DB2.Trl.BufferPool.BufferPoolListTrl(trl + schema, conn);
					else
						if (!parser.HasExtra())
						return new Quest.Toad.DB2.Trl.BufferPool.BufferPoolTrl(trl, conn);
					break;
				case DB2ObjectTypeInfo.BuiltInType:
					if (parser.DatabaseObject == null)
						return new Quest.Toad.DB2.Trl.BuiltinType.BuiltinTypeListTrl(trl + schema, parser, conn);
					else
						if (!parser.HasExtra())
						return new Quest.Toad.DB2.Trl.BuiltinType.BuiltinTypeTrl(trl, conn);
					break;
				case DB2ObjectTypeInfo.StructuredType:
					if (conn.Type == DB2ObjectTypeInfo.DB2)
						if (parser.DatabaseObject == null)
					        return new Quest.Toad.DB2.Trl.StructuredType.StructuredTypeListTrl(trl, parser, conn);
						else
						    if (!parser.HasExtra())
						    return new Quest.Toad.DB2.Trl.StructuredType.StructuredTypeTrl(trl, conn);
					break;
				case DB2ObjectTypeInfo.GlobalVariable:
					if (conn.Type == DB2ObjectTypeInfo.DB2)
						if (parser.DatabaseObject == null)
					        return new Quest.Toad.DB2.Trl.GlobalVariable.GlobalVariableListTrl(trl, parser, conn);
						else
						    if (!parser.HasExtra())
						    return new Quest.Toad.DB2.Trl.GlobalVariable.GlobalVariableTrl(trl, conn);
					break;
				case DB2ObjectTypeInfo.Collection:
					if ((conn.Type == DB2ObjectTypeInfo.DB2ZOS))
					{
						// Collection, like Plan below, is offered only on DB2ZOS and returns its
						// object TRL for any named path, whatever its extras.
						if (parser.DatabaseObject == null)
							return new Quest.Toad.DB2.Trl.Collection.CollectionListTrl(trl + schema, parser, conn);
						return new Quest.Toad.DB2.Trl.Collection.CollectionTrl(trl, conn);
					}
					break;
				case DB2ObjectTypeInfo.Package:
					// A package object needs exactly two extra segments. The second ImplementTrl
					// supplies them as the conToken and consName segments after the package name,
					// and any other count falls back.
					if (parser.DatabaseObject == null)
						return new Quest.Toad.DB2.Trl.Package.PackageListTrl(trl, parser, conn);
					else if (parser.Extra != null && parser.Extra.Length == 2)
						return new Quest.Toad.DB2.Trl.Package.PackageTrl(trl, null, conn);
					break;
				case DB2ObjectTypeInfo.JarObject:
					// The same pair of classes serves both connection types; any other connection
					// type breaks to BaseTrl.
					switch (conn.Type)
					{
						case "DB2":
							if (parser.DatabaseObject == null)
								return new Quest.Toad.DB2.Trl.JarObjects.JarObjectListTrl(trl, conn);
							return new Quest.Toad.DB2.Trl.JarObjects.JarObjectTrl(trl, conn);
						case "DB2ZOS":
							if (parser.DatabaseObject == null)
								return new Quest.Toad.DB2.Trl.JarObjects.JarObjectListTrl(trl, conn);
							return new Quest.Toad.DB2.Trl.JarObjects.JarObjectTrl(trl, conn);
					}
					break;
				case DB2ObjectTypeInfo.Plan:
					if ((conn.Type == DB2ObjectTypeInfo.DB2ZOS))
					{
						if (parser.DatabaseObject == null)
							return new Quest.Toad.DB2.Trl.Plan.PlanListTrl(trl + schema, parser, conn);
						return new Quest.Toad.DB2.Trl.Plan.PlanTrl(trl, conn);
					}
					break;
				case DB2ObjectTypeInfo.LuwDatabase:
					if (conn.Type == DB2ObjectTypeInfo.DB2)
					{
						// For LuwDatabase the suffix is the encoded database name of the
						// connection, read after casting conn to DB2ToadConnection. The list path
						// therefore ends with that database rather than the placeholder.
						schema = "/" + TrlParser.Encode(((DB2ToadConnection)conn).Database);
						if (parser.DatabaseObject == null)
							return new Quest.Toad.DB2.Trl.LUWDatabase.LUWDatabaseListTrl(trl + schema, conn);
						return new Quest.Toad.DB2.Trl.LUWDatabase.LUWDatabaseTrl(trl, conn);
					}
					break;
				case DB2ObjectTypeInfo.Registers:
					if (parser.DatabaseObject == null)
						return new Quest.Toad.DB2.Trl.SpecialRegisters.SpecialRegistersListTrl(trl, conn);
					else if (!parser.HasExtra())
						return new Quest.Toad.DB2.Trl.SpecialRegisters.SpecialRegistersTrl(trl, conn);
					break;
				case DB2ObjectTypeInfo.Synonym:
					if ((conn.Type == DB2ObjectTypeInfo.DB2ZOS))
					{
						if (parser.DatabaseObject == null)
							return new SynonymListTrl(trl, parser, conn);
						else if (!parser.HasExtra())
							return new SynonymTrl(trl, conn);
					}
					break;
				case DB2ObjectTypeInfo.Nickname:
					if ((conn.Type == DB2ObjectTypeInfo.DB2))
					{
						if (parser.DatabaseObject == null)
							return new NicknameListTrl(trl, parser, conn);
						else if (!parser.HasExtra())
							return new NicknameTrl(trl, conn);
					}
					break;
				case DB2ObjectTypeInfo.Wrapper:
					if (conn.Type == DB2ObjectTypeInfo.DB2)
						if (parser.DatabaseObject == null)
					        return new WrapperListTrl(trl + schema, conn);
						else
						    if (!parser.HasExtra())
						    return new WrapperTrl(trl, conn);
					break;
				case DB2ObjectTypeInfo.FunctionMapping:
					if (parser.DatabaseObject == null)
				        return new FunctionMappingListTrl(trl + schema, conn);
					else
					    if (!parser.HasExtra())
					    return new FunctionMappingTrl(trl, conn);
					break;
				case DB2ObjectTypeInfo.TypeMapping:
					if (parser.DatabaseObject == null)
				        return new TypeMappingListTrl(trl + schema, conn);
					else
					    if (!parser.HasExtra())
					    return new TypeMappingTrl(trl, conn);
					break;
				case DB2ObjectTypeInfo.UserMapping:
					// Unlike its neighbours, the object TRL is returned when Extra is null or has
					// exactly one segment; other lengths fall back.
					if (parser.DatabaseObject == null)
				        return new UserMappingListTrl(trl + schema, conn);
					else
					    if (parser.Extra == null || parser.Extra.Length == 1)
					    return new UserMappingTrl(trl, conn);
					break;
				case DB2ObjectTypeInfo.Database:
					if ((conn.Type == DB2ObjectTypeInfo.DB2ZOS))
					{
						if (parser.DatabaseObject == null)
							return new DBListTrl(trl + schema, conn);
						else
							if (!parser.HasExtra())
							return new DatabaseTrl(trl, conn);
					}
					break;
				case DB2ObjectTypeInfo.Storagegroup:
					// Storage groups are offered on DB2ZOS and on DB2 from V10 upward. This case
					// tests Schema rather than DatabaseObject, so a path with no schema segment
					// yields the list.
					if ((conn.Type == DB2ObjectTypeInfo.DB2ZOS) || (conn.Type == DB2ObjectTypeInfo.DB2 && conn.Version >= Constants.Versions.V10))
					{
						if (parser.Schema == null)
							return new StorageGroupListTrl(trl, conn);
						else
							if (!parser.HasExtra())
							return new StorageGroupTrl(trl, conn);
					}
					break;
				case DB2ObjectTypeInfo.Subsystem:
					if ((conn.Type == DB2ObjectTypeInfo.DB2ZOS))
					{
						// As with LuwDatabase, the list path gets the encoded database name of the
						// connection as its suffix.
						schema = "/" + TrlParser.Encode(((DB2ToadConnection)conn).Database);
						if (parser.DatabaseObject == null)
							return new SubsystemListTrl(trl + schema, parser, conn);
						return new SubsystemTrl(trl, conn);
					}
					break;
				case DB2ObjectTypeInfo.DBPartitionGroup:
					if ((conn.Type == DB2ObjectTypeInfo.DB2))
					{
						if (parser.DatabaseObject == null)
							return new DBPartitionGroupListTrl(trl, conn);
						else
							if (!parser.HasExtra())
							return new Trl.DBPartitionGroups.DBPartitionGroupSQLTrl(trl, conn);
					}
					break;
				case DB2ObjectTypeInfo.QMFQuery:
					if (parser.DatabaseObject == null)
						return new QMFQueryListTrl(trl, parser, conn);
					else if (parser.HasExtra())
						return new QMFQueryTrl(trl, conn);
					break;
				case DB2ObjectTypeInfo.DatasetTemplate:
					// Dataset templates also require the connection to report support. The &&
					// short-circuits, so the cast runs only for DB2ZOS connections.
					if (conn.Type == DB2ObjectTypeInfo.DB2ZOS && ((DB2ToadConnection)conn).IsDatasetTemplateSupported())
					{
						if (parser.DatabaseObject == null)
							return new DatasetTemplateListTrl(trl, parser, conn);
						else if (!parser.HasExtra())
							return new DatasetTemplateTrl(trl, conn);
					}
					break;
				case "GLOBAL TEMP TABLE":
				// The literal GLOBAL TEMP TABLE is accepted as a second name for the CGT table
				// type.
				case DB2ObjectTypeInfo.Cgttable:
					if (parser.DatabaseObject == null)
						return new CGTTableListTrl(trl, parser, conn);
					else if (parser.Extra != null && parser.Extra.Length == 1)
						return TableTrl.TableColumnsTrl(trl, conn, "");
					else if (parser.Extra != null && parser.Extra.Length > 1)
					{
						if (parser.Extra[0] == DB2ObjectTypeInfo.Columns)
							return NewColumnTrl(trl, parser, conn);
					}
					else if (!parser.HasExtra())
						return new CGTTableTrl(trl, conn);
					break;
				case DB2ObjectTypeInfo.SecurityLabel:
					// Security labels rely on the registry. A named label with exactly one extra
					// segment goes to CreateObjectTrl; the second ImplementTrl builds that shape
					// from SecurPol by appending the schema. A label with no extras falls back to
					// BaseTrl.
					if (parser.DatabaseObject == null)
						return DB2ObjectTypeInfo.CreateObjectListTrl(parser.Type, conn, parser.Schema);
					else if (parser.HasExtra() && parser.Extra.Length == 1)
						return DB2ObjectTypeInfo.CreateObjectTrl(parser.Type, trl, conn);
					break;
				case DB2ObjectTypeInfo.DistinctType:
					// From DistinctType down to AssociativeArrayType the ladder has three rungs.
					// No object name gives the registry's list, exactly one extra goes to the
					// registry's object factory, and no extras gives the type's own class. Two or
					// more extras fall back.
					if (parser.DatabaseObject == null)
						return DB2ObjectTypeInfo.CreateObjectListTrl(parser.Type, conn, parser.Schema);
					else if (parser.HasExtra() && parser.Extra.Length == 1)
						return DB2ObjectTypeInfo.CreateObjectTrl(parser.Type, trl, conn);
					else if (!parser.HasExtra())
						return new DistinctTypeTrl(trl, conn);
					break;
				case "SYSDATATYPE":
				    // System data types, and authorities further down, treat a missing schema or a
				    // missing object name alike and return the list.
				    if (parser.Schema == null || parser.DatabaseObject == null)
					    return new SysDatatypeListTrl(trl, conn);
                    return new SysDatatypeTrl(trl, conn);
				case DB2ObjectTypeInfo.Variable:
					if (parser.DatabaseObject == null)
						return DB2ObjectTypeInfo.CreateObjectListTrl(parser.Type, conn, parser.Schema);
					else if (parser.HasExtra() && parser.Extra.Length == 1)
						return DB2ObjectTypeInfo.CreateObjectTrl(parser.Type, trl, conn);
					else if (!parser.HasExtra())
						return new VariableTrl(trl, conn);
					break;
				case DB2ObjectTypeInfo.CursorType:
					if (parser.DatabaseObject == null)
						return DB2ObjectTypeInfo.CreateObjectListTrl(parser.Type, conn, parser.Schema);
					else if (parser.HasExtra() && parser.Extra.Length == 1)
						return DB2ObjectTypeInfo.CreateObjectTrl(parser.Type, trl, conn);
					else if (!parser.HasExtra())
						return new CursorTypeTrl(trl, conn);
					break;
				case "ROWTYPE":
					if (parser.DatabaseObject == null)
						return DB2ObjectTypeInfo.CreateObjectListTrl(parser.Type, conn, parser.Schema);
					else if (parser.HasExtra() && parser.Extra.Length == 1)
						return DB2ObjectTypeInfo.CreateObjectTrl(parser.Type, trl, conn);
					else if (!parser.HasExtra())
						return new RowTypeTrl(trl, conn);
					break;
				case "ARRAYTYPE":
					if (parser.DatabaseObject == null)
						return DB2ObjectTypeInfo.CreateObjectListTrl(parser.Type, conn, parser.Schema);
					else if (parser.HasExtra() && parser.Extra.Length == 1)
						return DB2ObjectTypeInfo.CreateObjectTrl(parser.Type, trl, conn);
					else if (!parser.HasExtra())
						return new ArrayTypeTrl(trl, conn);
					break;
				case "MASK":
					if (parser.DatabaseObject == null)
						return DB2ObjectTypeInfo.CreateObjectListTrl(parser.Type, conn, parser.Schema);
					if (parser.HasExtra() && parser.Extra.Length == 1)
						return DB2ObjectTypeInfo.CreateObjectTrl(parser.Type, trl, conn);
					else if (!parser.HasExtra())
						return new MaskTrl(trl, conn);
					break;
				case "ROWPERMISSION":
					if (parser.DatabaseObject == null)
						return DB2ObjectTypeInfo.CreateObjectListTrl(parser.Type, conn, parser.Schema);
					if (parser.HasExtra() && parser.Extra.Length == 1)
						return DB2ObjectTypeInfo.CreateObjectTrl(parser.Type, trl, conn);
					else if (!parser.HasExtra())
						return new RowPermissionTrl(trl, conn);
					break;
				case "TRIGGER":
					if (parser.DatabaseObject == null)
						return DB2ObjectTypeInfo.CreateObjectListTrl(parser.Type, conn, parser.Schema);
					if (parser.HasExtra() && parser.Extra.Length == 1)
						return DB2ObjectTypeInfo.CreateObjectTrl(parser.Type, trl, conn);
					else if (!parser.HasExtra())
						return new TriggerTrl(trl, conn);
					break;
				case "ASSOCIATIVEARRAYTYPE":
					if (parser.DatabaseObject == null)
						return DB2ObjectTypeInfo.CreateObjectListTrl(parser.Type, conn, parser.Schema);
					else if (parser.HasExtra() && parser.Extra.Length == 1)
						return DB2ObjectTypeInfo.CreateObjectTrl(parser.Type, trl, conn);
					else if (!parser.HasExtra())
						return new AssociativeArrayTypeTrl(trl, conn);
					break;
				case "AUTHORITY":
					if (parser.Schema == null || parser.DatabaseObject == null)
						return new AuthorityListTrl(trl, conn);
					return new AuthorityTrl(trl, conn);
				default:
					// Types not named above are served through the registry when DB2ObjectTypeInfo
					// knows them; unregistered types fall back.
					if (DB2ObjectTypeInfo.IsRegistered(parser.Type))
					{
						if (parser.DatabaseObject == null)
							return DB2ObjectTypeInfo.CreateObjectListTrl(parser.Type, conn, parser.Schema);
						else if (!parser.HasExtra())
							return DB2ObjectTypeInfo.CreateObjectTrl(parser.Type, trl, conn);
					}
					break;
			}

			// Catch-all for every case that breaks without returning, including unsupported
			// connection types and unrecognised extra segments.
			return new Quest.Toad.Trl.BaseTrl(trl, conn);
		}

		/// <summary>
		/// Returns a TRL instance.
		/// </summary>
		/// <param name="conn">Parent IConnection of the TRL</param>
		/// <param name="objectTypeName">Object's type name.</param>
		/// <param name="objectSchema">Object's schema name.</param>
		/// <param name="objectName">Object's base name.</param>
		public ITrl ImplementTrl(Quest.Toad.Db.IConnection conn,
		                            string objectTypeName,
		                            string objectSchema,
		                            string objectName,
									 string specificName,
		                            string version, string rac, string cac)
		{
			// Starts from the location of the connection's type-level TRL and appends
			// TYPE/schema/name plus any extra segments, with names passed through
			// TrlParser.Encode. The finished path is resolved by the string ImplementTrl, and
			// constraint results then get a sub-folder label.
			ITrl baseTrl = conn.TypeTrl;
			string trlSpec = baseTrl.Location;
			string strType;
			ITrl newTrl;

			switch (objectTypeName)
			{
				// Produces the TABLE path with an ARCHIVE segment, which the string ImplementTrl
				// turns into a TableTrl of Type R.
				case "ArchiveTable":
					strType = "TABLE";
					trlSpec += strType + "/"
						+ TrlParser.Encode(objectSchema) + "/"
						+ TrlParser.Encode(objectName)
						+"/ARCHIVE";
					break;
				case "Table":
					strType = "TABLE";
					// rac and cac are appended unencoded, and only when rac is non-empty. The
					// string ImplementTrl takes them back out as separate extras when the first
					// one starts with \RAC.
					if (string.IsNullOrEmpty(rac))
					{
						trlSpec += strType + "/"
							+ TrlParser.Encode(objectSchema) + "/"
							+ TrlParser.Encode(objectName);
					}
					else
					{
						trlSpec += strType + "/"
							+ TrlParser.Encode(objectSchema) + "/"
							+ TrlParser.Encode(objectName)
							+"/" + rac + "/" + cac;
					}
					break;
				case "Clone":
				case "CLONETABLE":
					strType = "CLONETABLE";
					if (string.IsNullOrEmpty(rac))
					{
						trlSpec += strType + "/"
							+ TrlParser.Encode(objectSchema) + "/"
							+ TrlParser.Encode(objectName);
					}
					else
					{
						trlSpec += strType + "/"
							+ TrlParser.Encode(objectSchema) + "/"
							+ TrlParser.Encode(objectName)
							+"/" + rac + "/" + cac;
					}
					break;
				case "MQ Table":
					strType = "MQTABLE";
					if (string.IsNullOrEmpty(rac))
					{
						trlSpec += strType + "/"
							+ TrlParser.Encode(objectSchema) + "/"
							+ TrlParser.Encode(objectName);
					}
					else
					{
						trlSpec += strType + "/"
							+ TrlParser.Encode(objectSchema) + "/"
							+ TrlParser.Encode(objectName)
							+"/" + rac + "/" + cac;
					}
					break;
				case "SecurPol":
					strType = "SECURITYLABEL";
					// Security labels put the placeholder in the schema slot and carry the trimmed
					// schema as an extra segment after the trimmed name. This gives the one-extra
					// shape that the SecurityLabel case expects.
					trlSpec += strType + "/QUEST_SCHEMA_PLACE_HOLDER/" + TrlParser.Encode(objectName.TrimEnd())
                        + '/' + TrlParser.Encode(objectSchema.TrimEnd()); // must trim schema
					break;
				// The component, security policy and audit policy types have no schema slot of
				// their own; they use the placeholder and only the trimmed name.
				case "SecurCompnent":
					strType = "SECURITYLABELCOMPONENT";
					trlSpec += strType + "/QUEST_SCHEMA_PLACE_HOLDER/" + TrlParser.Encode(objectName.TrimEnd());
					break;
				case "Security policies":
					strType = "SECURITYPOLICY";
					trlSpec += strType + "/QUEST_SCHEMA_PLACE_HOLDER/" + TrlParser.Encode(objectName.TrimEnd());
					break;
				case "Audit policies":
					strType = "AUDITPOLICY";
					trlSpec += strType + "/QUEST_SCHEMA_PLACE_HOLDER/" + TrlParser.Encode(objectName.TrimEnd());
					break;
				case "Masks":
					strType = "MASK";
					trlSpec += strType + "/"
						+ TrlParser.Encode(objectSchema) + "/"
						+ TrlParser.Encode(objectName);
					break;
				case "RowPermissions":
					strType = "ROWPERMISSION";
					trlSpec += strType + "/"
						+ TrlParser.Encode(objectSchema) + "/"
						+ TrlParser.Encode(objectName);
					break;
				case "Auxiliary Table":
					strType = "AUXTABLE";
					trlSpec += strType + "/"
						+ TrlParser.Encode(objectSchema) + "/"
						+ TrlParser.Encode(objectName);
					break;
				case "Function":
				case "Procedure":
				case "Method":
					// Subroutines skip path building and the constraint post-processing. The type
					// name is upper-cased to PROCEDURE, FUNCTION or METHOD and passed with
					// specificName and version to SubroutineTrl.CreateTrl.
					return SubroutineTrl.CreateTrl(conn, objectTypeName.ToUpperInvariant(), objectSchema, specificName, objectName, null, version, null, null, null);
				case "Collection":
					// An empty schema becomes the placeholder so the path keeps its
					// TYPE/schema/name shape.
					if (String.IsNullOrEmpty(objectSchema))
					{
						objectSchema = Constants.PlaceHolder;
					}
					strType =  objectTypeName.Trim().ToUpperInvariant();
					trlSpec += strType + "/"
						+ TrlParser.Encode(objectSchema) + "/"
						+ TrlParser.Encode(objectName.TrimEnd());
					break;
				case "Package":
				case "Trigger Package":
					// Splits objectName at its first dot into package name and remainder. PKG.V1
					// gives PKG and V1. For PKG, dotIndex becomes 3, the pre-increment makes it 4,
					// which is not below 3, so the remainder stays empty. A leading dot counts as
					// no dot, so .X gives pkgName .X.
					int dotIndex = objectName.IndexOf('.');
					if (dotIndex <= 0)
						dotIndex = objectName.Length;
					string pkgName = objectName.Substring(0, dotIndex).TrimEnd();
					string consName = string.Empty;
					if (++dotIndex < objectName.Length)
						consName = objectName.Substring(dotIndex);
					string conToken = specificName;
					// When no token is passed in, it is looked up through PackageTrl.GetConToken
					// for this schema, package name and remainder.
					if (String.IsNullOrEmpty(conToken))
					{
						conToken = PackageTrl.GetConToken(conn, objectSchema, pkgName, consName);
					}
					strType = objectTypeName.Trim().ToUpperInvariant();
					trlSpec += strType + "/"
						+ TrlParser.Encode(objectSchema) + "/"
						+ TrlParser.Encode(pkgName) + "/" + TrlParser.Encode(conToken) + "/"
						+ TrlParser.Encode(consName);
					break;
				case "Plan":
					if (String.IsNullOrEmpty(objectSchema))
					{
						objectSchema = Constants.PlaceHolder;
					}
					strType =  objectTypeName.Trim().ToUpperInvariant();
					trlSpec += strType + "/"
						+ TrlParser.Encode(objectSchema) + "/"
						+ TrlParser.Encode(objectName);
					break;
				case "Foreign Key":
				case "Primary Key":
				case "Unique":
				case "Check":
					// The constraint path always uses the CONSTRAINT type and carries the kind as
					// a one-letter segment: F foreign key, P primary key, U unique, K check. A
					// foreign key path ends CONSTRAINT/schema/name/specific/F/version; a null
					// version is joined as an empty string and leaves a trailing slash.
					strType = String.Empty;
					string constraintType = String.Empty;
					switch (objectTypeName)
					{
						case "Foreign Key":
							constraintType = "F";
							strType = "KEYFOREIGN";
							break;
						case "Primary Key":
							constraintType = "P";
                            strType = "KEYPRIMARY";
							break;
						case "Unique":
							constraintType = "U";
                            strType = "KEYUNIQUE";
							break;
						case "Check":
							constraintType = "K";
							strType = "CHECK";
							break;
					}
					trlSpec += string.Join("/", new[] { "CONSTRAINT", TrlParser.Encode(objectSchema),
						TrlParser.Encode(objectName), TrlParser.Encode(specificName), constraintType.Trim().ToUpperInvariant(), version });
					break;
				case "Alias":
					// The one-letter last segment separates the three alias type names in the
					// path: T here, S for Sequence Alias and M for Module Alias. The Alias case
					// needs this extra segment to return an AliasTrl.
					strType = objectTypeName.Trim().ToUpperInvariant();
					trlSpec += strType + "/"
						+ TrlParser.Encode(objectSchema) + "/"
						+ TrlParser.Encode(objectName) + "/"
						+ 'T';
					break;
				case "Sequence Alias":
					strType = "ALIAS";
					trlSpec += strType + "/"
						+ TrlParser.Encode(objectSchema) + "/"
						+ TrlParser.Encode(objectName) + "/"
						+ 'S';
					break;
                case "Module Alias":
                    strType = "ALIAS";
                    trlSpec += strType + "/"
                        + TrlParser.Encode(objectSchema) + "/"
                        + TrlParser.Encode(objectName) + "/"
                        + 'M';
                    break;
				case "ARRAYTYPE":
				case "CURSORTYPE":
				case "ROWTYPE":
				case "ASSOCIATIVEARRAYTYPE":
				case "STRUCTUREDTYPE":
				case "DISTINCTTYPE":
					// These type names are used verbatim as the type segment, and the path ends
					// with a slash after the encoded name. The default branch also jumps here for
					// names starting with Distinct.
					trlSpec += objectTypeName + "/"
						+ TrlParser.Encode(objectSchema) + "/"
						+ TrlParser.Encode(objectName) + "/";
					break;
				case "Database":
					// Applies only when the application's current connection is LUW. The path uses
					// LuwDatabase, the placeholder schema and the database name of
					// Global.CurrentConnection rather than conn. Otherwise the default mapping
					// applies.
					if (Global.CurrentConnection.IsLuw())
					{
						strType = DB2ObjectTypeInfo.LuwDatabase;
						trlSpec += strType + "/"
							+ Constants.PlaceHolder + "/"
							+ Global.CurrentConnection.ConnectOptions.Database;
						break;
					}
					else goto default;
				case "Authority":
					strType = DB2ObjectTypeInfo.Authority;
					trlSpec += strType + "/"
						+ Constants.PlaceHolder + "/"
						+ TrlParser.Encode(objectName);
					break;
				default:
					// Maps display names to type names by prefix, and the first match wins. Index
					// Buffer is tested after Buffer, but a name starting with Index Buffer never
					// starts with Buffer, so the order is harmless. Names matching no prefix keep
					// their own text.
					if (objectTypeName.StartsWith("Tablespace"))
						objectTypeName = "Tablespace";
					else if (objectTypeName.StartsWith("Array"))
						objectTypeName = "ArrayType";
					else if (objectTypeName.StartsWith("Associative"))
						objectTypeName = "AssociativeArrayType";
					else if (objectTypeName.StartsWith("Cursor"))
						objectTypeName = "CursorType";
					else if (objectTypeName.StartsWith("Distinct"))
					{
						objectTypeName = "DISTINCTTYPE";
						goto case "ARRAYTYPE";
					}
					else if (objectTypeName.StartsWith("Global Var"))
						objectTypeName = "GlobalVariable";
					else if (objectTypeName.StartsWith("Structured"))
						objectTypeName = "StructuredType";
					else if (objectTypeName.StartsWith("Buffer"))
						objectTypeName = "Buffer";
					else if (objectTypeName.StartsWith("Index Buffer"))
						objectTypeName = "IndexBuffer";
					else if (objectTypeName.StartsWith("Row"))
						objectTypeName = "RowType";
					else if (objectTypeName.StartsWith("Storage"))
						objectTypeName = "StorageGroup";
					else if (objectTypeName == Quest.Toad.DB2.Common.GlobalString.CGTTable)
						objectTypeName = DB2ObjectTypeInfo.Cgttable;

					// A null or empty schema becomes the placeholder. On DB2 connections
					// tablespaces always get the placeholder, even when a schema was passed.
					if (objectSchema == null || objectSchema.Length == 0)
						objectSchema = Constants.PlaceHolder;
					// The type segment is the trimmed, upper-cased name, so StorageGroup becomes
					// STORAGEGROUP and a prefix match such as a Tablespace name becomes
					// TABLESPACE.
					strType = objectTypeName.Trim().ToUpperInvariant();
					if (objectTypeName == "Tablespace" && conn.Type == DB2ObjectTypeInfo.DB2)
						objectSchema = Constants.PlaceHolder;
					trlSpec += strType + "/"
						+ TrlParser.Encode(objectSchema) + "/"
						+ TrlParser.Encode(objectName);
					break;
			}

			// Resolves the built path through the string overload. A ConstraintTrl result is
			// labelled with the sub-folder matching the original display name; the label stays
			// empty for any other name.
			newTrl = ImplementTrl(trlSpec, conn);
			if (newTrl is ConstraintTrl)
			{
				string subFolder = string.Empty;
				switch (objectTypeName)
				{
					case "Primary Key":
						subFolder = "Primary Keys";
						break;
					case "Foreign Key":
						subFolder = "Foreign Keys";
						break;
					case "Unique":
						subFolder = "Unique Constraints";
						break;
					case "Check":
						subFolder = "Check Constraints";
						strType = DB2ObjectTypeInfo.Check;
						break;
				}
				(newTrl as ConstraintTrl).SubFolder = subFolder;
			}

			return newTrl;
		}
        public override bool DoesListContainSendableObjects(ITrl listTrl)
        {
            // Synonym and MQ table lists are sendable in addition to whatever the base scheme
            // allows.
            return (listTrl.Parser.Type == Trl.Synonym.SynonymListTrl.TYPE
                || listTrl.Parser.Type == Trl.MQTable.MQTableListTrl.TYPE
                || base.DoesListContainSendableObjects(listTrl));
        }

        public override bool IsObjectAbleToBeSent(Quest.Toad.Trl.ITrl trl)
        {
            // Compares the object's type segment against the same two list TYPE constants as
            // DoesListContainSendableObjects, then defers to the base scheme.
            return (trl.Parser.Type == Trl.Synonym.SynonymListTrl.TYPE
                || trl.Parser.Type == Trl.MQTable.MQTableListTrl.TYPE
                || base.IsObjectAbleToBeSent(trl));
        }
		public override string Quote(Quest.Toad.Db.IConnection conn,
		                             string name, bool objectName)
		{
            // Object names are double-quoted as identifiers and any other text is single-quoted as
            // a literal. Unquote below strips these same two quote styles.
            if (objectName)
            {
                return DB2TrlParser.DoubleQuote(name);
            }
            return DB2TrlParser.SingleQuote(name);
		}

		/// <summary>
		/// Returns a TRL instance.
		/// </summary>
		/// <param name="type">Object type.</param>
		/// <param name="dbName">Parent object's name.</param>
		/// <param name="objName">Object's name.</param>
		/// <param name="dbOwner">Parent object's owner.</param>
		/// <param name="objOwner">Object's owner name.</param>
		/// <param name="conn">Parent connection</param>
		public override ITrl ImplementTrl(string type,
			                              string dbName, string objName,
			                              string dbOwner, string objOwner,
			                              Quest.Toad.Db.IConnection conn)
		{
			// Normalises the STOREDPROC and UDF aliases first. Procedures are then found by
			// enumerating the schema's procedure list; every other type is built directly from
			// type, schema and name.
			if (type == "STOREDPROC")
				type = "PROCEDURE";
			else if (type == "UDF")
				type = "FUNCTION";
			if (type == "PROCEDURE")
			{
                // Builds the procedure-list path for schema dbName on top of the connection's type
                // TRL.
                var sub = new TrlParser(conn.TypeTrl)
                {
                    Type = type,
                    Schema = TrlUtil.RealObjectName(dbName)
                };
                var realParent = TrlScheme.CreateTrl(sub.Trl, conn) as SubroutineListTrl;
                if (realParent != null)
                {
                    objName = TrlUtil.RealObjectName(objName);

                    ITrl subRoutineTrl = null;

                    // this check loads caches so we might cause deadlock if we keep the scheme objects locked
                    foreach (SubroutineTrl st in realParent.GetTrls())
                    {
                        // Keeps the first active child whose name matches case-insensitively and
                        // disposes every other child, so only the returned TRL stays undisposed.
                        if (subRoutineTrl == null && 0 == string.Compare(objName, st.Parser.DatabaseObject, true) && st.Active)
                        {
                            subRoutineTrl = st;
                        }
                        else
                        {
                            st.Dispose();
                        }
                    }
                    // If nothing matched and caching is enabled, the list cache is invalidated and
                    // the children are scanned a second time, now accepting inactive matches too.
                    // With caching disabled the result of the first scan stands.
                    if ((subRoutineTrl == null) && !Quest.Toad.Cache.CacheSettings.Instance.DisableCaching)
                    {
                        realParent.InvalidateCache();

                        foreach (SubroutineTrl st in realParent.GetTrls())
                        {
                            if (subRoutineTrl == null && 0 == string.Compare(objName, st.Parser.DatabaseObject, true))
                            {
                                subRoutineTrl = st;
                            }
                            else
                            {
                                st.Dispose();
                            }
                        }
                    }
                    // The parent list is disposed in either outcome, and the result is null when
                    // no child matched. Null is also returned when the created TRL is not a
                    // SubroutineListTrl.
                    realParent.Dispose();
                    return subRoutineTrl;
                }
                else return null;
			}
			// For non-procedure types, the type, schema and object segments are set on a parser
			// built from the connection's type TRL, and the resulting path goes through
			// TrlScheme.CreateTrl.
			var parser = new TrlParser(conn.TypeTrl){
				Type = type,
				Schema = TrlUtil.RealObjectName(dbName),
                DatabaseObject = TrlUtil.RealObjectName(objName)
			};
			return TrlScheme.CreateTrl(parser.Trl, conn);
		}

        public override ITrl VersionControlConvertTrl(ITrl trl)
        {
            // Subroutine TRLs resolve themselves through ResolveCorrectTrl; all others use the
            // base conversion.
            var trl2 = trl as SubroutineTrl;
            if (trl2 != null)
                return trl2.ResolveCorrectTrl();
            return base.VersionControlConvertTrl(trl);
        }

		public override string GetObjectName(ITrl trl, ITrlScheme quotingSchema)
		{
            // Returns schema.name, quoting each part through quotingSchema whenever that scheme
            // reports it is needed. Subroutines use TrueName instead of the path's object segment,
            // and constraints always get both parts. With this scheme as quotingSchema, schema APP
            // and name emp give APP unchanged and emp passed through Quote, because the lowercase
            // name fails the uppercase test.
            SubroutineTrl subrTrl = trl as SubroutineTrl;
            if (subrTrl != null)
            {
                TrlParser parser = new TrlParser(trl);
                StringBuilder sb = new StringBuilder();
                if (quotingSchema.NeedsQuoteInSql(trl.Connection, parser.Schema))
                {
                    sb.Append(quotingSchema.Quote(trl.Connection, parser.Schema, true));
                }
                else
                {
                    sb.Append(parser.Schema);
                }
                sb.Append(".");
                string name = subrTrl.TrueName;
                if (quotingSchema.NeedsQuoteInSql(trl.Connection, name))
                {
                    sb.Append(quotingSchema.Quote(trl.Connection, name, true));
                }
                else
                {
                    sb.Append(name);
                }
                return sb.ToString();
            }
            if (trl is ConstraintTrl)
            {
                string[] parts = (new[]{trl.Parser.Schema, trl.Parser.DatabaseObject})
                    .Select(n => quotingSchema.NeedsQuoteInSql(trl.Connection, n) ?
                    quotingSchema.Quote(trl.Connection, n, true) : n).ToArray();
                return String.Join(".", parts);
            }
            ITrlType trlType = trl as ITrlType;
            string objectName = trl.Parser.DatabaseObject;
			if (quotingSchema.NeedsQuoteInSql(trl.Connection, objectName))
            {
                objectName = quotingSchema.Quote(trl.Connection, objectName, true);
            }
			string schemaName;
			// The name is quoted before this test, so a type outside any schema still returns a
			// quoted name.
			if (trlType != null && !trlType.InSchema)
				return objectName;
			schemaName = trl.Parser.Schema;
			if (quotingSchema.NeedsQuoteInSql(trl.Connection, schemaName))
                schemaName = quotingSchema.Quote(trl.Connection, schemaName, true);
			return schemaName + '.' + objectName;
		} // end GetObjectName(ITrl, ITrlScheme)

		public override string GetObjectNameUnquoted(ITrl trl)
		{
            // Builds the same dotted form without quoting. Subroutines use the trimmed schema and
            // the TRL's display name. For other TRLs, the type-level TRL is created from BaseTrl
            // plus the type segment only to learn whether that type lives in a schema.
            SubroutineTrl subrTrl = trl as SubroutineTrl;
            if (subrTrl != null)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(trl.Parser.Schema.Trim());
                sb.Append(".");
                string name = TrlExtensions.DisplayName(trl);
                sb.Append(name);
                return sb.ToString();
            }
            ITrl instTrl = TrlScheme.CreateTrl(trl.Parser.BaseTrl + "/" + trl.Parser.Type);
            ITrlType trlType = instTrl as ITrlType;
            if (trlType != null && !trlType.InSchema)
                return trl.Name;
            return trl.Parser.Schema + '.' + trl.Name;

		} // end GetObjectNameUnquoted(ITrl)

        public override string GetSpecificName(ITrl trl, ITrlScheme quotingSchema)
        {
            // Only subroutines have a specific name. They produce schema.SpecificName, quoted per
            // part as in GetObjectName, with the schema trimmed when left unquoted; every other
            // TRL yields null.
            SubroutineTrl subrTrl = trl as SubroutineTrl;
            if (subrTrl != null)
            {
                TrlParser parser = new TrlParser(trl);
                StringBuilder sb = new StringBuilder();
                if (quotingSchema.NeedsQuoteInSql(trl.Connection, parser.Schema))
                {
                    sb.Append(quotingSchema.Quote(trl.Connection, parser.Schema, true));
                }
                else
                {
                    sb.Append(parser.Schema.Trim());
                }
                sb.Append(".");
                string name = subrTrl.SpecificName;
                if (quotingSchema.NeedsQuoteInSql(trl.Connection, name))
                {
                    sb.Append(quotingSchema.Quote(trl.Connection, name, true));
                }
                else
                {
                    sb.Append(name);
                }
                return sb.ToString();
            }
            return null;
        }

		public override bool NeedsQuoteInSql(Quest.Toad.Db.IConnection conn, string name)
        {
            // Delegates with userText false, the strict form in which lowercase letters also force
            // quoting.
            return NeedsQuoteInSql(conn, name, false);
        }
        /// <summary>
        /// Figure out if name is reserved word
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="name"></param>
        /// <param name="userText">If name is user written text and could contains
        /// lowercase letters, and not needs to be quoted</param>
        /// <returns></returns>
        public override bool NeedsQuoteInSql(Quest.Toad.Db.IConnection conn, string name, bool userText)
        {
            // Null or empty names never need quoting.
            if (!String.IsNullOrEmpty(name))
            {
                // The reserved-word list is loaded once from the editor's lexical patterns for the
                // first connection that gets here, then reused for every later call whatever the
                // connection. An empty result leaves an empty but non-null list, so loading is not
                // repeated.
                if (reservedWords == null)
                {
                    reservedWords = new List<string>();
                    foreach (string s in Quest.Toad.Editor.EditorLanguages.GetLexicalPatterns(conn, "ReservedWordToken"))
                    {
                        reservedWords.Add(s);
                    }
                    // The list must be sorted with the same case-insensitive comparer that
                    // BinarySearch uses below, or the search gives wrong answers.
                    if (reservedWords.Count > 0)
                        reservedWords.Sort(System.StringComparer.InvariantCultureIgnoreCase);
                }
                // Reserved words always need quoting, whether or not userText is set.
                if (reservedWords.Count > 0 &&
                    reservedWords.BinarySearch(name, System.StringComparer.InvariantCultureIgnoreCase) >= 0)
                    return true;

                // Character scan that skips underscores: the first other character must be
                // uppercase and each later one uppercase or a digit, otherwise quoting is needed.
                // EMP_1 needs none; Emp, 1EMP and A-B all do; a name made only of underscores does
                // not. With userText true no character forces quoting, so only reserved words do.
                bool first = true;
                foreach (char c in name)
                {
                    if (c == '_')
                        continue;
                    if (first)
                    {
                        if (!Char.IsUpper(c) && !userText)
                            return true;
                        first = false;
                    }
                    else if (!Char.IsUpper(c) && !userText && !Char.IsDigit(c))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

		/// <summary>
		/// Gets a <see cref="Quest.Toad.CodeInsight.LanguageDialect"/> instance
		/// for this scheme.
		/// </summary>
		/// <param name="conn">
		/// A <see cref="Quest.Toad.Db.IConnection"/> instance
		/// representing the current active connection.
		/// </param>
		/// <returns>
		/// A <see cref="Quest.Toad.CodeInsight.LanguageDialect"/>
		/// instance for this scheme.
		/// </returns>
		public override Quest.Toad.CodeInsight.LanguageDialect CodeInsight(Quest.Toad.Db.IConnection conn)
		{
			// The custom DB2 template is probed on every call, but the documents are loaded only
			// while either field is null. On a load failure both fields are reset before the
			// exception is rethrown, so the next call starts over rather than keeping a
			// half-loaded pair.
			string customFile = Path.Combine(Global.ApplicationDirectory, "Templates\\Insight\\DB2.xml");
			bool customFileExists = File.Exists(customFile);
			if (doc == null || docDB2 == null)
			{
				try{
					doc = new XmlDocument();
					doc.Load(Path.Combine(Global.ApplicationDirectory, "Templates\\Insight\\Default.xml"));
					if (customFileExists)
					{
						docDB2 = new XmlDocument();
						docDB2.Load(customFile);
					}
				}
				catch{
					doc = null;
					docDB2 = null;
					throw;
				}
			}
			// A two-document dialect is built only when the custom file exists at the time of this
			// call; otherwise only the default document is passed.
			if (customFileExists)
				return new DB2LanguageDialect(doc, docDB2);
			return new DB2LanguageDialect(doc);
		}

		public override string Unquote(Quest.Toad.Db.IConnection conn,
		                               string name, bool objectName)
		{

	            // Object names lose their enclosing double quotes, and doubled inner quotes
	            // collapse, so "a""b" becomes a"b. Literals lose their enclosing single quotes,
	            // with '' becoming ' and a doubled backslash becoming one. Text not wrapped at
	            // both ends, or a lone quote character, comes back unchanged.
	            if (objectName)
	            {
	                if (name.Length > 1 && name.StartsWith("\"") && name.EndsWith("\""))
	                {
	                    return name.Substring(1, name.Length - 2).Replace("\"\"", "\"");
	                }
	                return name;
	            }
	            else
	            {
	                if (name.Length > 1 && name.StartsWith("'") && name.EndsWith("'"))
	                {
	                    return name.Substring(1, name.Length - 2).Replace("''", "'").Replace(@"\\", @"\");
	                }
	                return name;
	            }
		}

        public override string SchemaLabel
        {
            // The label comes from the localized string table under the key Schema.
            get { return Global.GetString("Schema"); }
        }
        public override string ResolveTrlName(Quest.Toad.Db.IConnection conn, Quest.Toad.Db.ToadObjectType type)
        {
            // Maps generic object kinds to DB2 type segments; kinds without a DB2 counterpart here
            // return null.
            switch (type)
            {
                case Quest.Toad.Db.ToadObjectType.Table:
                    return DB2ObjectTypeInfo.Table;
                case Quest.Toad.Db.ToadObjectType.View:
                    return DB2ObjectTypeInfo.View;
                case Quest.Toad.Db.ToadObjectType.Alias:
                    return DB2ObjectTypeInfo.Alias;
                case Quest.Toad.Db.ToadObjectType.Procedure:
                    return DB2ObjectTypeInfo.Procedure;
                case Quest.Toad.Db.ToadObjectType.Function:
                    return DB2ObjectTypeInfo.Function;
                case Quest.Toad.Db.ToadObjectType.User:
                    return DB2ObjectTypeInfo.User;
                case Quest.Toad.Db.ToadObjectType.Database:
                    return DB2ObjectTypeInfo.Database;
                case Quest.Toad.Db.ToadObjectType.Trigger:
                    return DB2ObjectTypeInfo.Trigger;
                case Quest.Toad.Db.ToadObjectType.Index:
                    return DB2ObjectTypeInfo.Index;
                case Quest.Toad.Db.ToadObjectType.Nickname:
                    return DB2ObjectTypeInfo.Nickname;
                case Quest.Toad.Db.ToadObjectType.Schema:
                    return DB2ObjectTypeInfo.Schema;
                case Quest.Toad.Db.ToadObjectType.Synonym:
                    return DB2ObjectTypeInfo.Synonym;
                case Quest.Toad.Db.ToadObjectType.Clone:
                    return DB2ObjectTypeInfo.CloneTable;
                default:
                    return null;
            }
        }

        public override string ResolveDisplayName(Quest.Toad.Db.IConnection conn, string type)
        {
            // Maps a type segment to its localized display name. StoredProc and Procedure share
            // one name, SERVICECLASSES is matched as a literal, and any unlisted type is returned
            // unchanged.
            switch (type)
            {
                case DB2ObjectTypeInfo.Alias:
                    return GlobalString.Alias;
                case DB2ObjectTypeInfo.Histogram:
                    return GlobalString.Histogram;
                case "SERVICECLASSES":
                    return GlobalString.ServiceClasses;
                case DB2ObjectTypeInfo.AuxTable:
                    return GlobalString.AuxTable;
                case DB2ObjectTypeInfo.Buffer:
                    return GlobalString.BufferPool;
                case DB2ObjectTypeInfo.Collection:
                    return GlobalString.Collection;
                case DB2ObjectTypeInfo.Database:
                    return GlobalString.Database;
                case DB2ObjectTypeInfo.DBPartitionGroup:
                    return GlobalString.PartitionGroup;
                case DB2ObjectTypeInfo.ArrayType:
                    return GlobalString.ArrayType;
                case DB2ObjectTypeInfo.AssociativeArrayType:
                    return GlobalString.AssociativeArrayTypes;
                case DB2ObjectTypeInfo.DistinctType:
                    return GlobalString.DistinctType;
                case DB2ObjectTypeInfo.Function:
                    return GlobalString.Function;
                case DB2ObjectTypeInfo.Group:
                    return GlobalString.Group;
                case DB2ObjectTypeInfo.Index:
                    return GlobalString.Index;
                case DB2ObjectTypeInfo.Method:
                    return GlobalString.Method;
                case DB2ObjectTypeInfo.MQTable:
                    return GlobalString.MQTable;
                case DB2ObjectTypeInfo.Nickname:
                    return GlobalString.Nickname;
                case DB2ObjectTypeInfo.Package:
                    return GlobalString.Package;
                case DB2ObjectTypeInfo.Plan:
                    return GlobalString.Plan;
                case DB2ObjectTypeInfo.StoredProc:
                case DB2ObjectTypeInfo.Procedure:
                    return GlobalString.Procedure;
                case DB2ObjectTypeInfo.Role:
                    return GlobalString.Role;
                case DB2ObjectTypeInfo.Schema:
                    return GlobalString.Schema;
                case DB2ObjectTypeInfo.Sequence:
                    return GlobalString.Sequence;
                case DB2ObjectTypeInfo.Storagegroup:
                    return GlobalString.StorageGroup;
                case DB2ObjectTypeInfo.StructuredType:
                    return GlobalString.StructuredType;
                case DB2ObjectTypeInfo.Synonym:
                    return GlobalString.Synonym;
                case DB2ObjectTypeInfo.Table:
                    return GlobalString.Table;
                case DB2ObjectTypeInfo.Tablespace:
                    return GlobalString.TableSpace;
                case DB2ObjectTypeInfo.Trigger:
                    return GlobalString.Trigger;
                case DB2ObjectTypeInfo.User:
                    return GlobalString.User;
                case DB2ObjectTypeInfo.View:
                    return GlobalString.View;
                case DB2ObjectTypeInfo.Wrapper:
                    return GlobalString.Wrapper;
                case DB2ObjectTypeInfo.Server:
                    return GlobalString.Server;
                case DB2ObjectTypeInfo.CursorType:
                    return GlobalString.CursorType;
                case DB2ObjectTypeInfo.RowType:
                    return GlobalString.RowType;
                case DB2ObjectTypeInfo.GlobalVariable:
                    return GlobalString.GlobalVariable;
                default:
                    return type;
            }
        }
        public override string GetSpotlightConnectString(Toad.Db.Connection connection)
        {
            // A null connection gives null. Otherwise instance and database name are taken by
            // DBParametersCollection from the connection's database string. The result is a
            // comma-separated list of quoted key=value pairs holding database name, user and
            // decrypted password, then the instance pair when one is known, then a minimum-version
            // switch.
            string connectString = null;
            DB2ConnectMediator mediator = null;
            if (connection != null)
            {
                mediator = connection.ConnectOptions as DB2ConnectMediator;
                var db2Connection = connection as DB2ToadConnection;
                string instance = DBParametersCollection.getInstance(db2Connection.Database);

                // When no instance is found and the connect options name the host LOCAL, LOCAL is
                // used as the instance.
                if (string.IsNullOrEmpty(instance) && mediator.HostName == "LOCAL")
                    instance = "LOCAL";
                string dbName = DBParametersCollection.getDatabaseName(db2Connection.Database);

                connectString = string.Format("\"UDB Database\"=\"{0}\"," + // database
                    "\"UDB Auto Monitor Nodes\"=\"false\"" + ","
                    + "\"UDB NODE\"=\"Global\"" + ","
                    + "\"UDB User\"=\"{1}\"" + ","
                    + "\"UDB PASSWORD\"=\"{2}\""
                    , dbName, mediator.UserName, Encryption.Decrypt(mediator.Password)); // credentials
                if (!string.IsNullOrEmpty(instance))
                    connectString += string.Format(",\"UDB Instance\"=\"{0}\"", instance);  // instance

                connectString += " /minversion:6.0.0.0";
            }
            return connectString;
        }

        public override bool IsSpotlightOldInstalled()
        {
            // The launcher runs only on the first call; it writes lines to a list file in the
            // application data folder. Those lines are read into the static list, and the file is
            // deleted even if reading fails. The list is created before launching, so if Launch
            // throws or no file appears, the empty list stays cached and later calls return false
            // without relaunching.
            bool installed = false;
            string spotlightHome = Path.Combine(Application.StartupPath, @"Plugins\Core\Spotlight");
            if (installedSpotlights == null)
            {
                installedSpotlights = new List<string>();
                string listFile = Path.Combine(Global.ApplicationDataDirectory,
                        "installedSpotlights.txt");

                Launch(Path.Combine(spotlightHome, "SpotlightLauncher.exe"),
                       string.Format("/list:\"{0}\"", listFile), true);

                if (File.Exists(listFile))
                {
                    try
                    {
                        installedSpotlights.AddRange(File.ReadAllLines(listFile));
                    }
                    finally
                    {
                        File.Delete(listFile);
                    }
                }
            }
            // An empty product id counts as not installed.
            if(!String.IsNullOrEmpty(SpotlightProductId))
                installed = installedSpotlights.Contains(SpotlightProductId);
            return installed;
        }

        public override string[] GetSpotlightInstallations()
        {
            // This scheme reports no installations and returns null.
            return null;
        }
        /// <summary>
        /// Starts the command with the given arguments, optionally blocking until it exits. A
        /// Win32Exception from Process.Start, such as when the executable cannot be started, is
        /// rethrown as ArgumentException with a localized message naming the command, its arguments
        /// and the cause.
        /// </summary>
        private static void Launch(string commandFullSpec, string arguments, bool waitForExit)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo(commandFullSpec, arguments);
            try
            {
                Process process = Process.Start(startInfo);
                if (waitForExit)
                {
                    process.WaitForExit();
                }
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                var msg = Global.GetString("Could not invoke \"{0} - {1}\".\r\n{2}", commandFullSpec, arguments, ex.Message);
                throw new System.ArgumentException(msg);
            }
        }

        /// <summary>
        /// Fixed id that IsSpotlightOldInstalled looks for among the lines of the launcher's list
        /// file.
        /// </summary>
        public override string SpotlightProductId
        {
            get { return "SoUDB"; }
        }
        public override string SpotlightUrl
        {
            get { return "toad://db2spotlight/"; }
        }
    }
}
