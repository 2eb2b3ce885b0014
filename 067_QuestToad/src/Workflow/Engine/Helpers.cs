using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Serialization;
using System.Xml;
using Quest.Toad.Automation;
using Quest.Toad.Util;
using Quest.Toad.Workflow.Activities;

namespace Quest.Toad.Workflow
{
	/// <summary>
	/// Script helpers shared by the designer and the document: reading a script's markup, its
	/// variables as parameters, and the passwords kept in activities.
	/// </summary>
	public static class Helpers
	{
		/// <summary>The script read from its markup, or null when the markup holds no script.</summary>
		public static ToadAutomationScript DeserializeAutomationScript(string xoml, WorkflowMarkupSerializationManager serializationManager)
		{
			if (string.IsNullOrEmpty(xoml))
			{
				return null;
			}
			using (XmlReader reader = XmlReader.Create(new StringReader(xoml)))
			{
				ToadAutomationScript script = new WorkflowMarkupSerializer().Deserialize(reader) as ToadAutomationScript;
				if (script != null)
				{
					script.SerializationManager = serializationManager;
				}
				return script;
			}
		}

		/// <summary>
		/// The script's variables as parameters (name and value); with topLevelOnly, only those
		/// of the activities directly in the script.
		/// </summary>
		public static IDataParameter[] GetVariablesFromScript(ToadAutomationScript script, bool topLevelOnly)
		{
			List<IDataParameter> parameters = new List<IDataParameter>();
			IEnumerable<Activity> activities = topLevelOnly ? (IEnumerable<Activity>)script.Activities : BindVariableCheck.GetAllScriptActivities(script);
			foreach (Activity activity in activities)
			{
				System.Reflection.PropertyInfo prop = activity.GetType().GetProperty("Variables", typeof(List<VariableDescription>));
				List<VariableDescription> variables = prop != null ? prop.GetValue(activity, null) as List<VariableDescription> : null;
				if (variables == null)
				{
					continue;
				}
				foreach (VariableDescription variable in variables)
				{
					if (!string.IsNullOrEmpty(variable.Variable_Name) && !parameters.Exists(p => p.ParameterName == variable.Variable_Name))
					{
						parameters.Add(new StatementParameter(variable.Variable_Name, variable.Variable_Value));
					}
				}
			}
			return parameters.ToArray();
		}

		/// <summary>
		/// Clears the passwords an activity keeps when asked to, or when saving passwords is not
		/// allowed.
		/// </summary>
		public static void HandlePasswordsInActivity(Activity activity, bool removePasswords)
		{
			if (!removePasswords && Global.AllowSavingPasswords)
			{
				return;
			}
			foreach (PropertyDescriptor pd in TypeDescriptor.GetProperties(activity))
			{
				if (pd.PropertyType == typeof(string) && !pd.IsReadOnly && pd.Name.IndexOf("Password", StringComparison.OrdinalIgnoreCase) >= 0)
				{
					pd.SetValue(activity, string.Empty);
				}
				else if (pd.PropertyType == typeof(SmtpServerAuthentication))
				{
					SmtpServerAuthentication authentication = pd.GetValue(activity) as SmtpServerAuthentication;
					if (authentication != null)
					{
						authentication.Password = string.Empty;
					}
				}
			}
		}
	}
}
