/*
 * Yes/No dialog confirming the removal of a component, with an optional second line for a further
 * product. The caller reads IsUninstallComponent after the window closes. It stays false unless
 * Yes is clicked, so closing the window by other means counts as No.
 */
using ToadBIInstaller.Control;
using System.Windows;
using System.Windows.Controls;

namespace ToadBIInstaller
{
    /// <summary>
    /// Interaction logic for UninstallComponentConfirmWindow.xaml
    /// </summary>
    public partial class UninstallComponentConfirmWindow : Window
    {
        public bool IsUninstallComponent { get; private set; }

        /// <summary>
        /// The name and version setters both rebuild the same label from both backing fields, so
        /// they can be set in either order. Until both are set, the missing one shows as empty, for
        /// example "● Name ()".
        /// </summary>
        public string uninstall_product_name
        {
            get { return _uninstall_product_name; }
            set
            {
                _uninstall_product_name = value;
                this.lable_product_uninstall.Content = "● " + uninstall_product_name + " (" + uninstall_product_version + ")";
            }
        }

        public string uninstall_product_version
        {
            get { return _uninstall_product_version; }
            set
            {
                _uninstall_product_version = value;
                this.lable_product_uninstall.Content = "● " + uninstall_product_name + " (" + uninstall_product_version + ")";
            }
        }

        public string uninstall_product_name_tdp
        {
            get { return _uninstall_product_name_tdp; }
            set
            {
                _uninstall_product_name_tdp = value;
                this.lable_product_uninstall_tdp.Content = "● " + uninstall_product_name_tdp + " (" + uninstall_product_version_tdp + ")";
            }
        }

        /// <summary>
        /// Only setting this version makes the second label visible. Setting just its name updates
        /// the text but leaves the visibility unchanged.
        /// </summary>
        public string uninstall_product_version_tdp
        {
            get { return _uninstall_product_version_tdp; }
            set
            {
                _uninstall_product_version_tdp = value;
                this.lable_product_uninstall_tdp.Content = "● " + uninstall_product_name_tdp + " (" + uninstall_product_version_tdp + ")";
                this.lable_product_uninstall_tdp.Visibility = Visibility.Visible;
            }
        }

        private string _uninstall_product_name = string.Empty;
        private string _uninstall_product_version = string.Empty;
        private string _uninstall_product_name_tdp = string.Empty;
        private string _uninstall_product_version_tdp = string.Empty;

        public UninstallComponentConfirmWindow()
        {
            InitializeComponent();

            this.Title = InstallerType.GetInstallerWindowTitle();
            this.btn_Yes.Click += new System.Windows.RoutedEventHandler(btn_Yes_Click);
            this.btn_No.Click += new System.Windows.RoutedEventHandler(btn_No_Click);
            this.image_warning.Source = new ImageLoader().GetImageSource("ToadBIInstaller.image.warning64.png");
        }

        private void btn_No_Click(object sender, RoutedEventArgs e)
        {
            this.IsUninstallComponent = false;
            this.Close();
        }

        void btn_Yes_Click(object sender, RoutedEventArgs e)
        {
            this.IsUninstallComponent = true;
            this.Close();
        }
    }
}
