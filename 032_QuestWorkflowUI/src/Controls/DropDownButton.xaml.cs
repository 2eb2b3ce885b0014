using System.Windows;
using System.Windows.Controls;

namespace Quest.WorkflowUI.Controls
{
    /// <summary>
    /// Interaction logic for DropDownButton.xaml
    /// </summary>
    public partial class DropDownButton : Button
    {
        /// <summary>
        /// Button whose look is defined in its XAML. There is no code-behind logic.
        /// </summary>
        public DropDownButton()
        {
            InitializeComponent();
        }
    }
}
