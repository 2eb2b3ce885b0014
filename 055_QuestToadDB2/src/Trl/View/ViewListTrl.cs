/*
 * Lists DB2 views as a browsable collection, either within the one schema parsed from the locator
 * or across all schemas when none is given. Init registers the catalog queries by connection type
 * and version. The constructor picks the schema-scoped or the all-schema query, and CreateTrl
 * turns each result row into a child ViewTrl. As rows load, ProcessNewRow rewrites single-letter
 * catalog codes into readable text, using a column-position map built from the first row and kept
 * for the life of the instance. Connection.Type decides the filter class, the extra-column
 * captions and which code tables apply.
 */
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Filter;
using Quest.Toad.Db;
using Quest.Toad.Filter;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
using System.Collections.Generic;
using System.Data;
namespace Quest.Toad.DB2.Trl.View
{
	public sealed class ViewListTrl : DB2FilteredSqlTrl, ITrlImages, ITrlListSource, ITrlHelpTopic, ITrlHasColumnList, ITrlTypeExtended, ITrlType, ITrlExtraColumnsAvailable
	{
		/// <summary>
		/// Picks the filter description class by platform: z/OS and LUW each get their own, and any
		/// other connection type falls back to the base class's choice.
		/// </summary>
		public override Type FilterInfoType
		{
			get
			{
				if (this.Connection.Type == "DB2ZOS")
				{
					return typeof(ViewFilterInfo);
				}
				if (this.Connection.Type == "DB2")
				{
					return typeof(ViewFilterInfoLUW);
				}
				return base.FilterInfoType;
			}
		}
		/// <summary>
		/// With a schema in the locator, the schema-scoped query gets that schema as its single
		/// positional parameter and the description names it. Otherwise the all-schema query runs
		/// with no parameters. ListAllViewsSql is assigned only in Init, so Init must run before an
		/// all-schema list is built.
		/// </summary>
		public ViewListTrl(string trl, TrlParser parser, IConnection conn) : base(trl, conn)
		{
			if (base.Parser.Schema != null)
			{
				this.Parameters = new object[]
				{
					parser.Schema
				};
				base.Sql = CommonSql.ListViews;
				this.Description = Global.GetString("{0} {1}", new object[]
				{
					GlobalString.Views,
					parser.Schema
				});
				return;
			}
			base.Sql = ViewListTrl.ListAllViewsSql;
			this.Description = GlobalString.Views;
		}
		public ViewListTrl(string trl, IConnection conn) : this(trl, new TrlParser(trl), conn)
		{
		}
		/// <summary>
		/// Registers each query text under a connection type and a version string; LUW texts read
		/// syscat and z/OS texts read sysibm. The two z/OS variants of each query differ only in
		/// that the 8.1 text also restricts to dbid = 0. The all-schema texts drop the schema
		/// parameter and sort by schema before name.
		/// </summary>
		public static void Init()
		{
			// The single ? is the schema bound in the constructor, and Type V and W keep both
			// ordinary and typed views.
			CommonSql.ListViews.Add("select {{Count(Start)}} TabName as Name, TabSchema,  v.Definer, ViewCheck, ReadOnly,  Valid, Qualifier, Func_Path, Create_Time as Created,  Remarks, Type {{Count(End)}} from syscat.tables t, syscat.views v where TabSchema = ?  {{Filter}}  and Type in ('V', 'W')  and ViewName = TabName and ViewSchema = TabSchema {{Count(Start)}} ORDER BY TABNAME {{Count(End)}} for fetch only with UR", "DB2", "8.1");
			// Seqno 0 or 1 limits which sysviews rows join, and the Status case turns R into
			// Invalid and anything else into Yes, which CreateTrl reads later.
			CommonSql.ListViews.Add("select {{Count(Start)}} v.Name as ViewName, sysibm.rtrim(v.Creator) as ViewSchema,  t.CreatedBy as Definer, Check as ViewCheck,  (case (Status) when 'R' then 'Invalid' else 'Yes' end) as Valid,  PathSchemas, CreatedTS, Remarks, t.Type  {{Count(End)}} from sysibm.sysviews v, sysibm.systables t where v.Creator = ? and  dbid = 0 and t.Type = 'V'  and v.Name = t.Name and v.Creator = t.Creator  and v.Seqno IN (0, 1)  {{Filter}} {{Count(Start)}} ORDER BY v.NAME {{Count(End)}}  for fetch only with UR", "DB2ZOS", "8.1");
			CommonSql.ListViews.Add("select {{Count(Start)}} v.Name as ViewName, sysibm.rtrim(v.Creator) as ViewSchema,  t.CreatedBy as Definer, Check as ViewCheck,  (case (Status) when 'R' then 'Invalid' else 'Yes' end) as Valid,  PathSchemas, CreatedTS, Remarks, t.Type  {{Count(End)}} from sysibm.sysviews v, sysibm.systables t where v.Creator = ? and  t.Type = 'V'  and v.Name = t.Name and v.Creator = t.Creator  and v.Seqno IN (0, 1)  {{Filter}} {{Count(Start)}} ORDER BY v.NAME {{Count(End)}}  for fetch only with UR", "DB2ZOS", "9.1");
			ViewListTrl.ListAllViewsSql = new Sql(typeof(ViewListTrl), "ListAllViews", "List all views in the server instance");
			ViewListTrl.ListAllViewsSql.Add("select {{Count(Start)}} TabName as Name, TabSchema,  v.Definer, ViewCheck, ReadOnly,  Valid, Qualifier, Func_Path, Create_Time as Created,  Remarks, Type {{Count(End)}} from syscat.tables t, syscat.views v where Type in ('V', 'W')  and ViewName = TabName and ViewSchema = TabSchema  {{Filter}} {{Count(Start)}} ORDER BY TabSchema, TABNAME {{Count(End)}} for fetch only with UR", "DB2", "8.1");
			ViewListTrl.ListAllViewsSql.Add("select {{Count(Start)}} v.Name as ViewName, sysibm.rtrim(v.Creator) as ViewSchema,  t.CreatedBy as Definer, Check as ViewCheck,  (case (Status) when 'R' then 'Invalid' else 'Yes' end) as Valid,  PathSchemas, CreatedTS, Remarks, t.Type  {{Count(End)}} from sysibm.sysviews v, sysibm.systables t where dbid = 0 and t.Type = 'V'  and v.Name = t.Name and v.Creator = t.Creator  and v.Seqno IN (0, 1)  {{Filter}} {{Count(Start)}} ORDER BY v.Creator, v.NAME {{Count(End)}}  for fetch only with UR", "DB2ZOS", "8.1");
			ViewListTrl.ListAllViewsSql.Add("select {{Count(Start)}} v.Name as ViewName, sysibm.rtrim(v.Creator) as ViewSchema,  t.CreatedBy as Definer, Check as ViewCheck,  (case (Status) when 'R' then 'Invalid' else 'Yes' end) as Valid,  PathSchemas, CreatedTS, Remarks, t.Type  {{Count(End)}} from sysibm.sysviews v, sysibm.systables t where t.Type = 'V'  and v.Name = t.Name and v.Creator = t.Creator  and v.Seqno IN (0, 1)  {{Filter}} {{Count(Start)}} ORDER BY v.Creator, v.NAME {{Count(End)}}  for fetch only with UR", "DB2ZOS", "9.1");
		}
		/// <summary>
		/// Builds the child locator from the name in column 0, with trailing white space trimmed.
		/// When listing all schemas, the schema in column 1 is inserted first and the child is told
		/// to show its schema. For example, Location L with the row ('V1  ', 'S1') gives L/S1/V1
		/// with no parsed schema and L/V1 otherwise.
		/// </summary>
		protected override ITrl CreateTrl(FastRow row)
		{
			string uri;
			if (base.Parser.Schema == null)
			{
				uri = this.Location + "/" + TrlParser.Encode(row[1].ToString().TrimEnd(new char[0])) + "/" + TrlParser.Encode(row[0].ToString().TrimEnd(new char[0]));
			}
			else
			{
				uri = this.Location + "/" + TrlParser.Encode(row[0].ToString().TrimEnd(new char[0]));
			}
			ViewTrl viewTrl = new ViewTrl(uri, this.Connection);
			if (base.Parser.Schema == null)
			{
				viewTrl.ShowSchema = true;
			}
			// Code V maps to the plain view caption and W to the typed-view caption; any other
			// code is shown as it stands.
			string typeCode = row["TYPE"].ToString();
			if (typeCode == "V")
			{
				viewTrl.Type = GlobalString.View;
			}
			else if (typeCode == "W")
			{
				viewTrl.Type = GlobalString.TypedView;
			}
			else
			{
				viewTrl.Type = row["TYPE"].ToString();
			}
			// The VALID column may hold the raw N or X, the rewritten text for X, or the z/OS
			// Invalid text; any of these marks a view invalid.
			string valid = row["VALID"].ToString().TrimEnd(new char[0]);
			if (valid == "N" || valid == "X" || valid == GlobalString.No || valid == "Invalid")
			{
				viewTrl.Invalid = true;
			}
			return viewTrl;
		}
		public override string Name
		{
			get
			{
				return GlobalString.Views;
			}
		}
		protected override object EncapsulateData(object data)
		{
			return new FilterLiveCache(this, data);
		}
		/// <summary>
		/// Same image index as the view overview page.
		/// </summary>
		public int ImageIndex
		{
			get
			{
				return 115;
			}
		}
		public int SelectedImageIndex
		{
			get
			{
				return this.ImageIndex;
			}
		}
		public int StateImageIndex
		{
			get
			{
				return -1;
			}
		}
		public bool Sources
		{
			get
			{
				return true;
			}
		}
		public string Caption
		{
			get
			{
				return this.Name;
			}
		}
		public string DeeperTrlLocation
		{
			get
			{
				return null;
			}
		}
		public string HelpTopic
		{
			get
			{
				return "148";
			}
		}
		public string HelpFile
		{
			get
			{
				return "TS90.chm";
			}
		}
		public bool HasColumnList
		{
			get
			{
				return true;
			}
		}
		public bool AvailableInSchema(string schema)
		{
			return true;
		}
		public bool SupportsAllSchemas
		{
			get
			{
				return true;
			}
		}
		public bool SupportsColumnCategories
		{
			get
			{
				return false;
			}
		}
		public bool InSchema
		{
			get
			{
				return true;
			}
		}
		public string ParentDescription
		{
			get
			{
				return null;
			}
		}
		public string SubFolder
		{
			get
			{
				return null;
			}
		}
		/// <summary>
		/// Keys 1 to 9 on LUW and 1 to 7 on z/OS match the positions of the select-list columns
		/// after the name. For example, LUW key 4 is ReadOnly, while z/OS has no ReadOnly column,
		/// so its key 4 is Valid. Any other connection type gets an empty list.
		/// </summary>
		public List<TrlExtraColumn> ExtraColumnsAvailable
		{
			get
			{
				List<TrlExtraColumn> extraColumns = new List<TrlExtraColumn>();
				if (this.Connection.Type == "DB2")
				{
					extraColumns.Add(new SimpleExtraColumn(DB2Captions.Schema, "1", false));
					extraColumns.Add(new SimpleExtraColumn(DB2Captions.Definer, "2", false));
					extraColumns.Add(new SimpleExtraColumn(Global.GetString("Check Option"), "3", false));
					extraColumns.Add(new SimpleExtraColumn(Global.GetString("Read Only"), "4", false));
					extraColumns.Add(new SimpleExtraColumn(DB2Captions.Valid, "5", false));
					extraColumns.Add(new SimpleExtraColumn(DB2Captions.Qualifier, "6", false));
					extraColumns.Add(new SimpleExtraColumn(DB2Captions.FunctionPath, "7", false));
					extraColumns.Add(new SimpleExtraColumn(DB2Captions.Created, "8", false));
					extraColumns.Add(new SimpleExtraColumn(DB2Captions.Remarks, "9", false));
				}
				else if (this.Connection.Type == "DB2ZOS")
				{
					extraColumns.Add(new SimpleExtraColumn(DB2Captions.Schema, "1", false));
					extraColumns.Add(new SimpleExtraColumn(DB2Captions.Definer, "2", false));
					extraColumns.Add(new SimpleExtraColumn(Global.GetString("Check Option"), "3", false));
					extraColumns.Add(new SimpleExtraColumn(DB2Captions.Valid, "4", false));
					extraColumns.Add(new SimpleExtraColumn(Global.GetString("Path Schemas"), "5", false));
					extraColumns.Add(new SimpleExtraColumn(DB2Captions.Created, "6", false));
					extraColumns.Add(new SimpleExtraColumn(DB2Captions.Remarks, "7", false));
				}
				return extraColumns;
			}
		}
		/// <summary>
		/// Only full row fetches get the code rewrite; count-only adapters are returned without the
		/// handler.
		/// </summary>
		protected override ToadDataAdapter CreateAdapter(IDbConnection connection, FilterInfo filterInfo, bool countOnly)
		{
			ToadDataAdapter toadDataAdapter = base.CreateAdapter(connection, filterInfo, countOnly);
			if (!countOnly)
			{
				toadDataAdapter.PrePostProcess += new ToadDataAdapter.PrePostProcessHandler(this.ProcessNewRow);
			}
			return toadDataAdapter;
		}
		/// <summary>
		/// Runs once per fetched row. On the first call it records where VIEWCHECK sits, and on LUW
		/// also READONLY and VALID. Columns missing from the table stay out of the map and are
		/// skipped afterwards. The map lives on the instance, so later fills reuse the positions
		/// found in the first table.
		/// </summary>
		private void ProcessNewRow(object sender, ToadDataAdapter.PrePostProcessArgs args)
		{
			object[] data = args.Data;
			if (this.rowReplace == null)
			{
				this.rowReplace = new Dictionary<string, int>();
				FastTable table = args.Table;
				int columnIndex;
				if ((columnIndex = table.Columns.IndexOf("VIEWCHECK")) >= 0)
				{
					this.rowReplace.Add("VIEWCHECK", columnIndex);
				}
				if (this.Connection.Type == "DB2")
				{
					if ((columnIndex = table.Columns.IndexOf("READONLY")) >= 0)
					{
						this.rowReplace.Add("READONLY", columnIndex);
					}
					if ((columnIndex = table.Columns.IndexOf("VALID")) >= 0)
					{
						this.rowReplace.Add("VALID", columnIndex);
					}
				}
			}
			// z/OS rows only have the check option rewritten, because the z/OS query already turns
			// Status into text.
			if (this.Connection.Type == "DB2ZOS")
			{
				int columnIndex;
				if (this.rowReplace.TryGetValue("VIEWCHECK", out columnIndex))
				{
					// Codes match substitutions by position, so the z/OS codes C, Y and N become
					// the cascaded, local and no check option texts.
					data[columnIndex] = DBUtil.ReplaceColumnValue(data[columnIndex].ToString().TrimEnd(new char[0]), ViewListTrl.ZOS_CheckValues, ViewListTrl.DB2_CheckSubst);
					return;
				}
			}
			else
			{
				int columnIndex;
				if (this.rowReplace.TryGetValue("VIEWCHECK", out columnIndex))
				{
					// LUW uses L rather than Y for a local check option; for example, L becomes
					// the local check option text.
					data[columnIndex] = DBUtil.ReplaceColumnValue(data[columnIndex].ToString().TrimEnd(new char[0]), ViewListTrl.LUW_CheckValues, ViewListTrl.DB2_CheckSubst);
				}
				if (this.rowReplace.TryGetValue("READONLY", out columnIndex))
				{
					data[columnIndex] = DBUtil.ReplaceColumnValue(data[columnIndex].ToString().TrimEnd(new char[0]), ViewListTrl.YesNoValues, ViewListTrl.YesNoSubst);
				}
				if (this.rowReplace.TryGetValue("VALID", out columnIndex))
				{
					// VALID Y becomes Yes and X becomes No, which is why CreateTrl also treats the
					// No text as invalid.
					data[columnIndex] = DBUtil.ReplaceColumnValue(data[columnIndex].ToString().TrimEnd(new char[0]), ViewListTrl.LUW_ValidValues, ViewListTrl.YesNoSubst);
				}
			}
		}
		/// <summary>
		/// Each code array is parallel to its substitution array: entry i of the codes maps to
		/// entry i of the substitutions.
		/// </summary>
		private static readonly string[] YesNoValues = new string[]
		{
			"Y",
			"N"
		};
		private static readonly string[] YesNoSubst = new string[]
		{
			GlobalString.Yes,
			GlobalString.No
		};
		private static readonly string[] ZOS_CheckValues = new string[]
		{
			"C",
			"Y",
			"N"
		};
		private static readonly string[] LUW_CheckValues = new string[]
		{
			"C",
			"L",
			"N"
		};
		/// <summary>
		/// Shared by both platforms, so its order must follow both ZOS_CheckValues and
		/// LUW_CheckValues.
		/// </summary>
		private static readonly string[] DB2_CheckSubst = new string[]
		{
			Global.GetString("Cascaded check option"),
			Global.GetString("Local check option"),
			Global.GetString("No check option")
		};
		/// <summary>
		/// Only two entries, so VALID maps onto YesNoSubst: Y to Yes and X to No.
		/// </summary>
		private static readonly string[] LUW_ValidValues = new string[]
		{
			"Y",
			"X"
		};
		private static Sql ListAllViewsSql;
		/// <summary>
		/// Maps a column name to its index in the fetched table; it is null until the first row is
		/// processed.
		/// </summary>
		private Dictionary<string, int> rowReplace;
	}
}
