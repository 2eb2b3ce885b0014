using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ToadBIInstaller.Control
{
    /// <summary>
    /// The clickable option text of a product row on the main window ("Install", "Upgrade",
    /// "Remove"). A left click raises Click; a disabled block raises nothing.
    /// </summary>
    public class OptionTextBlock : TextBlock
    {
        public static readonly RoutedEvent ClickEvent = EventManager.RegisterRoutedEvent(
            "Click", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(OptionTextBlock));

        public event RoutedEventHandler Click
        {
            add { AddHandler(ClickEvent, value); }
            remove { RemoveHandler(ClickEvent, value); }
        }

        public OptionTextBlock()
        {
            this.Cursor = Cursors.Hand;
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            if (this.IsEnabled)
            {
                RaiseEvent(new RoutedEventArgs(ClickEvent, this));
            }
        }
    }
}
