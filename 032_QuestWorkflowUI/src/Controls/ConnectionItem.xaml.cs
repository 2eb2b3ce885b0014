/*
 * Displays one connection. A ConnectionInfo dependency property feeds read-only image, overlay,
 * name, disabled and tooltip properties, which are recomputed on each read. Its change callback
 * raises PropertyChanged for every one of them so that bindings to these derived values refresh.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Quest.Toad.Util;
using Image = System.Drawing.Image;

namespace Quest.WorkflowUI.Controls
{
    /// <summary>
    /// Interaction logic for ConnectionItem.xaml
    /// </summary>
    public partial class ConnectionItem : UserControl, INotifyPropertyChanged
    {
        #region Constructors

        public ConnectionItem()
        {
            InitializeComponent();
        }

        #endregion

        #region ConnectionInfo

        /// <summary>
        /// The change callback is the only path from a new ConnectionInfo value to the derived
        /// properties, since they store nothing of their own.
        /// </summary>
        public static readonly DependencyProperty ConnectionInfoProperty =
            DependencyProperty.Register("ConnectionInfo", typeof(Common.ConnectionInfo), typeof(ConnectionItem),
                new PropertyMetadata(ConnectionInfoPropertyChanged));

        public Common.ConnectionInfo ConnectionInfo
        {
            get { return (Common.ConnectionInfo)GetValue(ConnectionInfoProperty); }
            set { SetValue(ConnectionInfoProperty, value); }
        }

        public Image ConnectionImage
        {
            get
            {
                if (ConnectionInfo == null) return null;
                return Global.ImageList.Images[ConnectionInfo.ImageIndex];
            }
        }

        /// <summary>
        /// An overlay image is returned only when a connection is set and disabled; otherwise the
        /// result is null.
        /// </summary>
        public Image ConnectionImageModifier
        {
            get
            {
                if (ConnectionInfo == null) return null;
                if (!ConnectionInfo.Disabled) return null;
                return Global.ImageList.Images[355];
            }
        }

        public string ConnectionName
        {
            get
            {
                if (ConnectionInfo == null) return null;
                return ConnectionInfo.Name;
            }
        }
        /// <summary>
        /// With ConnectionInfo null this reports true, so ConnectionToolTip still returns text,
        /// with an empty name, because String.Format writes null as empty.
        /// </summary>
        public bool ConnectionDisabled
        {
            get
            {
                if (ConnectionInfo == null) return true;
                return ConnectionInfo.Disabled;
            }
        }
        public string ConnectionToolTip
        {
            get
            {
                // A working connection gets a null tooltip.
                if (!ConnectionDisabled) return null;
                return string.Format("Connection {0} is not available.{1}Select a working connection for this workflow.", ConnectionName, System.Environment.NewLine);
            }
        }

        #endregion

        /// <summary>
        /// Static entry point required by the dependency property system; it forwards the new value
        /// to the instance method.
        /// </summary>
        private static void ConnectionInfoPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ConnectionItem)d).ConnectionInfoPropertyChanged((Common.ConnectionInfo)e.NewValue);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void ConnectionInfoPropertyChanged(Common.ConnectionInfo info)
        {
            // force update to all properties bound to ConnectionInfo
            var handler = PropertyChanged;
            if (null == handler) return;
            // These five names must match the derived property names exactly, or bindings to a
            // renamed property stop refreshing.
            handler(this, new PropertyChangedEventArgs("ConnectionImage"));
            handler(this, new PropertyChangedEventArgs("ConnectionImageModifier"));
            handler(this, new PropertyChangedEventArgs("ConnectionName"));
            handler(this, new PropertyChangedEventArgs("ConnectionDisabled"));
            handler(this, new PropertyChangedEventArgs("ConnectionToolTip"));
        }
    }
}
