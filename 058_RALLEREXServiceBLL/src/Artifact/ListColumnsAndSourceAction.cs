/*
 * Builds one combined record per database object, holding its columns, data sources and display
 * query text. DoProcess calls the steps in a fixed order on a shared dictionary keyed by
 * "database.object". GetColumns creates the entries and their object types, and the source and
 * query steps then fill or add entries. A later step overwrites the Source of an earlier one for
 * the same key. The response lists the dictionary's values.
 */
using RALLEREXService.Common.Exception;
using RALLEREXService.Entity.ArtifactLogSummary;
using RALLEREXService.Entity.ConnectionConfig;
using RALLEREXService.Entity.Deployment;
using RALLEREXService.Entity.FileMetadata;
using RALLEREXService.Entity.User;
using System;
using System.Collections.Generic;
using log4net;
using RALLEREXService.Common;
using System.Text.RegularExpressions;
using ToadBIIdentityService;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.IDAL;

using RALLEREXService.Common.Extensions;
using System.Linq;

using Unity.Attributes;
using Unity;
using System.Runtime.Remoting.Messaging;


namespace RALLEREXService.BLL.Artifact
{
    public class ListColumnsAndSourceAction:BaseArtifactAction<ListColumnsAndSourceResponse>
    {

        private readonly static ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        [InjectionConstructor]
        public ListColumnsAndSourceAction(IUserContext userContext, IUserDAL userDal, IArtifactDAL artifactDal) : base(userContext, userDal, artifactDal) { }

        public void InitActionParameters(string artifactKey)
        {
            InitBaseActionParameters(artifactKey);
        }

        protected override void SetSupportedTypes()
        {
            //do nothing
        }

        protected override void DoProcess()
        {
            // Shared by all steps; entries made by GetColumns carry the object type that
            // GetAutomationScriptSource relies on, so GetColumns must run first.
            Dictionary<string, ColumnsAndSource> dict = new Dictionary<string, ColumnsAndSource>();
            GetColumns(dict);
            GetSource(dict);
            GetQueryText(dict);
            ListColumnsAndSourceResponse ColumnsAndSourceResponse = new ListColumnsAndSourceResponse();
            ColumnsAndSourceResponse.DataList = dict.Values.ToList();
            Result = ColumnsAndSourceResponse;
        }

        private void GetQueryText(Dictionary<string, ColumnsAndSource> dict)
        {
            // Views and snapshots are processed in that order, so if a key appears in both, the
            // snapshot query text wins.
            List <GetQueryTextEntity> queryForViews = ArtifactDal.GetViewsDisplayQueryText();
            List<GetQueryTextEntity> queryForSnapshot = ArtifactDal.GetSnapshotsDisplayQueryText();
            GetQuery(dict, queryForViews);
            GetQuery(dict, queryForSnapshot);
        }

        private void GetQuery(Dictionary<string, ColumnsAndSource> dict,  List<GetQueryTextEntity> list)
        {
            foreach (var obj in list)
            {
                string dbName  = obj.DatabaseName;
                string objName = obj.ObjectName;
                string querytxt= obj.Query;
                string key = dbName + "." + objName;

                // Objects with query text but no earlier entry are added with only names and
                // QueryText, so their ObjectType stays unset.
                if (!dict.TryGetValue(key, out ColumnsAndSource columnAndSource))
                {
                    columnAndSource = new ColumnsAndSource()
                    {
                        DatabaseName = dbName,
                        ObjectName = objName,
                        QueryText = querytxt,
                    };
                    dict.Add(key, columnAndSource);
                }
                else
                {
                    columnAndSource.QueryText = querytxt;
                }
            }
        }

        /// <summary>
        /// Runs dataset sources first, then automation scripts, then tables, views and snapshots;
        /// for a key present in several, the last source list written is the one kept.
        /// </summary>
        private void GetSource(Dictionary<string, ColumnsAndSource> dict)
        {
            GetDatasetSource(dict);
            GetAutomationScriptSource(dict);
            GetOthersSource(dict);
        }

        private void GetOthersSource(Dictionary<string, ColumnsAndSource> dict)
        {
            List<GetOthersSourceEntity> listSourceForTable = ArtifactDal.GetTablesSource();
            List<GetOthersSourceEntity> listSourceForView = ArtifactDal.GetViewsSource();
            List<GetOthersSourceEntity> listSourceForSnapshot = ArtifactDal.GetSnapshotsSource();
            GetConfigurationAndParse(dict, listSourceForTable);
            GetConfigurationAndParse(dict, listSourceForView);
            GetConfigurationAndParse(dict, listSourceForSnapshot);

        }

        /// <summary>
        /// Replaces the Source of an existing entry with the parsed list, or adds a new entry
        /// without an ObjectType.
        /// </summary>
        private void GetConfigurationAndParse(Dictionary<string, ColumnsAndSource> dict, List<GetOthersSourceEntity> listsource)
        {
            foreach (var sourceObject in listsource)
            {
                var dbName = sourceObject.DatabaseName;
                var objName = sourceObject.ObjectName;
                var source = sourceObject.Config;
                string key = dbName + "." + objName;

                List<string> sources = ParseSourceFromConfigurationText(source);
                if (!dict.TryGetValue(key, out ColumnsAndSource columnAndSource))
                {
                    columnAndSource = new ColumnsAndSource()
                    {
                        DatabaseName = dbName,
                        ObjectName = objName,
                        Source = sources,
                    };
                    dict.Add(key, columnAndSource);
                }
                else
                {
                    columnAndSource.Source = sources;
                }
            }
        }

        /// <summary>
        /// A null or empty config yields an empty list. Otherwise the text is split on "###" and
        /// each piece is parsed separately: "a###b" gives the pieces "a" and "b". A piece that
        /// fails to parse is logged and dropped, so the list can be shorter than the number of
        /// pieces.
        /// </summary>
        private List<string> ParseSourceFromConfigurationText(string config)
        {
            List<string> sources = new List<string>();
            if (string.IsNullOrEmpty(config))
            {
                return sources;
            }
            string[] configs = Regex.Split(config, "###");
            foreach (var ctext in configs)
            {
                try
                {
                    string sourceText = GetArtifactSourcesAction.ParseDatasourceConfiguration(ctext);
                    sources.Add(sourceText);
                }
                catch (Exception ex)
                {
                    log.Error("Fail to parse datasource configuration: " + ctext, ex);
                }
            }
            return sources;
        }



        /// <summary>
        /// Script rows carry no database name, so the matching entry is found by object name among
        /// SCRIPT entries; a script with no such entry is logged and skipped.
        /// </summary>
        private void GetAutomationScriptSource(Dictionary<string, ColumnsAndSource> dict)
        {
            var sources = ArtifactDal.GetAutomationScriptsSource();
            foreach (var obj in sources)
            {
                string objname = obj.ObjectName;
                string sources1= obj.Source;
                List<string> numlist = new List<string>();
                if (!string.IsNullOrEmpty(sources1))
                {
                    // A comma-separated source such as "1,2" becomes ["1","2"]; pieces are not
                    // trimmed and an empty source gives an empty list.
                    numlist.AddRange(sources1.Split(','));
                }
                ColumnsAndSource columnAndSource = FindItemByObjectName(dict, objname);
                if (columnAndSource == null)
                {
                    log.Error("Not able to find Automation Script: " + objname);
                    continue;
                }
                columnAndSource.Source = numlist;
            }
        }

        private ColumnsAndSource FindItemByObjectName(Dictionary<string, ColumnsAndSource> dict, string objectName)
        {
            // Returns the first SCRIPT entry with this name in dictionary order, so scripts of the
            // same name in different databases resolve to one entry; entries typed DATASET never
            // match.
            return dict.Values.FirstOrDefault(it => it.ObjectType == "SCRIPT" && it.ObjectName == objectName);
        }

        private void GetDatasetSource(Dictionary<string, ColumnsAndSource> dict)
        {
            var objditems = ArtifactDal.GetObjectsDataSource();
            foreach (var obj in objditems)
            {
                var dbName = obj.DatabaseName;
                var objName = obj.ObjectName;
                var source = obj.DataSource;
                string key = dbName + "." + objName;
                List<string> numlist = new List<string>();
                if (!string.IsNullOrEmpty(source))
                {
                    numlist.AddRange(source.Split(','));
                }
                // Keys not created by GetColumns are added as DATASET entries; existing entries
                // keep their type and only get Source set.
                if (!dict.TryGetValue(key, out ColumnsAndSource columnAndSource))
                {
                    columnAndSource = new ColumnsAndSource()
                    {
                        DatabaseName = dbName,
                        ObjectName = objName,
                        ObjectType = "DATASET",
                    };
                    dict.Add(key, columnAndSource);
                }
                columnAndSource.Source = numlist;

            }
        }

        /// <summary>
        /// The rows must arrive grouped by database and object, since a new entry is started
        /// whenever the key differs from the previous row's key. If a key came back after another
        /// key, Add would throw ArgumentException for the duplicate. columnslist always points at
        /// the Columns list of the most recently started entry.
        /// </summary>
        private void GetColumns(Dictionary<string, ColumnsAndSource> dict)
        {
            var objcitems = ArtifactDal.GetObjectsColumns();
            List<Column> columnslist = null;
            string prekey = "";
            foreach (var cobj  in objcitems)
            {
                string dbName = cobj.DatabaseName;
                string objName = cobj.ObjectName;
                string objType = cobj.ObjectType;
                string key = dbName + "." + objName;
                if (string.IsNullOrEmpty(prekey) || !string.Equals(prekey, key))
                {
                    prekey = key;
                    ColumnsAndSource distinctItem = new ColumnsAndSource()
                    {
                        ObjectName = objName,
                        DatabaseName = dbName,
                        ObjectType = objType
                    };

                    columnslist = distinctItem.Columns = new List<Column>();
                    dict.Add(key, distinctItem);
                }
                Column column = new Column();
                string field = cobj.Field;
                string size = cobj.Size;
                // True exactly when the row's Required text is "NO", compared ignoring case; any
                // other value, including null, gives false.
                bool yn = String.Equals(cobj.Required, "NO", StringComparison.OrdinalIgnoreCase);
                string type = cobj.DataType;
                // An empty or "NULL" size leaves Size unset. Otherwise the text is converted with
                // Convert.ToUInt64, so "255" gives 255, and non-numeric or negative text throws.
                if (String.IsNullOrEmpty(size)
                    || String.Equals(size, "NULL", StringComparison.OrdinalIgnoreCase))
                {
                    column = new Column()
                    {
                        Field = field,
                        Name = field,
                        Required = yn,
                        Type = type,
                    };
                }
                else
                {
                    column = new Column()
                    {
                        Field = field,
                        Name = field,
                        Required = yn,
                        Type = type,
                        Size = Convert.ToUInt64(size)
                    };
                }
                columnslist.Add(column);
            }
        }

        protected override bool Validate()
        {
            return true;
        }
    }
}
