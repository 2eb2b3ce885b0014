/*
 * Builds a six-step backup wizard and shows it as a modal dialog. The steps are added in order:
 * introduction, image, options, performance, schedule and summary. The introduction step is filled
 * with fixed sample values. Two event handlers pass data between steps. When the performance step
 * is selected, it receives the number of backup locations. Before the summary step is shown, it
 * collects text from the image, options and performance steps.
 */
using System;
using Quest.Windows.UI;
using Quest.Windows.UI.Wizard;
using System.Windows.Forms;
using System.Drawing;

namespace DorleRia.General.UI.Backup
{
    public class BackupWizardDlg
    {
        private IWizardFormSC m_WizardForm;
        private BPIntroduction m_Introduction;
        private BPImage m_Image;
        private BPOptions m_Options;
        private BPPerfomance m_Perfomance;
        private BPSchedule m_Schedule;
        private BPSummary m_Summary;

        public BackupWizardDlg()
        {
            m_WizardForm = new WizardFormSC();

            // The form is sized, then its minimum size is set to that size, so it can grow but
            // cannot shrink below 590 by 500.
            m_WizardForm.AllowBackNext = true;
            m_WizardForm.Size = new Size(590, 500);
            m_WizardForm.ControlBox = false;
            m_WizardForm.MaximizeBox = true;
            m_WizardForm.MinimumSize = m_WizardForm.Size;
            m_WizardForm.FormBorderStyle = FormBorderStyle.Sizable;
            m_WizardForm.StartPosition = FormStartPosition.CenterScreen;
            m_WizardForm.ShowNavigationPanel = false;


            m_Introduction = new BPIntroduction();
            m_Introduction.Database = "DBHOST-SAMPLE-TEST";
            m_Introduction.DatabaseState = eDatabaseState.RollForwardEnabled;
            m_Introduction.LastBackupTime = DateTime.Now;
            m_Introduction.AutomaticDatabaseBackup = false;
            m_Introduction.LoggingType = eLoggingType.Archive;
            m_Introduction.OnlineBackupAvailable = true;
            m_Introduction.TableSpaceBackupAvailable = true;
            m_WizardForm.Add(m_Introduction);

            m_Image = new BPImage();
            m_WizardForm.Add(m_Image);

            m_Options = new BPOptions();
            m_WizardForm.Add(m_Options);

            m_Perfomance = new BPPerfomance();
            // The performance step depends on the image step's folder count, so it is refreshed
            // each time it is selected.
            m_Perfomance.Selected += new WizardControlEventHandler(m_Perfomance_Selected);

            m_WizardForm.Add(m_Perfomance);

            m_Schedule = new BPSchedule();
            m_WizardForm.Add(m_Schedule);

            m_Summary = new BPSummary();
            // The summary is rebuilt on Selecting, so any edits made on earlier pages show up
            // before the step appears.
            m_Summary.Selecting += new WizardControlEventHandler(m_Summary_Selecting);

            m_WizardForm.Add(m_Summary);

        }

        void m_Perfomance_Selected(object sender, WizardControlEventArgs e)
        {
            // The count is the length of the folder list, even when a TSM, XBSA or vendor DLL
            // media type is chosen.
            m_Perfomance.NumberOfBackupDestinations = m_Image.BackupLocation.Length;
        }

        void m_Summary_Selecting(object sender, WizardControlEventArgs e)
        {
            m_Summary.BackupDatabase = m_Introduction.Database;
            // Dict turns the enum value into its display text and throws if the value has no
            // entry.
            m_Summary.ImageMedia = ObjectWithText.Dict[m_Image.MediaType];

            #region NumberOfPerfomances

            m_Summary.NumberOfPerfomancesVisible = (m_Image.MediaType == eMediaType.TSM
                || m_Image.MediaType == eMediaType.XBSA
                || m_Image.MediaType == eMediaType.VendorDLL);

            // Hidden fields are not assigned, so they keep whatever they held before.
            if (m_Summary.NumberOfPerfomancesVisible)
                m_Summary.NumberOfPerfomances = m_Image.NumberOfPerfomances.ToString();
            #endregion

            #region Backup location

            m_Summary.BackupLocationVisible = (m_Image.MediaType == eMediaType.FileSystem
                || m_Image.MediaType == eMediaType.Tape);

            if (m_Summary.BackupLocationVisible)
            {
                string Location = string.Empty;
                foreach (string location in m_Image.BackupLocation)
                {
                    Location += (string)location + "; ";
                }

                // The trailing "; " is removed. For example, "C:\a" and "D:\b" produce "C:\a;
                // D:\b; ", which is trimmed to "C:\a; D:\b". An empty list skips the Substring,
                // which would otherwise get a negative length.
                m_Summary.BackupLocation = (Location == string.Empty ? Location : Location.Substring(0, Location.Length - 2));
            }
            #endregion

            #region ProviderDLL

            m_Summary.ProviderDLLVisible = (m_Image.MediaType == eMediaType.VendorDLL);

            if (m_Summary.ProviderDLLVisible)
                m_Summary.ProviderDLLFile = m_Image.ProviderDLLFile;
            #endregion


            m_Summary.BackupType = ObjectWithText.Dict[m_Options.BackupType];
            m_Summary.Availability = ObjectWithText.Dict[m_Options.Availability];
            m_Summary.Compress = m_Options.Compress ? "Yes" : "No";
            m_Summary.IncludeLogfile = m_Options.IncludeLogFile ? "Yes" : "No";


            m_Summary.Parallelism = m_Perfomance.Parallelism.ToString();
            m_Summary.NumberOfBuffers = m_Perfomance.NumberOfBuffers.ToString();
            m_Summary.SizeOfBuffers = m_Perfomance.SizeOfBuffers.ToString();
        }

        public void Start()
        {
            Start(null);
        }

        public void Start(IWin32Window wind)
        {
            // A null owner shows the dialog without a parent window.
            m_WizardForm.ShowDialog(wind);
        }
    }
}
