/*
 * Holds the options for rebuilding an index (storage extents, logging, parallel degree, prefix
 * compression and tablespace) for display in a globalized property grid. Extent strings are
 * normalized on every set. Degree is shown only while Parallel is true, and the compression column
 * count only while Compress is true. The copy constructor backs Clone, so a dialog can keep an
 * unchanged copy.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Text;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Exceptions;
using Quest.Toad.Util;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Oracle.Doe.Common.Attributes.Physical;
using Quest.Toad.Oracle.Doe.Common.Enums;
using Quest.Toad.Oracle.Doe.Utils;
using Quest.Toad.Oracle.Trl.Tablespace;

namespace Quest.Toad.Oracle.Doe.Index.Operations
{
	public sealed class IndexRebuildProperties : GlobalizedObject, ICloneable
	{
		#region Private Member Variables
		/// <summary>
		/// Used only to build the tablespace list offered by the Tablespace editor.
		/// </summary>
		private IConnection connection;
		/// <summary>
		/// Extent and percent fields start as DoeUtils.DefaultValueString rather than empty.
		/// </summary>
		private string initial = DoeUtils.DefaultValueString;
		private string next = DoeUtils.DefaultValueString;
		private string percentIncrease = DoeUtils.DefaultValueString;
		private EnumStorageUnit initialUnits;
		private EnumStorageUnit nextUnits;

		private IndexRebuildLoggingEnum logging;
		private bool parallel;
		private string degree;

		private bool compress;
		private string columns;

		private ITrl tablespace;
		#endregion

		#region Contructor
		public IndexRebuildProperties(IConnection connection)
		{
			this.connection = connection;
		}
		#endregion

		#region Storage Attributes
		#region Initial Extent
		[Editor(typeof(PhysicalAttributesFieldEditor), typeof(UITypeEditor))]
		[GlobalizedName("Initial Extent")]
		[GlobalizedCategory(" Storage")]
		[PropertyOrder(1)]
		public string InitialExtent
		{
			get { return this.initial; }
			set
			{
				// The stored value is always the normalized form, not the raw input. The
				// inequality check only skips assigning an identical string.
				string temp = DoeUtils.GrepStringDefault(value);

				if (this.initial != temp)
				{
					this.initial = temp;
				}
			}
		}
		#endregion

		#region Initial Units
		[GlobalizedName("Initial Extent Units")]
		[GlobalizedCategory(" Storage")]
		[PropertyOrder(2)]
		public EnumStorageUnit InitialUnits
		{
			get { return this.initialUnits; }
			set { this.initialUnits = value; }
		}
		#endregion

		#region Next
		[Editor(typeof(PhysicalAttributesFieldEditor), typeof(UITypeEditor))]
		[GlobalizedName("Next Extent")]
		[GlobalizedCategory(" Storage")]
		[PropertyOrder(3)]
		public string NextExtent
		{
			get { return next; }
			set {
				// Normalized the same way as InitialExtent.
				string temp = DoeUtils.GrepStringDefault(value);

				if (next != temp)
				{
					next = temp;
				}
			}
		}
		#endregion

		#region Next Units
		[GlobalizedName("Next Extent Units")]
		[GlobalizedCategory(" Storage")]
		[PropertyOrder(4)]
		public EnumStorageUnit NextUnits
		{
			get { return nextUnits; }
			set { nextUnits = value; }
		}
		#endregion

		#region Percent Increase
		[Editor(typeof(PhysicalAttributesFieldEditor), typeof(UITypeEditor))]
		[GlobalizedName("Percent Increase")]
		[GlobalizedCategory(" Storage")]
		[PropertyOrder(7)]
		public string PercentIncrease
		{
			get { return percentIncrease; }
			set {
				// Normalized the same way as InitialExtent.
				string temp = DoeUtils.GrepStringDefault(value);

				if (percentIncrease != temp)
				{
					percentIncrease = temp;
				}
			}
		}
		#endregion
		#endregion

		#region Modifers Attributes
		#region Logging
		[GlobalizedName("Logging")]
		[GlobalizedCategory("Modifiers")]
		[PropertyOrder(1)]
		public IndexRebuildLoggingEnum Logging
		{
			get { return logging; }
			set { logging = value; }
		}
		#endregion

		#region Parallel
		[GlobalizedName("Parallel")]
		[GlobalizedCategory("Modifiers")]
		[PropertyChange(true)]
		[PropertyOrder(2)]
		public bool Parallel
		{
			get { return parallel; }
			set { parallel = value; }
		}
		#endregion

		#region Degree
		[Editor(typeof(PhysicalAttributesFieldEditor), typeof(UITypeEditor))]
		[GlobalizedName("Degree")]
		[GlobalizedCategory("Modifiers")]
		[PropertyOrder(3)]
		public string Degree
		{
			get { return degree; }
			// Stored as given, without the validation CompressPrefixColumns applies.
			set { degree = value; }
		}
		#endregion
		#endregion

		#region Compress Attributes
		#region Compress
		[GlobalizedName("Compress")]
		[GlobalizedCategory("Modifiers")]
		[PropertyChange(true)]
		[PropertyOrder(4)]
		public bool Compress
		{
			get { return compress; }
			set { compress = value; }
		}
		#endregion

		#region Compress Keep Columns
		[Editor(typeof(PhysicalAttributesFieldEditor), typeof(UITypeEditor))]
		[GlobalizedName("Columns")]
		[GlobalizedCategory("Modifiers")]
		[PropertyOrder(5)]
		public string CompressPrefixColumns
		{
			get { return columns; }
			set
			{
				// Accepted values are empty, the localized Default text, or an integer; anything
				// else raises InformationException. The value is assigned only after the check passes.
				int temp;
				// For example, 3 passes TryParse and is stored. 3.5 fails and throws, leaving the
				// previous value in place.
				if (!string.IsNullOrEmpty(value) && (value != Global.GetString("Default")) && !int.TryParse(value, out temp))
				{
					throw new InformationException(Global.GetString("Only integer values allowed"));
				}
				columns = value;
			}
		}
		#endregion
		#endregion

		#region Tablespace
		/// <summary>
		/// The editor attribute names TablespaceList as the source of choices, shown by name.
		/// </summary>
		[TrlEditorAttribute("TablespaceList", TrlDisplayType.Name)]
		[Editor(typeof(TrlEditor), typeof(UITypeEditor))]
		[GlobalizedName("Tablespace")]
		[GlobalizedCategory("Modifiers")]
		[PropertyOrder(6)]
		[GlobalizedDescription("The tablespace where this index is stored.")]
		public ITrl Tablespace
		{
			get { return tablespace; }
			set { tablespace = value; }
		}

		[Browsable(false)]
		public ITrl TablespaceList
		{
			// A new list object is built on each read, rooted at the schema location plus
			// /TABLESPACES. For example, a location of /DB gives /DB/TABLESPACES.
			get { return new TablespaceListTrl(connection.SchemaTrl.Location + "/TABLESPACES", connection); }
		}
		#endregion

		#region Overloads
		/// <summary>
		/// Returning false hides the property from the grid. Each dependent field is therefore
		/// visible only while its flag is set.
		/// </summary>
		protected override bool PropertyFilter(PropertyDescriptor oProp)
		{
			switch (oProp.Name)
			{
				case "CompressPrefixColumns":
					return compress;

				case "Degree":
					return parallel;
			}

			// Every other property is always shown.
			return true;
		}
		#endregion

		#region ICloneable Members
		/// <summary>
		/// Copies every field. The connection and tablespace objects are shared with the source,
		/// not duplicated.
		/// </summary>
		public IndexRebuildProperties(IndexRebuildProperties indexRebuildProperties)
		{
			this.connection = indexRebuildProperties.connection;
			this.initial = indexRebuildProperties.initial;
			this.initialUnits = indexRebuildProperties.initialUnits;
			this.next = indexRebuildProperties.next;
			this.nextUnits = indexRebuildProperties.nextUnits;
			this.percentIncrease = indexRebuildProperties.percentIncrease;

			this.logging = indexRebuildProperties.logging;
			this.parallel = indexRebuildProperties.parallel;
			this.degree = indexRebuildProperties.degree;

			this.compress = indexRebuildProperties.compress;
			this.columns = indexRebuildProperties.columns;

			this.tablespace = indexRebuildProperties.tablespace;
		}

		public object Clone()
		{
			return new IndexRebuildProperties(this);
		}
		#endregion
	}
}
