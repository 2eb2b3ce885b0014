/*
 * A wizard form that keeps an environment object for its steps and docks each added step to fill
 * the form. It exposes base form members through IWizardFormSC and IWizardForm, and each explicit
 * member only forwards to the inherited one. Callers store the environment with SetInstance and
 * read it back with GetInstance; the form never inspects it.
 */
using Quest.Windows.UI;
using Quest.Windows.UI.Wizard;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DorleRia.General.UI
{
	public class WizardFormSC : Quest.Windows.UI.WizardForm, IWizardFormSC
	{

		private object m_oEnvironment;

		/// <summary>
		/// Chains straight to the base constructor rather than to the mode constructor, so the
		/// KeyPreview and help-button settings below are not applied here.
		/// </summary>
		public WizardFormSC() : base(Quest.Windows.UI.WizardMode.New)
		{
		}

		public WizardFormSC(Quest.Windows.UI.WizardMode mode) : base(mode)
		{
			this.KeyPreview = true;
			this.btnHelp.Visible = false;
		}

		public object GetInstance()
		{
			return m_oEnvironment;
		}

		public void SetInstance(object oEnvironment)
		{
			m_oEnvironment = oEnvironment;
		}

		/// <summary>
		/// Docking is set before base.Add so that each step fills the form; the cast assumes every
		/// step is a Control.
		/// </summary>
		public override int Add(Quest.Windows.UI.IWizardStepControl control)
		{
			((Control)(object)control).Dock = DockStyle.Fill;
			return base.Add(control);
		}



		bool IWizardFormSC.KeyPreview
		{
			get
			{
				return base.KeyPreview;
			}
			set
			{
				base.KeyPreview = value;
			}
		}

		bool IWizardFormSC.MaximizeBox
		{
			get
			{
				return base.MaximizeBox;
			}
			set
			{
				base.MaximizeBox = value;
			}
		}

		FormBorderStyle IWizardFormSC.FormBorderStyle
		{
			get
			{
				return base.FormBorderStyle;
			}
			set
			{
				base.FormBorderStyle = value;
			}
		}

		FormStartPosition IWizardFormSC.StartPosition
		{
			get
			{
				return base.StartPosition;
			}
			set
			{
				base.StartPosition = value;
			}
		}

		Control.ControlCollection IWizardFormSC.Controls
		{
			get
			{
				return base.Controls;
			}
		}

		event EventHandler IWizardFormSC.Move
		{
			add
			{
				this.Move += value;
			}
			remove
			{
				this.Move -= value;
			}
		}

		Point IWizardFormSC.Location
		{
			get
			{
				return base.Location;
			}
			set
			{
				base.Location = value;
			}
		}

		int IWizardFormSC.Height
		{
			get
			{
				return base.Height;
			}
			set
			{
				base.Height = value;
			}
		}

		/// <summary>
		/// Forwards to Control.Invoke, which runs the delegate on the thread that owns the form.
		/// </summary>
		object IWizardFormSC.Invoke(Delegate method)
		{
			return base.Invoke(method);
		}

		#region IWizardForm Members

		Size IWizardForm.Size
		{
			get
			{
				return base.Size;
			}
			set
			{
				base.Size = value;
			}
		}

		bool IWizardForm.ControlBox
		{
			get
			{
				return base.ControlBox;
			}
			set
			{
				base.ControlBox = value;
			}
		}

		void IWizardForm.Close()
		{
			base.Close();
		}

		#endregion
	}
}
