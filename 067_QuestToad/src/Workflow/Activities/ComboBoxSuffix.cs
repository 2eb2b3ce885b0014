/*
 * A drop-down for choosing the suffix added to output file names. It offers a blank entry and
 * three date/time patterns, and typed text is also accepted. Setting Activity loads that
 * activity's Suffix property into the box without raising SuffixChanged. Later edits, including
 * setting Suffix, raise the event.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Workflow.ComponentModel;

namespace Quest.Toad.Workflow.Activities
{
	/// <summary>
	/// Picks the suffix added to an output file name to make it unique (for example a date).
	/// </summary>
	public class ComboBoxSuffix : UserControl
	{
		private readonly ComboBox comboBox = new ComboBox();
		private Activity activity;
		private bool loading;

		public ComboBoxSuffix()
		{
			comboBox.Dock = DockStyle.Fill;
			// The empty first item means no suffix.
			comboBox.Items.AddRange(new object[] { string.Empty, "_yyyyMMdd", "_yyyyMMdd_HHmmss", "_HHmmss" });
			comboBox.TextChanged += comboBox_TextChanged;
			Controls.Add(comboBox);
		}

		public event EventHandler SuffixChanged;

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Activity Activity
		{
			get { return activity; }
			set
			{
				activity = value;
				// The property is looked up by the name "Suffix", so any activity type with that
				// property works. When the activity is null or has no such property, the box is
				// cleared.
				PropertyDescriptor pd = value == null ? null : TypeDescriptor.GetProperties(value)["Suffix"];
				// Stops comboBox_TextChanged from reporting the load as a user change.
				loading = true;
				// The ?? applies to the value read, so a null Suffix is shown as an empty box.
				comboBox.Text = pd == null ? string.Empty : (string)pd.GetValue(value) ?? string.Empty;
				loading = false;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Suffix
		{
			get { return comboBox.Text; }
			set { comboBox.Text = value; }
		}

		private void comboBox_TextChanged(object sender, EventArgs e)
		{
			// Not raised during a load, or when nothing is subscribed.
			if (!loading && SuffixChanged != null)
			{
				SuffixChanged(this, EventArgs.Empty);
			}
		}
	}
}
