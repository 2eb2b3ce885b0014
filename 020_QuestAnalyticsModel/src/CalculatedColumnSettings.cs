/*
 * Declares the handler signature for calculated-column edit notifications, carrying
 * CalculatedColumnsEventArgs.
 */
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;

namespace Quest.Analytics.Model
{
    public delegate void CalulatedColumnEditedDelegate(object sender, CalculatedColumnsEventArgs args);
}
