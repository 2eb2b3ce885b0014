/*
 * Lists bound plans from SYSIBM.SYSPLAN with filter support and turns each row into a PlanTrl.
 * Init builds the static query, which each constructor then assigns, so Init must run first. Every
 * non-count adapter is hooked to ProcessNewRow, which rewrites coded catalog columns into
 * localized text using parallel value and substitute arrays. CreateTrl reads the plan name,
 * creator, explain flag and remarks from a row and builds the child node. Column positions are
 * looked up once per instance and cached, on the assumption that every row comes from the same
 * layout.
 */
using System;
using System.Data;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Db;
using Quest.Toad.Cache;
using Quest.Toad.Exceptions;
using Quest.Toad.Filter;
using Quest.FastData;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Filter;

namespace Quest.Toad.DB2.Trl.Plan
{
	public sealed class PlanListTrl : DB2FilteredSqlTrl, ITrlType, ITrlImages, ITrlExtraColumnsAvailable, ITrlHelpTopic
	{
		private static Sql sqlPlans = null;
		private readonly int imageIndex;

		public static void Init()
		{
			// The constructors copy this field, so a PlanListTrl built before Init gets a null
			// Sql.
			sqlPlans = new Sql(typeof(PlanListTrl), "ShowPlans", "Bound plans", strPlans_ZOS,
				"DB2ZOS", "8.1");
		}

		public PlanListTrl(string trl, TrlParser parser, IConnection conn) : base(trl, conn)
		{
			Sql = sqlPlans;
			Description = GlobalString.Plans;
			imageIndex = 102;
		}	 

		public PlanListTrl(string trl, IConnection conn) : this(trl, new TrlParser(trl), conn)
		{}

		public override string Name
		{
			get {return GlobalString.Plans;}
		}

		/// <summary>
		/// Wraps fetched data in a FilterLiveCache owned by this list.
		/// </summary>
		protected override Object EncapsulateData(Object data)
		{
			return new FilterLiveCache(this, data);
		}

		/// <summary>
		/// These stay at -1 until the first CreateTrl call looks them up by column name.
		/// </summary>
		private int creatorIndex = -1;
		private int explainIndex = -1;
		private int remarksIndex = -1;

		protected override ITrl CreateTrl(FastRow row)
		{
			if (creatorIndex < 0)
				creatorIndex = row.Table.Columns.IndexOf("CREATOR");
			if (explainIndex < 0)
				explainIndex = row.Table.Columns.IndexOf("EXPLAN");
			if (remarksIndex < 0)
				remarksIndex = row.Table.Columns.IndexOf("REMARKS");

			TrlParser parser = new TrlParser(this);

			parser.Schema        = "QUEST_SCHEMA_PLACE_HOLDER";
			// Column 0 is NAME because the select lists it first. Trailing blanks are trimmed
			// before it becomes part of the trl string.
			parser.DatabaseObject = row[0].ToString().TrimEnd();
			PlanTrl planTrl = new PlanTrl(parser.ToString(), row[remarksIndex].ToString(), Connection);
			planTrl.Owner = row[creatorIndex].ToString();
			// EXPLAN may already have been replaced with the localized Yes text by ProcessNewRow,
			// so both the raw code and that text are accepted.
			string explain = row[explainIndex].ToString();
			planTrl.Explain = explain.TrimEnd() == "Y" || explain == GlobalString.Yes;

			return planTrl;
		}

		bool ITrlType.InSchema
		{
			get {return false;}
		}

		string ITrlType.ParentDescription
		{
			get {return null;}
		}

		public string SubFolder
		{
			get { return null; }
		}

		/// <summary>
		/// Each Values array is ordered to match its Subst array entry for entry. For example,
		/// ISOLATION 'S' is index 1 of IsoValues and lines up with "Cursor stability".
		/// </summary>
		private static readonly string[] YesNoValues    = {"Y", "N"};
		private static readonly string[] YesNoSubst     = {GlobalString.Yes, GlobalString.No};
		/// <summary>
		/// The select's CASE already turns VALID 'Y' and 'N' into "Yes" and "No", so only codes
		/// such as 'A' and 'H' can still match here.
		/// </summary>
		private static readonly string[] ValidValues    = {"A", "H", "Y", "N"};
		private static readonly string[] ValidSubst     = {
				Global.GetString("Yes (Altered)"),
				Global.GetString("No (Altered)"),
				GlobalString.Yes,
				GlobalString.No
		};
		/// <summary>
		/// OPERATIVE shares the Y/N codes, but an inoperative plan is shown with the extra hint
		/// about BIND or REBIND.
		/// </summary>
		private static readonly string[] OperSubst      = {GlobalString.Yes, Global.GetString("No (BIND or REBIND required)")};
		private static readonly string[] ValidateValues = {"B", "R"};
		private static readonly string[] ValidateSubst  = {Global.GetString("At bind time"), Global.GetString("At run time")};
		/// <summary>
		/// The empty entry matches a blank column once ProcessNewRow has trimmed it. For example, "
		/// " becomes "" and maps to "Not specified".
		/// </summary>
		private static readonly string[] IsoValues      = {"R", "S", "T", "U", ""};
		private static readonly string[] IsoSubst       = {
				Global.GetString("Repeatable read"),
				Global.GetString("Cursor stability"),
				Global.GetString("Read stability"),
				Global.GetString("Uncommitted read"),
				Global.GetString("Not specified")
		};
		private static readonly string[] ReleaseValues  = {"C", "D", ""};
		private static readonly string[] ReleaseSubst   = {
				Global.GetString("At commit"),
				Global.GetString("At deallocate"),
				Global.GetString("Not specified")
		};
		private static readonly string[] DBProtValues   = {"D", "P"};
		private static readonly string[] DBProtSubst    = {"DRDA", Global.GetString("DB2 private protocol")};
		/// <summary>
		/// A blank RELBOUND lines up with the last substitute, "Bound prior to DB2 Version 7".
		/// </summary>
		private static readonly string[] RelboundValues = {"K", "L", "M", ""};
		private static readonly string[] RelboundSubst  = {
				Global.GetString("Bound on DB2 Version 7"),
				Global.GetString("Bound on DB2 Version 8"),
				Global.GetString("Bound on DB2 Version 9"),
				Global.GetString("Bound prior to DB2 Version 7")
		};
		private static readonly string[] RequiredValues = {"N", "Y", "H", "I", "J", "K", "L", "M"};
		private static readonly string[] RequiredSubst  = {
				GlobalString.No,
				GlobalString.Yes,
				Global.GetString("H (DB2 Version 4 dependent)"),
				Global.GetString("I (DB2 Version 6 dependent)"),
				Global.GetString("J (DB2 Version 6 dependent)"),
				Global.GetString("K (DB2 Version 7 dependent)"),
				Global.GetString("L (DB2 Version 8 dependent)"),
				Global.GetString("M (DB2 Version 9 dependent)")
		};

		/// <summary>
		/// Maps column name to column index for the translated columns that exist in the result. It
		/// is built from the first row only, and any column that is absent is simply skipped later.
		/// </summary>
		private System.Collections.Generic.Dictionary<String, int> rowReplace = null;
		/// <summary>
		/// Count-only adapters get no hook, so only full row fetches are translated.
		/// </summary>
		protected override ToadDataAdapter CreateAdapter(IDbConnection connection, FilterInfo filterInfo, bool countOnly)
		{
			ToadDataAdapter adapter = base.CreateAdapter(connection, filterInfo, countOnly);
			if (!countOnly)
				adapter.PrePostProcess += ProcessNewRow;
			return adapter;
		}

		/// <summary>
		/// Rewrites args.Data in place, one translated column at a time. Each raw value is
		/// TrimEnd'd first so that padded char codes still match.
		/// </summary>
		void ProcessNewRow(object sender, ToadDataAdapter.PrePostProcessArgs args)
		{
			Object[] rowValues = args.Data;
			int index;
			// The first call discovers the column positions, and later calls reuse them.
			if (rowReplace == null)
			{
				rowReplace = new System.Collections.Generic.Dictionary<string, int>();
				FastTable table = args.Table;

				if ((index = table.Columns.IndexOf("VALID")) >= 0)
					rowReplace.Add("VALID", index);
				if ((index = table.Columns.IndexOf("EXPLAN")) >= 0)
					rowReplace.Add("EXPLAN", index);
				if ((index = table.Columns.IndexOf("OPERATIVE")) >= 0)
					rowReplace.Add("OPERATIVE", index);
				if ((index = table.Columns.IndexOf("VALIDATE")) >= 0)
					rowReplace.Add("VALIDATE", index);
				if ((index = table.Columns.IndexOf("ISOLATION")) >= 0)
					rowReplace.Add("ISOLATION", index);
				if ((index = table.Columns.IndexOf("RELEASE")) >= 0)
					rowReplace.Add("RELEASE", index);
				if ((index = table.Columns.IndexOf("DBPROTOCOL")) >= 0)
					rowReplace.Add("DBPROTOCOL", index);
				if ((index = table.Columns.IndexOf("RELBOUND")) >= 0)
					rowReplace.Add("RELBOUND", index);
				if ((index = table.Columns.IndexOf("IBMREQD")) >= 0)
					rowReplace.Add("IBMREQD", index);
			}

			// Only columns recorded in rowReplace are touched, so a result without, say, RELBOUND
			// passes through unchanged.
			if (rowReplace.TryGetValue("VALID", out index))
				rowValues[index] = DBUtil.ReplaceColumnValue(rowValues[index].ToString().TrimEnd(), ValidValues, ValidSubst);
			if (rowReplace.TryGetValue("EXPLAN", out index))
				rowValues[index] = DBUtil.ReplaceColumnValue(rowValues[index].ToString().TrimEnd(), YesNoValues, YesNoSubst);
			if (rowReplace.TryGetValue("OPERATIVE", out index))
				rowValues[index] = DBUtil.ReplaceColumnValue(rowValues[index].ToString().TrimEnd(), YesNoValues, OperSubst);
			if (rowReplace.TryGetValue("VALIDATE", out index))
				rowValues[index] = DBUtil.ReplaceColumnValue(rowValues[index].ToString().TrimEnd(), ValidateValues, ValidateSubst);
			if (rowReplace.TryGetValue("ISOLATION", out index))
				rowValues[index] = DBUtil.ReplaceColumnValue(rowValues[index].ToString().TrimEnd(), IsoValues, IsoSubst);
			if (rowReplace.TryGetValue("RELEASE", out index))
				rowValues[index] = DBUtil.ReplaceColumnValue(rowValues[index].ToString().TrimEnd(), ReleaseValues, ReleaseSubst);
			if (rowReplace.TryGetValue("DBPROTOCOL", out index))
				rowValues[index] = DBUtil.ReplaceColumnValue(rowValues[index].ToString().TrimEnd(), DBProtValues, DBProtSubst);
			if (rowReplace.TryGetValue("RELBOUND", out index))
				rowValues[index] = DBUtil.ReplaceColumnValue(rowValues[index].ToString().TrimEnd(), RelboundValues, RelboundSubst);
			if (rowReplace.TryGetValue("IBMREQD", out index))
				rowValues[index] = DBUtil.ReplaceColumnValue(rowValues[index].ToString().TrimEnd(), RequiredValues, RequiredSubst);
		}

		public int ImageIndex
		{
			get { return imageIndex; }
		}

		public int SelectedImageIndex
		{
			get { return imageIndex; }
		}

		public int StateImageIndex
		{
			get { return -1; }
		}

		/// <summary>
		/// A new list is built on every read, so a caller can change it without affecting later
		/// calls.
		/// </summary>
		public System.Collections.Generic.List<TrlExtraColumn> ExtraColumnsAvailable
		{
			get {
				System.Collections.Generic.List<TrlExtraColumn> columns = new System.Collections.Generic.List<TrlExtraColumn>();
				columns.Add(new SimpleExtraColumn(DB2Captions.Creator, "1", false));
				columns.Add(new SimpleExtraColumn(DB2Captions.Valid, "2", false));
				columns.Add(new SimpleExtraColumn(DB2Captions.Operative, "3", false));
				columns.Add(new SimpleExtraColumn(Global.GetString("Bound By"), "4", false));
				columns.Add(new SimpleExtraColumn(Global.GetString("Bind Time"), "5", false));
				columns.Add(new SimpleExtraColumn(Global.GetString("Data Share Member"), "6", false));
				columns.Add(new SimpleExtraColumn(DB2Captions.Qualifier, "7", false));
				columns.Add(new SimpleExtraColumn(Global.GetString("Path Schemas"), "8", false));
				columns.Add(new SimpleExtraColumn(Global.GetString("Base Section Size"), "9", false));
				columns.Add(new SimpleExtraColumn(Global.GetString("Package List Entries"), "10", false));
				columns.Add(new SimpleExtraColumn(Global.GetString("Average Section Size"), "11", false));
				columns.Add(new SimpleExtraColumn(Global.GetString("Cache Size"), "12", false));
				columns.Add(new SimpleExtraColumn(DB2Captions.Validate, "13", false));
				columns.Add(new SimpleExtraColumn(DB2Captions.Isolation, "14", false));
				columns.Add(new SimpleExtraColumn(Global.GetString("Database Protocol"), "15", false));
				columns.Add(new SimpleExtraColumn(Global.GetString("Bind Time Release"), "16", false));
				columns.Add(new SimpleExtraColumn(Global.GetString("Function Resolved"), "17", false));
				columns.Add(new SimpleExtraColumn(Global.GetString("Required"), "18", false));
				columns.Add(new SimpleExtraColumn(Global.GetString("SYSPKSYSTEM Entries"), "19", false));
				columns.Add(new SimpleExtraColumn(DB2Captions.Remarks, "20", false));
				return columns;
			}
		}

		/// <summary>
		/// The Count(Start) and Count(End) markers enclose both the column list and the ORDER BY,
		/// while {{Filter}} marks where filter text goes. NAME must stay first because CreateTrl
		/// reads row[0], and the aliases must keep matching the names that ProcessNewRow and
		/// CreateTrl look up.
		/// </summary>
		private const string strPlans_ZOS =
@"select {{Count(Start)}} SYSIBM.RTRIM(NAME) AS NAME,
SYSIBM.RTRIM(CREATOR) AS CREATOR,
case VALID when 'Y' then 'Yes' when 'N' then 'No' else valid end,
OPERATIVE,
SYSIBM.RTRIM(BOUNDBY) AS BOUNDBY,
BOUNDTS,
	SYSIBM.RTRIM(GROUP_MEMBER) AS GROUP_MEMBER,
	SYSIBM.RTRIM(QUALIFIER) AS QUALIFIER,
	PATHSCHEMAS,
	EXPLAN,
	PLSIZE,
	PLENTRIES,
	AVGSIZE,
	CACHESIZE,
	VALIDATE,
	ISOLATION,
	DBPROTOCOL,
	RELBOUND,
	FUNCTIONTS,
	IBMREQD,
	SYSENTRIES,
	SYSIBM.RTRIM(REMARKS) AS REMARKS
{{Count(End)}}
from SYSIBM.SYSPLAN
{{Filter}}
{{Count(Start)}}
order by NAME
{{Count(End)}}
for fetch only with UR";

		public string HelpTopic
		{
			get { return "66"; }
		}

		public string HelpFile
		{
			get { return "TS90.chm"; }
		}

		public override Type FilterInfoType
		{
			get { return typeof (PlanFilterInfo); }
		}

		/// <summary>
		/// A DB2ZOS connection uses a plain WHERE as the filter keyword, and any other connection
		/// type uses the base class value.
		/// </summary>
		protected override string FilterString
		{
			get
			{
				return Connection.Type == "DB2ZOS" ? "WHERE" : base.FilterString;
			}
		}
	}
}
