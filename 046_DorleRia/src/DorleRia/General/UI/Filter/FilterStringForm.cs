using System.Windows.Forms;

namespace DorleRia.General.UI.Filter
{
	/// <summary>
	/// Dialog for entering a filter string.
	/// </summary>
	public partial class FilterStringForm : Form
	{
        private System.Windows.Forms.TextBox txtFilterString;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private System.Windows.Forms.CheckBox chkToUpperCase;
        private System.Windows.Forms.ToolTip toolTip1;

		/// <summary>
		/// Returns the text as typed; upper-casing is left to the caller via ToUpperCase.
		/// </summary>
		public string FilterString
		{
			get{return txtFilterString.Text;}
			set{txtFilterString.Text = value;}
		}

		/// <summary>
		/// Determines whether the filter string should be converted to upper case.
		/// </summary>
		public bool ToUpperCase
		{
			get{return chkToUpperCase.Checked;}
		}

		#region Constructor

		public FilterStringForm()
		{
			InitializeComponent();
		}

		#endregion

		#region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		#endregion
	}
}
