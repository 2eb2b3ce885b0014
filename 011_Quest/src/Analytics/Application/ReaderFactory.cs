/*
 * Supplies the reader for a dataset: each call returns a new ToadSTSdbDataReader built over that
 * dataset.
 */
#region Using Directives

using Quest.Analytics.Model;
using Quest.Talsaro.ToadSTSdb;

#endregion Using Directives

namespace Quest.Analytics.Application
{
    public static class ReaderFactory
    {
        public static DataReader GetDataReader(DataSetFact ds)
        {
            var reader = new ToadSTSdbDataReader(ds);
            return reader;
        }
    }
}
