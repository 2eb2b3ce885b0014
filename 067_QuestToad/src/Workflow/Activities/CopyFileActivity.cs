/*
 * Copies or moves one or more files into a destination folder as a workflow step, and can retry
 * when the copy fails. Execute checks that the source and the destination folder are set and
 * substitutes variables into both. It then calls DoCopy up to RetryAttempts + 1 times, waiting
 * WaitAmount seconds between failed attempts. A final failure goes to HandleException before
 * Execute returns Closed. DoCopy expands wildcards, builds each destination path with the suffix
 * applied, and copies each file, deleting the source afterwards when moving. The setters store
 * paths in relative form and keep DestinationFileName in step with the source name.
 */
using Quest.Toad.ActionManagement;
using Quest.Toad.Automation;
using Quest.Toad.Notification;
using Quest.Toad.Util;
using Quest.Toad.Workflow.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using Quest.Toad.Properties;
using Quest.Toad.UI.Docking;

namespace Quest.Toad.Workflow.Activities
{
	/// <summary>
	/// Activity for copying a file to the given 
	/// </summary>
	[ToolboxBitmap(typeof(CopyFileActivity), "CopyFile.CopyFileActivityImage.png")]
	[ToolboxCaption(typeof(CopyFileActivity), "Copy File")]
	[InstanceNameBase("Copy_")]
	[Description("Copy or move one or more files")]
	[ActivityValidator(typeof(CopyFileActivityValidator))]
	[Designer(typeof(CopyFileActivityDesigner))]
	[Snippet(typeof(CopyFileActivitySnippet))]
	[ToolboxItem(typeof(FileToolBoxItem))]
	[ToolBoxOrder(1)]
	public sealed class CopyFileActivity : BaseActivity, IAttachment
	{
		private bool move = false;
		private string destinationFolder = String.Empty;
		private string destinationFileName = String.Empty;
		private string sourceFileName = String.Empty;
		/// <summary>
		/// Defaults to true, so an existing destination file is replaced unless this is turned off.
		/// </summary>
		private bool overwrite = true;
		private string suffix = String.Empty;

		/// <summary>
		/// Default constructor for the CopyFileActivity
		/// </summary>
		public CopyFileActivity()
		{
			// Zero retries means a single attempt. WaitAmount 5 means five one-second pauses
			// between attempts.
			RetryAttempts = 0;
			WaitAmount = 5;
		}

		protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
		{
			if (Global.BatchMode)
			{
				ActionInvoker.AppendLogEntry("Automation." + executionContext.Activity.GetType().Name, null);
			}

			ToadWorkflowService service = executionContext.GetService<ToadWorkflowService>();

			try
			{
				// These checks look at the raw property values, before any variables are
				// substituted.
				if (String.IsNullOrEmpty(SourceFileName))
				{
					throw new Exception(Global.GetString("Source file is not specified"));
				}
				string sourceFile = BindVariableCheck.SubstituteVarsAndCheck(this, SourceFileName, false);

				if (String.IsNullOrEmpty(DestinationFolder))
				{
					throw new Exception(Global.GetString("Destination folder is not specified"));
				}
				string folder = BindVariableCheck.SubstituteVarsAndCheck(this, DestinationFolder, false);

				Exception exception = null;
				bool retry = false;

				// The loop makes RetryAttempts + 1 attempts. For example, RetryAttempts 2 gives
				// attempts 1 to 3, with waits after the first two failures only. A negative value
				// runs no attempt at all and raises no error.
				for (int i = 0; i < RetryAttempts + 1; i++)
				{
					try
					{
						if (RetryAttempts>0)
						{
							service.LogMessage(487, string.Format("Attempt #{0} of {1}.", i + 1, RetryAttempts + 1));
						}
						// A failure partway through a wildcard batch ends DoCopy, and the next
						// attempt starts again from the first matched file.
						DoCopy(service, sourceFile, folder, DestinationFileName);
						retry = false;
						exception = null;
					}
					catch (Exception e)
					{
						retry = true;
						exception = e;
						service.LogError(exception);
						
						// There is no wait after the last attempt, because the exception is
						// rethrown right after the loop.
						if (i < RetryAttempts)
						{
							service.LogMessage(487, string.Format("Retry in {0} seconds.", WaitAmount));

							// The wait is split into one-second sleeps, with the message queue
							// pumped between them. WaitAmount 3 gives three sleeps, and zero or
							// less gives none.
							for (int j = 0; j < WaitAmount; j++)
							{
								Thread.Sleep(1000);
								Application.DoEvents();
							}
						}
					}

					if (!retry)
					{
						break;
					}
				}

				// Retry is still true only when the final attempt failed. Rethrowing hands that
				// last error to the outer catch.
				if (retry && exception!=null)
				{
					throw exception;
				}
			}
			catch (Exception e)
			{
				HandleException(e, service);
				// This hint is added after any failure, not only after path errors.
				if (AutomationSettings.Instance.UseRelativePaths)
				{
					service.LogMessage(199, "File format errors may be due to using relative paths. Check your script settings.");
				}
			}
			return ActivityExecutionStatus.Closed;
		}

		/// <summary>
		/// Copies or moves every matched file into destFolder. The current directory is switched
		/// to the script folder first so relative paths resolve against the script, and missing
		/// folders are then created.
		/// </summary>
		private void DoCopy(ToadWorkflowService service, string sourceFileName, string destFolder, string destFile)
		{
			//swith current directory to the directory of the script file
			if (!string.IsNullOrEmpty(ToadFile.CurrentScriptPath))
			{
				// This changes the process-wide current directory. It must happen before the
				// folder checks below, so that relative source and destination paths resolve
				// against the script's folder.
				Directory.SetCurrentDirectory(ToadFile.CurrentScriptPath);
			}

			//create destination folder

			if (!Directory.Exists(destFolder))
			{
				// CreateDirectory also creates any missing parent folders.
				Directory.CreateDirectory(destFolder);
				service.LogMessage(487, Global.GetString("Folder '{0}' didn't exist. Created.", destFolder));
			}

			string fileName = string.Empty;
			bool IsRegExpSearch = false;
			List<FileInfo> files = new List<FileInfo>();


			// Wildcard sources are searched with GetFiles in one folder only. A pattern that
			// matches nothing leaves the list empty, so nothing is copied and no error is raised.
			if (sourceFileName.Contains("*") || sourceFileName.Contains("?")) // using wildcards
			{
				IsRegExpSearch = true;

				// With no directory part the search runs in the current directory.
				DirectoryInfo startFolder = new DirectoryInfo(Path.GetDirectoryName(Path.Combine(".", sourceFileName)));
				// For example, "*.log" becomes ".\*.log", which searches folder "." with the
				// pattern "*.log". A rooted source is left as it is by Path.Combine.
				foreach (FileInfo info in startFolder.GetFiles(Path.GetFileName(sourceFileName)))
				{
					files.Add(info);
				}
			}
			else
			{
				files.Add(new FileInfo(sourceFileName));

				// Only a single-file copy uses DestinationFileName, after substituting its
				// variables.
				fileName = BindVariableCheck.SubstituteVarsAndCheck(this, destFile, false);
			}

			foreach (FileInfo info in files)
			{
				if (IsRegExpSearch)
				{
					// For each match, the source parameter is replaced by the matched file's full
					// path. The copy keeps the matched file's own name.
					sourceFileName = ToadFile.GenerateFullPath(BindVariableCheck.SubstituteVarsAndCheck(this,info.FullName, false));
					// For example, destFolder "out" and a match "C:\s\a.log" give "<full path of
					// out>\a.log".
					fileName = Path.Combine(Path.GetFullPath(destFolder), Path.GetFileName(sourceFileName));
				}
				else
				{
					// Any folder part of the destination name is dropped, so the copy always lands
					// directly in destFolder.
					fileName = Path.Combine(Path.GetFullPath(destFolder), Path.GetFileName(fileName));
				}

				service.LogVerboseMessage(487, Global.GetString("Destination file name: {0}", fileName));

				// The suffix is applied to the file name before the path is made full, so the same
				// source can produce distinct copy names.
				string destFileName = ToadFile.GenerateFullPath(BindVariableCheck.GenerateSuffixBasedFileName(this, fileName, Suffix));
				service.LogVerboseMessage(487, Global.GetString("Destination folder name: {0}", destFolder));

				// This is a plain string comparison of the two paths. A match throws and ends the
				// current attempt.
				if (sourceFileName == destFileName)
				{
					throw new ApplicationException("Source file path and destination file path are the same. Please change the destination file name");
				}

				if (Move)
				{
					service.LogVerboseMessage(487, Global.GetString("File will be moved"));
					// A move is a copy followed by a delete. If the copy throws, for example
					// because the target exists and Overwrite is false, the source is left in
					// place.
					File.Copy(sourceFileName, destFileName, Overwrite);
					File.Delete(sourceFileName);

					service.LogMessage(487, Global.GetString("Moved file {0} to {1}", sourceFileName, destFileName));
				}
				else
				{
					service.LogVerboseMessage(487, Global.GetString("File will be copied and not moved"));

					File.Copy(sourceFileName, destFileName, Overwrite);
					service.LogMessage(487, Global.GetString(
						"Copied file {0} to {1}", sourceFileName, destFileName));
				}

				if (!IsRegExpSearch)
				{
					// For a single-file copy, the attachment item is pointed at the path actually
					// written, including the suffix.
					this.Items[0].FileName = destFileName;
				}

				service.LogMessage(487, Global.GetString("Copy File finished, click <link> to view file."),
									Path.GetFileName(destFileName), destFileName, new OutputLinkHandler(ToadWorkflowService.OpenFile));
			}
		}

		public override Type SnippetType()
		{
			return typeof(CopyFileActivitySnippet);
		}

		[Description("Please specify source file.")]
		[PropertyOrder(1)]
		[BrowsableAttribute(true)]
		[DisplayName("Source File")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Editor(typeof(SelectFileEditor), typeof(UITypeEditor))]
		public string SourceFileName
		{
			get { return sourceFileName; }
			set
			{
				// The path is stored in relative form. The getter returns that stored form, not
				// the value that was assigned.
				sourceFileName = ToadFile.GenerateRelativePath(value);
				if ((String.IsNullOrEmpty(destinationFileName))
					&& (sourceFileName.IndexOfAny(Path.GetInvalidPathChars()) == -1))
				{
					// An empty destination name defaults to the source's file name, so copying
					// "in\a.txt" produces "a.txt" unless a name is set.
					DestinationFileName = Path.GetFileName(sourceFileName);
				}

				if (sourceFileName.Contains("*") || sourceFileName.Contains("?")) // using wildcards
				{
					// Wildcard sources clear the name through the field, because each copy is
					// named after its matched file.
					destinationFileName = string.Empty;
				}
			}
		}

		[Description("Please specify destinaton folder name")]
		[PropertyOrder(2)]
		[BrowsableAttribute(true)]
		[DisplayName("Copy to Folder")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Editor(typeof(SelectFolderEditor), typeof(UITypeEditor))]
		public string DestinationFolder
		{
			get { return destinationFolder; }
			set
			{
				destinationFolder = ToadFile.GenerateRelativePath(value);
			}
		}

		[Description("Please specify destinaton file name")]
		[PropertyOrder(3)]
		[BrowsableAttribute(true)]
		[DisplayName("Copy Name")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public string DestinationFileName
		{
			get { return destinationFileName; }
			set
			{
				// Only the file name part is kept: "sub\report.txt" becomes "report.txt". A value
				// containing invalid path characters becomes empty.
				destinationFileName = (value.IndexOfAny(Path.GetInvalidPathChars()) == -1)
					? Path.GetFileName(value)
					: String.Empty;
			}
		}

		[Description("Please specify file suffix. Suffix is used to generate unique name.")]
		[PropertyOrderAttribute(4)]
		[BrowsableAttribute(true)]
		[Editor(typeof(SuffixPropertyEditor), typeof(UITypeEditor))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public string Suffix
		{
			get
			{
				return this.suffix;
			}
			set
			{
				this.suffix = value;
			}
		}

		[Description("True if the destination file can be overwritten; otherwise, False")]
		[PropertyOrder(6)]
		[BrowsableAttribute(true)]
		[DisplayName("Overwrite?")]
		public bool Overwrite
		{
			get { return this.overwrite; }
			set { this.overwrite = value; }
		}

		[Description("True if the source file will be deleted; otherwise, False")]
		[PropertyOrder(5)]
		[BrowsableAttribute(true)]
		public bool Move
		{
			get { return this.move; }
			set { this.move = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
		public override List<FileDescription> Items
		{
			get
			{
				// Attachment items are exposed only when both the folder and the name are set.
				// Wildcard sources, whose name is cleared, therefore attach nothing.
				if (!String.IsNullOrEmpty(DestinationFolder) && !String.IsNullOrEmpty(DestinationFileName))
				{
					return base.Items;
				}
				else
				{
					return new List<FileDescription>();
				}
			}
		}

		protected override string GetItemDescription()
		{
			return base.Name + ": " + DestinationFileName;
		}

		[Browsable(false)]
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
		public override int ActivityIcon
		{
			get { return 2; }
		}

		[Description("Amount of retry attempts after the activity fails.")]
		[PropertyOrder(7)]
		[Browsable(true)]
		[DisplayName("Retry attempts")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public int RetryAttempts
		{
			get;
			set;
		}

		[Description("Amount of time in seconds to wait before another attempt is made.")]
		[PropertyOrder(8)]
		[Browsable(true)]
		[DisplayName("WaitAmount")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public int WaitAmount
		{
			get;
			set;
		}
	}
}
