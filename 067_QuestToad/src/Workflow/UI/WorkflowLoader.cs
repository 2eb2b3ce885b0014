using System;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.IO;
using System.Text;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Xml;
using Quest.Toad.SupportBundle;
using Quest.Toad.Workflow.Activities;

namespace Quest.Toad.Workflow.UI
{
	/// <summary>
	/// Loads an automation script (xoml file) onto the design surface and writes it back. A
	/// script saved by an older version is brought up to the current script version on load.
	/// </summary>
	public class WorkflowLoader : WorkflowDesignerLoader
	{
		/// <summary>The script version this designer writes.</summary>
		public const string CurrentScriptVersion = "3.3";

		private readonly IServiceProvider owner;
		private readonly Toolbox toolbox;
		private readonly ISnippetManagerService snippetManager;
		private Activity rootActivity;

		public WorkflowLoader(IServiceProvider owner, Toolbox toolbox, ISnippetManagerService snippetManager)
		{
			this.owner = owner;
			this.toolbox = toolbox;
			this.snippetManager = snippetManager;
		}

		/// <summary>The xoml file loaded and flushed.</summary>
		public string Xoml { get; set; }

		/// <summary>Set when the script could not be read.</summary>
		public bool ThereAreErrors { get; private set; }

		/// <summary>Set when the script was saved by an older version and was upgraded on load.</summary>
		public bool UpdateVersion { get; private set; }

		/// <summary>An upgrade within the same major version is made without asking for a backup.</summary>
		public bool SilentVersionUpdateNeeded { get; private set; }

		public Activity RootActivity
		{
			get { return rootActivity; }
		}

		public override string FileName
		{
			get { return Xoml; }
		}

		public override TextReader GetFileReader(string filePath)
		{
			return new StreamReader(filePath);
		}

		public override TextWriter GetFileWriter(string filePath)
		{
			return new StreamWriter(filePath, false, Encoding.UTF8);
		}

		protected override void PerformLoad(IDesignerSerializationManager serializationManager)
		{
			base.PerformLoad(serializationManager);
			try
			{
				using (TextReader textReader = GetFileReader(FileName))
				using (XmlReader reader = XmlReader.Create(textReader))
				{
					rootActivity = new WorkflowMarkupSerializer().Deserialize(reader) as Activity;
				}
			}
			catch (Exception ex)
			{
				DebugLogging.Debug("WorkflowLoader.PerformLoad: ", "{0}", ex.ToString());
				ThereAreErrors = true;
				rootActivity = null;
			}
			if (rootActivity == null)
			{
				ThereAreErrors = true;
				return;
			}
			CheckVersion(rootActivity as CompositeActivity);
			AddActivityToDesigner(rootActivity);
		}

		private void CheckVersion(CompositeActivity script)
		{
			if (script == null)
			{
				return;
			}
			foreach (Activity activity in script.Activities)
			{
				DefaultDescriptionActivity description = activity as DefaultDescriptionActivity;
				if (description == null)
				{
					continue;
				}
				string initial = string.IsNullOrEmpty(description.ScriptVersion) ? "1.0" : description.ScriptVersion;
				description.ScriptVersionInitial = initial;
				double initialVersion = ParseVersion(initial);
				double currentVersion = ParseVersion(CurrentScriptVersion);
				if (initialVersion < currentVersion)
				{
					UpdateVersion = true;
					SilentVersionUpdateNeeded = Math.Floor(initialVersion) == Math.Floor(currentVersion);
					description.ScriptVersion = CurrentScriptVersion;
				}
				break;
			}
		}

		private static double ParseVersion(string version)
		{
			double value;
			return double.TryParse(version, NumberStyles.Float, new CultureInfo("en-US").NumberFormat, out value) ? value : 0;
		}

		protected override void PerformFlush(IDesignerSerializationManager serializationManager)
		{
			if (rootActivity != null && !string.IsNullOrEmpty(Xoml))
			{
				Save(Xoml);
			}
		}

		/// <summary>Writes the script to the file.</summary>
		public void Save(string fileName)
		{
			using (TextWriter textWriter = GetFileWriter(fileName))
			{
				textWriter.Write(ToString());
			}
		}

		/// <summary>The script as xoml text.</summary>
		public override string ToString()
		{
			if (rootActivity == null)
			{
				return string.Empty;
			}
			StringBuilder builder = new StringBuilder();
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			settings.OmitXmlDeclaration = true;
			using (XmlWriter writer = XmlWriter.Create(builder, settings))
			{
				new WorkflowMarkupSerializer().Serialize(writer, rootActivity);
			}
			return builder.ToString();
		}

		/// <summary>Takes the activity and all its children off the design surface.</summary>
		public static void DestroyObjectGraphFromDesignerHost(IDesignerHost designerHost, Activity activity)
		{
			if (designerHost == null || activity == null)
			{
				return;
			}
			CompositeActivity composite = activity as CompositeActivity;
			if (composite != null)
			{
				foreach (Activity child in composite.Activities)
				{
					DestroyObjectGraphFromDesignerHost(designerHost, child);
				}
			}
			if (activity.Site != null)
			{
				designerHost.Container.Remove(activity);
			}
		}

		public override void Dispose()
		{
			base.Dispose();
		}
	}
}
