using System.Text;
using System.Windows.Forms;

using Quest.Toad.Properties;

namespace Quest.Toad.Workflow.Activities
{
    /// <summary>
    /// Provides mechanism to customize an activity appearance on the design surface
    /// </summary>
    public sealed class DataVisualizationActivityDesigner : BaseActivityDesigner
    {
        #region Public constructors

        /// <summary>
        /// Default constructor that sets the Activity Image, used in the drawing code.
        /// </summary>
        public DataVisualizationActivityDesigner()
        {
            // The image is set once here so every designer instance draws the same icon without
            // further setup.
            ActivityImage = Resources.data_visualization; // Link to the image used on the design surface
        }
        #endregion Public constructors

        /// <summary>
        /// Virtual method that allows activities to add custom details to be 
        /// displayed in the tool tip of the activity in design time.
        /// </summary>
        /// <param name="builder">A StringBuilder containing the activity specific information.</param>
        /// <returns>A StringBuilder containing the information.</returns>
        protected override StringBuilder AddActivitySpecificInfo(StringBuilder builder)
        {
            // Any other activity type leaves the builder untouched, so the tooltip falls back to
            // the base information.
            if (Activity is DataVisualizationActivity dataVisualizationActivity)
            {
                // An empty or null path shows "..." so the tooltip still reads as a sentence
                // before a document is chosen.
                builder.AppendFormat("Load document {0}", string.IsNullOrEmpty(dataVisualizationActivity.VisualizationDocument) ? "..." : dataVisualizationActivity.VisualizationDocument);
                builder.AppendLine();
                // Kept on its own line after the AppendLine above, giving one line for the input
                // and one for the output.
                builder.AppendFormat("Save result as {0}", string.IsNullOrEmpty(dataVisualizationActivity.ResultFileName) ? "..." : dataVisualizationActivity.ResultFileName);
            }

            return builder;
        }
    } // class
} // namespace
