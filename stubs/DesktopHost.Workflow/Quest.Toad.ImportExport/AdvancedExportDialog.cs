// Stand-in for the desktop host's export dialog: the format, folder and file name of an export, kept as export options XML.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Quest.FastData;

namespace Quest.Toad.ImportExport
{
    public partial class AdvancedExportDialog : Form
    {
        private readonly ExportOptions options;
        private readonly TextBox folderBox = new TextBox { Dock = DockStyle.Top };
        private readonly TextBox fileBox = new TextBox { Dock = DockStyle.Top };
        private readonly ComboBox formatBox = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };

        public AdvancedExportDialog(List<FastTable> tables, string exportOptionsXml)
        {
            options = ExportOptions.FromXml(exportOptionsXml);
            if (string.IsNullOrEmpty(options.FileDirectory))
                options.FileDirectory = ImportExportSettings.Instance.DefaultExportFolder;
            Tables = tables;
            EnableExcelExport = true;
            EnableCSVExport = true;
            Text = "Export";
            Width = 420;
            Height = 180;
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(ok);
            Controls.Add(formatBox);
            Controls.Add(fileBox);
            Controls.Add(folderBox);
            AcceptButton = ok;
        }

        public List<FastTable> Tables { get; private set; }
        public bool EnableCSVExport { get; set; }
        public bool EnableExcelExport { get; set; }
        public bool EnableSimpleExport { get; set; }
        public bool DisableStartExporting { get; set; }
        public string Suffix { get; set; }

        public bool Overwrite
        {
            get { return options.Overwrite; }
            set { options.Overwrite = value; }
        }

        /// <summary>The file name; an extension it carries picks the format.</summary>
        public string FileName
        {
            get { return options.FileName; }
            set
            {
                string ext = Path.GetExtension(value ?? string.Empty).TrimStart('.');
                options.FileName = string.IsNullOrEmpty(ext) ? value : Path.GetFileNameWithoutExtension(value);
                if (!string.IsNullOrEmpty(ext))
                    options.FileExtension = ext;
            }
        }

        /// <summary>The options as XML; the format follows what is enabled (CSV when Excel is not).</summary>
        public string ExportOptionsXml
        {
            get
            {
                if (!EnableExcelExport && EnableCSVExport)
                    options.Format = ExportFormat.Csv;
                else if (!EnableCSVExport)
                    options.Format = ExportFormat.Excel;
                else if (string.Equals(options.FileExtension, "csv", StringComparison.OrdinalIgnoreCase))
                    options.Format = ExportFormat.Csv;
                options.FileExtension = options.Format == ExportFormat.Csv ? "csv" : "xlsx";
                return options.ToXml();
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            folderBox.Text = options.FileDirectory;
            fileBox.Text = options.FileName;
            if (EnableExcelExport) formatBox.Items.Add(ExportFormat.Excel);
            if (EnableCSVExport) formatBox.Items.Add(ExportFormat.Csv);
            formatBox.SelectedItem = options.Format;
            if (formatBox.SelectedIndex < 0 && formatBox.Items.Count > 0) formatBox.SelectedIndex = 0;
        }

        protected override void OnClosed(EventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                options.FileDirectory = folderBox.Text;
                options.FileName = fileBox.Text;
                if (formatBox.SelectedItem != null)
                {
                    options.Format = (ExportFormat)formatBox.SelectedItem;
                    EnableCSVExport = options.Format == ExportFormat.Csv;
                    EnableExcelExport = options.Format == ExportFormat.Excel;
                }
                if (!DisableStartExporting)
                    StartExporting();
            }
            base.OnClosed(e);
        }
    }
}
