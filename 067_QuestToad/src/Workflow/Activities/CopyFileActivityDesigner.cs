/*
 * Builds the text shown on the activity's designer shape. It reads "Copy file:" or "Move file:",
 * then the source, then "To:" and the destination folder joined with the file name. Any unset
 * value shows as "...".
 */
using Quest.Toad.Properties;
using System;
using System.Text;
using IO = System.IO;

namespace Quest.Toad.Workflow.Activities
{
	public sealed class CopyFileActivityDesigner : BaseActivityDesigner
	{
		public CopyFileActivityDesigner()
		{
			this.ActivityImage = Resources.copy_file;
		}

		protected override StringBuilder AddActivitySpecificInfo(StringBuilder builder)
		{
			CopyFileActivity current = this.Activity as CopyFileActivity;
			if (current != null)
			{
				builder.AppendFormat("{0} file:", current.Move ? "Move" : "Copy");
				builder.AppendLine();

				builder.AppendFormat("{0}", String.IsNullOrEmpty(current.SourceFileName)
							? "..." : current.SourceFileName);

				builder.AppendLine();
				builder.AppendLine("To:");

				// The destination shows as "..." whenever the file name is empty, even if a folder
				// is set, as happens for wildcard sources.
				builder.AppendFormat("{0}", String.IsNullOrEmpty(current.DestinationFileName)
							? "..." : IO.Path.Combine(current.DestinationFolder, current.DestinationFileName));
			}
			return builder;
		}
	}
}
