/*
 * Base for profiling reports. It builds an XtraReport bound to the "Overview" member of a
 * FastSetDataSet, and it ties the data set's lifetime to the report through a component container,
 * so disposing the report disposes the data set.
 */
using DevExpress.XtraReports.UI;
using Quest.FastETL.Profiling.FastSet;

namespace Quest.FastETL.Profiling {
	/// <summary>
	/// Implements the base class for profiling reports.
	/// </summary>
	public class BaseProfileReport : DevExpress.XtraReports.UI.XtraReport {
		/// <summary>
		/// Stores a results object.
		/// </summary>
		protected FastSetDataSet dataSource;

		/// <summary>Default constructor</summary>
		public BaseProfileReport()
			: this(DefaultSet()) { }

		private static FastSetDataSet DefaultSet() {
			return new FastSetDataSet();
		}

		/// <summary>
		/// Create an instance with the given data source.
		/// </summary>
		/// <param name="dataSource"></param>
		public BaseProfileReport(FastSetDataSet dataSource) {
			// The container is created before the data set is added to it, so that Dispose below,
			// which disposes the container, also disposes the data set passed in here.
			components = new System.ComponentModel.Container();
			this.dataSource = dataSource;
			components.Add(this.dataSource);
			this.DataSource = this.dataSource;
			this.DataMember = "Overview";
		}

		/// <summary>
		/// Components owned by this report.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Standard Dispose.  Also disposes members of the components container.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
