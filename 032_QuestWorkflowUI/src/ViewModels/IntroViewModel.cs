/*
 * Keeps local copies of three sample videos in a Workflow folder under the application data
 * directory and exposes their paths for binding. Setting any of the three source properties first
 * checks the file at that path against the embedded resource of the same file name. It extracts
 * the resource when the file is missing or when the byte lengths differ, and only then raises the
 * change notification. The constructor creates the folder before assigning the paths so the
 * extraction has somewhere to write.
 */
using Quest.Toad.Util;
using Quest.Toad.WPFCommon;
using System;
using System.IO;
using System.Windows;
using System.Windows.Resources;

namespace Quest.WorkflowUI.ViewModels
{
    public class IntroViewModel : BaseViewModel
    {
        private string videoPathFolder;
        private string buildResultSource;
        private string useResultSource;
        private string joinResultSource;

        public string BuildResultSource
        {
            get
            {
                return buildResultSource;
            }
            set
            {
                buildResultSource = value;
                CheckVideoOnLocal(buildResultSource);
                NotifyPropertyChanged("BuildResultSource");
            }
        }
        public string UseResultSource
        {
            get
            {
                return useResultSource;
            }
            set
            {
                useResultSource = value;
                CheckVideoOnLocal(useResultSource);
                NotifyPropertyChanged("UseResultSource");
            }
        }
        public string JoinResultSource
        {
            get
            {
                return joinResultSource;
            }
            set
            {
                joinResultSource = value;
                CheckVideoOnLocal(joinResultSource);
                NotifyPropertyChanged("JoinResultSource");
            }
        }

        public IntroViewModel()
        {
            videoPathFolder = Global.ApplicationDataDirectory + @"\Workflow";
            if (!Directory.Exists(videoPathFolder))
            {
                Directory.CreateDirectory(videoPathFolder);
            }

            BuildResultSource = videoPathFolder + "\\BuildResult_Sample.wmv";
            UseResultSource = videoPathFolder + "\\UseResult_Sample.wmv";
            JoinResultSource = videoPathFolder + "\\JoinResult_Sample.wmv";
        }

        /// <summary>
        /// The resource lookup uses only the file name, e.g. a path ending in JoinResult_Sample.wmv
        /// reads /Quest.WorkflowUI;component/Resources/JoinResult_Sample.wmv. Null or blank paths
        /// are skipped. Any exception is swallowed, so a failed copy leaves the property set while
        /// the file may be absent.
        /// </summary>
        private void CheckVideoOnLocal(string videoPath)
        {
            if (string.IsNullOrWhiteSpace(videoPath))
                return;
            try
            {
                if (File.Exists(videoPath))
                {
                    StreamResourceInfo iStream = Application.GetResourceStream(new Uri(@"/Quest.WorkflowUI;component/Resources/" + Path.GetFileName(videoPath), UriKind.Relative));
                    // A size mismatch is the only staleness test here. Deleting the file makes the
                    // next block write a fresh copy.
                    if (iStream.Stream.Length != File.ReadAllBytes(videoPath).Length)
                    {
                        File.Delete(videoPath);
                    }
                }

                if (!File.Exists(videoPath))
                {
                    StreamResourceInfo iStream = Application.GetResourceStream(new Uri(@"/Quest.WorkflowUI;component/Resources/" + Path.GetFileName(videoPath), UriKind.Relative));
                    if (iStream != null)
                    {
                        // The buffer is sized to the whole resource stream and written to the new
                        // file in one call.
                        using (var fileStream = File.Create(videoPath, (int)iStream.Stream.Length))
                        {
                            byte[] bytesInStream = new byte[iStream.Stream.Length];
                            iStream.Stream.Read(bytesInStream, 0, (int)bytesInStream.Length);
                            fileStream.Write(bytesInStream, 0, bytesInStream.Length);
                            fileStream.Flush();
                            fileStream.Close();
                        }
                    }
                }
            }
            catch { }
        }

    }
}
