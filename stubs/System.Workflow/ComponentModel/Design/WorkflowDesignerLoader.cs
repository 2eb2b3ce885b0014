// Stand-in for System.Workflow.ComponentModel.Design (WF3, not served): loads a workflow's activities onto a design surface.
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.IO;

namespace System.Workflow.ComponentModel.Design
{
	public abstract class WorkflowDesignerLoader : BasicDesignerLoader
	{
		public abstract string FileName { get; }

		protected override void Initialize()
		{
			base.Initialize();
			// Of the services the WF loader adds to the host, this stub adds only the identifier
			// creation service.
			if (LoaderHost.GetService(typeof(IIdentifierCreationService)) == null)
				LoaderHost.AddService(typeof(IIdentifierCreationService), new IdentifierCreationService());
		}

		public abstract TextReader GetFileReader(string filePath);

		public abstract TextWriter GetFileWriter(string filePath);

		/// <summary>Puts the activity (and, for a composite, its children) in the designer host.</summary>
		protected void AddActivityToDesigner(Activity activity)
		{
			IDesignerHost host = LoaderHost;
			if (host == null)
				throw new InvalidOperationException("The loader is not loading.");
			string name = activity.Name;
			if (host.Container.Components[name] != null)
				name = null;
			host.Container.Add(activity, name);
			if (!string.IsNullOrEmpty(activity.Name) && activity.Site != null && activity.Site.Name != activity.Name && name != null)
				activity.Site.Name = activity.Name;
			CompositeActivity composite = activity as CompositeActivity;
			if (composite != null)
				foreach (Activity child in composite.Activities)
					AddActivityToDesigner(child);
		}

		protected void RemoveActivityFromDesigner(Activity activity)
		{
			CompositeActivity composite = activity as CompositeActivity;
			if (composite != null)
				foreach (Activity child in composite.Activities)
					RemoveActivityFromDesigner(child);
			if (LoaderHost != null)
				LoaderHost.Container.Remove(activity);
		}

		protected override void PerformLoad(IDesignerSerializationManager serializationManager)
		{
		}

		protected override void PerformFlush(IDesignerSerializationManager serializationManager)
		{
		}
	}
}
