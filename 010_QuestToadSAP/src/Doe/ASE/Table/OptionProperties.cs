/*
 * Holds a table's storage options (index compression, residual data erasure, table compression and
 * LOB compression level) for editing in a property grid, where the attributes supply each option's
 * label, category, order and help text. PropertyFilter hides options that the connected server's
 * version does not offer. Clone copies every setting, including the alter flag, into a new
 * instance bound to the same trl.
 */
using System;
using System.ComponentModel;
using Quest.Toad.Db;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.SAP.Doe.ASE.Index;
using Quest.Toad.SAP.Util;
using Quest.Toad.Trl;

namespace Quest.Toad.SAP.Doe.ASE.Table
{
	public sealed class OptionProperties : GlobalizedObject, ICloneable, IPropertiesWithAlter
	{
		private readonly IConnection connection;
		private readonly ITrl trl;
		private IndexCompressionEnum indexCompression;
		private EraseResidualEnum eraseResidualData;
		private TableCompressionEnum _compression;

		/// <summary>
		/// Leaves the three enum fields and LOBCompressionLevel at their default values.
		/// </summary>
		public OptionProperties(ITrl trl)
		{
			this.trl = trl;
			connection = trl.Connection;
		}

		/// <summary>
		/// Used by Clone, which sets the two remaining values afterwards.
		/// </summary>
		public OptionProperties(ITrl trl, IndexCompressionEnum indexCompression, EraseResidualEnum eraseResidualData, TableCompressionEnum compression)
		{
			this.trl = trl;
			connection = trl.Connection;
			this.indexCompression = indexCompression;
			this.eraseResidualData = eraseResidualData;
			this._compression = compression;
		}

		[GlobalizedName("Index Compression"),
		 GlobalizedCategory("General"),
		 PropertyOrder(1),
		 GlobalizedDescription(
			"• NONE – indexes on the specified table are not compressed.\r\n• PAGE – all indexes on the specified table are compressed."),
		 Quest.Toad.GlobalizedProperties.PropertyChange(true),
		 TypeConverter(typeof(HideEnumItemOnAlterConverter))]
		public IndexCompressionEnum IndexCompression
		{
			get { return indexCompression; }
			set { indexCompression = value; }
		}

		/// <summary>
		/// Not shown in the grid, but Clone copies it.
		/// </summary>
		[Browsable(false)]
		public bool IsAlter
		{
			get;
			set;
		}

		[GlobalizedName("Erase Residual Data"),
		 GlobalizedCategory("General"),
		 PropertyOrder(4),
		 GlobalizedDescription("Set if residual data should be erased"),
		 Quest.Toad.GlobalizedProperties.PropertyChange(true),
		 TypeConverter(typeof(HideEnumItemOnAlterConverter))]
		public EraseResidualEnum EraseResidualData
		{
			get { return eraseResidualData; }
			set { eraseResidualData = value; }
		}

		[GlobalizedName("Table Compression"),
		 GlobalizedCategory("General"),
		 PropertyOrder(2),
		 GlobalizedDescription(
			"• None - table is not compressed.\r\n• Row - Used to compress individual rows in a table.\r\n• Page - Used to compress the amount of data redundancy on a page.\r\n" +
			"[NOTE: The compression is enabled for all columns. To disable compression for particular column,\r\ngo to Columns and disable compression for individual columns]"),
		 Quest.Toad.GlobalizedProperties.PropertyChange(true)]
		public TableCompressionEnum TableCompression
		{
			get { return _compression; }
			set { _compression = value; }
		}

		[GlobalizedName("LOB Compression Level"),
		 GlobalizedCategory("General"),
		 PropertyOrder(3),
		 GlobalizedDescription(
			"• Off - No LOB compression\r\n• 1 - 9 - Higher compression ratio (ZLib algorithm), where 9 provides the best compression ratio but heaviest CPU usage.\r\n• 100 or 101 - Lower CPU usage and execution time (FastLZ algorithm)")]
		public LOBCompressionTableEnum LOBCompressionLevel
		{
			get;
			set;
		}

		/// <summary>
		/// Returning false hides the property in the grid. For example, a 15.7 server shows
		/// TableCompression and LOBCompressionLevel but hides EraseResidualData and
		/// IndexCompression, while a 16.0 server shows all four.
		/// </summary>
		protected override bool PropertyFilter(PropertyDescriptor oProp)
		{
			switch (oProp.Name)
			{
				case "TableCompression":
				case "LOBCompressionLevel":
					// The version is read from trl.Connection on each call, not from the stored
					// connection field.
					return trl.Connection.Version >= new DatabaseVersion("15.7");
				case "EraseResidualData":
				case "IndexCompression":
					return trl.Connection.Version >= new DatabaseVersion("16.0");
			}
			// Every property not named above, IsAlter included, is always kept.
			return true;
		}

		/// <summary>
		/// The new object shares the same trl instance. LOBCompressionLevel and IsAlter are set in
		/// the initializer because no constructor takes them.
		/// </summary>
		public object Clone()
		{
			return new OptionProperties(trl, indexCompression, eraseResidualData, _compression)
			{
				LOBCompressionLevel = LOBCompressionLevel,
				IsAlter = IsAlter
			};
		}
	}
}
