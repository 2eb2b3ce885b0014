/*
 * Chooses whether a distribution is computed from data values or labels.
 */
using Quest.Analytics.Utils;

namespace Quest.Analytics.Model
{
    #region Chart ADHOC
	public enum DistributionComputation{
		Value,
		Label
	}
    #endregion
}
