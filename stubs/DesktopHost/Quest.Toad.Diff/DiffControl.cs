// Stand-in for the desktop program's side-by-side diff viewer (Quest.Toad.Diff, not here): two read-only panes,
// the lines that differ marked in colour.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Quest.Toad.Diff
{
    public partial class DiffControl : UserControl
    {
        private readonly RichTextBox m_paneA;
        private readonly RichTextBox m_paneB;
        private readonly SplitContainer m_split;
        private readonly Label m_labelA;
        private readonly Label m_labelB;

        public DiffControl()
        {
            m_split = new SplitContainer { Dock = DockStyle.Fill };
            m_paneA = NewPane();
            m_paneB = NewPane();
            m_labelA = new Label { Dock = DockStyle.Top, Height = 18 };
            m_labelB = new Label { Dock = DockStyle.Top, Height = 18 };
            m_split.Panel1.Controls.Add(m_paneA);
            m_split.Panel1.Controls.Add(m_labelA);
            m_split.Panel2.Controls.Add(m_paneB);
            m_split.Panel2.Controls.Add(m_labelB);
            Controls.Add(m_split);
            LineNumbersVisible = true;
        }

        private static RichTextBox NewPane()
        {
            return new RichTextBox
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                WordWrap = false,
                Font = new Font(FontFamily.GenericMonospace, 9f),
                BackColor = SystemColors.Window
            };
        }

        public bool IgnoreCase { get; set; }
        public bool IgnoreSpaces { get; set; }
        public bool TrimSpaces { get; set; }
        public bool LineNumbersVisible { get; set; }
        public bool MappingDisabled { get; set; }
        public string SyntaxLanguage { get; private set; }
        public string StringA { get { return m_paneA.Text; } set { CompareStrings(value, StringB); } }
        public string StringB { get { return m_paneB.Text; } set { CompareStrings(StringA, value); } }
        public string StringAwithoutMapping { get; set; }
        public string DescriptionA { get { return m_labelA.Text; } set { m_labelA.Text = value; } }
        public string DescriptionB { get { return m_labelB.Text; } set { m_labelB.Text = value; } }

        /// <summary>Only the second pane is shown.</summary>
        public bool SingleSideMode
        {
            get { return m_split.Panel1Collapsed; }
            set { m_split.Panel1Collapsed = value; }
        }

        /// <summary>The differences found by the last CompareStrings.</summary>
        public Diff.Item[] Differences { get; private set; }

        public void SetSyntaxLanguage(string name)
        {
            SyntaxLanguage = name;
        }

        public void EnableShowMapping()
        {
            MappingDisabled = false;
        }

        /// <summary>Read-only panes, each with an optional header control above it.</summary>
        public void SwitchToEmbeddedReadonlyMode(Control headerA, Control headerB)
        {
            if (headerA != null) { headerA.Dock = DockStyle.Top; m_split.Panel1.Controls.Add(headerA); }
            if (headerB != null) { headerB.Dock = DockStyle.Top; m_split.Panel2.Controls.Add(headerB); }
        }

        public void CompareStrings(string a, string b)
        {
            a = a ?? string.Empty;
            b = b ?? string.Empty;
            m_paneA.Text = a;
            m_paneB.Text = b;
            Differences = Diff.DiffText(a, b, TrimSpaces, IgnoreSpaces, IgnoreCase);
            string[] linesA = Diff.SplitLines(a);
            string[] linesB = Diff.SplitLines(b);
            foreach (Diff.Item d in Differences)
            {
                Mark(m_paneA, linesA, d.StartA, d.deletedA, d.insertedB > 0 ? Color.LightYellow : Color.LightPink);
                Mark(m_paneB, linesB, d.StartB, d.insertedB, d.deletedA > 0 ? Color.LightYellow : Color.LightGreen);
            }
        }

        private static void Mark(RichTextBox pane, string[] lines, int start, int count, Color colour)
        {
            for (int i = start; i < start + count && i < pane.Lines.Length; i++)
            {
                int offset = pane.GetFirstCharIndexFromLine(i);
                if (offset < 0) continue;
                pane.Select(offset, pane.Lines[i].Length);
                pane.SelectionBackColor = colour;
            }
            pane.Select(0, 0);
        }
    }
}
