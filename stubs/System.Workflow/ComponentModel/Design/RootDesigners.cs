// Stand-in for System.Workflow.ComponentModel.Design (WF3, not served): designers of composite activities and of a workflow's root.
using System;
using System.ComponentModel.Design;

namespace System.Workflow.ComponentModel.Design
{
	public class CompositeActivityDesigner : ActivityDesigner
	{
	}

	public class SequentialActivityDesigner : CompositeActivityDesigner
	{
	}

	/// <summary>The root designer: gives the view the host shows for the workflow.</summary>
	public class SequentialWorkflowRootDesigner : SequentialActivityDesigner, IRootDesigner
	{
		private WorkflowView view;

		public ViewTechnology[] SupportedTechnologies
		{
			get { return new ViewTechnology[] { ViewTechnology.Default }; }
		}

		public object GetView(ViewTechnology technology)
		{
			if (view == null)
			{
				IServiceProvider provider = Activity != null ? Activity.Site : null;
				view = new WorkflowView(provider);
				view.RootDesigner = this;
			}
			return view;
		}
	}
}
