/*
 * Maps a group-by key to the matching artifacts summary query provider and hands the same query
 * parameters to whichever provider it builds.
 */
using System;
using RALLEREXService.Common;
using RALLEREXService.Entity.Report;
using RALLEREXService.IDAL;

namespace RALLEREXService.MySQLDAL.Report
{
    public class ArtifactsSummaryQueryProviderFactory
    {
        public static IArtifactsSummaryQueryProvider getArtifactsSummaryQueryProvider(string groupBy, QueryParamsBase queryParamsBase)
        {
            // string.Equals is an ordinal, case-sensitive match, so a key written in another case
            // matches none of the constants.
            if (string.Equals(groupBy, ArtifactsSummaryQueryProvider.GroupByPublishingClient))
            {
                return new ArtifactsSummaryPublishingClientQueryProvider(queryParamsBase);
            }
            else if (string.Equals(groupBy, ArtifactsSummaryQueryProvider.GroupByPublisher))
            {
                return new ArtifactsSummaryPublisherQueryProvider(queryParamsBase);
            }
            else if (string.Equals(groupBy, ArtifactsSummaryQueryProvider.GroupByVisibility))
            {
                return new ArtifactsSummaryVisibilityQueryProvider(queryParamsBase);
            }
            else if (string.Equals(groupBy, ArtifactsSummaryQueryProvider.GroupByObjectType))
            {
                return new ArtifactsSummaryObjectTypeQueryProvider(queryParamsBase);
            } else
            {
                // Any unknown or null key falls back to grouping by object type, so this method
                // never returns null.
                return new ArtifactsSummaryObjectTypeQueryProvider(queryParamsBase);
            }
            
        }

    }
}
