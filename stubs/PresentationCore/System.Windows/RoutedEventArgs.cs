// Stand-in for WPF's PresentationCore (not in Mono): only the members the parts call.
using System;

namespace System.Windows
{
    /// <summary>The arguments of a routed event (here only its source; there is no WPF element tree).</summary>
    public class RoutedEventArgs : EventArgs
    {
        public RoutedEventArgs() { }

        public RoutedEventArgs(object source) { Source = source; }

        public object Source { get; set; }
    }
}
