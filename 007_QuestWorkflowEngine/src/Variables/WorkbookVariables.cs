/*
 * Keeps file variables keyed by name, with a modified flag that only SetModified changes.
 */
using System.Collections.Generic;
using Quest.WorkflowInterface;

namespace Quest.WorkflowEngine.Variables
{
	public class WorkbookVariables : IWorkbookVariables, IModified
	{
		private Dictionary<string, IVariableFromFile> _variablesFromFile;
		private bool _isModified;

		public Dictionary<string, IVariableFromFile> VariablesFromFile { get { return _variablesFromFile; } }

		public bool IsModified { get { return _isModified; } }

		public WorkbookVariables()
		{
			_variablesFromFile = new Dictionary<string, IVariableFromFile>();
		}

		/// <summary>
		/// Stores by Name, so a later variable with the same name replaces the earlier one; a null
		/// name throws.
		/// </summary>
		public void AddToVariablesFromFile(IVariableFromFile variable)
		{
			VariablesFromFile[variable.Name] = variable;
		}

		/// <summary>
		/// Returns null for an unknown name instead of throwing.
		/// </summary>
		public IVariableFromFile GetVariable(string parName)
		{
			IVariableFromFile variable;
			if (VariablesFromFile != null && VariablesFromFile.TryGetValue(parName, out variable))
			{
				return variable;
			}
			return null;
		}

		public bool RemoveVariable(string parName)
		{
			return VariablesFromFile.Remove(parName);
		}

		public void SetModified(bool isModified)
		{
			_isModified = isModified;
		}
	}
}
