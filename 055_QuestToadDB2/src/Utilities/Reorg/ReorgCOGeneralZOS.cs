/*
 * Holds the general and criteria options of a z/OS reorg utility as properties laid out for a
 * property grid, and filters them by name against the current settings. PropertyFilter reads
 * ReorgMode, ShareLevel, the unload type, the Use* switches and the connection's major version, so
 * the set of properties that pass changes as those values change. Nearly every property is an
 * auto-property. Only OffPosLimit and IndRefLimit have backing fields seeded to 10. The
 * constructor starts ShareLevel at None, so FastSwitch is filtered out until ShareLevel is
 * changed.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.Db;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.DB2.Utilities.Common;
using Quest.Toad.DB2.Settings;
using Quest.Toad.DB2.Utilities.Rebuild;

namespace Quest.Toad.DB2.Utilities.Reorg
{
	public sealed class ReorgCOGeneralZOS : DB2BaseUtilObject
	{
        /// <summary>
        /// Offset and indirect reference limits default to 10.
        /// </summary>
        private int m_offposlimit = 10; 
		/// <summary>
		/// Backs IndRefLimit; its 10 matches the DefaultValue(10) on that property.
		/// </summary>
		private int m_indreflimit = 10; 

		/// <summary>
		/// In the filter, Continue and Pause let KeepDictionary through and External lets NoPad
		/// through, so Only passes neither of the two.
		/// </summary>
		public enum UnloadTypeEnum
		{
			Continue,
			Pause,
			Only,
			External
		}

		/// <summary>
		/// ShareLevel starts at None, which makes PropertyFilter return false for FastSwitch.
		/// </summary>
		public ReorgCOGeneralZOS()
		{
			ShareLevel = ShrLevelEnum.None;
		}
		/// <summary>
		/// Chains to the parameterless constructor, so ShareLevel is set before the connection is
		/// stored.
		/// </summary>
		public ReorgCOGeneralZOS(IConnection _conn) : this()
		{
			this.Connection = _conn;
		}

		/// <summary>
		/// Not shown in the grid and not serialized; the filter reads it for FastSwitch and for the
		/// UseOffPosLimit, UseIndRefLimit, Rebalance and Log group.
		/// </summary>
		[Browsable(false),
		 XmlIgnore(),
		 PropertyChangeAttribute(true)]
		public ShrLevelEnum ShareLevel
		{
			get;
			set;
		}

		[GlobalizedCategory("	 Unload Options"), GlobalizedNameAttribute("Unload specification"),
		 GlobalizedDescriptionAttribute("Keyword: UNLOAD (ignored for LOB tablespaces)"),
		 PropertyChangeAttribute(true),
		 DefaultValue(UnloadTypeEnum.Continue),
         PropertyOrderAttribute(1)]
		public UnloadTypeEnum UnloadType
		{
			get;
			set;
		}

		[GlobalizedCategory("		 General"), GlobalizedNameAttribute("Only reorganize tablespaces in reorg pending status"),
		 GlobalizedDescriptionAttribute("Keyword: SCOPE"),
		 DefaultValue(RebuildIXCmdPropZOS.ScopeEnum.All),
         PropertyOrderAttribute(1)]
		public RebuildIXCmdPropZOS.ScopeEnum Scope
		{
			get;
			set;
		}

		[GlobalizedCategory("		 General"), GlobalizedNameAttribute("Set new partition boundaries"),
		 GlobalizedDescriptionAttribute("Keyword: REBALANCE"),
		 DefaultValue(false),
         PropertyOrderAttribute(2)]
		public bool Rebalance
		{
			get;
			set;
		}

		[GlobalizedCategory("		 General"), GlobalizedNameAttribute("Log records during reorg"),
		 GlobalizedDescriptionAttribute("Keyword: LOG"),
		 DefaultValue(YesNoEnum.Yes),
         PropertyOrderAttribute(3)]
		public YesNoEnum Log
		{
			get;
			set;
		}

		[GlobalizedCategory("		 General"), GlobalizedNameAttribute("Keep dictionary"),
		 GlobalizedDescriptionAttribute("Keyword: KEEPDICTIONARY"),
		 DefaultValue(false),
         PropertyOrderAttribute(4)]
		public bool KeepDictionary
		{
			get;
			set;
		}

		[GlobalizedCategory("		 General"), GlobalizedNameAttribute("Fast switch"),
		 GlobalizedDescriptionAttribute("Keyword: FASTSWITCH"),
		 DefaultValue(true),
         PropertyOrderAttribute(5)]
		public bool FastSwitch
		{
			get;
			set;
		}

		[GlobalizedCategory("		 General"), GlobalizedNameAttribute("Pad variable-length columns"),
		 GlobalizedDescriptionAttribute("Keyword: NOPAD"),
		 DefaultValue(false),
         PropertyOrderAttribute(6)]
		public bool NoPad
		{
			get;
			set;
		}

		[GlobalizedCategory("		 General"), GlobalizedNameAttribute("Reorganize clone tables only"),
		 GlobalizedDescriptionAttribute("Keyword: CLONE"),
		 DefaultValue(false),
		 PropertyChangeAttribute(true),
         PropertyOrderAttribute(7)]
		public bool Clone
		{
			get;
			set;
		}

		[GlobalizedCategory("		 General"), GlobalizedNameAttribute("Parallel subtasks"),
			PropertyChangeAttribute(true),
			GlobalizedDescriptionAttribute("Keyword: PARALLEL. Max number of parallel subtasks."),
			PropertyOrderAttribute(8)]
		public bool UseParallel
		{
			get;
			set;
		}

		/// <summary>
		/// Passes the filter only while UseParallel is true.
		/// </summary>
		[GlobalizedCategory("		 General"), GlobalizedNameAttribute("Number of parallel subtasks"),
		 GlobalizedDescriptionAttribute("Keyword: PARALLEL. Max number of parallel subtasks."),
		 DefaultValue(0),
         PropertyOrderAttribute(9)]
		public short ParallelSubtasks
		{
			get;
			set;
		}


        /// <summary>
        /// Passes only in Index mode on major version 11 or later. UseParallel needs Tablespace
        /// mode, so the two never pass together.
        /// </summary>
        [GlobalizedCategory("		 General"), GlobalizedNameAttribute("RBA\\LRSN conversion"),
        GlobalizedDescriptionAttribute("Keyword: RBALRSN_CONVERSION. Specifies the RBA or LRSN format"),
        PropertyOrderAttribute(8)]
        public UtilityCommonEnums.UtilityRbalrsnConverionEnum RBALRSN
        {
            get;
            set;
        }

		[GlobalizedCategory("			 Criteria options"), GlobalizedNameAttribute("Specify offset position limit"),
		 PropertyChangeAttribute(true),
		 DefaultValue(YesNoEnum.No),
         PropertyOrderAttribute(1)]
		public YesNoEnum UseOffPosLimit
		{
			get;
			set;
		}

		[GlobalizedCategory("			 Criteria options"), GlobalizedNameAttribute("Offset position limit"),
		 GlobalizedDescriptionAttribute("Keyword: OFFPOSLIMIT (ignored for LOB tablespaces)"),
		DefaultValue(10),
         PropertyOrderAttribute(2)]
		public int OffPosLimit {
			get {
				return m_offposlimit;
			}
			set {
				m_offposlimit = value;
			}
		}

		[GlobalizedCategory("			 Criteria options"), GlobalizedNameAttribute("Specify indirect reference limit"),
		 PropertyChangeAttribute(true),
		 DefaultValue(YesNoEnum.No),
         PropertyOrderAttribute(3)]
		public YesNoEnum UseIndRefLimit
		{
			get;
			set;
		}

        [GlobalizedCategory("			 Criteria options"), GlobalizedNameAttribute("Indirect reference limit"),
         GlobalizedDescriptionAttribute("Keyword: INDREFLIMIT (ignored for LOB tablespaces)"),
        DefaultValue(10),
         PropertyOrderAttribute(4)]
		public int IndRefLimit {
			get {
				return m_indreflimit;
			}
			set {
				m_indreflimit = value;
			}
		}

		[GlobalizedCategory("			 Criteria options"), GlobalizedNameAttribute("Specify leaf distribution limit"),
		 PropertyChangeAttribute(true),
		 DefaultValue(YesNoEnum.No),
		 PropertyOrderAttribute(3)]
		public YesNoEnum UseLeafDistLimit
		{
			get;
			set;
		}

		[GlobalizedCategory("			 Criteria options"), GlobalizedNameAttribute("Leaf distribution limit"),
		 GlobalizedDescriptionAttribute("Keyword: LEAFDISTLIMIT"),
		 DefaultValue(200),
		 PropertyOrderAttribute(4)]
		public int LeafDistLimit
		{
			get;
			set;
		}

		[GlobalizedCategory("			 Criteria options"), GlobalizedNameAttribute("Report only"),
		 GlobalizedDescriptionAttribute("Keyword: REPORTONLY"),
		 DefaultValue(false),
         PropertyOrderAttribute(5)]
		public bool ReportOnly
		{
			get;
			set;
		}

		#region DB2BaseUtilObject
		/// <summary>
		/// Adds nothing to the base rule; no property is made read-only here.
		/// </summary>
		protected override bool ForceReadOnly(System.ComponentModel.PropertyDescriptor oProp)
		{
			return base.ForceReadOnly(oProp);
		}

		/// <summary>
		/// Returns, by property name, whether the property passes. Names without a case pass
		/// unconditionally.
		/// </summary>
		protected override bool PropertyFilter(PropertyDescriptor oProp)
		{
			#region CASE oProp.Name
			switch (oProp.Name)
			{
				case "FastSwitch":
					// False when ShareLevel is None or Clone is true; for example, ShareLevel
					// Change with Clone false gives true.
					return ((this.ShareLevel == ShrLevelEnum.None) || Clone == true ? false : true);

				case "KeepDictionary":
					// Requires Tablespace mode together with an unload type of Continue or Pause.
					return ((this.ReorgMode == ReorgModeEnum.Tablespace && (this.UnloadType == UnloadTypeEnum.Continue || this.UnloadType == UnloadTypeEnum.Pause)) ? true : false);

				case "NoPad":
					// Requires both External unload and Tablespace mode.
					return ((this.UnloadType == UnloadTypeEnum.External && this.ReorgMode == ReorgModeEnum.Tablespace) ? true : false);

				case "OffPosLimit":
					// The limit value is shown while UseOffPosLimit is Yes and hidden while it is
					// No.
					return ((this.UseOffPosLimit == YesNoEnum.Yes && this.ReorgMode == ReorgModeEnum.Tablespace) ? true : false);

				case "IndRefLimit":
					// The same test as OffPosLimit, here driven by UseIndRefLimit.
					return ((this.UseIndRefLimit == YesNoEnum.Yes && this.ReorgMode == ReorgModeEnum.Tablespace) ? true : false);

				// These four share one rule: Tablespace mode and any share level except Change.
				case "UseOffPosLimit":
				case "UseIndRefLimit":
				case "Rebalance":
				case "Log":
					return ((this.ReorgMode == ReorgModeEnum.Tablespace && !(this.ShareLevel == ShrLevelEnum.Change)) ? true : false);

				case "LeafDistLimit":
					// Needs Index mode and its own switch at Yes. In Tablespace mode it is
					// filtered out even when the switch is Yes.
					return ((this.ReorgMode == ReorgModeEnum.Index && this.UseLeafDistLimit == YesNoEnum.Yes) ? true : false);

				case "UseLeafDistLimit":
					// The switch itself depends only on Index mode.
					return ((this.ReorgMode == ReorgModeEnum.Index) ? true : false);

				case "ReportOnly":
					// Example: in Tablespace mode with UseOffPosLimit Yes and UseIndRefLimit No,
					// this is shown, because only one of the two switches has to be Yes. In Index
					// mode it follows UseLeafDistLimit instead.
					return ((((this.ReorgMode == ReorgModeEnum.Tablespace) && (this.UseOffPosLimit == YesNoEnum.Yes || this.UseIndRefLimit == YesNoEnum.Yes)) || (this.ReorgMode == ReorgModeEnum.Index && UseLeafDistLimit == YesNoEnum.Yes)) ? true : false);

				case "Clone":
                    // The null check comes first, so a missing connection yields false before
                    // Version is read. Major version 8 gives false; 9 or later gives true.
                    return (this.Connection != null && !(this.Connection.Version.Major < 9) ? true : false);

                case "ParallelSubtasks":
                    return (UseParallel == true ? true : false);

                case "UseParallel":
                    // Needs a connection of major version 11 or later and Tablespace mode. With
                    // major version 10 this gives false, and ParallelSubtasks still follows
                    // UseParallel.
                    return (this.Connection != null && this.Connection.Version.Major >= 11 && this.ReorgMode == ReorgModeEnum.Tablespace ? true : false);

                case "RBALRSN":
                    return (this.Connection != null && this.Connection.Version.Major >= 11 && this.ReorgMode == ReorgModeEnum.Index ? true : false);

				default:
					// Covers UnloadType, Scope, Rebalance-independent options such as
					// KeepDictionary's neighbours, and any name added later without a case.
					return true;
			}
			#endregion
		}
		#endregion DB2BaseUtilObject

	}
}
