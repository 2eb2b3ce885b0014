using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Workflow.ComponentModel;
using Quest.Toad.Workflow.Activities;

namespace Quest.Toad.Workflow.UI
{
	/// <summary>
	/// File paths in scripts: kept relative to the script's folder when the script says so, and
	/// made full again (against the script's folder) when used.
	/// </summary>
	public static class ToadFile
	{
		/// <summary>The folder of the script being designed or run.</summary>
		public static string CurrentScriptPath { get; set; }

		public static bool UseRelativePaths { get; set; }

		public static bool UseEmbeddedSql { get; set; }

		/// <summary>A full path made relative to the script's folder (when relative paths are on).</summary>
		public static string GenerateRelativePath(string path)
		{
			if (string.IsNullOrEmpty(path) || !UseRelativePaths || string.IsNullOrEmpty(CurrentScriptPath) || !Path.IsPathRooted(path) || path.IndexOf('#') >= 0)
			{
				return path ?? string.Empty;
			}
			string root = CurrentScriptPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
			if (path.StartsWith(root, StringComparison.OrdinalIgnoreCase))
			{
				return path.Substring(root.Length);
			}
			return path;
		}

		/// <summary>A path made full against the script's folder.</summary>
		public static string GenerateFullPath(string path)
		{
			if (string.IsNullOrEmpty(path) || Path.IsPathRooted(path) || path.StartsWith("\\\\", StringComparison.Ordinal))
			{
				return path ?? string.Empty;
			}
			string root = string.IsNullOrEmpty(CurrentScriptPath) ? Directory.GetCurrentDirectory() : CurrentScriptPath;
			return Path.GetFullPath(Path.Combine(root, path));
		}

		/// <summary>The activity and all the activities under it.</summary>
		public static List<Activity> AllActivities(Activity root)
		{
			List<Activity> list = new List<Activity>();
			Collect(root, list);
			return list;
		}

		private static void Collect(Activity activity, List<Activity> list)
		{
			if (activity == null)
			{
				return;
			}
			list.Add(activity);
			CompositeActivity composite = activity as CompositeActivity;
			if (composite != null)
			{
				foreach (Activity child in composite.Activities)
				{
					Collect(child, list);
				}
			}
		}

		/// <summary>Makes the string path properties of every activity relative to the script.</summary>
		public static void SaveRelativePaths(Activity script)
		{
			if (!UseRelativePaths)
			{
				return;
			}
			foreach (Activity activity in AllActivities(script))
			{
				foreach (PropertyDescriptor pd in TypeDescriptor.GetProperties(activity))
				{
					if (pd.PropertyType != typeof(string) || pd.IsReadOnly || pd.Attributes[typeof(EditorAttribute)] == null)
					{
						continue;
					}
					string value = pd.GetValue(activity) as string;
					if (!string.IsNullOrEmpty(value) && Path.IsPathRooted(value))
					{
						pd.SetValue(activity, GenerateRelativePath(value));
					}
				}
			}
		}

		/// <summary>
		/// The file of the report the item describes: the output file of the activity (before this
		/// one in the script) whose item has that description.
		/// </summary>
		public static string FindReport(Activity activity, FileDescription item)
		{
			foreach (Activity candidate in AllActivities(BindVariableCheck.GetToadAutomationScript(activity)))
			{
				IAttachment attachment = candidate as IAttachment;
				BaseActivity baseActivity = candidate as BaseActivity;
				List<FileDescription> items = attachment != null ? attachment.Items : baseActivity != null ? baseActivity.Items : null;
				if (items == null)
				{
					continue;
				}
				foreach (FileDescription file in items)
				{
					if (file.Description == item.Description && !string.IsNullOrEmpty(file.FileName))
					{
						return file.FileName;
					}
				}
			}
			return null;
		}

		/// <summary>Whether some activity of the script describes a report with that description.</summary>
		public static bool ReportIsDefined(Activity activity, string description)
		{
			foreach (Activity candidate in AllActivities(BindVariableCheck.GetToadAutomationScript(activity)))
			{
				BaseActivity baseActivity = candidate as BaseActivity;
				if (baseActivity != null && baseActivity.Items.Exists(f => f.Description == description))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The name of the activity (of the script) whose output file is fileName, or null.
		/// </summary>
		public static string ReportOutputIsDefined(Activity activity, string fileName)
		{
			foreach (Activity candidate in AllActivities(BindVariableCheck.GetToadAutomationScript(activity)))
			{
				BaseActivity baseActivity = candidate as BaseActivity;
				if (baseActivity != null && candidate != activity && baseActivity.Items.Exists(f => !string.IsNullOrEmpty(f.FileName)
					&& (string.Equals(f.FileName, fileName, StringComparison.OrdinalIgnoreCase) || string.Equals(Path.GetFileName(f.FileName), Path.GetFileName(fileName), StringComparison.OrdinalIgnoreCase))))
				{
					return candidate.Name;
				}
			}
			return null;
		}
	}
}
