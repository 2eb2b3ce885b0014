// Stand-in for WPF's PresentationCore (not in Mono): only the members the parts call.
namespace System.Windows
{
    /// <summary>Handles a routed event.</summary>
    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);
}
