/*
 * Holds the table space settings edited together for several selected table spaces in a property
 * grid. A null value or the Unchanged string means a setting is left as it is. Comment and
 * prefetch size are strings that start as Unchanged and fall back to it when set to null or empty.
 * The recovery flag and the two I/O cost numbers are nullable and show as <Unchanged> while null.
 * Every property stays visible and editable because the filter and read-only hooks are overridden.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using IBM.Data.DB2;

using Quest.ToadCommunication;
using Quest.Data.DB2.Admin;
using Quest.Toad.GlobalizedProperties;
using ModuleCore = Quest.Toad.DB2.Common;

namespace Quest.Toad.DB2.Doe.Tablespace
{
	public sealed class TablespacePropertiesMulti : Quest.Toad.GlobalizedProperties.GlobalizedObject, System.ICloneable
	{
		/// <summary>
		/// Null stands for leaving recovery as it is on every selected table space, and the grid
		/// shows it as &lt;Unchanged&gt;.
		/// </summary>
		[GlobalizedNullAs("<Unchanged>"), GlobalizedName("Dropped table recovery"), GlobalizedCategory(" \t\t\t\tGeneral"), PropertyOrder(1), GlobalizedDescription("Whether or not dropped tables in this table space can be recovered."), Editor(typeof (MultiEnumEditor), typeof (System.Drawing.Design.UITypeEditor))]
		public MultiTrueFalseEnum? TableRecovery
		{
			get
			{
				return this.m_tableRecovery;
			}
			set
			{
				this.m_tableRecovery = value;
			}
		}

		[GlobalizedName("Comment"), GlobalizedCategory(" \t\t\t\tGeneral"), PropertyOrder(2)]
		public string Comment
		{
			get
			{
				return this.m_comment;
			}
			set
			{
				// Clearing the field reverts it to the Unchanged marker instead of storing an
				// empty comment.
				if (string.IsNullOrEmpty(value))
				{
					this.m_comment = ModuleCore.GlobalString.Unchanged;
				}
				else
				{
					this.m_comment = value;
				}
			}
		}

		/// <summary>
		/// Edited through a modal PrefetchSizePropertyControl dialog, and held as text so it can
		/// also carry the Unchanged marker.
		/// </summary>
		[GlobalizedName("Prefetch size"), GlobalizedCategory(" \t\t\tSize Options"), PropertyOrder(1), GlobalizedDescription("Amount of query data fetched prior to being referenced."), PropertyEditorType(typeof (PrefetchSizePropertyControl)), Editor(typeof (Quest.Toad.GlobalizedProperties.ModalPropertyEditor), typeof (System.Drawing.Design.UITypeEditor))]
		public string PrefetchSize
		{
			get
			{
				return this.m_prefetchSize;
			}
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					this.m_prefetchSize = ModuleCore.GlobalString.Unchanged;
				}
				else
				{
					this.m_prefetchSize = value;
				}
			}
		}

		/// <summary>
		/// Null keeps each table space's current transfer rate; a number replaces it.
		/// </summary>
		[GlobalizedNullAs("<Unchanged>"), GlobalizedName("Transfer rate"), GlobalizedCategory(" \tI/O Cost Parameters"), PropertyOrder(1), GlobalizedDescription("Average time to transfer one page into memory in ms.")]
		public decimal? TransferRate
		{
			get
			{
				return this.m_transferrate;
			}
			set
			{
				this.m_transferrate = value;
			}
		}

		[GlobalizedNullAs("<Unchanged>"), GlobalizedName("Overhead"), GlobalizedCategory(" \tI/O Cost Parameters"), PropertyOrder(2), GlobalizedDescription("Average disk controller and hardware overhead in ms.")]
		public decimal? Overhead
		{
			get
			{
				return this.m_overhead;
			}
			set
			{
				this.m_overhead = value;
			}
		}

		/// <summary>
		/// Hidden from the grid and set only through the second constructor.
		/// </summary>
		[Browsable(false)]
		public Quest.Toad.Db.IConnection Connection { get; set; }

		protected override bool ForceReadOnly(PropertyDescriptor property)
		{
			return false;
		}

		protected override bool PropertyFilter(PropertyDescriptor property)
		{
			return true;
		}

		public TablespacePropertiesMulti()
		{
		}

		public TablespacePropertiesMulti(Quest.Toad.Db.IConnection connection)
		{
			this.Connection = connection;
		}

 		/// <summary>
 		/// Copies the five settings but not Connection, so the clone's Connection stays null until
 		/// it is assigned.
 		/// </summary>
 		public object Clone()
 		{
 			TablespacePropertiesMulti clone = new TablespacePropertiesMulti();
 			clone.m_tableRecovery = m_tableRecovery;
 			clone.m_comment = m_comment;
 			clone.m_prefetchSize = m_prefetchSize;
 			clone.m_transferrate = m_transferrate;
 			clone.m_overhead = m_overhead;
 			return clone;
 		}

		private MultiTrueFalseEnum? m_tableRecovery;

		/// <summary>
		/// Both string settings start at the Unchanged marker, so a fresh object reports no change
		/// for them.
		/// </summary>
		private string m_comment = ModuleCore.GlobalString.Unchanged;

		private string m_prefetchSize = ModuleCore.GlobalString.Unchanged;

		private decimal? m_transferrate;

		private decimal? m_overhead;
	}
}
