/*
 * Empty abstract base whose protected constructor lets only derived classes create instances.
 */
namespace Quest.Analytics.Model
{
    using Quest.Analytics.Utils;
    using System.Data.SqlClient;
    using Quest.Analytics.StringResources;

    public abstract class AnalyticApplication
    {
        protected AnalyticApplication() 
        {
        }
    }
}
