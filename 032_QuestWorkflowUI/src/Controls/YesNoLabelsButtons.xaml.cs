/*
 * Yes/no panel used for Warning notifications below Error severity and for types without a
 * dedicated panel. It only maps its XAML controls to the base class.
 */
using System.Windows;
using System.Windows.Controls;

namespace Quest.WorkflowUI.Controls
{
	/// <summary>
	/// Interaction logic for YesNoLabelsButtons.xaml
	/// </summary>
	public partial class YesNoLabelsButtons : YesNoButtonsBase
	{
		protected override Button ButAccept
		{
			get { return btAccept; }
		}

		protected override TextBlock TxtMoreDetails
		{
			get { return txMoreDetails; }
		}

		protected override Button ButCancel
		{
			get { return btCancel; }
		}

		#region Constructors

		public YesNoLabelsButtons()
		{
			InitializeComponent();
		}

		#endregion
		
	}
}
