// Stand-in for DevExpress XtraRichEdit (not served): the text of a rich text editor, by ranges and paragraphs.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraRichEdit.API.Native
{
    public partial class Document
    {
        private readonly RichTextBox m_box;

        internal Document(RichTextBox box)
        {
            m_box = box;
        }

        public DocumentRange Range { get { return new DocumentRange(0, m_box.TextLength); } }

        /// <summary>The lines of the text as paragraphs.</summary>
        public IList<Paragraph> Paragraphs
        {
            get
            {
                List<Paragraph> list = new List<Paragraph>();
                string[] lines = m_box.Lines;
                for (int i = 0; i < lines.Length; i++)
                {
                    int start = m_box.GetFirstCharIndexFromLine(i);
                    list.Add(new Paragraph(new DocumentRange(start < 0 ? 0 : start, lines[i].Length)));
                }
                return list;
            }
        }

        public DocumentRange CreateRange(int start, int length)
        {
            return new DocumentRange(start, length);
        }

        public CharacterProperties BeginUpdateCharacters(DocumentRange range)
        {
            return new CharacterProperties(range);
        }

        public void EndUpdateCharacters(CharacterProperties cp)
        {
            m_box.Select(cp.Range.Start.ToInt(), cp.Range.Length);
            if (cp.BackColor.HasValue)
                m_box.SelectionBackColor = cp.BackColor.Value;
            if (cp.FontName != null || cp.FontSize.HasValue)
            {
                Font current = m_box.SelectionFont ?? m_box.Font;
                m_box.SelectionFont = new Font(cp.FontName ?? current.FontFamily.Name, cp.FontSize ?? current.Size, current.Style);
            }
            // Leaves the editor with nothing selected and the caret at the start, which
            // DevExpress's EndUpdateCharacters does not do to the user's selection.
            m_box.Select(0, 0);
        }
    }
}
