/*
 * Returns a page of sample rows from a table, view, dataset or snapshot, together with its column
 * schema and, on the first page, a total row count. Validate checks the connectivity license, the
 * filter text, the key and the object type. DoProcess borrows GetArtifactColumnsAction for the
 * columns, gathers the databases the object reads from and looks up their providers to decide on
 * filter push-down. It then fetches the rows and counts them only when Skip is zero.
 * InitActionParameters must supply queryParams first, because Validate reads its Filter.
 */
using Newtonsoft.Json;
using System.Linq;
using System.Collections.Generic;
using Unity.Attributes;
using ToadBIIdentityService;
using RALLEREXService.BLL.License;
using RALLEREXService.Common;
using RALLEREXService.Common.Exception;
using RALLEREXService.Common.Extensions;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.IDAL;
using System.Globalization;
using System.Net;

namespace RALLEREXService.BLL.Artifact
{
    public class GetArtifactSampleDataAction : BaseArtifactAction<SampleData>
    {
        /// <summary>
        /// The request filter; SupportPushDown takes it by ref and can rewrite it before both the
        /// data and count calls use it.
        /// </summary>
        private string filter;
        /// <summary>
        /// Stays null unless the object is a view, in which case it holds the request's
        /// ViewParameters.
        /// </summary>
        private string view_parameters;
        /// <summary>
        /// The object-name part of the key; this action uses it in place of the base objectName
        /// throughout.
        /// </summary>
        private string tableName;
        private GetArtifactSampleDataParams queryParams;

        private ILicenseDAL LicenseDAL { get; set; }

        /// <summary>
        /// Provider names for which a total count is taken. SupportCount requires every provider of
        /// the source databases to be in this list, compared case-sensitively.
        /// </summary>
        private readonly string[] SUPPORT_COUNT_PROVIDERS = {"ODATA", "HIVE", "HIVE2", "ODBC", "ODBC64", "ODBC32", "HUB_NULL"};

        [InjectionConstructor]
        public GetArtifactSampleDataAction(IUserContext userContext, IUserDAL userDal, IArtifactDAL artifactDal, ILicenseDAL licenseDAL) : base(userContext, userDal, artifactDal)
        {
            LicenseDAL = licenseDAL;
        }

        public void InitActionParameters(string artifactKey, GetArtifactSampleDataParams queryParams)
        {
            InitBaseActionParameters(artifactKey);
            this.queryParams = queryParams;
        }

        protected override void SetSupportedTypes()
        {
            SupportedTypes = new List<string>
            {
                RALLEREXConstants.TABLE,
                RALLEREXConstants.VIEW,
                RALLEREXConstants.DATASET,
                RALLEREXConstants.SNAPSHOT
            };
        }

        protected override bool Validate()
        {
            // The license is checked before anything else, so a missing or expired connectivity
            // license yields 403 even when the key is also bad.
            if (!LicenseUtil.HasActiveConnectivityLicense(LicenseDAL))
                throw new RALLEREXException(string.Format(CultureInfo.InvariantCulture, "License for '{0}' was not found or expired.", "Data Connectivity"),
                                        HttpStatusCode.Forbidden);

            ArtifactUtils.ResolveArtifactKey(artifactKey, out tableName, out databaseName, true);
            filter = queryParams.Filter;
            // The filter is screened before the database check, and an empty filter skips the
            // screen; if IsStripSQLInjection returns true, the request is rejected with 400.
            if (!string.IsNullOrEmpty(filter) && filter.IsStripSQLInjection())
            {
                throw new RALLEREXException(string.Format(CultureInfo.InvariantCulture, "The value of request parameter '{0}' is invalid.", "filter"), HttpStatusCode.BadRequest);
            }
            if (databaseName == null)
            {
                throw new RALLEREXException("The artifact_key must contain database_name.", HttpStatusCode.BadRequest);
            }
            objectType = ArtifactDal.GetArtifactObjectType(databaseName, tableName);
            if (string.IsNullOrEmpty(objectType))
            {
                throw new RALLEREXException("This artifact does not exist or is not shared with you.", HttpStatusCode.NotFound);
            }
            if (!SupportedTypes.Contains(objectType))
            {
                throw new RALLEREXException(string.Format(CultureInfo.InvariantCulture, "Artifact type '{0}' is not support for this service.", objectType), HttpStatusCode.BadRequest);
            }

            return true;
        }

        /// <summary>
        /// Datasets and snapshots always count, whatever their providers. For other types, a single
        /// provider outside SUPPORT_COUNT_PROVIDERS disables counting: providers {HIVE, ODBC}
        /// count, but {HIVE, X} do not. An empty provider collection counts.
        /// </summary>
        private bool SupportCount(ICollection<string> providers)
        {
            if (string.Equals(objectType, RALLEREXConstants.DATASET, System.StringComparison.OrdinalIgnoreCase) || string.Equals(objectType, RALLEREXConstants.SNAPSHOT, System.StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            foreach (var provider in providers)
            {
                if (!SUPPORT_COUNT_PROVIDERS.Contains(provider))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns -1 when counting is not supported, the same value DoProcess reports for pages
        /// after the first.
        /// </summary>
        private int GetTotalCounts(ICollection<string> providers, bool supportPushDown)
        {
            int totalCounts = -1;
            if (SupportCount(providers))
            {
                SampleDataGetTotalCountsParam findParams = new SampleDataGetTotalCountsParam();
                findParams.isValidParametersForView = ArtifactUtils.IsValidParametersForView(objectType, queryParams.ViewParameters);
                if (string.Equals(objectType, RALLEREXConstants.VIEW, System.StringComparison.OrdinalIgnoreCase))
                {
                    // Repeats the view-parameter setup from DoProcess so the count query gets the
                    // same parameters as the data query.
                    view_parameters = queryParams.ViewParameters;
                }
                findParams.view_parameters = view_parameters;
                findParams.objectType = objectType;
                findParams.supportPushDown = supportPushDown;
                findParams.databaseName = databaseName;
                findParams.tableName = tableName;
                findParams.filter = filter;
                totalCounts = ArtifactDal.GetArtifactSampleDataTotalCounts(findParams);
            }
            return totalCounts;
        }

        protected override void DoProcess()
        {
            // A set, so each database appears only once when the collection is passed to
            // GetDatabaseProviders.
            ICollection<string> databases = new HashSet<string>();

            // Columns come from a separate GetArtifactColumnsAction that shares this action's user
            // context and DALs; it is initialised with the same key before GetColumnsForOutside is
            // called.
            GetArtifactColumnsAction getArtifactColumnsAction = new GetArtifactColumnsAction(LoginUserContext, UserDal, ArtifactDal);
            getArtifactColumnsAction.InitActionParameters(artifactKey);
            var columns = getArtifactColumnsAction.GetColumnsForOutside();

            // A table reads only from its own database; other types ask the DAL for the objects
            // behind them and collect each database those objects name.
            if (string.Equals(objectType, RALLEREXConstants.TABLE, System.StringComparison.OrdinalIgnoreCase))
            {
                databases.Add(databaseName);
            }
            else
            {
                GetDatabase(databases);
            }

            var providers = ArtifactUtils.GetDatabaseProviders(ArtifactDal, databases);
            // Decided once from the providers and shared by the data and count queries; because
            // filter is passed by ref, both queries see the same, possibly changed, text.
            var supportPushDown = ArtifactUtils.SupportPushDown(ref filter, providers);

            SampleDataGetArtifactSampleDataParam findParams = new SampleDataGetArtifactSampleDataParam();
            findParams.isValidParametersForView = ArtifactUtils.IsValidParametersForView(objectType, queryParams.ViewParameters);
            if (string.Equals(objectType, RALLEREXConstants.VIEW, System.StringComparison.OrdinalIgnoreCase))
            {
                view_parameters = queryParams.ViewParameters;
            }
            findParams.view_parameters = view_parameters;
            findParams.objectType = objectType;
            findParams.columns = columns;
            findParams.supportPushDown = supportPushDown;
            findParams.databaseName = databaseName;
            findParams.tableName = tableName;
            findParams.filter = filter;
            findParams.Skip = queryParams.Skip;
            findParams.Take = queryParams.Take;
            findParams.OrderBy = queryParams.OrderBy;
            var data = ArtifactDal.GetArtifactSampleData(findParams);

            int totalCounts = -1;
            // The total is computed only for the first page. For example, Skip 50 returns
            // TotalCounts -1 without running a count query.
            if (queryParams.Skip == 0)
            {
                totalCounts = GetTotalCounts(providers, supportPushDown);
            }

            Result = new Entity.Artifact.SampleData
            {
                Schema = new DataSchema { TableName = tableName, DatabaseName = databaseName, ColumnList = columns },
                TotalCounts = totalCounts,
                Data = data
            };
        }

        /// <summary>
        /// Adds each database named by the returned objects. The Contains check keeps duplicates
        /// out even when the collection passed in is not a set. Inside the loop, the local
        /// databaseName shadows the field of the same name.
        /// </summary>
        private void GetDatabase(ICollection<string> databases)
        {
            var body = ArtifactDal.GetArtifactXQueryObjectList(databaseName, tableName, RALLEREXConstants.VIEW);
            foreach (var obj in body)
            {
                var databaseName = obj.DatabaseName;
                if (!databases.Contains(databaseName))
                {
                    databases.Add(databaseName);
                }
            }
        }
    }
}
