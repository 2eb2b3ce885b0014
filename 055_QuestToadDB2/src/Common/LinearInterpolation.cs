namespace Quest.Toad.DB2.Common
{
	/// <summary>
	/// Straight-line estimates between two known points of a series.
	/// </summary>
	public static class LinearInterpolation
	{
		/// <summary>
		/// The value at x on the line through (x1, y1) and (x2, y2); y1 when both points have the
		/// same x.
		/// </summary>
		public static double InterpolateforXAxis(double x1, double y1, double x2, double y2, double x)
		{
			if (x2 == x1)
				return y1;
			return y1 + (y2 - y1) * (x - x1) / (x2 - x1);
		}
	}
}
