/*
 * Holds the display state for a product-selection screen and drives two uninstall progress
 * windows. ReminderViewModel keeps one set of strings and images per product and raises
 * INotifyPropertyChanged on every write. Several of its setters also write a second, derived
 * property, so one assignment can refresh two or three bindings. The two windows turn a package id
 * into a product name, read that product's installed version from a label on the MainWindow passed
 * to their constructor, and write their title and message labels. RemoveRALLEREXProgressWindow
 * maps each product's percentage onto its own band of one 0-300 bar, and package_id has to be set
 * there before progress is reported, because the bar offset is chosen from the current id.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ToadBIInstaller;
using System.ComponentModel;

namespace ToadBIInstaller
{
    /// <summary>
    /// Every setter stores the value and raises PropertyChanged even when the new value equals the
    /// old one, so a binding refreshes on each write. Strings start empty and images start null.
    /// Derived text is pushed from the source setters rather than computed in getters: the version,
    /// installed-version and tdp option setters write other properties, which raise their own
    /// notifications after the source's.
    /// </summary>
    class ReminderViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the event only when at least one handler is attached, so writes made before any
        /// binding exists go unnoticed. The name passed must match the property name exactly, case
        /// included, or bound controls will not refresh.
        /// </summary>
        public void OnPropertyChanged(string PropertyName)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(PropertyName));
        }

        string _rallerex_option_text = string.Empty;
        /// <summary>
        /// The option text setters for most products only store and notify; tdp_option_text is the
        /// one that also feeds another property.
        /// </summary>
        public string rallerex_option_text
        {
            get { return _rallerex_option_text; }
            set { _rallerex_option_text = value; OnPropertyChanged("rallerex_option_text"); }
        }

        string _rallerex_version_text = string.Empty;
        public string rallerex_version_text
        {
            get { return _rallerex_version_text; }
            // Setting the version also rewrites rallerex_v_version_text with a leading v, so 4.3
            // becomes v4.3. The plain version's notification is raised first, then the prefixed
            // one's. Every product's version setter below follows the same pattern.
            set { _rallerex_version_text = value; OnPropertyChanged("rallerex_version_text"); rallerex_v_version_text = ("v" + _rallerex_version_text); }
        }

        string _ticac_option_text = string.Empty;
        public string ticac_option_text
        {
            get { return _ticac_option_text; }
            set { _ticac_option_text = value; OnPropertyChanged("ticac_option_text"); }
        }

        string _ticac_version_text = string.Empty;
        public string ticac_version_text
        {
            get { return _ticac_version_text; }
            set { _ticac_version_text = value; OnPropertyChanged("ticac_version_text"); ticac_v_version_text = ("v" + _ticac_version_text); }
        }

        string _tdp_option_text = string.Empty;
        public string tdp_option_text
        {
            get { return _tdp_option_text; }
            // Besides notifying for itself, this forwards the raw option text to
            // InstallToadDataPointServerAutomationAndOdbcDrivers, which builds the longer sentence
            // from it, so writing tdp_option_text keeps that sentence in step.
            set { _tdp_option_text = value; OnPropertyChanged("tdp_option_text"); InstallToadDataPointServerAutomationAndOdbcDrivers = _tdp_option_text; }
        }

        string _tdp_version_text = string.Empty;
        public string tdp_version_text
        {
            get { return _tdp_version_text; }
            set { _tdp_version_text = value; OnPropertyChanged("tdp_version_text"); tdp_v_version_text = ("v" + _tdp_version_text); }
        }

        string _decision_point_option_text = string.Empty;
        public string decision_point_option_text
        {
            get { return _decision_point_option_text; }
            set { _decision_point_option_text = value; OnPropertyChanged("decision_point_option_text"); }
        }

        string _decision_point_version_text = string.Empty;
        public string decision_point_version_text
        {
            get { return _decision_point_version_text; }
            set { _decision_point_version_text = value; OnPropertyChanged("decision_point_version_text"); decision_point_v_version_text = ("v" + _decision_point_version_text); }
        }

        string _iis_option_text = string.Empty;
        public string iis_option_text
        {
            get { return _iis_option_text; }
            set { _iis_option_text = value; OnPropertyChanged("iis_option_text"); }
        }

        string _iis_version_text = string.Empty;
        public string iis_version_text
        {
            get { return _iis_version_text; }
            set { _iis_version_text = value; OnPropertyChanged("iis_version_text"); iis_v_version_text = ("v" + _iis_version_text); }
        }

        string _webserver_option_text = string.Empty;
        public string webserver_option_text
        {
            get { return _webserver_option_text; }
            set { _webserver_option_text = value; OnPropertyChanged("webserver_option_text"); }
        }

        string _webserver_version_text = string.Empty;
        public string webserver_version_text
        {
            get { return _webserver_version_text; }
            set { _webserver_version_text = value; OnPropertyChanged("webserver_version_text"); webserver_v_version_text = ("v" + _webserver_version_text); }
        }

        string _toadfororacle_option_text = string.Empty;
        public string toadfororacle_option_text
        {
            get { return _toadfororacle_option_text; }
            set { _toadfororacle_option_text = value; OnPropertyChanged("toadfororacle_option_text"); }
        }

        string _toadfororacle_version_text = string.Empty;
        public string toadfororacle_version_text
        {
            get { return _toadfororacle_version_text; }
            set { _toadfororacle_version_text = value; OnPropertyChanged("toadfororacle_version_text"); toadfororacle_v_version_text = ("v" + _toadfororacle_version_text); }
        }

        string _rallerex_installed_version_text = string.Empty;
        public string rallerex_installed_version_text
        {
            get { return _rallerex_installed_version_text; }
            set
            {
                _rallerex_installed_version_text = value; OnPropertyChanged("rallerex_installed_version_text");
                // A non-empty installed version such as 4.3 yields Version 4.3 installed in
                // rallerex_version_xxxx_installed_text, and an empty one clears it so no stale
                // line stays on screen. The test is against string.Empty only, so a null value
                // takes the first branch and yields the text with nothing between Version and
                // installed.
                if (_rallerex_installed_version_text != string.Empty) rallerex_version_xxxx_installed_text = ("Version " + _rallerex_installed_version_text + " installed");
                else rallerex_version_xxxx_installed_text = string.Empty;
            }
        }

        string _ticac_installed_version_text = string.Empty;
        public string ticac_installed_version_text
        {
            get { return _ticac_installed_version_text; }
            set
            {
                _ticac_installed_version_text = value; OnPropertyChanged("ticac_installed_version_text");
                if (_ticac_installed_version_text != string.Empty) ticac_version_xxxx_installed_text = ("Version " + _ticac_installed_version_text + " installed");
                else ticac_version_xxxx_installed_text = string.Empty;
            }
        }

        string _tdp_installed_version_text = string.Empty;
        public string tdp_installed_version_text
        {
            get { return _tdp_installed_version_text; }
            set
            {
                _tdp_installed_version_text = value; OnPropertyChanged("tdp_installed_version_text");
                if (_tdp_installed_version_text != string.Empty) tdp_version_xxxx_installed_text = ("Version " + _tdp_installed_version_text + " installed");
                else tdp_version_xxxx_installed_text = string.Empty;
            }
        }

        string _decision_point_installed_version_text = string.Empty;
        public string decision_point_installed_version_text
        {
            get { return _decision_point_installed_version_text; }
            set
            {
                _decision_point_installed_version_text = value; OnPropertyChanged("decision_point_installed_version_text");
                if (_decision_point_installed_version_text != string.Empty) decision_point_version_xxxx_installed_text = ("Version " + _decision_point_installed_version_text + " installed");
                else decision_point_version_xxxx_installed_text = string.Empty;
            }
        }

        string _iis_installed_version_text = string.Empty;
        public string iis_installed_version_text
        {
            get { return _iis_installed_version_text; }
            set
            {
                _iis_installed_version_text = value; OnPropertyChanged("iis_installed_version_text");
                if (_iis_installed_version_text != string.Empty) iis_version_xxxx_installed_text = ("Version " + _iis_installed_version_text + " installed");
                else iis_version_xxxx_installed_text = string.Empty;
            }
        }

        string _webserver_installed_version_text = string.Empty;
        public string webserver_installed_version_text
        {
            get { return _webserver_installed_version_text; }
            set
            {
                _webserver_installed_version_text = value; OnPropertyChanged("webserver_installed_version_text");
                if (_webserver_installed_version_text != string.Empty) webserver_version_xxxx_installed_text = ("Version " + _webserver_installed_version_text + " installed");
                else webserver_version_xxxx_installed_text = string.Empty;
            }
        }

        string _toadfororacle_installed_version_text = string.Empty;
        public string toadfororacle_installed_version_text
        {
            get { return _toadfororacle_installed_version_text; }
            set
            {
                _toadfororacle_installed_version_text = value; OnPropertyChanged("toadfororacle_installed_version_text");
                // Toad For Oracle follows the same empty-or-text rule as the other installed
                // versions, writing only toadfororacle_version_xxxx_installed_text.
                if (_toadfororacle_installed_version_text != string.Empty) toadfororacle_version_xxxx_installed_text = ("Version " + _toadfororacle_installed_version_text + " installed");
                else toadfororacle_version_xxxx_installed_text = string.Empty;
            }
        }

        string _rallerex_new_old_state_text = string.Empty;
        /// <summary>
        /// The new/old state text for each product is a plain stored value; nothing in this class
        /// derives it from another property or reads it back.
        /// </summary>
        public string rallerex_new_old_state_text
        {
            get { return _rallerex_new_old_state_text; }
            set { _rallerex_new_old_state_text = value; OnPropertyChanged("rallerex_new_old_state_text"); }
        }

        string _ticac_new_old_state_text = string.Empty;
        public string ticac_new_old_state_text
        {
            get { return _ticac_new_old_state_text; }
            set { _ticac_new_old_state_text = value; OnPropertyChanged("ticac_new_old_state_text"); }
        }

        string _tdp_new_old_state_text = string.Empty;
        public string tdp_new_old_state_text
        {
            get { return _tdp_new_old_state_text; }
            set { _tdp_new_old_state_text = value; OnPropertyChanged("tdp_new_old_state_text"); }
        }

        string _decision_point_new_old_state_text = string.Empty;
        public string decision_point_new_old_state_text
        {
            get { return _decision_point_new_old_state_text; }
            set { _decision_point_new_old_state_text = value; OnPropertyChanged("decision_point_new_old_state_text"); }
        }

        string _iis_new_old_state_text = string.Empty;
        public string iis_new_old_state_text
        {
            get { return _iis_new_old_state_text; }
            set { _iis_new_old_state_text = value; OnPropertyChanged("iis_new_old_state_text"); }
        }

        string _webserver_new_old_state_text = string.Empty;
        public string webserver_new_old_state_text
        {
            get { return _webserver_new_old_state_text; }
            set { _webserver_new_old_state_text = value; OnPropertyChanged("webserver_new_old_state_text"); }
        }

        string _toadfororacle_new_old_state_text = string.Empty;
        public string toadfororacle_new_old_state_text
        {
            get { return _toadfororacle_new_old_state_text; }
            set { _toadfororacle_new_old_state_text = value; OnPropertyChanged("toadfororacle_new_old_state_text"); }
        }

        string _rallerex_version_xxxx_installed_text = string.Empty;
        /// <summary>
        /// The version_xxxx_installed properties are normally written by the matching
        /// installed-version setters, so a direct write here lasts only until that installed
        /// version is set again.
        /// </summary>
        public string rallerex_version_xxxx_installed_text
        {
            get { return _rallerex_version_xxxx_installed_text; }
            set { _rallerex_version_xxxx_installed_text = value; OnPropertyChanged("rallerex_version_xxxx_installed_text"); }
        }

        string _ticac_version_xxxx_installed_text = string.Empty;
        public string ticac_version_xxxx_installed_text
        {
            get { return _ticac_version_xxxx_installed_text; }
            set { _ticac_version_xxxx_installed_text = value; OnPropertyChanged("ticac_version_xxxx_installed_text"); }
        }

        string _tdp_version_xxxx_installed_text = string.Empty;
        public string tdp_version_xxxx_installed_text
        {
            get { return _tdp_version_xxxx_installed_text; }
            set { _tdp_version_xxxx_installed_text = value; OnPropertyChanged("tdp_version_xxxx_installed_text"); }
        }

        string _decision_point_version_xxxx_installed_text = string.Empty;
        public string decision_point_version_xxxx_installed_text
        {
            get { return _decision_point_version_xxxx_installed_text; }
            set { _decision_point_version_xxxx_installed_text = value; OnPropertyChanged("decision_point_version_xxxx_installed_text"); }
        }

        string _iis_version_xxxx_installed_text = string.Empty;
        public string iis_version_xxxx_installed_text
        {
            get { return _iis_version_xxxx_installed_text; }
            set { _iis_version_xxxx_installed_text = value; OnPropertyChanged("iis_version_xxxx_installed_text"); }
        }

        string _webserver_version_xxxx_installed_text = string.Empty;
        public string webserver_version_xxxx_installed_text
        {
            get { return _webserver_version_xxxx_installed_text; }
            set { _webserver_version_xxxx_installed_text = value; OnPropertyChanged("webserver_version_xxxx_installed_text"); }
        }

        string _toadfororacle_version_xxxx_installed_text = string.Empty;
        public string toadfororacle_version_xxxx_installed_text
        {
            get { return _toadfororacle_version_xxxx_installed_text; }
            set { _toadfororacle_version_xxxx_installed_text = value; OnPropertyChanged("toadfororacle_version_xxxx_installed_text"); }
        }

        string _rallerex_v_version_text = string.Empty;
        /// <summary>
        /// Likewise the v-prefixed versions are overwritten each time the matching plain version is
        /// set.
        /// </summary>
        public string rallerex_v_version_text
        {
            get { return _rallerex_v_version_text; }
            set { _rallerex_v_version_text = value; OnPropertyChanged("rallerex_v_version_text"); }
        }

        string _ticac_v_version_text = string.Empty;
        public string ticac_v_version_text
        {
            get { return _ticac_v_version_text; }
            set { _ticac_v_version_text = value; OnPropertyChanged("ticac_v_version_text"); }
        }

        string _tdp_v_version_text = string.Empty;
        public string tdp_v_version_text
        {
            get { return _tdp_v_version_text; }
            set { _tdp_v_version_text = value; OnPropertyChanged("tdp_v_version_text"); }
        }


        string _decision_point_v_version_text = string.Empty;
        public string decision_point_v_version_text
        {
            get { return _decision_point_v_version_text; }
            set { _decision_point_v_version_text = value; OnPropertyChanged("decision_point_v_version_text"); }
        }

        string _iis_v_version_text = string.Empty;
        public string iis_v_version_text
        {
            get { return _iis_v_version_text; }
            set { _iis_v_version_text = value; OnPropertyChanged("iis_v_version_text"); }
        }

        string _webserver_v_version_text = string.Empty;
        public string webserver_v_version_text
        {
            get { return _webserver_v_version_text; }
            set { _webserver_v_version_text = value; OnPropertyChanged("webserver_v_version_text"); }
        }


        string _toadfororacle_v_version_text = string.Empty;
        public string toadfororacle_v_version_text
        {
            get { return _toadfororacle_v_version_text; }
            set { _toadfororacle_v_version_text = value; OnPropertyChanged("toadfororacle_v_version_text"); }
        }


        System.Windows.Media.ImageSource _rallerex_option_image;
        /// <summary>
        /// Images have no default, so a binding sees null until a caller assigns one.
        /// </summary>
        public System.Windows.Media.ImageSource rallerex_option_image
        {
            get { return _rallerex_option_image; }
            set { _rallerex_option_image = value; OnPropertyChanged("rallerex_option_image"); }
        }

        System.Windows.Media.ImageSource _ticac_option_image;
        public System.Windows.Media.ImageSource ticac_option_image
        {
            get { return _ticac_option_image; }
            set { _ticac_option_image = value; OnPropertyChanged("ticac_option_image"); }
        }

        System.Windows.Media.ImageSource _tdp_option_image;
        public System.Windows.Media.ImageSource tdp_option_image
        {
            get { return _tdp_option_image; }
            set { _tdp_option_image = value; OnPropertyChanged("tdp_option_image"); }
        }

        System.Windows.Media.ImageSource _decision_point_option_image;
        public System.Windows.Media.ImageSource decision_point_option_image
        {
            get { return _decision_point_option_image; }
            set { _decision_point_option_image = value; OnPropertyChanged("decision_point_option_image"); }
        }

        System.Windows.Media.ImageSource _iis_option_image;
        public System.Windows.Media.ImageSource iis_option_image
        {
            get { return _iis_option_image; }
            set { _iis_option_image = value; OnPropertyChanged("iis_option_image"); }
        }

        System.Windows.Media.ImageSource _webserver_option_image;
        public System.Windows.Media.ImageSource webserver_option_image
        {
            get { return _webserver_option_image; }
            set { _webserver_option_image = value; OnPropertyChanged("webserver_option_image"); }
        }

        System.Windows.Media.ImageSource _toadfororacle_option_image;
        public System.Windows.Media.ImageSource toadfororacle_option_image
        {
            get { return _toadfororacle_option_image; }
            set { _toadfororacle_option_image = value; OnPropertyChanged("toadfororacle_option_image"); }
        }

        string _InstallToadDataPointServerAutomationAndOdbcDrivers = string.Empty;
        public string InstallToadDataPointServerAutomationAndOdbcDrivers
        {
            get { return _InstallToadDataPointServerAutomationAndOdbcDrivers; }
            // When the value equals OptionTextType.None the sentence becomes empty; any other
            // value has the fixed phrase appended after a space, so an option text T yields T Toad
            // Data Point Server Automation and ODBC drivers. Notification is raised after either
            // branch.
            set { if (value == OptionTextType.None) _InstallToadDataPointServerAutomationAndOdbcDrivers = string.Empty; else _InstallToadDataPointServerAutomationAndOdbcDrivers = value + " Toad Data Point Server Automation and ODBC drivers"; OnPropertyChanged("InstallToadDataPointServerAutomationAndOdbcDrivers"); }
        }
    }

    public partial class RemoveRALLEREXProgressWindow : Window
    {
        /// <summary>
        /// Public and also set by the constructor; the package_id setter reads installed-version
        /// labels from it, so it must not be null when an id is assigned.
        /// </summary>
        public MainWindow m_main_window;

        /// <summary>
        /// These keep the last name and version chosen; an id that matches no branch leaves them as
        /// they were.
        /// </summary>
        string m_product_name = string.Empty;
        string m_product_version = string.Empty;

        string _package_id = string.Empty;
        public string package_id
        {
            get
            {
                // Returns the stored id; progress_percentage compares against this same value to
                // pick its band.
                return _package_id;
            }
            set
            {
                _package_id = value;
                // Logs the new id before any branching, so every assignment appears in the log,
                // matched or not.
                Log.WriteLog("RemoveRALLEREXProgressWindow set package_id={0}", package_id);
                // An empty id is stored and logged but changes no label.
                if (_package_id.Length > 0)
                {
                    // Only a RALLEREX id sets the title and a version. TDP and Toad For Oracle ids
                    // change only the message line, so the title keeps whatever an earlier RALLEREX id
                    // wrote.
                    if (package_id.IndexOf(PackageIdType.RALLEREX, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        m_product_name = "Toad Intelligence Central";
                        // The version comes from the main window's RALLEREX label at the moment
                        // the id is set, so that label must already hold the installed version and
                        // have non-null Content.
                        m_product_version = m_main_window.lable_rallerex_installed_version.Content.ToString();

                        // With a version label reading 4.3, the title becomes Removing Toad
                        // Intelligence Central 4.3... while the message omits the version.
                        lable_title.Content = "Removing " + m_product_name + " " + m_product_version + "...";
                        lable_message.Content = "Removing " + m_product_name + "...";
                    }
                    else if (package_id.IndexOf(PackageIdType.TDP, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        m_product_name = "Toad Data Point";
                        // Only the message changes here; m_product_version is not touched, so it
                        // still holds the RALLEREX version read earlier.
                        lable_message.Content = "Removing " + m_product_name + "...";
                    }
                    else if (package_id.IndexOf(PackageIdType.TOADFORORACLE, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        // Toad For Oracle is checked last, so an id that also starts with the
                        // RALLEREX or TDP prefix never reaches this branch.
                        m_product_name = "Toad For Oracle";
                        lable_message.Content = "Removing " + m_product_name + "...";
                    }
                }
            }
        }

        /// <summary>
        /// Stores the raw percentage for the getter; the bar receives the offset value instead.
        /// </summary>
        int _progress_percentage = 0;
        public int progress_percentage
        {
            get { return _progress_percentage; }
            set
            {
                _progress_percentage = value;
                // The id is matched by prefix at position 0, ignoring case, and must already be
                // set: with an id matching none of the three prefixes the value is stored but the
                // bar does not move. Nothing limits the sum, but the ProgressBar coerces Value
                // into its range, so 120 for Toad For Oracle shows as 300.
                if (package_id.IndexOf(PackageIdType.RALLEREX, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // Each product gets its own band of 100 on a 0-300 bar, so one bar covers RALLEREX,
                    // then TDP, then Toad For Oracle in that order. For example, 40 percent into
                    // TDP puts the bar at 140, and 40 percent into Toad For Oracle puts it at 240.
                    progressbar1.Value = value; // 0 - 100
                }

                else if (package_id.IndexOf(PackageIdType.TDP, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // A TDP value above 100 runs into the Toad For Oracle band, so 130 displays as
                    // 230.
                    progressbar1.Value = value + 100; // 100 - 200
                }
                else if (package_id.IndexOf(PackageIdType.TOADFORORACLE, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    progressbar1.Value = value + 200; // 200 - 300
                }
            }
        }

        public RemoveRALLEREXProgressWindow(MainWindow main_window)
        {
            // InitializeComponent has to run first, since progressbar1 and the title and message
            // labels are created by it.
            InitializeComponent();
            m_main_window = main_window;
            progressbar1.Value = 0;
            progressbar1.Minimum = 0;
            // 300 gives three bands of 100, one for each prefix that progress_percentage
            // recognises.
            progressbar1.Maximum = 300;
        }
    }

    public partial class RemovingProgressWindow : Window
    {
        /// <summary>
        /// Set by the constructor; every matching branch of package_id reads a version label from
        /// it.
        /// </summary>
        public MainWindow m_main_window;

        string m_product_name = string.Empty;
        string m_product_version = string.Empty;

        string _package_id = string.Empty;
        public string package_id
        {
            get
            {
                return _package_id;
            }
            set
            {
                // Unlike RemoveRALLEREXProgressWindow, this setter does not log the id.
                _package_id = value;
                if (_package_id.Length > 0)
                {
                    // The checks run in order and the first prefix that matches wins. An id that
                    // begins with both the RALLEREX and TICAC prefixes takes the RALLEREX branch, so
                    // swapping these branches changes which name is shown.
                    if (package_id.IndexOf(PackageIdType.RALLEREX, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        m_product_name = "Toad Intelligence Central";
                        // Each branch reads the installed-version label of its own product, so the
                        // six labels named here must exist on the main window with non-null
                        // Content by the time the matching id is set.
                        m_product_version = m_main_window.lable_rallerex_installed_version.Content.ToString();
                    }
                    else if (package_id.IndexOf(PackageIdType.TICAC, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        m_product_name = "Toad Intelligence Central Admin Console";
                        m_product_version = m_main_window.lable_ticac_installed_version.Content.ToString();
                    }
                    else if (package_id.IndexOf(PackageIdType.TDP, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        m_product_name = "Toad Data Point";
                        m_product_version = m_main_window.lable_tdp_installed_version.Content.ToString();
                    }
                    else if (package_id.IndexOf(PackageIdType.DECISON_POINT, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        m_product_name = "Toad Decision Point Pro";
                        m_product_version = m_main_window.lable_decision_point_installed_version.Content.ToString();
                    }
                    else if (package_id.IndexOf(PackageIdType.WEBSERVER, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        m_product_name = "Toad Intelligence Central Web Server";
                        m_product_version = m_main_window.lable_webserver_installed_version.Content.ToString();
                    }
                    else if (package_id.IndexOf(PackageIdType.TOADFORORACLE, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        // Toad For Oracle is checked last, so an id that also starts with any
                        // earlier prefix never reaches this branch.
                        m_product_name = "Toad For Oracle";
                        m_product_version = m_main_window.lable_toadfororacle_installed_version.Content.ToString();
                    }

                    // Both labels are rewritten for any non-empty id, even when no prefix matched;
                    // in that case they reuse the name and version left from the previous id. Both
                    // include the version, so a TDP label reading 5.0 gives Removing Toad Data
                    // Point 5.0... on each line.
                    lable_title.Content = "Removing " + m_product_name + " " + m_product_version + "...";
                    lable_message.Content = "Removing " + m_product_name + " " + m_product_version + "...";
                }
            }
        }

        int _progress_percentage = 0;
        public int progress_percentage
        {
            get { return _progress_percentage; }
            set
            {
                // The value goes straight to the bar with no offset; values outside 0-100 are
                // coerced by the ProgressBar to the nearer end.
                progressbar1.Value = value;
            }
        }

        /// <summary>
        /// The bar range is 0-100, one product at a time, unlike the 0-300 shared range in
        /// RemoveRALLEREXProgressWindow.
        /// </summary>
        public RemovingProgressWindow(MainWindow main_window)
        {
            // InitializeComponent creates progressbar1 and the labels, so it must run before they
            // are touched here or in the package_id setter.
            InitializeComponent();
            m_main_window = main_window;
            progressbar1.Value = 0;
            progressbar1.Minimum = 0;
            progressbar1.Maximum = 100;
        }

        /// <summary>
        /// Each call advances the bar by one unit, so 100 calls from zero fill it; once at 100,
        /// further calls leave it there because Value is coerced to Maximum.
        /// </summary>
        private void UpdateProgress(int ProgressPercentage)
        {
            progressbar1.Value += 1;
        }
    }
}
