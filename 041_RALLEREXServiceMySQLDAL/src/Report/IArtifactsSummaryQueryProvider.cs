/*
 * Supplies summary query text for artifacts between the given from and to bounds.
 */
using System.Linq;

namespace RALLEREXService.MySQLDAL.Report
{
    public interface IArtifactsSummaryQueryProvider
    {
        string GetQuery(string from, string to);
    }
}
