// Stand-in for DevExpress (not served): a password character set after the editor's window exists (the Oracle connection panel (001) sets it in OnLoad).
using System;

namespace DevExpress.XtraEditors
{
    public partial class TextEdit
    {
        private bool passwordCharHooked;

        /// <summary>Properties.PasswordChar takes effect before any text (typed or set) is shown.</summary>
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (passwordCharHooked)
                return;
            passwordCharHooked = true;
            TextChanged += (s, a) =>
            {
                if (Properties.PasswordChar != '\0' && PasswordChar != Properties.PasswordChar)
                    PasswordChar = Properties.PasswordChar;
            };
        }
    }
}
