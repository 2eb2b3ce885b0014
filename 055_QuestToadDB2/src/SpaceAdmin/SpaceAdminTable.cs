/*
 * Holds the space figures of one table together with its indexes and columns, for display in a
 * property grid. Schema, Name and the row figures carry category, order and display-name
 * attributes that group them in the grid, while the page, block, size and time figures are marked
 * non-browsable and are reached only from code. Indexes and Columns create their lists on first
 * read, so callers can add to them without a null check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Quest.Toad.GlobalizedProperties;
namespace Quest.Toad.DB2.SpaceAdmin
{
	public sealed class SpaceAdminTable : SpaceAdminObject
	{
		private List<SpaceAdminIndex> m_indexes;
		private List<SpaceAdminColumn> m_columns;
		/// <summary>
		/// Schema and Name are overridden only to attach the grid attributes; the value is still
		/// stored by the base class. PropertyOrder 1 and 2 place Schema above Name within the
		/// category.
		/// </summary>
		[Browsable(true), GlobalizedCategory("\t Table Information"), PropertyOrder(1)]
		public override string Schema
		{
			get
			{
				return base.Schema;
			}
			set
			{
				base.Schema = value;
			}
		}
		[Browsable(true), GlobalizedCategory("\t Table Information"), PropertyOrder(2)]
		public override string Name
		{
			get
			{
				return base.Name;
			}
			set
			{
				base.Name = value;
			}
		}
		[GlobalizedCategory("\t\t Row Information"), GlobalizedName("Number of rows"), PropertyOrder(1)]
		public long Cardinality
		{
			get;
			set;
		}
		[GlobalizedCategory("\t\t Row Information"), GlobalizedName("Average row size"), PropertyOrder(2)]
		public long AverageRowSize
		{
			get;
			set;
		}
		[GlobalizedCategory("\t\t Row Information"), GlobalizedName("Overflow rows"), PropertyOrder(3)]
		public long Overflow
		{
			get;
			set;
		}
		[GlobalizedCategory("\t\t Row Information"), GlobalizedName("Percent free"), PropertyOrder(4)]
		public short PercentFree
		{
			get;
			set;
		}
		[Browsable(false)]
		public int MaximumRowSize
		{
			get;
			set;
		}
		[Browsable(false)]
		public long NPages
		{
			get;
			set;
		}
		[Browsable(false)]
		public long FPages
		{
			get;
			set;
		}
		[Browsable(false)]
		public long ActiveBlocks
		{
			get;
			set;
		}
		[Browsable(false)]
		public long TSPageSize
		{
			get;
			set;
		}
		[Browsable(false)]
		public long TSExtentSize
		{
			get;
			set;
		}
		[Browsable(false)]
		public DateTime StatsTime
		{
			get;
			set;
		}
		[Browsable(false)]
		public DateTime CreateTime
		{
			get;
			set;
		}
		[Browsable(false)]
		public List<SpaceAdminIndex> Indexes
		{
			// Creates the list on first read, and again after the setter was given null, so this
			// getter does not return null.
			get
			{
				if (this.m_indexes == null)
				{
					this.m_indexes = new List<SpaceAdminIndex>();
				}
				return this.m_indexes;
			}
			set
			{
				this.m_indexes = value;
			}
		}
		[Browsable(false)]
		public List<SpaceAdminColumn> Columns
		{
			get
			{
				if (this.m_columns == null)
				{
					this.m_columns = new List<SpaceAdminColumn>();
				}
				return this.m_columns;
			}
			set
			{
				this.m_columns = value;
			}
		}
		public int LoadBaseSpaceInformation(string _tabschema, string _tabname)
		{
			return 0;
		}
	}
}
