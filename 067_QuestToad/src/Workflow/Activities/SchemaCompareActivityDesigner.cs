using Quest.Toad.Properties;
using System.Text;

namespace Quest.Toad.Workflow.Activities
{
	/// <summary>
	/// Designer for the schema compare activity
	/// </summary>
	public sealed class SchemaCompareActivityDesigner : BaseActivityDesigner
	{
		public SchemaCompareActivityDesigner()
        {
            // The toolbox image is set once, when the designer is created.
            ActivityImage = Resources.schema_compare;
        }

		/// <summary>
		/// For toad activities that needs to add more texts to the base class output,
		/// this method will provide exactly that
		/// </summary>
		/// <param name="builder">
		/// Builder instance that allows adding new strings
		/// </param>
		/// <returns></returns>
		protected override StringBuilder AddActivitySpecificInfo(StringBuilder builder)
		{
			SchemaCompareActivity activity = Activity as SchemaCompareActivity;
			if (activity != null)
			{
				// ComparisonFriendlyName calls into the plug-in, so painting the designer loads
				// the compare assembly.
				builder.AppendFormat("Comparison {0}", string.IsNullOrEmpty(activity.ComparisonFriendlyName) ? "..." : activity.ComparisonFriendlyName);
				builder.AppendLine();
				// Shows "..." as a placeholder when no summary report path is set.
				builder.AppendFormat("Save result as {0}", string.IsNullOrEmpty(activity.SummaryReportFileName) ? "..." : activity.SummaryReportFileName);
			}
			return builder;
		}
	}
}
