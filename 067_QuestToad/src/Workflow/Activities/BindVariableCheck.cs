using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Workflow.ComponentModel;
using Quest.Toad.Automation;
using Quest.Toad.Util;
using Quest.Toad.Workflow.UI;

namespace Quest.Toad.Workflow.Activities
{
	/// <summary>
	/// Automation variables in activity settings: a #Name# is replaced by the value of the
	/// variable of that name defined before the activity in the script; #format# with a date
	/// format (for example #yyyy-MM-dd#) gives the current date in that format.
	/// </summary>
	public static class BindVariableCheck
	{
		private static readonly Regex VariablePattern = new Regex("#([^#\\r\\n]+)#", RegexOptions.Compiled);
		private static readonly Regex VariableNamePattern = new Regex("^[A-Za-z_][A-Za-z0-9_]*$", RegexOptions.Compiled);

		/// <summary>The script the activity belongs to.</summary>
		public static ToadAutomationScript GetToadAutomationScript(Activity activity)
		{
			Activity root = activity;
			while (root != null && root.Parent != null)
			{
				root = root.Parent;
			}
			return root as ToadAutomationScript;
		}

		/// <summary>The script settings activity of the activity's script.</summary>
		public static DefaultDescriptionActivity GetDefaultDescriptionActivity(Activity activity)
		{
			Activity root = activity;
			while (root != null && root.Parent != null)
			{
				root = root.Parent;
			}
			foreach (Activity act in GetAllScriptActivities(root))
			{
				DefaultDescriptionActivity description = act as DefaultDescriptionActivity;
				if (description != null)
				{
					return description;
				}
			}
			return new DefaultDescriptionActivity();
		}

		/// <summary>Every activity of the script, parents before their children.</summary>
		public static List<Activity> GetAllScriptActivities(Activity script)
		{
			List<Activity> list = ToadFile.AllActivities(script);
			if (list.Count > 0 && list[0] == script && script is CompositeActivity)
			{
				list.RemoveAt(0);
			}
			return list;
		}

		/// <summary>
		/// The variables visible to the activity: those defined by the activities that run before
		/// it (and by the loops that hold it), nearest last. A non-empty types filter keeps only
		/// variables of those types.
		/// </summary>
		public static List<VariableDescription> GetVisibleAutomationVars(Activity activity, VarType[] types, int position)
		{
			List<VariableDescription> result = new List<VariableDescription>();
			Activity root = GetToadAutomationScript(activity);
			if (root == null)
			{
				return result;
			}
			List<Activity> all = ToadFile.AllActivities(root);
			int index = all.IndexOf(activity);
			if (index < 0 || position >= 0)
			{
				index = position >= 0 ? Math.Min(position, all.Count) : all.Count;
			}
			for (int i = 0; i < index; i++)
			{
				foreach (VariableDescription variable in VariablesOf(all[i]))
				{
					if (types == null || types.Length == 0 || Array.IndexOf(types, variable.Variable_Type) >= 0 || (types.Length == 1 && types[0] == default(VarType)))
					{
						result.Add(variable);
					}
				}
			}
			return result;
		}

		private static IEnumerable<VariableDescription> VariablesOf(Activity activity)
		{
			PropertyInfo prop = activity.GetType().GetProperty("Variables", typeof(List<VariableDescription>));
			if (prop != null)
			{
				List<VariableDescription> variables = prop.GetValue(activity, null) as List<VariableDescription>;
				if (variables != null)
				{
					return variables;
				}
			}
			return new VariableDescription[0];
		}

		public static bool AutomationVarIsVisible(Activity activity, VarType[] types, string name, int position)
		{
			return GetVisibleAutomationVars(activity, types, position).Exists(v => string.Equals(v.Variable_Name, name, StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>The definition of the variable as the activity sees it (the nearest one), or null.</summary>
		public static VariableDescription GetVariableDefinition(Activity activity, string name)
		{
			foreach (VariableDescription variable in VariablesOf(activity))
			{
				if (string.Equals(variable.Variable_Name, name, StringComparison.OrdinalIgnoreCase))
				{
					return variable;
				}
			}
			return GetVisibleAutomationVars(activity, null, -1).FindLast(v => string.Equals(v.Variable_Name, name, StringComparison.OrdinalIgnoreCase));
		}

		public static bool VarNameIsValid(string name)
		{
			return !string.IsNullOrEmpty(name) && VariableNamePattern.IsMatch(name);
		}

		/// <summary>The names referenced as #Name# in the text.</summary>
		public static List<string> VariableNameList(string text)
		{
			List<string> names = new List<string>();
			if (string.IsNullOrEmpty(text))
			{
				return names;
			}
			foreach (Match match in VariablePattern.Matches(text))
			{
				if (!names.Contains(match.Groups[1].Value))
				{
					names.Add(match.Groups[1].Value);
				}
			}
			return names;
		}

		/// <summary>
		/// Replaces each #Name# with its value; the names that have no value are returned in
		/// undefined and stay in the text.
		/// </summary>
		public static string SubstituteVars(Activity activity, string text, out List<string> undefined)
		{
			List<string> missing = new List<string>();
			undefined = missing;
			if (string.IsNullOrEmpty(text))
			{
				return text ?? string.Empty;
			}
			return VariablePattern.Replace(text, match =>
			{
				string value;
				if (TryGetValue(activity, match.Groups[1].Value, 0, out value))
				{
					return value;
				}
				missing.Add(match.Groups[1].Value);
				return match.Value;
			});
		}

		private static bool TryGetValue(Activity activity, string name, int depth, out string value)
		{
			value = null;
			VariableDescription variable = activity != null ? GetVariableDefinition(activity, name) : null;
			if (variable != null)
			{
				value = variable.Variable_Value ?? string.Empty;
				if (depth < 8 && value.IndexOf('#') >= 0)
				{
					value = VariablePattern.Replace(value, m =>
					{
						string inner;
						return TryGetValue(activity, m.Groups[1].Value, depth + 1, out inner) ? inner : m.Value;
					});
				}
				return true;
			}
			if (IsDateFormat(name))
			{
				value = DateTime.Now.ToString(MapFormatSpecifiers(name), CultureInfo.InvariantCulture);
				return true;
			}
			return false;
		}

		private static bool IsDateFormat(string name)
		{
			string upper = name.ToUpperInvariant();
			return upper.Contains("YYYY") || upper.Contains("YY") && upper.Contains("MM") || upper.Contains("HH") && (upper.Contains("MM") || upper.Contains("MI"));
		}

		/// <summary>Substitutes the variables; an undefined one is an error.</summary>
		public static string SubstituteVarsAndCheck(Activity activity, string text, bool allowUndefined)
		{
			List<string> undefined;
			string result = SubstituteVars(activity, text, out undefined);
			if (undefined.Count > 0 && !allowUndefined)
			{
				throw new ApplicationException(ExprBindWarningString(undefined));
			}
			return result;
		}

		public static string SubstituteVarsAndCheck(Activity activity, string text)
		{
			return SubstituteVarsAndCheck(activity, text, false);
		}

		/// <summary>Substitutes the variables of text in place; false (with the message) when one is undefined.</summary>
		public static bool SubstituteVarsAndValidate(Activity activity, ref string text, out string message)
		{
			List<string> undefined;
			text = SubstituteVars(activity, text, out undefined);
			message = undefined.Count > 0 ? ExprBindWarningString(undefined) : null;
			return undefined.Count == 0;
		}

		public static string ExprBindWarningString(List<string> names)
		{
			return Global.GetString("Undefined automation variable(s): {0}", string.Join(", ", names.ToArray()));
		}

		public static string BindWarningString(List<string> names)
		{
			return Global.GetString("Undefined bind variable(s): {0}", string.Join(", ", names.ToArray()));
		}

		/// <summary>The :name bind variables of the SQL that no visible automation variable defines.</summary>
		public static List<string> CheckForTotalUndefinedVars(Activity activity, string sql, object connectionType)
		{
			List<string> undefined = new List<string>();
			if (string.IsNullOrEmpty(sql))
			{
				return undefined;
			}
			foreach (Match match in Regex.Matches(sql, "(?<![:\\w]):([A-Za-z_][A-Za-z0-9_]*)"))
			{
				string name = match.Groups[1].Value;
				if (!undefined.Contains(name) && GetVariableDefinition(activity, name) == null)
				{
					undefined.Add(name);
				}
			}
			return undefined;
		}

		/// <summary>The file name with the (substituted) suffix put before its extension.</summary>
		public static string GenerateSuffixBasedFileName(Activity activity, string fileName, string suffix)
		{
			if (string.IsNullOrEmpty(suffix) || string.IsNullOrEmpty(fileName))
			{
				return fileName;
			}
			string value = SubstituteVarsAndCheck(activity, PredefinedDateSuffixToExpression(suffix), false);
			string directory = Path.GetDirectoryName(fileName);
			string name = Path.GetFileNameWithoutExtension(fileName) + value + Path.GetExtension(fileName);
			return string.IsNullOrEmpty(directory) ? name : Path.Combine(directory, name);
		}

		/// <summary>The suffix ready for a file name, with the substitutions made reported in log.</summary>
		public static string ValidateSuffix(Activity activity, string suffix, out List<string> log)
		{
			log = new List<string>();
			if (string.IsNullOrEmpty(suffix))
			{
				return suffix;
			}
			string expression = PredefinedDateSuffixToExpression(suffix);
			string value = SubstituteVarsAndCheck(activity, expression, false);
			log.Add(Global.GetString("Suffix {0} gives {1}", suffix, value));
			return value;
		}

		/// <summary>A predefined date suffix (as offered in the designer) as its #format# expression.</summary>
		public static string PredefinedDateSuffixToExpression(string suffix)
		{
			string[] predefined = AutomationSettings.Instance.ArrayOfSuffixes;
			if (suffix == predefined[1] || suffix == predefined[2])
			{
				return "_#yyyyMMdd#";
			}
			if (suffix == predefined[3])
			{
				return "_#yyyyMMddHHmmss#";
			}
			if (suffix == predefined[4])
			{
				return "_#HHmmss#";
			}
			return suffix;
		}

		/// <summary>
		/// A date format written the database way (YYYY, MM, DD, HH24, MI, SS) as a .NET format.
		/// </summary>
		public static string MapFormatSpecifiers(string format)
		{
			if (string.IsNullOrEmpty(format))
			{
				return format;
			}
			return format.Replace("YYYY", "yyyy").Replace("YY", "yy").Replace("DD", "dd").Replace("HH24", "HH").Replace("MI", "mm").Replace("SS", "ss");
		}

		public static bool IsNumeric(string text)
		{
			decimal value;
			return decimal.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out value);
		}

		public static bool IsDateTime(string text)
		{
			DateTime value;
			return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out value);
		}

		/// <summary>
		/// The SQL of a query: the embedded text when given, else the text of the file.
		/// </summary>
		public static string GetSql(string fileName, string embedded)
		{
			if (!string.IsNullOrEmpty(embedded) && !string.Equals(embedded, fileName, StringComparison.Ordinal))
			{
				return embedded;
			}
			string path = ToadFile.GenerateFullPath(fileName);
			if (!string.IsNullOrEmpty(path) && File.Exists(path))
			{
				return File.ReadAllText(path);
			}
			return embedded ?? string.Empty;
		}

		/// <summary>
		/// A message when the property's stored relative path cannot be made full (no script
		/// folder known yet), else null.
		/// </summary>
		public static string CannotCalculateRelativePath(Activity activity, PropertyInfo property)
		{
			string value = property != null ? property.GetValue(activity, null) as string : null;
			if (!string.IsNullOrEmpty(value) && !Path.IsPathRooted(value) && value.IndexOf('#') < 0 && string.IsNullOrEmpty(ToadFile.CurrentScriptPath) && ToadFile.UseRelativePaths)
			{
				return Global.GetString("{0}: the relative path cannot be resolved until the script is saved", property.Name);
			}
			return null;
		}

		/// <summary>True when the path is usable; else false with the message.</summary>
		public static bool ContainsInvalidPathChars(PropertyInfo property, string path, out string message)
		{
			message = null;
			if (!string.IsNullOrEmpty(path) && path.Replace("*", string.Empty).Replace("?", string.Empty).IndexOfAny(Path.GetInvalidPathChars()) >= 0)
			{
				message = Global.GetString("{0} contains characters that are not valid in a path", property != null ? property.Name : path);
				return false;
			}
			return true;
		}

		/// <summary>The command timeout for the activities' queries, in seconds.</summary>
		public static int GetCommandTimeout()
		{
			return 600;
		}
	}
}
