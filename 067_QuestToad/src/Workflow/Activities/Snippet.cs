using System;
using System.IO;
using System.Workflow.ComponentModel;
using System.Xml.Serialization;

namespace Quest.Toad.Workflow.Activities
{
	/// <summary>
	/// A saved set of activity settings. A snippet is filled from an activity (PopulateSnippet), kept in
	/// an XML file (Save, or the file-name constructor to read it back), and turned into a new activity
	/// with those settings (Load).
	/// </summary>
	public abstract class Snippet
	{
		protected Snippet()
		{
		}

		/// <summary>Reads the snippet's settings from the file when it exists.</summary>
		protected Snippet(string fileName)
		{
			FileName = fileName;
			if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName))
			{
				using (FileStream stream = File.OpenRead(fileName))
				{
					Snippet saved = (Snippet)new XmlSerializer(GetType()).Deserialize(stream);
					foreach (var property in GetType().GetProperties())
					{
						if (property.CanRead && property.CanWrite && property.Name != "FileName")
						{
							property.SetValue(this, property.GetValue(saved, null), null);
						}
					}
				}
			}
		}

		[XmlIgnore]
		public string FileName { get; set; }

		/// <summary>The activity type the snippet makes.</summary>
		[XmlIgnore]
		public abstract Type ActivityType { get; }

		/// <summary>A new activity with the snippet's settings.</summary>
		public abstract Activity Load();

		/// <summary>Copies the activity's settings into the snippet.</summary>
		public abstract void PopulateSnippet(Activity activity);

		/// <summary>Writes the settings to FileName.</summary>
		public void Save()
		{
			if (string.IsNullOrEmpty(FileName))
				throw new InvalidOperationException("The snippet has no file name.");
			using (FileStream stream = File.Create(FileName))
			{
				new XmlSerializer(GetType()).Serialize(stream, this);
			}
		}
	}
}
