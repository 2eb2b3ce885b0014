/*
 * Control whose ViewModel is its DataContext cast to EmailSettingDialogViewModel. Any other
 * non-null DataContext throws InvalidCastException.
 */
using System.Windows;
using System.Windows.Controls;
using Quest.WorkflowUI.ViewModels;

namespace Quest.WorkflowUI.Controls
{
	/// <summary>
	/// Interaction logic for ReportSelectControl.xaml
	/// </summary>
	public partial class ReportSelectControl : UserControl
	{
		public EmailSettingDialogViewModel ViewModel
		{
			get
			{
				return (EmailSettingDialogViewModel)this.DataContext;
			}
		}
		
		public ReportSelectControl()
		{
			InitializeComponent();
		}
	}
}
