/*
 * Builds one MailMessage per send from the address, subject and body settings and attaches each
 * listed file that exists. It then delivers the message through SmtpClient, using the SSL flag and
 * optional credentials from Authentication. Execute and SendExceptionEmail both go through Send:
 * Execute passes failures to HandleException, while SendExceptionEmail only logs them. Attachments
 * come from two sources, the owned Attachments list and the AttachmentFiles array, and are merged
 * anew on each send.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Workflow.ComponentModel;
using Quest.Toad.Automation;
using Quest.Toad.Util;
using Quest.Toad.Workflow.UI;

namespace Quest.Toad.Workflow.Activities
{
	/// <summary>
	/// Sends an e-mail through the SMTP server, with the chosen files attached.
	/// </summary>
	[ToolboxCaption(typeof(SendEmailActivity), "Email")]
	[InstanceNameBase("Email_")]
	[Description("Send an email")]
	public class SendEmailActivity : BaseActivity
	{
		/// <summary>
		/// Readonly and never replaced; the Attachments setter copies into it, so a reference taken
		/// from the getter stays current.
		/// </summary>
		private readonly List<FileDescription> attachments = new List<FileDescription>();
		private SmtpServerAuthentication authentication = new SmtpServerAuthentication();

		public SendEmailActivity()
		{
			// Text settings start empty rather than null, and the port starts at 25, the standard
			// SMTP port.
			To = string.Empty;
			Cc = string.Empty;
			From = string.Empty;
			Subject = string.Empty;
			Body = string.Empty;
			BodyFileName = string.Empty;
			SmtpServer = string.Empty;
			SmtpPort = 25;
		}

		public string To { get; set; }

		public string Cc { get; set; }

		public string From { get; set; }

		public string Subject { get; set; }

		public string Body { get; set; }

		/// <summary>A file whose text is the body.</summary>
		public string BodyFileName { get; set; }

		public string SmtpServer { get; set; }

		public int SmtpPort { get; set; }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public SmtpServerAuthentication Authentication
		{
			get { return authentication; }
			// A null assignment becomes fresh default settings, so Send can read Authentication
			// without a null check.
			set { authentication = value ?? new SmtpServerAuthentication(); }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public List<FileDescription> Attachments
		{
			get { return attachments; }
			set
			{
				// Replaces the contents, not the list, and null leaves it empty; for example,
				// assigning [a, b] over [c] gives [a, b].
				attachments.Clear();
				if (value != null)
				{
					attachments.AddRange(value);
				}
			}
		}

		public FileDescription[] AttachmentFiles { get; set; }

		protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
		{
			ToadWorkflowService service = executionContext.GetService<ToadWorkflowService>();
			// A failure anywhere in Send goes to HandleException, and the step still reports
			// Closed.
			try
			{
				Send(service);
			}
			catch (Exception e)
			{
				HandleException(e, service);
			}
			return ActivityExecutionStatus.Closed;
		}

		/// <summary>Sends this (error) e-mail after a run that ended with errors.</summary>
		public void SendExceptionEmail(ToadWorkflowService service)
		{
			// Send errors are only logged here, and only when a service exists; none of them reach
			// HandleException.
			try
			{
				Send(service);
			}
			catch (Exception e)
			{
				if (service != null)
				{
					service.LogError(e);
				}
			}
		}

		private void Send(ToadWorkflowService service)
		{
			// Stops before anything is built when no server is set; the caller's handler then
			// receives the ApplicationException.
			if (string.IsNullOrEmpty(SmtpServer))
			{
				throw new ApplicationException(Global.GetString("SMTP server is not specified"));
			}
			using (MailMessage message = new MailMessage())
			{
				message.From = new MailAddress(BindVariableCheck.SubstituteVarsAndCheck(this, From, false));
				foreach (string to in SplitAddresses(BindVariableCheck.SubstituteVarsAndCheck(this, To, false)))
				{
					message.To.Add(to);
				}
				foreach (string cc in SplitAddresses(BindVariableCheck.SubstituteVarsAndCheck(this, Cc, false)))
				{
					message.CC.Add(cc);
				}
				message.Subject = BindVariableCheck.SubstituteVarsAndCheck(this, Subject, false);
				// When BodyFileName names an existing file, that file's text is used as the body
				// without BindVariableCheck. Otherwise, including when the file is missing, Body
				// is used after passing through BindVariableCheck.
				message.Body = !string.IsNullOrEmpty(BodyFileName) && File.Exists(ToadFile.GenerateFullPath(BodyFileName))
					? File.ReadAllText(ToadFile.GenerateFullPath(BodyFileName))
					: BindVariableCheck.SubstituteVarsAndCheck(this, Body, false);
				// Copying keeps AttachmentFiles out of the stored Attachments list.
				List<FileDescription> files = new List<FileDescription>(attachments);
				if (AttachmentFiles != null)
				{
					files.AddRange(AttachmentFiles);
				}
				foreach (FileDescription file in files)
				{
					string path = ToadFile.GenerateFullPath(file.FileName);
					// Files missing at send time are skipped, not treated as errors.
					if (File.Exists(path))
					{
						message.Attachments.Add(new Attachment(path));
					}
				}
				using (SmtpClient client = new SmtpClient(SmtpServer, SmtpPort))
				{
					client.EnableSsl = Authentication.IsSecureSSL;
					// Credentials are set only when a method other than None is chosen and a user
					// name is given; otherwise the client sends without them.
					if (Authentication.AuthenticationMethod != AuthenticationMethod.None && !string.IsNullOrEmpty(Authentication.UserName))
					{
						client.Credentials = new NetworkCredential(Authentication.UserName, Authentication.Password);
					}
					client.Send(message);
				}
				// Reached only after client.Send has returned without throwing.
				if (service != null)
				{
					service.LogMessage(LogMessageID.Info, Global.GetString("Email sent to {0}", message.To.ToString()));
				}
			}
		}

		private static IEnumerable<string> SplitAddresses(string addresses)
		{
			// Splits on semicolons and commas, trims each piece and drops blank ones, and treats
			// null as no addresses; for example, " a ;, b " yields "a" and "b".
			foreach (string address in (addresses ?? string.Empty).Split(new char[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries))
			{
				if (address.Trim().Length > 0)
				{
					yield return address.Trim();
				}
			}
		}
	}
}
