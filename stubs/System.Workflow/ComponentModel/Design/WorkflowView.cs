// Stand-in for System.Workflow.ComponentModel.Design (WF3, not served): the design surface view, drawn as a list of the activity tree.
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace System.Workflow.ComponentModel.Design
{
	public class WorkflowView : UserControl, IServiceProvider
	{
		private readonly IServiceProvider serviceProvider;
		/// <summary>
		/// Filters are kept only to be disposed with the view; no key or mouse input reaches them,
		/// whereas the WF view passes its input through its filters.
		/// </summary>
		private readonly List<WorkflowDesignerMessageFilter> filters = new List<WorkflowDesignerMessageFilter>();
		/// <summary>
		/// The activities are shown as a tree of names, where the WF view draws each activity
		/// through its designer on a graphical surface.
		/// </summary>
		private readonly TreeView tree = new TreeView();
		private int zoom = 100;
		private bool redrawing;

		public WorkflowView() : this(null) { }

		public WorkflowView(IServiceProvider serviceProvider)
		{
			this.serviceProvider = serviceProvider;
			HScrollBar = new HScrollBar();
			VScrollBar = new VScrollBar();
			// A plain PrintDocument prints nothing of the workflow, unlike the WF view's print
			// document, which prints the drawn workflow.
			PrintDocument = new PrintDocument();
			tree.Dock = DockStyle.Fill;
			tree.AfterSelect += (s, e) =>
			{
				if (redrawing)
					return;
				ISelectionService selection = GetService(typeof(ISelectionService)) as ISelectionService;
				if (selection != null && e.Node != null && e.Node.Tag != null)
					selection.SetSelectedComponents(new object[] { e.Node.Tag });
			};
			Controls.Add(tree);
			// the view is redrawn when the activity tree changes, as the designer's drawing follows its activities
			IComponentChangeService changes = GetService(typeof(IComponentChangeService)) as IComponentChangeService;
			if (changes != null)
			{
				changes.ComponentAdded += (s, e) => OnActivitiesChanged();
				changes.ComponentRemoved += (s, e) => OnActivitiesChanged();
				changes.ComponentChanged += (s, e) => OnActivitiesChanged();
				changes.ComponentRename += (s, e) => OnActivitiesChanged();
			}
		}

		public ActivityDesigner RootDesigner { get; set; }

		public HScrollBar HScrollBar { get; private set; }

		public VScrollBar VScrollBar { get; private set; }

		public PrintDocument PrintDocument { get; private set; }

		public int Zoom
		{
			get { return zoom; }
			set
			{
				zoom = Math.Max(10, Math.Min(400, value));
				tree.Font = new Font(Font.FontFamily, Math.Max(4f, 8.25f * zoom / 100f));
			}
		}

		public void AddDesignerMessageFilter(WorkflowDesignerMessageFilter designerMessageFilter)
		{
			if (designerMessageFilter == null)
				throw new ArgumentNullException("designerMessageFilter");
			designerMessageFilter.SetParentView(this);
			filters.Add(designerMessageFilter);
		}

		public void RemoveDesignerMessageFilter(WorkflowDesignerMessageFilter designerMessageFilter)
		{
			filters.Remove(designerMessageFilter);
		}

		public new object GetService(Type serviceType)
		{
			return serviceProvider != null ? serviceProvider.GetService(serviceType) : base.GetService(serviceType);
		}

		private void OnActivitiesChanged()
		{
			if (IsDisposed)
				return;
			if (IsHandleCreated && InvokeRequired)
				BeginInvoke((MethodInvoker)Refresh);
			else
				Refresh();
		}

		/// <summary>Redraws the activity tree of the root designer.</summary>
		public override void Refresh()
		{
			// the redrawn tree marks the selected activity again, without selecting it anew
			ISelectionService selection = GetService(typeof(ISelectionService)) as ISelectionService;
			object selected = selection != null ? selection.PrimarySelection : null;
			redrawing = true;
			try
			{
				tree.BeginUpdate();
				tree.Nodes.Clear();
				if (RootDesigner != null && RootDesigner.Activity != null)
					tree.Nodes.Add(NodeFor(RootDesigner.Activity));
				tree.ExpandAll();
				tree.EndUpdate();
				if (selected != null)
					tree.SelectedNode = Find(tree.Nodes, selected);
			}
			finally
			{
				redrawing = false;
			}
			base.Refresh();
		}

		public void PerformLayout(bool immediateUpdate)
		{
			PerformLayout();
			if (immediateUpdate)
				Refresh();
		}

		private static TreeNode NodeFor(Activity activity)
		{
			TreeNode node = new TreeNode(activity.Name + (activity.Enabled ? string.Empty : " (disabled)"));
			node.Tag = activity;
			CompositeActivity composite = activity as CompositeActivity;
			if (composite != null)
				foreach (Activity child in composite.Activities)
					node.Nodes.Add(NodeFor(child));
			return node;
		}

		private static TreeNode Find(TreeNodeCollection nodes, object activity)
		{
			foreach (TreeNode node in nodes)
			{
				TreeNode found = node.Tag == activity ? node : Find(node.Nodes, activity);
				if (found != null)
					return found;
			}
			return null;
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			Refresh();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				foreach (WorkflowDesignerMessageFilter f in filters)
					f.Dispose();
			base.Dispose(disposing);
		}
	}

	public abstract class WorkflowDesignerMessageFilter : IDisposable
	{
		protected WorkflowView ParentView { get; private set; }

		internal void SetParentView(WorkflowView view)
		{
			ParentView = view;
			Initialize(view);
		}

		protected virtual void Initialize(WorkflowView parentView)
		{
		}

		protected virtual bool OnKeyDown(KeyEventArgs eventArgs) { return false; }
		protected virtual bool OnMouseDown(MouseEventArgs eventArgs) { return false; }
		protected virtual bool OnMouseDoubleClick(MouseEventArgs eventArgs) { return false; }

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
		}
	}

	public sealed class WorkflowPageSetupDialog : Form
	{
		/// <summary>
		/// The service provider is ignored and the form has no controls, unlike the WF page setup
		/// dialog, which edits page settings.
		/// </summary>
		public WorkflowPageSetupDialog(IServiceProvider serviceProvider)
		{
			Text = "Page Setup";
		}
	}

	/// <summary>The designer theme; only the settings the hosts change.</summary>
	public class WorkflowTheme
	{
		private static readonly WorkflowTheme current = new WorkflowTheme();
		private readonly AmbientTheme ambient = new AmbientTheme();

		public static WorkflowTheme CurrentTheme { get { return current; } }

		public bool ReadOnly { get; set; }

		public AmbientTheme AmbientTheme { get { return ambient; } }
	}

	public class AmbientTheme
	{
		public bool ShowConfigErrors { get; set; }
	}
}
