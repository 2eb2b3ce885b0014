/*
 * Turns a client filter expression into a database filter clause and returns paged sample rows of
 * an artifact filtered by it. Both actions go through ConvertToMySQL, which parses the expression
 * as a DevExpress criteria and passes the parsed tree to MySQLFilterClauseGenerator. GetSampleData
 * hands that clause, with paging and ordering, to ArtifactRepository. It turns any failure into a
 * user-facing message instead of throwing.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;
using DevExpress.Data.Filtering;
using log4net;
using Microsoft.AspNetCore.Mvc;
using RALLEREX.Web.CustomExceptions;
using RALLEREX.Web.Model;
using RALLEREX.Web.Repository;

namespace RALLEREX.Web.Controllers
{
    public class DownloadFilterController : BaseController
    {
        private readonly ArtifactRepository artifactRepository = new ArtifactRepository();

        private static readonly ILog log =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Captures the column name of an ambiguous-column error.
        /// </summary>
        private static readonly Regex DUPLICATE_ERROR = new Regex("Column '(\\w+)' in field list is ambiguous");

        [HttpGet]
        public ActionResult DownloadFilterWhereClause(string filterExpression)
        {
            var filter = ConvertToMySQL(filterExpression);
            return Json(new { filter });
        }

        /// <summary>
        /// A null or empty expression yields an empty string, meaning no filter.
        /// </summary>
        private string ConvertToMySQL(string filterExpression)
        {
            var filter = string.Empty;
            if (!string.IsNullOrEmpty(filterExpression))
            {
                var op = CriteriaOperator.Parse(filterExpression);
                var visitor = new MySQLFilterClauseGenerator();
                filter = visitor.Process(op);
            }

            return filter;
        }

        [HttpGet]
        public ActionResult GetSampleData(GetSampleParams param)
        {
            if (param == null)
            {
                return Json(new { ErrorMessage = "Parameter is null" });
            }

            try
            {
                var sample = artifactRepository.GetArtifactSampleData(param.ArtifactKey,
                    ConvertToMySQL(param.FilterExpression), param.ViewParams, param.Skip, param.Take, param.OrderBy,
                    Credential);
                return Json(new { sample.TotalCounts, sample.Data });
            }
            catch (Exception ex)
            {
                // Every failure, including an unparsable filter, comes back as JSON with
                // totalCount -1 so the client can tell it apart from an empty result.
                var message = ex.Message;
                // The period matters because the rewrite below matches "' doesn't exist."
                // including the period.
                if (!message.EndsWith(".", StringComparison.OrdinalIgnoreCase))
                {
                    message += ".";
                }

                message = GetMoreAccurateErrorMessageForDownloadFilterData(message, param.ArtifactKey, param.ArtifactType);

                // This check runs last and replaces the whole message, e.g. "Column 'id' in field
                // list is ambiguous." becomes "Duplicate column name 'id'".
                var match = DUPLICATE_ERROR.Match(message);
                if (match.Success)
                {
                    var columnName = match.Groups[1].Value;
                    message = string.Format(CultureInfo.InvariantCulture, "Duplicate column name '{0}'", columnName);
                }

                return Json(new { totalCount = -1, ErrorMessage = message });
            }
        }

        /// <summary>
        /// Rewrites a SELECT-denied or missing-table error into a message naming the artifact;
        /// other messages pass through unchanged. ArtifactKey is read as a backtick-quoted
        /// database.table pair.
        /// </summary>
        private string GetMoreAccurateErrorMessageForDownloadFilterData(string message, string artifactKey, string artifactType)
        {
            var errorMessage = message;
            var artifactTypeShow = artifactType.ToLower();
            // For example, "TABLE" becomes "Table".
            artifactTypeShow = artifactTypeShow[0].ToString().ToUpper() + artifactTypeShow.Substring(1);
            // For "`sales`.`orders`" this gives "'orders'": the text after the first dot, quoted,
            // with backticks removed.
            var tableNameShow = ("'" + artifactKey.Substring(artifactKey.IndexOf(".", StringComparison.OrdinalIgnoreCase) + 1) + "'");
            tableNameShow = tableNameShow.Replace("`", "");
            var tableNameEndWord = "' for table '";
            if (message.Contains("SELECT command denied to user '") && message.Contains(tableNameEndWord))
            {
                // Takes the characters between the leading backtick and "`.`", e.g. "sales".
                var databaseName = artifactKey.Substring(1, artifactKey.IndexOf("`.`", StringComparison.OrdinalIgnoreCase) - 1);
                // The reported table name comes from the server message: the quoted text after "'
                // for table '", up to the next quote.
                var start = message.IndexOf(tableNameEndWord, StringComparison.OrdinalIgnoreCase) + tableNameEndWord.Length;
                var end = message.IndexOf("'", start + 1, StringComparison.OrdinalIgnoreCase);
                var tableNameContainingDatabase = message.Substring(start, end - start);
                errorMessage = "Failed to download filtered data for " + artifactTypeShow + " " + tableNameShow + ". Table '" + databaseName + "." + tableNameContainingDatabase + "' doesn't exist. This artifact does not exist or is not shared with you.";
            }
            else if (message.Contains("Table '") && message.Contains("' doesn't exist."))
            {
                errorMessage = "Failed to download filtered data for " + artifactTypeShow + " " + tableNameShow + ". " + message + " This artifact does not exist or is not shared with you.";
            }
            return errorMessage;
        }
    }

    public class GetSampleParams
    {
        public string ArtifactKey { get; set; }
        public string ArtifactType { get; set; }
        public string FilterExpression { get; set; }
        public string ViewParams { get; set; }
        public int Skip { get; set; }
        public int Take { get; set; }
        public string OrderBy { get; set; }
    }
}
