/*
 * Profiling error derived from FastDataException. Its protected internal constructors limit
 * creation to this assembly or subclasses, and each one forwards to the matching base constructor.
 */
using System;
using Quest.FastData;

namespace Quest.FastETL.Profiling {
	/// <summary>
	/// General error in profiling operations
	/// </summary>
	public class ProfilingException : FastDataException {
		protected internal ProfilingException(bool ignorable, string message) : base(ignorable, message) { }
		protected internal ProfilingException(string message, Exception exc) : base(message, exc) { }
		protected internal ProfilingException(string message) : base(message) { }
	}
}
