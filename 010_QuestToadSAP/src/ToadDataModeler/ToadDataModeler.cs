/*
 * Starts the Toad Data Modeler executable from the directory recorded in the machine-wide
 * registry, or tells the user why it cannot. If the install key is absent, the user sees a "not
 * installed" notice. If the key has no usable LastInstallDir value, an error box appears. Any
 * other exception, including one from starting the process, goes to the notification manager.
 */
using System;
using System.Text;
using Quest.Toad.DoubleList;
using Quest.Toad.Util;
using System.Windows.Forms;
using Quest.Toad.Db;

using Microsoft.Win32;
using Quest.Toad.Gui.Confirmations;

namespace Quest.Toad.SAP.ToadDataModeler
{
    public sealed class  ToadDataModeler
    {
      

        public static void LaunchToadDataModeler()
        {
            try{

                

                string executableName = "TDM.exe";

                // OpenSubKey returns null when the key does not exist, and the else branch below
                // reports that case.
                RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Quest Software\TDM");

                if(key != null)
                {
                    string tdmHome = string.Empty;

                    try{
                        // GetValue returns null for an absent value, so ToString throws and the
                        // catch below handles it. The value is joined by plain concatenation, so
                        // it must end in a backslash for "Bin\\" to form a folder.
                        tdmHome = key.GetValue("LastInstallDir").ToString() + "Bin\\";
                    }
                    catch
                    {
                        Quest.Toad.Gui.Confirmations.ConfirmationForm.Show(ConfirmationButtons.OK,
                               System.Drawing.SystemIcons.Error, Map.MapValidation.ApplicationShortName,
                               Global.GetString(
                                       "Failed to launch Toad Data Modeler.  Could not find the Application Path registry value."));

                        // Leaves without starting anything, and the outer catch is not involved.
                        return;
                    }

                    System.Diagnostics.Process process = new System.Diagnostics.Process();
                    process.StartInfo.FileName = tdmHome +executableName;
                    // If TDM.exe is not in that folder, Start throws and the outer catch reports
                    // the exception.
                    process.Start();
                }
                else
                { 
                    Quest.Toad.Gui.Confirmations.ConfirmationForm.Show(ConfirmationButtons.OK,
                            System.Drawing.SystemIcons.Exclamation, Map.MapValidation.ApplicationShortName,
                            Global.GetString(
                                    "Toad Data Modeler is not installed."));
                }
            }catch(Exception ex){

                Quest.Toad.Notification.NotificationManager.Exception(typeof(ToadDataModeler), ex);
            }

        }
    }
}
