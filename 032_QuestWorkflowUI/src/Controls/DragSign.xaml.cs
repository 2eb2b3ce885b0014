using System.Windows;
using System.Windows.Controls;

namespace Quest.WorkflowUI.Controls
{
    /// <summary>
    /// Interaction logic for DragSign.xaml
    /// </summary>
    public partial class DragSign : UserControl
    {
        /// <summary>
        /// Marker shown next to a step to indicate that it can be dragged.
        /// </summary>
        public DragSign()
        {
            InitializeComponent();
        }
    }
}
