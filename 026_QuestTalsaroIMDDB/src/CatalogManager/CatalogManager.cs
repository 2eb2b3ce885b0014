using Quest.Analytics.Model;
using Enums = Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml;

namespace Quest.Talsaro.IMDDB.CatalogManager
{
    /// <summary>
    /// Catalog Manager: This is a module which is used to implement storage-independent catalog-management.
    /// </summary>
    public class CatalogManager : IComponentXML
    {
        #region Declaration
        //To map a column's internal name with it's name mention in DataSource.
        public Dictionary<string, string> FCFriendlyNameVSInternalNameList =
                                        new Dictionary<string, string>();

        /// <summary>
        /// Every catalog lookup reads and writes the engine's registered object list, so this
        /// manager holds no column state of its own apart from the name map.
        /// </summary>
        DataStoreEngine _datastore;

        public const string JOIN_MAP = "joinMap";

        public static int START_OF_YEAR = 1;
        #endregion Declaration

        #region Constructor
        /// <summary>
        /// Constructor to initialize the catalog manager.
        /// </summary>
        /// <param name="ds">DataStore Object</param>
        public CatalogManager(DataStoreEngine ds)
        {
            _datastore = ds;
        }
        #endregion Constructor

        #region Methods
        /// <summary>
        /// Matches on exact, case-sensitive dataset name; a null name matches only objects whose
        /// dataset name is also null.
        /// </summary>
        public bool IsDataSetPresent(string dataSetName)
        {
            return _datastore.mRegisteredDBObjects.Where(v => v.DataSetName == dataSetName).Count() > 0;
        }


        #region DataStoreEngine Methods

        /// <summary>
        /// Get the FMR table name for the incoming factcolumn, if it is registered then get the existing fmrTableName
        /// else call the InitDBColumn method to initialize the factcolumn and find the fmrTableName for it. 
        /// </summary>
        /// <param name="fc">FactColumn for which we find the FMR table name</param>
        /// <returns>FMR table name</returns>
        public string GetFMRTableName(FactColumn fc)
        {
            // Only an unregistered column reaches InitDBColumn, so asking twice for the same
            // column does not initialise it again.
            IMDBObject imdbObject = _datastore.GetRegisteredDBColumn(fc);
            if (imdbObject != null)
                return imdbObject.fmrTableName;
            else
                return _datastore.InitDBColumn(fc).fmrTableName;
        }
        #endregion DataStoreEngine Methods

        /// <summary>
        /// Get the valid internal name for the incoming friendly name.
        /// </summary>
        /// <param name="friendlyName">Name, for which we want to find internal name.</param>
        /// <returns>Valid internal name.</returns>
        public string GetValidName(string friendlyName)
        {
            // A friendly name already mapped keeps its first internal name, so repeated calls give
            // a stable result.
            if (FCFriendlyNameVSInternalNameList.ContainsKey(friendlyName))
                return FCFriendlyNameVSInternalNameList[friendlyName];

            string newName = friendlyName.parseForInternalName();
            string validInternalName = null;
            // Uniqueness is checked against the map's values, so two friendly names that parse to
            // the same text still get different internal names.
            validInternalName = GetValidInternalName(newName);
            //To add the map between internal name and external name.
            //It is mainly used for import, because all metadata has a internal name and we need to find valid internal name and
            //maintain a repo for the same 
            FCFriendlyNameVSInternalNameList.Add(friendlyName, validInternalName);
            return validInternalName;
        }

        /// <summary>
        /// Get an internal name that is not yet used in FCFriendlyNameVSInternalNameList,
        /// appending a number to the incoming name if it is already taken.
        /// </summary>
        /// <param name="newInternalName">Internal name to be made unique</param>
        /// <returns>Valid internal name</returns>
        private string GetValidInternalName(string newInternalName)
        {
            //Finds whether any Internal name present or not, if not present 
            //just return it. If present add 1 to the Internal name 
            //and check, if present add 1 and check, this process is carried 
            //till we don't get the unique internal name.
            if (FCFriendlyNameVSInternalNameList.Any(v => v.Value.ToUpper() == newInternalName.ToUpper()))
            {
                // The clash test ignores case: if "Sales" is taken, "SALES" becomes "SALES1", then
                // "SALES2", and so on. If 1 to 999 are all taken, the loop ends without a match
                // and the clashing name is returned unchanged.
                for (int i = 1; i < 1000; i++)
                {
                    string tcname = newInternalName + Convert.ToString(i);
                    if (!FCFriendlyNameVSInternalNameList.Any(v => v.Value.ToUpper() == tcname.ToUpper()))
                    {
                        newInternalName = tcname;
                        break;
                    }
                }
            }
            return newInternalName;
        }

        /// <summary>
        /// This method is used to update FCFriendlyNameVSInternalNameList  
        /// </summary>
        /// <param name="friendlyName">friendlyName to be added</param>
        /// <param name="internName">internalName to be added</param>
        public void SetValidInternalName(string friendlyName, string internName)
        {
            // The first mapping wins; a later call for the same friendly name is ignored rather
            // than overwriting it or throwing.
            if (!FCFriendlyNameVSInternalNameList.ContainsKey(friendlyName))
                FCFriendlyNameVSInternalNameList.Add(friendlyName, internName);
        }

        /// <summary>
        /// Check whether incoming FactColumn present in a shared dimension, If present then return true
        /// else return false.
        /// </summary>
        /// <param name="factColumn">FactColumn which is to be check</param>
        /// <returns>true, if FactColumn present in Database registered shared dimension</returns>
        public bool IsSharedColumn(FactColumn factColumn)
        {
            return _datastore.ColumnIsSharedDBDim(factColumn);
        }

        /// <summary>
        /// Returns list of Table names for an dataSetName passed
        /// </summary>
        public List<string> GetAllFMRTableNames(string dataSetName)
        {
            List<string> fmrList = new List<string>();
            // Returns one entry per registered object in the dataset, so a table name shared by
            // several objects appears more than once. An unknown dataset gives an empty list.
            var iMDBObjects = _datastore.mRegisteredDBObjects.Where(v => v.DataSetName == dataSetName);
            foreach (var iMDBObject in iMDBObjects)
            {
                fmrList.Add(iMDBObject.fmrTableName);
            }
            return fmrList;
        }
        
        /// <summary>
        /// Writes only the registered objects; the friendly-to-internal name map is not saved here
        /// and must be rebuilt after Load.
        /// </summary>
        public XmlElement GetXml(XmlDocument xDoc)
        {
            XmlElement xCatalog = xDoc.CreateElement("Catalog");

            XmlElement xDBObj = xDoc.CreateElement("IMDBObjects");
            foreach (var iMDBObject in _datastore.mRegisteredDBObjects)
            {
                xDBObj.AppendChild(iMDBObject.GetXml(xDoc));
            }
            xCatalog.AppendChild(xDBObj);
            return xCatalog;
        }

        /// <summary>
        /// Load the catalog Manager.
        /// 1) Fetch the types of the imdbObject from xml.
        /// 2) For each Datatype initialize the imdbObject and load the imdbObject from xml.
        /// 3) Add the initialized imdbObject in datasotre list.
        /// </summary>
        /// <param name="objXmlEleComponent"></param>
        public void Load(XmlElement objXmlEleComponent)
        {
            // Expects the element written by GetXml, with IMDBObjects directly under it.
            XmlNodeList imdbObjects = objXmlEleComponent.SelectNodes("./IMDBObjects/IMDBObject");

            foreach (XmlElement imdbObject in imdbObjects)
            {
                // Enum.Parse throws if the DataType attribute is missing or is not a member name,
                // which stops the rest of the load.
                Enums.DataType dataType = (Enums.DataType)Enum.Parse(typeof(Enums.DataType), imdbObject.Attributes["DataType"].Value.ToString());
                var datasetNodes = imdbObject.SelectNodes("./SharedInDataSets/SharedDataset");
                if (datasetNodes != null && datasetNodes.Count > 0)
                {
                    foreach (XmlNode datasetnode in datasetNodes)
                    {
                        // Each shared dataset gets its own object loaded from the same XML
                        // element, so one saved column becomes one registered object per dataset.
                        IMDBObject dbObject = _datastore.InitDBColumn(dataType);
                        dbObject.Load(imdbObject);
                        // Set after Load so the dataset named in the SharedDataset node replaces
                        // whatever dataset name Load read.
                        dbObject.DataSetName = datasetnode.Attributes["Name"].Value.ToString();
                        _datastore.mRegisteredDBObjects.Add(dbObject);
                    }
                }
                else
                {
                    IMDBObject dbObject = _datastore.InitDBColumn(dataType);
                    dbObject.Load(imdbObject);
                    _datastore.mRegisteredDBObjects.Add(dbObject);
                }
            }
        }

        /// <summary>
        /// Get Component type of catalog manager
        /// </summary>
        public object GetComponentType()
        {
            // Throws on every call.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Get the datasets name containing a particular column.
        /// </summary>
        /// <param name="columnName">Incoming IMDBcolumn, for which we need to find dataset names.</param>
        /// <returns>List of dataset names</returns>
        public List<string> GetSharedInDS(string columnName)
        {
            List<string> lstDatasetNames = new List<string>();

            //Add all the dataset name for a incoming IMDbcolumn .
            lstDatasetNames.AddRange(_datastore.mRegisteredDBObjects.Where(x => x.IMDBColumnName == columnName).Select(x => x.DataSetName).ToList());
            return lstDatasetNames;
        }

        /// <summary>
        /// Fetch the iMDBobject common between datasets.
        /// </summary>
        /// <param name="dataset1">Dataset containing columns </param>
        /// <param name="dataset2">Dataset containing columns</param>
        /// <returns>IMDBobject common between datasets</returns>
        public IEnumerable<IMDBObject> GetSharedIMDBColumns(string dataset1, string dataset2)
        {
            // Lazy iterator, so the registered list is read only when the result is enumerated;
            // changing that list during enumeration throws. Pairs are found by internal column
            // name.
            foreach (IMDBObject col1 in _datastore.mRegisteredDBObjects.Where(x => x.DataSetName == dataset1))
            {
                foreach (IMDBObject col2 in _datastore.mRegisteredDBObjects.Where(x => x.IMDBColumnName == col1.IMDBColumnName && x.DataSetName == dataset2))
                {
                    yield return col2;
                }
            }
        }
        /// <summary>
        /// Get the internal name of the columns common between datasets.
        /// </summary>
        /// <param name="dataset1">Dataset containing columns </param>
        /// <param name="dataset2">Dataset containing columns</param>
        /// <returns>List of internal names</returns>
        public List<string> GetSharedColumns(string dataset1, string dataset2)
        {
            List<string> lstIMDBColumnNames = new List<string>();
            // Names come from the second dataset's objects, which match by name, so the result is
            // the same as using the first dataset's names.
            lstIMDBColumnNames.AddRange(GetSharedIMDBColumns(dataset1, dataset2).Select(y => y.IMDBColumnName).ToList());

            return lstIMDBColumnNames;
        }
        /// <summary>
        /// Fetch the column with the corresponding column name and datasetName from the datastore.
        /// </summary>
        /// <param name="IMDBColumnName">Name of the column to be seached  </param>
        /// <param name="datasetName">DatasetName of the table containing the searched column</param>
        /// <returns>IMD BObject</returns>
        public IMDBObject GetIMDBObjectByInternalNameAndDatasetName(string IMDBColumnName, string datasetName)
        {
            // SingleOrDefault throws if more than one object has this name in the dataset; it
            // returns null if none has.
            return _datastore.mRegisteredDBObjects.SingleOrDefault(v => v.IMDBColumnName == IMDBColumnName && v.DataSetName == datasetName);
        }

        /// <summary>
        /// Fetch the column with the corresponding column name from the datastore.
        /// </summary>
        /// <param name="IMDBColumnName">IMDBColumnName </param>
        /// <returns>IMD BObject</returns>
        public IMDBObject GetIMDBObjectByInternalName(string IMDBColumnName)
        {
            // A column registered in more than one dataset has several objects, because Load creates
            // one object per shared dataset with the same name; the first is returned.
            return _datastore.mRegisteredDBObjects.FirstOrDefault(v => v.IMDBColumnName == IMDBColumnName);
        }
        #endregion Methods
    }
}
