/*
 * Parameter holders for artifact operations. They carry who performed an update, which object
 * types to list exceptions for, a log-summary limit, and the execution start that picks one log's
 * details. The sample-data set adds a filter, view parameters, paging and ordering.
 */
using System;
using RALLEREXService.Entity.Marketplace;
using RALLEREXService.Entity.Report;

namespace RALLEREXService.Entity.Artifact
{
    /// <summary>
    /// Pairs an object type with a script owner as two plain strings.
    /// </summary>
    public class ArtifactLogSummaryObjectTypeOwner
    {
        public string ObjectType { get; set; }
        public string ScriptOwner { get; set; }
    }

    #region Parameter entity

    public class UpdateArtifactParams
    {
        public string ActionBy { get; set; }
    }

    public class GetArtifactExceptionStatusListParams
    {
        public string ObjectTypes { get; set; }
    }

    public class GetArtifactLogSummaryParams
    {
        /// <summary>
        /// Limit is kept as text, not as a number.
        /// </summary>
        public string Limit { get; set; }
    }

    public class GetArtifactLogDetailsParams
    {
        public string ExecutionStart { get; set; }
    }

    public class GetArtifactSampleDataParams
    {
        public string Filter { get; set; }

        // Object's parameters
        public string ViewParameters { get; set; }

        // The number of records to skip before starting to return items
        public int Skip { get; set; }

        // The maximum number of items to return
        public int Take { get; set; }

        /// <summary>
        /// Ordering for sample rows, applied alongside Skip and Take; Skip 20 with Take 10 asks for
        /// items 21 to 30.
        /// </summary>
        public string OrderBy { get; set; }
    }

    #endregion
}
