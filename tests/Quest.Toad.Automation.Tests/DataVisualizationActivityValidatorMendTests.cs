/*
 * Builds a script whose visualization document names a connection type but no query, and expects
 * the build to fail. Exactly one error must come back, with that message. Warnings are filtered
 * out, so only errors are compared.
 */
using System;
using System.IO;
using System.Linq;
using System.CodeDom.Compiler;
using Quest.Toad.Workflow;
using Xunit;

namespace Quest.Toad.Automation.Tests
{
    public class DataVisualizationActivityValidatorMendTests : IDisposable
    {
        private readonly MendScript script = new MendScript();

        public void Dispose()
        {
            script.Dispose();
        }

        [Fact]
        public void Visualization_document_without_a_query_is_reported_as_a_script_error()
        {
            string doc = Path.Combine(script.Dir, "chart.tdv");
            File.WriteAllText(doc, "<visualization><connectionType>ODBC</connectionType></visualization>");

            Assert.False(script.Run("<ns1:DataVisualizationActivity x:Name=\"Visualization_1\" VisualizationDocument=\"" + MendScript.Attr(doc)
                + "\" ResultFileName=\"" + MendScript.Attr(Path.Combine(script.Dir, "chart.pdf")) + "\" />"));

            // Failure is only set when the build fails, and the cast requires the engine to report
            // the failure as CompilerResultEventArgs carrying the compiler results.
            CompilerErrorCollection errors = ((CompilerResultEventArgs)script.Failure).CompilerResults.Errors;
            Assert.Equal(new[] { "Visualization document contains no query" }, errors.Cast<CompilerError>().Where(e => !e.IsWarning).Select(e => e.ErrorText));
        }
    }
}
