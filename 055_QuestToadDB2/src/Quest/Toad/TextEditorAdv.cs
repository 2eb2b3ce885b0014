/*
 * Limits a DevExpress text editor to numeric input. The key-down handler sorts each key and stores
 * its verdict in IsNotNum, and the key-press that follows reads that flag to swallow rejected
 * characters. Unshifted digits, Back and Delete pass, and the culture's decimal separator passes
 * only while IsOemPeriod is on, at most once per text.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace Quest.Toad {
    public sealed partial class TextEditorAdv : TextEdit {
        private RepositoryItemTextEdit fProperties;

        /// <summary>
        /// Shared by the two handlers: every key-down sets it, and the next key-press reads it;
        /// true means the typed character is discarded.
        /// </summary>
        private bool IsNotNum = false;


        private string m_numberDecimalSeparator = ".";
        private Keys m_numberDecimalKey = Keys.OemPeriod;
        private bool m_isOemPeriod = false;

        /// <summary>
        /// Setting true reads the current culture's separator, so "," maps to Keys.Oemcomma and "."
        /// to Keys.OemPeriod; setting false keeps the old values, which then go unused.
        /// </summary>
        public bool IsOemPeriod {
            set {
                m_isOemPeriod = value;
                if ( m_isOemPeriod ) {
                    m_numberDecimalSeparator = Application.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                    if ( m_numberDecimalSeparator == "." ) {
                        m_numberDecimalKey = Keys.OemPeriod;
                    }
                    else {
                        m_numberDecimalKey = Keys.Oemcomma;
                    }
                }
            }
            get { return m_isOemPeriod; }
        }
        
        protected override void OnEditorKeyDown(KeyEventArgs e)
        {
            IsNotNum = true;
            // Accepted keys return early without calling the base handler; only rejected keys
            // reach base.OnEditorKeyDown.
            if ( (e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9) && !e.Shift ) {
                IsNotNum = false;
                return;
            }
            else if ( (e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9) && !e.Shift ) {
                IsNotNum = false;
                return;
            }
            else if ( e.KeyCode == Keys.Back ) {
                IsNotNum = false;
                return;
            }
            else if ( e.KeyCode == Keys.Delete ) {
                IsNotNum = false;
                return;
            }
            else if ( m_isOemPeriod && e.KeyCode == m_numberDecimalKey ) {
                IsNotNum = false;
                return;
            }
            base.OnEditorKeyDown(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if ( IsNotNum ) {
                e.Handled = true;
                return;
            }
            if ( m_isOemPeriod ) {
                if ( e.KeyChar.ToString() == m_numberDecimalSeparator ) {
                    // Blocks a second separator: with "1.5" already in the text, typing "." is
                    // swallowed.
                    if ( this.Text.IndexOf(e.KeyChar) >= 0 ) {
                        e.Handled = true;
                        return;
                    }
                    base.OnKeyPress(e);
                    return;
                }
                base.OnKeyPress(e);
                return;
            }
            base.OnKeyPress(e);
        }
    }
}
