/*
 * Holds the settings that a property grid edits for a DB2 tablespace action: a start/stop action,
 * a reduce-by amount and a set of database partitions. The internal constructor binds the object
 * to a tablespace trl and an action kind, and only the Reduce kind gets a partition set. Each
 * chosen partition is a trl under the tablespace's database partition group. PropertyFilter
 * decides which properties the grid shows, and Clone copies the fields and rebuilds the partition
 * set by adding back each chosen name.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using Quest.Toad.Db;
using Quest.Toad.Doe;
using Quest.Toad.DB2.Trl.Tablespace;
using Quest.Toad.Trl;
using StartStopEnum = Quest.Toad.DB2.Trl.Tablespace.TablespaceTrl.ActionType;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.Tablespace
{
	public sealed class TablespaceActionProperties : Quest.Toad.GlobalizedProperties.GlobalizedObject, System.ICloneable
	{
		private Quest.Toad.Db.IConnection m_connection;
		private TablespaceTrl m_trl;
		private TablespaceActionForm.ActionType m_TSActionType;

		private StartStopEnum m_action;
		private string m_reduceBy = ReduceSizePropertyControl.ReduceMax;

		public TablespaceActionProperties()
		{
			// m_trl is still null here, so this partition set takes the fallback group name.
			Partitions = new TablespaceActionProperties.TablespaceActionPartitions(m_trl);
		}

		internal TablespaceActionProperties(TablespaceTrl trl, TablespaceActionForm.ActionType actionType)
		{
			m_trl = trl;
			m_connection = trl.Connection;
			m_TSActionType = actionType;

			// Other kinds leave Partitions null, and Clone carries that null over to the copy.
			if (m_TSActionType == TablespaceActionForm.ActionType.Reduce)
			{
				Partitions = new TablespaceActionProperties.TablespaceActionPartitions(m_trl);
			}
		}

		[Browsable(false)]
		public IConnection Connection
		{
			get
			{
				return m_connection;
			}
			set
			{
				m_connection = value;
			}
		}

		[Browsable(false)]
		public TablespaceTrl Trl
		{
			get
			{
				return m_trl;
			}
		}

		[Browsable(false)]
		internal TablespaceActionForm.ActionType TSActionType
		{
			get
			{
				return m_TSActionType;
			}
			set
			{
				m_TSActionType = value;
			}
		}

		[Browsable(false)]
		public Quest.Toad.Doe.NotificationInfo TSScriptInfo
		{
			get;
			set;
		}

		[Browsable(false)]
		public bool TSActionOK
		{
			get;
			set;
		}

		// General
		[GlobalizedDescription("Keyword: STOP")]
		[GlobalizedName("Action")]
		[GlobalizedCategory("General")]
		[PropertyChange(true)]
		[PropertyOrder(1)]
		public StartStopEnum Action
		{
			get { return m_action; }
			set { m_action = value; }
		}

		[System.ComponentModel.Editor(typeof(Toad.GlobalizedProperties.ModalPropertyEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[PropertyEditorType(typeof(ReduceSizePropertyControl))]
		[GlobalizedDescription("Keyword: REDUCE")]
		[GlobalizedName("Reduce size by")]
		[GlobalizedCategory("General")]
		[PropertyOrder(2)]
		public string ReduceBy
		{
			get { return m_reduceBy; }
			set { m_reduceBy = value; }
		}

		[System.ComponentModel.Editor(typeof(Toad.GlobalizedProperties.ModalPropertyEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[PropertyEditorType(typeof(PartitionPropertyControl))]
		[GlobalizedDescription("Keyword: db partitions clause")]
		[GlobalizedName("Partitions")]
		[GlobalizedCategory("General")]
		[PropertyOrder(3)]
		public TablespaceActionPartitions Partitions { get; set; }  

		/// <summary>
		/// No property is ever forced read-only.
		/// </summary>
		protected override bool ForceReadOnly(PropertyDescriptor property)
		{
			bool ret = false;
			return ret;
		}

		/// <summary>
		/// Returning true shows the property. ReduceBy is shown only for the Reduce kind with
		/// Action set to Start; with Stop it is hidden. Partitions is never shown.
		/// </summary>
		protected override bool PropertyFilter(PropertyDescriptor property)
		{
			switch (property.Name)
			{
				case "ReduceBy":
					if (m_TSActionType == TablespaceActionForm.ActionType.Reduce)
					{
						return m_action == StartStopEnum.Start;
					}
					else
					{
						return false;
					}

				case "Partitions":
					return false;
			}

			return true;
		}

		public object Clone()
		{
			// The copy takes this object's trl, Action, ReduceBy and chosen partitions; its
			// Partitions is rebuilt against the same trl.
			TablespaceActionProperties clonedObject = new TablespaceActionProperties();
			clonedObject.m_connection = m_connection;
			clonedObject.m_trl = m_trl;
			clonedObject.m_TSActionType = m_TSActionType;
			clonedObject.m_action = m_action;
			clonedObject.m_reduceBy = m_reduceBy;
			// Rebuilding against the same trl keeps the copy's partition paths under the same
			// group.
			clonedObject.Partitions = (Partitions == null) ? null : new TablespaceActionPartitions(m_trl);
			if (Partitions != null && Partitions.PartitionList != null)
			{
				foreach (ITrl trlPart in Partitions.PartitionList)
				{
					clonedObject.Partitions.Add(trlPart.Name);
				}
			}

			return clonedObject;
		}

		public sealed class TablespaceActionPartitions: System.ICloneable 
		{
			private readonly TablespaceTrl m_tsTrl;
			/// <summary>
			/// Set once in the constructor to the tablespace's TSDPGName, or to IBMDEFAULTGROUP
			/// when the trl is null or that name is empty.
			/// </summary>
			private readonly string m_dpgName;
			private TrlCollection m_partitionList = new TrlCollection();

			public TablespaceActionPartitions( TablespaceTrl trl )
			{
				m_tsTrl = trl;
				m_dpgName = (m_tsTrl == null || string.IsNullOrEmpty(m_tsTrl.TSDPGName)) ? "IBMDEFAULTGROUP" : m_tsTrl.TSDPGName;
			}

			/// <summary>
			/// Swaps in a new collection rather than emptying the old one, so a collection read
			/// earlier through PartitionList keeps its items.
			/// </summary>
			public void Clear()
			{
				m_partitionList = new TrlCollection();
			}

			/// <summary>
			/// Inserts before the first entry whose name sorts after the new one, using an
			/// invariant-culture comparison, which keeps the list ordered. For example, with
			/// ["1","3"], adding "2" passes "1", stops at "3" and inserts at index 1. An equal name
			/// goes after the existing one, so duplicates are kept.
			/// </summary>
			public void Add( string strPartition )
			{
				int iIndex = 0;

				foreach (ITrl trlPart in m_partitionList)
				{
					if (string.Compare(strPartition, trlPart.Name, StringComparison.InvariantCulture) < 0 )
					{
						break;
					}
					iIndex++;
				}
				// The path is the connection's type trl path, the schema placeholder segment, the
				// encoded group name, PARTITIONS, and then the partition name.
				m_partitionList.Insert(iIndex, new BaseTrl(m_tsTrl.Connection.TypeTrlPath + "DBPARTITIONGROUP/QUEST_SCHEMA_PLACE_HOLDER/" + TrlParser.Encode(m_dpgName) + "/PARTITIONS/" + strPartition, m_tsTrl.Connection));
			}

			public TrlCollection PartitionList
			{
				set
				{
					m_partitionList = value;
				}
				get
				{
					return m_partitionList;
				}
			}

			/// <summary>
			/// Builds a new partition-group trl and queries its partitions on every read.
			/// </summary>
			public TrlCollection Available
			{
				get
				{
					Quest.Toad.DB2.Trl.DBPartitionGroups.DBPartitionGroupPartitionTrl partitions = new Quest.Toad.DB2.Trl.DBPartitionGroups.DBPartitionGroupPartitionTrl(m_tsTrl.Connection.TypeTrlPath + "DBPARTITIONGROUP/QUEST_SCHEMA_PLACE_HOLDER/" + TrlParser.Encode(m_dpgName) + "/PARTITIONS", m_tsTrl.Connection);
					return partitions.GetTrls();
				}
			}

			/// <summary>
			/// Joins the names with ", ", for example "0, 1". It returns an empty string for a null
			/// or empty list.
			/// </summary>
			public override string ToString()
			{
				string strAllPartitions = string.Empty;

				if (m_partitionList != null)
				{
					int iCount = 0;

					foreach (ITrl trlPart in m_partitionList)
					{
						if (iCount > 0)
						{
							strAllPartitions += ", " + trlPart.Name;
						}
						else
						{
							strAllPartitions += trlPart.Name;
						}

						iCount++;
					}
				}

				return strAllPartitions;
			}

			/// <summary>
			/// The copy shares the trl but starts with an empty list, so the chosen partitions are
			/// not carried over.
			/// </summary>
			public object Clone()
			{
				TablespaceActionPartitions clonedObject = new TablespaceActionPartitions(m_tsTrl);
				return clonedObject;
			}

		}
	}
}
