// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Trl;

namespace Quest.Toad.SimplifyWorkflow
{
    public partial class SimplifyWorkflowForm
    {
        /// <summary>The dialog picks what to publish (rather than what to open).</summary>
        public bool IsPubish { get; set; }
        /// <summary>The node chosen (null when a file or a query was).</summary>
        public ITrl Trl { get; set; }
        /// <summary>The chosen node can be published.</summary>
        public bool Supported { get; set; } = true;
        /// <summary>A file was chosen (FileName).</summary>
        public bool PublishFile { get; set; }
        public string FileName { get; set; }
        public string CurrentSchema { get; set; }

        /// <summary>When picking what to publish, a "File..." button offers a file (PublishFile, FileName) instead of a query.</summary>
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            if (!IsPubish) return;
            var file = new System.Windows.Forms.Button { Dock = System.Windows.Forms.DockStyle.Bottom, Text = "File..." };
            file.Click += (s, a) =>
            {
                using (var open = new System.Windows.Forms.OpenFileDialog())
                {
                    if (open.ShowDialog(this) != System.Windows.Forms.DialogResult.OK) return;
                    PublishFile = true;
                    FileName = open.FileName;
                    DialogResult = System.Windows.Forms.DialogResult.OK;
                }
            };
            Controls.Add(file);
        }
    }
}
