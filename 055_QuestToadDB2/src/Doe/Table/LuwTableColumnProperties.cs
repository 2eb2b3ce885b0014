/*
 * Extends the column properties with partitioning, distribution key and security label settings
 * that depend on the owning table's properties. Distribution is not stored on the column: it is
 * read from, and written into, the table's DistributionKey collection. When no table properties
 * are given, Distribution reads false, its setter does nothing, SecurityLabelList is null and
 * Partitioning is hidden. The property filter decides which of these settings appear in the grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Toad.DB2.Doe.Base;
using System.ComponentModel;
using Quest.Toad.Trl;
using Quest.Toad.DB2.Trl.TableColumns;
using Quest.Toad.DB2.Trl.LbacSystem;
using Quest.Toad.GlobalizedProperties;
using System.Xml.Serialization;
using Quest.Toad.DB2.Trl;
using Quest.Toad.DB2;
using Quest.Toad.DB2.DB;
using Quest.Toad.Db;

namespace Quest.Toad.DB2.Doe.Table
{
	public class LuwTableColumnProperties : ColumnProperties, ILuwTableColumnProperties
	{
		private readonly LuwTableProperties _tableProperties;

		private const string PartitioningCategory = "\t\t\t\t Partitioning";
		private const string GeneralCategory = "\t General";

		public LuwTableColumnProperties(IConnection connection
			, string schema
			, bool isAlter
			, bool isNewColumn
			, LuwTableProperties tableProperties)
			: base(connection, schema, isAlter, isNewColumn)
		{
			_tableProperties = tableProperties;
		}

		/// <summary>
		/// Leaves _tableProperties null, so every table-dependent property falls back to its empty
		/// behaviour.
		/// </summary>
		protected LuwTableColumnProperties(IConnection connection, string schema, bool isAlter, bool isNewColumn)
			: base(connection, schema, isAlter, isNewColumn)
		{
		}

		[GlobalizedName("Secured with")]
		[GlobalizedCategory(GeneralCategory)]
		[TrlEditor("SecurityLabelList", TrlDisplayType.Name, null, null, false)]
		[Required(typeof(TrlEditor))]
		[Editor(typeof(TrlEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public ITrl SecuredWith
		{
			get;
			set;
		}

		[GlobalizedName("Use in distribution key")]
		[GlobalizedCategory(PartitioningCategory)]
		[PropertyOrder(1)]
		public virtual bool Distribution
		{
			get
			{
				return (_tableProperties != null) && _tableProperties.DistributionKey.Contains(this);
			}

			set
			{
				if (_tableProperties == null)
				{
					return;
				}

				// Changes the collection only when the value differs, so setting true twice does
				// not add the column twice.
				if (value != Distribution)
				{
					if (value)
					{
						_tableProperties.DistributionKey.Add(this);
					}
					else
					{
						_tableProperties.DistributionKey.Remove(this);
					}
				}
			}
		}

		/// <summary>
		/// Specifies whether the column is part of the partitioning key or not.
		/// </summary>
		[GlobalizedName("Use in partitioning key")]
		[GlobalizedCategory(PartitioningCategory)]
		[PropertyChange(true)]
		[PropertyOrder(2)]
		public virtual bool Partitioning
		{
			get;
			set;
		}

		/// <summary>
		/// Specifies whether null values come first in the partitioning key
		/// </summary>
		[GlobalizedName("Nulls first")]
		[GlobalizedCategory(PartitioningCategory)]
		[PropertyOrder(3)]
		public bool NullsFirst
		{
			get;
			set;
		}

		/// <summary>
		/// Returns the security labels list based on a particular security policy.
		/// </summary>
		[Browsable(false)]
		[XmlIgnore]
		public TrlCollection SecurityLabelList
		{
			get
			{
				if (_tableProperties == null)
					return null;

				if (_tableProperties.SecurityPolicy == null)
					return null;

				var trlList = new SecurityLabelListTrl(this.Connection);
				// Keeps only the labels whose SecurityPolicy equals the name of the table's
				// security policy.
				var enumList = trlList.GetTrls().Where(trl => ((SecurityLabelTrl)trl).SecurityPolicy == _tableProperties.SecurityPolicy.Name).ToArray();
				var securityLabelList = new TrlCollection(enumList);

				return securityLabelList;
			}
		}

		protected override bool PropertyFilter(PropertyDescriptor property)
		{
			switch (property.Name)
			{
				case nameof(Partitioning):
					if (_tableProperties != null)
					{
						return _tableProperties.IsPartitioned;
					}
					return false;
				// Nulls first is shown only while the column takes part in the partitioning key.
				case nameof(NullsFirst):
					return Partitioning;
				case nameof(SecuredWith):
					return Connection.Version >= Constants.Versions.V95;
				// This case is handled fully here, so the base filter's case for this name is not
				// reached for this class.
				case nameof(ColumnDataEnum):
					{
						if (DataType == "XML" || _datatypeTrl.Name == _structuredType)
						{
							// Hiding the property also resets its value to None, so this filter
							// changes the column's state as a side effect.
							ColumnDataEnum = ColumnDataEnum.None;
							return false;
						}
						return true;
					}
			}

			// All other names, including Distribution, go through the base filter.
			return base.PropertyFilter(property);
		}
	}
}
