/*
 * Plain record of a variable read from a file: name, description and value.
 */
using Quest.WorkflowInterface;

namespace Quest.WorkflowEngine.Variables
{
	public class VariableFromFile : IVariableFromFile
	{
		public string Name { get; set; }

		public string Description { get; set; }

		public string Value { get; set; }
	}
}
