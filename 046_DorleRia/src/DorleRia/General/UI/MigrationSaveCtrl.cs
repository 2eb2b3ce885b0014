using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using DorleRia.General.Sys;
using DorleRia.General.UI.Base;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.General.UI.Properties;

namespace DorleRia.General.UI
{
    /// <summary>
    /// This control shows the connections and the description of the current project; user can choose the file the project is saved to
    /// <para/>
    /// Этот контрол показывает соединения и описание текущего проекта;
    /// пользователь может выбрать файл для сохранения проекта
    /// </summary>
    public class MigrationSaveCtrl : UCBaseDC
    {
        /// <summary>   Event arguments for connect dialog box events.
        /// <para/> --------------------------------------------------
        /// <para/> Данные для события диалогового окна Соединение. 
        /// 
        /// <para/> --------------------------------------------------</summary>
        private ConnectDlgEventArgs m_Args;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>   Main panel containing all controls of the page.
        /// <para/> --------------------------------------------------
        /// <para/> Основная панель, содержит все контролы страницы.  
        /// 
        /// <para/> --------------------------------------------------</summary>
        private Panel panel1;
        private SaveFileDialog saveFileDialog1;
        private Panel panel5;
        private DevExpress.XtraEditors.MemoEdit memoEdit1;
        private Panel panel3;
        private Panel panel4;
        private DevExpress.XtraEditors.SimpleButton simpleButton2;
        private Label label6;
        private Panel panel2;
        private Label label8;
        private Label label7;
        private Label label5;
        private Label label10;
        private Label label9;
        private DevExpress.XtraEditors.TextEdit textEdit1;
        private Label lblProject;

        #region BaseUserControl

        public MigrationSaveCtrl()
        {
            InitializeComponent();
            MyInitializeComponent();
        }

        /// <summary>
        /// Check if it is necessary to use 'NoConnection' from resource
        /// </summary>
        /// <param name="sInfo"></param>
        /// <returns></returns>
        static private string CheckNoConnection(string sInfo)
        {
            // The comparison is exact and case-sensitive; any other form of the text is shown
            // unchanged.
            if (sInfo == "[No connection]")
                return Resources.resNoConnection;
            return sInfo;
        }

        /// <summary>
        /// Initialize the user defined data
        /// </summary>
        private void MyInitializeComponent()
        {
            Resize += MigrationSaveCtrl_Resize;
        }

        /// <summary>
        /// Recalculation of the size of the necessary controls
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void MigrationSaveCtrl_Resize(object sender, EventArgs e)
        {
            // The file name box follows the control width, leaving 120 pixels for the label and
            // the browse button.
            textEdit1.Width = Width - 120;
        }
        #endregion

        private void simpleButton2_Click_1(object sender, EventArgs e)
        {
            // The dialog opens on the current name, and the box changes only when the user
            // confirms with OK.
            saveFileDialog1.FileName = textEdit1.Text;
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                textEdit1.Text = saveFileDialog1.FileName;

        }

        #region > Properties

        /// <summary>   Gets or sets the event arguments for advanced database connection event.
        /// <para/> ------------------------------------------------------------------------
        /// <para/> Обьекты для событий по дополнительному соединению базы данных. 
        /// 
        /// <para/> ------------------------------------------------------------------------</summary>
        public ConnectDlgEventArgs Args
        {
            set { m_Args = value; }
            get { return m_Args; }
        }

        /// <summary>
        /// Ticking all data exported from Sync.. parameters to the necessary controls
        /// </summary>
        public void LoadOptions()
        {
            // Without Args nothing is loaded and the controls keep their designer text.
            if (Args != null)
            {
                ConnectionOptions co1 = Args.Connect1.ToStructure();
                ConnectionOptions co2 = Args.Connect2.ToStructure();
                // The connection text is shown as produced, except the literal "[No connection]",
                // which is swapped for the localised resource text.
                label9.Text = CheckNoConnection(co1.GetFullDef(".", false));
                label10.Text = CheckNoConnection(co2.GetFullDef(".", false));
                textEdit1.Text = Args.Parameters.ProjectFileName;
                memoEdit1.Text = Args.Project.ProjectOptions.ProjectDescription;
                // Only the migration mode keeps the stored name and description as they are; every
                // other mode rewrites them into compare form below.
                if (Args.Parameters.UsedBy.ManageMode==ManageModeInd.Migration)
                {
                    lblProject.Text = "Current Migration Project";
                    saveFileDialog1.DefaultExt = "db2mprj";
                    saveFileDialog1.Filter = "Migration project files|*.db2mprj";
                }
                else
                {
                    lblProject.Text = "Current Compare Project";
                    saveFileDialog1.Filter = "Compare project files|*.db2cprj";
                    saveFileDialog1.DefaultExt = "db2cprj";

                    // Only the capitalised word in the description is swapped, so a lower-case
                    // "migration" in the text stays as it is.
                    memoEdit1.Text= memoEdit1.Text.Replace("Migration","Comparison");
                    // An empty name (a project not saved yet) is left empty.
                    if (!string.IsNullOrEmpty(textEdit1.Text))
                    {
                        // The extension is replaced, so "x.db2mprj" becomes "x.db2cprj"; a name
                        // without an extension gets one added.
                        textEdit1.Text = Path.ChangeExtension(textEdit1.Text, "db2cprj");
                        // FileInfo needs a path it can parse; an invalid name from the project
                        // parameters throws here.
                        FileInfo fi = new FileInfo(textEdit1.Text);
                        // Only the file name is searched for lower-case "migration", so a directory
                        // with that word stays untouched and "Migration" in another case is not
                        // replaced.
                        textEdit1.Text = fi.DirectoryName + Path.DirectorySeparatorChar + fi.Name.Replace("migration", "comparison");
                    }
                }
            }
        }
        /// <summary>
        /// Getting all data from the controls of the Sync.. parameters
        /// </summary>
        public void GetCurrentOptions()
        {
            // Args must be set before this call; there is no null check, unlike in LoadOptions.
            var project = Args.Project.ProjectOptions;
            // The advanced options are read and written back unchanged, so only the description
            // and the file name take the edited values.
            MigrationExecutionOptions execOpt = project.MigrationAdvOptions;

            project.ProjectDescription = memoEdit1.Text;
            Args.Parameters.ProjectFileName = textEdit1.Text;
            project.MigrationAdvOptions = execOpt;
            // ProjectOptions is assigned back, so the edit also reaches the project if
            // ProjectOptions is a value type.
            Args.Project.ProjectOptions = project;
        }
        #endregion


        #region UCBaseDC implementation

        /// <summary>   Occurs when clean up any resources being used.
        /// <para/> -----------------------------------------------
        /// <para/> Клиниг. Задание очистить ресурсы. 
        /// 
        /// <para/> -----------------------------------------------</summary>
        protected override void Dispose( bool disposing )
        {
            // Only managed components are released on an explicit dispose; the finaliser path
            // skips them.
            if( disposing )
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MigrationSaveCtrl));
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.memoEdit1 = new DevExpress.XtraEditors.MemoEdit();
            this.panel3 = new System.Windows.Forms.Panel();
            this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
            this.panel4 = new System.Windows.Forms.Panel();
            this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
            this.label6 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lblProject = new System.Windows.Forms.Label();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.panel1.SuspendLayout();
            this.panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).BeginInit();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
            this.panel4.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.panel5);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Name = "panel1";
            // 
            // panel5
            // 
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Controls.Add(this.memoEdit1);
            this.panel5.Name = "panel5";
            // 
            // memoEdit1
            // 
            resources.ApplyResources(this.memoEdit1, "memoEdit1");
            this.memoEdit1.Name = "memoEdit1";
            // 
            // panel3
            // 
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Controls.Add(this.textEdit1);
            this.panel3.Controls.Add(this.panel4);
            this.panel3.Controls.Add(this.label6);
            this.panel3.Name = "panel3";
            // 
            // textEdit1
            // 
            resources.ApplyResources(this.textEdit1, "textEdit1");
            this.textEdit1.Name = "textEdit1";
            // 
            // panel4
            // 
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Controls.Add(this.simpleButton2);
            this.panel4.Name = "panel4";
            // 
            // simpleButton2
            // 
            resources.ApplyResources(this.simpleButton2, "simpleButton2");
            this.simpleButton2.Name = "simpleButton2";
            this.simpleButton2.Click += new System.EventHandler(this.simpleButton2_Click_1);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Controls.Add(this.label10);
            this.panel2.Controls.Add(this.label9);
            this.panel2.Controls.Add(this.label8);
            this.panel2.Controls.Add(this.label7);
            this.panel2.Controls.Add(this.label5);
            this.panel2.Controls.Add(this.lblProject);
            this.panel2.Name = "panel2";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // lblProject
            // 
            resources.ApplyResources(this.lblProject, "lblProject");
            this.lblProject.Name = "lblProject";
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "db2mprj";
            resources.ApplyResources(this.saveFileDialog1, "saveFileDialog1");
            // 
            // MigrationSaveCtrl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panel1);
            this.Name = "MigrationSaveCtrl";
            this.panel1.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
            this.panel4.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
