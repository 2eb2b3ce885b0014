// Stand-in for System.Workflow.ComponentModel.Compiler (WF3, not served): the results of building a workflow.
using System.CodeDom;
using System.CodeDom.Compiler;

namespace System.Workflow.ComponentModel.Compiler
{
	public sealed class WorkflowCompilerResults : CompilerResults
	{
		public WorkflowCompilerResults(TempFileCollection tempFiles) : base(tempFiles)
		{
			CompiledUnit = new CodeCompileUnit();
		}

		public CodeCompileUnit CompiledUnit { get; set; }
	}
}
