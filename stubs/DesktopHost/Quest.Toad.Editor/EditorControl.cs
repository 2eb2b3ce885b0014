// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Quest.Toad.Db;
using ActiproSoftware.SyntaxEditor;
using DevExpress.XtraBars;

namespace Quest.Toad.Editor
{
    /// <summary>The SQL editor: a code editor bound to a connection, with its menu and commands.</summary>
    public partial class EditorControl : UserControl
    {
        public EditorControl()
        {
            Editor = new SyntaxEditor { Dock = DockStyle.Fill, Name = "editor" };
            Controls.Add(Editor);
            BarManager = new BarManager();
            BarManager.Categories.Add(new BarManagerCategory("Edit", Guid.NewGuid()));
            PopupMenu = new PopupMenu { Manager = BarManager };
            // The editor's context menu is the bar manager's popup (its plug-ins add their items on QueryShowPopupMenu), not the text box's own.
            Editor.ContextMenu = null;
            BarManager.SetPopupContextMenu(Editor, PopupMenu);
        }

        public SyntaxEditor Editor { get; private set; }
        public IConnection Connection { get; set; }
        public string SelectedDatabase { get; set; }
        public bool ReadOnly { get { return Editor.ReadOnly; } set { Editor.ReadOnly = value; } }
        public bool AutoList { get; set; }
        public bool AllowBreakpoints { get; set; }
        public bool HighPerformanceMode { get; set; }
        public Form EditorForm { get; set; }
        public Encoding Encoding { get; set; }
        public BarManager BarManager { get; private set; }
        public PopupMenu PopupMenu { get; private set; }
        public string SelectedText { get { return Editor.SelectedText ?? string.Empty; } }
        public override string Text { get { return Editor.Text; } set { Editor.Text = value; } }

        /// <summary>The SQL to hand to another editor: the selection, else the whole text.</summary>
        public string SendSql() { return SelectedText.Length > 0 ? SelectedText : Editor.Text; }

        /// <summary>Takes SQL from another window (appended to the text).</summary>
        public void ReceiveSql(string sql)
        {
            if (string.IsNullOrEmpty(Editor.Text)) Editor.Text = sql;
            else Editor.AppendText(Environment.NewLine + sql);
        }


        /// <summary>The encoding of a text file from its byte-order mark (UTF-8 without one).</summary>
        public static Encoding FileEncoding(string fileName)
        {
            using (var reader = new StreamReader(fileName, new UTF8Encoding(false), true))
            {
                reader.Peek();
                return reader.CurrentEncoding;
            }
        }
    }
}
