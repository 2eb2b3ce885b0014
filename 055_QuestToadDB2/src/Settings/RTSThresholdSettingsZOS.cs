/*
 * Holds the threshold values used for tablespace and index reorg, copy and runstats checks on ZOS,
 * plus one warning percentage and two display colors. The class is a set of fields behind plain
 * pass-through properties. Attributes on each property give the display name, category group,
 * position and default that a property grid shows, so the configuration control can edit this same
 * object in place. Persistence goes through ISerializable: GetObjectData and the (info, context)
 * constructor both hand the whole object to ModuleSettings helpers, so there is no per-field
 * serialization code here.
 */
using System;
using System.Runtime.Serialization;
using System.Drawing;
using System.ComponentModel;

using Quest.Toad.Settings;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Settings
{
	/// <summary>
	/// Threshold settings on ZOS
	/// </summary>
	[Serializable]
	public sealed class RTSThresholdSettingsZOS : GlobalizedObject, ISerializable
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public RTSThresholdSettingsZOS()
		{
		}

		#region ISerializable

		/// <summary>
		/// Deserializes the specified info.
		/// </summary>
		/// <param name="info">The info.</param>
		/// <param name="context">The context.</param>
		public RTSThresholdSettingsZOS(SerializationInfo info, StreamingContext context)
		{
			// Field initializers run before this body in every constructor, so each field starts
			// at its declared default and keeps it unless CustomDeserializer writes a value over
			// it.
			ModuleSettings.CustomDeserializer(this, info, context);
		}

		#endregion

		#region Own members

		/// <summary>
		/// Each initializer here must equal the DefaultValue attribute on its property, because the
		/// property grid compares the current value with that attribute to show it as changed and
		/// to reset it; if the two differ, a fresh object already looks edited.
		/// </summary>
		private int m_tsReorgDays = 7;
		/// <summary>
		/// Percentages are stored as short, so the grid accepts any value from -32768 to 32767, and
		/// nothing in this class confines them to 0 through 100.
		/// </summary>
		private short m_tsReorgUpdatedPct = 20;
		private short m_tsReorgOverflowPct = 10;
		private int m_tsReorgMassDeletes = 0;
		private int m_tsReorgExtents = 50;
		private short m_tsReorgUnchunkedPct = 20;
		private short m_tsReorgUnclusteredPct = 10;

		/// <summary>
		/// Index reorg limits share names and defaults with the tablespace set and add
		/// append-insert, pseudo-delete and tree-level limits; in turn they lack the unchunked and
		/// unclustered percentages that tablespaces have.
		/// </summary>
		private int m_ixReorgDays = 7;
		private short m_ixReorgUpdatedPct = 20;
		private short m_ixReorgOverflowPct = 10;
		private int m_ixReorgMassDeletes = 0;
		private int m_ixReorgExtents = 50;
		private short m_ixReorgAppendInsertPct = 10;
		private short m_ixReorgPseudoDeletePct = 10;
		private int m_ixReorgNumLevels = 0;

		/// <summary>
		/// Copy limits are a day count and two percentages per object kind, with defaults 7, 10 and
		/// 20 for both tablespace and index.
		/// </summary>
		private int m_tsCopyDays = 7;
		private short m_tsCopyUpdatedPct = 10;
		private short m_tsCopyChangedPct = 20;
		private int m_ixCopyDays = 7;
		private short m_ixCopyUpdatedPct = 10;
		private short m_ixCopyChangedPct = 20;

		/// <summary>
		/// Runstats limits are a day count, a changed-row percentage and a mass-delete count for
		/// each object kind, with defaults 7, 20 and 0.
		/// </summary>
		private int m_tsStatsDays = 7;
		private short m_tsStatsChangedPct = 20;
		private int m_tsStatsMassDeletes = 0;
		private int m_ixStatsDays = 7;
		private short m_ixStatsChangedPct = 20;
		private int m_ixStatsMassDeletes = 0;

		/// <summary>
		/// This is a single warning percentage for the whole object, grouped in the grid with the
		/// two colors that follow.
		/// </summary>
		private short m_warnThresholdPct = 90;

		/// <summary>
		/// Color is a value type, so these start as the named colors Yellow and Coral; their
		/// properties carry no DefaultValue attribute, so the grid has no default to compare them
		/// with or reset them to.
		/// </summary>
		private Color m_warningColor = Color.Yellow;
		private Color m_severeColor = Color.Coral;
		#endregion

		#region TS Reorg
		/// <summary>
		/// RTS.REORGLASTTIME
		/// </summary>
		[GlobalizedNameAttribute("Days elapsed")]
		[GlobalizedCategoryAttribute(" Since last tablespace reorg")]
		[PropertyOrder(1)]
		[DefaultValue(7)]
		public int TsReorgDays
		{
			// Like every property in this class, the getter and setter pass the field straight
			// through: any int, including zero or a negative number, is stored as given and read
			// back unchanged.
			get { return m_tsReorgDays; }
			set { m_tsReorgDays = value; }
		}

		/// <summary>
		/// RTS.INSERTS+RTS.UPDATES+RTS.DELETES
		/// </summary>
		[GlobalizedNameAttribute("Percent of updated rows")]
		[GlobalizedCategoryAttribute(" Since last tablespace reorg")]
		[PropertyOrder(3)]
		[DefaultValue(20)]
		public short TsReorgUpdatedPct
		{
			get { return m_tsReorgUpdatedPct; }
			set
			{
				m_tsReorgUpdatedPct = value;
			}
		}

		/// <summary>
		/// RTS.REORGUNCLUSTINS
		/// </summary>
		[GlobalizedNameAttribute("Percent of overflow rows")]
		[GlobalizedCategoryAttribute(" Since last tablespace reorg")]
		[PropertyOrder(4)]
		[DefaultValue(10)]
		public short TsReorgOverflowPct
		{
			get { return m_tsReorgOverflowPct; }
			set { m_tsReorgOverflowPct = value; }
		}

		/// <summary>
		/// RTS.REORGMASSDELETE
		/// </summary>
		[GlobalizedNameAttribute("Number of mass deletes")]
		[GlobalizedCategoryAttribute(" Since last tablespace reorg")]
		[PropertyOrder(5)]
		[DefaultValue(0)]
		public int TsReorgMassDeletes
		{
			get { return m_tsReorgMassDeletes; }
			set { m_tsReorgMassDeletes = value; }
		}

		/// <summary>
		/// RTS.REORGNEAROFFPOSF+RTS.REORGFARAOFFPOSF+RTS.REORGFARINDSNS
		/// </summary>
		[GlobalizedNameAttribute("Number of extents")]
		[GlobalizedCategoryAttribute(" Since last tablespace reorg")]
		[PropertyOrder(6)]
		[DefaultValue(50)]
		public int TsReorgExtents
		{
			// Extents is an int count with default 50, the same as IxReorgExtents, while the
			// percentages beside it are short.
			get { return m_tsReorgExtents; }
			set { m_tsReorgExtents = value; }
		}

		/// <summary>
		/// RTS.REORGUNCLUSTINS
		/// </summary>
		[GlobalizedNameAttribute("Percent of unchunked LOBs")]
		[GlobalizedCategoryAttribute(" Since last tablespace reorg")]
		[PropertyOrder(7)]
		[DefaultValue(20)]
		public short TsReorgUnchunkedPct
		{
			get { return m_tsReorgUnchunkedPct; }
			set
			{
				m_tsReorgUnchunkedPct = value;
			}
		}

		/// <summary>
		/// RTS.REORGUNCLUSTINS
		/// </summary>
		[GlobalizedNameAttribute("Percent of unclustered rows")]
		[GlobalizedCategoryAttribute(" Since last tablespace reorg")]
		[PropertyOrder(8)]
		[DefaultValue(10)]
		public short TsReorgUnclusteredPct
		{
			get { return m_tsReorgUnclusteredPct; }
			set { m_tsReorgUnclusteredPct = value; }
		}
		#endregion TS Reorg

		#region Index Reorg
		/// <summary>
		/// RTS.REORGLASTTIME
		/// </summary>
		[GlobalizedNameAttribute("Days elapsed")]
		[GlobalizedCategoryAttribute(" Since last index reorg")]
		[PropertyOrder(1)]
		[DefaultValue(7)]
		public int IxReorgDays
		{
			// This property shares the display name "Days elapsed" with TsReorgDays and with the
			// copy and runstats day counts, so only the category string, leading space included,
			// tells them apart in the grid. That string must match exactly for properties to fall
			// into the same group.
			get { return m_ixReorgDays; }
			set { m_ixReorgDays = value; }
		}

		/// <summary>
		/// RTS.INSERTS+RTS.UPDATES+RTS.DELETES
		/// </summary>
		[GlobalizedNameAttribute("Percent of updated rows")]
		[GlobalizedCategoryAttribute(" Since last index reorg")]
		[PropertyOrder(3)]
		[DefaultValue(20)]
		public short IxReorgUpdatedPct
		{
			get { return m_ixReorgUpdatedPct; }
			set
			{
				m_ixReorgUpdatedPct = value;
			}
		}

		/// <summary>
		/// RTS.REORGOVERFLOW
		/// </summary>
		[GlobalizedNameAttribute("Percent of overflow rows")]
		[GlobalizedCategoryAttribute(" Since last index reorg")]
		[PropertyOrder(4)]
		[DefaultValue(10)]
		public short IxReorgOverflowPct
		{
			get { return m_ixReorgOverflowPct; }
			set { m_ixReorgOverflowPct = value; }
		}

		/// <summary>
		/// RTS.REORGMASSDELETE
		/// </summary>
		[GlobalizedNameAttribute("Number of mass deletes")]
		[GlobalizedCategoryAttribute(" Since last index reorg")]
		[PropertyOrder(5)]
		[DefaultValue(0)]
		public int IxReorgMassDeletes
		{
			get { return m_ixReorgMassDeletes; }
			set { m_ixReorgMassDeletes = value; }
		}

		/// <summary>
		/// RTS.REORGNEAROFFPOS+RTS.REORGFARAOFFPOS+RTS.REORGFARINDREF
		/// </summary>
		[GlobalizedNameAttribute("Number of extents")]
		[GlobalizedCategoryAttribute(" Since last index reorg")]
		[PropertyOrder(6)]
		[DefaultValue(50)]
		public int IxReorgExtents
		{
			get { return m_ixReorgExtents; }
			set { m_ixReorgExtents = value; }
		}

		/// <summary>
		/// RTS.REORGINSERTS
		/// </summary>
		[GlobalizedNameAttribute("Percent inserted")]
		[GlobalizedCategoryAttribute(" Since last index reorg")]
		[PropertyOrder(7)]
		[DefaultValue(10)]
		public short IxReorgAppendInsertPct
		{
			get { return m_ixReorgAppendInsertPct; }
			set
			{
				m_ixReorgAppendInsertPct = value;
			}
		}

		/// <summary>
		/// RTS.REORGPSEUDIDELETES
		/// </summary>
		[GlobalizedNameAttribute("Percent pseudo deleted")]
		[GlobalizedCategoryAttribute(" Since last index reorg")]
		[PropertyOrder(8)]
		[DefaultValue(10)]
		public short IxReorgPseudoDeletePct
		{
			get { return m_ixReorgPseudoDeletePct; }
			set
			{
				m_ixReorgPseudoDeletePct = value;
			}
		}

		/// <summary>
		/// RTS.REORGLEAFFAR
		/// </summary>
		[GlobalizedNameAttribute("Number of tree levels")]
		[GlobalizedCategoryAttribute(" Since last index reorg")]
		[PropertyOrder(9)]
		[DefaultValue(0)]
		public int IxReorgNumLevels
		{
			get { return m_ixReorgNumLevels; }
			set { m_ixReorgNumLevels = value; }
		}
		#endregion Index Reorg

		#region TS Copy
		/// <summary>
		/// RTS.REORGLASTTIME
		/// </summary>
		[GlobalizedNameAttribute("Days elapsed")]
		[GlobalizedCategoryAttribute(" Since last tablespace copy")]
		[PropertyOrder(1)]
		[DefaultValue(7)]
		public int TsCopyDays
		{
			// Copy day counts default to 7, the same as the reorg and runstats day counts, so a
			// fresh object uses one week for every day-based limit.
			get { return m_tsCopyDays; }
			set { m_tsCopyDays = value; }
		}

		/// <summary>
		/// RTS.COPYUPDATEDPAGES
		/// </summary>
		[GlobalizedNameAttribute("Percent of updated pages")]
		[GlobalizedCategoryAttribute(" Since last tablespace copy")]
		[PropertyOrder(3)]
		[DefaultValue(10)]
		public short TsCopyUpdatedPct
		{
			get { return m_tsCopyUpdatedPct; }
			set
			{
				m_tsCopyUpdatedPct = value;
			}
		}

		/// <summary>
		/// RTS.INSERTS+RTS.UPDATES+RTS.DELETES
		/// </summary>
		[GlobalizedNameAttribute("Percent of changed rows")]
		[GlobalizedCategoryAttribute(" Since last tablespace copy")]
		[PropertyOrder(4)]
		[DefaultValue(20)]
		public short TsCopyChangedPct
		{
			get { return m_tsCopyChangedPct; }
			set
			{
				m_tsCopyChangedPct = value;
			}
		}
		#endregion TS Copy

		#region Index Copy
		/// <summary>
		/// RTS.REORGLASTTIME
		/// </summary>
		[GlobalizedNameAttribute("Days elapsed")]
		[GlobalizedCategoryAttribute(" Since last index copy")]
		[PropertyOrder(5)]
		[DefaultValue(7)]
		public int IxCopyDays
		{
			get { return m_ixCopyDays; }
			set { m_ixCopyDays = value; }
		}

		/// <summary>
		/// RTS.COPYUPDATEDPAGES
		/// </summary>
		[GlobalizedNameAttribute("Percent of updated pages")]
		[GlobalizedCategoryAttribute(" Since last index copy")]
		[PropertyOrder(7)]
		[DefaultValue(10)]
		public short IxCopyUpdatedPct
		{
			get { return m_ixCopyUpdatedPct; }
			set
			{
				m_ixCopyUpdatedPct = value;
			}
		}

		/// <summary>
		/// RTS.INSERTS+RTS.UPDATES+RTS.DELETES
		/// </summary>
		[GlobalizedNameAttribute("Percent of changed rows")]
		[GlobalizedCategoryAttribute(" Since last index copy")]
		[PropertyOrder(8)]
		[DefaultValue(20)]
		public short IxCopyChangedPct
		{
			get { return m_ixCopyChangedPct; }
			set
			{
				m_ixCopyChangedPct = value;
			}
		}
		#endregion Index Copy

		#region TS Statistics
		/// <summary>
		/// RTS.RUNSTATSLASTTIME
		/// </summary>
		[GlobalizedNameAttribute("Days elapsed")]
		[GlobalizedCategoryAttribute(" Since last tablespace runstats")]
		[PropertyOrder(1)]
		[DefaultValue(7)]
		public int TsStatsDays
		{
			get { return m_tsStatsDays; }
			set { m_tsStatsDays = value; }
		}

		/// <summary>
		/// RTS.INSERTS+RTS.UPDATES+RTS.DELETES
		/// </summary>
		[GlobalizedNameAttribute("Percent of changed rows")]
		[GlobalizedCategoryAttribute(" Since last tablespace runstats")]
		[PropertyOrder(8)]
		[DefaultValue(20)]
		public short TsStatsChangedPct
		{
			get { return m_tsStatsChangedPct; }
			set
			{
				m_tsStatsChangedPct = value;
			}
		}

		/// <summary>
		/// RTS.RUNSTATSMASSDELETE
		/// </summary>
		[GlobalizedNameAttribute("Number of mass deletes")]
		[GlobalizedCategoryAttribute(" Since last tablespace runstats")]
		[PropertyOrder(5)]
		[DefaultValue(0)]
		public int TsStatsMassDeletes
		{
			get { return m_tsStatsMassDeletes; }
			set { m_tsStatsMassDeletes = value; }
		}
		#endregion TS Statistics

		#region Index Statistics
		/// <summary>
		/// RTS.RUNSTATSLASTTIME
		/// </summary>
		[GlobalizedNameAttribute("Days elapsed")]
		[GlobalizedCategoryAttribute(" Since last index runstats")]
		[PropertyOrder(5)]
		[DefaultValue(7)]
		public int IxStatsDays
		{
			get { return m_ixStatsDays; }
			set { m_ixStatsDays = value; }
		}

		/// <summary>
		/// RTS.INSERTS+RTS.UPDATES+RTS.DELETES
		/// </summary>
		[GlobalizedNameAttribute("Percent of changed rows")]
		[GlobalizedCategoryAttribute(" Since last index runstats")]
		[PropertyOrder(8)]
		[DefaultValue(20)]
		public short IxStatsChangedPct
		{
			get { return m_ixStatsChangedPct; }
			set
			{
				m_ixStatsChangedPct = value;
			}
		}

		/// <summary>
		/// RTS.RUNSTATSMASSDELETE
		/// </summary>
		[GlobalizedNameAttribute("Number of mass deletes")]
		[GlobalizedCategoryAttribute(" Since last index runstats")]
		[PropertyOrder(5)]
		[DefaultValue(0)]
		public int IxStatsMassDeletes
		{
			get { return m_ixStatsMassDeletes; }
			set { m_ixStatsMassDeletes = value; }
		}
		#endregion Index Statistics

		#region TS Colors
		[GlobalizedNameAttribute("Percent of threshold for warning")]
		[GlobalizedCategoryAttribute(" Warning threshold and colors")]
		[PropertyOrder(1)]
		[DefaultValue(90)]
		public short WarnThresholdPct
		{
			get { return m_warnThresholdPct; }
			set
			{
				// A value above 100 is stored like any other short; the default of 90 equals the
				// field initializer, so a fresh object does not show this property as changed.
				m_warnThresholdPct = value;
			}
		}

		/// <summary>
		/// Warning color
		/// </summary>
		[GlobalizedNameAttribute("Color for warning values")]
		[GlobalizedCategoryAttribute(" Warning threshold and colors")]
		[PropertyOrder(2)]
		public Color WarningColor
		{
			// Color is returned by value, so changing a returned Color never changes the setting;
			// to change it, assign a new Color through the setter.
			get { return m_warningColor; }
			set { m_warningColor = value; }
		}

		/// <summary>
		/// Severe color
		/// </summary>
		[GlobalizedNameAttribute("Color for severe values")]
		[GlobalizedCategoryAttribute(" Warning threshold and colors")]
		[PropertyOrder(3)]
		public Color SevereColor
		{
			get { return m_severeColor; }
			set { m_severeColor = value; }
		}
		#endregion

		#region ISerializable
		/// <summary>
		/// Serialize
		/// </summary>
		/// <param name="info">Serializatiion info</param>
		/// <param name="context">streaming context</param>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// This passes the whole instance to ModuleSettings.CustomSerializer. Keep it paired
			// with the deserializing constructor: ISerializable restores the object through that
			// (info, context) constructor, so what is written here must match what
			// CustomDeserializer reads.
			ModuleSettings.CustomSerializer(this, info, context);
		}
		#endregion ISerializable
	}
}
