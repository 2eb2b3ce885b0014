/*
 * Checks that an FTP activity has a connection and something to transfer. Errors are added to
 * those from the base validator, and all are errors rather than warnings.
 */
using System;
using System.Workflow.ComponentModel.Compiler;
using Quest.Toad.Util;

namespace Quest.Toad.Workflow.Activities
{
	/// <summary>
	/// An FTP activity needs a connection (a named one or its own settings) and something to
	/// transfer: file entries, or a mask with the directories it applies to.
	/// </summary>
	public class FtpActivityValidator : ActivityValidator
	{
		public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
		{
			// The base validator's errors are kept, and these checks are added to them.
			ValidationErrorCollection errors = base.Validate(manager, obj);
			FtpActivity activity = obj as FtpActivity;
			if (activity == null)
			{
				// Throws rather than reporting an error when given anything other than an
				// FtpActivity.
				throw new ArgumentException("The object is not an FtpActivity.", "obj");
			}
			// Either a connection name or connection XML is enough; only both empty is an error.
			if (string.IsNullOrEmpty(activity.FtpConnection) && string.IsNullOrEmpty(activity.FtpXmlData))
			{
				errors.Add(new ValidationError(Global.GetString("Please specify Ftp connection"), 1, false, "FtpConnection"));
			}
			FtpOperationOptions options = activity.FtpOperationOptions;
			if (options == null)
			{
				errors.Add(new ValidationError(Global.GetString("Please specify FTP operation options"), 2, false, "FtpOperationOptions"));
			}
			else if (options.UseFileMask)
			{
				// Mask mode needs both a mask and both directories. For example, a mask without a
				// remote directory gives only error 4.
				if (string.IsNullOrEmpty(options.FileMask))
				{
					errors.Add(new ValidationError(Global.GetString("Please specify file mask"), 3, false, "FtpOperationOptions"));
				}
				if (string.IsNullOrEmpty(options.LocalDirectory) || string.IsNullOrEmpty(options.RemoteDirectory))
				{
					errors.Add(new ValidationError(Global.GetString("Please specify local and remote directories"), 4, false, "FtpOperationOptions"));
				}
			}
			else if (options.FileList == null || options.FileList.Count == 0)
			{
				// Without a mask, a null or empty file list is the only remaining error.
				errors.Add(new ValidationError(Global.GetString("Please specify files to upload or download"), 5, false, "FtpOperationOptions"));
			}
			return errors;
		}
	}
}
