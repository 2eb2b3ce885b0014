/*
 * Shows a modal wizard-style form holding a single Open Project page and reports whether the user
 * cancelled. The constructor only stores the event arguments. Start then builds the form, sets its
 * button captions and layout, hides the navigation panel, creates the page from the arguments'
 * link parameters, file and description, and shows the dialog. The result is written back into the
 * same arguments object, so the caller reads ReturnState after Start returns.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Quest.Windows.UI;

namespace DorleRia.General.UI
{
    public class WizardOpenProjectDlg
    {
        private DorleRia.General.UI.OpenProjectEventArgs m_LinkWizardArgs;
        private DorleRia.General.UI.WizardOpenProjectDlg.WizardFormOpenProject m_LinkWizardForm;
        private DorleRia.General.UI.WizardPages.OpenProjectPage m_PageOpenProject;

        public WizardOpenProjectDlg( object sender, OpenProjectEventArgs args )
        {
            // Start reads InstanceEnvironment, LinkParameters, File and Description from this
            // object and writes ReturnState back to it, so args must not be null when Start is
            // called.
            this.LinkWizardArgs = args;
        }

        public void Start()
        {
            //Create the Wizard Form
            this.LinkWizardForm = new WizardFormOpenProject( WizardMode.Configure );
            // Passes the caller's environment to the form before any page is added.
            this.LinkWizardForm.SetInstance( this.LinkWizardArgs.InstanceEnvironment );
            this.LinkWizardForm.KeyPreview = true;
            //Set Buttons Text
            this.LinkWizardForm.SetButtonText( WizardButtonType.Back, WizardOpenProjectDlg.Schema_UI_OpenProjectWizard_Back );
            this.LinkWizardForm.SetButtonText( WizardButtonType.Next, WizardOpenProjectDlg.Schema_UI_OpenProjectWizard_Next );
            this.LinkWizardForm.SetButtonText( WizardButtonType.Finish, WizardOpenProjectDlg.Schema_UI_OpenProjectWizard_Finish );
            //Set Wizard Form Properties
            this.LinkWizardForm.Text = DorleRia.General.UI.Properties.Resources.Schema_UI_OpenProjectWizard;
            this.LinkWizardForm.AllowBackNext = true;
            this.LinkWizardForm.Size = new Size( 490, 370 );
            this.LinkWizardForm.MinimumSize = new Size( 290, 350 );
            this.LinkWizardForm.ControlBox = false;
            this.LinkWizardForm.MaximizeBox = true;
            this.LinkWizardForm.FormBorderStyle = FormBorderStyle.Sizable;
            this.LinkWizardForm.StartPosition = FormStartPosition.CenterScreen;
            // Hide "Next | Back | Finish" panel for Open Project dialog.
            this.LinkWizardForm.ShowNavigationPanel = false;

            // This later assignment overrides the true set above, so the value in force when the
            // dialog opens is false.
            this.LinkWizardForm.AllowBackNext = false;
            // The page is built from the link parameters, then given the file, banner strings,
            // name and description before it is added to the form.
            this.PageOpenProject = new DorleRia.General.UI.WizardPages.OpenProjectPage( this.LinkWizardArgs.LinkParameters );
            this.PageOpenProject.File = this.LinkWizardArgs.File;
            //Associate UI Strings
            this.PageOpenProject.BannerCaption = DorleRia.General.UI.Properties.Resources.Schema_UI_OpenProject_Caption;
            this.PageOpenProject.BannerText = DorleRia.General.UI.Properties.Resources.Schema_UI_OpenProject_Text;
            //Configure WizardFormMAP to contain page constructed above
            this.PageOpenProject.Name = "OpenProject";
            this.PageOpenProject.StepName = "OpenProject";
            this.PageOpenProject.Dock = DockStyle.Fill;
            this.PageOpenProject.BindDescription( this.LinkWizardArgs.Description );
            this.LinkWizardForm.Add( this.PageOpenProject );
            this.LinkWizardForm.Finished += new WizardControlEventHandler( LinkWizardForm_Finished );
            // ShowDialog blocks until the form closes; passing null gives it no owner window.
            DialogResult dr = this.LinkWizardForm.ShowDialog( null );

            //Provide the wizard result to the calling method
            this.LinkWizardArgs.ReturnState = ( dr == DialogResult.Cancel ) ? false : true;
        }

        public DorleRia.General.UI.WizardPages.OpenProjectPage PageOpenProject
        {
            get
            {
                return this.m_PageOpenProject;
            }
            set
            {
                // The casts to object make this a reference comparison, so any == operator defined
                // on the page type is bypassed; assigning the same page again changes nothing.
                if( (object)this.m_PageOpenProject != (object)value )
                {
                    this.m_PageOpenProject = value;
                }
            }
        }

        public DorleRia.General.UI.OpenProjectEventArgs LinkWizardArgs
        {
            get
            {
                return this.m_LinkWizardArgs;
            }
            set
            {
                if( (object)this.m_LinkWizardArgs != (object)value )
                {
                    this.m_LinkWizardArgs = value;
                }
            }
        }

        public DorleRia.General.UI.WizardOpenProjectDlg.WizardFormOpenProject LinkWizardForm
        {
            get
            {
                return this.m_LinkWizardForm;
            }
            set
            {
                if( (object)this.m_LinkWizardForm != (object)value )
                {
                    this.m_LinkWizardForm = value;
                }
            }
        }

        private void LinkWizardForm_Finished( object sender, WizardControlEventArgs e )
        {
        }

        #region Expose resources to localization routines
        /// <summary>
        /// These values are read from the resources once, when the class is first used; later
        /// culture changes do not update these fields.
        /// </summary>
        public static readonly string Schema_UI_OpenProjectWizard_Back = DorleRia.General.UI.Properties.Resources.Schema_UI_OpenProjectWizard_Back;
        public static readonly string Schema_UI_OpenProjectWizard_Next = DorleRia.General.UI.Properties.Resources.Schema_UI_OpenProjectWizard_Next;
        public static readonly string Schema_UI_OpenProjectWizard_Finish = DorleRia.General.UI.Properties.Resources.Schema_UI_OpenProjectWizard_Finish;
        public static readonly string Schema_UI_OpenProjectWizard_Wizard = DorleRia.General.UI.Properties.Resources.Schema_UI_OpenProjectWizard_Wizard;
        public static readonly string Schema_UI_OpenProjectWizard_Caption = DorleRia.General.UI.Properties.Resources.Schema_UI_OpenProjectWizard_Caption;
        public static readonly string Schema_UI_OpenProjectWizard_Text = DorleRia.General.UI.Properties.Resources.Schema_UI_OpenProjectWizard_Text;
        #endregion

        /// <summary>
        /// Form subclass used by Start. Its constructor hides the inherited back button after the
        /// base constructor has run with the given mode.
        /// </summary>
        public class WizardFormOpenProject : WizardFormSC
        {
            public WizardFormOpenProject( WizardMode mode ) : base(mode)
            {
                 this.btnBack.Visible = false;
            }
        }
    }
}
