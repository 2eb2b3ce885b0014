using System;
using System.ComponentModel;
using System.Data;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Workflow.ComponentModel;
using DevExpress.XtraEditors;
using System.Windows.Forms.Design;
using System.IO;
using Quest.Toad.Properties;
using Quest.Toad.Workflow.UI;
using Quest.Toad.Workflow.Activities.Database;
using Quest.Toad.Util;
using Quest.Toad.ProjectManager;
using Quest.Toad.Automation;
using System.Diagnostics;
using Quest.Toad.DimensionalModelling;
using Quest.Toad.Settings;
using Quest.Toad.ADSNet.Server;

namespace Quest.Toad.Workflow.Activities
{
	/// <summary>
	/// Custom editor for embedding the linked .sql script of an activity or unlinking it.
	/// </summary>
	public sealed class LinkSQLFileEditor : UITypeEditor
	{

		/// <summary>
		/// Kept in fields so the click handler and updateProps can reach the service and activity
		/// from the current edit.
		/// </summary>
		IWindowsFormsEditorService service;
		Activity currentActivity;

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		/// <summary>
		/// Only null or bool values are edited. The drop-down offers "True" (embed the script) or
		/// "False" (unlink it).
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			string path = string.Empty;
			if (value == null || value.GetType() == typeof(bool))
			{

			    this.service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
				currentActivity = context.Instance as Activity;

				if (this.service != null)
				{
					var fileListControl = new ListBoxControl();
					fileListControl.MouseClick += new MouseEventHandler(fileListControl_MouseClick);
					fileListControl.Items.Add("True");
					fileListControl.Items.Add("False");
                    // No item is selected at first, so closing the drop-down without a click
                    // leaves the value and the link as they were.
                    fileListControl.SelectedIndex = -1;
					this.service.DropDownControl(fileListControl);
					if (fileListControl.SelectedIndex < 0)
						return value;
					// The returned value becomes the string "True" or "False" even though the
					// incoming value was a bool or null.
					value = fileListControl.Text;
                    updateProps((string)value);
				}
			}

			return value;
		}

        /// <summary>
        /// Works through property descriptors named "SqlScript" (the linked file path) and
        /// "SqlScriptEmbed" (the embedded text). It assumes the activity has both of them.
        /// </summary>
        private void updateProps(string value)
        {
            PropertyDescriptor prop;
            PropertyDescriptorCollection propsCol = TypeDescriptor.GetProperties(currentActivity);
            prop = propsCol.Find("SqlScript", false);
            string originalAutoSQLFullName = (string)prop.GetValue(currentActivity);
          
            PropertyDescriptor linkProp;
            PropertyDescriptorCollection linkPropsCol = TypeDescriptor.GetProperties(currentActivity);
            linkProp = linkPropsCol.Find("SqlScriptEmbed", false);

            // Any value other than "True" takes the unlink branch and clears the path.
            if (value.Equals("True"))
            {
                // If the linked file is missing, the embedded text is set to empty rather than
                // left unchanged.
                if (!string.IsNullOrEmpty(originalAutoSQLFullName) && File.Exists(originalAutoSQLFullName))
                {
                    // Passing true lets StreamReader detect the encoding from a byte-order mark.
                    using (var origStream = new StreamReader(originalAutoSQLFullName, true))
                    {
                        linkProp.SetValue(currentActivity, origStream.ReadToEnd());
                    }
                }
                else
                {
                    linkProp.SetValue(currentActivity, string.Empty);
                }
            }
            else // just set the sqlFile path to nothing
            {
                prop.SetValue(currentActivity, string.Empty);
            }

            // Validate the file and update GUI with changes
            AutomationForm.RefreshPropertyGrid(currentActivity);
            AutomationForm.ValidateCurrentActivity(true);
            AutomationForm.FileIsModified = true;

        }

		// Listbox event handler 
		private void fileListControl_MouseClick(object sender, MouseEventArgs e)
		{
			if (this.service != null)
				this.service.CloseDropDown();

		}
	}
}
