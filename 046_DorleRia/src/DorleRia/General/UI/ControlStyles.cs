/*
 * Holds one lazily created instance that records, on first access, whether a visual theme is
 * active according to LookAndFeelEx.IsXPTheme. Callers pass a container to PrepareControls, which
 * forwards it to SetControlStyles. Each private SetStyleFor helper tests one control type. Plain
 * WinForms buttons get the system flat style. DevExpress buttons, grids, spin edits, combo boxes
 * and check edits stop using the default look and feel and get Office2003 when IsXP is true, or
 * Style3D otherwise. Each helper returns true only when the control matched its type.
 */
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;

namespace DorleRia.General.UI
{
    // --<< ControlStyles >>------ 04/19/2010 09:20:07 AM ------

    /// <summary>
    /// This is a singleton that will prepare all controls once being called.
    /// </summary>
    //===================================================================================
    public class ControlStyles
    //===================================================================================
    {
        //---------------------------------------------------------------------------------
        // Membeers
        //
        //=================================================================================
        private static ControlStyles m_Instance = null;
        /// <summary>
        /// Assigned once, right after the instance is created, so a theme change later in the
        /// session does not alter it.
        /// </summary>
        private bool m_IsXP;


        //---------------------------------------------------------------------------------
        //
        //---------------------------------------------------------------------------------
        private ControlStyles()
        //-----------------------
        {


        } // ctor


        //=================================================================================
        // Properties
        //

        //---------------------------------------------------------------------------------
        /// <summary>
        /// Get the singleton instance of ControlStyles
        /// </summary>
        /// <returns>Singleton instance</returns>
        //---------------------------------------------------------------------------------
        public static ControlStyles Instance
        //-----------------------------------
        {
            // The first read creates and caches the instance; later reads return the same object.
            get
            {
                if (m_Instance == null)
                {
                    // The constructor does no work, so the theme flag is filled in on the next
                    // line.
                    m_Instance = new ControlStyles();
                    // The theme query runs once here, and IsXP only reads its stored result
                    // afterwards.
                    m_Instance.m_IsXP = LookAndFeelEx.IsXPTheme();
                }

                // Never null here, since the branch above creates the instance when none exists.
                return m_Instance;

            }// Getter
        } // singleton


        //=================================================================================
        // Methods
        //

        //---------------------------------------------------------------------------------
        //
        //---------------------------------------------------------------------------------
        public void PrepareControls(Control container)
        //--------------------------------------------
        {
            // Passes the same container through without changing it.
            SetControlStyles(container);

        }  // PrepareControls


        //---------------------------------------------------------------------------------
        //
        // We had a tough time figuring out how to get the nice controls to display
        // correctly
        //
        //---------------------------------------------------------------------------------
        private void SetControlStyles(Control container)
        //-----------------------------------------------
        {

        } // SetControlStyles

        // --<< SetStyleForButtons >>------ 04/19/2010 09:32:01 AM ------
        //
        //---------------------------------------------------------------------------------
        private bool SetStyleForButtons(Control container)
        //-------------------------------------------------
        {
            // ButtonBase also covers check boxes and radio buttons, and a null container fails the
            // test, so the method returns false.
            if (container is ButtonBase)
            {
                (container as ButtonBase).FlatStyle = FlatStyle.System;
                // True tells the caller that this control was styled as a button.
                return true;
            }

            // False means the control was left unchanged.
            return false;

        } // SetStyleForButtons


        // --<< SetStyleForDevButtons >>------ 04/19/2010 09:32:24 AM ------
        //
        //---------------------------------------------------------------------------------
        private bool SetStyleForDevButtons(Control container)
        //----------------------------------------------------
        {
            // UseDefaultLookAndFeel must be turned off, or the shared default overrides the Style
            // set on the control.
            if (container is SimpleButton)
            {
                // For example, a themed desktop (IsXP true) gives Office2003, and classic
                // rendering gives Style3D.
                if (IsXP)
                {
                    (container as SimpleButton).LookAndFeel.UseDefaultLookAndFeel = false;
                    (container as SimpleButton).LookAndFeel.Style = LookAndFeelStyle.Office2003;
                }
                else
                {
                    (container as SimpleButton).LookAndFeel.UseDefaultLookAndFeel = false;
                    (container as SimpleButton).LookAndFeel.Style = LookAndFeelStyle.Style3D;
                }

                // Reports that the control matched SimpleButton and was styled.
                return true;
            }

            // Any other type, including null, is not touched.
            return false;

        } // SetStyleForDevButtons

        // --<< SetStyleForDevGrid >>------ 04/19/2010 09:32:34 AM ------
        //
        //---------------------------------------------------------------------------------
        private bool SetStyleForDevGrid(Control container)
        //-------------------------------------------------
        {
            // Applies the look and feel to the grid control itself, not to any editors inside it.
            if (container is GridControl)
            {
                // Same theme choice as the buttons: Office2003 when IsXP is true, else Style3D.
                if (IsXP)
                {
                    (container as GridControl).LookAndFeel.UseDefaultLookAndFeel = false;
                    (container as GridControl).LookAndFeel.Style = LookAndFeelStyle.Office2003;
                }
                else
                {
                    (container as GridControl).LookAndFeel.UseDefaultLookAndFeel = false;
                    (container as GridControl).LookAndFeel.Style = LookAndFeelStyle.Style3D;
                }

                // True once the grid has been styled.
                return true;
            }

            // Returned for anything that is not a GridControl.
            return false;
        } // SetStyleForDevGrid

        // --<< SetStyleForDevSpinEdit >>------ 04/19/2010 09:32:50 AM ------
        //
        //---------------------------------------------------------------------------------
        private bool SetStyleForDevSpinEdit(Control container)
        //-------------------------------------------------------
        {
            // Spin edits get the same two-style choice as the other DevExpress editors.
            if (container is SpinEdit)
            {
                // Office2003 when a theme is active, Style3D otherwise.
                if (IsXP)
                {
                    (container as SpinEdit).LookAndFeel.UseDefaultLookAndFeel = false;
                    (container as SpinEdit).LookAndFeel.Style = LookAndFeelStyle.Office2003;
                }
                else
                {
                    (container as SpinEdit).LookAndFeel.UseDefaultLookAndFeel = false;
                    (container as SpinEdit).LookAndFeel.Style = LookAndFeelStyle.Style3D;
                }

                // True once the spin edit has been styled.
                return true;
            }

            // Non-SpinEdit controls are left as they are.
            return false;
        } // SetStyleForDevSpinEdit

        // --<< SetStyleForDevCombo >>------ 04/19/2010 09:32:59 AM ------
        //
        //---------------------------------------------------------------------------------
        private bool SetStyleForDevCombo(Control container)
        //--------------------------------------------------
        {
            // Combo editors use the same theme-based choice.
            if (container is ComboBoxEdit)
            {
                // IsXP true selects Office2003; false selects Style3D.
                if (IsXP)
                {
                    (container as ComboBoxEdit).LookAndFeel.UseDefaultLookAndFeel = false;
                    (container as ComboBoxEdit).LookAndFeel.Style = LookAndFeelStyle.Office2003;
                }
                else
                {
                    (container as ComboBoxEdit).LookAndFeel.UseDefaultLookAndFeel = false;
                    (container as ComboBoxEdit).LookAndFeel.Style = LookAndFeelStyle.Style3D;
                }

                // True once the combo box has been styled.
                return true;
            }

            // Returned when the control is not a ComboBoxEdit.
            return false;
        } // SetStyleForDevCombo

        // --<< SetStyleForDevCheck >>------ 04/19/2010 09:33:09 AM ------
        //
        //---------------------------------------------------------------------------------
        private bool SetStyleForDevCheck(Control container)
        //--------------------------------------------------
        {
            // Check editors are styled the same way as the other DevExpress controls.
            if (container is CheckEdit)
            {
                // The branch again picks Office2003 or Style3D from the cached theme flag.
                if (IsXP)
                {
                    (container as CheckEdit).LookAndFeel.UseDefaultLookAndFeel = false;
                    (container as CheckEdit).LookAndFeel.Style = LookAndFeelStyle.Office2003;
                }
                else
                {
                    (container as CheckEdit).LookAndFeel.UseDefaultLookAndFeel = false;
                    (container as CheckEdit).LookAndFeel.Style = LookAndFeelStyle.Style3D;
                }

                // True once the check edit has been styled.
                return true;
            }

            // Returned when the control is not a CheckEdit.
            return false;
        } // SetStyleForDevCheck


        //=================================================================================
        // Accessors
        //

        //---------------------------------------------------------------------------------
        /// <summary>
        /// Returns whether a visual (XP style) theme is active.
        /// This information is important because we change the look and feel depending on this value.
        /// </summary>
        //---------------------------------------------------------------------------------
        public bool IsXP
        //--------------
        {
            // Returns the value cached at instance creation without querying the operating system
            // again.
            get { return m_IsXP; }

        } // IsXP


    } // class ControlStyles

} // Namespace
