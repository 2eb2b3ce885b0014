// Stand-in for DevExpress (not served): radio-style check editors (CheckStyle Radio) the Oracle connection panel (001) uses.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public partial class CheckEdit
    {
        private bool radioGroupHooked;

        private bool IsRadio
        {
            get { return Properties.CheckStyle == CheckStyles.Radio && Properties.RadioGroupIndex >= 0; }
        }

        /// <summary>Editors of one RadioGroupIndex under the same parent act as one radio group.</summary>
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (radioGroupHooked)
                return;
            radioGroupHooked = true;
            CheckedChanged += (s, a) =>
            {
                if (!Checked || !IsRadio || Parent == null)
                    return;
                foreach (Control c in Parent.Controls)
                {
                    CheckEdit other = c as CheckEdit;
                    if (other != null && other != this && other.IsRadio && other.Properties.RadioGroupIndex == Properties.RadioGroupIndex)
                        other.Checked = false;
                }
            };
        }

        /// <summary>Clicking a checked radio leaves it checked.</summary>
        protected override void OnClick(EventArgs e)
        {
            bool keep = IsRadio && Checked && AutoCheck;
            if (keep)
                AutoCheck = false;
            base.OnClick(e);
            if (keep)
                AutoCheck = true;
        }
    }
}
