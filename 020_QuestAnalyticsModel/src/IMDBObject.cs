/*
 * Base for one column in the in-memory database. A dim table holds the column's values, and an fmr
 * table for each dataset links row ids to those values. Table and buffer names are built from the
 * column and dataset names, and the column's identity is filled in from a FactColumn or from XML.
 * Register and Unregister keep the DataStore's registered list and the physical tables in step.
 * The shared dim table is created or dropped only when the DataStore's counts allow it. Subclasses
 * supply the actual storage, caching and buffer work.
 */
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using System;
using System.Collections.Generic;
using System.Xml;

namespace Quest.Analytics.Model
{


    public abstract class IMDBObject : IMDBObjectBase, IComponentXML
    {
        public string IMDBColumnName { get; set; }

        /// <summary>
        /// Set in InitFromFactColumn. IMDBFact.LoadValue skips such columns, so no source value is
        /// loaded into them.
        /// </summary>
        public bool IsAggregatedCalcualtedColumn { get; set; }

        /// <summary>
        /// The dim table name depends only on the column name, so columns with the same name in
        /// different datasets share one dim table. The fmr, count and key names below add the
        /// dataset name. For example, column AGE in dataset CHOL gives dim_AGE, dim_AGE_CHOL_fmr,
        /// dim_AGE_CHOL_count and dim_AGE_CHOL_k.
        /// </summary>
        public string dimTableName { get { return "dim_" + this.IMDBColumnName; } }
        public string fmrTableName { get { return this.dimTableName + "_" + this.DataSetName + "_fmr"; } }
        public string dimbyvalueName { get { return "dv_" + this.IMDBColumnName; } }

        public string fmrrowcountName { get { return this.dimTableName + "_" + this.DataSetName + "_count"; } }
        public string fmrbykeyName { get { return this.dimTableName + "_" + this.DataSetName + "_k"; } }

        public bool IsShared { get { return this.DataStore.ColumnIsSharedDBDim(this); } }

        public bool IsDomainColumnLinked { get; set; }

        public bool IsDomainColumnDropOnDatatypeChange { get; set; }


        protected int DICTIONARY_BUFFER_INITIAL_CAPACITY;
        /// <summary>
        /// Row keys used during loading. In ReadWrite mode IMDBFact.Open copies the fact's last fmr
        /// row value into LastFmrRowKey, and in other modes it copies 0. IMDBFact.LoadValue(row,
        /// rowId) sets NextFmrRowKey before each value.
        /// </summary>
        public uint NextFmrRowKey = 1;
        public uint LastFmrRowKey = 0;
        public uint BUFFER_ROW_LIMIT = 40000;

        public long LastDimKey = Int64.MaxValue;// when its first created AI_INCREMENT starts from 1, last fmr row key is 0

        public string GetLoadErrorMessage(Exception e)
        {
            return string.Format("Unable to load column {0} : {1} ", this.IMDBColumnName, e.Message);
        }

        public abstract bool DimExistsInDB { get; }

        public abstract bool FmrExistsInDB { get; }

        public abstract void RemoveOrphanDimKeys();

        public abstract void CreateDimtable();

        public abstract void CreateFmrtable();

        public abstract void DropDimTable();

        public abstract void DropFmrTable();

        public abstract int GetFMRRowCount();
        public abstract uint GetLastFMRRowValue();

        /// <summary>
        /// Builds the path as working directory, then the key table name, then the dim key with ':'
        /// replaced by '_', since ':' cannot appear in a Windows file name. For example, key 10:30
        /// on AGE in CHOL gives dim_AGE_CHOL_k10_30.buffer.
        /// </summary>
        public virtual string FmrKeyValueRowBufferFileName(object dimKey)
        {
            return string.Format(@"{0}\{1}{2}.buffer", this.DataStore.WorkingDBDirectory, this.fmrbykeyName, Convert.ToString(dimKey).Replace(":", "_"));
        }

        public DataType DataType { get; set; }

        public ColumnType ColumnType { get; set; }

        /// <summary>
        /// Always null. IMDBFact.RegisterNewColumnsWithNullRows writes this value for every
        /// existing row when a column is added to a dataset that is already loaded.
        /// </summary>
        public object NullValue { get { return null; } }

        public bool RetainDimTable
        {
            get;
            set;
        }

        /// <summary>
        /// Writes the four identity attributes that Load reads back.
        /// </summary>
        public XmlElement GetXml(XmlDocument xDoc)
        {
            XmlElement ret;
            ret = xDoc.CreateElement("IMDBObject");
            ret.SetAttribute("ColumnOrDomainName", this.IMDBColumnName);
            ret.SetAttribute("ColumnType", this.ColumnType.ToString());
            ret.SetAttribute("DataType", this.DataType.ToString());
            ret.SetAttribute("DataSetName", this.DataSetName);
            return ret;
        }

        /// <summary>
        /// ColumnOrDomainName, ColumnType and DataType are required. A missing one gives a null
        /// attribute and a NullReferenceException, and an unknown enum name makes Enum.Parse throw.
        /// DataSetName is optional and keeps its current value when it is absent.
        /// </summary>
        public void Load(XmlElement imdbobject)
        {
            this.IMDBColumnName = imdbobject.Attributes["ColumnOrDomainName"].Value;
            this.ColumnType = (ColumnType)Enum.Parse(typeof(ColumnType), imdbobject.Attributes["ColumnType"].Value);
            if (imdbobject.HasAttribute("DataSetName"))
                this.DataSetName = Convert.ToString(imdbobject.Attributes["DataSetName"].Value);
            this.DataType = (DataType)Enum.Parse(typeof(DataType), imdbobject.Attributes["DataType"].Value);
        }

        public object GetComponentType()
        {
            throw new NotImplementedException();
        }

        public abstract void RenameTo(IMDBObject newObject);

        public abstract void CopyFrom(IMDBObject oldDbCol);

        /// <summary>
        /// All four fields must match. A change of data type alone makes the column differ, so
        /// IMDBFact.OrphanDBColumns, which uses the IMDBObject overload below, treats such a
        /// registered column as an orphan.
        /// </summary>
        public virtual bool Compare(FactColumn fc)
        {
            return this.IMDBColumnName == fc.IMDBColumnName
                    && this.ColumnType == fc.ColumnType
                    && this.DataSetName == fc.ParentFactName
                    && this.DataType == fc.DataType;
        }

        public virtual bool Compare(IMDBObject fc)
        {
            return this.IMDBColumnName == fc.IMDBColumnName
                    && this.ColumnType == fc.ColumnType
                   && this.DataSetName == fc.DataSetName
                   && this.DataType == fc.DataType;
        }

        /// <summary>
        /// Copies the identity used by Compare. The aggregate flag comes from the mapped domain
        /// column's source expression when there is one, and otherwise from the column's own
        /// expression.
        /// </summary>
        public virtual void InitFromFactColumn(FactColumn factColumn)
        {
            this.IMDBColumnName = factColumn.IMDBColumnName;
            this.ColumnType = factColumn.ColumnType;
            this.DataSetName = factColumn.ParentFactName;
            this.DataType = factColumn.DataType;
            this.IsAggregatedCalcualtedColumn = factColumn.MappedDomainColumn == null ? factColumn.Expression.ContainsAggregateFunctions() : factColumn.MappedDomainColumn.Properties.SourceExpression.ContainsAggregateFunctions();
            this.IsDomainColumnLinked = factColumn.MappedDomainColumn != null;
        }


        public abstract void ClearFmrByKeyBuffer();

        public abstract void LoadFmrByKeyBuffer();

        /// <summary>
        /// Base step for overrides. When ExecuteIncrementalCommit is set, this commits the open
        /// transaction and starts a new one, so loading continues inside a transaction. The flag is
        /// cleared between the two calls, so one request produces one commit.
        /// </summary>
        public virtual void LoadValue(object value)
        {
            if (this.ExecuteIncrementalCommit)
            {
                this.CommitTransaction();
                this.ExecuteIncrementalCommit = false;
                this.StartTransaction();
            }
        }

        public abstract object GetDimValueByRowId(uint row);

        public abstract void AddNewDimValue(object value, byte[] rows);

        public abstract void AddNewDimValue(object value, IEnumerable<uint> rows);

        /// <summary>
        /// Does nothing when the DataStore already has this column registered. The shared dim table
        /// is created only when RegisteredCount reports 0 and RetainDimTable is off. The fmr table
        /// is always created before the column is added to mRegisteredDBObjects.
        /// </summary>
        public virtual void Register()
        {
            IMDBObject registeredDbColumn = this.DataStore.GetRegisteredDBColumn(this);
            if (registeredDbColumn == null)
            {
                if (this.DataStore.RegisteredCount(this) == 0
                    && !this.RetainDimTable)
                    this.CreateDimtable();

                this.CreateFmrtable();
                this.DataStore.mRegisteredDBObjects.Add(this);
            }
        }

        public virtual void Cache(ColumnCacheMode mode) { }
        public virtual void ClearCache(ColumnCacheMode mode) { }

        /// <summary>
        /// Combines all four cache modes as flags in one call. The base ClearCache(mode) is empty,
        /// so any effect comes from overrides.
        /// </summary>
        public virtual void ClearCache()
        {
            this.ClearCache(
                ColumnCacheMode.dimkeylookup
                | ColumnCacheMode.dimvaluelookup
                | ColumnCacheMode.fmrrowlookup
                | ColumnCacheMode.fmrvaluelookup
                );
        }

        public abstract void CacheLoadKeyBuffer();

        public abstract void ClearKeyBuffer();

        /// <summary>
        /// Drops the dim table only when UnRegisteredCount reports 1 and RetainDimTable is off,
        /// while this dataset's fmr table is always dropped. Orphan dim keys are removed last,
        /// after the fmr table is gone and the column is unregistered, and only when the dim table
        /// is not retained. Close runs even when the column was never registered.
        /// </summary>
        public virtual void Unregister()
        {
            IMDBObject registeredDbColumn = this.DataStore.GetRegisteredDBColumn(this);
            if (registeredDbColumn != null)
            {
                if (this.DataStore.UnRegisteredCount(registeredDbColumn) == 1)
                {
                    if (!this.RetainDimTable)
                        this.DropDimTable();
                }
                this.DropFmrTable();
                this.DataStore.UnregisterColumn(registeredDbColumn);
                if (!this.RetainDimTable)
                    this.RemoveOrphanDimKeys();
            }
            this.Close();
        }

        public abstract IEnumerable<double?> GetDimKeysInFmrTable();

        public virtual double? getKeyByDimValue(object value)
        {
            throw new NotImplementedException();
        }

        public abstract void AddDimValue(object value, IEnumerable<uint> rows);

        public abstract void LoadFmrByRowBuffer();

        public abstract void LoadFmrOnlyKeyBuffer();

        public abstract void CacheFmrByRowBuffer();

        public abstract void CacheFmrByKeyBuffer();

        public abstract void ClearFmrByRowBuffer();

        public abstract void RemoveFMRRowsByRowIDs(IEnumerable<uint> rowIds, bool includeRowIds);

        public abstract HashSet<uint> RemoveFMRRowsByDimValue(object value);

        public abstract void EditDimValue(object oldValue, object newValue, HashSet<uint> rowIds);

        /// <summary>
        /// Falls back to the type name when IMDBColumnName is null.
        /// </summary>
        public override string ToString()
        {
            return IMDBColumnName ?? base.ToString();
        }
    }
}
