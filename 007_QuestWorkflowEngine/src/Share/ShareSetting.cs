/*
 * Holds a share's email settings and tracks changes. Adding, removing or creating an email marks
 * the object modified, and SetModified lets callers set or clear the flag.
 */
using Quest.Toad.Utils.Email;
using Quest.WorkflowInterface;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quest.WorkflowEngine.Share
{
	public class ShareSetting : IShareSetting, IModified
	{
		private List<IEmailSetting> _emailList;
		private IShare _share;
		private bool _isModified;

		public IEnumerable<IEmailSetting> EmailList { get { return _emailList; } }
		public bool IsModified { get { return _isModified; } }

		public ShareSetting(IShare share)
		{
			_emailList = new List<IEmailSetting>();
			_share = share;
		}

		public void SetModified(bool isModified)
		{
			_isModified = isModified;
		}

		/// <summary>
		/// Duplicates are allowed. Any exception is logged and returns false.
		/// </summary>
		public bool AddToEmailList(IEmailSetting emilItem)
		{
			try
			{
				_emailList.Add(emilItem);
				_isModified = true;
				return true;
			}
			catch (Exception ex)
			{
				WorkflowLogging.LogError(ex, "Error when adding to EmailList.");
				return false;
			}	
		}

		/// <summary>
		/// List.Remove's result is ignored, so this returns true and marks the object modified even
		/// when the item was not in the list.
		/// </summary>
		public bool RemoveFromEmailList(IEmailSetting emilItem)
		{
			try
			{
				_emailList.Remove(emilItem);				
				_isModified = true;
				return true;
			}
			catch (Exception ex)
			{
				WorkflowLogging.LogError(ex, "Error when remove from EmailList.");
				return false;
			}
		}

		/// <summary>
		/// The new email is bound to this share and a new SMTP client but is not added to
		/// EmailList; AddToEmailList does that.
		/// </summary>
		public IEmailSetting CreateNewEmail(string subject, string body)
		{
			var item = new EmailSetting(_share, new ToadSmtpClient());
			item.Subject = subject;
			item.Body = body;
			_isModified = true;
			return item;
		}

	}
}
