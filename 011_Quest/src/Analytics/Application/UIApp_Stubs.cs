/*
 * Declares callback types: one that returns the refreshed IMDB interface, a parameterless column
 * event, and a row event receiving a DataRow.
 */
using Quest.Analytics.Model;
using Quest.Analytics.Model.IMDBServices;
using Quest.Analytics.StringResources;
using Quest.FastData;
using System.Data;
using Quest.Analytics.Utils;
using System.Data.Common;

namespace Quest.Analytics.Application
{
    public delegate IIMDBInterface EVOnIMDBRefreshed();
    public delegate void ColumnEvent();

    public delegate void RowEvent(System.Data.DataRow datarow);

}
