// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings of a text editor.</summary>
    public partial class RepositoryItemTextEdit : RepositoryItem
    {
        public RepositoryItemTextEdit() { Appearance = new AppearanceObject(); Mask = new MaskProperties(); EditFormat = new FormatInfo(); DisplayFormat = new FormatInfo(); }
        public AppearanceObject Appearance { get; private set; }
        public AppearanceObject AppearanceReadOnly { get { return Appearance; } }
        public MaskProperties Mask { get; private set; }
        public FormatInfo EditFormat { get; private set; }
        public FormatInfo DisplayFormat { get; private set; }
        public BorderStyles BorderStyle { get; set; }
        public char PasswordChar { get; set; }
        public int MaxLength { get; set; }
        public bool AutoHeight { get; set; }
        public string NullText { get; set; }
    }
}
