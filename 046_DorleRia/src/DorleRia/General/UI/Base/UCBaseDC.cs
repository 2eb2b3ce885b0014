using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace DorleRia.General.UI.Base
{
    /// <summary>
    /// A declared control that will all components will have in common.
    /// </summary>
    public class UCBaseDC : UserControlStyled ,IGUIDHelper
    {
        #region Intital User Controls
        /// <summary>
        /// Runs from the base constructor, before a derived control's constructor body and its
        /// InitializeComponent. Controls that a derived class adds are not present yet, so they are
        /// not restyled here.
        /// </summary>
        private void MyInitializeComponents()
        {
            SetStyleForButtons(this);
        }

        private void SetStyleForButtons(Control container)
        {
            // Buttons get the system flat style; the recursion descends only into controls that
            // are not buttons.
            if (container as ButtonBase != null)
            {
                (container as ButtonBase).FlatStyle = FlatStyle.System;
            }
            else
            {
                foreach (Control control in container.Controls)
                {
                    SetStyleForButtons(control);
                }
            }

        }
        #endregion
        #region Windows Form Designer Objects
        private System.ComponentModel.IContainer components;
        #endregion
        #region Initialization and clean-up
        public UCBaseDC()
        {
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
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
        #region IGUIDHelper Members
        private string m_GUID;
        public string GUID
        {
            // Null until assigned.
            get { return m_GUID; }
            set { if (m_GUID != value) { m_GUID = value; } }
        }
        #endregion
    }
}
