/*
 * Holds the per-tablespace quiesce options: statistics collection settings, correlation settings
 * and the list of partitions chosen for the quiesce. PropertyFilter hides every statistics
 * property unless CollectStatistics is true. Numcols and Count also need DefaultValues to be
 * false. IsPartitioned, PartsLoaded, CloneCountLoaded and CloneCount are hidden flags and counts
 * that other code sets, and nothing here computes them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;


using Quest.Toad.DB2.Utilities.Runstats;
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Utilities.Quiesce
{
	/// <summary>
	/// Summary description for QuiesceTsObjPropZOS.
	/// </summary>
	public sealed class QuiesceTsObjPropZOS : DB2BaseUtilObject
	{
		/// <summary>
		/// Update starts at All, while History and Report keep their enums' default values.
		/// </summary>
		private StatsUpdateHistoryEnum m_update = StatsUpdateHistoryEnum.All;
		private StatsUpdateHistoryEnum m_history;
		private StatsReportEnum m_report;
		/// <summary>
		/// DefaultValues starts true, so Numcols and Count stay hidden until it is cleared.
		/// </summary>
		private bool m_default = true;
		/// <summary>
		/// The defaults are 1 index column and a count of 10, used once the defaults are turned
		/// off.
		/// </summary>
		private short m_numcols = 1;
		private short m_count = 10;
		private List<QuiesceTsPartitions> m_llParts;

		/// <summary>
		/// Creating the list here means Partitions and AllPartsSelected start with an empty list
		/// rather than null.
		/// </summary>
		public QuiesceTsObjPropZOS()
		{
			m_llParts = new List<QuiesceTsPartitions>();
		}

		/// <summary>
		/// Chains to the parameterless constructor so the partition list exists before Schema and
		/// Name are set.
		/// </summary>
		public QuiesceTsObjPropZOS(String schema, String name) : this()
		{
			Schema = schema;
			Name = name;
		}

		[Browsable(false)]
		public bool IsPartitioned
		{
			get;
			set;
		}

		[Browsable(false)]
		public bool PartsLoaded
		{
			get;
			set;
		}

		[Browsable(false)]
		public bool AllPartsSelected
		{
			// The loop stops at the first unselected partition. An empty list returns true,
			// because no partition fails the check.
			get
			{
				bool	retVal = true;
				foreach (QuiesceTsPartitions part in m_llParts)
				{
					if (!part.Selected)
					{
						retVal = false;
						break;
					}
				}
				return retVal;
			}
		}

		/// <summary>
		/// PropertyFilter reads this flag to show or hide all the statistics and correlation
		/// properties.
		/// </summary>
		[GlobalizedCategory("\t Statistics Specification")]
		[GlobalizedName("Collect statistics")]
		[PropertyChange(true)]
		[PropertyOrder(1)]
		public bool CollectStatistics
		{
			get;
			set;
		}

		[GlobalizedCategory("\t Statistics Specification")]
		[GlobalizedName("Update")]
		[PropertyOrder(3)]
		public StatsUpdateHistoryEnum Update
		{
			get { return m_update; }
			set { m_update = value; }
		}

		[GlobalizedCategory("\t Statistics Specification")]
		[GlobalizedName("History")]
		[PropertyOrder(4)]
		public StatsUpdateHistoryEnum History
		{
			get { return m_history; }
			set { m_history = value; }
		}

		[GlobalizedCategory("\t Statistics Specification")]
		[GlobalizedName("Report")]
		[PropertyOrder(5)]
		public StatsReportEnum Report
		{
			get { return m_report; }
			set { m_report = value; }
		}

		[GlobalizedCategory("\t Statistics Specification")]
		[GlobalizedName("Force rollup")]
		[PropertyOrder(2)]
		public StatsReportEnum ForceRollup
		{
			get;
			set;
		}

		[GlobalizedCategory("\t\t Correlation Statistics Specification")]
		[GlobalizedName("Keycard")]
		[PropertyOrder(1)]
		public bool KeyCard
		{
			get;
			set;
		}

		[GlobalizedCategory("\t\t Correlation Statistics Specification")]
		[GlobalizedName("Use default values")]
		[PropertyChange(true)]
		[PropertyOrder(2)]
		public bool DefaultValues
		{
			get { return m_default; }
			set { m_default = value; }
		}

		[GlobalizedCategory("\t\t Correlation Statistics Specification")]
		[GlobalizedName("Number of index columns")]
		[PropertyOrder(3)]
		public short Numcols
		{
			get { return m_numcols; }
			set { m_numcols = value; }
		}

		[GlobalizedCategory("\t\t Correlation Statistics Specification")]
		[GlobalizedName("Count")]
		[PropertyOrder(4)]
		public short Count
		{
			get { return m_count; }
			set { m_count = value; }
		}

		[Browsable(false)]
		public string TablespaceName
		{
			get;
			set;
		}

		[Browsable(false)]
		public List<QuiesceTsPartitions> Partitions
		{
			// The setter stores the given list as it is, so the caller's changes to that list show
			// through AllPartsSelected.
			get { return m_llParts; }
			set { m_llParts = value; }
		}

		[Browsable(false)]
		public bool CloneCountLoaded
		{
			get;
			set;
		}

		[Browsable(false)]
		public int CloneCount
		{
			get;
			set;
		}

		protected override bool PropertyFilter(PropertyDescriptor oProp)
		{
			return PropertyFilter(oProp.Name);
		}

		private bool PropertyFilter(String name)
		{
			switch (name)
			{
				case "KeyCard":
				case "DefaultValues":
				case "Update":
				case "History":
				case "Report":
				case "ForceRollup":
					// These six properties are shown only while statistics collection is on.
					return CollectStatistics;
				case "Numcols":
				case "Count":
					// For example, CollectStatistics true and DefaultValues true hides Numcols,
					// and clearing DefaultValues shows it.
					return !DefaultValues && CollectStatistics;
				default:
					return true;
			}
		}
	}
}
