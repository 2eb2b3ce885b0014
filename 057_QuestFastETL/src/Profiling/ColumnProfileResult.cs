/*
 * Holds fixed size limits for profiling and extension methods that derive counts and spread from
 * an IColumnProfilerResult. A negative Unique or Distinct is treated as not computed, and the
 * derived count is returned as -1.
 */
using System;

namespace Quest.FastETL.Profiling {
	/// <summary>
	/// Results of profiling
	/// </summary>
	public static class ColumnProfileResult {

		/// <summary>
		/// Size of quick fetch buffer
		/// </summary>
		public const int QUICK_FETCH_SIZE = 20;

		/// <summary>
		/// Number of buckets to construct for histograms
		/// </summary>
		public const int HISTOGRAM_BUCKETS = 20;

		/// <summary>
		/// Maximum number of distinct patterns to display
		/// </summary>
		public const int MAXIMUM_PATTERNS = 200;

		/// <summary>
		/// Maximum number of rows to measure data length on
		/// </summary>
		public const int MAXIMUM_MEASUREMENT = 500;

		#region Extensions

		/// <summary>
		/// Number of non-missing values in this dataset
		/// </summary>
		public static int Populated(this IColumnProfilerResult col) {
			// Counts rows that are neither null nor missing; for example, Count 100, Nulls 5 and
			// Missing 3 give 92.
			return col.ParentResult.Count - col.Nulls - col.Missing;
		}

		/// <summary>
		/// Number of duplicate rows in the dataset
		/// </summary>
		public static int Duplicate(this IColumnProfilerResult col) {
			if (col.Unique < 0) return -1;
			// Continuing the example, Unique 40 gives 92 - 40 = 52 populated rows whose value is
			// not unique.
			return col.Populated() - col.Unique;
		}

		/// <summary>
		/// Number of populated rows that repeat a value of another row in this dataset
		/// </summary>
		public static int RepeatedRows(this IColumnProfilerResult col) {
			if (col.Distinct < 0) return -1;
			// With Distinct 60 and 92 populated rows, 32 rows repeat a value already seen.
			return col.Populated() - col.Distinct;
		}

		/// <summary>
		/// Number of repeated non-unique values in the dataset
		/// </summary>
		public static int NonUnique(this IColumnProfilerResult col) {
			if (col.Unique < 0) return -1;
			// With Distinct 60 and Unique 40, 20 distinct values occur more than once.
			return col.Distinct - col.Unique;
		}

		/// <summary>
		/// Standard deviation of values in this dataset (square root of variance)
		/// If var is not calculated, returns NaN
		/// </summary>
		public static double StandardDeviation(this IColumnProfilerResult col) {
			double var = col.Variance;
			if (double.IsNaN(var)) return double.NaN;

			return Math.Sqrt(var);
		}

		#endregion Extensions
	}
}
