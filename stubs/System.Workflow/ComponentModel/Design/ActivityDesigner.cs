// Stand-in for System.Workflow.ComponentModel.Design (WF3, not served): activity designers.
using System;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace System.Workflow.ComponentModel.Design
{
	public class ActivityDesigner : IDesigner
	{
		public Activity Activity { get; private set; }

		public IComponent Component { get { return Activity; } }

		public DesignerVerbCollection Verbs { get { return new DesignerVerbCollection(); } }

		public virtual void Initialize(IComponent component)
		{
			Activity = component as Activity;
			Initialize(Activity);
		}

		protected virtual void Initialize(Activity activity)
		{
		}

		public virtual void DoDefaultAction()
		{
		}

		/// <summary>
		/// Releases nothing in this stub, whereas WF3's designer disposes of the resources it
		/// holds.
		/// </summary>
		public void Dispose()
		{
		}
	}
}
