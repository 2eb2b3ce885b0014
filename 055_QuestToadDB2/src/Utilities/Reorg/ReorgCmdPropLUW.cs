/*
 * Collects the options of a DB2 LUW reorg command for a table or index as property-grid entries,
 * starting in offline mode. The ExecutionMode setter clears ReclaimExtents when switching to
 * offline and then raises the inherited update notification. ForceReadOnly locks ReclaimExtents in
 * that same mode. PropertyFilter shows or hides each entry based on the object type, the execution
 * mode, the Convert/Cleanup pair and the connection's database version.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Parse;
using Quest.Toad.DB2.Utilities.Base;

namespace Quest.Toad.DB2.Utilities.Reorg
{
	/// <summary>
	/// Command properties for LUW reorg command.
	/// </summary>
	public sealed class ReorgCmdPropLUW : DB2BaseUtilObject
	{
		#region Members

		/// <summary>
		/// Backing field for ExecutionMode. The constructor sets it directly to Offline, which
		/// bypasses the setter and its notification.
		/// </summary>
		private ReorgExecutionMode m_enumExecutionMode;
		#endregion

		#region Constructors

		public ReorgCmdPropLUW(string objSchema, string objName)
			: base(objSchema, objName)
		{
			this.m_enumExecutionMode = ReorgExecutionMode.Offline;
		}

		#endregion

		#region Properties

		#region Offline properties

		[GlobalizedCategory(" Offline"),
			GlobalizedName("Reorg long/LOB data"),
			GlobalizedDescription("Reorg long/LOB data")]
		public Boolean LongLobData { get; set; }

		[GlobalizedCategory(" Offline"),
			GlobalizedName("Allow access through index"),
			GlobalizedDescription("Allow access through index")]
		public Boolean IndexScan { get; set; }

		[GlobalizedCategory(" Offline"),
			GlobalizedName("Dictionary options"),
			GlobalizedDescription("Keep or replace the existing compression dictionary")]
		public ReorgDictionaryEnum EnumDictionary { get; set; }
		#endregion

		#region Online properties

		[GlobalizedCategory(" Online"),
			GlobalizedName("Do not truncate table"),
			GlobalizedDescription("Reorg long/LOB data")]
		public TruncateTable NoTruncate { get; set; }

		[GlobalizedCategory(" Online"),
			GlobalizedName("Online processing"),
			GlobalizedDescription("Allow access through index")]
		public ReorgInplaceEnum EnumInplaceCommands { get; set; }
		#endregion

		#region Execution list

		[GlobalizedCategory(" Execution Mode"),
			GlobalizedName("Execute"),
			GlobalizedDescription("Online/Offline")]
		public ReorgExecutionMode ExecutionMode
		{
			get { return this.m_enumExecutionMode; }
			set
			{
				this.m_enumExecutionMode = value;
				// ReclaimExtents cannot stay on in offline mode: it is cleared here, and
				// ForceReadOnly keeps it locked while offline.
				if (value == ReorgExecutionMode.Offline)
				{
					this.ReclaimExtents = false;
				}
				// Raised after both the field and ReclaimExtents are updated, so listeners see the
				// final state.
				this.OnPropertiesUpdated(this, null);
			}
		}
		#endregion

		#region General properties

		// available to offline also

		[GlobalizedCategory(" General"),
			GlobalizedName("Table access"),
			GlobalizedDescription("Access allowed during processing")]
		public UtilAccessEnum TableAccess { get; set; }
		#endregion

		#region Index properties

		[GlobalizedCategory(" Index"),
			GlobalizedName("Convert"),
			GlobalizedDescription("Convert type 1 indexes to type 2"),
			PropertyChange(true)]
		public bool Convert { get; set; }

		[GlobalizedCategory(" Index"),
			GlobalizedName("Cleanup only"),
			GlobalizedDescription("Perform cleanup instead of full reorg"),
			PropertyChange(true)]
		public ReorgCleanupEnum Cleanup { get; set; }

		[GlobalizedCategory(" Index"),
			GlobalizedName("Rebuild"),
			GlobalizedDescription("Perform cleanup instead of full reorg"),
			PropertyChange(true)]
		public bool RebuildIndex { get; set; }

		[GlobalizedCategory(" Index"),
			GlobalizedName("Reclaim"),
			GlobalizedDescription("Perform cleanup instead of full reorg"),
			PropertyChange(true)]
		public bool ReclaimIndexExtents { get; set; }

		[GlobalizedCategory(" Index"),
			GlobalizedName("Reclaim Extents"),
			GlobalizedDescription("Specifies the table to reorganize and reclaim extents that are not being used."),
			PropertyChange(true)]
		public bool ReclaimExtents { get; set; }

		[GlobalizedCategory(" Index"),
			GlobalizedName("Full reorg table respecting PCTFREE"),
			GlobalizedDescription("Full reorganize")]
		public bool Full { get; set; }

		[GlobalizedCategory(" Index"),
			GlobalizedName("Cleanup Overflows"),
			GlobalizedDescription("Cleanup Overflows")]
		public bool CleanupOverflows { get; set; }

		#endregion

		#endregion

		#region Methods

		/// <summary>
		/// Delegates to the name-based overload, so visibility depends only on the property name.
		/// </summary>
		protected override bool PropertyFilter(PropertyDescriptor oProp)
		{
			return PropertyFilter(oProp.Name);
		}

		private bool PropertyFilter(string name)
		{
			// Without a connection the version counts as 0.0. That hides every entry gated on V10,
			// V105 or major version 9, and leaves Convert to the object-type check alone.
			DatabaseVersion version = (this.Connection != null) ? this.Connection.Version : new DatabaseVersion(0, 0);
			switch (name)
			{
				case "RebuildIndex":
				case "ReclaimIndexExtents":
					if (version.CompareTo(Constants.Versions.V10) >= 0 && this.ObjectType == DB2ObjTypeEnum.Index)
					{
						return true;
					}
					return false;
				case "ReclaimExtents":
					if (this.ObjectType == DB2ObjTypeEnum.Table)
					{
						return true;
					}
					return false;
				case "CleanupOverflows":
				case "Full":
					if (version.CompareTo(Constants.Versions.V105) >= 0)
					{
						return true;
					}
					return false;
				case "ExecutionMode":
					return this.ObjectType == DB2ObjTypeEnum.Table;
				case "LongLobData":
				case "IndexScan":
					return this.ExecutionMode == ReorgExecutionMode.Offline;
				case "EnumInplaceCommands":
				case "NoTruncate":
					// In-place and truncate options need online mode and an object that is not an
					// index.
					return this.ExecutionMode == ReorgExecutionMode.Online  && this.ObjectType != DB2ObjTypeEnum.Index;
				case "Cleanup":
					// Cleanup and Convert exclude each other: Cleanup shows only while Convert is
					// false, and Convert shows only while Cleanup is None.
					return this.ObjectType == DB2ObjTypeEnum.Index && this.Convert == false;
				case "Convert":
					// From V97 on, Convert is always hidden. Below V97, for an index with Cleanup
					// None it shows, but choosing any cleanup value hides it.
					if (version.CompareTo(Constants.Versions.V97) >= 0)
					{
						return false;
					}
					return this.ObjectType == DB2ObjTypeEnum.Index && this.Cleanup == ReorgCleanupEnum.None;
				case "EnumDictionary":
					// Dictionary options show only in offline mode and on major version 9 or
					// later.
					return this.ExecutionMode == ReorgExecutionMode.Offline  && (version.Major >= 9) ;
			}
			return true;
		}

		protected override bool ForceReadOnly(PropertyDescriptor property)
		{
			string name = property.Name;
			// Only ReclaimExtents can become read-only here, and only in offline mode; the null
			// check keeps unnamed descriptors editable.
			return name != null && name == "ReclaimExtents" && this.ExecutionMode == ReorgExecutionMode.Offline;
		}

		protected override void Dispose(bool disposing)
		{
			// Adds no cleanup of its own beyond what the base class does.
			base.Dispose(disposing);
		}
		#endregion
	}
}
