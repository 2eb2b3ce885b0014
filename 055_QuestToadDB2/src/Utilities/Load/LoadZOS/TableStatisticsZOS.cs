/*
 * Models the TABLE ( ... ) statistics clause of a DB2 for z/OS utility statement as a
 * property-grid object and turns its settings into script text. The constructor copies schema and
 * name from the table's parser, caches the table's column list and sets defaults. PropertyFilter
 * and ForceReadOnly decide which properties are shown and editable from ProfileAction, the
 * server's major version and the chain of enable flags. GetScript reads the same state to emit
 * keyword lines. ProfileText loads lazily on a background task and raises OnPropertiesUpdated on
 * the UI context so the grid re-reads it.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

using Quest.FastData;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Trl.Table;
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.DB2.Utilities.Runstats;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Processing;
using Quest.Toad.Runstats;
using Quest.Toad.Trl;
using Quest.Toad.Util;

using SysDb = Quest.Toad.Db;
using DbType = System.Data.DbType;

#endregion

namespace Quest.Toad.DB2.Utilities.Load.LoadZOS
{
	public class TableStatisticsZOS : DB2BaseUtilObject
	{
		#region Fields
		/// <summary>
		/// Server version. A major version of 11 or more is needed for the COLGROUP group, and 10
		/// or more for the profile properties.
		/// </summary>
		private Quest.Toad.Db.DatabaseVersion version;			
		private TableTrl tableTrl;
		/// <summary>
		/// Built on the first ProfileExists read, then reused with its parameters overwritten on
		/// later reads.
		/// </summary>
		private SqlTrl profileExistsTrl;
		/// <summary>
		/// Static, so every instance shares the one query object built by the first constructor
		/// call.
		/// </summary>
		private static SysDb.Sql m_profileExistsSql;
		private TrlCollection columnsUI;
		private TrlCollection selectedColumnsUI;
		private ITrl colGroupColumnUI;

		/// <summary>
		/// Null means not loaded yet. It becomes empty after a failed load or when no profile text
		/// is found.
		/// </summary>
		private string profileText;
		#endregion



		#region Public Constructors

		public TableStatisticsZOS(TableTrl tableTrl)
		: base(tableTrl.Parser.Schema, tableTrl.Parser.DatabaseObject)
		{
			this.Schema = tableTrl.Parser.Schema;
			this.Name = tableTrl.Parser.DatabaseObject;
			// GetScript omits SAMPLE when the value is 25, so this default adds no keyword to the
			// script.
			this.Sample = TableStatisticsZOS.DefaultSampleValue;
			this.version = tableTrl.Connection.Version;
			this.tableTrl = tableTrl;
			// Source list for both column editors and the count that AllColumnsSelected compares
			// against.
			columnsUI = tableTrl.GetColumnTrls();
			// Set values not defaulted by attributes
			this.EnableStatistics = YesNoEnum.No;
			this.EnableColGroup = YesNoEnum.No;
			this.EnableFreqval = YesNoEnum.No;
			this.EnableHistogram = YesNoEnum.No;
			this.NumQuantiles = 100;
			// Built only once per process, on first construction. Later instances reuse it through
			// ProfileExists.
			if (m_profileExistsSql == null)
			{
				m_profileExistsSql = new SysDb.Sql(typeof(SqlTrl),
					"RunstatsProfileExistsTrl", "RunstatsProfileExistsTrl",
					"SELECT COUNT(*) from SYSIBM.SYSTABLES_PROFILES WHERE SCHEMA=? AND TBNAME = ? ;",
					"DB2ZOS", "11.0");
			}
		}
		#endregion


		#region Public Properties


		[GlobalizedCategory("\t General"),
		 GlobalizedName("Use for statistics"),
		 GlobalizedDescription("Keyword: TABLE( ... )"),
		 PropertyChange(true),
		 DefaultValue(YesNoEnum.No),
		 PropertyOrder(0)]
		public YesNoEnum EnableStatistics
		{
			// Has no storage of its own: it maps onto the base Selected flag, so changing either
			// one changes the other. Any value other than Yes clears Selected.
			get { return Selected ? YesNoEnum.Yes : YesNoEnum.No; }
			set { Selected = (value == YesNoEnum.Yes); }
		}

		/// <summary>
		/// Gets or sets the sample
		/// </summary>
		[GlobalizedCategory("\t General"),
		GlobalizedName("Sample"),
		GlobalizedDescription("Keyword: SAMPLE -integer-"),
		PropertyChange(true),	 
		DefaultValue(25),
		PropertyOrder(1)]
		public int Sample { get; set; }

		/// <summary>
		/// The constructor reads this field, but GetScript compares Sample against the literal 25,
		/// not against this field.
		/// </summary>
		public static int DefaultSampleValue = 25;

		/// <summary>
		/// The columns associated with this Table
		/// </summary>
		public TrlCollection ColumnsUI
		{
			get { return columnsUI; }
			set { columnsUI = value; }
		}

		/// <summary>
		/// Editor picks items out of ColumnsUI. Stays null until edited, and then GetScript emits
		/// no COLUMN line.
		/// </summary>
		[GlobalizedCategory("\t General"),
		GlobalizedName("Columns"),
		GlobalizedDescription("Keyword: COLUMN (column-name)"),
		PropertyChange(true),
		PropertyOrder(2),
		Editor(typeof(TrlCollectionEditor), typeof(UITypeEditor)),
		TrlCollectionEditor(true, "ColumnsUI", TrlDisplayType.NameOnly)]
		public TrlCollection SelectedColumnsUI
		{
			get { return selectedColumnsUI; }
			set { selectedColumnsUI = value; }
		}



		/// <summary>
		/// Gets or sets the colgroup
		/// </summary>
		[GlobalizedCategory("\t Group columns"),
		 GlobalizedName("Enable COLGROUP"),
		 GlobalizedDescription("Keyword: COLGROUP (column-name)"),
		 PropertyChange(true),
		 DefaultValue(YesNoEnum.No),
		 PropertyOrder(3)]
		public YesNoEnum EnableColGroup { get; set; }


		/// <summary>
		/// Single column picked from ColumnsUI. GetScript writes its Name into COLGROUP without the
		/// double quoting applied to COLUMN names.
		/// </summary>
		[GlobalizedCategory("\t Group columns"),
		 GlobalizedName("Column name"),
		 GlobalizedDescription("Keyword: COLUMN (column-name)"),
		 PropertyChange(true),
		 PropertyOrder(4),
		 Editor(typeof(TrlEditor), typeof(UITypeEditor)),
		 TrlEditor("ColumnsUI", TrlDisplayType.NameOnly)]
		public ITrl ColGroupColumnUI
		{
			get { return colGroupColumnUI; }
			set
			{
				colGroupColumnUI = value;
			}
		}


		/// <summary>
		/// Gets or sets the freqval
		/// </summary>
		[GlobalizedCategory("\t Group columns"),
		 GlobalizedName("Enable FREQVAL"),
		 GlobalizedDescription("Keyword: COLGROUP (column-name)"),
		 PropertyChange(true),
		 DefaultValue(YesNoEnum.No),
		 PropertyOrder(5)]
		public YesNoEnum EnableFreqval { get; set; }

		/// <summary>
		/// Gets or sets the freqval count
		/// </summary>
		[GlobalizedCategory("\t Group columns"),
		 GlobalizedName("Freqval Count"),
		 GlobalizedDescription("Keyword: FREQVAL COUNT integer"),
		 PropertyChange(true),
		 DefaultValue(0),
		 PropertyOrder(6)]
		public int FrequencyNumber { get; set; }

		/// <summary>
		/// Gets or Sets the Freqval Value
		/// </summary>		
		[GlobalizedCategory("\t Group columns"),
		GlobalizedName("Freqval Value"),
		GlobalizedDescription("Keyword: FREQVAL COUNT integer FreqvalValue"),
		PropertyChange(true),
		DefaultValue(RunstatsFrequencyEnum.Most),
		PropertyOrder(7)]
		public RunstatsFrequencyEnum FrequencyValue { get; set; }
		#endregion



		#region Profile
		/// <summary>
		/// Runstats ZOS Profile Function
		/// </summary>
		[GlobalizedCategory("\t Profile"),
		GlobalizedName("Profile action"),
		GlobalizedDescription("Keyword:PROFILE"),
		PropertyChange(true),
		DefaultValue(RunstatsZOSProfileEnum.None),
		PropertyOrder(0)]
		public RunstatsZOSProfileEnum ProfileAction { get; set; }


		/// <summary>
		/// Gets the current profile text
		/// </summary>
		[GlobalizedCategory("\t Profile"),
		GlobalizedName("Profile text"),
		GlobalizedDescription("Current profile text"),
		PropertyChange(true),
		DefaultValue(""),
		PropertyOrder(0)]
		public string ProfileText
		{
			get
			{
				// Starts a load only while nothing is cached. A loaded or failed value, even an
				// empty one, stops further loads.
				if ((profileText == null) && (tableTrl != null))
				{
					// Must run on a thread with a synchronization context, otherwise
					// FromCurrentSynchronizationContext throws InvalidOperationException.
					TaskScheduler uiContext = TaskScheduler.FromCurrentSynchronizationContext();
					// The task assigns the field itself, so the first read returns null while the
					// load runs. The continuation on the UI scheduler then triggers a re-read that
					// sees the text.
					Task.Factory.StartNew(() => profileText = GetTableProfileText(tableTrl), TaskCreationOptions.LongRunning)
					.ContinueWith(t =>
						{
							// IsCompleted is also true for a faulted or cancelled task, so the
							// grid is refreshed even when the load failed. A failed load leaves an
							// empty text so that the refresh does not start another load.
							if (t.Exception != null)
							{
								profileText = string.Empty;
							}
							if (t.IsCompleted)
							{
								OnPropertiesUpdated(this, EventArgs.Empty);
							}
						}
					, uiContext);
				}
				return profileText;
			}
		}

		private string GetTableProfileText(TableTrl tableTrl)
		{
			// The background process is disposed on every path out of the block, including the
			// early return.
			SimpleBackgroundTask sbt = new SimpleBackgroundTask(@"Getting table properties", -1) { CanCancel = true };
			using (var bp = new BackgroundProcess(sbt))
			{
				// A direct cast, so a property TRL that is not a ShowListTrl throws rather than
				// yielding null.
				ShowListTrl sl = (ShowListTrl)tableTrl.GetPropertyTrl();
				if (sl != null)
				{
					FastTable ft = sl.FastTable;
					if (ft.Columns.Contains("PROFILE_TEXT"))
					{
						// Only the first row is read. Convert.ToString turns a DBNull value into
						// an empty string.
						FastRow row = ft.Rows.FirstOrDefault();
						if (row != null)
						{
							return Convert.ToString(row["PROFILE_TEXT"]);
						}
					}
				}
			}
			// Reached when there is no property list, no PROFILE_TEXT column or no rows.
			return string.Empty;
		}

		/// <summary>
		/// Runstats Profile Options
		/// </summary>
		[GlobalizedCategory("\t Profile"),
		GlobalizedName("Use profile: Include NPI"),
		GlobalizedDescription("Keyword: INCLUDE NPI"),
		PropertyChange(false),
		DefaultValue(YesNoEnum.No),
		PropertyOrder(1)]
		public NoYesEnum IncludeNPI { get; set; }

		[GlobalizedCategory("\t Profile"),
		GlobalizedName("Set profile: From Existing stats"),
		GlobalizedDescription("Keyword: FROM EXISTING STATS"),
		PropertyChange(false),
		DefaultValue(YesNoEnum.No),
		PropertyOrder(3)]
		public NoYesEnum FromExistingStats { get; set; }


		#endregion



		/// <summary>
		/// Returns true if the table has a Table Profile 
		/// </summary>
		[Browsable(false)]
		public bool ProfileExists
		{
			get
			{
				// Schema and name are re-read on every access, so a renamed table is queried under
				// its current name.
				string trlUri = Connection.TypeTrl.Location + "RUNSTATSZOSPROFILEEXISTS/";
				string schema = tableTrl.Parser.Schema;
				string name = Name;

				if (profileExistsTrl == null)
				{
					profileExistsTrl = new SqlTrl(trlUri, Connection);
					profileExistsTrl.Parameters = new object[] { schema, name };
					// The query object is assigned only when the SqlTrl did not resolve SQL of its
					// own.
					if (profileExistsTrl.Sql == null)
					{
						profileExistsTrl.Sql = m_profileExistsSql;
					}
					profileExistsTrl.Description = Global.GetString("Profile exists {0}", name);
				}
				else
				{
					((object[])profileExistsTrl.Parameters)[0] = schema;
					((object[])profileExistsTrl.Parameters)[1] = name;
					//refresh
					profileExistsTrl.InvalidateCache();
				}
				// Reports existence as the result having any column entries. Because the cache is
				// invalidated on each read after the first, every read re-runs the query.
				return profileExistsTrl.GetColumnTrls().Count() > 0;
			}
		}


		/// <summary>
		/// Gets or sets the histogram
		/// </summary>
		[GlobalizedCategory("\t Group columns"),
		 GlobalizedName("Enable Histogram"),
		 GlobalizedDescription("Keyword: COLGROUP (column-name)"),
		 PropertyChange(true),
		 DefaultValue(YesNoEnum.No),
		 PropertyOrder(8)]
		public YesNoEnum EnableHistogram { get; set; }

		/// <summary>
		/// Gets or sets the kquantiles count
		/// </summary>
		[GlobalizedCategory("\t Group columns"),
		 GlobalizedName("Number of Quantiles"),
		 GlobalizedDescription("Keyword: NUMQUANTILES (integer)"),
		 PropertyChange(true),
		 DefaultValue(100),
		 PropertyOrder(9)]
		public int NumQuantiles { get; set; }


		#region Public Methods

		/// <summary>
		/// Returning false hides a property. For example, on version 10 with ProfileAction None,
		/// the COLGROUP group is hidden because it needs major version 11, while SelectedColumnsUI
		/// and Sample stay visible.
		/// </summary>
		protected override bool PropertyFilter(PropertyDescriptor oProp)
		{
			switch (oProp.Name)
			{
				// Backing and internal members never appear in the grid.
				case "Columns":
				case "ColumnsUI":
				case "ColumnsLoaded":
				case "ColGroupColumn":
				case "UtilityType":
					return false;
				case "EnableColGroup":
				case "EnableFreqval":
				case "EnableHistogram":
				case "NumQuantiles":
				case "FrequencyNumber":
				case "FrequencyValue":
				case "ColGroupColumnUI":
					// Group-column settings only make sense when columns are collected, so Delete
					// and Use hide them, as does a server below version 11.
					return (ProfileAction != RunstatsZOSProfileEnum.Delete && ProfileAction != RunstatsZOSProfileEnum.Use && version.Major >= 11);
				case "SelectedColumnsUI":
					return (ProfileAction != RunstatsZOSProfileEnum.Delete && ProfileAction != RunstatsZOSProfileEnum.Use);
				case "ProfileAction":
					// Profile actions and text are offered only for the Runstats utility type on
					// version 10 or later.
					return (this.version.Major >= 10 && this.UtilityType == UtilTypeEnum.Runstats);
				case "ProfileText":
					return (this.version.Major >= 10 && this.UtilityType == UtilTypeEnum.Runstats);
				case "IncludeNPI":
					return ProfileAction == RunstatsZOSProfileEnum.Use;

				case "FromExistingStats":
					return ProfileAction == RunstatsZOSProfileEnum.Set;
				case "Sample":
					// Sample is shown only for the actions whose script can include SAMPLE,
					// matching the check in GetScript.
					return ProfileAction == RunstatsZOSProfileEnum.None || ProfileAction == RunstatsZOSProfileEnum.Use;

				default:
					return true;
			}
		}


		/// <summary>
		/// Returning true locks a property. The locks form a chain: EnableStatistics unlocks the
		/// general settings and EnableColGroup; EnableColGroup plus a named column unlocks
		/// EnableFreqval and EnableHistogram; those in turn unlock their count, value and quantile
		/// fields.
		/// </summary>
		protected override bool ForceReadOnly(PropertyDescriptor oProp)
		{
			switch (oProp.Name)
			{
				// Profile text is loaded from the server and is never edited here.
				case "ProfileText":
					return true;

				case "ProfileAction":
				case "SelectedColumnsUI":
				case "Sample":
					if (this.EnableStatistics == YesNoEnum.No)
						return true;
					break;

				case "EnableColGroup":
					if (this.EnableStatistics == YesNoEnum.No)
						return true;
					break;
				case "ColGroupColumnUI":
					if (this.EnableStatistics == YesNoEnum.No || this.EnableColGroup == YesNoEnum.No)
						return true;
					break;
				case "EnableFreqval":
					if (colGroupColumnUI == null || string.IsNullOrWhiteSpace(colGroupColumnUI.Name) || this.EnableStatistics == YesNoEnum.No || this.EnableColGroup == YesNoEnum.No)
						return true;
					break;
				case "EnableHistogram":
					if (colGroupColumnUI == null || string.IsNullOrWhiteSpace(colGroupColumnUI.Name) || this.EnableStatistics == YesNoEnum.No || this.EnableColGroup == YesNoEnum.No)
						return true;
					break;
				case "FrequencyNumber":
					if (colGroupColumnUI == null || string.IsNullOrWhiteSpace(colGroupColumnUI.Name) || this.EnableStatistics == YesNoEnum.No || this.EnableColGroup == YesNoEnum.No || this.EnableFreqval == YesNoEnum.No)
						return true;
					break;
				case "FrequencyValue":
					if (colGroupColumnUI == null || string.IsNullOrWhiteSpace(colGroupColumnUI.Name) || this.EnableStatistics == YesNoEnum.No || this.EnableColGroup == YesNoEnum.No || this.EnableFreqval == YesNoEnum.No)
						return true;
					break;
				case "NumQuantiles":
					if (colGroupColumnUI == null || string.IsNullOrWhiteSpace(colGroupColumnUI.Name) || this.EnableStatistics == YesNoEnum.No || this.EnableColGroup == YesNoEnum.No || this.EnableHistogram == YesNoEnum.No)
						return true;
					break;

			}
			return false;
		}

		public virtual bool AllColumnsSelected()
		{
			// Compares counts only, so any selection with as many items as the table has columns
			// counts as all. Returns false when either list is null.
			return (this.ColumnsUI != null && this.SelectedColumnsUI != null && this.ColumnsUI.Count == this.SelectedColumnsUI.Count);
		}
		/// <summary>
		/// Gets the TableStatistics GUI Script
		/// </summary>
		public virtual string GetScript(string linePrefix = "\t", string lineTerminator = "\n")
		{
			// Lines are gathered first and prefixed and terminated afterwards. With
			// EnableStatistics off, nothing is added and the result is an empty string.
			List<string> script = new List<string>();
			if (EnableStatistics == YesNoEnum.Yes)
			{
				script.Add(string.Format("  TABLE ({0}.{1})", DB2TrlParser.DoubleQuote(this.Schema), DB2TrlParser.DoubleQuote(this.Name)));
				// Delete emits only DELETE PROFILE and ignores every other setting.
				if (ProfileAction == RunstatsZOSProfileEnum.Delete)
				{
					script.Add("\t DELETE PROFILE");
				}
				else
				{

					if ((ProfileAction == RunstatsZOSProfileEnum.None) || (ProfileAction == RunstatsZOSProfileEnum.Use))
					{
						// Zero, negative and the default 25 add nothing. For example, a Sample of
						// 40 gives the line "\t SAMPLE 40".
						if (this.Sample > 0 && this.Sample != 25)
						{
							script.Add(string.Format("\t SAMPLE {0}", Sample));
						}
					}

					// Use relies on the stored profile, so no column or COLGROUP lines are
					// written.
					if (ProfileAction != RunstatsZOSProfileEnum.Use)
					{
						if (AllColumnsSelected())
						{
							script.Add("\t COLUMN (ALL)");
						}
						else if (selectedColumnsUI != null)
						{
							// For two selected columns A and B, the first pass writes "COLUMN ("
							// and A quoted, the second writes ", " and B quoted, and the closing
							// parenthesis ends it: COLUMN ("A", "B") once quoted.
							string columns = "";
							bool first = true;
							foreach (ITrl trl in selectedColumnsUI.GetTrls())
							{
								if (!first)
								{
									columns += ",";
								}
								if (first)
								{
									columns += string.Format("{0}", "COLUMN (");
								}
								else
								{
									columns += string.Format("{0}", " ");
								}
								columns += string.Format("{0}",DB2TrlParser.DoubleQuote(trl.Name));

								first = false;
							}
							if (!first)
							{
								columns += ")";
							}
							script.Add("\t " + columns);
						}

						// Emitted only on version 11 or later, with EnableColGroup on and a
						// non-blank column name.
						if (IsColGroupSectionScripted())
						{
							script.Add(string.Format("\t COLGROUP ({0})", ColGroupColumnUI.Name));
							if (this.EnableFreqval == YesNoEnum.Yes)
							{
								// The enum name is upper-cased, e.g. Most becomes MOST. The count
								// is written as is, even when 0.
								script.Add(string.Format("\t\t FREQVAL COUNT {0} {1}", FrequencyNumber, FrequencyValue.ToString().ToUpperInvariant()));
							}
							if (this.EnableHistogram == YesNoEnum.Yes)
							{
								string numberQuantiles = string.Empty;
								// A NumQuantiles of zero or less yields a bare HISTOGRAM keyword.
								if (this.NumQuantiles > 0)
								{
									numberQuantiles = " NUMQUANTILES " + this.NumQuantiles.ToString();
								}

								script.Add(string.Format("\t\t HISTOGRAM{0}", numberQuantiles));
							}
						}
					}

					// Profile keywords follow the column lines. None adds nothing here, and Delete
					// never reaches this switch.
					switch (ProfileAction)
					{
						case RunstatsZOSProfileEnum.Use:
							script.Add("\t USE PROFILE");
							if (IncludeNPI == NoYesEnum.Yes)
							{
								script.Add("\t INCLUDE NPI");
							}
							break;
						case RunstatsZOSProfileEnum.Set:
              script.Add("\t SET PROFILE");
              if (FromExistingStats == NoYesEnum.Yes)
              {
                script.Add("\t FROM EXISTING STATS");
              }
							break;
						case RunstatsZOSProfileEnum.Update:
							script.Add("\t UPDATE PROFILE");
							break;
					}
				}
			} // End Enable Statistics

			StringBuilder script2 = new StringBuilder();
			script.ForEach(s=>
				{
					// Blank entries are skipped, so they leave no empty line behind.
					if (!string.IsNullOrWhiteSpace(s))
					{
						script2.AppendFormat("{0}{1}{2}",linePrefix,s,lineTerminator);
					}
				}
			);
			// Drops the terminator after the last line. With defaults and a Sample of 40, the
			// result is "\t  TABLE (...)\n\t\t SAMPLE 40" with no trailing newline.
			if (script2.Length >= lineTerminator.Length) 
			{
				script2.Replace(lineTerminator,string.Empty,script2.Length-lineTerminator.Length,lineTerminator.Length);
			}
			return script2.ToString();
		}

		public virtual bool IsColGroupSectionScripted()
		{
			// The same version-11 gate that PropertyFilter applies to the group-column properties.
			return (this.version.Major >= 11 && this.EnableColGroup == YesNoEnum.Yes && this.ColGroupColumnUI != null && !string.IsNullOrWhiteSpace(this.ColGroupColumnUI.Name) );
		}

		public virtual bool IsSelectedColumnsSectionScripted()
		{
			// True once at least one column is selected. All columns and a partial selection both
			// count.
			return (this.selectedColumnsUI != null && this.selectedColumnsUI.Count > 0);
		}


		#endregion
	}
}
