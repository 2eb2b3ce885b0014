/*
 * Yes/no panel chosen for Warning notifications of Error severity. It only binds its own XAML
 * buttons and details text to the base class's abstract properties.
 */
using System.Windows.Controls;

namespace Quest.WorkflowUI.Controls
{
	/// <summary>
	/// Interaction logic for YesNoImagesButtons.xaml
	/// </summary>
	public partial class YesNoImagesButtons : YesNoButtonsBase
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

		public YesNoImagesButtons()
		{
			InitializeComponent();
		}

		#endregion
	}
}
