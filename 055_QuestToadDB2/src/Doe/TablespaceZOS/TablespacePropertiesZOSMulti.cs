/*
 * Holds the settings for altering several z/OS tablespaces at once in a property grid. Each field
 * starts as "unchanged": either the Unchanged string or null. A value differs from that only after
 * the user edits it. String properties that offer a dropdown share one nested TypeConverter, which
 * builds each list from the property name and puts Unchanged first. PropertyFilter hides DSSize,
 * MaxPartitions and Logged on connections whose major version is below 9. Connection must be set
 * before the grid asks for dropdowns or filters, because both read it.
 */
using Quest.Toad.DB2.Trl.BufferPool;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Tcl.TablespaceZOS;
using Quest.Toad.Db;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Doe.TablespaceZOS
{
	internal class TablespacePropertiesZOSMulti : GlobalizedObject, ICloneable
	{
		
		/// <summary>
		/// The leading spaces and tabs differ for each category, so in ordinal string order General
		/// sorts before Size, Size before Locking, and Locking before Options.
		/// </summary>
		private const string GeneralCatagory = " \t\t\tGeneral";
		private const string SizeCatagory = " \t\tSize";
		private const string LockingCatagory = " \tLocking";
		private const string OptionsCatagory = " Options";
		
		#region Private Variables
		/// <summary>
		/// Every field starts as Unchanged or null, meaning no edit, so only the properties the
		/// user touches hold real values.
		/// </summary>
		private string m_bufferpool = GlobalString.Unchanged;
		private string m_comment = GlobalString.Unchanged;
		private MultiTrueFalseEnum? m_close = null;
		private LockSizeAlterMulti? m_lockSize = null;

		private int? m_ccsid = null;
		private string m_lockMax = GlobalString.Unchanged;
		private MultiTrueFalseEnum? m_logged = null;

		private string m_dssize = GlobalString.Unchanged;
		private short? m_maxRows = null;
		private string m_segmentSize = GlobalString.Unchanged;
		private short? m_maxPartitions = null;		
		#endregion

		public TablespacePropertiesZOSMulti()
		{ }
		/// <summary>
		/// Use this constructor when the grid needs dropdowns or PropertyFilter, since both
		/// dereference Connection.
		/// </summary>
		public TablespacePropertiesZOSMulti(IConnection connection)
		{
			Connection = connection;
		}

		/// <summary>
		/// Allow Bufferpool to be populated from a trl list of bufferpools.
		/// </summary>
		private class TablespaceZOSConverterMulti : TypeConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return true;
			}

			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{

				// Building the buffer pool list goes through the connection, so a wait cursor is
				// shown first.
				Cursor.Current = Cursors.WaitCursor;

				// The converter is only attached to properties of this class, so the instance is
				// cast directly and the property name selects which list to build.
				var 	props 		= (TablespacePropertiesZOSMulti) context.Instance;
				var 	propName 	= context.PropertyDescriptor.Name;


				switch (propName)
				{
					case "Bufferpool":
						return GetBufferpools(props);
					case "SegmentSize":
						return GetSegmentSizes(props);
					case "DSSize":
						return GetDSSizes(props);
					case "LockMax":
						return GetMaxLockSizes(props);
				}

				// Any other property using this converter gets no standard values.
				return null;
			}


			private StandardValuesCollection GetBufferpools(TablespacePropertiesZOSMulti props)
			{

				var 	typeTrl 		= props.Connection.TypeTrl;
				// The buffer pool trl location is formed by appending "BUFFERPOOL" to the
				// connection's type trl location.
				var 	trLoc	= typeTrl.Location + "BUFFERPOOL";
				var 	bufferPoolListTrl	= new BufferPoolListTrl(trLoc, props.Connection);
				// Unchanged is placed ahead of the pool names so the user can pick it to undo an
				// edit.
				var 	bufferPoolNames	= new List<string> { GlobalString.Unchanged };
				bufferPoolNames.AddRange(bufferPoolListTrl.GetTrls().Select((trl) => (trl.Name)).ToList());

				return new StandardValuesCollection(bufferPoolNames);
			}

			private StandardValuesCollection GetSegmentSizes(TablespacePropertiesZOSMulti props)
			{
				// Segment sizes run from 4 to 64 pages in steps of 4, which gives 16 choices after
				// Unchanged.
				return new StandardValuesCollection(new[]
				{	GlobalString.Unchanged,
					"4 Pages", "8 Pages", "12 Pages", "16 Pages", "20 Pages", "24 Pages", "28 Pages", "32 Pages",
					"36 Pages", "40 Pages", "44 Pages", "48 Pages", "52 Pages", "56 Pages", "60 Pages", "64 Pages"
				});
			}
			private StandardValuesCollection GetDSSizes(TablespacePropertiesZOSMulti props)
			{
				var retVal =	new List<string>
								{	GlobalString.Unchanged,
									"1G", "2G", "4G", "8G", "16G", "32G", "64G", "128G", "256G"
								};
				// For example, major version 9 drops 128G and 256G, so the list ends at 64G, while
				// version 10 and above keeps all nine sizes.
				if (props.Connection.Version.Major < 10)
				{
					retVal.Remove("256G");
					retVal.Remove("128G");
				}

				return new StandardValuesCollection(retVal);
			}
			private StandardValuesCollection GetMaxLockSizes(TablespacePropertiesZOSMulti props)
			{
				// Apart from Unchanged, the only choices are SYSTEM and 0.
				return new StandardValuesCollection(new[] {GlobalString.Unchanged, "SYSTEM", "0"});
			}
		}
		
		[Browsable(false)]
		public IConnection Connection { get; set; }

		

		// General-------------------------
		[GlobalizedName("Bufferpool")]
		[GlobalizedCategory(GeneralCatagory)]
		[PropertyOrder(1)]
		[TypeConverter(typeof(TablespaceZOSConverterMulti))]
		public string Bufferpool
		{
			get { return m_bufferpool; }
			set { m_bufferpool = value; }
		}
		/// <summary>
		/// For nullable properties, null stands for "no change" and is displayed as
		/// &lt;Unchanged&gt;.
		/// </summary>
		[GlobalizedNullAs("<Unchanged>")]
		[GlobalizedName("CCSID")]
		[GlobalizedCategory(GeneralCatagory)]
		[PropertyOrder(3)]
		public int? CCSID
		{
			get { return m_ccsid; }
			set { m_ccsid = value; }
		}
		[GlobalizedName("Comment")]
		[GlobalizedCategory(GeneralCatagory)]
		[PropertyOrder(5)]
		public string Comment
		{
			get { return m_comment; }
			set
			{
				// Clearing the comment, whether to null or to empty, resets it to Unchanged rather
				// than storing an empty comment.
				if (string.IsNullOrEmpty(value))
				{
					m_comment = GlobalString.Unchanged;
					return;
				}
				m_comment = value;
			}
		}

		// Size-------------------------
		[GlobalizedName("Dataset/partition size")]
		[GlobalizedCategory(SizeCatagory)]
		[PropertyOrder(1)]
		[TypeConverter(typeof(TablespaceZOSConverterMulti))]
		public string DSSize
		{
			get { return m_dssize; }
			set { m_dssize = value; }
		}
		[GlobalizedNullAs("<Unchanged>")]
		[GlobalizedName("Maximum rows per page")]
		[GlobalizedCategory(SizeCatagory)]
		[PropertyOrder(3)]
		public short? MaxRows
		{
			get { return m_maxRows; }
			set { m_maxRows = value; }
		}
		[GlobalizedName("Segment size")]
		[GlobalizedCategory(SizeCatagory)]
		[PropertyOrder(5)]
		[TypeConverter(typeof(TablespaceZOSConverterMulti))]
		public string SegmentSize
		{
			get { return m_segmentSize; }
			set { m_segmentSize = value; }
		}
		[GlobalizedNullAs("<Unchanged>")]
		[GlobalizedName("Maximum partitions")]
		[GlobalizedCategory(SizeCatagory)]
		[PropertyOrder(7)]
		public short? MaxPartitions
		{
			get { return m_maxPartitions; }
			set { m_maxPartitions = value; }
		}
		
		// Locking-------------------------
		[GlobalizedNullAs("<Unchanged>")]
		[GlobalizedName("Lock size")]
		[GlobalizedCategory(LockingCatagory)]
		[PropertyOrder(1)]
		[Editor(typeof(MultiEnumEditor), typeof(UITypeEditor))]
		public LockSizeAlterMulti? LockSize
		{
			get { return m_lockSize; }
			set { m_lockSize = value; }
		}

		[GlobalizedName("Maximum locks")]
		[GlobalizedCategory(LockingCatagory)]
		[PropertyOrder(3)]
		[TypeConverter(typeof(TablespaceZOSConverterMulti))]
		public string LockMax
		{
			get { return m_lockMax; }
			set { m_lockMax = value; }
		}

		// Options-------------------------
		[GlobalizedNullAs("<Unchanged>")]
		[GlobalizedName("Log changes")]
		[GlobalizedCategory(OptionsCatagory)]
		[PropertyOrder(1)]
		[Editor(typeof(MultiEnumEditor), typeof(UITypeEditor))]
		public MultiTrueFalseEnum? Logged
		{
			get { return m_logged; }
			set { m_logged = value; }
		}

		[GlobalizedNullAs("<Unchanged>")]
		[GlobalizedName("Datasets eligible for close")]
		[GlobalizedCategory(OptionsCatagory)]
		[PropertyOrder(3)]
		[Editor(typeof(MultiEnumEditor), typeof(UITypeEditor))]
		public MultiTrueFalseEnum? Close
		{
			get { return m_close; }
			set { m_close = value; }
		}



		protected override bool ForceReadOnly(PropertyDescriptor oProp)
		{
			// No property is ever forced read-only.
			return false;
		}

		protected override bool PropertyFilter(PropertyDescriptor property)
		{
			// For example, on a version 8 connection DSSize, MaxPartitions and Logged are hidden.
			// Every other property is always shown.
			switch (property.Name)
			{
				case "DSSize":
					if (Connection.Version.Major < 9) return false;
					break;
				case "MaxPartitions":
					if (Connection.Version.Major < 9) return false;
					break;
				case "Logged":
					if (Connection.Version.Major < 9) return false;
					break;
			}

			return true;
		}

		public object Clone()
		{
			// The copy is made with the parameterless constructor, so Connection is left unset on
			// it; only the eleven backing fields are copied.
			var retVal = new TablespacePropertiesZOSMulti();
			retVal.m_bufferpool	 	= m_bufferpool;
			retVal.m_close 			= m_close;
			retVal.m_comment 		= m_comment;
			retVal.m_lockSize 		= m_lockSize;

			retVal.m_lockMax 		= m_lockMax;
			retVal.m_ccsid			= m_ccsid;
			retVal.m_logged			= m_logged;

			retVal.m_dssize 		= m_dssize;
			retVal.m_maxRows 		= m_maxRows;
			retVal.m_maxPartitions 	= m_maxPartitions;
			retVal.m_segmentSize 	= m_segmentSize;
			return retVal;
		}
	}
}
