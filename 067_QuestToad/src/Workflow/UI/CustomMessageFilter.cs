/*
 * Handles only the Delete key. Each selected activity is detached from its parent and its
 * component graph is destroyed in the designer host, then the view is redrawn. Any other key, or a
 * missing service, returns false so that the designer handles it.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;

namespace Quest.Toad.Workflow.UI
{
	/// <summary>
	/// Keys on the design surface: Delete removes the selected activities (not the script's
	/// settings activity), as the designer's own delete does.
	/// </summary>
	internal sealed class CustomMessageFilter : WorkflowDesignerMessageFilter
	{
		private readonly DesignSurface surface;
		private readonly WorkflowView view;
		private readonly WorkflowLoader loader;

		public CustomMessageFilter(DesignSurface surface, WorkflowView view, WorkflowLoader loader)
		{
			this.surface = surface;
			this.view = view;
			this.loader = loader;
		}

		protected override bool OnKeyDown(KeyEventArgs eventArgs)
		{
			if (eventArgs.KeyCode != Keys.Delete)
			{
				return false;
			}
			ISelectionService selection = surface.GetService(typeof(ISelectionService)) as ISelectionService;
			IDesignerHost host = surface.GetService(typeof(IDesignerHost)) as IDesignerHost;
			if (selection == null || host == null)
			{
				return false;
			}
			foreach (object selected in selection.GetSelectedComponents())
			{
				Activity activity = selected as Activity;
				// The root, which has no parent, is skipped, as are non-activities and
				// DefaultDescriptionActivity, so all of these survive the delete.
				if (activity == null || activity.Parent == null || activity is Activities.DefaultDescriptionActivity)
				{
					continue;
				}
				activity.Parent.Activities.Remove(activity);
				WorkflowLoader.DestroyObjectGraphFromDesignerHost(host, activity);
			}
			view.Refresh();
			// Returns true even when nothing was removed, so the key counts as handled.
			return true;
		}
	}
}
