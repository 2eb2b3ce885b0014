/*
 * A minimal IProfileResult over an existing FastTable and the ProfilingOptions it was produced
 * with, reporting the table's row count and those options.
 */
using System;
using Quest.FastData;
using Quest.FastETL.Profiling;

namespace Quest.FastETL.Profiling {
	public class DummyProfileResult : IProfileResult {
		public BaseProfiler Profiler {
			get { throw new NotImplementedException(); }
		}

		public ProfilingOptions Options { get; private set; }

		FastTable result;

		public int Count {
			// Delegates to the wrapped table, so the table given to the constructor must not be
			// null when Count is read.
			get { return result.Count; }
		}

		public DummyProfileResult(FastTable result, ProfilingOptions opitons) {
			this.result = result;
			Options = opitons;
		}

		public DateTime Timestamp {
			get { throw new NotImplementedException(); }
		}

		public void Dispose() {
			throw new NotImplementedException();
		}

		public IColumnProfilerResult GetColumnData(string column) {
			throw new NotImplementedException();
		}

		public FastTable GetFullData() {
			throw new NotImplementedException();
		}
	}

}
