/*
 * Holds the options for DB2 LUW SET INTEGRITY commands for a property grid, seeded from the shared
 * SetIntegritySettingsLUW settings at construction. Properties are grouped by integrity mode into
 * general, off mode, immediate checked and immediate unchecked categories. Changing IntegrityMode
 * calls back into the owning SetIntegrityForm so the grid can refresh, and two overrides then
 * decide from the current values which properties are shown and which are read-only. A table
 * reference object supplies the schema and name of the target table.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.DB2.Settings.LUW;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;
using Quest.Toad.Db;

namespace Quest.Toad.DB2.Utilities.SetIntegrity
{
	internal sealed class SetIntegrityOptions : DB2BaseUtilObject
	{
		/// <summary>
		/// Read once in the constructor and its values copied into the properties; nothing in this
		/// class writes property edits back to it.
		/// </summary>
		private readonly SetIntegritySettingsLUW m_settings;
		private ITrl tableTrl;
		/// <summary>
		/// PropertyFilter compares this connection's version, so it must not be null when the grid
		/// asks about the version-gated properties.
		/// </summary>
		private readonly IConnection connection;
		private SetIntegrityForm editor;

		public SetIntegrityOptions(IConnection connection, SetIntegrityForm editor)
		{
			this.connection = connection;
			// Editor has to be set before IntegrityMode below, because the IntegrityMode setter
			// calls editor.UpdateProperties() and would throw with a null editor.
			Editor = editor;

			//initialize from settings
			m_settings = DB2Settings.Instance.LUWSettings.SetIntegritySettings;
			IntegrityMode = m_settings.IntegrityMode;

			AccessMode = m_settings.AccessMode;
			CascadeMode = m_settings.CascadeMode;
			DescendentTypes = m_settings.DescendentTypes;
			DescendentTypeMQTable = m_settings.DescendentTypeMQTable;
			DescendentTypeFKTables = m_settings.DescendentTypeFKTables;
			DescendentTypeStagingTables = m_settings.DescendentTypeStagingTables;

			OnlineOptions = m_settings.OnlineOptions;
			GenerateIdentity = m_settings.GenerateIdentity;
			QueryOptimization = m_settings.QueryOptimization;
			RefreshAgeAny = m_settings.RefreshAgeAny;
			Incremental = m_settings.Incremental;
			ForceGenerated = m_settings.ForceGenerated;
			Prune = m_settings.Prune;
			FullAccess = m_settings.FullAccess;

			IntegrityOptions = m_settings.IntegrityOptions;
			CheckForeignKeys = m_settings.CheckForeignKeys;
			CheckChecks = m_settings.CheckChecks;
			CheckMaterializedQuery = m_settings.CheckMaterializedQuery;
			CheckGeneratedColumn = m_settings.CheckGeneratedColumn;
			CheckStaging = m_settings.CheckStaging;
			FullAccessUnchecked = m_settings.FullAccessUnchecked;
		}

		/// <summary>
		/// Write-only, so the grid has nothing to show; it only supplies the form that the
		/// IntegrityMode setter calls back.
		/// </summary>
		[Browsable(false)]
		public SetIntegrityForm Editor
		{
			set { editor = value; }
		}

		[Browsable(false)]
		public ITrl TableTrl
		{
			get { return tableTrl; }
			set { tableTrl = value; }
		}

		/// <summary>
		/// TableName and TableSchema both read through the parser of TableTrl, so TableTrl must be
		/// assigned before either is read.
		/// </summary>
		[Browsable(false)]
		public string TableName
		{
			get { return tableTrl.Parser.DatabaseObject; }
		}

		[Browsable(false)]
		public string TableSchema
		{
			get { return tableTrl.Parser.Schema; }
		}


		#region General properties

		private IntegrityModeEnum integrityMode;

		[GlobalizedName("Set integrity mode")]
		[GlobalizedCategory(" General")]
		[PropertyOrder(1)]
		[PropertyChange(true)]
		public IntegrityModeEnum IntegrityMode
		{
			get { return integrityMode; }
			// Every assignment, including the one in the constructor, asks the editor to refresh,
			// since both filter overrides depend on this mode.
			set
			{
				integrityMode = value;
				editor.UpdateProperties();
			}
		}

		[GlobalizedName("Generate separate command per table")]
		[GlobalizedCategory(" General")]
		[PropertyOrder(2)]
		[PropertyChange(true)]
		public bool SingleCommands { get; set; }

		#endregion

		#region Off Mode Options properties

		[GlobalizedName("Access mode")]
		[GlobalizedCategory("Off Mode Options")]
		[PropertyOrder(1)]
		[PropertyChange(true)]
		public AccessModeEnum AccessMode { get; set; }

		private CascadeModeEnum cascadeMode;

		[GlobalizedName("Cascade mode")]
		[GlobalizedCategory("Off Mode Options")]
		[PropertyOrder(2)]
		[PropertyChange(true)]
		public CascadeModeEnum CascadeMode
		{
			get { return cascadeMode; }
			set { cascadeMode = value; }
		}

		private DescendentTypesEnum descendentTypes;

		[GlobalizedName("Descendent types")]
		[GlobalizedCategory("Off Mode Options")]
		[PropertyOrder(3)]
		[PropertyChange(true)]
		public DescendentTypesEnum DescendentTypes
		{
			get { return descendentTypes; }
			set { descendentTypes = value; }
		}

		[GlobalizedName("  Materialized query tables")]
		[GlobalizedCategory("Off Mode Options")]
		[PropertyOrder(4)]
		public bool DescendentTypeMQTable { get; set; }

		[GlobalizedName("  Foreign key tables")]
		[GlobalizedCategory("Off Mode Options")]
		[PropertyOrder(5)]
		public bool DescendentTypeFKTables { get; set; }

		[GlobalizedName("  Staging tables")]
		[GlobalizedCategory("Off Mode Options")]
		[PropertyOrder(6)]
		public bool DescendentTypeStagingTables { get; set; }

		#endregion

		#region Immediate Checked Options properties

		private OnlineOptionsEnum onlineOptions;

		[GlobalizedName("Online mode")]
		[GlobalizedCategory("Immediate Checked Options")]
		[PropertyOrder(1)]
		public OnlineOptionsEnum OnlineOptions
		{
			get { return onlineOptions; }
			set { onlineOptions = value; }
		}

		[GlobalizedName("Generate identity")]
		[GlobalizedCategory("Immediate Checked Options")]
		[PropertyOrder(2)]
		[PropertyChange(true)]
		public bool GenerateIdentity { get; set; }

		private QueryOptimizationEnum queryOptimization;

		[GlobalizedName("Query optimization")]
		[GlobalizedCategory("Immediate Checked Options")]
		[PropertyOrder(3)]
		[PropertyChange(true)]
		public QueryOptimizationEnum QueryOptimization
		{
			get { return queryOptimization; }
			set { queryOptimization = value; }
		}

		[GlobalizedName("  Refresh age any")]
		[GlobalizedCategory("Immediate Checked Options")]
		[PropertyOrder(4)]
		[PropertyChange(true)]
		public bool RefreshAgeAny { get; set; }

		private IncrementalOptionsEnum incremental;

		[GlobalizedName("Incremental")]
		[GlobalizedCategory("Immediate Checked Options")]
		[PropertyOrder(5)]
		[PropertyChange(true)]
		public IncrementalOptionsEnum Incremental
		{
			get { return incremental; }
			set { incremental = value; }
		}

		[GlobalizedName("Force generated")]
		[GlobalizedCategory("Immediate Checked Options")]
		[PropertyOrder(6)]
		[PropertyChange(true)]
		public bool ForceGenerated { get; set; }

		[GlobalizedName("Prune")]
		[GlobalizedCategory("Immediate Checked Options")]
		[PropertyOrder(7)]
		[PropertyChange(true)]
		public bool Prune { get; set; }

		[GlobalizedName("Full access")]
		[GlobalizedCategory("Immediate Checked Options")]
		[PropertyOrder(8)]
		[PropertyChange(true)]
		public bool FullAccess { get; set; }

		#endregion

		#region Immediate Unchecked Options properties

		private IntegrityOptionsEnum integrityOptions;

		[GlobalizedName("Integrity options")]
		[GlobalizedCategory("Immediate Unchecked Options")]
		[PropertyOrder(1)]
		[PropertyChange(true)]
		public IntegrityOptionsEnum IntegrityOptions
		{
			get { return integrityOptions; }
			set { integrityOptions = value; }
		}

		[GlobalizedName("  Referential constraints")]
		[GlobalizedCategory("Immediate Unchecked Options")]
		[PropertyOrder(2)]
		public bool CheckForeignKeys { get; set; }

		[GlobalizedName("  Check constraints")]
		[GlobalizedCategory("Immediate Unchecked Options")]
		[PropertyOrder(3)]
		public bool CheckChecks { get; set; }

		[GlobalizedName("  Materialized query table")]
		[GlobalizedCategory("Immediate Unchecked Options")]
		[PropertyOrder(4)]
		public bool CheckMaterializedQuery { get; set; }

		[GlobalizedName("  Generated column")]
		[GlobalizedCategory("Immediate Unchecked Options")]
		[PropertyOrder(5)]
		public bool CheckGeneratedColumn { get; set; }

		[GlobalizedName("  Staging")]
		[GlobalizedCategory("Immediate Unchecked Options")]
		[PropertyOrder(6)]
		public bool CheckStaging { get; set; }

		[GlobalizedName("Full access")]
		[GlobalizedCategory("Immediate Unchecked Options")]
		[PropertyOrder(7)]
		[PropertyChange(true)]
		public bool FullAccessUnchecked { get; set; }

		#endregion

		/// <summary>
		/// Decides visibility from current values; the five unchecked constraint choices need
		/// IntegrityOptions Specify and mode Unchecked, e.g. Specify with mode Checked hides all
		/// five.
		/// </summary>
		protected override bool PropertyFilter(System.ComponentModel.PropertyDescriptor property)
		{
			switch (property.Name)
			{
				case "CheckForeignKeys":
				case "CheckChecks":
				case "CheckMaterializedQuery":
				case "CheckGeneratedColumn":
				case "CheckStaging":
					return IntegrityOptions == IntegrityOptionsEnum.Specify && IntegrityMode == IntegrityModeEnum.Unchecked;
				case "DescendentTypeMQTable":
				case "DescendentTypeFKTables":
				case "DescendentTypeStagingTables":
					// Descendent type checkboxes appear only for Specify under Off mode;
					// ForceReadOnly further requires immediate cascading before they can be
					// edited.
					return DescendentTypes == DescendentTypesEnum.Specify && IntegrityMode == IntegrityModeEnum.Off;
				case "OnlineOptions":
				case "GenerateIdentity":
				case "QueryOptimization":
				case "RefreshAgeAny":
					// Compared as versions against V9, so these four options are hidden on older
					// servers; Incremental, ForceGenerated, Prune and FullAccess are not gated
					// this way.
					return connection.Version >= Constants.Versions.V9;
				default:
					return true;
			}
		}

		/// <summary>
		/// Returns true for properties that are locked under the current mode; any name not listed
		/// stays editable.
		/// </summary>
		protected override bool ForceReadOnly(System.ComponentModel.PropertyDescriptor property)
		{
			switch (property.Name)
			{
				case "AccessMode":
				case "CascadeMode":
					// Access and cascade mode are editable only in Off mode, so any other mode
					// locks them.
					return IntegrityMode != IntegrityModeEnum.Off;
				case "OnlineOptions":
				case "GenerateIdentity":
				case "QueryOptimization":
				case "Incremental":
				case "ForceGenerated":
				case "Prune":
				case "FullAccess":
				case "ExceptionTable":
					// The checked-mode options are editable only while IntegrityMode is Checked.
					return IntegrityMode != IntegrityModeEnum.Checked;
				case "RefreshAgeAny":
					// Needs both Checked mode and query optimization using the refresh deferred
					// table; e.g. Checked with any other optimization choice keeps it locked.
					return ((IntegrityMode != IntegrityModeEnum.Checked)
						|| QueryOptimization != QueryOptimizationEnum.UsingRefreshDeferredTable);
				case "IntegrityOptions":
				case "FullAccessUnchecked":
					// These unlock only in Unchecked mode; the individual constraint checkboxes
					// are not listed here and are governed by PropertyFilter instead.
					return IntegrityMode != IntegrityModeEnum.Unchecked;
				case "DescendentTypes":
				case "DescendentTypeMQTable":
				case "DescendentTypeFKTables":
				case "DescendentTypeStagingTables":
					// Descendent choices are editable only when integrity is off and cascading is
					// immediate.
					return CascadeMode != CascadeModeEnum.Immediate || IntegrityMode != IntegrityModeEnum.Off;
				default:
					return false;
			}
		}
	}
}
