// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace DevExpress.Spreadsheet
{
    /// <summary>A spreadsheet document. No spreadsheet engine is available here: loading a file fails as for an unreadable document.</summary>
    public partial class Workbook : IDisposable
    {
        public Workbook() { DefinedNames = new DefinedNameCollection(); Worksheets = new List<Worksheet>(); Options = new WorkbookOptions(); }
        public DefinedNameCollection DefinedNames { get; private set; }
        public IList<Worksheet> Worksheets { get; private set; }
        public WorkbookOptions Options { get; private set; }
        public void LoadDocument(string fileName) { LoadDocument(fileName, DocumentFormat.Undefined); }
        public void LoadDocument(string fileName, DocumentFormat format)
        {
            throw new NotSupportedException("No spreadsheet engine is available to read " + fileName + ".");
        }
        public void SaveDocument(string fileName) { SaveDocument(fileName, DocumentFormat.Undefined); }
        public void SaveDocument(string fileName, DocumentFormat format)
        {
            throw new NotSupportedException("No spreadsheet engine is available to write " + fileName + ".");
        }
        public void Dispose() { }
    }
}
