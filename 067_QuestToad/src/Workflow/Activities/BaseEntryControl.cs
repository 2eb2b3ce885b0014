using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using DevExpress.XtraEditors;

namespace Quest.Toad.Workflow.Activities
{
	/// <summary>
	/// The base of the panels that edit the selected activity: it holds the activity, writes
	/// edited values back through its property descriptors (so the designer hears the change)
	/// and shows validation errors beside the editors.
	/// </summary>
	public class BaseEntryControl : XtraUserControl
	{
		protected ErrorProvider errorProvider = new ErrorProvider();
		protected DevExpress.Utils.ToolTipController toolTipController = new DevExpress.Utils.ToolTipController();
		private Activity currentActivity;

		public BaseEntryControl()
		{
			errorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
		}

		/// <summary>Raised after a value was written to the activity.</summary>
		public event EventHandler ActivityChanged;

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Activity CurrentActivity
		{
			get { return currentActivity; }
			set
			{
				currentActivity = value;
				if (value != null)
				{
					LoadActivityValues();
				}
			}
		}

		/// <summary>Fills the controls from the activity.</summary>
		public virtual void LoadActivityValues()
		{
		}

		/// <summary>Shows the errors of the activity beside its editors.</summary>
		public virtual void UpdateValidationErrors(ValidationErrorCollection errors)
		{
		}

		protected PropertyDescriptor GetPropertyDescriptor(string propertyName)
		{
			return currentActivity == null ? null : TypeDescriptor.GetProperties(currentActivity)[propertyName];
		}

		/// <summary>
		/// Writes the value through the descriptor, telling the designer's change service when the
		/// activity is sited on a design surface.
		/// </summary>
		protected void UpdateActivity(PropertyDescriptor descriptor, object value)
		{
			if (descriptor == null || currentActivity == null)
			{
				return;
			}
			object oldValue = descriptor.GetValue(currentActivity);
			IComponentChangeService changeService = currentActivity.Site != null
				? currentActivity.Site.GetService(typeof(IComponentChangeService)) as IComponentChangeService
				: null;
			if (changeService != null)
			{
				changeService.OnComponentChanging(currentActivity, descriptor);
			}
			descriptor.SetValue(currentActivity, value);
			if (changeService != null)
			{
				changeService.OnComponentChanged(currentActivity, descriptor, oldValue, value);
			}
			EventHandler handler = ActivityChanged;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		/// <summary>True when the editor's text differs from the activity's value.</summary>
		protected bool UpdateTextEditControl(Control edit, string activityValue)
		{
			return !string.Equals(edit.Text ?? string.Empty, activityValue ?? string.Empty, StringComparison.Ordinal);
		}

		protected void SetControlErrors(List<string> errors, Control control)
		{
			errorProvider.SetError(control, errors == null || errors.Count == 0 ? string.Empty : string.Join(Environment.NewLine, errors.ToArray()));
		}
	}
}
