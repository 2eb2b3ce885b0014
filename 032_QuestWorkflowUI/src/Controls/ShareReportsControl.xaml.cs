/*
 * Code-behind for a user control whose constructor only loads its XAML-defined content; it holds
 * no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace Quest.WorkflowUI.Controls
{
    /// <summary>
    /// Interaction logic for ShareReportsControl.xaml
    /// </summary>
    public partial class ShareReportsControl : UserControl
    {
        public ShareReportsControl()
        {
            InitializeComponent();
        }
    }
}
