/*
 * Declares the handler signature for date-component aggregate update notifications with
 * DateComponentEventArgs.
 */
using Quest.Analytics.Utils;

namespace Quest.Analytics.Model
{
    public delegate void DateComponentAggregateUpdatedDelegate(object sender, DateComponentEventArgs args);
}
