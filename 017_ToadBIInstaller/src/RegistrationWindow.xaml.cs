/*
 * Collects a user's contact details in a WPF dialog, builds an XML registration request from them
 * and posts it to a web service on a background thread, then swaps the form for a success or
 * failure message on the UI thread. A successful post or the "No Thanks" choice writes the value
 * "no" under a per-user registry key, and the ShowRegistrationWindow property reads that key back
 * so a caller can decide whether to show the dialog again. The m_CommuFinished flag links the
 * worker thread to the Closing handler, which refuses to close the window while a request is in
 * flight. Input is checked before any request is built: the e-mail must parse as a mail address
 * and a job role must be chosen.
 */
namespace ToadBIInstaller
{
    using Microsoft.Win32;
    using System;
    using System.IO;
    using System.Net;
    using System.Net.Mail;
    using System.Security;
    using System.Text;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// Interaction logic for RegistrationWindow.xaml
    /// </summary>
    public partial class RegistrationWindow : Window
    {
        /// <summary>
        /// Set by the constructor to the owning main window; nothing else in this class reads it.
        /// </summary>
        private MainWindow m_main_window = null;

        /// <summary>
        /// Name of the subkey under HKCU\Software; SetParamToRegedit and GetParamFromRegedit must
        /// use the same name or the stored choice is never found.
        /// </summary>
        private const string m_AppName = "Toad BI Suite Server Installer";
        private const string m_KeyName = "show_registration_window";
        /// <summary>
        /// Read fresh from the registry on every get: "" when the Software key or the app subkey
        /// cannot be opened, "show" when the subkey exists without the value, otherwise the stored
        /// string, which is "no" after registering or declining.
        /// </summary>
        public string ShowRegistrationWindow
        {
            get
            {
                return GetParamFromRegedit();
            }
        }

        /// <summary>
        /// Starts true so the window can close before any request is made; the worker thread sets
        /// it false while the HTTP request runs and true again after the UI update. It is volatile
        /// because the Closing handler reads it on the UI thread while the worker writes it.
        /// </summary>
        private volatile bool m_CommuFinished = true;

        public RegistrationWindow(MainWindow main_window)
        {
            // InitializeComponent must run first because Init and InitImageSource touch controls
            // created from the XAML.
            InitializeComponent();
            this.Title = InstallerType.GetInstallerWindowTitle();
            m_main_window = main_window;
            Init();
        }

        /// <summary>
        /// Hides the input form after a successful registration so only the result label and icon
        /// remain; the entered text is left in place.
        /// </summary>
        private void ClearAllRegistrationFields()
        {
            this.txt_Email.Visibility = Visibility.Hidden;
            this.txt_firstname.Visibility = Visibility.Hidden;
            this.txt_lastname.Visibility = Visibility.Hidden;
            this.txt_phone.Visibility = Visibility.Hidden;
            this.lbl_Email.Visibility = Visibility.Hidden;
            this.lbl_JobRole.Visibility = Visibility.Hidden;
            this.lbl_Name.Visibility = Visibility.Hidden;
            this.lbl_phone.Visibility = Visibility.Hidden;
            this.lbl_required.Visibility = Visibility.Hidden;
            this.cmb_JobRole.Visibility = Visibility.Hidden;
            this.btn_NoThanks.Visibility = Visibility.Hidden;
            this.btn_RegisterNow.Visibility = Visibility.Hidden;
            this.txtBlock_PrivacyPolicy.Visibility = Visibility.Hidden;
        }

        private void ShowRegistrationSuccessful()
        {
            this.lbl_RegSucess.Visibility = Visibility.Visible;
            this.icon_success.Visibility = Visibility.Visible;
            this.lbl_RegFailed.Visibility = Visibility.Hidden;
            this.icon_failed.Visibility = Visibility.Hidden;
        }

        private void ShowRegistrationFailed()
        {
            this.lbl_RegSucess.Visibility = Visibility.Hidden;
            this.icon_success.Visibility = Visibility.Hidden;
            this.lbl_RegFailed.Visibility = Visibility.Visible;
            this.icon_failed.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// The e-mail is checked before the job role, and each failure shows its own error icon and
        /// returns before any request is built, so a click flags at most one error.
        /// </summary>
        private void btn_RegisterNow_Click(object sender, RoutedEventArgs e)
        {
            if (!IsValidEmail(this.txt_Email.Text))
            {
                this.image_email_error.Visibility = Visibility.Visible;
                this.txt_Email.Focus();
                this.txt_Email.SelectAll();
                return;
            }

            if (this.cmb_JobRole.SelectedIndex == -1)
            {
                this.image_job_role_error.Visibility = Visibility.Visible;
                return;
            }

            string product_version = GetRegisterProductVersion(InstallerType.GetRegistrationProductVersion());

            string XMLHeader = "<Request type=\"USERREG\" version=\"1.1\">";
            string RegistrationStart = "<Registrations>";
            string RegisitrationContent = "<Registration product=\"" + InstallerType.GetRegistrationProductName() + "\" productversion=\"" + product_version + "\" licensenumber=\"\" productofinterest=\"Toad BI\" licensekey=\"\" >";
            // The free-text fields go through SecurityElement.Escape, which turns characters such
            // as & < and " into XML entities inside the quoted attributes; the job role is
            // inserted as its list text.
            string ContactContent = "<Contact firstname=\"" + SecurityElement.Escape(this.txt_firstname.Text) + "\" lastname=\"" + SecurityElement.Escape(this.txt_lastname.Text) + "\" email=\"" + SecurityElement.Escape(this.txt_Email.Text) + "\" jobfunction=\"" + this.cmb_JobRole.Text + "\" phone=\"" + SecurityElement.Escape(this.txt_phone.Text) + "\" preference=\"send\" />";
            string RegisitrationEnd = "</Registration>";
            string RegistrationEnd = "</Registrations>";
            string XMLEnd = "</Request>";
            // The pieces nest as Request, Registrations, Registration, Contact, so each request
            // carries exactly one registration.
            string xmlcontent = XMLHeader + RegistrationStart + RegisitrationContent + ContactContent + RegisitrationEnd + RegistrationEnd + XMLEnd;

            string postData = xmlcontent;
            string userreg_url = @"https://userreg.example/QCSService.svc/1/userreg/";

            Log.WriteLog("btn_RegisterNow_Click() userreg_url={0}, postData={1}", userreg_url, postData);

            Log.WriteLog("btn_RegisterNow_Click()---1 Thread.CurrentThread.Name={0}", Thread.CurrentThread.Name);

            // The request runs off the UI thread so the window stays responsive; controls are
            // touched only inside Dispatcher.Invoke.
            Thread userreg_thread = new Thread(() =>
            {
                Log.WriteLog("btn_RegisterNow_Click() Thread---begin Thread.CurrentThread.Name={0}", Thread.CurrentThread.Name);
                m_CommuFinished = false;
                bool http_request_result = HttpRequestUserreg(userreg_url, postData);

                // Invoke waits for the UI delegate to finish, so m_CommuFinished becomes true only
                // after the success or failure display has been applied.
                this.Dispatcher.Invoke
                (
                    new Action(() =>
                    {
                        if (http_request_result)
                        {
                            // Only success records "no"; on failure the registry is left
                            // unchanged, so the dialog can appear again later.
                            SetParamToRegedit();
                            // Registration succeed.
                            ClearAllRegistrationFields();
                            ShowRegistrationSuccessful();
                        }
                        else
                        {
                            // Registration failed.
                            ShowRegistrationFailed();
                        }
                    })
                );
                m_CommuFinished = true;
                Log.WriteLog("btn_RegisterNow_Click() Thread---end Thread.CurrentThread.Name={0}", Thread.CurrentThread.Name);
            });
            userreg_thread.Start();

            Log.WriteLog("btn_RegisterNow_Click()---2 Thread.CurrentThread.Name={0}", Thread.CurrentThread.Name);
        }

        /// <summary>
        /// Close still raises Registration_Closing, so it is cancelled while a request is running.
        /// </summary>
        private void btn_PRClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btn_NoThanks_Click(object sender, RoutedEventArgs e)
        {
            // Declining writes the same "no" value as a successful registration; the value is
            // written even if the following Close is cancelled by a running request.
            SetParamToRegedit();
            this.Close();
        }

        /// <summary>
        /// Any key released in the e-mail box hides the error icon; the address is checked again
        /// only on the next Register click.
        /// </summary>
        private void txt_Email_KeyUp(object sender, KeyEventArgs e)
        {
            this.image_email_error.Visibility = Visibility.Hidden;
        }

        private void Init()
        {
            InitImageSource();
            this.image_email_error.Visibility = Visibility.Hidden;
            this.image_job_role_error.Visibility = Visibility.Hidden;

            // The order of these items fixes their SelectedIndex values; -1 means nothing chosen,
            // which Register rejects.
            this.cmb_JobRole.Items.Add("Application Developer");
            this.cmb_JobRole.Items.Add("BI Analyst");
            this.cmb_JobRole.Items.Add("BI Architect");
            this.cmb_JobRole.Items.Add("BI Developer");
            this.cmb_JobRole.Items.Add("BI Manager");
            this.cmb_JobRole.Items.Add("Business Analyst");
            this.cmb_JobRole.Items.Add("Business System Analyst");
            this.cmb_JobRole.Items.Add("Data Analyst");
            this.cmb_JobRole.Items.Add("DBA");
            this.cmb_JobRole.Items.Add("IT Professional");
            this.cmb_JobRole.Items.Add("other");

            this.hyperlink_privacy_policy.Click += new RoutedEventHandler(hyperlink_privacy_policy_Click);
        }

        private void InitImageSource()
        {
            ImageLoader imageLoader = new ImageLoader();
            // The names are embedded resource paths passed to ImageLoader; both error icons reuse
            // the failure image.
            this.Icon = imageLoader.GetImageSource("ToadBIInstaller.image.ToadInstallerBoxIcon.png");
            this.icon_ToadInstaller.Source = imageLoader.GetImageSource("ToadBIInstaller.image.ToadInstallerBoxIcon.png");
            this.icon_success.Source = imageLoader.GetImageSource("ToadBIInstaller.image.Registration-Success.png");
            this.icon_failed.Source = imageLoader.GetImageSource("ToadBIInstaller.image.Registration-Failed.png");
            this.image_job_role_error.Source = this.image_email_error.Source = imageLoader.GetImageSource("ToadBIInstaller.image.Registration-Failed.png");
        }

        /// <summary>
        /// Relies on the MailAddress parser: any exception from its constructor, as for null, empty
        /// or malformed text, becomes false, and forms it accepts, such as a display name with the
        /// address in angle brackets, pass.
        /// </summary>
        private bool IsValidEmail(string email)
        {
            try
            {
                var addr = new System.Net.Mail.MailAddress(email);
                return true;
            }
            catch
            {
                return false;
            }
        }

        private void cmb_JobRole_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.cmb_JobRole.SelectedIndex > -1)
            {
                this.image_job_role_error.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Returns true only if the POST is sent and the whole response body is read without an
        /// exception; GetResponse throws WebException for HTTP error statuses, so those end up
        /// false. The body is logged but not inspected.
        /// </summary>
        private bool HttpRequestUserreg(string URL, string postData)
        {
            Log.WriteLog("HttpRequestUserreg postData={0}", postData);
            bool result = false;
            Stream dataStream = null;
            WebResponse response = null;
            StreamReader reader = null;
            try
            {
                WebRequest request = WebRequest.Create(URL);
                request.Method = "POST";
                byte[] byteArray = new UTF8Encoding().GetBytes(postData);
                request.ContentType = "text/xml";
                // ContentLength is the byte count of the UTF-8 encoding, not the string length,
                // since non-ASCII characters take more than one byte.
                request.ContentLength = byteArray.Length;
                dataStream = request.GetRequestStream();
                dataStream.Write(byteArray, 0, byteArray.Length);
                // Closing the request stream completes the upload before GetResponse is called.
                dataStream.Close();

                response = request.GetResponse();
                // The cast assumes an HTTP response; any exception here is caught and reported as
                // failure.
                string status = ((HttpWebResponse)response).StatusDescription;
                // dataStream is reused for the response so the finally block closes whichever
                // stream was assigned last.
                dataStream = response.GetResponseStream();
                reader = new StreamReader(dataStream);
                string content = reader.ReadToEnd();
                result = true;
                Log.WriteLog("HttpRequestUserreg try StatusDescription={0} ResponseStream={1}", status, content);
            }
            catch (System.Exception ex)
            {
                Log.WriteLog("HttpRequestUserreg catch Exception.Message={0}", ex.Message);
                result = false;
            }
            finally
            {
                // Each null check covers a failure that happened before that object was created.
                if (reader != null)
                    reader.Close();
                if (dataStream != null)
                    dataStream.Close();
                if (response != null)
                    response.Close();
            }

            return result;
        }

        private void SetParamToRegedit()
        {
            // Opened writable; null means HKCU\Software could not be opened.
            RegistryKey software = Registry.CurrentUser.OpenSubKey("Software", true);
            if (software == null)
            {
                Log.WriteLog("SetParamToRegedit key == null   1");
                return;
            }

            // CreateSubKey opens the subkey if it already exists, so repeated calls are harmless;
            // the key is then reopened below with write access.
            if (software.CreateSubKey(m_AppName) == null)
            {
                Log.WriteLog("SetParamToRegedit key == null   2");
                return;
            }

            software = software.OpenSubKey(m_AppName, true);
            if (software == null)
            {
                Log.WriteLog("SetParamToRegedit key == null   3");
                return;
            }

            Log.WriteLog("SetParamToRegedit SetValue {0}=no", m_KeyName);
            // Stored as a string value, which GetParamFromRegedit returns through ToString.
            software.SetValue(m_KeyName, "no");
        }

        private string GetParamFromRegedit()
        {
            string result = string.Empty;
            // Unreachable key paths return "" rather than "show", so a caller sees a different
            // value than for a subkey that exists without the value.
            RegistryKey software = Registry.CurrentUser.OpenSubKey("Software", true);
            if (software == null)
            {
                Log.WriteLog("GetParamFromRegedit key == null   1");
                return string.Empty;
            }

            software = software.OpenSubKey(m_AppName, true);

            if (software == null)
            {
                Log.WriteLog("GetParamFromRegedit key == null   2");
                return string.Empty;
            }

            // A null value means the subkey exists but no choice has been recorded yet.
            if (software.GetValue(m_KeyName) != null)
            {
                result = software.GetValue(m_KeyName).ToString();
                Log.WriteLog("GetParamFromRegedit show_registration_window={0}", result);
            }
            else
            {
                result = "show";
                Log.WriteLog("GetParamFromRegedit keyname=null show_registration_window={0}", result);
            }

            return result;
        }

        /// <summary>
        /// The Version constructor needs two to four numeric parts; for example "5.1" has Build -1
        /// and gives "5.1.-1", while null or malformed text throws, is logged and gives "".
        /// </summary>
        private string GetRegisterProductVersion(string productVersionText)
        { 
            string result = string.Empty;
            try
            {
                Version version = new Version(productVersionText);
                if (version != null)
                {
                    result = version.Major.ToString() + "." + version.Minor.ToString() + "." + version.Build.ToString();
                }
            }
            catch (System.Exception ex)
            {
                Log.WriteLog("GetRallerexRegisterVersion Exception.Message={0}", ex.Message);
            }

            return result;
        }

        private void hyperlink_privacy_policy_Click(object sender, RoutedEventArgs e)
        {
            Log.WriteLog("hyperlink_privacy_policy_Click");
            // ShowDialog with this window as owner keeps the policy window on top and blocks input
            // to the registration form until it closes.
            PrivacyPolicyWindow window = new PrivacyPolicyWindow();
            window.Owner = this;
            window.ShowDialog();
        }

        /// <summary>
        /// Applies to every close attempt, including the close button, No Thanks and the title bar,
        /// until the worker thread sets the flag back to true.
        /// </summary>
        private void Registration_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // If the registration request process does not complete, prevent the registration window from closing.
            if (!m_CommuFinished)
            {
                e.Cancel = true;
            }
        }
    }
}
