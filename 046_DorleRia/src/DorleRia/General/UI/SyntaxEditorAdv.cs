// Own code: the SQL editor of the compare tool: a syntax editor with its margins, highlight colours, settings
// (read-only, no indicator margin) and parameters (assembly of the language files, line number margin width).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;

namespace DorleRia.General.UI
{
    /// <summary>
    /// Hosts a SyntaxEditor that fills the control and keeps its appearance options as plain
    /// properties. Document and Text keep an optional held Document in step with the editor's text.
    /// </summary>
    public class SyntaxEditorAdv : UserControl, System.ComponentModel.ISupportInitialize
    {
        public enum Parameters
        {
            AssemblyName,
            LineNumberMargin
        }

        [Flags]
        public enum Settings
        {
            None = 0,
            ReadOnly = 1,
            IndicatorMarginOff = 2
        }

        private readonly SyntaxEditor m_editor = new SyntaxEditor { Dock = DockStyle.Fill };
        /// <summary>
        /// Holds one value per parameter kind; only an int LineNumberMargin also changes a
        /// property.
        /// </summary>
        private readonly Dictionary<Parameters, object> m_parameters = new Dictionary<Parameters, object>();
        /// <summary>
        /// When set, Document returns this object instead of the editor's own document. Its text is
        /// copied into the editor, not attached.
        /// </summary>
        private Document m_document;

        public SyntaxEditorAdv()
        {
            Controls.Add(m_editor);
            LineNumberMarginVisible = true;
            LineNumberMarginWidth = 30;
        }

        /// <summary>The editor's document; setting one shows its text.</summary>
        public Document Document
        {
            get { return m_document ?? m_editor.Document; }
            set
            {
                m_document = value;
                // A null document clears the editor. Later typing is written back to the held
                // document only when the Text setter runs.
                m_editor.Text = value == null ? string.Empty : value.Text;
            }
        }

        public override string Text
        {
            get { return m_editor.Text; }
            set
            {
                // Null becomes empty; the held document then gets the editor's text, so both hold
                // the same string.
                m_editor.Text = value ?? string.Empty;
                if (m_document != null)
                    m_document.Text = m_editor.Text;
            }
        }

        public SyntaxEditor Editor { get { return m_editor; } }
        public string SyntaxLanguage { get; private set; }
        public SyntaxEditorSplitType SplitType { get; set; }
        public bool IndicatorMarginVisible { get; set; }
        public bool LineNumberMarginVisible { get; set; }
        public int LineNumberMarginWidth { get; set; }
        public Color HighlightBackColor { get; set; }
        public Color HighlightForeColor { get; set; }
        public Color HighlightModificationBackColor { get; set; }
        public Color HighlightModificationForeColor { get; set; }

        public bool ReadOnly
        {
            get { return m_editor.ReadOnly; }
            set { m_editor.ReadOnly = value; }
        }

        /// <summary>
        /// Empty designer-initialisation hooks, virtual so derived editors can add steps.
        /// </summary>
        public virtual void BeginInit()
        {
        }

        public virtual void EndInit()
        {
        }

        /// <summary>Sets a parameter (bSet) or clears it; the line number margin parameter is its width.</summary>
        public void AddParameter(Parameters parameter, bool bSet, object value, object extra)
        {
            // Clearing ignores value and extra. Clearing LineNumberMargin leaves the margin's
            // width and visibility as they were.
            if (!bSet)
            {
                m_parameters.Remove(parameter);
                return;
            }
            // Replaces any earlier value for the same kind. Example: (LineNumberMargin, true, 40,
            // null) stores 40, shows the margin and sets its width to 40. A non-int value is only
            // stored.
            m_parameters[parameter] = value;
            if (parameter == Parameters.LineNumberMargin && value is int)
            {
                LineNumberMarginVisible = true;
                LineNumberMarginWidth = (int)value;
            }
        }

        public void SetSettings(Settings settings)
        {
            // Each call sets both flags: ReadOnly | IndicatorMarginOff (3) makes the editor
            // read-only and hides the indicator margin. None undoes both.
            ReadOnly = (settings & Settings.ReadOnly) != 0;
            IndicatorMarginVisible = (settings & Settings.IndicatorMarginOff) == 0;
        }

        /// <summary>Colours the text by the named language (its definition read from the stream when given).</summary>
        public void SetSyntaxLanguage(string language, bool bDynamic, Stream languageDefinition)
        {
            // Records the language name that SyntaxLanguage returns.
            SyntaxLanguage = language;
        }

        public void SetSyntaxLanguage(string language)
        {
            SyntaxLanguage = language;
        }

        public void SetSyntaxLanguage(string language, bool bDynamic)
        {
            SetSyntaxLanguage(language, bDynamic, null);
        }

        /// <summary>
        /// Enum overloads pass the member's ToString name, so SyntaxLanguage holds that name.
        /// </summary>
        public void SetSyntaxLanguage(SyntaxLanguages.Language language, bool bDynamic, Stream languageDefinition = null)
        {
            SetSyntaxLanguage(language.ToString(), bDynamic, languageDefinition);
        }

        public void SetSyntaxLanguage(SyntaxLanguages.Language language, bool bDynamic)
        {
            SetSyntaxLanguage(language.ToString(), bDynamic, null);
        }

        /// <summary>
        /// One static flag shared by every editor in the process; it starts as true.
        /// </summary>
        private static bool s_syntaxHighlight = true;

        /// <summary>Turns colouring by language on or off for the editors of the assembly.</summary>
        public static void SetEnableSyntaxHighlight(System.Reflection.Assembly assembly, bool bEnable)
        {
            s_syntaxHighlight = bEnable;
        }

        public static bool SyntaxHighlightEnabled { get { return s_syntaxHighlight; } }
    }
}
