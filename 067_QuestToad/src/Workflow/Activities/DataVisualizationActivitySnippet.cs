using System.IO;
using System.Windows.Forms;
using System.Workflow.ComponentModel;

using DevExpress.XtraEditors;

namespace Quest.Toad.Workflow.Activities
{
    /// <summary>
    /// Represents a snippet of data visualization activity
    /// </summary>
    [System.ComponentModel.ToolboxItem(typeof(SnippetToolboxItem))]
    public sealed class DataVisualizationActivitySnippet : Snippet
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DataVisualizationActivitySnippet() { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="fileName">File name</param>
        public DataVisualizationActivitySnippet(string fileName) : base(fileName) { }
        #region Public properties

        /// <summary>
        /// Specify a type which the activity will have when the snippet is loaded from a database
        /// </summary>
        public override System.Type ActivityType { get { return typeof(DataVisualizationActivity); } }
        #endregion

        #region Public methods
        /// <summary>
        /// Load snippet from a database
        /// </summary>
        /// <returns>Loaded activity object</returns>
        public override Activity Load()
        {
            // A fresh activity is built and filled from the four stored values, so a snippet
            // placed twice yields two independent activities.
            DataVisualizationActivity activity = new DataVisualizationActivity();

            activity.VisualizationDocument = VisualizationDocument;
            activity.ResultFileName = ResultFileName;
            activity.Suffix = Suffix;
            // These four assignments must mirror PopulateSnippet; a property added to one and not
            // the other is lost on the round trip.
            activity.Overwrite = Overwrite;

            return activity;
        }

        /// <summary>
        /// Extract snippet from a database
        /// </summary>
        /// <param name="activity">Activity object to be populated with snippet data</param>
        public override void PopulateSnippet(Activity activity)
        {
            // Activities of another type are ignored, leaving the snippet values as they were.
            if (activity is DataVisualizationActivity snippetActivity)
            {
                VisualizationDocument = snippetActivity.VisualizationDocument;
                ResultFileName = snippetActivity.ResultFileName;
                Suffix = snippetActivity.Suffix;
                // The stored values are the ones Load copies back, so this set and that set must
                // stay the same.
                Overwrite = snippetActivity.Overwrite;
            }
        }
        #endregion

        /// <summary>
        /// Visualization Document
        /// </summary>
        public string VisualizationDocument { get; set; }

        /// <summary>
        /// Result File Name
        /// </summary>
        public string ResultFileName { get; set; }

        /// <summary>
        /// Suffix
        /// </summary>
        public string Suffix { get; set; }

        /// <summary>
        /// Overwrite
        /// </summary>
        public bool Overwrite { get; set; }
    } // DataVisualizationActivitySnippet
} // namespace
