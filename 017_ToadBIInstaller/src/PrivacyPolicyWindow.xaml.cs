/*
 * Shows a fixed privacy-policy page in a window. After setting the title from InstallerType, the
 * constructor runs Init. Init sets the icon, wires the close button and loads HTML built in
 * GetPrivacyPolicyHtml into browser_privacy_policy.
 */
namespace ToadBIInstaller
{
    using System.Linq;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for PrivacyPolicyWindow.xaml
    /// </summary>
    public partial class PrivacyPolicyWindow : Window
    {
        public PrivacyPolicyWindow()
        {
            // This must run before Init, because Init uses btn_close and browser_privacy_policy,
            // and InitializeComponent creates them.
            this.InitializeComponent();

            this.Title = InstallerType.GetInstallerWindowTitle();
            this.Init();  
        }

        /// <summary>
        /// Initiate some components
        /// </summary>
        private void Init()
        {
            this.InitImageSource();

            // The handler is attached once per window, because Init is called only from the
            // constructor.
            this.btn_close.Click += new RoutedEventHandler(btn_close_Click);

            // The HTML is rendered from memory with NavigateToString, so no file or URL has to be
            // loaded to show the page.
            string PrivacyPolicyHtml = this.GetPrivacyPolicyHtml().ToString();
            this.browser_privacy_policy.NavigateToString(PrivacyPolicyHtml);  
        }

        /// <summary>
        /// The method concatenates only fixed markup, so every call yields the same text. The
        /// builder is returned unconverted, and Init calls ToString on it.
        /// </summary>
        private StringBuilder GetPrivacyPolicyHtml()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<html>");
            // These body handlers cancel the right-click menu and text selection inside the
            // browser control.
            sb.Append("<body oncontextmenu=\"self.event.returnValue=false\" onselectstart=\"return false\">");
            sb.Append("<H2><B><font color=\"#326598\">Privacy Policy for Optional User Registration</font></B></H2>");
            sb.Append("<H5><B>How to opt out</B></H5>");
            sb.Append("If you registered at the time of installation and you no longer wish to receive monthly newsletters, you may \"opt out\" of receiving them by following the instructions included in each newsletter or communication or by updating your preferences here: <a href=\"http://www.contoso.example/unsubscribe\" target=\"_black\">http://www.contoso.example/unsubscribe</a>.");
            sb.Append("<H5><B>What data is being collected?</B></H5>");
            sb.Append("When you register you must supply your email address and job role. You may also provide your name and phone number but this is not required. All this information will be stored locally and also be sent to Contoso Labs in Exampleville, Example State. Whether or not you choose to register, we will collect your license number for tracking purposes.");
            sb.Append("<H5><B>Where the data will be stored?</B></H5>");
            sb.Append("All the submitted data will be stored locally on the computer where you have installed the software and in servers located at the Exampleville, Example State facility in the United States.");
            sb.Append("<H5><B>How the data will be used?</B></H5>");
            sb.Append("The information that we collect will help Contoso Labs to deliver a more consistent and personalized customer support and marketing experience. For example, we may use your information to:");
            sb.Append("<ul>");
            sb.Append("<li>Communicate with you about products and services</li>");
            sb.Append("<li>Provide and improve service and support</li>");
            sb.Append("<li>Update you on new services and benefits</li>");
            sb.Append("<li>Provide personalized promotional offers</li>");
            sb.Append("<li>Select content to be communicated to you</li>");
            sb.Append("<li>Allow you to participate in contests and surveys</li>");
            sb.Append("<li>Contact you regarding Contoso Labs products or services that we think will be useful to you</li>");
            sb.Append("</ul>");
            sb.Append("<H5><B>How to operate the product without participating</B></H5>");
            sb.Append("The installation and operation of this product is not impacted by whether or not you register. You may install any product and all the functionality provided by your license will be available.");
            sb.Append("</body>");
            sb.Append("</html>");

            return sb;
        }

        /// <summary>
        /// Initiate Image Source
        /// </summary>
        private void InitImageSource()
        {
            // A new ImageLoader is created for this call, and only the window icon is set from it.
            ImageLoader imageLoader = new ImageLoader();
            this.Icon = imageLoader.GetImageSource(@"ToadBIInstaller.image.ToadInstallerBoxIcon.png");
        }

        private void btn_close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
