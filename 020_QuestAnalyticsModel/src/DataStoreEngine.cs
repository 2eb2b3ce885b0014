/*
 * Keeps two collections of column objects: a registered catalog list and a reference-counted cache
 * keyed by the column object. Subclasses supply storage-specific creation, loading and saving
 * through the abstract members. Lookups match on IMDB column name, column type, dataset name and
 * data type, and some of them fall back to looser matches. GetOrAddCachedColumn resolves a fact
 * column to its registered object and then to its cached one, and the ColumnCache methods add and
 * release cache counts. The catalog goes to and from XML through GetXml and Load, and Load creates
 * one registered object for each dataset that shares a column.
 */
using Quest.Analytics.Model.Enums;
using Quest.Analytics.StringResources;
using Quest.Analytics.Utils;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml;

namespace Quest.Analytics.Model
{
    public abstract class DataStoreEngine : IComponentXML, IDisposable
    {
        /// <summary>
        /// Returns only the keys of the counted cache, so each cached column appears once whatever
        /// its count.
        /// </summary>
        public IEnumerable<IMDBObject> CachedDBObjects
        {
            get { return mCachedDBObjects.Keys; }
        }

        public IEnumerable<IMDBObject> RegisteredDBObjects
        {
            get { return mRegisteredDBObjects; }
        }

        public string WorkingDBDirectory { get; set; }

        /// <summary>
        /// The value is the number of outstanding adds for that column object. An entry is removed
        /// once the count drops to zero or below.
        /// </summary>
        protected ConcurrentDictionary<IMDBObject, int> mCachedDBObjects;

        private readonly object mCacheCountLock = new object();

        /// <summary>
        /// The catalog list. Because it is a List, the same column name can appear many times; Load
        /// adds one entry per sharing dataset.
        /// </summary>
        public List<IMDBObject> mRegisteredDBObjects;

        public abstract IEnumerable<string> DatabaseFiles { get; }

        protected DataStoreEngine()
        {
            mRegisteredDBObjects = new List<IMDBObject>();
            mCachedDBObjects = new ConcurrentDictionary<IMDBObject, int>();
            // Stays empty until OpenDatabase or InitializeDatabaseDirectory assigns a real
            // directory.
            WorkingDBDirectory = "";
        }

        public abstract void OnPrepareForLoad();
        public abstract void OnLoadFinished();

        public abstract void CreateFlatTable(MirandaList<FactColumn> factColumns, string flatTableName, IEnumerable<object[]> dtRows);

        protected abstract void ClearDatabaseFiles();
        public abstract void SaveDatabase(string dbPath);
        public abstract void CommitDB();
        public abstract IMDBObject InitDBColumn(FactColumn fc);
        public abstract IMDBObject InitDBColumn(DataType dt);
        public abstract IMDBFact InitDBFact(DataSetFact dsf, bool initColumns);
        public abstract IMDBObject InitDBColumn(FactColumn fc, bool caseSensitive);
        public virtual void Dispose() { }

        public virtual IEnumerable<string> RegisteredDatasets()
        {
            // Yields each distinct dataset name once. A null DataSetName is yielded once as null.
            foreach (string name in RegisteredDBObjects.Select(x => x.DataSetName).Distinct())
            {
                yield return name;
            }
        }

        public virtual IEnumerable<string> RegisteredDatasets(FactColumn fc)
        {
            foreach (IMDBObject registered in RegisteredDBObjects.Where(x => x.IMDBColumnName == fc.IMDBColumnName).Distinct())
            {
                yield return registered.DataSetName;
            }
        }

        public virtual IEnumerable<string> RelatedRegisteredDataSets(FactColumn fc)
        {
            // Yields datasets other than the fact column's parent that register the same IMDB
            // column name, and skips null dataset names. Example: "Region" registered in Sales and
            // Stock, with fc in Sales, yields Stock.
            foreach (IMDBObject registered in RegisteredDBObjects.Where(x => x.IMDBColumnName == fc.IMDBColumnName && x.DataSetName != null && x.DataSetName != fc.ParentFactName).Distinct())
            {
                yield return registered.DataSetName;
            }
        }

        public virtual IEnumerable<string> RelatedRegisteredDataSets(IMDBObject fc)
        {
            foreach (IMDBObject registered in RelatedRegisteredObjects(fc))
            {
                yield return registered.DataSetName;
            }
        }

        public virtual IEnumerable<IMDBObject> RelatedRegisteredObjects(IMDBObject fc)
        {
            // Unlike the FactColumn overload, entries with a null DataSetName are kept whenever
            // fc's own dataset name is not null.
            return RegisteredDBObjects.Where(x => x.IMDBColumnName == fc.IMDBColumnName && x.DataSetName != fc.DataSetName).Distinct();
        }

        public virtual IEnumerable<IMDBObject> RelatedRegisteredObjects(FactColumn fc)
        {
            return RegisteredDBObjects.Where(x => x.IMDBColumnName == fc.IMDBColumnName && x.DataSetName != fc.ParentFactName).Distinct();
        }

        public virtual IMDBObject GetOrAddCachedColumn(FactColumn fc)
        {
            // Resolves the registered counterpart first, so the cache holds catalog objects and
            // not the fact column itself.
            IMDBObject imdbColumn = GetRegisteredDBColumn(fc);
            IMDBObject cachedColumn = GetCachedColumn(imdbColumn);
            // On a cache miss the registered object is added with count 1. On a hit the cached
            // object is returned and its count does not change. If nothing is registered, the null
            // is ignored by ColumnCacheAddColumn and returned.
            if (cachedColumn == null)
            {
                ColumnCacheAddColumn(imdbColumn);
                return imdbColumn;
            }
            return cachedColumn;
        }


        public virtual IMDBObject GetCachedColumn(FactColumn f)
        {
            if (f == null)
                return null;
            // All four fields must match, with the parent fact name compared to DataSetName, and
            // the first match wins.
            return CachedDBObjects.FirstOrDefault(x => x.IMDBColumnName == f.IMDBColumnName && x.ColumnType == f.ColumnType && x.DataSetName == f.ParentFactName && x.DataType == f.DataType);
        }

        public virtual List<IMDBObject> GetListOfCachedColumns(FactColumn f, bool isSharedColumn)
        {
            var returnList = new List<IMDBObject>();
            if (f != null)
            {
                // Same match as GetCachedColumn but without the dataset, so it returns one entry
                // for each dataset whose cached column has this name and type. isSharedColumn is
                // not consulted.
                returnList.AddRange(CachedDBObjects.Where(x => x.IMDBColumnName == f.IMDBColumnName && x.ColumnType == f.ColumnType && x.DataType == f.DataType).ToList());
            }
            return returnList;
        }

        protected virtual IMDBObject GetCachedColumn(IMDBObject o)
        {
            if (o == null)
                return null;
            return CachedDBObjects.FirstOrDefault(x => x.IMDBColumnName == o.IMDBColumnName && x.ColumnType == o.ColumnType && x.DataSetName == o.DataSetName && x.DataType == o.DataType);
        }

        public virtual void ColumnCacheAddColumn(IMDBObject o)
        {
            if (o == null)
                return;
            // The contains-then-increment pair runs under a lock, so concurrent callers on the
            // same column keep every count.
            lock (mCacheCountLock)
            {
                if (mCachedDBObjects.ContainsKey(o))
                {
                    // A repeated add only raises the count. Two adds of the same column give a
                    // count of 2, so two removes are needed to evict it.
                    mCachedDBObjects[o]++;
                }
                else
                {
                    mCachedDBObjects[o] = 1;
                }
            }
        }

        public virtual void ColumnCacheRemoveColumn(IMDBObject o)
        {
            lock (mCacheCountLock)
            {
                // Removing a column that is not cached does nothing.
                if (!mCachedDBObjects.ContainsKey(o))
                    return;
                mCachedDBObjects[o]--;
                // At zero the column's own cache is cleared before the entry is dropped. Example:
                // count 2, then remove gives 1 and the column is kept; remove again gives 0 and it
                // is evicted.
                if (mCachedDBObjects[o] <= 0)
                {
                    o.ClearCache();
                    mCachedDBObjects.TryRemove(o, out int val);
                }
            }
        }
        public virtual void ColumnCacheRemoveColumn(IMDBObject o, bool forceCacheClear)
        {
            // Forcing the clear drops the entry and clears its cache whatever the count.
            if (forceCacheClear)
            {
                if (!mCachedDBObjects.ContainsKey(o))
                    return;
                o.ClearCache();
                mCachedDBObjects.TryRemove(o, out int val);
                return;
            }
            ColumnCacheRemoveColumn(o);
        }

        /// <summary>
        /// This method is used to initialize a mirandaDB database in given path
        /// </summary>
        /// <param name="path">Directory path to create mirandaDB</param>
        protected virtual void InitializeDatabaseDirectory(string path)
        {
            // The path is recorded even when the directory already exists.
            WorkingDBDirectory = path;
            //Check if the directory is already exists, if not create
            if (!Directory.Exists(WorkingDBDirectory))
                Directory.CreateDirectory(WorkingDBDirectory);
        }

        /// <summary>
        /// This method is used to open a mirandaDB database connection
        /// </summary>
        /// <param name="dbFileName">The database file to open</param>
        public virtual void OpenDatabase(string dbFileName)
        {
            // Only the file's directory is used here. Subclasses override this to open the file
            // itself.
            FileInfo fi = new FileInfo(dbFileName);
            InitializeDatabaseDirectory(fi.DirectoryName);
        }

        /// <summary>
        /// This method is used to serialize the Catalog object to xml format.
        /// </summary>
        public XmlElement GetXml(XmlDocument xDoc)
        {
            XmlElement oCatalogueElement = xDoc.CreateElement("Catalog");
            XmlElement columnsElement = xDoc.CreateElement("IMDBObjects");
            // Only registered objects are written; cache contents and counts are not persisted.
            foreach (IMDBObject o in RegisteredDBObjects)
            {
                columnsElement.AppendChild(o.GetXml(xDoc));
            }
            oCatalogueElement.AppendChild(columnsElement);
            return oCatalogueElement;
        }

        /// <summary>
        /// This method is used to de-serialize a Catalog XML node, use to load a new Catalog object.
        /// </summary>
        /// <param name="objXmlEleComponent">XML Element Catalog tag</param>
        public void Load(XmlElement objXmlEleComponent)
        {
            // Loaded objects are appended to the existing catalog, which is not cleared first.
            XmlNodeList dsfs = objXmlEleComponent.SelectNodes("./IMDBObjects/IMDBObject");
            if (dsfs == null)
                return;
            foreach (XmlElement dsfNode in dsfs)
            {
                // DataType is parsed by enum member name. A missing attribute or an unknown name
                // throws.
                DataType dt = (DataType)Enum.Parse(typeof(DataType), dsfNode.Attributes["DataType"].Value);
                XmlNodeList sharedDatasetColumns = dsfNode.SelectNodes("./SharedInDataSets/SharedDataset");
                // A column shared by several datasets is stored as one node with SharedDataset
                // children. Each child creates its own object, loaded from the same node and then
                // tagged with that child's Name. Two children give two catalog entries.
                if (sharedDatasetColumns != null && sharedDatasetColumns.Count > 0)
                {
                    foreach (XmlNode sharedColumn in sharedDatasetColumns)
                    {
                        // The object type comes from the subclass factory for this data type, so
                        // Load depends on InitDBColumn(DataType).
                        IMDBObject o = InitDBColumn(dt);
                        o.Load(dsfNode);
                        o.DataSetName = sharedColumn.Attributes?["Name"].Value;
                        mRegisteredDBObjects.Add(o);
                    }
                }
                else
                {
                    IMDBObject o = InitDBColumn(dt);
                    o.Load(dsfNode);
                    mRegisteredDBObjects.Add(o);
                }
            }
        }

        public object GetComponentType()
        {
            throw new NotImplementedException();
        }

        public virtual IEnumerable<IMDBObject> RegisteredColumns(string dataset)
        {
            return mRegisteredDBObjects.Where(x => x.DataSetName == dataset);
        }

        public virtual bool ColumnIsSharedDBDim(FactColumn fc)
        {
            return RelatedRegisteredDataSets(fc).Any();
        }
        public virtual bool ColumnIsSharedDBDim(IMDBObject fc)
        {
            return RelatedRegisteredDataSets(fc).Any();
        }

        public virtual int RegisteredDomainColumnsCount(IMDBObject column)
        {
            // Counts registered entries on the same dimension table and dataset. Dataset names are
            // compared through SafeConvert.
            return mRegisteredDBObjects.Count(x => x.dimTableName == column.dimTableName && StringExtensions.SafeConvert(x.DataSetName) == StringExtensions.SafeConvert(column.DataSetName));
        }

        public virtual int UnRegisteredCount(IMDBObject column)
        {
            // For a column not linked to a domain, the result is a plain count of entries on its
            // dimension table. The linked branches return a 1/-1 flag instead of a count.
            if (!column.IsDomainColumnLinked)
            {
                return mRegisteredDBObjects.Count(x => x.dimTableName == column.dimTableName);
            }
            else
            {
                if (column.IsDomainColumnDropOnDatatypeChange)
                {
                    // Returns 1 if any entry shares both the dimension table and the dataset,
                    // otherwise -1.
                    return mRegisteredDBObjects.Any(x => x.dimTableName == column.dimTableName && StringExtensions.SafeConvert(x.DataSetName) == StringExtensions.SafeConvert(column.DataSetName)) ? 1 : -1;
                }
                else
                {
                    // Returns 1 only when exactly one registered entry has this IMDB column name.
                    // Zero or several entries give -1.
                    return mRegisteredDBObjects.Count(x => x.IMDBColumnName == column.IMDBColumnName) == 1 ? 1 : -1;
                }
            }
        }

        public virtual int RegisteredCount(IMDBObject column)
        {
            if (column.IsDomainColumnLinked)
            {
                // Linked columns are counted per dataset, while unlinked ones are counted across
                // all datasets sharing the dimension table.
                return mRegisteredDBObjects.Count(x => x.dimTableName == column.dimTableName && StringExtensions.SafeConvert(x.DataSetName) == StringExtensions.SafeConvert(column.DataSetName));
            }
            return mRegisteredDBObjects.Count(x => x.dimTableName == column.dimTableName);
        }

        public virtual void RegisterColumn(FactColumn column)
        {
            IMDBObject o = InitDBColumn(column);
            // Registration is delegated to the column object; this method does not touch
            // mRegisteredDBObjects itself.
            o.Register();
        }

        public virtual IMDBObject GetRegisteredDBColumn(IMDBObject o)
        {
            if (o == null)
                return null;
            // Three-step fallback: an exact match first, then one ignoring column type, then one
            // ignoring the dataset too. Example: same name and type in another dataset is found
            // only by the third step.
            var columnImdbDetails = mRegisteredDBObjects.FirstOrDefault(x => x.IMDBColumnName == o.IMDBColumnName && x.ColumnType == o.ColumnType && x.DataSetName == o.DataSetName && x.DataType == o.DataType);
            if (columnImdbDetails == null)
            {
                columnImdbDetails = mRegisteredDBObjects.FirstOrDefault(x => x.IMDBColumnName == o.IMDBColumnName && x.DataSetName == o.DataSetName && x.DataType == o.DataType);
            }
            return columnImdbDetails ?? mRegisteredDBObjects.FirstOrDefault(x => x.IMDBColumnName == o.IMDBColumnName && x.DataType == o.DataType);
        }

        public virtual IMDBObject GetRegisteredDBColumn(FactColumn column)
        {
            IMDBObject o = InitDBColumn(column);
            return GetRegisteredDBColumn(o);
        }

        public virtual void UnregisterColumn(IMDBObject col)
        {
            // Any cached copy is evicted outright whatever its count, and then the object is
            // removed from the catalog.
            IMDBObject o = GetCachedColumn(col);
            if (o != null)
            {
                o.ClearCache();
                mCachedDBObjects.TryRemove(o, out int value);
            }
            mRegisteredDBObjects.Remove(col);
        }

        public virtual void UnregisterColumn(FactColumn column)
        {
            // The lookup uses the fallback chain, so when there is no exact match the column from
            // another dataset with the same name and type is the one unregistered.
            IMDBObject o = GetRegisteredDBColumn(column);
            if (o != null)
                o.Unregister();
        }

        public virtual IMDBFact GetRegisteredFact(DataSetFact dsf, bool withColumns)
        {
            // A fact object is always built. It is returned only if it already exists in the
            // store, otherwise null.
            IMDBFact f = InitDBFact(dsf, withColumns);
            if (f.ExistsInDB)
                return f;
            return null;
        }

        public virtual void UnregisterFactOnFactDelete(DataSetFact dsf)
        {
            // Columns are initialised because deleting the fact also unregisters them.
            IMDBFact f = InitDBFact(dsf, true);
            f.UnregisterOnFactDelete();
        }
    }
}
