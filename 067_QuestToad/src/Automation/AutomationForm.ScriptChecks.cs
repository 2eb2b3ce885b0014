/*
 * Checks the activities of a Toad Automation script before it is published, then rewrites the
 * script so that it can run away from the local machine. EnforceEmbedSQLAndRelativePath drives the
 * process. It calls GenerateWarningMessage, which runs the Check methods over the activities that
 * BindVariableCheck.GetAllScriptActivities returns for the script, and turns their text into
 * either a blocking message or a Yes/No prompt. Only after a Yes does it turn on EmbedSql, turn
 * off RelativePath, inline linked SQL files and replace mapped-drive paths, writing each change
 * through TypeDescriptor property descriptors. The static modifyPrompt field is shared by those
 * two methods and is reset to None after each enforcement run. GenerateWarningOnlyMessage and
 * CheckForRunAutomationScriptActivity build similar warning text for locally stored macro-enabled
 * export files and for nested scripts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using System.Workflow.Runtime;
using System.Workflow.Runtime.Hosting;
using System.Xml;
using System.Xml.Serialization;

using Quest.Toad.Analyst;
using Quest.Toad.Automation.Document;
using Quest.Toad.Automation.Services.Menu;
using Quest.Toad.Automation.WorkflowHost;
using Quest.Toad.Com.Services;
using Quest.Toad.Gui;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Implementation.Services.FileFind;
using Quest.Toad.Notification;
using Quest.Toad.Notification.Interface;
using Quest.Toad.Pickers;
using Quest.Toad.Util;
using Quest.Toad.Workflow;
using Quest.Toad.Workflow.Activities;
using Quest.Toad.Workflow.Activities.Database;
using Quest.Toad.Workflow.UI;

namespace Quest.Toad.Automation
{
    public partial class AutomationForm : ActionDocument, IEditControlExecute, IAnalystContext, IFocusEventSink
    {
        /// <summary>
        /// To preserve the local paths to any files, users have the choice to convert network share paths into their
        /// Universal Naming Convention (UNC) equivalents. Execution of Toad for Oracle Automation scripts will
        /// otherwise run on the server and would not find local files.
        /// </summary>
        /// <param name="toadAutomationScript">Parent Automation script activity.</param>
        /// <returns>Warning message prompt.</returns>
        private static string CheckForUNCNames(CompositeActivity toadAutomationScript)
        {
            // msg is never reassigned, so an empty string is the "all clear" result. The first
            // mapped-drive path found anywhere returns the single UNC message at once, so the
            // caller gets at most one line from this method, however many paths are affected.
            var msg = string.Empty;
            var path = string.Empty;
            // Every activity is examined in two passes: a type-specific pass for activities that
            // keep paths inside description objects, then a generic pass over all of the
            // activity's properties.
            foreach (var act in BindVariableCheck.GetAllScriptActivities(toadAutomationScript))
            {
                if (act is FindAndReplaceFileActivity)
                {
                    // Find-and-replace activities keep their paths in a SetDescriptions array,
                    // read by name through TypeDescriptor. Each description carries three paths:
                    // the source file, the destination folder and the replace file, checked in
                    // that order.
                    var pd = TypeDescriptor.GetProperties(act).Find("SetDescriptions", false);
                    var svals = (FindAndReplaceDescription[])pd.GetValue(act);
                    foreach (var sval in svals)
                    {
                        // A path is treated as a mapped drive when the helper returns a string
                        // that differs from the input. An unchanged result means the path is kept
                        // as it is.
                        path = Global.GetUNCOrLocalPathFromMappedDrive(sval.SourceFileName);
                        if (!path.Equals(sval.SourceFileName))
                        {
                            return Global.GetString("To publish this script, all network share drives must be replaced with UNC names.\n");
                        }
                        path = Global.GetUNCOrLocalPathFromMappedDrive(sval.DestinationFolder);
                        if (!path.Equals(sval.DestinationFolder))
                        {
                            return Global.GetString("To publish this script, all network share drives must be replaced with UNC names.\n");
                        }
                        path = Global.GetUNCOrLocalPathFromMappedDrive(sval.ReplaceFile);
                        if (!path.Equals(sval.ReplaceFile))
                        {
                            return Global.GetString("To publish this script, all network share drives must be replaced with UNC names.\n");
                        }
                    }
                    // just in case clone doesn't serialize back out
                    pd.SetValue(act, svals);
                }
                else if (act is ToadReportActivity)
                {
                    // Report activities list their files in ReportFileNameList. Each entry's
                    // FileName gets the same unchanged-or-flagged test as above.
                    var pd = TypeDescriptor.GetProperties(act).Find("ReportFileNameList", false);
                    var svals = (FileDescriptionXml[])pd.GetValue(act);
                    foreach (var pval in svals)
                    {
                        path = Global.GetUNCOrLocalPathFromMappedDrive(pval.FileName);
                        if (!path.Equals(pval.FileName))
                        {
                            return Global.GetString("To publish this script, all network share drives must be replaced with UNC names.\n");
                        }
                    }
                    // just in case clone doesn't serialize back out
                    pd.SetValue(act, svals);
                }
                // This generic pass also runs for the find-and-replace and report activities
                // above, so their plain string properties are checked too.
                var props = TypeDescriptor.GetProperties(act);
                foreach (PropertyDescriptor prop in props)
                {
                    // cycle through FileDescription Collection properties to find network shared system paths to the user temp directory, if any exist
                    if (prop.PropertyType == typeof(FileDescription) || prop.PropertyType == typeof(FileDescriptionXml))
                    {
                        // A property typed FileDescription or FileDescriptionXml is not read
                        // itself. Instead, it triggers a scan of the activity's file array, whose
                        // property name depends on the activity type: for example, ArchiveFiles
                        // for ArchiveActivity or AttachmentFiles for SendEmailActivity.
                        var arrayType = string.Empty;
                        if (act is ArchiveActivity)
                        {
                            arrayType = "ArchiveFiles";
                        }
                        else if (act is DeleteFilesActivity)
                        {
                            arrayType = "FilesToDelete";
                        }
                        else if (act is FtpActivity)
                        {
                            arrayType = "UploadFilePaths";
                        }
                        else if (act is SendEmailActivity)
                        {
                            arrayType = "AttachmentFiles";
                        }
                        var pd = TypeDescriptor.GetProperties(act).Find(arrayType, false);
                        // The array is read as FileDescription[] for each of the four types, and
                        // every entry's FileName goes through the mapped-drive test.
                        var fileInfoArr = (FileDescription[])pd.GetValue(act);
                        foreach (var fi in fileInfoArr)
                        {
                            path = Global.GetUNCOrLocalPathFromMappedDrive(fi.FileName);
                            if (!path.Equals(fi.FileName))
                            {
                                return Global.GetString("To publish this script, all network share drives must be replaced with UNC names.\n");
                            }
                        }
                        // just in case clone doesn't serialize back out
                        pd.SetValue(act, fileInfoArr);
                    }
                    // cycle through string properties to find network shared system paths to the user temp directory, if any exist
                    if (prop.PropertyType == typeof(string))
                    {
                        // String properties marked with ObsoletePropertyAttribute are skipped, so
                        // their values never trigger the UNC message.
                        if (prop.Attributes[typeof(ObsoletePropertyAttribute)] != null)
                        {
                            continue;
                        }

                        // A null property value, or a null result from the helper, is not flagged.
                        // Only a non-null value whose converted form differs stops the method.
                        var sval = (string)prop.GetValue(act);
                        path = Global.GetUNCOrLocalPathFromMappedDrive(sval);
                        if (sval != null && path != null && !sval.Equals(path))
                        {
                            return Global.GetString("To publish this script, all network share drives must be replaced with UNC names.\n");
                        }
                    }
                }
            }
            return msg;
        }

        /// <summary>
        /// Returns one line for each out-of-place setting on the script's default description
        /// activity. For example, RelativePath true with EmbedSql false gives two lines, and
        /// RelativePath false with EmbedSql true gives an empty string.
        /// </summary>
        private static string CheckForEmbedSqlAndRelativePath(DefaultDescriptionActivity dftActivity)
        {
            // The Automation script defaults home directory to Environment.CurrentDirectory, and  embed sql must be selected
            var sb = new StringBuilder();

            if (dftActivity.RelativePath)
            {
                sb.AppendLine(Global.GetString(" - \"Use relative path to find files\" setting must be unselected"));
            }
            if (!dftActivity.EmbedSql)
            {
                sb.AppendLine(Global.GetString(" - \"Embed files into Automation script\" setting must be selected"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Stops at the first activity that uses a linked SQL file. It then returns a header plus a
        /// single "Link SQL File" line without naming the activity, or an empty string when no
        /// activity links a file.
        /// </summary>
        private static string CheckForLinkFile(CompositeActivity toadAutomationScript)
        {
            var sb = new StringBuilder();
            var linkFileFound = false;
            foreach (var act in BindVariableCheck.GetAllScriptActivities(toadAutomationScript))
            {
                if (GetLinkFileValue(act))
                {
                    linkFileFound = true;
                    break;
                }
            }
            if (linkFileFound)
            {
                sb.AppendLine(Global.GetString("The following script settings must be unselected where applicable:"));
                sb.AppendLine(Global.GetString(" - \"Link SQL File\""));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Indicates if any task (activity) uses a file link for sql.
        /// </summary>
        /// <param name="linkFileActivity">Activity.</param>
        /// <returns>True if the activity is/uses a file link; false if not.</returns>
        private static bool GetLinkFileValue(Activity linkFileActivity)
        {
            // Unsupported activity types return false before any property lookup. This keeps the
            // "LinkFile" lookup below to the five types that ActivitySupportsLinkedFile accepts.
            if (!ActivitySupportsLinkedFile(linkFileActivity))
            {
                return false;
            }
            // This activity supports a link file
            var foundLinkFile = false;
            // Var activities are different than other activities. If we add a variable activity, modify this code accordingly.
            if (linkFileActivity is VariableActivity)
            {
                // GetProperties().Find -  If called with ignoreCase set to true, this method searches for name first using a case-insensitive search and if no match found,
                // then searches again using a case-sensitive search.
                var prop = TypeDescriptor.GetProperties(linkFileActivity).Find("Variables", false);
                // VariableActivity keeps a LinkFile flag on each entry of its Variables list. Any
                // one variable with the flag set makes the whole activity count as linked, and the
                // scan stops there.
                var variables = (List<VariableDescription>)prop.GetValue(linkFileActivity);
                foreach (var v in variables)
                {
                    if (v.LinkFile)
                    {
                        foundLinkFile = true;
                        break;
                    }
                }
            }
            else
            {
                // The other supported types expose a single boolean LinkFile property, read by
                // name and cast straight to bool.
                var prop = TypeDescriptor.GetProperties(linkFileActivity).Find("LinkFile", false);
                foundLinkFile = (bool)prop.GetValue(linkFileActivity);
            }
            return foundLinkFile;
        }

        /// <summary>
        /// If the given activity is one that can have a link file.
        /// </summary>
        /// <param name="activity">The activity to check.</param>
        /// <returns>Bool indicating if the given activity is/supports a link file.</returns>
        private static bool ActivitySupportsLinkedFile(Activity activity)
        {
            // The same five types are matched here, in GetLinkFileValue and in the rewrite loop of
            // EnforceEmbedSQLAndRelativePath. All three treat VariableActivity apart and expect a
            // LinkFile property on the rest.
            return activity is SelectToExcelActivity || activity is SelectDataActivity || activity is ExecuteToEditorActivity || activity is VariableLoopDatasetActivity || activity is VariableActivity;
        }

        /// <summary>
        /// For each RunAutomationScriptActivity, loads the nested script's XOML and reads its
        /// embed, relative-path and link-file settings straight from the XML text. Each nested
        /// script with a problem adds a block headed by its script name.
        /// </summary>
        private static string CheckForRunAutomationScriptActivity(CompositeActivity toadAutomationScript)
        {
            var sb = new StringBuilder();
            foreach (var act in BindVariableCheck.GetAllScriptActivities(toadAutomationScript))
            {
                var raac = act as RunAutomationScriptActivity;
                if (raac != null)
                {
                    // Records whether this nested script's heading is still unwritten. It becomes
                    // false once the relative-path or embed block writes the heading, so the
                    // link-file line below is added under that same heading instead of a second
                    // one.
                    bool relativePathEmbedded = true;
                    var xml = string.Empty;
                    // Both branches deserialize a ScriptDocument and keep only its Xoml.Source
                    // text for the attribute scan.
                    XmlSerializer xs = new XmlSerializer(typeof(ScriptDocument));
                    // read xml from file
                    if (!string.IsNullOrWhiteSpace(raac.AutomationScript) && File.Exists(raac.AutomationScript))
                    {
                        using (FileStream rs = new FileStream(raac.AutomationScript, FileMode.Open, FileAccess.Read))
                        {
                            // An existing script file on disk takes precedence over any embedded
                            // copy.
                            xml = ((ScriptDocument)xs.Deserialize(rs)).Xoml.Source;
                        }
                    }
                    else
                    {
                        // When AutomationScript is blank or names no existing file, the embedded
                        // text in ScriptEmbed is encoded as UTF-16 bytes and deserialized from
                        // memory.
                        using (MemoryStream ms = new MemoryStream(Encoding.Unicode.GetBytes(raac.ScriptEmbed)))
                        {
                            xml = ((ScriptDocument)xs.Deserialize(ms)).Xoml.Source;
                        }
                    }
                    // parse xml for relative path and embed sql - I don't want to deserialize the whole thing
                    var relativePath = string.Empty;
                    var embedSql = string.Empty;
                    var toadScriptName = string.Empty;
                    XmlReaderSettings xrs = new XmlReaderSettings();
                    // Fragment conformance lets the reader take the XOML text without enforcing
                    // document-level rules. The same settings object is reused for every reader
                    // below.
                    xrs.ConformanceLevel = ConformanceLevel.Fragment;
                    using (XmlReader reader = XmlReader.Create(new StringReader(xml), xrs))
                    {
                        // ReadToFollowing matches the qualified name, so the element must use the
                        // ta0 prefix exactly. With no match, ScriptName, RelativePath and EmbedSql
                        // all stay empty.
                        var isPositioned = reader.ReadToFollowing("ta0:DefaultDescriptionActivity");
                        if (isPositioned)
                        {
                            // MoveToAttribute searches the current element's attributes even while
                            // the reader sits on an attribute, so the three lookups can run one
                            // after another on the same element.
                            isPositioned = reader.MoveToAttribute("ScriptName");
                            if (isPositioned)
                            {
                                toadScriptName = reader.Value;
                            }
                            isPositioned = reader.MoveToAttribute("RelativePath");
                            if (isPositioned)
                            {
                                relativePath = reader.Value;
                            }
                            isPositioned = reader.MoveToAttribute("EmbedSql");
                            if (isPositioned)
                            {
                                embedSql = reader.Value;
                            }
                        }
                    }
                    // The values are compared exactly with "True" and "False". A missing EmbedSql
                    // attribute stays empty and is not reported. For example, RelativePath="True"
                    // with no EmbedSql attribute adds the heading and only the relative-path line.
                    if (relativePath.Equals(Boolean.TrueString) || embedSql.Equals(Boolean.FalseString))
                    {
                        sb.AppendLine();
                        sb.AppendLine(Global.GetString("External Automation script '{0}' cannot be executed unless", toadScriptName));
                        if (relativePath.Equals(Boolean.TrueString))
                        {
                            sb.AppendLine(Global.GetString(" - \"Use relative path to find files\" is NOT selected"));
                        }
                        if (embedSql.Equals(Boolean.FalseString))
                        {
                            sb.AppendLine(Global.GetString(" - \"Embed files into Automation script\" is selected"));
                        }
                        relativePathEmbedded = false;
                    }
                    // Each search opens a fresh reader over the same text because a reader only
                    // moves forward. Only the first element of each activity type is inspected.
                    var linkFile = Boolean.FalseString;
                    using (XmlReader reader = XmlReader.Create(new StringReader(xml), xrs))
                    {
                        // The prefixes differ by activity: ta1 for the Excel and select-data
                        // activities, ta for the editor activity, and ta0 for the variable
                        // activities. They must match the prefixes written into the XOML.
                        var isPositioned = reader.ReadToFollowing("ta1:SelectToExcelActivity");
                        if (isPositioned)
                        {
                            isPositioned = reader.MoveToAttribute("LinkFile");
                            if (isPositioned)
                            {
                                linkFile = reader.Value;
                            }
                        }
                    }
                    // Each later search runs only while no "True" value has been found. A missing
                    // element or attribute leaves the value at "False", so the chain continues.
                    if (linkFile == Boolean.FalseString)
                    {
                        using (XmlReader reader = XmlReader.Create(new StringReader(xml), xrs))
                        {
                            var isPositioned = reader.ReadToFollowing("ta1:SelectDataActivity");
                            if (isPositioned)
                            {
                                isPositioned = reader.MoveToAttribute("LinkFile");
                                if (isPositioned)
                                {
                                    linkFile = reader.Value;
                                }
                            }
                        }
                    }
                    if (linkFile == Boolean.FalseString)
                    {
                        using (XmlReader reader = XmlReader.Create(new StringReader(xml), xrs))
                        {
                            var isPositioned = reader.ReadToFollowing("ta:ExecuteToEditorActivity");
                            if (isPositioned)
                            {
                                isPositioned = reader.MoveToAttribute("LinkFile");
                                if (isPositioned)
                                {
                                    linkFile = reader.Value;
                                }
                            }
                        }
                    }
                    if (linkFile == Boolean.FalseString)
                    {
                        using (XmlReader reader = XmlReader.Create(new StringReader(xml), xrs))
                        {
                            var isPositioned = reader.ReadToFollowing("ta0:VariableLoopDatasetActivity");
                            if (isPositioned)
                            {
                                isPositioned = reader.MoveToAttribute("LinkFile");
                                if (isPositioned)
                                {
                                    linkFile = reader.Value;
                                }
                            }
                        }
                    }
                    if (linkFile == Boolean.FalseString)
                    {
                        using (XmlReader reader = XmlReader.Create(new StringReader(xml), xrs))
                        {
                            var isPositioned = reader.ReadToFollowing("ta0:VariableActivity");
                            if (isPositioned)
                            {
                                // For variable activities, the LinkFile flag sits on
                                // VariableDescription elements. The loop takes the first
                                // description that has the attribute, keeps its value whether True
                                // or False, and stops.
                                isPositioned = reader.ReadToFollowing("ta0:VariableDescription");
                                while (isPositioned)
                                {
                                    isPositioned = reader.MoveToAttribute("LinkFile");
                                    if (isPositioned)
                                    {
                                        linkFile = reader.Value;
                                        break;
                                    }
                                    isPositioned = reader.ReadToFollowing("ta0:VariableDescription");
                                }
                            }
                        }
                    }
                    // Example: a nested script with RelativePath="True" and a linked
                    // SelectDataActivity produces one heading with two lines beneath it. A script
                    // whose only problem is the link gets its own heading here.
                    if (linkFile.Equals(Boolean.TrueString))
                    {
                        if (relativePathEmbedded)
                        {
                            sb.AppendLine();
                            sb.AppendLine(Global.GetString("External Automation script '{0}' cannot be executed unless", toadScriptName));
                        }
                        sb.AppendLine(Global.GetString(" - \"Link SQL File\" is NOT selected where applicable"));
                    }
                }
            }
            // Returns an empty string when there is no RunAutomationScriptActivity or none has a
            // problem.
            return sb.ToString();
        }

        /// <summary>
        /// Single Client Access License cannot use local table storage; so it is not supported by refresh snapshot activity.
        /// </summary>
        /// <param name="toadAutomationScript">Parent Automation script activity.</param>
        /// <returns>Warning message prompt.</returns>
        private static string CheckForRefreshSnapshotActivity(CompositeActivity toadAutomationScript)
        {
            // Lists each RefreshSnapshotActivity whose DestinationType is Local as a " - name"
            // line. Other destinations and other activity types add nothing.
            var sb = new StringBuilder();
            foreach (var act in BindVariableCheck.GetAllScriptActivities(toadAutomationScript))
            {
                if (act is RefreshSnapshotActivity && ((RefreshSnapshotActivity)act).DestinationType == StorageType.Local)
                {
                    sb.AppendLine(" - " + act.Name);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Single Client Access License cannot use local table storage; so it is not supported by export activities.
        /// </summary>
        /// <param name="toadAutomationScript">Parent Automation script activity.</param>
        /// <returns>Warning message prompt.</returns>
        private static string CheckForLSExport(CompositeActivity toadAutomationScript)
        {
            var sb = new StringBuilder();
            foreach (var act in BindVariableCheck.GetAllScriptActivities(toadAutomationScript))
            {
                // A DataCleansingActivity is listed only when it saves to Local storage, has both
                // DatabaseName and TableName, and has no ResultFileName. For example, the same
                // settings with ResultFileName "out.csv" are not listed. A SelectDataActivity
                // needs only Local storage and a DatabaseName.
                if ((act is DataCleansingActivity && ((DataCleansingActivity)act).SaveDestinationType == StorageType.Local && !string.IsNullOrEmpty(((DataCleansingActivity)act).DatabaseName) && !string.IsNullOrEmpty(((DataCleansingActivity)act).TableName) && string.IsNullOrEmpty(((DataCleansingActivity)act).ResultFileName)) ||
                    (act is SelectDataActivity && ((SelectDataActivity)act).SaveDestinationType == StorageType.Local && !string.IsNullOrEmpty(((SelectDataActivity)act).DatabaseName)))
                {
                    sb.AppendLine(" - " + act.Name);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Checks the export templates of all export activities for any local xlsm file destinations only, and alerts the user if any are found.
        /// </summary>
        /// <param name="toadAutomationScript">Parent Automation script activity.</param>
        /// <returns>Warning message prompt.</returns>
        private static string CheckForLocalFileUsedByExportActivity(CompositeActivity toadAutomationScript)
        {
            var sb = new StringBuilder();
            foreach (var act in BindVariableCheck.GetAllScriptActivities(toadAutomationScript))
            {
                // The export template is loaded from the ExportTemplate file when that file
                // exists, otherwise from the ExportTemplateXml string. With neither, an
                // ApplicationException ends the whole check.
                var expAct = act as ExportWizardActivity;
                if (expAct != null)
                {
                    var exportTemplate = new XmlDocument();
                    if (File.Exists(expAct.ExportTemplate))
                    {
                        exportTemplate.Load(expAct.ExportTemplate);
                    }
                    else if (expAct.ExportTemplateXml != null)
                    {
                        exportTemplate.LoadXml(expAct.ExportTemplateXml);
                    }
                    else
                    {
                        throw new ApplicationException("No export template found.");
                    }
                    // The XPath takes the first FileConfiguration element anywhere in the
                    // template. Its FileExtension and FileDirectory attributes are read without a
                    // null check, and the extension comparison ignores case.
                    var fileConfig = exportTemplate.SelectSingleNode(@"//FileConfiguration");
                    var fileExtension = fileConfig.Attributes.GetNamedItem("FileExtension").Value;
                    if (fileExtension.Equals("xlsm", StringComparison.InvariantCultureIgnoreCase) ||
                        fileExtension.Equals(".xltm", StringComparison.InvariantCultureIgnoreCase))
                    {
                        var path = fileConfig.Attributes.GetNamedItem("FileDirectory").Value;
                        // Only drive-letter paths longer than two characters are considered. For
                        // example, "C:\Data" passes both tests, while a path starting with two
                        // backslashes fails the colon test and is never listed.
                        if (path.Length > 2)
                        {
                            if (path[1] == ':')
                            {
                                var driveLetter = char.ToUpper(path[0]);
                                if (driveLetter >= 'A' && driveLetter <= 'Z')
                                {
                                    // A drive-letter path that comes back unchanged is treated as
                                    // local rather than a mapped network drive, so its activity is
                                    // listed. A path that changes is not listed.
                                    var newPath = Global.GetUNCOrLocalPathFromMappedDrive(path);
                                    if (newPath.Equals(path))
                                    {
                                        sb.AppendLine(" - " + expAct.Name);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Always returns OK, so it never blocks the caller. The macro-file warning is only shown
        /// interactively; in batch mode or unit testing the text is built and dropped.
        /// </summary>
        private static DialogResult GenerateWarningOnlyMessage(DefaultDescriptionActivity dftActivity)
        {
            var sb = new StringBuilder();

            var msg = CheckForLocalFileUsedByExportActivity(dftActivity.Parent);
            if (!string.IsNullOrEmpty(msg))
            {
                sb.AppendLine(Global.GetString(
                                  "The Automation script uses one or more macro-enabled Excel files (.xlsm) that are stored locally." +
                                  "\nConsider modifying the following activities to use .xlsm files stored only in a network location:"));
                sb.AppendLine(msg);
                if (!Global.BatchMode && !Global.UnitTesting)
                {
                    ConfirmationForm.Show(ConfirmationButtons.OK, SystemIcons.Exclamation, Global.ApplicationTitle,
                                          sb.ToString());
                }
            }
            return DialogResult.OK;
        }

        /// <summary>
        /// Runs the checks in a fixed order. The two Local-storage checks block publishing:
        /// interactively they show an OK-only dialog and return its result; in batch mode or unit
        /// testing they throw an ApplicationException with the same text. The checks that can be
        /// fixed are then gathered into one Yes/No prompt.
        /// </summary>
        private static DialogResult GenerateWarningMessage(DefaultDescriptionActivity dftActivity)
        {
            var sb = new StringBuilder();

            var msg = string.Empty;
            msg = CheckForRefreshSnapshotActivity(dftActivity.Parent);
            if (!string.IsNullOrEmpty(msg))
            {
                sb.AppendLine(Global.GetString("A published Automation script cannot refresh a snapshot in Local Storage.\nYour script cannot be published because it contains the following activities that refresh a snapshot:"));
                sb.AppendLine(msg);
                var message = sb.ToString();
                if (!Global.BatchMode && !Global.UnitTesting)
                {
                    // The caller proceeds only on Yes, so returning this OK-only result makes
                    // EnforceEmbedSQLAndRelativePath stop and return null.
                    return ConfirmationForm.Show(ConfirmationButtons.OK, SystemIcons.Exclamation, Global.ApplicationTitle, message);
                }
                var ex = new ApplicationException(message);
                throw ex;
            }
            msg = CheckForLSExport(dftActivity.Parent);
            if (!string.IsNullOrEmpty(msg))
            {
                // The message builder is shared, so if this check fires, its text follows any
                // earlier text in the builder.
                sb.AppendLine(Global.GetString("A published Automation script cannot export to Local Storage.\nYour script cannot be published because it contains the following activities that export to Local Storage. Please export to a file or Toad Intelligence Central instead:"));
                sb.AppendLine(msg);
                var message = sb.ToString();
                if (!Global.BatchMode && !Global.UnitTesting)
                {
                    return ConfirmationForm.Show(ConfirmationButtons.OK, SystemIcons.Exclamation, Global.ApplicationTitle, message);
                }
                var ex = new ApplicationException(message);
                throw ex;
            }
            // A Yes already in modifyPrompt returns Yes without running the UNC, embed and link
            // checks. EnforceEmbedSQLAndRelativePath resets the field to None in its finally block
            // after each run.
            if (modifyPrompt == DialogResult.Yes) return DialogResult.Yes;

            // Each non-empty result is appended, so the prompt can hold the UNC line, the embed
            // and relative-path lines, and the link-file lines together.
            msg = CheckForUNCNames(dftActivity.Parent);
            if (!string.IsNullOrEmpty(msg))
            {
                sb.AppendLine(msg);
            }
            msg = CheckForEmbedSqlAndRelativePath(dftActivity);
            if (!string.IsNullOrEmpty(msg))
            {
                sb.AppendLine(msg);
            }
            msg = CheckForLinkFile(dftActivity.Parent);
            if (!string.IsNullOrEmpty(msg))
            {
                sb.AppendLine(msg);
            }

            // Nothing to modify, or Batch Mode: go ahead without prompting.
            if (string.IsNullOrEmpty(sb.ToString()) || Global.BatchMode)
            {
                // Yes with no findings lets the caller apply the rewrite even though nothing needs
                // changing.
                return DialogResult.Yes;
            }

            // The user's answer is returned as is, and only Yes lets the caller modify the script.
            sb.AppendLine("Do you want Toad to make all these modifications now?");
            return ConfirmationForm.Show(ConfirmationButtons.YesNo, SystemIcons.Exclamation,
                                          Global.ApplicationTitle, sb.ToString());
        }

        /// <summary>
        /// Returns the same activity, changed in place, once the user accepts. It returns null when
        /// the user declines, when a blocking check fires interactively, or when EmbedSql cannot be
        /// set. Exceptions from the blocking checks in batch mode or unit testing propagate to the
        /// caller.
        /// </summary>
        internal static DefaultDescriptionActivity EnforceEmbedSQLAndRelativePath(DefaultDescriptionActivity dftActivity)
        {
            try
            {
                // When OpenedFromServer is set, EmbedSql is forced on before any checks, so the
                // embed line never appears in the prompt. Re-reading the property confirms the
                // setter took effect; otherwise the method gives up with null.
                if (OpenedFromServer && !dftActivity.EmbedSql)
                {
                    var prop = TypeDescriptor.GetProperties(dftActivity).Find("EmbedSql", false);
                    prop.SetValue(dftActivity, true);
                    if (!dftActivity.EmbedSql)
                    {
                        return null;
                    }
                }
                // tells user what will be wrong with the script after it goes to the server and gives the user a chance to run further checks on a modified script
                modifyPrompt = GenerateWarningMessage(dftActivity);
                // Any answer other than Yes returns null before RelativePath, linked files or
                // paths are touched. An EmbedSql change made just above stays in place.
                if (modifyPrompt != DialogResult.Yes)
                {
                    return null;
                }
                // When the Automation Manager loads a Toad script, it will enforce embed sql and no relative path, regardless of user selection
                if (!dftActivity.EmbedSql)
                {
                    // EmbedSql is set through its property descriptor and read back, and the
                    // method returns null if the value did not stick.
                    var prop = TypeDescriptor.GetProperties(dftActivity).Find("EmbedSql", false);
                    prop.SetValue(dftActivity, true);
                    if (!dftActivity.EmbedSql)
                    {
                        return null;
                    }
                }
            }
            finally
            {
                // Runs on every exit from the try block, including the null returns and
                // exceptions, so a Yes stored in modifyPrompt never carries into the next
                // GenerateWarningMessage call.
                modifyPrompt = DialogResult.None;
            }
            // RelativePath is cleared only after the user has accepted, outside the try block.
            if (dftActivity.RelativePath)
            {
                var prop = TypeDescriptor.GetProperties(dftActivity).Find("RelativePath", false);
                prop.SetValue(dftActivity, false);
            }

            // Each activity is first stripped of linked SQL files, then has its paths rewritten.
            // The path pass mirrors CheckForUNCNames but writes the converted values back instead
            // of returning a message.
            foreach (var act in BindVariableCheck.GetAllScriptActivities(dftActivity.Parent))
            {
                if (ActivitySupportsLinkedFile(act))
                {
                    if (act is VariableActivity)
                    {
                        // if activity does support linked file, modifying also the linked file setting for the activity
                        // GetProperties().Find -  If called with ignoreCase set to true, this method searches for name first using a case-insensitive search and if no match found,
                        // then searches again using a case-sensitive search.
                        var prop = TypeDescriptor.GetProperties(act).Find("Variables", false);
                        // A null Variables list is skipped here, unlike in GetLinkFileValue.
                        var variables = (List<VariableDescription>)prop.GetValue(act);
                        if (variables != null)
                        {
                            foreach (var v in variables)
                            {
                                var linkprop = TypeDescriptor.GetProperties(v).Find("LinkFile", false);
                                // For each linked variable, LinkFile is cleared first. If SqlFile
                                // names an existing file, its SQL is read through
                                // BindVariableCheck.GetSql into Sql and SqlFile is emptied.
                                // Otherwise Sql becomes empty and SqlFile keeps its value. For
                                // example, a missing "C:\q.sql" leaves Sql as "".
                                if ((bool)linkprop.GetValue(v))
                                {
                                    linkprop.SetValue(v, false);
                                    var filepath = TypeDescriptor.GetProperties(v).Find("SqlFile", false);
                                    var file = (string)filepath.GetValue(v);
                                    var scriptprop = TypeDescriptor.GetProperties(v).Find("Sql", false);
                                    if (!string.IsNullOrEmpty(file) && File.Exists(file))
                                    {
                                        scriptprop.SetValue(v, BindVariableCheck.GetSql(file, string.Empty));
                                        filepath.SetValue(v, string.Empty);
                                    }
                                    else
                                    {
                                        scriptprop.SetValue(v, string.Empty);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // if activity does support linked file, modifying also the linked file setting for the activity
                        var linkfileprop = TypeDescriptor.GetProperties(act).Find("LinkFile", false);
                        var islinkedfile = (bool)linkfileprop.GetValue(act);
                        if (islinkedfile)
                        {
                            // Most supported activities store the embedded SQL in SqlScriptEmbed
                            // and the path in SqlScript. VariableLoopDatasetActivity uses Sql and
                            // SqlFile instead.
                            var embeddedScript = "SqlScriptEmbed";
                            var filepath = "SqlScript";
                            if (act is VariableLoopDatasetActivity)
                            {
                                embeddedScript = "Sql";
                                filepath = "SqlFile";
                            }
                            linkfileprop.SetValue(act, false);
                            var pathToSqlFile = TypeDescriptor.GetProperties(act).Find(filepath, false);
                            var file = (string)pathToSqlFile.GetValue(act);
                            var scriptprop = TypeDescriptor.GetProperties(act).Find(embeddedScript, false);
                            // The same rule as for variables applies: SQL from an existing file is
                            // embedded and the path cleared, while an empty or missing path leaves
                            // the embedded SQL empty.
                            if (!string.IsNullOrEmpty(file) && File.Exists(file))
                            {
                                scriptprop.SetValue(act, BindVariableCheck.GetSql(file, string.Empty));
                                pathToSqlFile.SetValue(act, string.Empty);
                            }
                            else
                            {
                                scriptprop.SetValue(act, string.Empty);
                            }
                        }
                    }
                }
                var line = string.Empty;

                // cycle through FindAndReplaceDescription Collection properties to find network shared system paths to the user temp directory, if any exist
                if (act is FindAndReplaceFileActivity)
                {
                    // Unlike the check pass, each converted path is assigned back onto its
                    // description object, and the array is then written back through the
                    // descriptor.
                    var prop = TypeDescriptor.GetProperties(act).Find("SetDescriptions", false);
                    var svals = (FindAndReplaceDescription[])prop.GetValue(act);
                    foreach (var sval in svals)
                    {
                        line = Global.GetUNCOrLocalPathFromMappedDrive(sval.SourceFileName);
                        if (!line.Equals(sval.SourceFileName))
                        {
                            sval.SourceFileName = line;
                        }
                        line = Global.GetUNCOrLocalPathFromMappedDrive(sval.DestinationFolder);
                        if (!line.Equals(sval.DestinationFolder))
                        {
                            sval.DestinationFolder = line;
                        }
                        line = Global.GetUNCOrLocalPathFromMappedDrive(sval.ReplaceFile);
                        if (!line.Equals(sval.ReplaceFile))
                        {
                            sval.ReplaceFile = line;
                        }
                    }
                    // just in case clone doesn't serialize back out
                    prop.SetValue(act, svals);
                }
                else if (act is ToadReportActivity)
                {
                    // Report file entries are converted the same way, one FileName at a time.
                    var prop = TypeDescriptor.GetProperties(act).Find("ReportFileNameList", false);
                    var svals = (FileDescriptionXml[])prop.GetValue(act);
                    foreach (var sval in svals)
                    {
                        line = Global.GetUNCOrLocalPathFromMappedDrive(sval.FileName);
                        if (!line.Equals(sval.FileName))
                        {
                            sval.FileName = line;
                        }
                    }
                    // just in case clone doesn't serialize back out
                    prop.SetValue(act, svals);
                }
                var props = TypeDescriptor.GetProperties(act);
                foreach (PropertyDescriptor prop in props)
                {
                    // cycle through FileInfo Collection properties to find network shared system paths to the user temp directory, if any exist
                    if (prop.PropertyType == typeof(FileDescription) || prop.PropertyType == typeof(FileDescriptionXml))
                    {
                        var arrayType = string.Empty;
                        if (act is ArchiveActivity)
                        {
                            arrayType = "ArchiveFiles";
                        }
                        else if (act is DeleteFilesActivity)
                        {
                            arrayType = "FilesToDelete";
                        }
                        else if (act is FtpActivity)
                        {
                            arrayType = "UploadFilePaths";
                        }
                        else if (act is SendEmailActivity)
                        {
                            arrayType = "AttachmentFiles";
                        }
                        var pd = TypeDescriptor.GetProperties(act).Find(arrayType, false);
                        var fileInfoArr = (FileDescription[])pd.GetValue(act);
                        foreach (var fi in fileInfoArr)
                        {
                            line = Global.GetUNCOrLocalPathFromMappedDrive(fi.FileName);
                            if (!line.Equals(fi.FileName))
                            {
                                fi.FileName = line;
                            }
                        }
                        // just in case clone doesn't serialize back out
                        pd.SetValue(act, fileInfoArr);

                    }
                    // cycle through string properties to find network shared system paths to the user temp directory, if any exist
                    if (prop.PropertyType == typeof(string))
                    {
                        // Obsolete string properties are left untouched, matching the check pass.
                        if (prop.Attributes[typeof(ObsoletePropertyAttribute)] != null)
                        {
                            continue;
                        }

                        //Automation Manager requires a UNC path not a mapped drive
                        var sval = (string)prop.GetValue(act);
                        line = Global.GetUNCOrLocalPathFromMappedDrive(sval);
                        // Null values are skipped. A non-null value is first replaced by its
                        // converted path whenever the helper returns a different, non-null string.
                        if (sval != null)
                        {
                            if (line != null && !sval.Equals(line))
                            {
                                prop.SetValue(act, line);
                            }

                            // mapped drives inside an embedded Automation script are changed to UNC paths as well
                            if (sval.Trim().StartsWith("<") && sval.Trim().EndsWith(">"))
                            {
                                var isXml = sval.StartsWith(@"<?xml version=") && sval.Contains(@"<ToadAutomationScript");
                                Encoding e = isXml ? Encoding.Unicode : Encoding.ASCII;
                                if (isXml)
                                {
                                    line = Global.UpdateUNCPathsForXmlFragment(sval, e);
                                }
                                // sval is still the original value, so for markup that is not a
                                // script, line holds the result of the earlier path conversion and
                                // is written again only if it differs.
                                if (line != null && sval != line)
                                {
                                    prop.SetValue(act, line);
                                }
                            }
                        }
                    }
                }
            }
            // The same instance that was passed in is returned, after all changes have been made
            // to it and its activities in place.
            return dftActivity;
        }
    }
}
