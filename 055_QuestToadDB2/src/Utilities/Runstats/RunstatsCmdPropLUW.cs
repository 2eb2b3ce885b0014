/*
 * Holds the option values for a DB2 LUW RUNSTATS command as properties for a property grid,
 * grouped by the category and order attributes on each property. The constructor sets defaults for
 * impact priority, XML column exclusion and profile override, and the field-backed DetailedStats
 * starts true. The PropertyFilter override decides by property name which properties are offered:
 * some follow the current value of another property, index sampling follows the server version of
 * the connection, and the profile and XML options are filtered out.
 */
using System.ComponentModel;
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Utilities.Runstats
{
	public sealed class RunstatsCmdPropLUW : DB2BaseUtilObject
	{
		/// <summary>
		/// Backs DetailedStats; PropertyFilter reads this field directly to decide whether
		/// SampledStats is offered, so with the default true SampledStats is visible from the
		/// start.
		/// </summary>
		bool detailStats = true;

		public RunstatsCmdPropLUW()
			: base()
		{
			// 50 is the starting impact priority; PropertyFilter only offers it while Throttling
			// is on.
			UtilImpactPrty = 50;
			// These defaults still take effect although PropertyFilter hides both properties, so a
			// new object has ExcludeXMLColumns true and OverrideProfile false.
			ExcludeXMLColumns = true;
			OverrideProfile = false;
		}

		[GlobalizedCategory("	 Access Options")]
		[GlobalizedName("Table access")]
		public UtilAccessEnum AccessOptions { get; set; }

		#region Index Options

		/// <summary>
		/// Category strings include their leading tabs, so every property meant for the same group
		/// must repeat exactly the same text.
		/// </summary>
		[GlobalizedCategory("		 Index Options")]
		[GlobalizedName("Run statistics on indexes only")]
		[PropertyChange(true)]
		[PropertyOrder(1)]
		public bool IndexStatsOnly { get; set; }

		[GlobalizedCategory("		 Index Options")]
		[GlobalizedName("Collect detailed index statistics")]
		[PropertyChange(true)]
		[PropertyOrder(2)]
		public bool DetailedStats
		{
			get { return detailStats; }
			set { detailStats = value; }
		}

		[GlobalizedCategory("		 Index Options")]
		[GlobalizedName("Collect sampled index statistics")]
		[PropertyOrder(3)]
		public bool SampledStats { get; set; }
		#endregion

		#region Throttling

		[GlobalizedCategory("			 Throttling")]
		[GlobalizedName("Use throttling")]
		[PropertyChange(true)]
		[PropertyOrder(7)]
		public bool Throttling { get; set; }

		[GlobalizedCategory("			 Throttling")]
		[GlobalizedName("Impact priority")]
		[GlobalizedDescription("Valid values 1-100")]
		[PropertyOrder(8)]
		public short UtilImpactPrty { get; set; }

		#endregion

		#region Table Sampling

		[GlobalizedCategory("				 Table Sampling")]
		[GlobalizedName("Type")]
		[PropertyOrder(9)]
		public TableSamplingEnum TableSampling { get; set; }

		[GlobalizedCategory("				 Table Sampling")]
		[GlobalizedName("Value")]
		[PropertyOrder(10)]
		public short TableSamplingValue { get; set; }

		[GlobalizedCategory("				 Table Sampling")]
		[GlobalizedName("Repeatable")]
		[PropertyChange(true)]
		[PropertyOrder(11)]
		public bool TableSamplingRepeatable { get; set; }

		[GlobalizedCategory("				 Table Sampling")]
		[GlobalizedName("Repeatable value")]
		[PropertyOrder(12)]
		public short RepeatableValue { get; set; }

		#endregion

		#region Index Sampling

		[GlobalizedCategory("				 Index Sampling")]
		[GlobalizedName("Type")]
		[PropertyOrder(13)]
		public TableSamplingEnum IndexSampling { get; set; }

		[GlobalizedCategory("				 Index Sampling")]
		[GlobalizedName("Value")]
		[PropertyOrder(14)]
		public short IndexSamplingValue { get; set; }
		#endregion

		#region Column Options 

		[GlobalizedCategory("					 Column Options")]
		[GlobalizedName("Exclude XML columns")]
		[PropertyOrder(15)]
		public bool ExcludeXMLColumns { get; set; }

		#endregion

		#region Profile 

		[GlobalizedCategory("						 Profile")]
		[GlobalizedName("Override object profile setting")]
		[PropertyOrder(16)]
		[PropertyChange(true)]
		public bool OverrideProfile { get; set; }

		[GlobalizedCategory("						 Profile")]
		[GlobalizedName("Override profile value")]
		[PropertyOrder(17)]
		[PropertyChange(true)]
		public RunstatsProfileEnum ProfileOverride { get; set; }
		#endregion

		#region PropertyFilter & ForceReadOnly

		/// <summary>
		/// Filters by the descriptor's name only, so the result depends on the current property
		/// values and the connection, not on descriptor metadata.
		/// </summary>
		protected override bool PropertyFilter(PropertyDescriptor oProp)
		{
			return PropertyFilter(oProp.Name);
		}

		private bool PropertyFilter(string name)
		{
			switch (name)
			{
				case "IndexSampling":
				case "IndexSamplingValue":
					// Needs a connection and a known version with major 10 or higher; a null
					// connection or null version hides both sampling fields instead of failing.
					if (Connection != null && Connection.Version != null && Connection.Version.Major >= 10)
					{
						return true;
					}
					return false;
				case "ColumnStats":
				case "DistStats":
					// Each dependent property follows its switch value; e.g. with IndexStatsOnly
					// false these two are filtered out, and setting it true offers them again.
					return IndexStatsOnly;
				case "DistColStats":
				case "SampledStats":
					return detailStats;
				case "RepeatableValue":
					return TableSamplingRepeatable;
				case "UtilImpactPrty":
					// With Throttling false the impact priority is filtered out, though its value
					// of 50 is kept.
					return Throttling;
				case "ProfileOverride":
				case "OverrideProfile":
				case "ExcludeXMLColumns":
					//hide tab
					return false;
				// Any name not listed, such as AccessOptions or TableSampling, is always offered.
				default:
					return true;
			}
		}

		#endregion
	}
}
