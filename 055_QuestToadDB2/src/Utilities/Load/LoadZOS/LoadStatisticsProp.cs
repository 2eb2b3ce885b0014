/*
 * Holds the statistics options for a z/OS LOAD job as attributed properties that are edited
 * through property descriptors. CollectStatistics acts as a master switch: ForceReadOnly locks the
 * dependent options while it is No. The StatisticsType setter keeps HistoryStatisticsType in step,
 * and TypeFilter limits which history values may be picked so they never exceed the chosen
 * statistics type.
 */
using System.ComponentModel;

using Quest.Toad.GlobalizedProperties;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.GlobalizedProperties;
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.Db;

namespace Quest.Toad.DB2.Utilities.Load.LoadZOS
{
	public sealed class LoadStatisticsProp : DB2BaseUtilObject
	{
		#region Fields

		/// <summary>
		/// Backing field for StatisticsType, needed because its setter also updates
		/// HistoryStatisticsType.
		/// </summary>
		private LoadStatisticsTypeEnum m_statisticsType;

		#endregion		//	Fields

		#region Constructors

		/// <param name="_conn"></param>
		public LoadStatisticsProp(IConnection _conn)
		{
			this.Connection = _conn;
			// Starting at No means every option that ForceReadOnly checks begins read-only.
			this.CollectStatistics = YesNoEnum.No;
		}

		#endregion		//	Constructors

		#region Properties

		/// <param name="oProperty"></param>
		/// <returns></returns>
		protected override bool PropertyFilter(PropertyDescriptor oProperty)
		{
			// No property is hidden; only ForceReadOnly adjusts what can be edited.
			return true;
		}

		/// <param name="oProperty"></param>
		/// <returns></returns>
		protected override bool ForceReadOnly(PropertyDescriptor oProperty)
		{
			switch(oProperty.Name)
			{
				case "StatisticsType":
					if (CollectStatistics == YesNoEnum.No)
						return true;
					break;

				case "GenerateReport":
					// A report is only editable when statistics are collected and a statistics
					// type other than None is chosen.
					if (CollectStatistics == YesNoEnum.No || StatisticsType == LoadStatisticsTypeEnum.None)
						return true;
					break;

				case "HistoryStatisticsType":
					if (CollectStatistics == YesNoEnum.No)
						return true;
					break;

				case "ForceRollup":
					if (CollectStatistics == YesNoEnum.No)
						return true;
					break;
					
				default:
					break;
			}		
			return false;
		}

		/// <param name="statsType"></param>
		/// <returns></returns>
		public bool TypeFilter(LoadStatisticsTypeEnum statsType)
		{
			// Allows a history value only if it fits within StatisticsType. For example, with
			// StatisticsType Space, Space and None pass but All and AccessPath do not. None always
			// passes, and any other enum value is rejected.
			if (statsType == LoadStatisticsTypeEnum.All)
			{
				if (this.StatisticsType == LoadStatisticsTypeEnum.All)
					return true;
			}
			else if (statsType == LoadStatisticsTypeEnum.Space)
			{
				if (this.StatisticsType == LoadStatisticsTypeEnum.All || this.StatisticsType == LoadStatisticsTypeEnum.Space)
					return true;
			}
			else if (statsType == LoadStatisticsTypeEnum.AccessPath)
			{
				if (this.StatisticsType == LoadStatisticsTypeEnum.All || this.StatisticsType == LoadStatisticsTypeEnum.AccessPath)
					return true;
			}
			else if (statsType == LoadStatisticsTypeEnum.None)
				return true;

			return false;
		}

		[GlobalizedCategory("\t General"), GlobalizedName("Collect statistics"), GlobalizedDescription("Keyword: STATISTICS")]
		[DefaultValue(YesNoEnum.No), PropertyChange(true), PropertyOrder(0)]
		public YesNoEnum CollectStatistics { get; set; }

		[GlobalizedCategory("\t General"), GlobalizedName("Statistics type"), GlobalizedDescription("Keyword: UPDATE")]
		[DefaultValue(LoadStatisticsTypeEnum.All), PropertyChange(true), PropertyOrder(1)]
		public LoadStatisticsTypeEnum StatisticsType
		{
			get
			{
				return m_statisticsType;
			}
			set
			{
				// The field is stored first because the checks below read it back through the
				// getter. If history is not None, it follows the new type; for example, history
				// All followed by setting Space gives history Space. A history of None is left as
				// it is, and a type of None forces history to None.
				m_statisticsType = value;
				if (this.StatisticsType == LoadStatisticsTypeEnum.All)
				{
					if (this.HistoryStatisticsType != LoadStatisticsTypeEnum.None)
					{
						this.HistoryStatisticsType = LoadStatisticsTypeEnum.All;
					}
				}
				else if (this.StatisticsType == LoadStatisticsTypeEnum.Space)
				{
					if (this.HistoryStatisticsType != LoadStatisticsTypeEnum.None)
					{
						this.HistoryStatisticsType = LoadStatisticsTypeEnum.Space;
					}
				}
				else if (this.StatisticsType == LoadStatisticsTypeEnum.AccessPath)
				{
					if (this.HistoryStatisticsType != LoadStatisticsTypeEnum.None)
						this.HistoryStatisticsType = LoadStatisticsTypeEnum.AccessPath;
				}
				else if (this.StatisticsType == LoadStatisticsTypeEnum.None)
					this.HistoryStatisticsType = LoadStatisticsTypeEnum.None;
			}
		}

		[GlobalizedCategory("\t General"), GlobalizedName("History statistics"), GlobalizedDescription("Keyword: HISTORY")]
		[DefaultValue(LoadStatisticsTypeEnum.All), PropertyChange(true), PropertyOrder(2)]
		[TypeConverter(typeof(EnumFilteredConverter)), EnumFilter("TypeFilter")]
		public LoadStatisticsTypeEnum HistoryStatisticsType { get; set; }

		[GlobalizedCategory("\t General"), GlobalizedName("Generate report"), GlobalizedDescription("Keyword: REPORT")]
		[DefaultValue(YesNoEnum.Yes), PropertyChange(true), PropertyOrder(3)]
		public YesNoEnum GenerateReport { get; set; }

		[GlobalizedCategory("\t General"), GlobalizedName("Force rollup"), GlobalizedDescription("Keyword: FORCEROLLUP")]
		[DefaultValue(YesNoEnum.No), PropertyChange(true), PropertyOrder(4)]
		public YesNoEnum ForceRollup { get; set; }

		#endregion		//	Properties
	}
}
