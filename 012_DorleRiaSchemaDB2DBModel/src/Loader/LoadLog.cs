using System;
using System.Text;

namespace DorleRia.Schema.DB2.DBModel.Loader {
	/// <summary>
	/// Provides loading log keeping
	/// </summary>
	public class LoadLog {
		private DateTime _createTime;
		private StringBuilder _text = new StringBuilder();

		/// <summary>
		/// Creates an empty log instance.
		/// </summary>
		public LoadLog() {
			// The creation time is captured once here and printed in the header of Text, so it
			// marks when loading began, not when the log was read.
			_createTime = DateTime.Now;
		}

		/// <summary>
		/// Statements count, that was successfully processed.
		/// </summary>
		public int LoadedCount { get; internal set; }

		/// <summary>
		/// Errors count.
		/// </summary>
		public int ErrorsCount { get; internal set; }

		/// <summary>
		/// Warnings count.
		/// </summary>
		public int WarningsCount { get; internal set; }

		/// <summary>
		/// Gets the log summary.
		/// </summary>
		public string Summary {
			get {
				// Zero counts print as "no", e.g. 12 loaded, 0 errors, 3 warnings gives "12
				// objects loaded, no errors, 3 warnings".
				return String.Format("{0} objects loaded, {1} errors, {2} warnings",
					LoadedCount,
					(ErrorsCount > 0) ? ErrorsCount.ToString() : "no",
					(WarningsCount > 0) ? WarningsCount.ToString() : "no");
			}
		}

		/// <summary>
		/// Gets the full log text.
		/// </summary>
		public string Text {
			// Summary is recomputed on each read, so the header always reflects the current
			// counters.
			get { return string.Format("LOAD OBJECTS LOG - {0}\n\nSUMMARY: \n {1}\n\nMESSAGES: \n\n{2}\n", _createTime, Summary, _text.ToString()); }
		}

		/// <summary>
		/// Appends a new log line
		/// </summary>
		public void AppendLine(string lineText) {
			_text.AppendLine(lineText);
		}
	}
}
