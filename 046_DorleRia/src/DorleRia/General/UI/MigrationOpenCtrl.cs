// Own code: the migration wizard's panel for a saved project: run it as saved, or edit it in the wizard first.
using System;
using System.Windows.Forms;

namespace DorleRia.General.UI
{
    public class MigrationOpenCtrl : Base.UCBaseDC
    {
        private readonly RadioButton m_rbRun = new RadioButton { Text = "Run the project as it was saved", Left = 8, Top = 8, Width = 400, Checked = true };
        private readonly RadioButton m_rbEdit = new RadioButton { Text = "Review and edit the project's settings", Left = 8, Top = 32, Width = 400 };
        private readonly Label m_lblProject = new Label { Left = 8, Top = 64, Width = 440, Height = 40 };

        /// <summary>Raised when the user double-clicks a choice (to go on at once).</summary>
        public event EventHandler GoToNextStep;

        public MigrationOpenCtrl()
        {
            Controls.Add(m_rbRun);
            Controls.Add(m_rbEdit);
            Controls.Add(m_lblProject);
            m_rbRun.DoubleClick += OnChoiceDoubleClick;
            m_rbEdit.DoubleClick += OnChoiceDoubleClick;
        }

        public bool EditProjectSelected
        {
            get { return m_rbEdit.Checked; }
            set { m_rbEdit.Checked = value; m_rbRun.Checked = !value; }
        }

        public void LoadDefaults()
        {
            EditProjectSelected = false;
        }

        /// <summary>Shows which project the wizard was opened with.</summary>
        public void ApplyParameters(ConnectDlgEventArgs args)
        {
            object file = args == null || args.Parameters == null ? null : args.Parameters.ProjectFileName;
            m_lblProject.Text = file == null ? string.Empty : "Project: " + file;
        }

        private void OnChoiceDoubleClick(object sender, EventArgs e)
        {
            if (GoToNextStep != null)
                GoToNextStep(this, e);
        }
    }
}
