/*
 * Holds the dataset, sorting and VSAM options of a z/OS reorg utility and shows them as
 * property-grid entries whose category, name, order and editor come from attributes. Construction
 * copies defaults from the global reorg settings into the fields and properties. The second
 * constructor then records the unload type and share level. PropertyFilter reads those two values,
 * the inherited ReorgMode, SortData and the connection's major version to decide which entries are
 * visible. TemplateList supplies the dataset template list used by the template-selection editors.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

using Quest.Toad.Db;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Settings;
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.DB2.Utilities.Templates;
using Quest.Toad.DB2.Trl.DatasetTemplate;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Utilities.Reorg
{
	#region ReorgCODatasetsZOS

	public sealed class ReorgCODatasetsZOS : DB2BaseUtilObject
	{
		#region Members

		/// <summary>
		/// Backing field for UnloadDDN, seeded from the settings' unload template by LoadSettings.
		/// </summary>
		private string m_unloaddn;
		/// <summary>
		/// Backing field for WorkDDN, seeded from the settings' work template by LoadSettings.
		/// </summary>
		private string m_workddn;
		private ReorgSettingsZOS m_settings;
		#endregion

		#region Constructors

		private void LoadSettings()
		{
			// When the shared z/OS reorg settings are null, every field and property keeps its
			// type default: null strings, false and zero.
			m_settings = DB2Settings.Instance.ZOSSettings.ReorgSettingsZOS;
			if (this.m_settings != null)
			{
				this.m_unloaddn = this.m_settings.UnloadTemplate;
				this.m_workddn = this.m_settings.WorkTemplate;
				this.Reuse = this.m_settings.DoNotDeleteVSAMDatasets;
				this.Preformat = this.m_settings.PreformatAllIndexPages;
				this.SortNum = this.m_settings.NumberOfSortWorkDatasets;
				this.SortDevice = this.m_settings.DeviceForWorkDatasets;
			}
		}

		[Browsable(false)]
		public ReorgCODatasetsZOS(IConnection connection)
		{
			// The connection is assigned before LoadSettings runs, and TemplateList and
			// PropertyFilter read it later.
			this.Connection = connection;
			LoadSettings();
		}

		/// <summary>
		/// Chains to the connection constructor so the settings are loaded first, then stores the
		/// unload type and share level that PropertyFilter consults.
		/// </summary>
		[Browsable(false)]
		public ReorgCODatasetsZOS(IConnection _connection, ReorgCOGeneralZOS.UnloadTypeEnum _unloadtype, ShrLevelEnum shrLevel)
				: this(_connection)
		{
			this.UnloadType = _unloadtype;
			this.ShrLevel = shrLevel;
		}
		#endregion

		#region Properties

		/// <summary>
		/// Kept out of the grid and out of XML serialization; set by the constructor and used by
		/// PropertyFilter to decide visibility.
		/// </summary>
		[Browsable(false), XmlIgnore]
		public ReorgCOGeneralZOS.UnloadTypeEnum UnloadType { get; set; }
		[Browsable(false), XmlIgnore]
		public ShrLevelEnum ShrLevel{ get; set; }


		[GlobalizedCategory("\t VSAM Dataset Options"),
			GlobalizedName("Do not delete and define VSAM datasets"),
			GlobalizedDescription("Keyword: REUSE (ignored for LOB tablespaces)"),
			System.ComponentModel.DefaultValue(false),
			PropertyOrder(1)]
		public bool Reuse { get; set; }

		[GlobalizedCategory("\t VSAM Dataset Options"),
			GlobalizedName("Preformat all index pages during reorg"),
			GlobalizedDescription("Keyword: PREFORMAT (ignored for LOB tablespaces)"),
			System.ComponentModel.DefaultValue(false),
			PropertyOrder(2)]
		public bool Preformat { get; set; }

		[GlobalizedCategory("\t\t Sorting/Performance Options"),
			GlobalizedName("Sort by clustering index"),
			GlobalizedDescription("Keyword: SORTDATA"),
			System.ComponentModel.DefaultValue(true),
			PropertyOrder(1),
			PropertyChange(true)]
		public bool SortData { get; set; }

		[GlobalizedCategory("\t\t Sorting/Performance Options"),
			GlobalizedName("Recluster and unload by clustering index"),
			GlobalizedDescription("Keyword: RECLUSTER"),
			System.ComponentModel.DefaultValue(DefaultYesNoEnum.Default),
			PropertyOrder(2)]
		public DefaultYesNoEnum Recluster { get; set; }

		[GlobalizedCategory("\t\t Sorting/Performance Options"),
			GlobalizedName("No unload dataset needed"),
			GlobalizedDescription("Keyword: NOSYSREC"),
			System.ComponentModel.DefaultValue(false),
			PropertyOrder(3)]
		public bool NoSysRec { get; set; }

		[GlobalizedCategory("\t\t\t Temporary Sort Datasets"),
			GlobalizedName("Number of sort work datasets"),
			GlobalizedDescription("Keyword: SORTNUM"),
			PropertyOrder(1)]
		public int SortNum{ get; set; }

		[GlobalizedCategory("\t\t\t Temporary Sort Datasets"),
			GlobalizedName("Device for work datasets"),
			GlobalizedDescription("Keyword: SORTDEVT"),
			PropertyOrder(2)]
		public string SortDevice { get; set; }

		[GlobalizedCategory("\t\t\t\t Reorg Datasets"),
			GlobalizedName("Unload"),
			GlobalizedDescription("Keyword: UNLDDN"),
			PropertyEditorType(typeof(TemplateSelectionControl)),
			Editor(typeof(ModalPropertyEditor), typeof(System.Drawing.Design.UITypeEditor)),
			PropertyOrder(1)]
		public string UnloadDDN
		{
			get { return m_unloaddn; }
			set { m_unloaddn = value; }
		}

		[GlobalizedCategory("\t\t\t\t Reorg Datasets"),
			GlobalizedName("Punch"),
			GlobalizedDescription("Keyword: PUNCHDDN"),
			PropertyEditorType(typeof(TemplateSelectionControl)),
			Editor(typeof(ModalPropertyEditor), typeof(System.Drawing.Design.UITypeEditor)),
			System.ComponentModel.DefaultValue("SYSPUNCH"),
			PropertyOrder(4)]
		public string PunchDDN { get; set; }

		[GlobalizedCategory("\t\t\t\t Reorg Datasets"),
			GlobalizedName("Discard"),
			GlobalizedDescription("Keyword: DISCARDDN"),
			PropertyEditorType(typeof(TemplateSelectionControl)),
			Editor(typeof(ModalPropertyEditor), typeof(System.Drawing.Design.UITypeEditor)),
			PropertyOrder(5)]
		public string DiscardDDN { get; set; }

		[GlobalizedCategory("\t\t\t\t Reorg Datasets"),
			GlobalizedName("Work"),
			GlobalizedDescription("Keyword: WORKDDN"),
			PropertyEditorType(typeof(TemplateSelectionControl)),
			Editor(typeof(ModalPropertyEditor), typeof(System.Drawing.Design.UITypeEditor)),
			PropertyOrder(5),
		]
		public string WorkDDN
		{
			get { return m_workddn; }
			set { m_workddn = value; }
		}

		/// <summary>
		/// Builds a new DatasetTemplateListTrl on every read, located at the connection's type TRL
		/// location with "REORGZOSTEMPLATES" appended; reading it with a null Connection throws.
		/// </summary>
		[Browsable(false), XmlIgnore]
		public ITrl TemplateList
		{
			get
			{
				ITrl typeTrl = this.Connection.TypeTrl;
				string location = typeTrl.Location + "REORGZOSTEMPLATES";
				return new DatasetTemplateListTrl(location, this.Connection);
			}
		}
		#endregion

		#region Methods

		/// <summary>
		/// Adds no rule of its own, so read-only state comes entirely from the base class.
		/// </summary>
		protected override bool ForceReadOnly(PropertyDescriptor oProp)
		{
			return base.ForceReadOnly(oProp);
		}

		/// <summary>
		/// Returns true to show a property in the grid; any name that matches no case stays
		/// visible.
		/// </summary>
		protected override bool PropertyFilter(PropertyDescriptor oProp)
		{
			switch (oProp.Name)
			{
				case "Punch":
					return this.ReorgMode == ReorgModeEnum.Tablespace && (UnloadType == ReorgCOGeneralZOS.UnloadTypeEnum.Only || UnloadType == ReorgCOGeneralZOS.UnloadTypeEnum.Pause);
				case "SortData":
					return this.ReorgMode == ReorgModeEnum.Tablespace && (ShrLevel != ShrLevelEnum.Change);
				case "Recluster":
					// Example: on a major-version-11 connection in tablespace mode, with SortData
					// false, ShrLevel other than Change and UnloadType Only, Recluster is shown.
					// Turning SortData on hides it again.
					return this.Connection.Version.Major >= 11 && this.ReorgMode == ReorgModeEnum.Tablespace && (this.SortData == false && ShrLevel != ShrLevelEnum.Change) && (UnloadType == ReorgCOGeneralZOS.UnloadTypeEnum.Only || UnloadType == ReorgCOGeneralZOS.UnloadTypeEnum.External);
				case "Preformat":
					// Preformat is hidden whenever the unload type is Only or External, and is
					// otherwise shown regardless of reorg mode.
					return (UnloadType != ReorgCOGeneralZOS.UnloadTypeEnum.Only && UnloadType != ReorgCOGeneralZOS.UnloadTypeEnum.External);
				case "NoSysRec":
				case "UnloadDDN":
				case "PunchDDN":
				case "DiscardDDN":
					// The unload, punch and discard dataset names and NOSYSREC apply only to
					// tablespace reorgs, while WorkDDN below is shown only for index reorgs.
					return this.ReorgMode == ReorgModeEnum.Tablespace;
				case "WorkDDN":
					return this.ReorgMode == ReorgModeEnum.Index;
			}
			return true;
		}
		#endregion
	}
	#endregion
}
