// Stand-in for the desktop host's SQL editor document, as the workflow engine drives it.
using System.Collections.Generic;
using Quest.FastData;
using Quest.Toad.Db;

namespace Quest.Toad.Gui.Module
{
    public interface IQueryEditorForm : IDocumentForm
    {
        bool IsResultAvailable { get; }
        new FastTable Data { get; }
        string EditorText { get; }
        IConnection Connection { get; set; }
        bool IncludeData { get; set; }
        List<FastTable> ResultData(ref int selectedId);
        FastTable SetOutputToEditor(bool useSpool, string projectPath);
        void ExecuteSqlScript(bool asScript);
        void CancelRunningQuery();
    }
}
