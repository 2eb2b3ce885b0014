/*
 * A text editor window for an Oracle Net configuration file. The constructor builds a monospaced,
 * unwrapped text box above a right-aligned button row and loads the file when it exists. Save
 * writes the box back, asking for a path first when none is set. The Save button closes the form
 * with OK only when that succeeds and shows any write error in a message box instead.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Quest.Toad.Oracle
{
   /// <summary>
   /// Edits an Oracle Net file (tnsnames.ora or sqlnet.ora) as text. Opened without a file, it
   /// starts empty and asks where to save.
   /// </summary>
   public class OraFileEditorForm : Form
   {
      private readonly TextBox textBox;
      private readonly Button saveButton;
      private readonly Button closeButton;
      /// <summary>
      /// Null or empty until a path is chosen; Save fills it from the dialog, and the caption and
      /// FileName follow it.
      /// </summary>
      private string fileName;

      public OraFileEditorForm()
         : this(OraFileEditorTypeEnum.TnsNames, null)
      {
      }

      public OraFileEditorForm(OraFileEditorTypeEnum fileType, string fileName)
      {
         FileType = fileType;
         this.fileName = fileName;

         textBox = new TextBox { Multiline = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill, AcceptsReturn = true, AcceptsTab = true };
         textBox.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9f);
         // DialogResult.None keeps a click from closing the form by itself; saveButton_Click sets
         // OK only after a successful save.
         saveButton = new Button { Text = "Save", DialogResult = DialogResult.None };
         closeButton = new Button { Text = "Close", DialogResult = DialogResult.Cancel };
         saveButton.Click += saveButton_Click;

         FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
         // With right-to-left flow the first control added sits rightmost, so Close ends up to the
         // right of Save.
         buttons.Controls.Add(closeButton);
         buttons.Controls.Add(saveButton);
         Controls.Add(textBox);
         Controls.Add(buttons);
         CancelButton = closeButton;
         Width = 640;
         Height = 480;
         StartPosition = FormStartPosition.CenterParent;
         UpdateCaption();

         // A missing file leaves the box empty. CRLF is folded to LF first, so every line ending
         // becomes Environment.NewLine, which the multiline TextBox needs to break lines.
         if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName))
            textBox.Text = File.ReadAllText(fileName).Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
      }

      public OraFileEditorTypeEnum FileType { get; }

      public string FileName => fileName;

      /// <summary>
      /// The file text as shown in the editor.
      /// </summary>
      public string FileText
      {
         get { return textBox.Text; }
         set { textBox.Text = value; }
      }

      private string DefaultFileName => FileType == OraFileEditorTypeEnum.SqlNet ? "sqlnet.ora" : "tnsnames.ora";

      private void UpdateCaption()
      {
         Text = string.IsNullOrEmpty(fileName) ? DefaultFileName : fileName;
      }

      /// <summary>
      /// Writes the text back to the file; without a file name the user picks one first.
      /// </summary>
      public bool Save()
      {
         if (string.IsNullOrEmpty(fileName))
         {
            using (SaveFileDialog dialog = new SaveFileDialog { FileName = DefaultFileName, Filter = "Oracle Net files (*.ora)|*.ora|All files (*.*)|*.*" })
            {
               if (dialog.ShowDialog(this) != DialogResult.OK)
                  return false;
               fileName = dialog.FileName;
            }
         }
         // The whole file is overwritten as ASCII, so characters outside that range are written as
         // '?'.
         File.WriteAllText(fileName, textBox.Text, Encoding.ASCII);
         UpdateCaption();
         return true;
      }

      private void saveButton_Click(object sender, EventArgs e)
      {
         try
         {
            // A false return means the dialog was cancelled, and the form then stays open.
            if (Save())
               DialogResult = DialogResult.OK;
         }
         catch (Exception ex)
         {
            MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
         }
      }
   }
}
