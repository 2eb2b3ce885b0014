using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using Quest.Toad.Util;

namespace Quest.Toad.Workflow.Activities
{
	/// <summary>
	/// The base of the automation activities: the files an activity produces (for attachments and
	/// later activities), its snippet type, its icon and the common error handling.
	/// </summary>
	public abstract class BaseActivity : Activity
	{
		private readonly List<FileDescription> items = new List<FileDescription>();

		protected BaseActivity()
		{
		}

		/// <summary>
		/// The activity's output file: one entry, described by GetItemDescription, whose file name
		/// the activity sets when it runs.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual List<FileDescription> Items
		{
			get
			{
				if (items.Count == 0)
				{
					items.Add(new FileDescription());
				}
				items[0].Description = GetItemDescription();
				return items;
			}
		}

		/// <summary>The errors of the activity's last validation.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ValidationErrorCollection Errors { get; set; }

		protected virtual string GetItemDescription()
		{
			return Name;
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual int ActivityIcon
		{
			get { return 0; }
		}

		/// <summary>The snippet class that saves this activity's settings, or null.</summary>
		public virtual Type SnippetType()
		{
			return null;
		}

		/// <summary>What the script does when this activity fails.</summary>
		[Description("Continue with the next activity or stop the script when this activity fails")]
		public Quest.Toad.Automation.ErrorAction OnError { get; set; }

		/// <summary>
		/// Logs the error of a failed activity; the script goes on with the next activity unless
		/// the activity says to stop (then the error ends the run).
		/// </summary>
		protected virtual void HandleException(Exception exception, ToadWorkflowService service)
		{
			if (service != null)
			{
				service.LogError(exception);
			}
			if (service == null || OnError == Quest.Toad.Automation.ErrorAction.Stop)
			{
				throw exception;
			}
		}
	}
}
