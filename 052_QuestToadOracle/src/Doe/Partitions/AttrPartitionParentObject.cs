/*
 * Loads and holds the partitioning settings of an Oracle table or index being edited. The
 * constructor creates an AttrPartition and an empty subpartition template, then fills them by
 * reading child Trl nodes under the host's location: the partition type, partition and
 * subpartition columns, partitions, subpartitions and the table subpartition template. Each
 * partition row becomes an AttrPartitionRecord, and its subpartitions are attached by matching
 * PARTITION_NAME. A copy of each record goes into a separate "Orig" list beside the working one.
 * The host object's name and columns come from delegates. The class also lists schemas,
 * tablespaces and tables from the connection, and generates unused partition names.
 */
using System;
using System.Collections;
using System.Configuration;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Oracle.Doe.Common.Enums;
using Quest.Toad.Oracle.Doe.Partitions.Enums;
using Quest.Toad.Oracle.Doe.Partitions.SubPartitionTemplate;
using Quest.Toad.Oracle.Doe.Utils;
using Quest.Toad.Oracle.Trl;
using Quest.Toad.Oracle.Trl.Indexes;
using Quest.Toad.Oracle.Trl.Tables;

namespace Quest.Toad.Oracle.Doe.Partitions
{
	public sealed class AttrPartitionParentObject 
	{
		#region Private vars
		/// <summary>
		/// The two delegates are invoked on every read of ParentObjectColumnsList and
		/// ParentObjectName, so those values always reflect the host's current state and are never
		/// cached.
		/// </summary>
		GetHostObjectColumnsCollection getColumnsMethod;
		GetHostObjectName getHostObjectNameMethod;
		private EnumActionType _actionType;
		private ToadObjectType _parentObjectType;
		/// <summary>
		/// Rebuilt on every read of ArrSchemas.
		/// </summary>
		private ArrayList _arrSchemas;
		/// <summary>
		/// Filled on the first read of ArrTablespaces and cached for the life of this object.
		/// </summary>
		private ArrayList _tableSpaceList;
		private AttrPartition _attrPartition;
		private AttrSubpartition _attrSubPartTemplate;
		private ITrl _trl;
		#endregion Private vars
		public AttrPartitionParentObject(EnumActionType actionType, ToadObjectType parentObjectType, GetHostObjectName getParentObjectNameMethod, GetHostObjectColumnsCollection getColumnsCollectionsMethod, ITrl hostObjectTrl)
		{
			getColumnsMethod=getColumnsCollectionsMethod;
			getHostObjectNameMethod=getParentObjectNameMethod;
			
			this._actionType = actionType;
			this._parentObjectType = parentObjectType;
			this._trl = hostObjectTrl;

			// This must be assigned before any loading, because each AttrPartitionRecord
			// constructor calls GetNewPartitionName, which walks AttrPartition.PartitionsList.
			_attrPartition = new AttrPartition(this);
			_attrSubPartTemplate = new AttrSubpartition();

			// For an index parent, the Trl type decides which catalog views are read, and the
			// action type is ignored; a Trl that is neither IndexTrl nor TableTrl loads nothing.
			// For other parents, partitions are loaded only for Create and CreateLike, and other
			// actions leave the lists empty.
			if (this._parentObjectType == ToadObjectType.Index)
			{
				if (this.Trl is IndexTrl)
				{
					this.LoadIndexPartitionProperties();
				}
				else
				if (this.Trl is TableTrl)
				{
					this.LoadPartitionProperties();
				}
			}
			else
			{
				if (this._actionType == EnumActionType.Create || this._actionType == EnumActionType.CreateLike)
				{
					this.LoadPartitionProperties();
				}
			}
		}
		//this for index
		#region LoadIndexPartitionProperties()
		private void LoadIndexPartitionProperties()
		{
			// Nothing is loaded unless the Trl is an IndexTrl that reports itself as partitioned.
			IndexTrl indexTrl = this.Trl as IndexTrl;
			if (indexTrl != null && indexTrl.Partitioned)
			{
				// Each helper Trl is addressed by appending a child path to the host's Location
				// and shares the host's connection.
				IndexPartitionsOveralInfoTrl indexPartitionOveralInfoTrl = new IndexPartitionsOveralInfoTrl(_trl.Location + "/INDEXPARTITIONINFO", _trl.Connection);
				IndexPartitionListTrl indexPartitionListTrl = new IndexPartitionListTrl(_trl.Location + "/INDEXPARTITIONS", _trl.Connection);
				IndexSubpartitionListTrl indexSubPartitionListTrl = new IndexSubpartitionListTrl(_trl.Location + "/INDEXSUBPARTITIONS", _trl.Connection);
				IndexPartitionColumnsTrl indexPartColTrl = new IndexPartitionColumnsTrl(_trl.Location + "/INDEXPARTITIONCOLUMNS", _trl.Connection);
				IndexSubpartitionColumnsTrl indexSubpartColTrl = new IndexSubpartitionColumnsTrl(this.Trl.Location + "/INDEXSUBPARTITIONCOLUMNS", _trl.Connection);
				string indexPartitionType = indexPartitionOveralInfoTrl.PartitionType;
				string indexSubpartitionType = indexPartitionOveralInfoTrl.SubpartitionType;

				// These strings are passed as read, unlike the table path, which trims and
				// uppercases them first.
				SetPartitionType(indexPartitionType);
				SetSubpartitionType(indexSubpartitionType);

				// The collection joins items with a bare comma, so Replace turns "A,B" into "A, B"
				// to match the table path's format.
				CommaDelimitedStringCollection commaDelimitedCol = new CommaDelimitedStringCollection();

				foreach (FastRow r in indexPartColTrl.FastTable.Rows)
				{
					commaDelimitedCol.Add(DoeUtils.ReadField(r, "COLUMN_NAME", "").ToString());
				}

				// With no column rows, PartitionColumns is left untouched here, whereas the table
				// path assigns an empty string.
				if (commaDelimitedCol.Count > 0)
				{
					this._attrPartition.PartitionColumns = commaDelimitedCol.ToString().Replace(",",", ");
					// The collection is cleared so that the subpartition columns start empty. It
					// needs clearing only when it was filled.
					commaDelimitedCol.Clear();
				}

				foreach (FastRow r in indexSubpartColTrl.FastTable.Rows)
				{
					commaDelimitedCol.Add(DoeUtils.ReadField(r, "COLUMN_NAME", "").ToString());
				}


				if (commaDelimitedCol.Count > 0)
				{
					this._attrPartition.SubpartitionColumns = commaDelimitedCol.ToString().Replace(",",", ");
				}

				// The whole subpartition list is scanned once per partition, and rows are matched
				// on trimmed PARTITION_NAME.
				foreach (FastRow r in indexPartitionListTrl.FastTable.Rows)
				{
					// The constructor gives the record a generated name, which the next line
					// overwrites with the stored one.
					AttrPartitionRecord rec = new AttrPartitionRecord(this);
					rec.PartitionName = DoeUtils.ReadField(r, "PARTITION_NAME", "").ToString();
					rec.StoragePhysical.LoadPhysicalAttributes(r);
					rec.UpperBound = DoeUtils.ReadField(r, "HIGH_VALUE", "").ToString();

					// The subpartition type is set before any subpartitions are attached.
					rec.PartitionSubPart.SubPartitionsType = _attrPartition.SubPartitionsType;

					foreach (FastRow subRec in indexSubPartitionListTrl.FastTable.Rows)
					{
						string indexSubpartitionPartitionName = DoeUtils.ReadField(subRec, "PARTITION_NAME", "").ToString();
						if (indexSubpartitionPartitionName.Trim() == rec.PartitionName.Trim())
						{
							
							AttrPartitionSubPartRecord subPartRec = new AttrPartitionSubPartRecord(rec);
							subPartRec.SubpartitionName = DoeUtils.ReadField(subRec, "SUBPARTITION_NAME", "").ToString();
							subPartRec.TablespaceName = DoeUtils.ReadField(subRec, "TABLESPACE_NAME", "").ToString();
							subPartRec.ValueList = DoeUtils.ReadField(subRec, "HIGH_VALUE", "").ToString();
							// This snapshot records the subpartition as loaded from the database.
							subPartRec.OriginalRecord = subPartRec.Copy();

							rec.PartitionSubPart.SubPartitionsList.Add(subPartRec);
						}
					}

					// This runs after the subpartitions are attached, because Copy includes them.
					// It gives the record a non-null OriginalPartRecord, so loaded partitions do
					// not report IsAdded.
					rec.SaveOrigCopy();
					this._attrPartition.PartitionsList.Add(rec);
					this._attrPartition.PartitionsListOrig.Add(rec.Copy());
				}
			}

		}
		#endregion LoadIndexPartitionProperties()
		//this for tables
		#region LoadPartitionProperties()
		private void LoadPartitionProperties()
		{
			//check is it partitioned
			TableIsPartitionedTrl tableIsPartitionedTrl = new TableIsPartitionedTrl(this._trl.Location + "/IsPartitionedTrl", this._trl.Connection);
			// The table path reads the partition views only when the table reports itself as
			// partitioned.
			if (tableIsPartitionedTrl.IsPartitioned)
			{
				#region Defining variables
				TablePartitionsOverallInfoTrl tablePartitionsOverallInfoTrl = new TablePartitionsOverallInfoTrl(this._trl.Location + "/PartitionsOverallInfo", this._trl.Connection);

				TablePartitionsListTrl tablePartitionsListTrl = new TablePartitionsListTrl(this._trl.Location + "/PartitionsList", this._trl.Connection);
				TableSubPartitionsListTrl tableSubPartitionsListTrl = new TableSubPartitionsListTrl(this._trl.Location + "/SubPartitionsList", this._trl.Connection);
				TablePartitionColumnsTrl tablePartitionColumnsTrl = new TablePartitionColumnsTrl(this._trl.Location + "/PartitionColumnsTrl", this._trl.Connection);
				TableSubpartitionColumnsTrl tableSubpartitionColumnsTrl = new TableSubpartitionColumnsTrl(this._trl.Location + "/SubpartitionColumnsTrl", this._trl.Connection);

				TableSubPartitionsTemplateListTrl tableSubPartitionsTemplateListTrl = new TableSubPartitionsTemplateListTrl(this._trl.Location + "/SubPartitionsTemplateListTrl", this._trl.Connection);
				#endregion Defining variables

				// Only the first row is read. Values are trimmed and uppercased before mapping,
				// e.g. " range" becomes "RANGE".
				string partitionType = tablePartitionsOverallInfoTrl.FastTable.Rows[0]["PARTITIONING_TYPE"].ToString().Trim().ToUpper();
				SetPartitionType(partitionType);

				partitionType = tablePartitionsOverallInfoTrl.FastTable.Rows[0]["SUBPARTITIONING_TYPE"].ToString().Trim().ToUpper();
				SetSubpartitionType(partitionType);

				// Produces "A, B, " and then TrimEnd strips the trailing separator, giving "A, B".
				// With no rows, the result is an empty string.
				System.Text.StringBuilder sb = new System.Text.StringBuilder(20);
				for (int k = 0; k < tablePartitionColumnsTrl.FastTable.Rows.Count; k ++)
				{
					FastRow r = tablePartitionColumnsTrl.FastTable.Rows[k];
					sb.Append(DoeUtils.ReadField(r, "COLUMN_NAME", "").ToString()).Append(", ");
				}
				_attrPartition.PartitionColumns = sb.ToString().TrimEnd(new char[] {',',' '});
				// The builder is emptied so it can be reused for the subpartition columns.
				sb.Remove(0,sb.Length);
				
				for (int k = 0; k < tableSubpartitionColumnsTrl.FastTable.Rows.Count; k++)
				{
					FastRow r = tableSubpartitionColumnsTrl.FastTable.Rows[k];
					sb.Append(DoeUtils.ReadField(r, "COLUMN_NAME", "").ToString()).Append(", ");
				}
				this._attrPartition.SubpartitionColumns = sb.ToString().TrimEnd(new char[] {',',' '});

				for (int i = 0; i < tablePartitionsListTrl.FastTable.Rows.Count; i ++)
				{
					AttrPartitionRecord rec = new AttrPartitionRecord(this);
					FastRow r = tablePartitionsListTrl.FastTable.Rows[i];
					rec.PartitionName = DoeUtils.ReadField(r, "PARTITION_NAME", "").ToString();
					rec.StoragePhysical.LoadPhysicalAttributes(r);
					rec.UpperBound = DoeUtils.ReadField(r, "HIGH_VALUE", "").ToString();

					rec.PartitionSubPart.SubPartitionsType = _attrPartition.SubPartitionsType;

					for (int j = 0; j < tableSubPartitionsListTrl.FastTable.Rows.Count; j ++)
					{
						FastRow subRec = tableSubPartitionsListTrl.FastTable.Rows[j];
						string subpartitionPartitionName = DoeUtils.ReadField(subRec, "PARTITION_NAME", "").ToString();

						if (subpartitionPartitionName.Trim() == rec.PartitionName.Trim())
						{
							AttrPartitionSubPartRecord subPartRec = new AttrPartitionSubPartRecord(rec);
							subPartRec.SubpartitionName = DoeUtils.ReadField(subRec, "SUBPARTITION_NAME", "").ToString();
							subPartRec.TablespaceName = DoeUtils.ReadField(subRec, "TABLESPACE_NAME", "").ToString();
							subPartRec.ValueList = DoeUtils.ReadField(subRec, "HIGH_VALUE", "").ToString();
							subPartRec.OriginalRecord = subPartRec.Copy();
							
							rec.PartitionSubPart.SubPartitionsList.Add(subPartRec);
						}
					}
					rec.SaveOrigCopy();
					this._attrPartition.PartitionsList.Add(rec);
					_attrPartition.PartitionsListOrig.Add(rec.Copy());
				}
				
				// The template always takes the partition-level subpartition type, even when there
				// are no template rows.
				this._attrSubPartTemplate.SubPartitionsType = _attrPartition.SubPartitionsType;
				if (tableSubPartitionsTemplateListTrl.FastTable != null && tableSubPartitionsTemplateListTrl.FastTable.Rows != null && tableSubPartitionsTemplateListTrl.FastTable.Rows.Count > 0)
				{
					foreach (FastRow spRecDef in tableSubPartitionsTemplateListTrl.FastTable.Rows)
					{
						AttrSubpartitionRecord rec = new AttrSubpartitionRecord(this);
						rec.SubPartSuffixName = DoeUtils.ReadField(spRecDef, "SUBPARTITION_NAME", "").ToString();
						rec.TablespaceName = DoeUtils.ReadField(spRecDef, "TABLESPACE_NAME", "").ToString();
						// Template rows carry their bound in HIGH_BOUND, while the partition and
						// subpartition rows use HIGH_VALUE.
						rec.SubPartValue = DoeUtils.ReadField(spRecDef, "HIGH_BOUND", "").ToString();
						this._attrSubPartTemplate.SubpartitionRecordList.Add(rec);
						this._attrSubPartTemplate.SubpartitionRecordListOrig.Add(rec.Copy());

					}
				}
			}
		}
		#endregion LoadPartitionProperties()
		/// <summary>
		/// Only an exact "LIST" gives List. Any other value, including an empty string from an
		/// unsubpartitioned object, becomes Hash.
		/// </summary>
		private void SetSubpartitionType(string ptype)
		{
			if (ptype == "LIST")
			{
				this._attrPartition.SubPartitionsType = EnumSubPartitionType.List;
			}
			else
			{
				this._attrPartition.SubPartitionsType = EnumSubPartitionType.Hash;
			}
		}
		/// <summary>
		/// "RANGE" and "HASH" map directly, and any other value falls through to List.
		/// </summary>
		private void SetPartitionType(string ptype)
		{
			if (ptype == "RANGE")
			{
				_attrPartition.PartitionsType = EnumPartitionType.Range;
			}
			else
			if (ptype == "HASH")
			{
				_attrPartition.PartitionsType = EnumPartitionType.Hash;
			}
			else
			{
				_attrPartition.PartitionsType = EnumPartitionType.List;
			}
		}
		#region Public

		public ToadObjectType ParentObjectType
		{
			get
			{
				return _parentObjectType;
			}
		}

		/// <summary>
		/// Each read builds a fresh list of names from the connection's schema Trl children, so
		/// callers should not hold on to it and expect updates.
		/// </summary>
		public ArrayList ArrSchemas
		{
			get
			{
				if (this._arrSchemas == null)
				{
					this._arrSchemas = new ArrayList();
				}
				else
				{
					this._arrSchemas.Clear();
				}
				this._arrSchemas = new ArrayList();
				foreach (ITrl tr in ((ITrlList)this.Trl.Connection.SchemaTrl).GetTrls())
				{
					this._arrSchemas.Add(tr.Name);
				}

				return this._arrSchemas;
			}
		}

		/// <summary>
		/// Once cached, tablespaces created later are not seen by this object.
		/// </summary>
		public ArrayList ArrTablespaces
		{
			get
			{
				if (_tableSpaceList == null)
				{
					_tableSpaceList = new ArrayList();
					TablespacesTrl tablespacesTrl = new TablespacesTrl(Trl.Connection.TypeTrl.Location + "/TABLESPACES", Trl.Connection);

					foreach (ITrl trl in tablespacesTrl.GetTrls())
					{
						_tableSpaceList.Add(trl.Name);
					}
				}
				return _tableSpaceList;
			}
		}

		/// <summary>
		/// Builds a TABLE-type path for the given schema from the connection's type Trl and returns
		/// the names of the tables under it.
		/// </summary>
		public ArrayList ArrTablesList(string schemaName)
		{
			ArrayList retVal = new ArrayList();
			TrlParser trlParser = new TrlParser(this.Trl.Connection.TypeTrl);
			trlParser.Type = "TABLE";
			trlParser.Schema = schemaName;
			TableListTrl tableListTrl = new TableListTrl(trlParser.Trl, this.Trl.Connection);
			
			foreach (ITrl trl in tableListTrl.GetTrls())
			{
				retVal.Add(trl.Name);
			}

			return retVal;
		}

		public AttrPartition AttrPartition
		{
			get
			{
				return _attrPartition;
			}
		}

		public AttrSubpartition AttrSubPartitionTemplate
		{
			get
			{
				return _attrSubPartTemplate;
			}
		}

		public ColumnObjectCollection ParentObjectColumnsList
		{
			get
			{
				return this.getColumnsMethod.Invoke();
			}
		}

		public ITrl Trl
		{
			get
			{
				return this._trl;
			}
		}

		public EnumActionType ActionType
		{
			get
			{
				return _actionType;
			}
		}

		public string ParentObjectName
		{
			get
			{
				return this.getHostObjectNameMethod.Invoke();
			}
		}

		#region StrListToArray(string source)
		/// <summary>
		/// Splits on commas and trims each item, e.g. "A, B ,C" gives [A, B, C]. Null or empty
		/// input gives an empty list, and empty items are kept, so "A,,B" gives [A, "", B].
		/// </summary>
		public static ArrayList StrListToArray(string source)
		{
			ArrayList al = new ArrayList();
			if (source != null && source.Length > 0)
			{
				string[] strArr = source.Split(new char[] {','});
				if (strArr != null && strArr.Length > 0)
				{
					for (int i = 0; i < strArr.Length; i ++)
					{
						al.Add(strArr[i].Trim());
					}
				}
			}
			return al;
		}
		#endregion StrListToArray(string source)
		/// <summary>
		/// Numbering starts one past the current count and stops at the first name not already
		/// used. For example, with 3 partitions and parent name EMP it tries EMP_part_4, then
		/// EMP_part_5, and so on. If every number below 10000 is taken, it returns "Partition".
		/// </summary>
		public string GetNewPartitionName()
		{
			for (int i = this.AttrPartition.PartitionsList.Count + 1; i < 10000; i++)
			{
				string newObjName = this.ParentObjectName + "_part_" + i.ToString();
				bool trulyUnique = testPartitionNameUnique(newObjName);

				if (trulyUnique)
				{
					return newObjName;
				}
			}
			return "Partition";
		}

		/// <summary>
		/// The comparison trims and ignores case, so "emp_part_4 " collides with "EMP_PART_4". It
		/// returns true when no AttrPartition exists yet.
		/// </summary>
		private bool testPartitionNameUnique(string partitionName)
		{
			bool retVal = true;
			if (this._attrPartition != null)
			{
				foreach (AttrPartitionRecord rec in this._attrPartition.PartitionsList)
				{
					if (String.Compare(rec.PartitionName.Trim(), partitionName.Trim(), true) == 0)
					{
						retVal = false;
						break;
					}
				}
			}
			return retVal;
		}
		#endregion Public
	}
}
