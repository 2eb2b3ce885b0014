namespace DorleRia.Schema.DB2.DBModel.Loader {
	/// <summary>
	/// Extensions to simplify logging
	/// </summary>
	public static class LoadLogExtensions {
		/// <summary>
		/// Logs into the specified logger the exception details.
		/// </summary>
		/// <param name="loadLog">Log</param>
		/// <param name="ex">Exception</param>
		/// <param name="details">Additional details</param>
		public static void LogException(this LoadLog loadLog, System.Exception ex, string details = null) {
			// A null log is allowed and silently ignored, so callers may pass Context.LoadLog
			// without checking it.
			if (loadLog == null) { return; }
			loadLog.ErrorsCount++;
			// ex must not be null; details may be null and then leaves an empty third line.
			loadLog.AppendLine(string.Format("ERROR: {0}\n{1}\n{2}", ex.Message, ex.StackTrace, details));
		}

		/// <summary>
		/// Logs into the specified logger a warning.
		/// </summary>
		/// <param name="loadLog">Log</param>
		/// <param name="text">Message text</param>
		public static void LogWarning(this LoadLog loadLog, string text) {
			if (loadLog == null) { return; }
			loadLog.WarningsCount++;
			// The extra newline leaves a blank line between messages in the log text.
			loadLog.AppendLine(string.Format("{0}\n", text));
		}

		/// <summary>
		/// Logs into the specified logger an error.
		/// </summary>
		/// <param name="loadLog">Log</param>
		/// <param name="text">Message text</param>
		public static void LogError(this LoadLog loadLog, string text) {
			if (loadLog == null) { return; }
			loadLog.ErrorsCount++;
			loadLog.AppendLine(string.Format("{0}\n", text));
		}
	}
}
