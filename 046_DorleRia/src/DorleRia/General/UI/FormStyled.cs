using System;
using System.Windows.Forms;
using DorleRia.General.UI.Help;

namespace DorleRia.General.UI
{
    /// <summary>
    /// Base form that applies the control styles and shows help on F1.
    /// </summary>
    public class FormStyled : BaseForm
    {
        //---------------------------------------------------------------------------------
        // Data

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Turned on in the constructor, so help is active by default. A subclass can switch it off
        /// through UseHelpSystem.
        /// </summary>
        private bool m_UseHelpSystem = false;

        //=================================================================================
        public FormStyled() : base()
        {
            // Designer setup comes first; the key hook and help flag are then added on top.
            InitializeComponent();
            MyInitializeComponents();

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        //---------------------------------------------------------------------------------
        // Description: Prepares the editors once the form is loaded.
        //---------------------------------------------------------------------------------
        protected override void OnLoad(EventArgs e)
        {
            // The base raises Load first, so controls added by Load handlers are styled too.
            base.OnLoad(e);
            PrepareEditors();
        }

        #region My Methods


        #region Private Methods

        //---------------------------------------------------------------------------------
        //
        //---------------------------------------------------------------------------------
        private void MyInitializeComponents()
        //-----------------------------------
        {

            // Hooked to the form's own KeyDown. It only sees keys pressed in child controls
            // because KeyPreview is set below.
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormBaseFirst_KeyDown);

            m_UseHelpSystem = true;
            // Without KeyPreview, F1 pressed while a child control has focus never reaches the
            // form.
            this.KeyPreview = true;

        } // MyInitializeComponents

        // --<< PrepareEditors >>------ 04/06/2011 05:24:48 PM ------
        //
        //---------------------------------------------------------------------------------
        private void PrepareEditors()
        //---------------------------
        {
            //Singleton for visual styling for the entire control set.
            ControlStyles.Instance.PrepareControls(this);

        }  // PrepareEditors


        #endregion Private Methods


        #region Public Methods


        //---------------------------------------------------------------------------------
        //
        //---------------------------------------------------------------------------------
        private void FormBaseFirst_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        //------------------------------------------------------------------------------------
        {
            // Only F1 is handled, and the key is not marked handled, so child controls still
            // receive it.
            if (e.KeyCode == Keys.F1)
            {
                //
                // The help system here is optional, if not used then skip this method
                //
                if (this.UseHelpSystem)
                {
                    DoHelp();
                }
            }

        }  // basefirst_KeyDown


        //---------------------------------------------------------------------------------
        //
        //---------------------------------------------------------------------------------
        virtual protected void DoHelp()
        //------------------------------
        {
            //
            // The IGUIDHelper interface controls showing help topics, this will only work for
            // controls that have a GUID assigned for help purposes.
            //
            IGUIDHelper guidHelper;

            // A null result means no help GUID applies, so F1 then does nothing.
            guidHelper = HelpSystem.Instance.GetIGUIDControl(this);

            if (guidHelper != null)
            {
                HelpSystem.Instance.ShowHelp(guidHelper.GUID, true);
            }

        }  // DoHelp()


        #endregion Public Methods


        #region Accessors

        virtual public bool UseHelpSystem
        {
            get
            {
                return this.m_UseHelpSystem;
            }

            set
            {

                // Assigning the same value is a no-op.
                if (this.m_UseHelpSystem != value)
                {
                    this.m_UseHelpSystem = value;
                }

            }

        }  // UseHelpSystem

        #endregion Accessors

        #endregion My Methods

    }

}
