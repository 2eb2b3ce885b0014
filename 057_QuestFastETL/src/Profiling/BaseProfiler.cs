/*
 * Defines the contract every profiling algorithm implements: estimating cost, building an
 * ETLEngine over a set of ETL steps, and reading back result files. The convenience overloads for
 * a raw SQL query or a single step all reduce to the abstract four-argument forms, profiling the
 * first output of the supplied step. Result files start with a fixed header string and the
 * profiler identifier, written by WriteResultHeader. LoadResult reads both back, asks the static
 * CreateProfiler factory for a matching profiler, and lets that profiler read the rest of the
 * stream. Static delegates let the host plug in profiler creation and exception reporting.
 */
using System;
using System.IO;
using Quest.FastData;
using Quest.FastETL.Steps;
using Quest.FastETL.Profiling.Client;

namespace Quest.FastETL.Profiling {
	/// <summary>
	/// Base class for all profiling algorithms.
	/// </summary>
	public abstract class BaseProfiler {
		/// <summary>
		/// Identify profiling result files
		/// </summary>
		const string HEADER = "TOADPROF";

		/// <summary>
		/// Description of the profiling algorithm, to identify result files.
		/// These should begin with "Toad" to identify them as Quest source.
		/// </summary>
		public abstract string ProfilerIdentifier { get; }

		#region Estimate Cost Methods

		/// <summary>
		/// Predict the cost of the profiling operation.
		/// If the query returns columns not profiled, throw a profiling exception.
		/// If we don't know enough about the query or can't estimate it for some other reason, return -1.
		/// This method is used by ETL Tools to decide in advance whether it makes sense to offload the
		/// profiler.
		/// </summary>
		/// <param name="options">The profling options to apply to the input</param>
		/// <param name="outputSteps">the ETL steps that will supply the input data</param>
		/// <param name="profileOutput">a specific input step that should be profiled</param>
		/// <returns></returns>
		public abstract double EstimateCost(ProfilingOptions options, IETLStep[] outputSteps, IETLOutput profileOutput);

		/// <summary>
		/// A simplified interface for estimating profiling cost of a simple query.
		/// If the query returns columns not profiled, throw a ProfilingException.
		/// </summary>
		/// <param name="options">The profling options to apply to the input</param>
		/// <param name="connection">the database connection to execute the query</param>
		/// <param name="sql">the SQL query to retrieve the data</param>
		/// <returns>Estimated cost</returns>
		public virtual double EstimateCost(ProfilingOptions options, IETLConnection connection, string sql) {
			// Wraps the query in a QueryOutput step so that the query form goes through the same
			// abstract EstimateCost as step-based input. The step is both the sole input step and,
			// through its first output, the output being profiled.
			var qo = new QueryOutput() { Connection = connection.ConnectionElement(), Sql = sql };
			return EstimateCost(options, new IETLStep[] { qo }, qo.Outputs[0]);
		}

		/// <summary>
		/// A simplified interface for estimating profiling cost of a simple query.
		/// If the query returns columns not profiled, throw a ProfilingException.
		/// </summary>
		/// <param name="options">The profling options to apply to the input</param>
		/// <param name="step">The input step to profile</param>
		/// <returns>Estimated cost</returns>
		public virtual double EstimateCost(ProfilingOptions options, IETLStep step) {
			// Only the step's first output is profiled; a step with no outputs makes the index
			// fail before the abstract overload is reached.
			return EstimateCost(options, new IETLStep[] { step }, step.Outputs[0]);
		}

		#endregion Estimate Cost Methods

		#region CreateEngine Methods

		/// <summary>
		/// Create an ETL engine that can execute the profiling in a derived process.
		/// The derived process will serialize the results to the specified file name.
		/// </summary>
		/// <param name="options">The profling options to apply to the input</param>
		/// <param name="fileName">the name of the file to write output to</param>
		/// <param name="outputSteps">the ETL steps that will supply the input data</param>
		/// <param name="profileOutput">a specific input step that should be profiled</param>
		public abstract ETLEngine CreateEngine(ProfilingOptions options, string fileName, IETLStep[] outputSteps, IETLOutput profileOutput);

		/// <summary>
		/// A simplified interface for creating an the ETL engine
		/// that can execute the profiling in a derived process.
		/// The derived process will serialize the results to the specified file name.
		/// </summary>
		/// <param name="options">The profling options to apply to the input</param>
		/// <param name="fileName">the name of the file to write output to</param>
		/// <param name="connection">the database connection to execute the query</param>
		/// <param name="sql">the SQL query to retrieve the data</param>
		public virtual ETLEngine CreateEngine(ProfilingOptions options, string fileName, IETLConnection connection, string sql) {
			var qo = new QueryOutput() { Connection = connection.ConnectionElement(), Sql = sql };
			// Uses the same wrapping as the query form of EstimateCost, so estimation and
			// execution see an identical one-step pipeline.
			return CreateEngine(options, fileName, new IETLStep[] { qo }, qo.Outputs[0]);
		}

		/// <summary>
		/// Create an ETL engine that can execute the profiling in a derived process.
		/// The derived process will serialize the results to the specified file name.
		/// </summary>
		/// <param name="options">The profling options to apply to the input</param>
		/// <param name="fileName">the name of the file to write output to</param>
		/// <param name="step">The input step to profile</param>
		public virtual ETLEngine CreateEngine(ProfilingOptions options, string fileName, IETLStep step) {
			return CreateEngine(options, fileName, new IETLStep[] { step }, step.Outputs[0]);
		}

		#endregion CreateEngine Methods

		/// <summary>Write the header for the profile result file</summary>
		protected void WriteResultHeader(FileStream stream) {
			// Writes the fixed header and then ProfilerIdentifier. LoadResult expects exactly
			// these two strings, in this order, at the start of the file, and whatever the derived
			// profiler writes afterwards is read by its LoadResults.
			using (UnclosedBinaryWriter writer = new UnclosedBinaryWriter(stream)) {
				writer.Write(HEADER);
				writer.Write(ProfilerIdentifier);
			}
		}

		/// <summary>
		/// Creates an instance of the profiler.
		/// </summary>
		/// <param name="type">The profiler type</param>
		/// <returns>A profiler</returns>
		public delegate BaseProfiler CreateProfilerDelegate(string type);

		/// <summary>
		/// Called to create the appropriate profiler instance.
		/// </summary>
		public static CreateProfilerDelegate CreateProfiler;

		/// <summary>
		/// Called to create the appropriate profiler instance.
		/// </summary>
		public static BaseProfiler RaiseCreateProfiler(string type) {
			// Calls the host-installed factory directly, unlike LoadResult, which falls back to a
			// default when no factory is set.
			return CreateProfiler(type);
		}

		/// <summary>
		/// Loads the result of a profiling operation from disk
		/// </summary>
		/// <param name="fileName">Input file created by a previous profiling run</param>
		/// <returns>Profiling object with access to profiling values</returns>
		public static IProfileResult LoadResult(string fileName) {
			// The stream stays open on success because it is handed to the profiler's LoadResults,
			// positioned just after the header; it is closed here only when reading fails.
			FileStream stream = File.OpenRead(fileName);
			try {
				using (UnclosedBinaryReader reader = new UnclosedBinaryReader(stream)) {
					// A file that does not start with the header string is rejected before any
					// profiler is created.
					if (reader.ReadString() != HEADER) {
						throw new ProfilingException("Invalid profiling result file", null);
					}
					string profilerId = reader.ReadString();
					BaseProfiler profiler;
					// The stored identifier selects the profiler when a factory is installed;
					// without one, every file is read by a ClientProfiler, whatever identifier it
					// carries.
					if (CreateProfiler != null) {
						profiler = CreateProfiler(profilerId);
					} else {
						profiler = new ClientProfiler(null);
					}
					return profiler.LoadResults(stream);
				}
			} catch (Exception) {
				// Closes the stream on any failure, including a bad header or a failing
				// LoadResults, then rethrows the original exception unchanged.
				stream.Close();
				throw;
			}
		}

		/// <summary>
		/// Loads the results of a profile operation in an implementation-specific way.
		/// </summary>
		/// <param name="stream">A stream containing profiler output</param>
		/// <returns>An object capable of manipulating profile data</returns>
		public abstract IProfileResult LoadResults(FileStream stream);

		/// <summary>
		/// Notifies the current UI about an exception encountered in a worker thread or other async operation
		/// </summary>
		/// <param name="sender">The profiler object or thing reporting the exception</param>
		/// <param name="exc">The exception</param>
		public delegate void ReportExceptionDelegate(object sender, Exception exc);

		/// <summary>
		/// Called when an exception has occurred in some background operation
		/// </summary>
		public static ReportExceptionDelegate ReportException;
	}
}
